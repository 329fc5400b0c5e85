// Stand-in for the product's engine: the analysis manager, whose build comparison dialog is a
// console stand-in (see Project/Dialogs.cs).
using ObveVio.Analysis;

namespace NDepend.Core.Analysis
{
    internal sealed class AnalysisManager : IAnalysisManager
    {
        internal static readonly AnalysisManager Instance = new AnalysisManager();

        public bool ShowDialogBuildComparison(out ObveVio.Project.IProject projectOlder, out IAnalysisResultRef analysisResultRefOlder,
                                              out ObveVio.Project.IProject projectNewer, out IAnalysisResultRef analysisResultRefNewer)
        {
            projectNewer = null;
            analysisResultRefNewer = null;
            if (Project.Dialogs.ChooseResult("older", out projectOlder, out analysisResultRefOlder)
                && Project.Dialogs.ChooseResult("newer", out projectNewer, out analysisResultRefNewer))
                return true;
            projectOlder = projectNewer = null;
            analysisResultRefOlder = analysisResultRefNewer = null;
            return false;
        }
    }
}
