/*
 * Renders a walked expression tree into one shared StringBuilder, which ToString reads back.
 * Method calls and constants each print a labelled, indented line, and method arguments sit one
 * level deeper. Comparison and logical operators print in parentheses between their operands,
 * while other node kinds use the base walk and add no text of their own.
 */
using System;
using System.Linq.Expressions;
using System.Text;

namespace ObveVio.Reserved.Linq
{
	/// <summary>
	/// Renders an expression tree as indented text.
	/// </summary>
	internal sealed class CodeQueryExpressionVisitor : ExpressionImmutableVisitorBase
	{
		private readonly StringBuilder m_Sb = new StringBuilder();
		/// <summary>
		/// Current depth; each level writes three spaces before a line, so depth 2 gives six.
		/// </summary>
		private int m_Indent;

		public override string ToString()
		{
			return m_Sb.ToString();
		}

		private void AppendIndent()
		{
			for( int i = 0; i < m_Indent; i++ )
			{
				m_Sb.Append( "   " );
			}
		}

		private void AppendLineBreak()
		{
			m_Sb.Append( "\r\n" );
		}

		private void AppendLine( string s )
		{
			AppendIndent();
			m_Sb.Append( s );
			AppendLineBreak();
		}

		/// <summary>
		/// Only the arguments are visited, not m.Object. At depth 0, a call Where(source, 5) with a
		/// parameter and a constant as arguments prints "MethodCall Where" and then "   Constant
		/// 5", since parameters print nothing.
		/// </summary>
		protected override void VisitMethodCall( MethodCallExpression m )
		{
			AppendLine( "MethodCall " + m.Method.Name );
			m_Indent++;
			foreach( Expression argument in m.Arguments )
			{
				Visit( argument );
			}
			m_Indent--;
		}

		protected override void VisitConstant( ConstantExpression c )
		{
			AppendLine( "Constant " + c.Value );
		}

		protected override void VisitBinary( BinaryExpression b )
		{
			AppendIndent();
			m_Sb.Append( "(" );
			Visit( b.Left );
			// Only these operators render, && and || as AND and OR. Any other binary node throws
			// NotSupportedException after its left side is already in the buffer.
			switch( b.NodeType )
			{
				case ExpressionType.And:
				case ExpressionType.AndAlso:
					m_Sb.Append( " AND " );
					break;
				case ExpressionType.Or:
				case ExpressionType.OrElse:
					m_Sb.Append( " OR " );
					break;
				case ExpressionType.Equal:
					m_Sb.Append( " = " );
					break;
				case ExpressionType.NotEqual:
					m_Sb.Append( " <> " );
					break;
				case ExpressionType.LessThan:
					m_Sb.Append( " < " );
					break;
				case ExpressionType.LessThanOrEqual:
					m_Sb.Append( " <= " );
					break;
				case ExpressionType.GreaterThan:
					m_Sb.Append( " > " );
					break;
				case ExpressionType.GreaterThanOrEqual:
					m_Sb.Append( " >= " );
					break;
				default:
					throw new NotSupportedException( string.Format( "The binary operator '{0}' is not supported", b.NodeType ) );
			}
			Visit( b.Right );
			m_Sb.Append( ")" );
			AppendLineBreak();
		}
	}
}
