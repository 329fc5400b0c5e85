// Stand-in for the product's engine: the history of a project's analysis results and the
// baseline to compare with.
using System;
using System.Collections.Generic;
using System.Linq;
using ObveVio.Analysis;
using ObveVio.Path;
using ObveVio.Project;

namespace NDepend.Core.Analysis
{
    internal sealed class History : ExtensionMethodsProjectAnalysis.IExtensionMethodsProjectAnalysis
    {
        public IAnalysisResultRef GetMostRecentAnalysisResultRef(IProject project) => AnalysisStore.Refs(project).FirstOrDefault();

        public ICollection<IAnalysisResultRef> GetAvailableAnalysisResultsRefs(IProject project) => AnalysisStore.Refs(project).ToList<IAnalysisResultRef>();

        public ICollection<IAnalysisResultsRefsForAMonth> GetAvailableAnalysisResultsRefsGroupedPerMonth(IProject project)
        {
            return AnalysisStore.Refs(project).GroupBy(r => new DateTime(r.Date.Year, r.Date.Month, 1))
                                .Select(g => (IAnalysisResultsRefsForAMonth)new AnalysisResultsRefsForAMonth(g.Key, g.ToList<IAnalysisResultRef>())).ToList();
        }

        /// <summary>
        /// The result that the baseline names: of this project or of the project at
        /// OtherProjectFilePath, the most recent one, the most recent one created N days ago or
        /// before, or the one at ParticularAnalysisResultFilePath.
        /// </summary>
        public IAnalysisResultRef GetAnalysisResultRefToCompareWith(IProjectBaseline projectBaseline)
        {
            var baseline = (Project.ProjectBaseline)projectBaseline;
            IProject project = baseline.ProjectMode == BaselineProjectMode.ThisProject ? baseline.Project
                             : Project.ProjectManager.Instance.LoadProject(baseline.Project.ToAbsolute(baseline.OtherProjectFilePath));
            switch (baseline.AnalysisResultMode)
            {
                case BaselineAnalysisResultMode.CreatedNDaysAgo:
                    DateTime before = DateTime.Now.AddDays(-baseline.AnalysisResultCreatedNDaysAgo);
                    return AnalysisStore.Refs(project).FirstOrDefault(r => r.Date <= before);
                case BaselineAnalysisResultMode.ParticularAnalysisResult:
                    return AnalysisStore.Read(project, baseline.Project.ToAbsolute(baseline.ParticularAnalysisResultFilePath).ToString());
                default:
                    return GetMostRecentAnalysisResultRef(project);
            }
        }
    }
}
