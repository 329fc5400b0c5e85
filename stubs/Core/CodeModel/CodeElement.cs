// Stand-in for the product's engine: what every element of the code model shares, its usage
// relations above all.
using System;
using System.Collections.Generic;
using System.Linq;
using ObveVio.CodeModel;

namespace NDepend.Core.CodeModel
{
    /// <summary>
    /// An element of a code base. Usage is read once, at the finest grain (DirectUses: the methods
    /// called, fields used and types referenced by a method; a field's type; a type's base class and
    /// interfaces). An element uses every element that contains one of the uses of itself or of its
    /// children, elements inside itself and elements that contain it aside.
    /// </summary>
    internal abstract class CodeElement : ICodeElement
    {
        protected readonly CodeBase m_CodeBase;
        private readonly bool m_IsThirdParty;
        private readonly int m_UniqueID;
        private HashSet<CodeElement> m_UsedClosure;
        private int m_LevelState;
        private ushort? m_Level;
        internal readonly List<TypeElement> Annotations = new List<TypeElement>();
        internal readonly List<ObveVio.Attributes.CodeRuleAttribute> CodeRules = new List<ObveVio.Attributes.CodeRuleAttribute>();

        protected CodeElement(CodeBase codeBase, bool isThirdParty)
        {
            m_CodeBase = codeBase;
            m_IsThirdParty = isThirdParty;
            m_UniqueID = codeBase.NextID();
        }

        public abstract string Name { get; }
        public ICodeBase ParentCodeBase => m_CodeBase;
        public bool IsThirdParty => m_IsThirdParty;
        public int UniqueID => m_UniqueID;
        public virtual IEnumerable<ISourceFileLine> SourceDecls => Enumerable.Empty<ISourceFileLine>();
        public bool SourceFileDeclAvailable => SourceDecls.Any();

        internal abstract CodeElement ParentElement { get; }
        internal abstract IEnumerable<CodeElement> ChildElements { get; }
        internal virtual IEnumerable<CodeElement> DirectUses => Enumerable.Empty<CodeElement>();

        internal IEnumerable<CodeElement> SelfAndDescendants => new[] { this }.Concat(ChildElements.SelectMany(c => c.SelfAndDescendants));

        internal IEnumerable<CodeElement> SelfAndAncestors
        {
            get
            {
                for (CodeElement e = this; e != null; e = e.ParentElement)
                    yield return e;
            }
        }

        internal bool IsInside(CodeElement container)
        {
            return SelfAndAncestors.Contains(container);
        }

        internal HashSet<CodeElement> UsedClosure
        {
            get
            {
                if (m_UsedClosure == null)
                {
                    var closure = new HashSet<CodeElement>();
                    foreach (CodeElement used in SelfAndDescendants.SelectMany(d => d.DirectUses))
                        foreach (CodeElement e in used.SelfAndAncestors)
                            if (!e.IsInside(this) && !IsInside(e))
                                closure.Add(e);
                    m_UsedClosure = closure;
                }
                return m_UsedClosure;
            }
        }

        public bool IsUsing(ICodeElement codeElementUsed) => codeElementUsed is CodeElement e && UsedClosure.Contains(e);
        public bool IsUsingProject(IProject projectUsed) => IsUsing(projectUsed);
        public bool IsUsingPackage(IPackage packageUsed) => IsUsing(packageUsed);
        public bool IsUsingType(IType typeUsed) => IsUsing(typeUsed);
        public bool IsUsingMethod(IMethod methodUsed) => IsUsing(methodUsed);
        public bool IsUsingField(IField fieldUsed) => IsUsing(fieldUsed);

        public bool IsUsedBy(ICodeElement codeElementUser) => codeElementUser is CodeElement e && e.UsedClosure.Contains(this);
        public bool IsUsedByProject(IProject projectUser) => IsUsedBy(projectUser);
        public bool IsUsedByPackage(IPackage packageUser) => IsUsedBy(packageUser);
        public bool IsUsedByType(IType typeUser) => IsUsedBy(typeUser);
        public bool IsUsedByMethod(IMethod methodUser) => IsUsedBy(methodUser);

        /// <summary>
        /// The elements of the same kind that this one uses.
        /// </summary>
        internal IEnumerable<T> Used<T>() where T : CodeElement => UsedClosure.OfType<T>();

        /// <summary>
        /// The application elements among candidates that use this one.
        /// </summary>
        internal IEnumerable<T> UsersAmong<T>(IEnumerable<T> candidates) where T : CodeElement
        {
            return candidates.Where(c => !c.IsThirdParty && c != this && c.UsedClosure.Contains(this));
        }

        public bool HasAnnotation(IType annotationClass) => Annotations.Contains(annotationClass);

        public bool IsExcludedFromCoverage { get; internal set; }

        /// <summary>
        /// 0 for third-party code; otherwise 1 more than the highest level of the application
        /// elements of the same kind that this one uses, null where a dependency cycle is met.
        /// </summary>
        public ushort? Level
        {
            get
            {
                if (IsThirdParty)
                    return 0;
                if (m_LevelState == 1)
                    return null;
                if (m_LevelState == 0)
                {
                    m_LevelState = 1;
                    ushort max = 0;
                    bool inCycle = false;
                    foreach (CodeElement used in UsedClosure.Where(u => u.GetType() == GetType() && !u.IsThirdParty))
                    {
                        ushort? level = used.Level;
                        if (level == null)
                            inCycle = true;
                        else
                            max = Math.Max(max, level.Value);
                    }
                    m_Level = inCycle ? null : (ushort?)(max + 1);
                    m_LevelState = 2;
                }
                return m_Level;
            }
        }

        // ICodeContainer: containers sum their children; comments need the source text.
        public virtual uint? NbBCInstructions => Sum(ChildElements, c => c.NbBCInstructions);
        public virtual uint? NbLinesOfCode => Sum(ChildElements, c => c.NbLinesOfCode);
        public uint? NbLinesOfComment => null;
        public byte? PercentageComment => null;
        public virtual uint? NbLinesOfCodeCovered => Sum(ChildElements, c => c.NbLinesOfCodeCovered);
        public virtual uint? NbLinesOfCodeNotCovered => Sum(ChildElements, c => c.NbLinesOfCodeNotCovered);
        public byte? PercentageCoverage => Percentage(NbLinesOfCodeCovered, NbLinesOfCodeNotCovered);

        internal static uint? Sum<T>(IEnumerable<T> items, Func<T, uint?> value)
        {
            uint? sum = null;
            foreach (T item in items)
            {
                uint? v = value(item);
                if (v.HasValue)
                    sum = (sum ?? 0) + v.Value;
            }
            return sum;
        }

        internal static byte? Percentage(uint? part, uint? rest)
        {
            if (part == null || rest == null || part + rest == 0)
                return null;
            return (byte)(100 * part.Value / (part.Value + rest.Value));
        }

        /// <summary>
        /// Whether the edges between the given nodes, self-loops aside, hold a cycle.
        /// </summary>
        internal static bool HasCycle<T>(ICollection<T> nodes, Func<T, IEnumerable<T>> edges) where T : class
        {
            var state = new Dictionary<T, int>();
            bool Visit(T node)
            {
                state[node] = 1;
                foreach (T next in edges(node))
                {
                    if (next == node || !nodes.Contains(next))
                        continue;
                    state.TryGetValue(next, out int s);
                    if (s == 1 || (s == 0 && Visit(next)))
                        return true;
                }
                state[node] = 2;
                return false;
            }
            return nodes.Any(n => !state.ContainsKey(n) && Visit(n));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
