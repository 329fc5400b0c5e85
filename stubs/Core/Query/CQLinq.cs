// Stand-in for the product's engine: the CQLinq helpers that work inside query strings. They carry
// the names and signatures of the API's Reserved.CQLinq methods, so a query reads the same, and
// they find code elements by name in the code base that the query runs on.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NDepend.Core.CodeModel;
using NDepend.Core.ExtensionMethods;
using ObveVio.CodeModel;

namespace NDepend.Core.Query
{
    public static class CQLinq
    {
        private static readonly AsyncLocal<CodeBase> s_CodeBase = new AsyncLocal<CodeBase>();
        private static readonly ConcurrentDictionary<string, Predicate<string>> s_Regexes = new ConcurrentDictionary<string, Predicate<string>>();
        private static readonly SequenceUsageImpl s_Usage = new SequenceUsageImpl();
        private static readonly CQLinqDependencyImpl s_Match = new CQLinqDependencyImpl();

        /// <summary>
        /// The code base of the query that runs on this thread of execution.
        /// </summary>
        internal static CodeBase CodeBase
        {
            get => s_CodeBase.Value;
            set => s_CodeBase.Value = value;
        }

        private static readonly AsyncLocal<CompareContext> s_CompareContext = new AsyncLocal<CompareContext>();

        /// <summary>
        /// The compare context of the query that runs on this thread of execution, if it has one.
        /// </summary>
        internal static CompareContext CompareContext
        {
            get => s_CompareContext.Value ?? throw new InvalidOperationException("The query was not compiled against a compare context: compile it with Compile(queryString, compareContext).");
            set => s_CompareContext.Value = value;
        }

        private static IEnumerable<T> Named<T>(string name) => CodeBase.Named(name).OfType<T>();

        private static bool Like(string value, string regexString) => s_Regexes.GetOrAdd(regexString, NamingImpl.RegexMatch)(value);

        public static bool NameLike(this ICodeElement codeElement, string regexString) => Like(codeElement.Name, regexString);
        public static bool SimpleNameLike(this ISimpleNamed codeElement, string regexString) => Like(codeElement.SimpleName, regexString);
        public static bool FullNameLike(this IMember member, string regexString) => Like(member.FullName, regexString);

        public static string AllowNoMatch(this string codeElementName) => s_Match.AllowNoMatch(codeElementName);
        public static string MatchAssembly(this string assemblyName) => s_Match.MatchAssembly(assemblyName);
        public static string MatchPackage(this string namespaceName) => s_Match.MatchPackage(namespaceName);
        public static string MatchType(this string typeFullName) => s_Match.MatchType(typeFullName);
        public static string MatchMethod(this string methodFullName) => s_Match.MatchMethod(methodFullName);
        public static string MatchField(this string fieldFullName) => s_Match.MatchField(fieldFullName);

        public static bool IsUsedBy(this IUsed used, string userFullName) => Named<ICodeElement>(userFullName).Any(used.IsUsedBy);
        public static bool IsUsedByProject(this IUsed used, string userAssemblyName) => Named<IProject>(userAssemblyName).Any(used.IsUsedBy);
        public static bool IsUsedByPackage(this IUsed used, string userNamespaceName) => Named<IPackage>(userNamespaceName).Any(used.IsUsedBy);
        public static bool IsUsedByType(this IUsed used, string userTypeFullName) => Named<IType>(userTypeFullName).Any(used.IsUsedBy);
        public static bool IsUsedByMethod(this IUsed used, string userMethodFullName) => Named<IMethod>(userMethodFullName).Any(used.IsUsedBy);
        public static ushort? DepthOfIsUsedBy(this IUsed used, string userFullName) => s_Usage.DepthOfIsUsedByAny(new[] { used }, Named<IUser>(userFullName))[used];
        public static bool IsIndirectlyUsedBy(this IUsed used, string userFullName) => used.DepthOfIsUsedBy(userFullName) != null;

        public static bool IsUsing(this IUser user, string usedFullName) => Named<ICodeElement>(usedFullName).Any(user.IsUsing);
        public static bool IsUsingProject(this IUser user, string usedAssemblyName) => Named<IProject>(usedAssemblyName).Any(user.IsUsing);
        public static bool IsUsingPackage(this IUser user, string usedNamespaceName) => Named<IPackage>(usedNamespaceName).Any(user.IsUsing);
        public static bool IsUsingType(this IUser user, string usedTypeFullName) => Named<IType>(usedTypeFullName).Any(user.IsUsing);
        public static bool IsUsingMethod(this IUser user, string usedMethodFullName) => Named<IMethod>(usedMethodFullName).Any(user.IsUsing);
        public static bool IsUsingField(this IUser user, string usedFieldFullName) => Named<IField>(usedFieldFullName).Any(user.IsUsing);
        public static ushort? DepthOfIsUsing(this IUser user, string usedFullName) => s_Usage.DepthOfIsUsingAny(new[] { user }, Named<IUsed>(usedFullName))[user];
        public static bool IsIndirectlyUsing(this IUser user, string usedFullName) => user.DepthOfIsUsing(usedFullName) != null;

