/*
 * Exposes query operations as extension methods. These cover compiling one or many query strings
 * against a code base or a compare context, executing a compiled query, converting it to CQLinq,
 * and detecting the syntax of a query string. They also build a controller or a JustMyCode view
 * from a group of groups. Each public method calls APIInitializer.EnsureAPIInitialized and then
 * forwards to the matching member of the IExtensionMethodsQuery held in
 * s_ExtensionMethodsDelegatedImpl. ComputeJustMyCode returns the ICodeBaseView type that the
 * Execute overloads accept as their justMyCode argument.
 */
namespace ObveVio.CodeQuery {
    using System;
    using System.Collections.Generic;
    using CodeModel;

    public static class ExtensionMethodsQuery {

        /// <summary>
        /// Twelve members, one for each public method below; the controller factory is named
        /// CreateAQueriesControllerFor here and CreateQueriesController in the public surface.
        /// </summary>
        internal interface IExtensionMethodsQuery {
            IController CreateAQueriesControllerFor(IGroupOfGroups groupOfGroups);
            IQueryCompiled Compile(string queryString, ICodeBase codeBase);
            IQueryCompiled Compile(string queryString, ICompareContext compareContext);
            ICollection<IQueryCompiled> CompileMany(ICollection<string> queryStrings, ICodeBase codeBase);
            ICollection<IQueryCompiled> CompileMany(ICollection<string> queryStrings, ICompareContext compareContext);
            IQueryExecutionResult Execute(IQueryCompiledSuccess queryCompiledSuccess);
            IQueryExecutionResult Execute(IQueryCompiledSuccess queryCompiledSuccess, ICodeBaseView justMyCode);
            IQueryExecutionResult Execute(IQueryCompiledSuccess queryCompiledSuccess, TimeSpan cqlinqQueryExecTimeOut);
            IQueryExecutionResult Execute(IQueryCompiledSuccess queryCompiledSuccess, ICodeBaseView justMyCode, TimeSpan cqlinqQueryExecTimeOut);
            string ConvertToCQLinq(IQueryCompiledSuccess queryCompiledSuccess);
            KindOfCodeQuerySyntax GetKindOfCodeQuerySyntax(string queryString);
            ICodeBaseView ComputeJustMyCode(IGroupOfGroups groupOfGroups, ICodeBase codeBase);
        }

        /// <summary>
        /// Read by all twelve forwarders and assigned nowhere in this class, so it must hold an
        /// implementation by the time EnsureAPIInitialized returns, or each forward throws
        /// NullReferenceException.
        /// </summary>
        internal static IExtensionMethodsQuery s_ExtensionMethodsDelegatedImpl;

        #region Queries and selections

        public static IController CreateQueriesController(this IGroupOfGroups groupOfGroups) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.CreateAQueriesControllerFor(groupOfGroups);
        }

        /// <summary>
        /// Compile is an extension on string, so "query".Compile(codeBase) works; the type of the
        /// second argument selects the code base or the compare context overload.
        /// </summary>
        public static IQueryCompiled Compile(this string queryString, ICodeBase codeBase) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.Compile(queryString, codeBase);
        }

        public static IQueryCompiled Compile(this string queryString, ICompareContext compareContext) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.Compile(queryString, compareContext);
        }

        /// <summary>
        /// CompileMany returns one ICollection of IQueryCompiled for the whole input collection in
        /// a single forwarded call.
        /// </summary>
        public static ICollection<IQueryCompiled> CompileMany(this ICollection<string> queryStrings, ICodeBase codeBase) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.CompileMany(queryStrings, codeBase);
        }

        public static ICollection<IQueryCompiled> CompileMany(this ICollection<string> queryStrings, ICompareContext compareContext) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.CompileMany(queryStrings, compareContext);
        }

        /// <summary>
        /// Execute extends IQueryCompiledSuccess, not the IQueryCompiled that Compile returns, so a
        /// caller needs the success form before executing.
        /// </summary>
        public static IQueryExecutionResult Execute(this IQueryCompiledSuccess queryCompiledSuccess) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.Execute(queryCompiledSuccess);
        }

        /// <summary>
        /// The four overloads cover every combination of an optional justMyCode view and an
        /// optional TimeSpan timeout, and each forwards its arguments unchanged.
        /// </summary>
        public static IQueryExecutionResult Execute(this IQueryCompiledSuccess queryCompiledSuccess, ICodeBaseView justMyCode) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.Execute(queryCompiledSuccess, justMyCode);
        }

        public static IQueryExecutionResult Execute(this IQueryCompiledSuccess queryCompiledSuccess, TimeSpan cqlinqQueryExecTimeOut) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.Execute(queryCompiledSuccess, cqlinqQueryExecTimeOut);
        }

        public static IQueryExecutionResult Execute(this IQueryCompiledSuccess queryCompiledSuccess, ICodeBaseView justMyCode, TimeSpan cqlinqQueryExecTimeOut) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.Execute(queryCompiledSuccess, justMyCode, cqlinqQueryExecTimeOut);
        }

        /// <summary>
        /// Needs a successful compilation as input and returns the query as CQLinq text.
        /// </summary>
        public static string ConvertToCQLinq(this IQueryCompiledSuccess queryCompiledSuccess) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ConvertToCQLinq(queryCompiledSuccess);
        }

        /// <summary>
        /// Works on the raw string before any compilation and returns a KindOfCodeQuerySyntax
        /// value.
        /// </summary>
        public static KindOfCodeQuerySyntax GetKindOfCodeQuerySyntax(this string queryString) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.GetKindOfCodeQuerySyntax(queryString);
        }

        /// <summary>
        /// Calculates the justMyCode view of the GroupOfGroups object and returns it.
        /// </summary>
        /// <param name="groupOfGroups"> A GroupOfGroups object on wich is computed the JustMyCode view.</param>
        /// <param name="codeBase">CodeBase that will be the scope of the groupOfGroups object.</param>
        public static ICodeBaseView ComputeJustMyCode(this IGroupOfGroups groupOfGroups, ICodeBase codeBase) {
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.ComputeJustMyCode(groupOfGroups, codeBase);
        }

        #endregion
    }
}
