/*
 * Exposes projections between levels of a code model hierarchy as extension methods on sequences.
 * Child methods go downward from IProject through IPackage and IType to IMethod and IField, and
 * Parent methods go upward. Every public method first calls APIInitializer.EnsureAPIInitialized,
 * then forwards its argument unchanged to the matching member of s_ExtensionMethodsDelegatedImpl
 * and returns that result as is. No projection logic lives here; the class only fixes the public
 * signatures and the order of initialization before delegation.
 */
using System.Collections.Generic;

namespace ObveVio.CodeModel {

    public static class ExtensionMethodsProjection {

        /// <summary>
        /// Shared by all eighteen public methods and assigned nowhere in this class; if it is still
        /// null after EnsureAPIInitialized returns, every forward throws NullReferenceException.
        /// </summary>
        internal static IExtensionMethodsProjection s_ExtensionMethodsDelegatedImpl;

        #region Getting child elements

        /// <summary>
        /// Extension methods on IEnumerable&lt;IProject&gt;, with the parameter named assemblies;
        /// null or empty inputs are passed on without any check here.
        /// </summary>
        public static IEnumerable<IPackage> ChildPackages(this IEnumerable<IProject> assemblies) {
            // Initialization is requested before the delegate field is read; swapping the two
            // lines would read the field before any initialization had run.
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ChildPackages(assemblies);
        }

        /// <summary>
        /// The overloads differ only in the element type of the sequence, so C# picks the
        /// projection from the static type of the receiver; a List&lt;IType&gt; used as
        /// IEnumerable&lt;IType&gt; picks the IType overload.
        /// </summary>
        public static IEnumerable<IType> ChildTypes(this IEnumerable<IProject> assemblies) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ChildTypes(assemblies);
        }

        public static IEnumerable<IMethod> ChildMethods(this IEnumerable<IProject> assemblies) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ChildMethods(assemblies);
        }

        public static IEnumerable<IField> ChildFields(this IEnumerable<IProject> assemblies) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ChildFields(assemblies);
        }

        /// <summary>
        /// From IPackage sequences the projection goes both ways: ParentAssemblies goes upward and
        /// the three Child methods go downward.
        /// </summary>
        public static IEnumerable<IProject> ParentAssemblies(this IEnumerable<IPackage> namespaces) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ParentAssemblies(namespaces);
        }

        public static IEnumerable<IType> ChildTypes(this IEnumerable<IPackage> namespaces) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ChildTypes(namespaces);
        }

        public static IEnumerable<IMethod> ChildMethods(this IEnumerable<IPackage> namespaces) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ChildMethods(namespaces);
        }

        public static IEnumerable<IField> ChildFields(this IEnumerable<IPackage> namespaces) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ChildFields(namespaces);
        }

        /// <summary>
        /// IType sequences project up to projects and packages and down to methods and fields.
        /// </summary>
        public static IEnumerable<IProject> ParentAssemblies(this IEnumerable<IType> types) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ParentAssemblies(types);
        }

        public static IEnumerable<IPackage> ParentPackages(this IEnumerable<IType> types) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ParentPackages(types);
        }

        public static IEnumerable<IMethod> ChildMethods(this IEnumerable<IType> types) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ChildMethods(types);
        }

        public static IEnumerable<IField> ChildFields(this IEnumerable<IType> types) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ChildFields(types);
        }

        /// <summary>
        /// The IMethod group here and the IField group below have only Parent projections, to
        /// projects, packages and types.
        /// </summary>
        public static IEnumerable<IProject> ParentAssemblies(this IEnumerable<IMethod> methods) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ParentAssemblies(methods);
        }

        public static IEnumerable<IPackage> ParentPackages(this IEnumerable<IMethod> methods) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ParentPackages(methods);
        }

        public static IEnumerable<IType> ParentTypes(this IEnumerable<IMethod> methods) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ParentTypes(methods);
        }

        public static IEnumerable<IProject> ParentAssemblies(this IEnumerable<IField> fields) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ParentAssemblies(fields);
        }

        public static IEnumerable<IPackage> ParentPackages(this IEnumerable<IField> fields) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ParentPackages(fields);
        }

        /// <summary>
        /// The returned sequence is whatever the implementation returns; no copying, filtering or
        /// deduplication happens here.
        /// </summary>
        public static IEnumerable<IType> ParentTypes(this IEnumerable<IField> fields) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ParentTypes(fields);
        }

        #endregion


        /// <summary>
        /// Each of the eighteen members matches one public method above by name and parameter type,
        /// so adding a projection means adding it both here and as a public forwarder.
        /// </summary>
        internal interface IExtensionMethodsProjection {
            IEnumerable<IPackage> ChildPackages(IEnumerable<IProject> assemblies);
            IEnumerable<IType> ChildTypes(IEnumerable<IProject> assemblies);
            IEnumerable<IMethod> ChildMethods(IEnumerable<IProject> assemblies);
            IEnumerable<IField> ChildFields(IEnumerable<IProject> assemblies);
            IEnumerable<IProject> ParentAssemblies(IEnumerable<IPackage> namespaces);
            IEnumerable<IType> ChildTypes(IEnumerable<IPackage> namespaces);
            IEnumerable<IMethod> ChildMethods(IEnumerable<IPackage> namespaces);
            IEnumerable<IField> ChildFields(IEnumerable<IPackage> namespaces);
            IEnumerable<IProject> ParentAssemblies(IEnumerable<IType> types);
            IEnumerable<IPackage> ParentPackages(IEnumerable<IType> types);
            IEnumerable<IMethod> ChildMethods(IEnumerable<IType> types);
            IEnumerable<IField> ChildFields(IEnumerable<IType> types);
            IEnumerable<IProject> ParentAssemblies(IEnumerable<IMethod> methods);
            IEnumerable<IPackage> ParentPackages(IEnumerable<IMethod> methods);
            IEnumerable<IType> ParentTypes(IEnumerable<IMethod> methods);
            IEnumerable<IProject> ParentAssemblies(IEnumerable<IField> fields);
            IEnumerable<IPackage> ParentPackages(IEnumerable<IField> fields);
            IEnumerable<IType> ParentTypes(IEnumerable<IField> fields);
        }
    }
}
