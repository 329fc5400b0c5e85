// Stand-in for the product's engine: the code base and its views, built by AssemblyReader.
using System;
using System.Collections.Generic;
using System.Linq;
using ObveVio.CodeModel;

namespace NDepend.Core.CodeModel
{
    /// <summary>
    /// A view over the elements of a code base that a predicate keeps.
    /// </summary>
    internal class CodeBaseView : ICodeBaseView
    {
        protected CodeBase m_CodeBase;
        private readonly Predicate<ICodeElement> m_Predicate;

        internal CodeBaseView(CodeBase codeBase, Predicate<ICodeElement> predicate)
        {
            m_CodeBase = codeBase;
            m_Predicate = predicate;
        }

        public ICodeBase CodeBase => m_CodeBase;

        public bool Contains(ICodeElement codeElement)
        {
            return codeElement != null && codeElement.ParentCodeBase == m_CodeBase && m_Predicate(codeElement);
        }

        public ICodeBaseView CreateSubView(Predicate<ICodeElement> predicate)
        {
            return new CodeBaseView(m_CodeBase, e => m_Predicate(e) && predicate(e));
        }

        public IEnumerable<IProject> Projects => m_CodeBase.AllProjects.Where(e => m_Predicate(e));
        public IEnumerable<IPackage> Packages => m_CodeBase.AllProjects.SelectMany(p => p.PackageElements).Where(e => m_Predicate(e));
        public IEnumerable<IType> Types => m_CodeBase.AllTypes.Where(e => m_Predicate(e));
        public IEnumerable<IMethod> Methods => m_CodeBase.AllTypes.SelectMany(t => t.MethodElements).Where(e => m_Predicate(e));
        public IEnumerable<IField> Fields => m_CodeBase.AllTypes.SelectMany(t => t.FieldElements).Where(e => m_Predicate(e));
    }

    /// <summary>
    /// The analysed assemblies (application code) and the elements of other assemblies that they
    /// reference (third-party code).
    /// </summary>
    internal sealed class CodeBase : CodeBaseView, ICodeBase
    {
        private readonly string m_Name;
        private readonly int m_UniqueID;
        private int m_NextID;
        internal readonly List<ProjectElement> AllProjects = new List<ProjectElement>();
        internal readonly List<TypeElement> AllTypes = new List<TypeElement>();

        internal CodeBase(string name) : base(null, e => true)
        {
            m_CodeBase = this;
            m_Name = name;
            m_UniqueID = NextID();
        }

        private Dictionary<string, List<ICodeElement>> m_ByName;

        /// <summary>
        /// The elements of that full name, or of that name for projects and packages.
        /// </summary>
        internal IReadOnlyList<ICodeElement> Named(string name)
        {
            if (m_ByName == null)
            {
                IEnumerable<ICodeElement> all = Projects.Concat<ICodeElement>(Packages).Concat(Types).Concat(Methods).Concat(Fields);
                m_ByName = all.GroupBy(e => e is IMember member ? member.FullName : e.Name).ToDictionary(g => g.Key, g => g.ToList());
            }
            return name != null && m_ByName.TryGetValue(name, out List<ICodeElement> elements) ? elements : new List<ICodeElement>();
        }

        internal int NextID()
        {
            return ++m_NextID;
        }

        public string Name => m_Name;
        public int UniqueID => m_UniqueID;

        public ICodeBaseView Application => new CodeBaseView(this, e => !e.IsThirdParty);
        public ICodeBaseView ThirdParty => new CodeBaseView(this, e => e.IsThirdParty);

        public bool CoverageDataAvailable { get; internal set; }

        public uint? NbBCInstructions => CodeElement.Sum(AllProjects.Where(p => !p.IsThirdParty), p => p.NbBCInstructions);
        public uint? NbLinesOfCode => CodeElement.Sum(AllProjects.Where(p => !p.IsThirdParty), p => p.NbLinesOfCode);
        /// <summary>
        /// Always null in this stub, and so is PercentageComment below. The real engine counts
        /// comment lines from the source files when they can be found, and derives the percentage
        /// from that count.
        /// </summary>
        public uint? NbLinesOfComment => null;
        public byte? PercentageComment => null;
        public byte? PercentageCoverage => CodeElement.Percentage(NbLinesOfCodeCovered, NbLinesOfCodeNotCovered);
        public uint? NbLinesOfCodeCovered => CodeElement.Sum(AllProjects.Where(p => !p.IsThirdParty), p => p.NbLinesOfCodeCovered);
        public uint? NbLinesOfCodeNotCovered => CodeElement.Sum(AllProjects.Where(p => !p.IsThirdParty), p => p.NbLinesOfCodeNotCovered);
    }
}