        public static ushort? DepthOfDeriveFrom(this IType type, string baseClassFullName) => s_Usage.DepthOfDeriveFromAny(new[] { type }, Named<IType>(baseClassFullName))[type];
        public static bool DeriveFrom(this IType type, string baseClassFullName) => Named<IType>(baseClassFullName).Any(type.DeriveFrom);
        public static bool Implement(this IType type, string interfaceFullName) => Named<IType>(interfaceFullName).Any(type.Implement);

        public static bool ReturnTypeIs(this IMethod method, string returnTypeFullName) => method.ReturnType != null && method.ReturnType.FullName == returnTypeFullName;
        public static bool AssignField(this IMethod method, string assignedFieldFullName) => Named<IField>(assignedFieldFullName).Any(method.AssignField);
        public static ushort? DepthOfAssignField(this IMethod method, string assignedFieldFullName) => s_Usage.DepthOfAssignAnyFields(new[] { method }, Named<IField>(assignedFieldFullName))[method];
        public static bool IndirectlyAssignField(this IMethod method, string assignedFieldFullName) => method.DepthOfAssignField(assignedFieldFullName) != null;
        public static bool CreateA(this IMethod method, string createdTypeFullName) => Named<IType>(createdTypeFullName).Any(method.CreateA);
        public static ushort? DepthOfCreateA(this IMethod method, string createdTypeFullName) => s_Usage.DepthOfCreateAny(new[] { method }, Named<IType>(createdTypeFullName))[method];
        public static bool IndirectlyCreateA(this IMethod method, string createdTypeFullName) => method.DepthOfCreateA(createdTypeFullName) != null;

        public static bool FieldTypeIs(this IField field, string fieldTypeFullName) => field.FieldType != null && field.FieldType.FullName == fieldTypeFullName;
        public static bool HasAnnotation(this IAnnotationTarget target, string attributeTypeFullName) => Named<IType>(attributeTypeFullName).Any(target.HasAnnotation);

        public static T NewerVersion<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T> => (T)CompareContext.Version(codeNode, (CodeBase)CompareContext.NewerCodeBase);
        public static T OlderVersion<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T> => (T)CompareContext.Version(codeNode, (CodeBase)CompareContext.OlderCodeBase);
        public static bool IsInNewerBuild<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T> => CompareContext.IsInNewerBuild(codeNode);
        public static bool IsInOlderBuild<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T> => CompareContext.IsInOlderBuild(codeNode);
        public static bool IsPresentInBothBuilds<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T> => CompareContext.IsPresentInBothBuilds(codeNode);
        public static bool WasChanged<T>(this ICodeNode<T> codeNode) where T : ICodeNode<T> => CompareContext.WasChanged(codeNode);
        public static bool CodeWasChanged(this ICodeContainer codeContainer) => CompareContext.CodeWasChanged(codeContainer);
        public static bool CommentsWereChanged(this ICodeContainer codeContainer) => CompareContext.CommentsWereChanged(codeContainer);
        public static bool WasAdded(this ICodeElement codeElement) => CompareContext.WasAdded(codeElement);
        public static bool WasRemoved(this ICodeElement codeElement) => CompareContext.WasRemoved(codeElement);
        public static bool IsUsedRecently(this ICodeElement codeElement) => CompareContext.IsUsedRecently(codeElement);
        public static bool IsNotUsedAnymore(this ICodeElement codeElement) => CompareContext.IsNotUsedAnymore(codeElement);
        public static bool VisibilityWasChanged(this IMember member) => CompareContext.VisibilityWasChanged(member);
        public static bool BecameObsolete(this IMember member) => CompareContext.BecameObsolete(member);
        public static bool IsUsedDifferently(this ICodeElementParent codeElementParent) => CompareContext.IsUsedDifferently(codeElementParent);
    }

    /// <summary>
    /// What a query sees: the code base as ICodeBaseView names it, the code base itself, and its
    /// views.
    /// </summary>
    public sealed class QueryGlobals
    {
        internal QueryGlobals(ICodeBase codeBase, ICodeBaseView justMyCode)
        {
            this.codeBase = codeBase;
            JustMyCode = justMyCode;
        }

        public ICodeBase codeBase { get; }
        public ICodeBaseView Application => codeBase.Application;
        public ICodeBaseView ThirdParty => codeBase.ThirdParty;
        public ICodeBaseView JustMyCode { get; }
        public IEnumerable<IProject> Projects => codeBase.Projects;
        public IEnumerable<IPackage> Packages => codeBase.Packages;
        public IEnumerable<IType> Types => codeBase.Types;
        public IEnumerable<IMethod> Methods => codeBase.Methods;
        public IEnumerable<IField> Fields => codeBase.Fields;
    }
}
