// Stand-in for the product's engine: types of the code model, read from their definition, or from
// a reference alone when a third-party assembly cannot be found.
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;
using ObveVio.CodeModel;

namespace NDepend.Core.CodeModel
{
    internal sealed class TypeElement : MemberElement, IType
    {
        private readonly TypeReference m_Ref;
        private readonly TypeDefinition m_Def;
        private readonly PackageElement m_Package;
        internal readonly List<TypeElement> NestedTypeElements = new List<TypeElement>();
        internal readonly List<MethodElement> MethodElements = new List<MethodElement>();
        internal readonly List<FieldElement> FieldElements = new List<FieldElement>();
        internal TypeElement BaseClassElement;
        internal readonly List<TypeElement> InterfaceElements = new List<TypeElement>();

        internal TypeElement(CodeBase codeBase, bool isThirdParty, TypeReference reference, PackageElement package, TypeElement parentType)
            : base(codeBase, isThirdParty, parentType)
        {
            m_Ref = reference;
            m_Def = reference as TypeDefinition;
            m_Package = package;
        }

        internal TypeDefinition Definition => m_Def;

        public override string Name
        {
            get
            {
                string name = SimpleName;
                int arity = m_Ref.Name.IndexOf('`') < 0 ? 0 : int.Parse(m_Ref.Name.Substring(m_Ref.Name.IndexOf('`') + 1));
                if (arity > 0)
                    name += "<" + string.Join(",", m_Ref.GenericParameters.Skip(m_Ref.GenericParameters.Count - arity).Select(p => p.Name)) + ">";
                return m_ParentType == null ? name : m_ParentType.Name + "+" + name;
            }
        }

        public string SimpleName => StripArity(m_Ref.Name);
        public override string FullName => m_Package.Name.Length == 0 ? Name : m_Package.Name + "." + Name;
        public override IPackage ParentPackage => m_Package;
        public override IProject ParentProject => m_Package.ParentProject;
        internal override CodeElement ParentElement => (CodeElement)m_ParentType ?? m_Package;
        internal override IEnumerable<CodeElement> ChildElements => NestedTypeElements.Concat<CodeElement>(MethodElements).Concat(FieldElements);
        internal override IEnumerable<CodeElement> DirectUses => InterfaceElements.Concat(new[] { BaseClassElement }).Where(t => t != null);
        protected override ICustomAttributeProvider Attributes => m_Def;

        public override Visibility Visibility => m_Def == null ? Visibility.Public :
            m_Def.IsNested ? ToVisibility(m_Def.IsNestedPublic, m_Def.IsNestedPrivate, m_Def.IsNestedFamily, m_Def.IsNestedAssembly, m_Def.IsNestedFamilyAndAssembly, m_Def.IsNestedFamilyOrAssembly)
                           : (m_Def.IsPublic ? Visibility.Public : Visibility.Internal);
        public override bool IsStatic => m_Def != null && m_Def.IsAbstract && m_Def.IsSealed;
        public override bool IsSpecialName => m_Def != null && m_Def.IsSpecialName;

        public override IEnumerable<ISourceFileLine> SourceDecls =>
            MethodElements.SelectMany(m => m.SourceDecls).GroupBy(l => l.SourceFile).Select(g => g.OrderBy(l => l.Line).First());

        public override uint? NbBCInstructions => Sum(MethodElements, m => m.NbBCInstructions);
        public override uint? NbLinesOfCode => Sum(MethodElements, m => m.NbLinesOfCode);
        public override uint? NbLinesOfCodeCovered => Sum(MethodElements, m => m.NbLinesOfCodeCovered);
        public override uint? NbLinesOfCodeNotCovered => Sum(MethodElements, m => m.NbLinesOfCodeNotCovered);

        // usage
        public IEnumerable<IType> TypesUsed => Used<TypeElement>();
        public IEnumerable<IType> TypesUsingMe => UsersAmong(m_CodeBase.AllTypes);
        public bool? ContainsMethodDependencyCycle => HasCycle(MethodElements, m => m.MethodsCalled.Cast<MethodElement>());

        // children
        public IEnumerable<IType> DirectNestedTypes => NestedTypeElements;
        public IEnumerable<IType> NestedTypes => NestedTypeElements.SelectMany(t => new[] { t }.Concat(t.NestedTypes.Cast<TypeElement>()));
        public IEnumerable<IMethod> Constructors => MethodElements.Where(m => m.IsConstructor);
        public IEnumerable<IMethod> Methods => MethodElements.Where(m => !m.IsConstructor && !m.IsClassConstructor);
        public IEnumerable<IMethod> MethodsAndContructors => MethodElements;
        public IEnumerable<IField> Fields => FieldElements;
        public IEnumerable<IMember> Members => MethodElements.Concat<IMember>(FieldElements);
        public IMethod ClassConstructor => MethodElements.FirstOrDefault(m => m.IsClassConstructor);
        public IEnumerable<IMethod> StaticMethods => Methods.Where(m => m.IsStatic);
        public IEnumerable<IField> StaticFields => FieldElements.Where(f => f.IsStatic);
        public IEnumerable<IMember> StaticMembers => StaticMethods.Concat<IMember>(StaticFields);
        public IEnumerable<IMethod> InstanceMethods => Methods.Where(m => !m.IsStatic);
        public IEnumerable<IMethod> InstanceMethodsAndContructors => MethodElements.Where(m => !m.IsStatic);
        public IEnumerable<IField> InstanceFields => FieldElements.Where(f => !f.IsStatic);
        public IEnumerable<IMember> InstanceMembers => InstanceMethodsAndContructors.Concat<IMember>(InstanceFields);

