// Stand-in for the product's engine: the core initializer, which hands the API its managers and
// the implementations behind its extension methods.
using ObveVio;
using ObveVio.Analysis;
using ObveVio.CodeModel;
using ObveVio.CodeQuery;
using ObveVio.Project;

namespace NDepend.Core
{
    internal sealed class APIInitializerImplCore : NDependServicesProvider.IAPIInitializerCore
    {
        public IProjectManager ProjectManager => Project.ProjectManager.Instance;
        public IAnalysisManager AnalysisManager => Analysis.AnalysisManager.Instance;
        public ExtensionMethodsHelpers.IExtensionMethodsHelpers ExtensionMethodsHelpersImpl { get; } = new ExtensionMethods.HelpersImpl();
        public ObveVio.Reserved.CQLinq.ExtensionMethodsCQLinqDependency.IExtensionMethodsCQLinqDependency ExtensionMethodsCQLinqDependencyImpl { get; } = new ExtensionMethods.CQLinqDependencyImpl();
        public ExtensionMethodsProjection.IExtensionMethodsProjection ExtensionMethodsProjectionImpl { get; } = new ExtensionMethods.ProjectionImpl();
        public ExtensionMethodsNaming.IExtensionMethodsNaming ExtensionMethodsNamingImpl { get; } = new ExtensionMethods.NamingImpl();
        public ExtensionMethodsSequenceUsage.IExtensionMethodsSequenceUsage ExtensionMethodsSequenceUsageImpl { get; } = new ExtensionMethods.SequenceUsageImpl();
        public ExtensionMethodsProjectAnalysis.IExtensionMethodsProjectAnalysis ExtensionMethodsProjectAnalysisImpl { get; } = new Analysis.History();
        public ExtensionMethodsQuery.IExtensionMethodsQuery ExtensionMethodsQuery { get; } = new Query.QueryImpl();
    }
}
