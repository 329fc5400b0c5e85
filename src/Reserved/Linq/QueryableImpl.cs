/*
 * Generic IOrderedQueryable that stores a provider and an expression tree and hands all work to
 * the provider: to enumerate, it passes the stored expression to Execute and enumerates the
 * result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ObveVio.Reserved.Linq
{
    public sealed class QueryableImpl<T> : IOrderedQueryable<T>
    {
        private readonly QueryProviderBase m_Provider;
        private readonly Expression m_Expression;

        public QueryableImpl(QueryProviderBase provider)
        {
            if (null == provider)
                throw new ArgumentNullException("provider");

            m_Provider = provider;
            // A root query is a constant node wrapping this instance, so the provider sees the
            // queryable itself as the source.
            m_Expression = Expression.Constant(this);
        }

        public QueryableImpl(QueryProviderBase provider, Expression expression)
        {
            if (null == provider)
                throw new ArgumentNullException("provider");

            if (null == expression)
                throw new ArgumentNullException("expression");

            // Rejects a tree whose type cannot be assigned to IQueryable<T>; for example, a tree
            // typed IQueryable<string> given to QueryableImpl<int> throws.
            if (!typeof(IQueryable<T>).IsAssignableFrom(expression.Type))
                throw new ArgumentOutOfRangeException("expression");

            m_Provider = provider;
            m_Expression = expression;
        }

        Expression IQueryable.Expression { get { return m_Expression; } }
        Type IQueryable.ElementType { get { return typeof(T); } }
        IQueryProvider IQueryable.Provider { get { return m_Provider; } }
        /// <summary>
        /// Each enumeration calls Execute again, so results are not cached, and the cast throws
        /// InvalidCastException if the provider returns something other than IEnumerable&lt;T&gt;.
        /// </summary>
        public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)m_Provider.Execute(m_Expression)).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return ((IEnumerable)m_Provider.Execute(m_Expression)).GetEnumerator(); }
    }
}
