using System;
using System.Diagnostics.CodeAnalysis;

namespace ObveVio.Analysis
{
	[ SuppressMessage ( "Design", "CA1063:ImplementIDisposableCorrectly" ) ]
	internal abstract class IAnalysisManagerContract : IAnalysisManager
	{
		#region IAnalysisManager (Members)

		/// <summary>
		/// Both projects are typed ObveVio.Project.IProject, each paired with its analysis
		/// result reference. As out parameters, all four must be set before any normal return.
		/// </summary>
		public Boolean ShowDialogBuildComparison ( out ObveVio.Project.IProject projectOlder, out IAnalysisResultRef analysisResultRefOlder, out ObveVio.Project.IProject projectNewer, out IAnalysisResultRef analysisResultRefNewer ) {
			throw new NotImplementedException ();
		}
		#endregion IAnalysisManager (Members)
	}
}