        // inheritance
        public IType BaseClass => BaseClassElement;

        public IEnumerable<IType> BaseClasses
        {
            get
            {
                for (TypeElement t = BaseClassElement; t != null; t = t.BaseClassElement)
                    yield return t;
            }
        }

        public bool DeriveFrom(IType baseClass) => BaseClasses.Contains(baseClass);

        public ushort? DepthOfDeriveFrom(IType baseClass)
        {
            int index = BaseClasses.ToList().IndexOf(baseClass);
            return index < 0 ? null : (ushort?)(index + 1);
        }

        public IEnumerable<IType> DirectDerivedTypes => m_CodeBase.AllTypes.Where(t => t.BaseClassElement == this);
        public IEnumerable<IType> DerivedTypes => m_CodeBase.AllTypes.Where(t => t.DeriveFrom(this));
        public bool Implement(IType @interface) => InterfacesImplemented.Contains(@interface);

        public IEnumerable<IType> InterfacesImplemented
        {
            get
            {
                var all = new List<TypeElement>();
                void Add(TypeElement type)
                {
                    foreach (TypeElement i in type.InterfaceElements.Where(i => !all.Contains(i)))
                    {
                        all.Add(i);
                        Add(i);
                    }
                }
                for (TypeElement t = this; t != null; t = t.BaseClassElement)
                    Add(t);
                return all;
            }
        }

        public IEnumerable<IType> TypesThatImplementMe => m_CodeBase.AllTypes.Where(t => t.Implement(this));

        // metrics
        public uint? CyclomaticComplexity => null;
        public uint? BCCyclomaticComplexity => IsThirdParty ? null : (uint?)MethodElements.Sum(m => m.BCCyclomaticComplexity ?? 0);
        public ushort? NbMethods => (ushort)MethodElements.Count;
        public ushort? NbFields => (ushort)FieldElements.Count;
        public ushort? SizeOfInst => m_Def == null || IsInterface ? null : (ushort?)(FieldElements.Where(f => !f.IsStatic).Sum(f => f.SizeOfInst ?? 0) + (BaseClassElement?.SizeOfInst ?? 0));
        public ushort? DepthOfInheritance => (ushort)BaseClasses.Count();
        public ushort? NbChildren => (ushort)DerivedTypes.Count();
        public ushort NbInterfacesImplemented => (ushort)InterfacesImplemented.Count();
        public uint? NbTypesUsed => (uint)TypesUsed.Count();
        public uint NbTypesUsingMe => (uint)TypesUsingMe.Count();

        /// <summary>
        /// Association between types: the members of other types that the methods of this one use.
        /// </summary>
        public ushort? ABT => (ushort)MethodElements.SelectMany(m => m.MembersUsed).Distinct().Count(m => m.ParentType != this);
        /// <summary>
        /// Rank, LCOM and LCOMHS are fixed at null in this stub, whereas the product's engine
        /// computes the type rank and both lack-of-cohesion metrics for types.
        /// </summary>
        public float? Rank => null;
        public float? LCOM => null;
        public float? LCOMHS => null;

        // kinds
        public bool IsGeneric => m_Ref.HasGenericParameters;
        public bool IsAbstract => m_Def != null && m_Def.IsAbstract && !m_Def.IsSealed;
        public bool IsClass => m_Def != null && m_Def.IsClass && !m_Def.IsValueType && !m_Def.IsInterface;
        public bool IsStructure => m_Def != null && m_Def.IsValueType && !m_Def.IsEnum;
        public bool IsEnumeration => m_Def != null && m_Def.IsEnum;
        public bool IsInterface => m_Def != null && m_Def.IsInterface;
        public bool IsDelegate => BaseClassElement != null && BaseClassElement.FullName == "System.MulticastDelegate";
        public bool IsExceptionClass => BaseClasses.Any(t => t.FullName == "System.Exception");
        public bool IsAnnotationClass => BaseClasses.Any(t => t.FullName == "System.Attribute");
        public bool IsFinal => m_Def != null && m_Def.IsSealed;
        public bool IsNested => m_ParentType != null;
        public bool IsSerializable => m_Def != null && m_Def.IsSerializable;
        public bool IsUsingBoxing => MethodElements.Any(m => m.UsesBoxing);
        public bool IsUsingUnboxing => MethodElements.Any(m => m.UsesUnboxing);
        public bool IsUsingPointers => MethodElements.Any(m => m.UsesPointers);
        public bool IsUsingPinning => MethodElements.Any(m => m.UsesPinning);
        public bool HasFinalizer => MethodElements.Any(m => m.SimpleName == "Finalize" && m.NbParameters == 0 && !m.IsStatic);

        /// <summary>
        /// Every instance field is read-only, and so are those of the base classes.
        /// </summary>
        public bool IsImmutable => m_Def != null && !IsInterface && !IsStatic && BaseClasses.Prepend(this).All(t => t.InstanceFields.All(f => f.IsInitOnly));
    }
}
