using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ObveVio.Project
{
	/// <summary>
	/// All warnings to disable for a given project
	/// </summary>
	[SuppressMessage( "Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix" )]
	public interface IProjectDisabledWarnings : IProjectSetting
	{
		/// <summary>
		/// Both get and set are exposed, so the whole collection can be replaced as well as edited.
		/// </summary>
		ICollection<string> WarningsDisabled { get; set; }
	}
}
