/*
 * Depth-first walker over System.Linq.Expressions trees that only reads nodes: Visit skips null
 * and dispatches on NodeType to one protected virtual method per node kind. Each of those passes
 * the node's children back to Visit, either directly or through a collection helper that loops
 * over Visit. Subclasses override only the kinds they need and inherit the descent for the rest,
 * as long as their overrides keep calling Visit. Constants and parameters are leaves and do
 * nothing here.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace ObveVio.Reserved.Linq
{
	/// <summary>
	/// Walks an expression tree without rebuilding it.
	/// </summary>
	internal abstract class ExpressionImmutableVisitorBase
	{
		internal virtual void Visit( Expression exp )
		{
			// Returning on null lets the helpers pass optional children straight in, such as a
			// static call's absent Object, a static member's absent Expression, or a binary node's
			// usually absent Conversion.
			if( exp == null )
			{
				return;
			}
			switch( exp.NodeType )
			{
				// All of these node types are BinaryExpression instances, including ArrayIndex for
				// a single-dimension array index, so the cast below holds for them.
				case ExpressionType.Add:
				case ExpressionType.AddChecked:
				case ExpressionType.And:
				case ExpressionType.AndAlso:
				case ExpressionType.ArrayIndex:
				case ExpressionType.Coalesce:
				case ExpressionType.Divide:
				case ExpressionType.Equal:
				case ExpressionType.ExclusiveOr:
				case ExpressionType.GreaterThan:
				case ExpressionType.GreaterThanOrEqual:
				case ExpressionType.LeftShift:
				case ExpressionType.LessThan:
				case ExpressionType.LessThanOrEqual:
				case ExpressionType.Modulo:
				case ExpressionType.Multiply:
				case ExpressionType.MultiplyChecked:
				case ExpressionType.NotEqual:
				case ExpressionType.Or:
				case ExpressionType.OrElse:
				case ExpressionType.Power:
				case ExpressionType.RightShift:
				case ExpressionType.Subtract:
				case ExpressionType.SubtractChecked:
					VisitBinary( (BinaryExpression)exp );
					return;
				// ArrayLength, the conversions, negation, Not, Quote and TypeAs are
				// UnaryExpression nodes; for Quote, the operand is the quoted lambda, which is
				// walked like any other child.
				case ExpressionType.ArrayLength:
				case ExpressionType.Convert:
				case ExpressionType.ConvertChecked:
				case ExpressionType.Negate:
				case ExpressionType.UnaryPlus:
				case ExpressionType.NegateChecked:
				case ExpressionType.Not:
				case ExpressionType.Quote:
				case ExpressionType.TypeAs:
					VisitUnary( (UnaryExpression)exp );
					return;
				case ExpressionType.Call:
					VisitMethodCall( (MethodCallExpression)exp );
					return;
				case ExpressionType.Conditional:
					VisitConditional( (ConditionalExpression)exp );
					return;
				case ExpressionType.Constant:
					VisitConstant( (ConstantExpression)exp );
					return;
				case ExpressionType.Invoke:
					VisitInvocation( (InvocationExpression)exp );
					return;
				case ExpressionType.Lambda:
					VisitLambda( (LambdaExpression)exp );
					return;
				case ExpressionType.ListInit:
					VisitListInit( (ListInitExpression)exp );
					return;
				case ExpressionType.MemberAccess:
					VisitMemberAccess( (MemberExpression)exp );
					return;
				case ExpressionType.MemberInit:
					VisitMemberInit( (MemberInitExpression)exp );
					return;
				case ExpressionType.New:
					VisitNew( (NewExpression)exp );
					return;
				// Both array forms share NewArrayExpression, whose Expressions holds the element
				// values for NewArrayInit and the dimension sizes for NewArrayBounds.
				case ExpressionType.NewArrayInit:
				case ExpressionType.NewArrayBounds:
					VisitNewArray( (NewArrayExpression)exp );
					return;
				case ExpressionType.Parameter:
					VisitParameter( (ParameterExpression)exp );
					return;
				// Every node type not listed above lands here and is cast to TypeBinaryExpression,
				// which holds only for TypeIs-style nodes; any other unlisted kind fails the cast
				// with InvalidCastException.
				default:
					VisitTypeIs( (TypeBinaryExpression)exp );
					return;
			}
		}

		protected virtual void VisitBinary( BinaryExpression b )
		{
			Visit( b.Left );
			Visit( b.Right );
			// Conversion is set only on some nodes, such as a coalesce that carries a conversion
			// lambda, and Visit ignores the null case.
			Visit( b.Conversion );
		}

		protected virtual void VisitBinding( MemberBinding binding )
		{
			// MemberBindingType has three values, so the default branch receives ListBinding
			// nodes.
			switch( binding.BindingType )
			{
				case MemberBindingType.Assignment:
					VisitMemberAssignment( (MemberAssignment)binding );
					return;
				case MemberBindingType.MemberBinding:
					VisitMemberMemberBinding( (MemberMemberBinding)binding );
					return;
				default:
					VisitMemberListBinding( (MemberListBinding)binding );
					return;
			}
		}

		protected virtual void VisitBindingCollection( ReadOnlyCollection<MemberBinding> original )
		{
			for( int i = 0, count = original.Count; i < count; i++ )
			{
				VisitBinding( original[i] );
			}
		}

		protected virtual void VisitConditional( ConditionalExpression c )
		{
			Visit( c.Test );
			Visit( c.IfTrue );
			Visit( c.IfFalse );
		}

		protected virtual void VisitConstant( ConstantExpression c )
		{
		}

		protected virtual void VisitElementInitializer( ElementInit initializer )
		{
			VisitExpressionCollection( initializer.Arguments );
		}

		protected virtual void VisitElementInitCollection( ReadOnlyCollection<ElementInit> original )
		{
			for( int i = 0, count = original.Count; i < count; i++ )
			{
				VisitElementInitializer( original[i] );
			}
		}

		protected virtual void VisitExpressionCollection( ReadOnlyCollection<Expression> original )
		{
			for( int i = 0, count = original.Count; i < count; i++ )
			{
				Visit( original[i] );
			}
		}

		protected virtual void VisitExpressionParameterList( ReadOnlyCollection<ParameterExpression> original )
		{
			for( int i = 0, count = original.Count; i < count; i++ )
			{
				Visit( original[i] );
			}
		}

		protected virtual void VisitInvocation( InvocationExpression iv )
		{
			// Arguments are walked before the invoked expression, so a subclass that writes output
			// sees them in that order.
			VisitExpressionCollection( iv.Arguments );
			Visit( iv.Expression );
		}

		protected virtual void VisitLambda( LambdaExpression lambda )
		{
			// The body is walked before the parameter list, the reverse of source order.
			Visit( lambda.Body );
			VisitExpressionParameterList( lambda.Parameters );
		}

		protected virtual void VisitListInit( ListInitExpression init )
		{
			// NewExpression is passed straight to VisitNew instead of through Visit, so an
			// override of VisitNew sees it and an override of Visit does not.
			VisitNew( init.NewExpression );
			VisitElementInitCollection( init.Initializers );
		}

		protected virtual void VisitMemberAccess( MemberExpression m )
		{
			Visit( m.Expression );
		}

		protected virtual void VisitMemberAssignment( MemberAssignment assignment )
		{
			Visit( assignment.Expression );
		}

		protected virtual void VisitMemberInit( MemberInitExpression init )
		{
			VisitNew( init.NewExpression );
			VisitBindingCollection( init.Bindings );
		}

		protected virtual void VisitMemberListBinding( MemberListBinding binding )
		{
			VisitElementInitCollection( binding.Initializers );
		}

		protected virtual void VisitMemberMemberBinding( MemberMemberBinding binding )
		{
			VisitBindingCollection( binding.Bindings );
		}

		protected virtual void VisitMethodCall( MethodCallExpression m )
		{
			// The instance target is walked before the arguments; for a static method Object is
			// null and Visit returns at once.
			Visit( m.Object );
			VisitExpressionCollection( m.Arguments );
		}

		protected virtual void VisitNew( NewExpression nex )
		{
			VisitExpressionCollection( nex.Arguments );
		}

		protected virtual void VisitNewArray( NewArrayExpression na )
		{
			VisitExpressionCollection( na.Expressions );
		}

		protected virtual void VisitParameter( ParameterExpression p )
		{
		}

		protected virtual void VisitTypeIs( TypeBinaryExpression b )
		{
			Visit( b.Expression );
		}

		protected virtual void VisitUnary( UnaryExpression u )
		{
			Visit( u.Operand );
		}
	}
}
