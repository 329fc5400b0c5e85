// Stand-in for the product's engine: methods and fields of the code model, and the source files
// that the symbol files name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;
using ObveVio.CodeModel;
using ObveVio.Path;

namespace NDepend.Core.CodeModel
{
    /// <summary>
    /// Wraps a Mono.Cecil method or field reference. AssemblyReader fills the call, field, type and
    /// line lists, and the metrics and queries are computed from those lists or by scanning every
    /// type of the code base, so they reflect only what was read.
    /// </summary>
    internal sealed class MethodElement : MemberElement, IMethod
    {
        private readonly MethodReference m_Ref;
        private readonly MethodDefinition m_Def;

        // Read from the IL by AssemblyReader.
        internal readonly List<MethodElement> Called = new List<MethodElement>();
        internal readonly HashSet<FieldElement> FieldsRead = new HashSet<FieldElement>();
        internal readonly HashSet<FieldElement> FieldsWritten = new HashSet<FieldElement>();
        internal readonly HashSet<TypeElement> TypesReferenced = new HashSet<TypeElement>();
        internal readonly HashSet<TypeElement> TypesCreated = new HashSet<TypeElement>();
        internal readonly List<MethodElement> Callers = new List<MethodElement>();
        internal readonly List<MethodElement> DirectOverridden = new List<MethodElement>();
        internal TypeElement ReturnTypeElement;
        internal bool UsesBoxing, UsesUnboxing, UsesPointers, UsesPinning;
        internal uint? NbInstructions;
        internal string ILText = "";
        internal ushort? ILComplexity, ILNestingDepth;
        internal readonly List<SourceFileLine> Lines = new List<SourceFileLine>();
        internal uint? CoveredLines, NotCoveredLines;
        internal byte? BranchCoverage;

        internal MethodElement(CodeBase codeBase, bool isThirdParty, MethodReference reference, TypeElement parentType)
            : base(codeBase, isThirdParty, parentType)
        {
            m_Ref = reference;
            m_Def = reference as MethodDefinition;
        }

        internal MethodDefinition Definition => m_Def;

        public override string Name
        {
            get
            {
                string generic = m_Ref.HasGenericParameters ? "<" + string.Join(",", m_Ref.GenericParameters.Select(p => p.Name)) + ">" : "";
                return m_Ref.Name + generic + "(" + string.Join(",", m_Ref.Parameters.Select(p => DisplayName(p.ParameterType))) + ")";
            }
        }

        public string SimpleName => m_Ref.Name;
        public override string FullName => m_ParentType.FullName + "." + Name;
        internal override CodeElement ParentElement => m_ParentType;
        internal override IEnumerable<CodeElement> ChildElements => Enumerable.Empty<CodeElement>();
        internal override IEnumerable<CodeElement> DirectUses => Called.Concat<CodeElement>(FieldsRead).Concat(FieldsWritten).Concat(TypesReferenced);
        protected override ICustomAttributeProvider Attributes => m_Def;
        protected override bool KeepsItsVisibility => IsEntryPoint || IsClassConstructor || (m_Def != null && m_Def.IsVirtual) || DirectOverridden.Count > 0;

        public override Visibility Visibility => m_Def == null ? Visibility.Public :
            ToVisibility(m_Def.IsPublic, m_Def.IsPrivate, m_Def.IsFamily, m_Def.IsAssembly, m_Def.IsFamilyAndAssembly, m_Def.IsFamilyOrAssembly);
        public override bool IsStatic => !m_Ref.HasThis;
        public override bool IsSpecialName => m_Def != null && m_Def.IsSpecialName;
        public override IEnumerable<ISourceFileLine> SourceDecls => Lines.Take(1);

        public override uint? NbBCInstructions => NbInstructions;
        public override uint? NbLinesOfCode => Lines.Count == 0 ? null : (uint?)Lines.Select(l => l.Line).Distinct().Count();
        public override uint? NbLinesOfCodeCovered => CoveredLines;
        public override uint? NbLinesOfCodeNotCovered => NotCoveredLines;

        public IEnumerable<IMethod> MethodsCalled => Called.Distinct();
        public IEnumerable<IMember> MembersUsed => MethodsCalled.Concat<IMember>(FieldsUsed);
        public IEnumerable<IMethod> MethodsCallingMe => Callers.Distinct();
        public IEnumerable<IField> FieldsUsed => FieldsRead.Union(FieldsWritten);
        public IEnumerable<IField> FieldsAssigned => FieldsWritten;
        public IEnumerable<IField> FieldsReadButNotAssigned => FieldsRead.Except(FieldsWritten);

