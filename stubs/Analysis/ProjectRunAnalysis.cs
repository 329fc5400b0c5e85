// Stand-in for the product's engine: the analysis run. It resolves the project's code to
// analyse, reads it into a code base and logs what it does.
using System;
using System.Collections.Generic;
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

        private static IAnalysisResult Run(IProject project, Action<IAnalysisLog> analysisLog, Action<IProgressLog> progressLog, bool buildReport)
        {
            DateTime date = DateTime.Now;
            progressLog(new ProgressLog(0, "Resolving the code to analyse of " + project.Properties.Name));
            project.CodeToAnalyze.Resolve(out ICollection<IAbsoluteFilePath> applicationAssemblies, out ICollection<IAbsoluteFilePath> thirdPartyAssemblies,
                                          out ICollection<IAssemblyResolvingError> applicationErrors, out ICollection<IAssemblyResolvingError> thirdPartyErrors);
            foreach (IAssemblyResolvingError error in applicationErrors.Concat(thirdPartyErrors))
                analysisLog(new AnalysisLog(AnalysisLogCategory.Warning, "Assembly {" + error.AssemblyName + "} not found: " + error.ErrorDescription));

            progressLog(new ProgressLog(10, "Reading " + applicationAssemblies.Count + " assemblies"));
            CodeBase codeBase = AssemblyReader.Read(project.Properties.Name, applicationAssemblies.Select(a => a.ToString()),
                                                    warning => analysisLog(new AnalysisLog(AnalysisLogCategory.Warning, warning)));

            progressLog(new ProgressLog(100, "Analysis done"));
            analysisLog(new AnalysisLog(AnalysisLogCategory.Info, "Analysis of " + project.Properties.Name + " done: " +
                                        codeBase.Application.Projects.Count() + " assemblies, " + codeBase.Application.Types.Count() + " types."));
            return new AnalysisResult(new AnalysisResultRef(project, date), codeBase, QuerySetXml.ExtractedFromCode(codeBase));
        }
    }
}
