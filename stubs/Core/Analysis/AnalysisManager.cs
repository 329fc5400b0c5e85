// Stand-in for the product's engine: the analysis manager.
using System;
using ObveVio.Analysis;

namespace NDepend.Core.Analysis
{
    internal sealed class AnalysisManager : IAnalysisManager
    {
        internal static readonly AnalysisManager Instance = new AnalysisManager();

        public bool ShowDialogBuildComparison(out ObveVio.Project.IProject projectOlder, out IAnalysisResultRef analysisResultRefOlder,
                                              out ObveVio.Project.IProject projectNewer, out IAnalysisResultRef analysisResultRefNewer)
        {
            throw new NotImplementedException();
        }
    }
}
