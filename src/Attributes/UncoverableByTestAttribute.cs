using System;

namespace ObveVio.Attributes
{
	/// <summary>
	/// Specified this item is uncoverable by unit tests
	/// </summary>
	/// <remarks>
	/// Applies to assemblies, classes and structures, constructors, methods.
	/// </remarks>
	[AttributeUsage( AttributeTargets.Class
		| AttributeTargets.Struct
		| AttributeTargets.Constructor
		| AttributeTargets.Method
		| AttributeTargets.Assembly
	)]
	public sealed class UncoverableByTestAttribute : Attribute
	{
		/// <summary>
		/// Unlike IsNotDeadCode, this attribute does not cover fields, enums, interfaces or
		/// delegates.
		/// </summary>
		[CannotDecreaseVisibility]
		public UncoverableByTestAttribute()
		{
		}
	}
}
