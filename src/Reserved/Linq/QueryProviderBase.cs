/*
 * Implements IQueryProvider so that LINQ queries over a subclass build QueryableImpl objects and
 * hand execution to the abstract Execute. Both CreateQuery overloads wrap the expression in a
 * QueryableImpl of its element type. Both Execute overloads forward to the subclass, and the
 * generic one casts the result. TypeHelper derives the element type by searching the expression's
 * type for an IEnumerable<> that it implements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ObveVio.Reserved.Linq
{
    public abstract class QueryProviderBase : IQueryProvider
    {

        //Linq to Code implementations
        public abstract String GetQueryText(Expression expression);
        public abstract Object Execute(Expression expression);

        IQueryable<S> IQueryProvider.CreateQuery<S>(Expression expression)
        {
            return new QueryableImpl<S>(this, expression);
        }

        IQueryable IQueryProvider.CreateQuery(Expression expression)
        {
            Type elementType = TypeHelper.GetElementType(expression.Type);
            try
            {
                // Builds the QueryableImpl type at runtime. For example, an expression of type
                // IQueryable<IType> gives QueryableImpl<IType>.
                Type constructedQueryable = typeof(QueryableImpl<>).MakeGenericType(elementType);
                return ((IQueryable)(Activator.CreateInstance(constructedQueryable, new object[] { this, expression })));
            }
            catch (TargetInvocationException tie)
            {
                // Activator wraps a constructor's exception in TargetInvocationException, so
                // rethrowing InnerException hands callers the constructor's own exception.
                throw tie.InnerException;
            }
        }

        S IQueryProvider.Execute<S>(Expression expression)
        {
            return (S)Execute(expression);
        }

        Object IQueryProvider.Execute(Expression expression)
        {
            return Execute(expression);
        }


        internal static class TypeHelper
        {
            internal static Type GetElementType(Type seqType)
            {
                Type ienum = FindIEnumerable(seqType);
                if (ienum == null) return seqType;
                return ienum.GetGenericArguments()[0];
            }
            static Type FindIEnumerable(Type seqType)
            {
                // String is excluded although it implements IEnumerable<char>, so a string-typed
                // expression keeps string as its element type.
                if (seqType == null || seqType == typeof(String))
                    return null;
                if (seqType.IsArray)
                    return typeof(IEnumerable<>).MakeGenericType(seqType.GetElementType());
                // For a generic type, each type argument is tried in order. List<int>, for
                // example, matches IEnumerable<int> on its first argument.
                if (seqType.IsGenericType)
                {
                    foreach (Type arg in seqType.GetGenericArguments())
                    {
                        Type ienum = typeof(IEnumerable<>).MakeGenericType(arg);
                        if (ienum.IsAssignableFrom(seqType))
                        {
                            return ienum;
                        }
                    }
                }
                // If nothing has matched yet, each implemented interface is searched recursively,
                // then the base class, skipping object.
                Type[] ifaces = seqType.GetInterfaces();
                if (ifaces != null && ifaces.Length > 0)
                {
                    foreach (Type iface in ifaces)
                    {
                        Type ienum = FindIEnumerable(iface);
                        if (ienum != null)
                            return ienum;
                    }
                }
                if (seqType.BaseType != null && seqType.BaseType != typeof(object))
                {
                    return FindIEnumerable(seqType.BaseType);
                }
                return null;
            }
        }
    }
}
