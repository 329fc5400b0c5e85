using ObveVio.CodeModel;
using System;
using System.Text;

#pragma warning disable 108, 114

namespace ObveVio.Reserved.CQLinq
{
    /// <summary>
    /// <para>String extension methods defined in this class are to be used with code query LINQ (CQLinq). 
    /// Indeed, when using Code Query Linq one should match type full names with methods like <c>TypeFullName.MatchType()</c>
    /// or matcher method names with methods like <c>MethodFullName.MatchMethod()</c>.
    /// Thus, you will previously need to add the following namespace to your CQLinq editor:
    /// <c>using ObveVio.Reserved.CQLinq;</c></para>
    /// <para>Extension methods CQLinqDependency are to be used only with methods defined in the <c>ObveVio.CodeModel</c> namespace, like:
    /// <para><c>referenceUser.IsUsing(ObveVio.CodeModel.IType)</c></para> 
    /// </para>
    /// </summary>
    public static class ExtensionMethodsCQLinqDependency
    {
        #region Exception builder

        /// <summary>
        /// DONT_LINK and USE_INSTEAD open every message built below. DONT_LINK ends with CRLF, so
        /// the advice starts on its own line.
        /// </summary>
        internal const string DONT_LINK = "Don't use the namespace ObveVio.Reserved.CQLinq reserved exclusively for usage in CQLinq editor and for CQLinq string queries.\r\n";
        internal const string USE_INSTEAD = "Find code elements by name like in Methods.WithFullName\"XXX\", combined with a method of IUser, IUsed or ExtensionMethodsSequenceUsage, instead of calling ExtensionMethodsCQLinqDependency.";
        /// <summary>
        /// The action name and "(string)" are appended right after USE_INSTEAD with no separator.
        /// Because USE_INSTEAD ends with the class name and a dot, the message ends as
        /// ExtensionMethodsCQLinqDependency.IsUsing(string).
        /// </summary>
        private static NotImplementedException UsageActionNotImplementedUseIStatefullCallBuilder(String usageActionName)
        {
            var builder = new StringBuilder();
            builder.Append(DONT_LINK);
            builder.Append(USE_INSTEAD);
            builder.Append(usageActionName);
            builder.Append("(string)");
            // The exception is returned rather than thrown, so each stub can write throw before
            // the call. That lets a non-void stub need no return statement.
            return new NotImplementedException(builder.ToString());
        }
        #endregion

        #region "Match" methods

        /// <summary>
        /// Holds the implementation assigned in the services provider's static constructor. It
        /// stays null until that assignment runs.
        /// </summary>
        internal static IExtensionMethodsCQLinqDependency s_ExtensionMethodsDelegatedImpl;

        /// <summary>
        /// <para> Prepared to allow no match on methods defined in <c>ObveVio.CodeModel.IMethod</c> and matcher lambda argument methods defined in <c>ObveVio.CodeModel.IMethod</c>.
        /// </para>
        /// <para> To be used this way <c>methodMatcher.AllowNoMatch().IsUsedBy(...)</c> </para>
        /// <para> Use IMethod.HasNoMatch() instead</para>
        /// </summary>
        public static String AllowNoMatch(this String codeElementName)
        {
            // Initialization is requested before the field is read. Swapping these two lines would
            // dereference the field before it is guaranteed to be assigned.
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            // The result comes straight from the implementation. This class adds no validation of
            // the name and no wildcard check.
            return s_ExtensionMethodsDelegatedImpl.AllowNoMatch(codeElementName);
        }


        /// <summary>
        /// Prepare to find match from namespace full name for <see cref="ObveVio.CodeModel.IMethod"/>, <see cref="ObveVio.CodeModel.IType"/>, <see cref="ObveVio.CodeModel.IPackage"/>, <see cref="ObveVio.CodeModel.IField"/>, <see cref="ObveVio.CodeModel.IAssembly"/>
        /// To be used this way <c>methods.WithFullName(me=>me.XXX.MatchAssembly(). The String must not contain any wildcard.
        /// Also use the method <see cref="ExtensionMethodsCQLinqDependency.AllowNoMatch"/> directly after the match method.
        /// </summary>
        public static String MatchAssembly(this String assemblyName)
        {
            // Same order as AllowNoMatch: initialize first, then delegate, returning the
            // implementation's string unchanged.
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.MatchAssembly(assemblyName);
        }

