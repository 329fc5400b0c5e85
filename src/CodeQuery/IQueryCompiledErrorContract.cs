/*
 * Gives IQueryCompiledError an abstract base in which reading Errors throws
 * NotImplementedException. The query text, both syntax and expression kinds, HasErrors and the
 * QueryCompiledSuccess and QueryCompiledError views are all abstract and are supplied by
 * subclasses.
 */
using System;
using System.Collections.Generic;

namespace ObveVio.CodeQuery
{
    internal abstract class IQueryCompiledErrorContract : IQueryCompiledError
    {
        /// <summary>
        /// Errors is not virtual, so a subclass cannot override it, and IQueryCompiledError callers
        /// always reach this body.
        /// </summary>
        public ICollection<IQueryCompilationError> Errors
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public abstract string OriginalQueryString
        {
            get;
        }
        public abstract KindOfCodeQuerySyntax KindOfCodeQuerySyntax
        {
            get;
        }
        public abstract KindOfCodeQueryExpression KindOfCodeQueryExpression
        {
            get;
        }
        public abstract bool HasErrors
        {
            get;
        }
        public abstract IQueryCompiledSuccess QueryCompiledSuccess
        {
            get;
        }
        public abstract IQueryCompiledError QueryCompiledError
        {
            get;
        }
    }
}
