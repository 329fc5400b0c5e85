// Stand-in for the product's engine: projects (assemblies) and packages (namespaces, one per
// assembly) of the code model.
using System;
using System.Collections.Generic;
using System.Linq;
using ObveVio.CodeModel;
using ObveVio.Path;

namespace NDepend.Core.CodeModel
{
    internal sealed class ProjectElement : CodeElement, IProject
    {
        private readonly string m_Name;
        private readonly IAbsoluteFilePath m_FilePath;
        internal readonly List<PackageElement> PackageElements = new List<PackageElement>();

        internal ProjectElement(CodeBase codeBase, bool isThirdParty, string name, IAbsoluteFilePath filePath) : base(codeBase, isThirdParty)
        {
            m_Name = name;
            m_FilePath = filePath;
        }

        public override string Name => m_Name;
        public IAbsoluteFilePath FilePath => m_FilePath;
        internal override CodeElement ParentElement => null;
        internal override IEnumerable<CodeElement> ChildElements => PackageElements;

        internal PackageElement GetOrAddPackage(string name)
        {
            PackageElement package = PackageElements.FirstOrDefault(p => p.Name == name);
            if (package == null)
            {
                package = new PackageElement(m_CodeBase, this, name);
                PackageElements.Add(package);
            }
            return package;
        }

        public IEnumerable<IPackage> ChildPackages => PackageElements;
        public IEnumerable<IType> ChildTypes => PackageElements.SelectMany(p => p.TypeElements);
        public IEnumerable<IMethod> ChildMethods => ChildTypes.SelectMany(t => t.MethodsAndContructors);
        public IEnumerable<IField> ChildFields => ChildTypes.SelectMany(t => t.Fields);

        public bool? ContainsPackageDependencyCycle => HasCycle(PackageElements, p => p.Used<PackageElement>());

        public IEnumerable<IProject> PackagesUsed => Used<ProjectElement>();
        public IEnumerable<IProject> PackagesUsingMe => UsersAmong(m_CodeBase.AllProjects);

        public uint? NbMethods => (uint)ChildMethods.Count();
        public uint? NbFields => (uint)ChildFields.Count();
        public uint? NbTypes => (uint)ChildTypes.Count();
        public ushort? NbPackages => (ushort)PackageElements.Count;

        // Robert Martin's metrics: afferent coupling (types of other projects that use this one's
        // types) and efferent coupling (types of other projects that this one's types use).
        public uint? NbTypesUsingMe => (uint)m_CodeBase.AllTypes.Count(t => !t.IsThirdParty && t.ParentProject != this && t.Used<TypeElement>().Any(u => u.ParentProject == this));
        public uint? NbTypesUsed => (uint)Used<TypeElement>().Count(t => t.ParentProject != this);

        public float? Abstractness
        {
            get
            {
                int nbTypes = ChildTypes.Count();
                return nbTypes == 0 ? (float?)null : (float)ChildTypes.Count(t => t.IsAbstract || t.IsInterface) / nbTypes;
            }
        }

        public float? Instability
        {
            get
            {
                float efferent = NbTypesUsed.Value, afferent = NbTypesUsingMe.Value;
                return efferent + afferent == 0 ? 0f : efferent / (efferent + afferent);
            }
        }

        public float? NormDistFromMainSeq => Abstractness == null ? null : (float?)Math.Abs(Abstractness.Value + Instability.Value - 1);
        public float? DistFromMainSeq => NormDistFromMainSeq / (float)Math.Sqrt(2);
        /// <summary>
        /// Always null in this stub, whereas the product's engine computes relational cohesion for
        /// each assembly.
        /// </summary>
        public float? RelationalCohesion => null;
    }

    internal sealed class PackageElement : CodeElement, IPackage
    {
        private readonly ProjectElement m_Project;
        private readonly string m_Name;
        internal readonly List<TypeElement> TypeElements = new List<TypeElement>();

        internal PackageElement(CodeBase codeBase, ProjectElement project, string name) : base(codeBase, project.IsThirdParty)
        {
            m_Project = project;
            m_Name = name;
        }

        public override string Name => m_Name;
        public string SimpleName => m_Name.Substring(m_Name.LastIndexOf('.') + 1);
        internal override CodeElement ParentElement => m_Project;
        internal override IEnumerable<CodeElement> ChildElements => TypeElements.Where(t => t.ParentType == null);

        // The totals count every type of the package, nested ones too.
        public override uint? NbBCInstructions => Sum(TypeElements, t => t.NbBCInstructions);
        public override uint? NbLinesOfCode => Sum(TypeElements, t => t.NbLinesOfCode);
        public override uint? NbLinesOfCodeCovered => Sum(TypeElements, t => t.NbLinesOfCodeCovered);
        public override uint? NbLinesOfCodeNotCovered => Sum(TypeElements, t => t.NbLinesOfCodeNotCovered);

        public IProject ParentProject => m_Project;
        public IEnumerable<IType> ChildTypes => TypeElements;
        public IEnumerable<IMethod> ChildMethods => TypeElements.SelectMany(t => t.MethodElements);
        public IEnumerable<IField> ChildFields => TypeElements.SelectMany(t => t.FieldElements);

        public IEnumerable<IPackage> ChildPackages => m_Project.PackageElements.Where(p => p.m_Name.StartsWith(m_Name + ".") || (m_Name.Length == 0 && p != this));
        public IEnumerable<IPackage> DirectChildNamespaces => ChildPackages.Where(p => p.ParentPackage == this);
        public IEnumerable<IPackage> ParentPackages => m_Project.PackageElements.Where(p => p.ChildPackages.Contains(this));
        public IPackage ParentPackage => ParentPackages.OrderByDescending(p => p.Name.Length).FirstOrDefault();

        public bool? ContainsTypeDependencyCycle => HasCycle(TypeElements, t => t.Used<TypeElement>());
        public IEnumerable<IPackage> PackagesUsed => Used<PackageElement>();
        public IEnumerable<IPackage> PackagesUsingMe => UsersAmong(m_CodeBase.AllProjects.SelectMany(p => p.PackageElements));

        public uint? NbMethods => (uint)ChildMethods.Count();
        public uint? NbFields => (uint)ChildFields.Count();
        public uint? NbTypes => (uint)TypeElements.Count;
        public uint? NbPackagesUsed => (uint)PackagesUsed.Count();
        public uint NbPackagesUsingMe => (uint)PackagesUsingMe.Count();

        public bool IsPublic => TypeElements.Any(t => t.IsPublic);
        public bool IsInternal => !IsPublic;
        public bool CouldBeInternal => !IsThirdParty && IsPublic && PackagesUsingMe.All(p => p.ParentProject == m_Project);
    }
}