        /// <summary>
        /// Prepare to find match from namespace full name for <see cref="ObveVio.CodeModel.IMethod"/>, <see cref="ObveVio.CodeModel.IType"/>, <see cref="ObveVio.CodeModel.IPackage"/>, <see cref="ObveVio.CodeModel.IField"/>, <see cref="ObveVio.CodeModel.IAssembly"/>
        /// To be used this way <c>methods.WithFullName(me=>me.XXX.MatchPackage(). The String must not contain any wildcard.
        /// Also use the method <see cref="ExtensionMethodsCQLinqDependency.AllowNoMatch"/> directly after the match method.
        /// </summary>
        public static String MatchPackage(this String namespaceName)
        {
            // Initialize, then delegate. The namespace name is passed through as given.
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.MatchPackage(namespaceName);
        }

        /// <summary>
        /// Prepare to find match from full name for <see cref="ObveVio.CodeModel.IMethod"/>, <see cref="ObveVio.CodeModel.IType"/>, <see cref="ObveVio.CodeModel.IPackage"/>, <see cref="ObveVio.CodeModel.IField"/>, <see cref="ObveVio.CodeModel.IAssembly"/>
        ///  To be used this way <c>methods.WithFullName(me=>me.XXX.MatchType(). The String must not contain any wildcard.
        /// Also use the method <see cref="ExtensionMethodsCQLinqDependency.AllowNoMatch"/> directly after the match method.
        /// </summary>
        public static String MatchType(this String typeFullName)
        {
            // Initialize, then delegate. The type full name is passed through as given.
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.MatchType(typeFullName);
        }

        /// <summary>
        /// Prepare to find match from full name for <see cref="ObveVio.CodeModel.IMethod"/>, <see cref="ObveVio.CodeModel.IType"/>, <see cref="ObveVio.CodeModel.IPackage"/>, <see cref="ObveVio.CodeModel.IField"/>, <see cref="ObveVio.CodeModel.IAssembly"/>
        /// To be used this way <c>methods.WithFullName(me=>me.XXX.MatchMethod(). The String must not contain any wildcard.
        /// Also use the method <see cref="ExtensionMethodsCQLinqDependency.AllowNoMatch"/> directly after the match method.
        /// </summary>
        public static String MatchMethod(this String methodFullName)
        {
            // Initialize, then delegate. The method full name is passed through as given.
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.MatchMethod(methodFullName);
        }

        /// <summary>
        /// Prepare to find match from full name for <see cref="ObveVio.CodeModel.IMethod"/>, <see cref="ObveVio.CodeModel.IType"/>, <see cref="ObveVio.CodeModel.IPackage"/>, <see cref="ObveVio.CodeModel.IField"/>, <see cref="ObveVio.CodeModel.IAssembly"/>
        /// To be used this way <c>methods.WithFullName(me=>me.XXX.MatchField(). The String must not contain any wildcard.
        /// Also use the method <see cref="ExtensionMethodsCQLinqDependency.AllowNoMatch"/> directly after the match method.
        /// </summary>
        public static String MatchField(this String fieldFullName)
        {
            // Initialize, then delegate. The field full name is passed through as given.
            ObveVio.ReservedLowLevel.APIInitializer.EnsureAPIInitialized();
            return s_ExtensionMethodsDelegatedImpl.MatchField(fieldFullName);
        }

        /// <summary>
        /// The contract the core initializer hands over. It has one member per public Match
        /// extension, with the same parameter names, so the extensions can forward one to one.
        /// </summary>
        internal interface IExtensionMethodsCQLinqDependency
        {
            String AllowNoMatch(String codeElementName);
            String MatchAssembly(String assemblyName);
            String MatchPackage(String namespaceName);
            String MatchType(String typeFullName);
            String MatchMethod(String methodFullName);
            String MatchField(String fieldFullName);
        }

        #endregion

        #region usage methods in ObveVio.CodeModel

