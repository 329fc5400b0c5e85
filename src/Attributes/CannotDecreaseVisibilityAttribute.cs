using System;

namespace ObveVio.Attributes
{
	/// <summary>
	/// Indicates the attribute tagging the corresponding code element cannot be removed or made less visible (i.e. is no more available).
	/// </summary>
	[AttributeUsage( AttributeTargets.Class
		| AttributeTargets.Struct
		| AttributeTargets.Enum
		| AttributeTargets.Interface
		| AttributeTargets.Delegate
		| AttributeTargets.Constructor
		| AttributeTargets.Method
		| AttributeTargets.Field
	)]
	public sealed class CannotDecreaseVisibilityAttribute : Attribute
	{
		/// <summary>
		/// Its targets include Class and Constructor, which lets it tag attribute classes and their
		/// constructors. Assembly is not a target.
		/// </summary>
		public CannotDecreaseVisibilityAttribute()
		{
		}
	}
}