        public IEnumerable<IMethod> OverriddensBase => DirectOverridden.SelectMany(m => new[] { m }.Concat(m.OverriddensBase.Cast<MethodElement>())).Distinct();
        public IEnumerable<IMethod> OverridesDerived => m_CodeBase.AllTypes.SelectMany(t => t.MethodElements).Where(m => m.OverriddensBase.Contains(this));
        public IEnumerable<IMethod> OverridesDirectDerived => m_CodeBase.AllTypes.SelectMany(t => t.MethodElements).Where(m => m.DirectOverridden.Contains(this));
        public IEnumerable<IMethod> Overloads => m_ParentType.MethodElements.Where(m => m != this && m.SimpleName == SimpleName);

        public IType ReturnType => ReturnTypeElement;
        public bool AssignField(IField fieldAssigned) => FieldsWritten.Contains(fieldAssigned);
        public bool CreateA(IType typeCreated) => TypesCreated.Contains(typeCreated);

        public bool IsConstructor => m_Ref.Name == ".ctor";
        public bool IsClassConstructor => m_Ref.Name == ".cctor";
        public bool IsPropertySetter => m_Def != null && m_Def.IsSetter;
        public bool IsPropertyGetter => m_Def != null && m_Def.IsGetter;
        public bool IsEntryPoint => m_Def != null && m_Def.Module.EntryPoint == m_Def;
        public bool IsGeneric => m_Ref.HasGenericParameters;
        public bool IsOverloaded => Overloads.Any();
        public bool IsAbstract => m_Def != null && m_Def.IsAbstract;

        // State: fields of the parent type written or read, per instance or per type.
        public bool ChangesObjectState => FieldsWritten.Any(f => !f.IsStatic && f.ParentType == m_ParentType);
        public bool ChangesTypeState => FieldsWritten.Any(f => f.IsStatic && f.ParentType == m_ParentType);
        public bool ReadsMutableTypeState => FieldsRead.Any(f => f.IsStatic && !f.IsImmutable && f.ParentType == m_ParentType);
        public bool ReadsMutableObjectState => FieldsRead.Any(f => !f.IsStatic && !f.IsImmutable && f.ParentType == m_ParentType);
        public bool ReadsImmutableTypeState => FieldsRead.Any(f => f.IsStatic && f.IsImmutable && f.ParentType == m_ParentType);
        public bool ReadsImmutableObjectState => FieldsRead.Any(f => !f.IsStatic && f.IsImmutable && f.ParentType == m_ParentType);

        /// <summary>
        /// In this stub this is always null, while the product's engine computes it from the source
        /// code.
        /// </summary>
        public ushort? CyclomaticComplexity => null;
        public ushort? BCCyclomaticComplexity => ILComplexity;
        public ushort? BCNestingDepth => ILNestingDepth;
        public ushort? NbOverloads => (ushort)Overloads.Count();
        public ushort NbParameters => (ushort)m_Ref.Parameters.Count;
        public ushort? NbVariables => m_Def != null && m_Def.HasBody ? (ushort?)m_Def.Body.Variables.Count : null;
        public uint? NbMethodsCalled => (uint)MethodsCalled.Count();
        public uint NbMethodsCallingMe => (uint)MethodsCallingMe.Count();
        /// <summary>
        /// In this stub the rank is always null, while the product's engine computes a rank for
        /// methods from the dependency graph.
        /// </summary>
        public float? Rank => null;
        public byte? PercentageBranchCoverage => BranchCoverage;
    }

    internal sealed class FieldElement : MemberElement, IField
    {
        private readonly FieldReference m_Ref;
        private readonly FieldDefinition m_Def;
        internal TypeElement FieldTypeElement;
        internal readonly List<TypeElement> TypeArgumentElements = new List<TypeElement>();

        internal FieldElement(CodeBase codeBase, bool isThirdParty, FieldReference reference, TypeElement parentType)
            : base(codeBase, isThirdParty, parentType)
        {
            m_Ref = reference;
            m_Def = reference as FieldDefinition;
        }

