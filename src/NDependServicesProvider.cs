using System;
using ObveVio.Project;
using ObveVio.Analysis;
using ObveVio.CodeQuery;
using ObveVio.CodeModel;
using System.Reflection;
using ObveVio.ReservedLowLevel;

namespace ObveVio
{
    /// <summary>
    /// This class provides entry points to services provided by NDepend AddOns, like NDepend Forms, NDepend Console, NDepend VSExtension, NDepend for ObveVio. 
    /// The App Domain used to create a NDependServicesProvider instance is the one where NDepend Analysis is going to happen.
    /// Each NDepend service is represented by a property. Their returned value is null if the service is unavailable.
    /// For instance when NDepend Services provider is used on NDepend for ObveVio side, <see cref="ProjectManager"/> property will be null. 
    /// </summary>
    public sealed class NDependServicesProvider
    {
        /// <summary>
        /// Instances carry no state. Both properties read static fields filled by the static
        /// constructor, so every instance in an app domain sees the same services.
        /// </summary>
        public NDependServicesProvider()
        {
        }

        private static readonly IProjectManager s_ProjectManager;
        /// <summary>
        /// The object implementing <see cref="IProjectManager"/>, providing services to manage projects, or returning null if projects are not supported.
        /// </summary>
        public IProjectManager ProjectManager
        {
            get
            {
                return s_ProjectManager;
            }
        }

        private static readonly IAnalysisManager s_AnalysisManager;
        /// <summary>
        ///  The object implementing <see cref="IAnalysisManager"/> , providing services to manage analysis, or returning null if analyzing is not supported.
        /// </summary>
        public IAnalysisManager AnalysisManager
        {
            get
            {
                return s_AnalysisManager;
            }
        }
        /// <summary>
        /// Runs once per app domain, before the first instance is created or a static member is
        /// used. The steps go in order: Java platform initialization, then analysis, then core. If
        /// an assembly fails to load or a lookup fails, the exception surfaces as
        /// TypeInitializationException, and the type stays unusable in that app domain.
        /// </summary>
        static NDependServicesProvider()
        {
#region ObveVio.Platform.Java
            Assembly obveVioPlatformJavaAssembly = Assembly.Load("ObveVio.Platform.Java");

            // Initializer types are found by full-name strings. Renaming one in its assembly
            // breaks this lookup at run time, not at build time.
            Type apiInitializerClass = obveVioPlatformJavaAssembly.GetType("ObveVio.Platform.HigherLevel.APIInitializerImplPlatformDotNet");
            IAPIInitializerPlatformDotNet apiInitializerPlatformDotNet = Activator.CreateInstance(apiInitializerClass) as IAPIInitializerPlatformDotNet;
            apiInitializerPlatformDotNet.InitJava();
            #endregion

            #region NDepend.Analysis
            Assembly obveVioAnalysisAssembly = Assembly.Load("NDepend.Analysis");

             Type apiInitializerAnalysisClass = obveVioAnalysisAssembly.GetType("ObveVio.AnalysisImpl.APIInitializerImplAnalysis");

             IAPIInitializerAnalysis apiInitializerAnalysis = Activator.CreateInstance(apiInitializerAnalysisClass) as IAPIInitializerAnalysis;

             // ExtensionMethodsProjectAnalysis gets its run-analysis implementation here. Its
             // other implementation is assigned in the core block below.
             ExtensionMethodsProjectAnalysis.s_ProjectRunAnalysisDelegatedImpl = apiInitializerAnalysis.ExtensionMethodsProjectRunAnalysis;
             ExtensionMethodsTooling.s_ExtensionMethodsDelegatedImpl = apiInitializerAnalysis.ExtensionMethodsToolingImpl;
#endregion

            #region NDepend.Core
            Assembly obveVioCoreAssembly = Assembly.Load("NDepend.Core");

            Type apiInitializerCoreClass = obveVioCoreAssembly.GetType("NDepend.Core.APIInitializerImplCore");
            IAPIInitializerCore apiInitializerCore = Activator.CreateInstance(apiInitializerCoreClass) as IAPIInitializerCore;

            // These two fields back the public properties. Whatever the core initializer returns,
            // including null, is what callers get.
            s_ProjectManager = apiInitializerCore.ProjectManager;
            s_AnalysisManager = apiInitializerCore.AnalysisManager;


            ExtensionMethodsSequenceUsage.s_ExtensionMethodsDelegatedImpl = apiInitializerCore.ExtensionMethodsSequenceUsageImpl;
            ExtensionMethodsNaming.s_ExtensionMethodsDelegatedImpl = apiInitializerCore.ExtensionMethodsNamingImpl;
            ExtensionMethodsProjection.s_ExtensionMethodsDelegatedImpl = apiInitializerCore.ExtensionMethodsProjectionImpl;
            ExtensionMethodsHelpers.s_ExtensionMethodsDelegatedImpl = apiInitializerCore.ExtensionMethodsHelpersImpl;
            // This is the field that the Match extensions read after EnsureAPIInitialized.
            Reserved.CQLinq.ExtensionMethodsCQLinqDependency.s_ExtensionMethodsDelegatedImpl = apiInitializerCore.ExtensionMethodsCQLinqDependencyImpl;
            ExtensionMethodsProjectAnalysis.s_ExtensionMethodsDelegatedImpl = apiInitializerCore.ExtensionMethodsProjectAnalysisImpl;
            ExtensionMethodsQuery.s_ExtensionMethodsDelegatedImpl = apiInitializerCore.ExtensionMethodsQuery;

            #endregion


            // Runs after every delegate field is assigned. It reads ProjectManager from the core
            // initializer again instead of reusing s_ProjectManager.
            ExtensionMethodsProjectAnalysis.SetProjectManager(apiInitializerCore.ProjectManager);
        }

