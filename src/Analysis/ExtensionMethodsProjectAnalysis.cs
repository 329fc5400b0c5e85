using System;
using System.Collections.Generic;
using ObveVio.Analysis;
using ObveVio.Path;
using ObveVio.Project;
using ObveVio.ReservedLowLevel;

namespace ObveVio.Analysis
{
    /// <summary>
    /// Public extension methods for projects and baselines. Each one first makes sure the API is
    /// initialized, then forwards to an internal implementation held in a static field. Those
    /// fields are only set during initialization, so skipping the first call would leave them null
    /// and throw NullReferenceException.
    /// </summary>
    public static class ExtensionMethodsProjectAnalysis
    {
        internal interface IExtensionMethodsProjectAnalysis
        {
            IAnalysisResultRef GetMostRecentAnalysisResultRef(IProject project);
            ICollection<IAnalysisResultRef> GetAvailableAnalysisResultsRefs(IProject project);
            ICollection<IAnalysisResultsRefsForAMonth> GetAvailableAnalysisResultsRefsGroupedPerMonth(IProject project);
            IAnalysisResultRef GetAnalysisResultRefToCompareWith(IProjectBaseline projectBaseline);
        }
        /// <summary>
        /// This field is assigned from outside this class. It is null until EnsureAPIInitialized
        /// has run the provider's static constructor.
        /// </summary>
        internal static IExtensionMethodsProjectAnalysis s_ExtensionMethodsDelegatedImpl;

        internal interface IExtensionMethodsProjectRunAnalysis
        {
            /// <param name="analysisLogHandler">The handler used by NDepend to send {@link AnalysisLog} messages during analysis</param>
            /// <param name="progressLogHandler">The handler used by NDepend to send {@link ProgressLog} messages during analysis</param>
            IAsyncResult BeginRunAnalysis(IProject project, Action<IAnalysisLog> analysisLogHandler, Action<IProgressLog> progressLogHandler, bool buildReport);
            IAnalysisResult EndRunAnalysis(IProject project, IAsyncResult asyncResult);
        }
        internal static IExtensionMethodsProjectRunAnalysis s_ProjectRunAnalysisDelegatedImpl;

        /// <summary>
        /// This is set at most once by SetProjectManager. Later calls are ignored, so the first
        /// manager stays in place.
        /// </summary>
        private static IProjectManager s_ProjectManager;

        /// <summary>
        /// The Try pattern: a null result from the implementation becomes false, and the out value
        /// is null in that case.
        /// </summary>
        public static Boolean TryGetMostRecentAnalysisResultRef(this IProject project, out IAnalysisResultRef mostRecentAnalysisResultRef)
        {
            APIInitializer.EnsureAPIInitialized();
            mostRecentAnalysisResultRef = s_ExtensionMethodsDelegatedImpl.GetMostRecentAnalysisResultRef(project);
            return mostRecentAnalysisResultRef != null;
        }

        public static ICollection<IAnalysisResultRef> GetAvailableAnalysisResultsRefs(this IProject project)
        {
            APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.GetAvailableAnalysisResultsRefs(project);
        }

        public static ICollection<IAnalysisResultsRefsForAMonth> GetAvailableAnalysisResultsRefsGroupedPerMonth(this IProject project)
        {
            APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.GetAvailableAnalysisResultsRefsGroupedPerMonth(project);
        }

        public static IAnalysisResultRef GetAnalysisResultRefToCompareWith(this IProjectBaseline projectBaseline)
        {
            APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.GetAnalysisResultRefToCompareWith(projectBaseline);
        }

        /// <summary>
        /// Passes empty handlers, so callers do not need to supply any.
        /// </summary>
        public static IAnalysisResult RunAnalysis(this IProject project)
        {
            APIInitializer.EnsureAPIInitialized();
            return RunAnalysis(project, analysisLog => { }, progressLog => { });
        }