        internal FieldDefinition Definition => m_Def;
        public override string Name => m_Ref.Name;
        public override string FullName => m_ParentType.FullName + "." + Name;
        internal override CodeElement ParentElement => m_ParentType;
        internal override IEnumerable<CodeElement> ChildElements => Enumerable.Empty<CodeElement>();
        internal override IEnumerable<CodeElement> DirectUses => new[] { FieldTypeElement }.Concat(TypeArgumentElements).Where(t => t != null);
        protected override ICustomAttributeProvider Attributes => m_Def;
        protected override bool KeepsItsVisibility => IsEnumValue;

        public override Visibility Visibility => m_Def == null ? Visibility.Public :
            ToVisibility(m_Def.IsPublic, m_Def.IsPrivate, m_Def.IsFamily, m_Def.IsAssembly, m_Def.IsFamilyAndAssembly, m_Def.IsFamilyOrAssembly);
        public override bool IsStatic => m_Def != null && m_Def.IsStatic;
        public override bool IsSpecialName => m_Def != null && m_Def.IsSpecialName;

        private IEnumerable<MethodElement> AllMethods => m_CodeBase.AllTypes.SelectMany(t => t.MethodElements);
        public IEnumerable<IMethod> MethodsUsingMe => AllMethods.Where(m => m.FieldsRead.Contains(this) || m.FieldsWritten.Contains(this));
        public IEnumerable<IMethod> MethodsAssigningMe => AllMethods.Where(m => m.FieldsWritten.Contains(this));
        public IEnumerable<IMethod> MethodsReadingMeButNotAssigningMe => AllMethods.Where(m => m.FieldsRead.Contains(this) && !m.FieldsWritten.Contains(this));
        public IType FieldType => FieldTypeElement;
        public uint NbMethodsUsingMe => (uint)MethodsUsingMe.Count();

        /// <summary>
        /// Bytes the field takes in an instance: the size of a primitive or a pointer, or the sum
        /// of the instance fields of a structure.
        /// </summary>
        public ushort? SizeOfInst
        {
            get
            {
                TypeReference type = m_Ref.FieldType;
                switch (type.MetadataType)
                {
                    case MetadataType.Boolean: case MetadataType.Byte: case MetadataType.SByte: return 1;
                    case MetadataType.Char: case MetadataType.Int16: case MetadataType.UInt16: return 2;
                    case MetadataType.Int32: case MetadataType.UInt32: case MetadataType.Single: return 4;
                    case MetadataType.Int64: case MetadataType.UInt64: case MetadataType.Double: return 8;
                    case MetadataType.ValueType: return FieldTypeElement?.IsEnumeration == true ? (ushort)4 : FieldTypeElement?.SizeOfInst;
                    default: return (ushort)IntPtr.Size;
                }
            }
        }

        public bool IsEnumValue => m_ParentType.IsEnumeration && IsLiteral;
        public bool IsLiteral => m_Def != null && m_Def.IsLiteral;
        public bool IsInitOnly => m_Def != null && m_Def.IsInitOnly;
        public bool IsImmutable => IsInitOnly || IsLiteral;
    }

    internal sealed class SourceFile : ISourceFile
    {
        private readonly string m_Path;

        /// <summary>
        /// The path rebased; buildPath is the path before rebasing, which coverage files name.
        /// </summary>
        internal SourceFile(string path, string buildPath)
        {
            m_Path = path;
            BuildPath = buildPath;
        }

        internal string BuildPath { get; }

        public IAbsoluteFilePath FilePath => PathHelpers.IsValidAbsoluteFilePath(m_Path, out _) ? m_Path.ToAbsoluteFilePath() : null;
        public string FilePathString => m_Path;
        public string DirectoryPath => System.IO.Path.GetDirectoryName(m_Path);
        public string FileName => System.IO.Path.GetFileName(m_Path);
        public string FileNameWithoutExtension => System.IO.Path.GetFileNameWithoutExtension(m_Path);
        public string FileNameExtension => System.IO.Path.GetExtension(m_Path);
    }

    internal sealed class SourceFileLine : ISourceFileLine
    {
        private readonly SourceFile m_SourceFile;
        private readonly uint m_Line;

        internal SourceFileLine(SourceFile sourceFile, uint line)
        {
            m_SourceFile = sourceFile;
            m_Line = line;
        }

        public ISourceFile SourceFile => m_SourceFile;
        public uint Line => m_Line;
    }
}
