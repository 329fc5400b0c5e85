/*
 * Abstract class implementing IField in two groups: the members IField shares with other code
 * elements (names, parents, usage checks, visibility and access flags) are abstract and must be
 * overridden by any concrete subclass. The field-specific members are non-virtual getters that
 * throw NotImplementedException when read.
 */
using System;
using System.Collections.Generic;

namespace ObveVio.CodeModel
{
	internal abstract class IFieldContract : IField
	{
		#region Inherited (Members)

		public abstract string Name { get; }

		public abstract ICodeBase ParentCodeBase { get; }

		public abstract bool IsThirdParty { get; }

		public abstract bool SourceFileDeclAvailable { get; }

		public abstract IEnumerable<ISourceFileLine> SourceDecls { get; }

		public abstract bool HasAnnotation(IType annotationClass);

		public abstract bool IsUsedBy(ICodeElement codeElementUser);

		/// <summary>
		/// The usage checks each take one user element at a different level (project, package, type
		/// or method), plus the general ICodeElement form.
		/// </summary>
		public abstract bool IsUsedByProject(IProject assemblyUser);

		public abstract bool IsUsedByPackage(IPackage namespaceUser);

		public abstract bool IsUsedByType(IType typeUser);

		public abstract bool IsUsedByMethod(IMethod methodUser);

		public abstract string FullName { get; }

		public abstract IType ParentType { get; }

		public abstract IPackage ParentPackage { get; }

		public abstract IProject ParentProject { get; }

		public abstract bool IsPubliclyVisible { get; }

		public abstract bool IsPublic { get; }

		public abstract bool IsPrivate { get; }

		public abstract bool IsInternal { get; }

		public abstract bool IsProtected { get; }

		public abstract bool IsProtectedAndInternal { get; }

		public abstract bool IsProtectedOrInternal { get; }

		public abstract bool IsStatic { get; }

		public abstract bool IsSpecialName { get; }

		public abstract bool IsGeneratedByCompiler { get; }

		public abstract bool IsObsolete { get; }

		public abstract bool ShouldBePublic { get; }

		public abstract bool CouldBeInternal { get; }

		public abstract bool CouldBeInternalProtected { get; }

		public abstract bool CouldBeProtected { get; }

		public abstract bool CouldBePrivate { get; }

		public abstract int UniqueID { get; }

		#endregion Inherited (Members)

		#region IField (Members)

		/// <summary>
		/// Every getter in this region is non-virtual and throws NotImplementedException, so
		/// reading any of them through this class fails at run time.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IMethod> MethodsUsingMe
		{
			get { throw new NotImplementedException(); }
		}

		public System.Collections.Generic.IEnumerable<IMethod> MethodsAssigningMe
		{
			get { throw new NotImplementedException(); }
		}

		public System.Collections.Generic.IEnumerable<IMethod> MethodsReadingMeButNotAssigningMe
		{
			get { throw new NotImplementedException(); }
		}

		public IType FieldType
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// SizeOfInst is a nullable UInt16, so callers must handle null as a possible result, and
		/// any value lies between 0 and 65535.
		/// </summary>
		public UInt16? SizeOfInst
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// NbMethodsUsingMe is unsigned, so a count read from it cannot be negative; it sits beside
		/// MethodsUsingMe, which yields the methods themselves.
		/// </summary>
		public UInt32 NbMethodsUsingMe
		{
			get { throw new NotImplementedException(); }
		}

		public Boolean IsEnumValue
		{
			get { throw new NotImplementedException(); }
		}

		public Boolean IsEventDelegateObject
		{
			get { throw new NotImplementedException(); }
		}

		public Boolean IsLiteral
		{
			get { throw new NotImplementedException(); }
		}

		public Boolean IsInitOnly
		{
			get { throw new NotImplementedException(); }
		}

		public Boolean IsImmutable
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Visibility and OptimalVisibility share the Visibility type, so the two can be compared
		/// directly.
		/// </summary>
		public Visibility Visibility
		{
			get { throw new NotImplementedException(); }
		}

		public Visibility OptimalVisibility
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// IsMethod, IsField and IsType are three independent Boolean getters; nothing in this
		/// class ties their values together.
		/// </summary>
		public Boolean IsMethod
		{
			get { throw new NotImplementedException(); }
		}

		public Boolean IsField
		{
			get { throw new NotImplementedException(); }
		}

		public Boolean IsType
		{
			get { throw new NotImplementedException(); }
		}
		
		#endregion IField (Members)
	}
}
