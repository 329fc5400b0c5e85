using System;

#pragma warning disable 108, 114

namespace ObveVio.CodeQuery
{
    /// <summary>
    /// No abstract members. Description and the substring start and length always throw
    /// NotImplementedException unless a subclass re-implements the interface.
    /// </summary>
    internal abstract class IQueryCompilationErrorContract : IQueryCompilationError
    {
        #region IQueryCompilationError Members

        public string Description
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public Int32 SubStringStartPos
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public Int32 SubStringLength
        {
            get
            {
                throw new NotImplementedException();
            }
        }



        #endregion
    }
}
