// Stand-in for the product's engine: the analysis run. It resolves the project's code to
// analyse, reads it into a code base with the project's coverage and source rebasing settings,
// keeps the result in the project's output directory and builds the report.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NDepend.Core.Analysis;
using NDepend.Core.CodeModel;
using NDepend.Core.Query;
using ObveVio.Analysis;
using ObveVio.Path;
using ObveVio.Project;

namespace ObveVio.AnalysisImpl
{
    internal sealed class ProjectRunAnalysis : ExtensionMethodsProjectAnalysis.IExtensionMethodsProjectRunAnalysis
    {
        /// <summary>
        /// Starts the run on the thread pool; null handlers are allowed.
        /// </summary>
        public IAsyncResult BeginRunAnalysis(IProject project, Action<IAnalysisLog> analysisLogHandler, Action<IProgressLog> progressLogHandler, bool buildReport)
        {
            return Task.Run(() => Run(project, analysisLogHandler ?? (log => { }), progressLogHandler ?? (log => { }), buildReport));
        }

        public IAnalysisResult EndRunAnalysis(IProject project, IAsyncResult asyncResult)
        {
            return ((Task<IAnalysisResult>)asyncResult).GetAwaiter().GetResult();
        }

        /// <summary>
        /// A warning whose description holds one of the project's disabled warnings is dropped.
        /// </summary>
        private static IAnalysisResult Run(IProject project, Action<IAnalysisLog> analysisLogHandler, Action<IProgressLog> progressLog, bool buildReport)
        {
            DateTime date = DateTime.Now;
            ICollection<string> disabled = project.DisabledWarnings.WarningsDisabled;
            void Warn(string description)
            {
                if (!disabled.Any(description.Contains))
                    analysisLogHandler(new AnalysisLog(AnalysisLogCategory.Warning, description));
            }

            progressLog(new ProgressLog(0, "Resolving the code to analyse of " + project.Properties.Name));
            project.CodeToAnalyze.Resolve(out ICollection<IAbsoluteFilePath> applicationAssemblies, out ICollection<IAbsoluteFilePath> thirdPartyAssemblies,
                                          out ICollection<IAssemblyResolvingError> applicationErrors, out ICollection<IAssemblyResolvingError> thirdPartyErrors);
            foreach (IAssemblyResolvingError error in applicationErrors.Concat(thirdPartyErrors))
                Warn("Assembly {" + error.AssemblyName + "} not found: " + error.ErrorDescription);

            var concrete = (NDepend.Core.Project.Project)project;
            var inputs = new AnalysisInputs
            {
                Name = project.Properties.Name,
                Assemblies = applicationAssemblies.Select(a => a.ToString()).ToList(),
                FromPath = project.SourceFilesRebasing.FromPath?.ToString(),
                ToPath = project.SourceFilesRebasing.ToPath?.ToString(),
                UncoverableAttribute = project.Coverage.UncoverableAttribute,
            };
            foreach (IFilePath coverageFile in project.Coverage.CoverageFiles)
            {
                IAbsoluteFilePath file = concrete.ToAbsolute(coverageFile);
                if (file.Exists)
                    inputs.CoverageFiles.Add((file.ToString(), project.Coverage[coverageFile]));
                else
                    Warn("Coverage file {" + file + "} not found.");
            }

            progressLog(new ProgressLog(10, "Reading " + applicationAssemblies.Count + " assemblies"));
            CodeBase codeBase = inputs.Build(Warn);

            progressLog(new ProgressLog(70, "Keeping the analysis result in " + project.Properties.OutputDir));
            IAbsoluteFilePath reportFilePath = buildReport ? project.Report.ReportFilePath : null;
            AnalysisResultRef resultRef = AnalysisStore.Save(project, date, inputs, reportFilePath, project.BaselineDuringAnalysis.KeepHistoric);
            var result = new AnalysisResult(resultRef, codeBase, QuerySetXml.ExtractedFromCode(codeBase));
            if (buildReport)
            {
                progressLog(new ProgressLog(80, "Building the report " + reportFilePath));
                File.WriteAllText(reportFilePath.ToString(), Report.Build(project, result));
            }

            progressLog(new ProgressLog(100, "Analysis done"));
            analysisLogHandler(new AnalysisLog(AnalysisLogCategory.Info, "Analysis of " + project.Properties.Name + " done: " +
                                               codeBase.Application.Projects.Count() + " assemblies, " + codeBase.Application.Types.Count() + " types."));
            return result;
        }
    }
}
