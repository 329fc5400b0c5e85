/*
 * Sealed class with a public parameterless constructor and no other members, so an instance
 * carries nothing beyond its own object identity.
 */
using System.Diagnostics.CodeAnalysis;

namespace ObveVio.Reserved.Linq
{
	/// <summary>
	/// Used to support loops
	/// </summary>
	[SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldBeVisible" )]
	[SuppressMessage( "Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface" )]
	public sealed class UniqueLoopObject
	{
		#region construction

		public UniqueLoopObject()
		{
		}

		#endregion construction
	}
}