        #region Private Interfaces
        /// <summary>
        /// Contracts for the initializer types created by reflection above. Each created type must
        /// implement its matching interface. Because these interfaces are internal, another
        /// assembly can implement them only if this assembly grants it access to its internals.
        /// </summary>
        internal interface IAPIInitializerPlatformDotNet
        {
            void InitJava();
        }

        internal interface IAPIInitializerAnalysis
        {
            ExtensionMethodsProjectAnalysis.IExtensionMethodsProjectRunAnalysis ExtensionMethodsProjectRunAnalysis
            {
                get;
            }

            ExtensionMethodsTooling.IExtensionMethodsTooling ExtensionMethodsToolingImpl
            {
                get;
            }
        }
        internal interface IAPIInitializerCore
        {
            IProjectManager ProjectManager
            {
                get;
            }
            IAnalysisManager AnalysisManager
            {
                get;
            }

            ExtensionMethodsHelpers.IExtensionMethodsHelpers ExtensionMethodsHelpersImpl
            {
                get;
            }

            Reserved.CQLinq.ExtensionMethodsCQLinqDependency.IExtensionMethodsCQLinqDependency ExtensionMethodsCQLinqDependencyImpl
            {
                get;
            }

            ExtensionMethodsProjection.IExtensionMethodsProjection ExtensionMethodsProjectionImpl
            {
                get;
            }
            ExtensionMethodsNaming.IExtensionMethodsNaming ExtensionMethodsNamingImpl
            {
                get;
            }
            ExtensionMethodsSequenceUsage.IExtensionMethodsSequenceUsage ExtensionMethodsSequenceUsageImpl
            {
                get;
            }

            ExtensionMethodsProjectAnalysis.IExtensionMethodsProjectAnalysis ExtensionMethodsProjectAnalysisImpl
            {
                get;
            }

            ExtensionMethodsQuery.IExtensionMethodsQuery ExtensionMethodsQuery
            {
                get;
            }

        }

        #endregion
    }
}
