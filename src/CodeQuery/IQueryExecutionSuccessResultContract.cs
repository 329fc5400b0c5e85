/*
 * Provides IQueryExecutionSuccessResult with an abstract base whose members are all concrete and
 * throw NotImplementedException when read. These members cover the executed code base, query text,
 * rule flag, records, scalar result, target and matched elements, column names and description.
 * With no abstract members, a subclass compiles without overriding anything, yet it cannot replace
 * these bodies because none of them is virtual.
 */
using System;
using System.Collections.Generic;
using ObveVio.CodeModel;

namespace ObveVio.CodeQuery
{
    internal abstract class IQueryExecutionSuccessResultContract : IQueryExecutionSuccessResult
    {
        public ICodeBase CodeBaseOnWhichQueryHasBeenExecuted
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public string OriginalQueryString
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsARuleViolated
        {
            get { throw new NotImplementedException(); }
        }

        public ICollection<RecordBase> Records
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsSingleScalarResult
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// This Double? pairs with IsSingleScalarResult above, so an implementation can return null
        /// when no single scalar applies.
        /// </summary>
        public Double? SingleScalarValue
        {
            get { throw new NotImplementedException(); }
        }

        public ICollection<ICodeElement> TargetCodeElements
        {
            get { throw new NotImplementedException(); }
        }

        public ICollection<ICodeElement> MatchedCodeElements
        {
            get { throw new NotImplementedException(); }
        }

        public ICollection<string> ColumnsNames
        {
            get { throw new NotImplementedException(); }
        }

        public string Description
        {
            get { throw new NotImplementedException(); }
        }
    }
}