        /// <param name="analysisLogHandler">The handler used by NDepend to send {@link AnalysisLog} messages during analysis. Can be null.</param>
        /// <param name="progressLogHandler">The handler used by NDepend to send {@link ProgressLog} messages during analysis. Can be null.</param>
        public static IAnalysisResult RunAnalysis(this IProject project, Action<IAnalysisLog> analysisLogHandler, Action<IProgressLog> progressLogHandler)
        {
            APIInitializer.EnsureAPIInitialized();
            // BeginRunAnalysis is called with buildReport set to false. EndRunAnalysis is called
            // right away, so this call blocks until the analysis finishes.
            IAsyncResult asyncResult = s_ProjectRunAnalysisDelegatedImpl.BeginRunAnalysis(project, analysisLogHandler, progressLogHandler, false);
            return s_ProjectRunAnalysisDelegatedImpl.EndRunAnalysis(project, asyncResult);
        }

        public static IAnalysisResult RunAnalysisAndBuildReport(this IProject project)
        {
            APIInitializer.EnsureAPIInitialized();
            return RunAnalysisAndBuildReport(project, analysisLog => { }, progressLog => { });
        }

        public static IAnalysisResult RunAnalysisAndBuildReport(this IProject project, Action<IAnalysisLog> analysisLogHandler, Action<IProgressLog> progressLogHandler)
        {
            APIInitializer.EnsureAPIInitialized();
            // The same as RunAnalysis, except buildReport is true.
            IAsyncResult asyncResult = s_ProjectRunAnalysisDelegatedImpl.BeginRunAnalysis(project, analysisLogHandler, progressLogHandler, true);
            return s_ProjectRunAnalysisDelegatedImpl.EndRunAnalysis(project, asyncResult);
        }

        internal const string PATHS_CONTAINS_A_NULL_STRING = "applicationAssembliesPath contains a null string";
        internal const string PATHS_CONTAINS_AN_INVALID_FILE_PATH = "applicationAssembliesPath contains an invalid file path.";

        /// <sumary>Analyze assemblies from given string paths. Return the analysis result.
        /// If one path is not exists, the analysis in done, but a warning will be added to the analysis log.
        /// </sumary>
        /// <seealso cref="IAnalysisResult.Log"/> 
        public static IAnalysisResult AnalyzeAssemblies(this ICollection<String> applicationAssembliesPath)
        {
            APIInitializer.EnsureAPIInitialized();

            var applicationAssembliesPathsAbs = new List<IAbsoluteFilePath>();
            // Every path is validated before the analysis starts, so one bad entry stops the run
            // without any work being done. An empty collection passes through to the absolute-path
            // overload.
            foreach (String path in applicationAssembliesPath)
            {
                // The constant is passed as the paramName argument of ArgumentNullException, not
                // as its message.
                if (path == null)
                    throw new ArgumentNullException(PATHS_CONTAINS_A_NULL_STRING);
                String isInvalidError;
                // The exception message holds the rejected path in braces, followed by the
                // validator's reason.
                if (!PathHelpers.IsValidAbsoluteFilePath(path, out isInvalidError))
                    throw new ArgumentException(PATHS_CONTAINS_AN_INVALID_FILE_PATH + " {" + path + "} " + isInvalidError);
                applicationAssembliesPathsAbs.Add(path.ToAbsoluteFilePath());
            }
            return AnalyzeAssemblies(applicationAssembliesPathsAbs);
        }

        /// <sumary>Analyze assemblies from given absolute paths. Return the analysis result.
        /// If one absolute path is not exists, the analysis in done, but a warning will be added to the analysis log.
        /// </sumary>
        /// <seealso cref="IAnalysisResult.Log"/> 
        public static IAnalysisResult AnalyzeAssemblies(this ICollection<IAbsoluteFilePath> applicationAssembliesPath)
        {
            APIInitializer.EnsureAPIInitialized();

            // Builds a temporary project around the given paths and runs a plain analysis, with no
            // report. s_ProjectManager has to be set by this point, or this call throws
            // NullReferenceException.
            var project = s_ProjectManager.CreateTemporaryProject(applicationAssembliesPath, TemporaryProjectMode.Temporary);
            return project.RunAnalysis();
        }

        /// <summary>
        /// The first non-null manager wins. A null argument leaves the field unset, so a later call
        /// can still set it.
        /// </summary>
        internal static void SetProjectManager(IProjectManager projectManager)
        {
            if (s_ProjectManager == null)
                s_ProjectManager = projectManager;
        }
    }
}
