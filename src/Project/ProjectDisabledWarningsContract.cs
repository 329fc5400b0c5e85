/*
 * Abstract IProjectDisabledWarnings implementation whose collection of warning strings throws
 * NotImplementedException on both get and set.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace ObveVio.Project
{
	/// <summary>
	/// All warnings to disable for a given project
	/// </summary>
	[SuppressMessage( "Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes" )]
	internal abstract class ProjectDisabledWarningsContract : IProjectDisabledWarnings
	{
		#region IProjectDisabledWarnings (Members)

		/// <summary>
		/// The interface requires a public setter, so callers may replace the whole collection
		/// instead of only editing it.
		/// </summary>
		public System.Collections.Generic.ICollection<String> WarningsDisabled
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		#endregion IProjectDisabledWarnings (Members)
	}
}
