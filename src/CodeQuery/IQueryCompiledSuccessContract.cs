/*
 * Implements IQueryCompiledSuccess as an internal abstract class. OriginalQueryString, both kind
 * properties, HasErrors, QueryCompiledSuccess and QueryCompiledError are abstract for subclasses
 * to supply. The code base, the compare context, the three Rely flags and KindOfMatch throw
 * NotImplementedException when read. No state is held, so members need no call order.
 */
using System;
using ObveVio.CodeModel;

#pragma warning disable 108, 114

namespace ObveVio.CodeQuery
{
    internal abstract class IQueryCompiledSuccessContract : IQueryCompiledSuccess
    {
        #region IQueryCompiledSuccess Members
        public abstract String OriginalQueryString
        {
            get;
        }

        public abstract KindOfCodeQuerySyntax KindOfCodeQuerySyntax
        {
            get;
        }
        
        public ICodeBase CodeBaseOnWhichToExecute
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public ICompareContext CompareContextOnWhichToExecute
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// RelyOnCompareContext, RelyOnJustMyCode and RelyOnCodeCoverageData are plain bools whose
        /// getters throw before any flag is returned.
        /// </summary>
        public bool RelyOnCompareContext
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool RelyOnJustMyCode
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool RelyOnCodeCoverageData
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public abstract KindOfCodeQueryExpression KindOfCodeQueryExpression
        {
            get;
        }

        public abstract bool HasErrors
        {
            get;
        }

        public RecordCellType KindOfMatch
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// QueryCompiledSuccess and QueryCompiledError sit beside HasErrors as abstract members, so
        /// each subclass decides how the three agree.
        /// </summary>
        public abstract IQueryCompiledSuccess QueryCompiledSuccess
        {
            get;
        }

        public abstract IQueryCompiledError QueryCompiledError
        {
            get;
        }

        #endregion
    }
}
