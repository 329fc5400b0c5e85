// Stand-in for the product's engine: the comparison of two builds. An element of one build
// matches the element of the same kind and full name in the other; projects match by name, and
// packages by name in the project of the same name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveVio.CodeModel;

namespace NDepend.Core.CodeModel
{
    /// <summary>
    /// Indexes every element of both builds under a string key made from its kind and name, and
    /// answers each question by looking up an element's counterpart in the other build. Code
    /// changes are found by comparing the sorted IL text of the methods, and comment changes by
    /// reading the source files from disk.
    /// </summary>
    internal sealed class CompareContext : ICompareContext
    {
        private readonly CodeBase m_Newer;
        private readonly CodeBase m_Older;
        private readonly Dictionary<string, CodeElement> m_NewerByKey;
        private readonly Dictionary<string, CodeElement> m_OlderByKey;

        internal CompareContext(CodeBase older, CodeBase newer)
        {
            m_Older = older;
            m_Newer = newer;
            m_OlderByKey = ByKey(older);
            m_NewerByKey = ByKey(newer);
        }

        private static Dictionary<string, CodeElement> ByKey(CodeBase codeBase)
        {
            return codeBase.AllProjects.SelectMany(p => p.SelfAndDescendants).GroupBy(Key).ToDictionary(g => g.Key, g => g.First());
        }

        private static string Key(CodeElement element)
        {
            switch (element)
            {
                case ProjectElement project: return "P:" + project.Name;
                case PackageElement package: return "N:" + package.ParentProject.Name + "|" + package.Name;
                case MemberElement member: return member.GetType().Name + ":" + member.FullName;
                default: return element.Name;
            }
        }

        public ICodeBase NewerCodeBase => m_Newer;
        public ICodeBase OlderCodeBase => m_Older;

        /// <summary>
        /// The element of the given build that matches this one, or null.
        /// </summary>
        internal object Version(object node, CodeBase build)
        {
            if (node is CodeBase)
                return build;
            if (!(node is CodeElement element))
                return null;
            if (element.ParentCodeBase == build)
                return element;
            return (build == m_Newer ? m_NewerByKey : m_OlderByKey).TryGetValue(Key(element), out CodeElement version) ? version : null;
        }

        public T NewerVersion<T>(ICodeNode<T> codeNode) where T : class, ICodeNode<T> => Version(codeNode, m_Newer) as T;
        public T OlderVersion<T>(ICodeNode<T> codeNode) where T : class, ICodeNode<T> => Version(codeNode, m_Older) as T;
        public bool IsInNewerBuild<T>(ICodeNode<T> codeNode) where T : ICodeNode<T> => Version(codeNode, m_Newer) != null;
        public bool IsInOlderBuild<T>(ICodeNode<T> codeNode) where T : ICodeNode<T> => Version(codeNode, m_Older) != null;
        public bool IsPresentInBothBuilds<T>(ICodeNode<T> codeNode) where T : ICodeNode<T> => IsInNewerBuild(codeNode) && IsInOlderBuild(codeNode);

        /// <summary>
        /// Its code, its visibility or, for a field, its type changed.
        /// </summary>
        public bool WasChanged<T>(ICodeNode<T> codeNode) where T : ICodeNode<T>
        {
            if (!IsPresentInBothBuilds(codeNode))
                return false;
            if (codeNode is IField field && ((IField)Version(field, m_Older)).FieldType?.FullName != ((IField)Version(field, m_Newer)).FieldType?.FullName)
                return true;
            return (codeNode is ICodeContainer container && CodeWasChanged(container)) || (codeNode is IMember member && VisibilityWasChanged(member));
        }

        public bool WasAdded(ICodeElement codeElement) => codeElement.ParentCodeBase == m_Newer && Version(codeElement, m_Older) == null;
        public bool WasRemoved(ICodeElement codeElement) => codeElement.ParentCodeBase == m_Older && Version(codeElement, m_Newer) == null;

