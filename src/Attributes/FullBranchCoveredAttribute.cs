using System;

namespace ObveVio.Attributes
{
	/// <summary>
	/// Specified this item is covered at 100% of all branches by the unit tests
	/// </summary>
	/// <remarks>
	/// Applicable on constructor, method level.
	/// </remarks>
	[AttributeUsage( AttributeTargets.Constructor
		| AttributeTargets.Method
	)]
	[CannotDecreaseVisibility]
	public sealed class FullBranchCoveredAttribute : Attribute
	{
		#region construction

		/// <summary>
		/// Unlike FullCovered, this attribute applies only to constructors and methods. Both the
		/// class and its constructor are tagged.
		/// </summary>
		[CannotDecreaseVisibility]
		public FullBranchCoveredAttribute()
		{
		}

		#endregion construction
	}
}
