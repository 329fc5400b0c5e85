/*
 * Implements ICodeMetricValue for any class code element T and struct value TNumeric. Both
 * properties, CodeElement and Value, throw NotImplementedException when read, and nothing is
 * stored.
 */
using System;

namespace ObveVio.CodeModel
{
    internal abstract class ICodeMetricValueContract<T,TNumeric> : ICodeMetricValue<T, TNumeric>
         where T : class, ICodeElement
         where TNumeric : struct
    {
        #region ICodeMetricValue<T,TNumeric> Members

        public T CodeElement
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public TNumeric Value
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }
}