        private static bool IsUsedByApplication(object element, CodeBase build)
        {
            return element is CodeElement used && build.AllTypes.Any(t => !t.IsThirdParty && t.UsedClosure.Contains(used));
        }

        public bool IsUsedRecently(ICodeElement codeElement)
        {
            return codeElement.IsThirdParty && IsUsedByApplication(Version(codeElement, m_Newer), m_Newer) && !IsUsedByApplication(Version(codeElement, m_Older), m_Older);
        }

        public bool IsNotUsedAnymore(ICodeElement codeElement)
        {
            return codeElement.IsThirdParty && IsUsedByApplication(Version(codeElement, m_Older), m_Older) && !IsUsedByApplication(Version(codeElement, m_Newer), m_Newer);
        }

        /// <summary>
        /// The IL of the methods in the container (or of the method itself) differs, or a method
        /// was added or removed there. The code of third-party elements is not read, so it is not
        /// changed.
        /// </summary>
        public bool CodeWasChanged(ICodeContainer codeContainer)
        {
            if (codeContainer is ICodeElement element && element.IsThirdParty)
                return false;
            if (!(Version(codeContainer, m_Older) is CodeElement older) || !(Version(codeContainer, m_Newer) is CodeElement newer))
                return false;
            return !IL(older).SequenceEqual(IL(newer));
        }

        private static IEnumerable<string> IL(CodeElement element)
        {
            return element.SelfAndDescendants.OfType<MethodElement>().Select(m => m.FullName + "\n" + m.ILText).OrderBy(s => s, StringComparer.Ordinal);
        }

        /// <summary>
        /// The comment lines within the source lines of the element differ, where the source
        /// files of both builds can be read.
        /// </summary>
        public bool CommentsWereChanged(ICodeContainer codeContainer)
        {
            if (!(Version(codeContainer, m_Older) is CodeElement older) || !(Version(codeContainer, m_Newer) is CodeElement newer))
                return false;
            List<string> olderComments = Comments(older), newerComments = Comments(newer);
            return olderComments != null && newerComments != null && !olderComments.SequenceEqual(newerComments);
        }

        private static List<string> Comments(CodeElement element)
        {
            var comments = new List<string>();
            foreach (IGrouping<string, SourceFileLine> file in element.SelfAndDescendants.OfType<MethodElement>().SelectMany(m => m.Lines).GroupBy(l => l.SourceFile.FilePathString))
            {
                if (!File.Exists(file.Key))
                    return null;
                string[] text = File.ReadAllLines(file.Key);
                int first = (int)file.Min(l => l.Line), last = (int)file.Max(l => l.Line);
                comments.AddRange(text.Skip(first - 1).Take(last - first + 1).Select(l => l.Trim()).Where(l => l.StartsWith("//") || l.StartsWith("/*") || l.StartsWith("*")));
            }
            return comments;
        }

        public bool VisibilityWasChanged(IMember member)
        {
            return Version(member, m_Older) is IMember older && Version(member, m_Newer) is IMember newer && older.Visibility != newer.Visibility;
        }

        public bool BecameObsolete(IMember member)
        {
            return Version(member, m_Older) is IMember older && Version(member, m_Newer) is IMember newer && newer.IsObsolete && !older.IsObsolete;
        }

        /// <summary>
        /// The application types that use the project or package changed.
        /// </summary>
        public bool IsUsedDifferently(ICodeElementParent codeElementParent)
        {
            if (!(Version(codeElementParent, m_Older) is CodeElement older) || !(Version(codeElementParent, m_Newer) is CodeElement newer))
                return false;
            return !Users(older, m_Older).SetEquals(Users(newer, m_Newer));
        }

        private static HashSet<string> Users(CodeElement used, CodeBase build)
        {
            return build.AllTypes.Where(t => !t.IsThirdParty && !t.IsInside(used) && t.UsedClosure.Contains(used)).Select(t => t.FullName).ToHashSet();
        }
    }
}
