// Stand-in for the product's engine: what types, methods and fields share (names, visibility).
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;
using ObveVio.CodeModel;

namespace NDepend.Core.CodeModel
{
    /// <summary>
    /// Holds what types, methods and fields share, such as full name, visibility and attributes
    /// read through Mono.Cecil. It derives the visibility flags, the compiler-generated and
    /// obsolete flags, and a suggested visibility from the application types that use the member.
    /// </summary>
    internal abstract class MemberElement : CodeElement
    {
        protected readonly TypeElement m_ParentType;

        protected MemberElement(CodeBase codeBase, bool isThirdParty, TypeElement parentType) : base(codeBase, isThirdParty)
        {
            m_ParentType = parentType;
        }

        public abstract string FullName { get; }
        public abstract Visibility Visibility { get; }
        public abstract bool IsStatic { get; }
        public abstract bool IsSpecialName { get; }
        protected abstract ICustomAttributeProvider Attributes { get; }

        public IType ParentType => m_ParentType;
        public virtual IPackage ParentPackage => m_ParentType.ParentPackage;
        public virtual IProject ParentProject => m_ParentType.ParentProject;

        public bool IsMethod => this is IMethod;
        public bool IsField => this is IField;
        public bool IsType => this is IType;

        public bool IsPublic => Visibility == Visibility.Public;
        public bool IsPrivate => Visibility == Visibility.Private;
        public bool IsInternal => Visibility == Visibility.Internal;
        public bool IsProtected => Visibility == Visibility.Protected;
        public bool IsProtectedAndInternal => Visibility == Visibility.ProtectedAndInternal;
        public bool IsProtectedOrInternal => Visibility == Visibility.ProtectedOrInternal;
        public bool IsPubliclyVisible => (IsPublic || IsProtected || IsProtectedOrInternal) && (m_ParentType == null || m_ParentType.IsPubliclyVisible);

        public bool IsGeneratedByCompiler => Name.StartsWith("<") || HasAttribute("System.Runtime.CompilerServices.CompilerGeneratedAttribute");
        public bool IsObsolete => HasAttribute("System.ObsoleteAttribute");

        internal bool HasAttribute(string fullName)
        {
            return Attributes != null && Attributes.HasCustomAttributes && Attributes.CustomAttributes.Any(a => a.AttributeType.FullName == fullName);
        }

        /// <summary>
        /// The most restrictive visibility that keeps every current use: private when only the
        /// parent type uses it, internal when only its project does, protected when only derived
        /// types do, public otherwise. Third-party code, interface members and members that a
        /// base or an interface fixes keep their visibility.
        /// </summary>
        public Visibility OptimalVisibility
        {
            get
            {
                if (IsThirdParty || KeepsItsVisibility || (m_ParentType != null && m_ParentType.IsInterface))
                    return Visibility;
                List<TypeElement> users = m_CodeBase.AllTypes.Where(t => !t.IsThirdParty && !t.IsInside(this) && t.UsedClosure.Contains(this)).ToList();
                List<TypeElement> outside = users.Where(t => m_ParentType == null || !t.IsInside(m_ParentType)).ToList();
                if (outside.Count == 0)
                    return m_ParentType == null ? Visibility.Internal : Visibility.Private;
                if (outside.All(t => t.ParentProject == ParentProject))
                    return Visibility.Internal;
                if (m_ParentType != null && outside.All(t => t.ParentProject == ParentProject || t.DeriveFrom(m_ParentType)))
                    return Visibility.Protected;
                return Visibility.Public;
            }
        }

        protected virtual bool KeepsItsVisibility => false;

        private static int Rank(Visibility visibility)
        {
            switch (visibility)
            {
                case Visibility.Private: return 0;
                case Visibility.ProtectedAndInternal: return 1;
                case Visibility.Internal:
                case Visibility.Protected: return 2;
                case Visibility.ProtectedOrInternal: return 3;
                default: return 4;
            }
        }

        private bool CouldBe(Visibility visibility)
        {
            return OptimalVisibility == visibility && Rank(Visibility) > Rank(visibility);
        }

        public bool ShouldBePublic => OptimalVisibility == Visibility.Public && !IsPublic;
        public bool CouldBeInternal => CouldBe(Visibility.Internal);
        public bool CouldBeInternalProtected => CouldBe(Visibility.ProtectedOrInternal);
        public bool CouldBeProtected => CouldBe(Visibility.Protected);
        public bool CouldBePrivate => CouldBe(Visibility.Private);

        internal static Visibility ToVisibility(bool isPublic, bool isPrivate, bool isFamily, bool isAssembly, bool isFamilyAndAssembly, bool isFamilyOrAssembly)
        {
            if (isPublic) return Visibility.Public;
            if (isFamily) return Visibility.Protected;
            if (isAssembly) return Visibility.Internal;
            if (isFamilyAndAssembly) return Visibility.ProtectedAndInternal;
            if (isFamilyOrAssembly) return Visibility.ProtectedOrInternal;
            return Visibility.Private;
        }

        /// <summary>
        /// The name of a type as it reads in a signature: no generic arity suffix, type arguments
        /// between angle brackets.
        /// </summary>
        internal static string DisplayName(TypeReference type)
        {
            switch (type)
            {
                case GenericInstanceType generic:
                    return StripArity(generic.ElementType.Name) + "<" + string.Join(",", generic.GenericArguments.Select(DisplayName)) + ">";
                case ArrayType array:
                    return DisplayName(array.ElementType) + "[]";
                case TypeSpecification specification:
                    return DisplayName(specification.ElementType) + (type.IsByReference ? "&" : type.IsPointer ? "*" : "");
                default:
                    return StripArity(type.Name);
            }
        }

        internal static string StripArity(string name)
        {
            int index = name.IndexOf('`');
            return index < 0 ? name : name.Substring(0, index);
        }
    }
}
