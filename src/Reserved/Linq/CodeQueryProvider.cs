using System;
using System.Linq.Expressions;
using ObveVio.CodeModel;

namespace ObveVio.Reserved.Linq
{
    public sealed class CodeQueryProvider : QueryProviderBase
    {
        /// <summary>
        /// Single shared instance. The private constructor prevents any other instance.
        /// </summary>
        public static CodeQueryProvider Instance
        {
            get
            {
                return s_Instance;
            }
        }
        private CodeQueryProvider()
        {
        }


        public override Object Execute(Expression expression)
        {
            // Visits the expression and prints the visitor. It returns an empty array of the
            // query's element type, so enumerating a typed query yields no element.
            CodeQueryExpressionVisitor v = new CodeQueryExpressionVisitor();
            v.Visit(expression);
            Console.WriteLine(v);

            return Array.CreateInstance(TypeHelper.GetElementType(expression.Type), 0);
        }

        public override String GetQueryText(Expression expression)
        {
            throw new NotImplementedException();
        }

        private static readonly CodeQueryProvider s_Instance = new CodeQueryProvider();
    }
}
