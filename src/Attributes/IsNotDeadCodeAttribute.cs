using System;

namespace ObveVio.Attributes
{
	/// <summary>
	/// Specified this item should not been analysed as dead code
	/// and should not been created a violation when it is dead.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum
		| AttributeTargets.Constructor
		| AttributeTargets.Method
		| AttributeTargets.Field
		| AttributeTargets.Interface
		| AttributeTargets.Delegate
	)]
	public sealed class IsNotDeadCodeAttribute : Attribute
	{
		/// <summary>
		/// Targets include fields and enums but not assemblies. AllowMultiple is unset, so one is
		/// allowed per element.
		/// </summary>
		[CannotDecreaseVisibility]
		public IsNotDeadCodeAttribute()
		{
		}
	}
}