        /// <summary>
        /// Overload resolution prefers an applicable instance method. On IProject,
        /// IsUsedBy(ICodeElement) and its relatives bind to the model, so only a string argument
        /// reaches these extensions. Every usage extension below always throws
        /// NotImplementedException with a message naming itself, and none delegates anywhere.
        /// </summary>
        public static bool IsUsedBy(this IUsed usedCodeElement, string userCodeElementFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsedBy"); }
        public static bool IsUsedByProject(this IUsed usedCodeElement, string userAssemblyName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsedByProject"); }
        public static bool IsUsedByPackage(this IUsed usedCodeElement, string userNamespaceName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsedByPackage"); }
        public static bool IsUsedByType(this IUsed usedCodeElement, string userTypeFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsedByType"); }
        public static bool IsUsedByMethod(this IUsed usedCodeElement, string userMethodFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsedByMethod"); }
        /// <summary>
        /// The Depth variants return UInt16? but never return at all: they throw the same way as
        /// the bool ones.
        /// </summary>
        public static UInt16? DepthOfIsUsedBy(this IUsed usedCodeElement, string userCodeElementFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("DepthOfIsUsedBy"); }
        public static bool IsIndirectlyUsedBy(this IUsed usedCodeElement, string userCodeElementFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsIndirectlyUsedBy"); }

        /// <summary>
        /// Mirror of the IsUsedBy group on IUser, with the roles of user and used swapped. Each one
        /// throws the same way.
        /// </summary>
        public static bool IsUsing(this IUser userCodeElement, string usedCodeElementFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsing"); }
        public static bool IsUsingProject(this IUser userCodeElement, string usedAssemblyName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsingProject"); }
        public static bool IsUsingPackage(this IUser userCodeElement, string usedNamespaceName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsingPackage"); }
        public static bool IsUsingType(this IUser userCodeElement, string usedTypeFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsingType"); }
        public static bool IsUsingMethod(this IUser userCodeElement, string usedMethodFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsingMethod"); }
        public static bool IsUsingField(this IUser userCodeElement, string usedFieldFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsUsingField"); }
        public static UInt16? DepthOfIsUsing(this IUser userCodeElement, string usedCodeElementFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("DepthOfIsUsing"); }
        public static bool IsIndirectlyUsing(this IUser userCodeElement, string usedCodeElementFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IsIndirectlyUsing"); }

        /// <summary>
        /// Type relation stubs. For example, calling DeriveFrom with a string throws a message
        /// ending DeriveFrom(string).
        /// </summary>
        public static UInt16? DepthOfDeriveFrom(this IType type, string baseClassFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("DepthOfDeriveFrom"); }
        public static bool DeriveFrom(this IType type, string baseClassFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("DeriveFrom"); }
        public static bool Implement(this IType type, string interfaceFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("Implement"); }

        /// <summary>
        /// Method-level stubs for return type, field assignment and object creation. The direct,
        /// indirect and depth forms all throw.
        /// </summary>
        public static bool ReturnTypeIs(this IMethod method, string returnTypeFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("ReturnTypeIs"); }
        public static bool AssignField(this IMethod method, string assignedFieldFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("AssignField"); }
        public static bool IndirectlyAssignField(this IMethod method, string assignedFieldFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IndirectlyAssignField"); }
        public static UInt16? DepthOfAssignField(this IMethod method, string assignedFieldFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("DepthOfAssignField"); }
        public static bool CreateA(this IMethod method, string createdTypeFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("CreateA"); }
        public static bool IndirectlyCreateA(this IMethod method, string createdTypeFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("IndirectlyCreateA"); }
        public static UInt16? DepthOfCreateA(this IMethod method, string createdTypeFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("DepthOfCreateA"); }

        public static bool FieldTypeIs(this IField field, string fieldTypeFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("FieldTypeIs"); }
        /// <summary>
        /// An instance HasAnnotation taking an IType, as on IProject, is chosen over this extension
        /// for IType arguments. A string argument binds here and throws.
        /// </summary>
        public static bool HasAnnotation(this IAnnotationTarget attributeTargetCodeElement, string attributeTypeFullName) { throw UsageActionNotImplementedUseIStatefullCallBuilder("HasAnnotation"); }


        #endregion
    }
}
