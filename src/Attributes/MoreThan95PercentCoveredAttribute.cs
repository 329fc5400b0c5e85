using System;

namespace ObveVio.Attributes
{
	/// <summary>
	/// Specified this item is covered at least 95% by the unit tests
	/// </summary>
	/// <remarks>
	/// Applicable on asssembly, class, struct, constructor, method level.
	/// </remarks>
	[AttributeUsage( AttributeTargets.Constructor
		| AttributeTargets.Method
		| AttributeTargets.Class
		| AttributeTargets.Struct
		| AttributeTargets.Assembly
	)]
	public sealed class MoreThan95PercentCoveredAttribute : Attribute
	{
		#region construction

		/// <summary>
		/// Targets are the same as FullCovered, and without AllowMultiple only one is allowed per
		/// target.
		/// </summary>
		[CannotDecreaseVisibility]
		public MoreThan95PercentCoveredAttribute()
		{
		}

		#endregion construction
	}
}
