using System;

namespace ObveVio.Attributes
{
	/// <summary>
	/// Specified this item is fully covered by the unit tests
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
	public sealed class FullCoveredAttribute : Attribute
	{
		#region construction

		/// <summary>
		/// AllowMultiple is not set, so each target takes this attribute at most once.
		/// </summary>
		[CannotDecreaseVisibility]
		public FullCoveredAttribute()
		{
		}

		#endregion construction
	}
}
