// Stand-in for the product's engine: the analysis initializer, which hands the API the analysis
// run and the editor.
using ObveVio.Analysis;
using ObveVio.CodeModel;

namespace ObveVio.AnalysisImpl
{
    internal sealed class APIInitializerImplAnalysis : NDependServicesProvider.IAPIInitializerAnalysis
    {
        public ExtensionMethodsProjectAnalysis.IExtensionMethodsProjectRunAnalysis ExtensionMethodsProjectRunAnalysis { get; } = new ProjectRunAnalysis();
        public ExtensionMethodsTooling.IExtensionMethodsTooling ExtensionMethodsToolingImpl { get; } = new Editor();
    }
}
