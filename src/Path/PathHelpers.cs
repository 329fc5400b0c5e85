/*
 * Parses path strings into PathParts (root, separator, number of leading "..", named segments) and
 * wraps the parts in the classes behind the IPath interfaces. TryParse does all validation and
 * normalisation, Parse turns its failure into an ArgumentException, and the To… extensions choose
 * absolute or relative and file or directory. Every path's text, equality and hash come from
 * PathParts.ToString, so two inputs of the same class that normalise alike compare equal. Null
 * parts stand for the empty path, which parent lookup and relative or absolute conversion return
 * where they cannot produce a result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ObveVio.Path
{
    /// <summary>
    /// Builds and checks paths. Both forms work on every platform: "C:\dir\file.dll" (a drive,
    /// separator '\') and "/dir/file.dll" (the Unix root, separator '/'). Relative paths read
    /// "..\dir\file.dll" or "./file.dll".
    /// </summary>
    public static class PathHelpers
    {
        /// <summary>
        /// These characters are checked only on drive-form paths or on paths containing '\\'. ':'
        /// is among them, so the "C:" prefix is cut off before this check.
        /// </summary>
        private static readonly char[] s_WindowsInvalidChars = { '<', '>', '"', '|', '?', '*', ':' };

        /// <summary>
        /// The empty absolute directory path: IsEmpty is true, and it is never null.
        /// </summary>
        public static IAbsoluteDirectoryPath EmptyAbsoluteDirectoryPath { get; } = new AbsoluteDirectoryPath(null);

        public static bool IsNullOrEmpty(IPath path)
        {
            return path == null || path.IsEmpty;
        }

        /// <summary>
        /// These validators only report the outcome and the reason; the parsed parts are discarded.
        /// </summary>
        public static bool IsValidAbsoluteFilePath(string path, out string reason)
        {
            return TryParse(path, true, true, out _, out reason);
        }

        internal static bool IsValidAbsoluteDirectoryPath(string path, out string reason)
        {
            return TryParse(path, true, false, out _, out reason);
        }

        /// <summary>
        /// Throws ArgumentException with the reason when the string is no valid absolute file path.
        /// </summary>
        public static IAbsoluteFilePath ToAbsoluteFilePath(this string path)
        {
            return new AbsoluteFilePath(Parse(path, true, true));
        }

        public static IAbsoluteDirectoryPath ToAbsoluteDirectoryPath(this string path)
        {
            return new AbsoluteDirectoryPath(Parse(path, true, false));
        }

        /// <summary>
        /// Relative file and directory paths share the RelativePath class, and the bool records
        /// which kind it is.
        /// </summary>
        internal static IRelativePath ToRelativeFilePath(this string path)
        {
            return new RelativePath(Parse(path, false, true), true);
        }

        internal static IRelativePath ToRelativeDirectoryPath(this string path)
        {
            return new RelativePath(Parse(path, false, false), false);
        }

        /// <summary>
        /// The message puts the input in braces, so ToAbsoluteFilePath("dir") throws with a message
        /// that starts "{dir} The path is not absolute.".
        /// </summary>
        private static PathParts Parse(string path, bool absolute, bool isFile)
        {
            PathParts parts;
            string reason;
            if (!TryParse(path, absolute, isFile, out parts, out reason))
                throw new ArgumentException("{" + path + "} " + reason, nameof(path));
            return parts;
        }

        private static bool TryParse(string path, bool absolute, bool isFile, out PathParts parts, out string reason)
        {
            parts = null;
            // This check comes first so that path[0] below is never read on an empty string.
            if (string.IsNullOrEmpty(path))
            {
                reason = "The path is null or empty.";
                return false;
            }
            // A letter followed by ':' is the drive form. "C:" alone is accepted as rooted, but
            // "C:dir" fails the next check because path[2] is no separator.
            bool windowsForm = path.Length >= 2 && char.IsLetter(path[0]) && path[1] == ':';
            // A leading '\\' counts as rooted too, so such a path is accepted only when absolute
            // is requested.
            bool rooted = windowsForm || path[0] == '/' || path[0] == '\\';
            if (absolute != rooted || (windowsForm && path.Length > 2 && path[2] != '\\' && path[2] != '/'))
            {
                reason = absolute ? "The path is not absolute." : "The path is not relative.";
                return false;
            }
            // rest drops the "C:" prefix, so the checks and the split below see "\\dir\\file.dll".
            string rest = windowsForm ? path.Substring(2) : path;
            if (rest.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0 ||
                ((windowsForm || rest.Contains('\\')) && rest.IndexOfAny(s_WindowsInvalidChars) >= 0))
            {
                reason = "The path contains an invalid character.";
                return false;
            }
            // A trailing separator or '.' is rejected for files, which also catches names such as
            // "C:\\dir\\..".
            if (isFile && (rest.EndsWith("/") || rest.EndsWith("\\") || rest.EndsWith(".")))
            {
                reason = "A file path must end with a file name.";
                return false;
            }
            // Drive-form paths, and relative paths containing any '\\', use '\\' and split on both
            // separators. Unix-rooted and other relative paths use '/' and split only on '/'.
            char separator = windowsForm || (!rooted && path.Contains('\\')) ? '\\' : '/';
            string[] split = separator == '\\' ? rest.Split('\\', '/') : rest.Split('/');
            var segments = new List<string>();
            int nbUp = 0;
            // Empty and "." segments are dropped, and ".." removes the previous segment. A ".."
            // with nothing to remove adds to nbUp for a relative path and fails an absolute one.
            // Example: "a\\..\\..\\b" gives nbUp 1 and segments [b].
            foreach (string segment in split)
            {
                if (segment.Length == 0 || segment == ".")
                    continue;
                if (segment != "..")
                    segments.Add(segment);
                else if (segments.Count > 0)
                    segments.RemoveAt(segments.Count - 1);
                else if (!absolute)
                    nbUp++;
                else
                {
                    reason = "The path goes above its root.";
                    return false;
                }
            }
            // This check catches a file path with no name left after normalisation. For example,
            // "C:" passes the trailing-character check but has no segments.
            if (isFile && segments.Count == 0)
            {
                reason = "A file path must end with a file name.";
                return false;
            }
            // The drive letter is upper-cased with ":\\" appended, so "c:/x" normalises to
            // "C:\\x". Unix absolute paths get "/" and relative paths get "".
            string root = windowsForm ? char.ToUpperInvariant(path[0]) + ":\\" : (absolute ? "/" : "");
            parts = new PathParts(root, separator, nbUp, segments.ToArray());
            reason = null;
            return true;
        }

        /// <summary>
        /// Root, separator, number of leading ".." (relative paths only) and named segments.
        /// </summary>
        internal sealed class PathParts
        {
            internal readonly string Root;
            internal readonly char Separator;
            /// <summary>
            /// NbUp is non-zero only when Root is "". TryParse fails absolute paths instead of
            /// counting, and GetAbsolutePathFrom builds its result with 0.
            /// </summary>
            internal readonly int NbUp;
            internal readonly string[] Segments;

            internal PathParts(string root, char separator, int nbUp, string[] segments)
            {
                Root = root;
                Separator = separator;
                NbUp = nbUp;
                Segments = segments;
            }

            /// <summary>
            /// With segments, the last one is dropped: "C:\\a\\b" becomes "C:\\a". Without
            /// segments, a relative path gains a "..", so "." becomes "..", while an absolute root
            /// has no parent and returns null.
            /// </summary>
            internal PathParts Parent()
            {
                if (Segments.Length == 0)
                    return Root.Length == 0 ? new PathParts(Root, Separator, NbUp + 1, Segments) : null;
                return new PathParts(Root, Separator, NbUp, Segments.Take(Segments.Length - 1).ToArray());
            }

            public override string ToString()
            {
                IEnumerable<string> all = Enumerable.Repeat("..", NbUp).Concat(Segments);
                // A relative path without leading ".." gets a leading ".", so "dir\\file.dll"
                // prints ".\\dir\\file.dll". An absolute root prints only its root, such as
                // "C:\\".
                if (Root.Length == 0 && NbUp == 0)
                    all = new[] { "." }.Concat(all);
                return Root + string.Join(Separator.ToString(), all);
            }
        }

        /// <summary>
        /// The one class behind every path; m_Parts is null for an empty path.
        /// </summary>
        internal abstract class PathBase : IPath
        {
            protected readonly PathParts m_Parts;
            private readonly bool m_IsFile;

            protected PathBase(PathParts parts, bool isFile)
            {
                m_Parts = parts;
                m_IsFile = isFile;
            }

            internal PathParts Parts => m_Parts;
            public bool IsEmpty => m_Parts == null;
            /// <summary>
            /// The root length decides whether a path is absolute or relative; an empty path is
            /// neither.
            /// </summary>
            public bool IsAbsolutePath => !IsEmpty && m_Parts.Root.Length > 0;
            public bool IsRelativePath => !IsEmpty && m_Parts.Root.Length == 0;
            /// <summary>
            /// These read only the flag, so an empty path still reports whether it is a file or a
            /// directory path.
            /// </summary>
            public bool IsDirectoryPath => !m_IsFile;
            public bool IsFilePath => m_IsFile;

            public bool HasThisPathMode(PathMode pathMode)
            {
                return pathMode == PathMode.Absolute ? IsAbsolutePath : IsRelativePath;
            }

            public IDirectoryPath ParentDirectoryPath
            {
                get
                {
                    // The result class follows whether this is an absolute path, and null parent
                    // parts give an empty directory path. Each read builds a new object, and
                    // HasParentDirectory builds it again.
                    PathParts parent = IsEmpty ? null : m_Parts.Parent();
                    if (this is IAbsolutePath)
                        return new AbsoluteDirectoryPath(parent);
                    return new RelativePath(parent, false);
                }
            }

            public bool HasParentDirectory => !ParentDirectoryPath.IsEmpty;

            /// <summary>
            /// The class, the file flag and the normalised text with case ignored must all match,
            /// so "C:\\Dir" equals "c:/dir". Two empty paths of the same class are equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                PathBase other = obj as PathBase;
                return other != null && other.GetType() == GetType() && other.m_IsFile == m_IsFile &&
                       string.Equals(ToString(), other.ToString(), StringComparison.OrdinalIgnoreCase);
            }

            public override int GetHashCode()
            {
                // The hash uses the same case-insensitive comparison on the same text, so equal
                // paths hash alike.
                return StringComparer.OrdinalIgnoreCase.GetHashCode(ToString());
            }

            public bool NotEquals(object obj)
            {
                return !Equals(obj);
            }

            public override string ToString()
            {
                return IsEmpty ? string.Empty : m_Parts.ToString();
            }
        }

        internal abstract class AbsolutePath : PathBase, IAbsolutePath
        {
            protected AbsolutePath(PathParts parts, bool isFile) : base(parts, isFile)
            {
            }

            /// <summary>
            /// The first character of Root is either the drive letter or '/', so all Unix absolute
            /// paths share one drive.
            /// </summary>
            public IDrive Drive => IsEmpty ? null : new Drive(m_Parts.Root[0]);

            public bool OnSameDriveThan(IAbsolutePath pathAbsoluteOther)
            {
                // Returns false when either side is empty or null.
                return !IsEmpty && !PathHelpers.IsNullOrEmpty(pathAbsoluteOther) && Drive.Equals(pathAbsoluteOther.Drive);
            }

            /// <summary>
            /// Each read queries the file system, choosing File or Directory by the path's kind.
            /// </summary>
            public bool Exists => !IsEmpty && (IsFilePath ? File.Exists(ToString()) : Directory.Exists(ToString()));

            public bool CanGetRelativePathFrom(IAbsoluteDirectoryPath pivotDirectory)
            {
                return OnSameDriveThan(pivotDirectory);
            }

            /// <summary>
            /// Shared leading segments are counted with case ignored, and each remaining pivot
            /// segment becomes one "..". Example: "C:\\a\\b\\f.dll" from pivot "C:\\a\\c" shares 1
            /// segment and gives "..\\b\\f.dll". The separator comes from this path.
            /// </summary>
            public IRelativePath GetRelativePathFrom(IAbsoluteDirectoryPath pivotDirectory)
            {
                if (!CanGetRelativePathFrom(pivotDirectory))
                    return new RelativePath(null, IsFilePath);
                string[] pivot = ((PathBase)pivotDirectory).Parts.Segments;
                string[] mine = m_Parts.Segments;
                int common = 0;
                while (common < pivot.Length && common < mine.Length &&
                       string.Equals(pivot[common], mine[common], StringComparison.OrdinalIgnoreCase))
                    common++;
                var parts = new PathParts("", m_Parts.Separator, pivot.Length - common, mine.Skip(common).ToArray());
                return new RelativePath(parts, IsFilePath);
            }
        }

        internal sealed class AbsoluteFilePath : AbsolutePath, IAbsoluteFilePath
        {
            internal AbsoluteFilePath(PathParts parts) : base(parts, true)
            {
            }
        }

        internal sealed class AbsoluteDirectoryPath : AbsolutePath, IAbsoluteDirectoryPath
        {
            internal AbsoluteDirectoryPath(PathParts parts) : base(parts, false)
            {
            }
        }

        /// <summary>
        /// A relative file or directory path.
        /// </summary>
        internal sealed class RelativePath : PathBase, IRelativePath, IFilePath, IDirectoryPath
        {
            internal RelativePath(PathParts parts, bool isFile) : base(parts, isFile)
            {
            }

            /// <summary>
            /// The pivot needs at least as many segments as this path has leading "..".
            /// </summary>
            public bool CanGetAbsolutePathFrom(IAbsoluteDirectoryPath pivotDirectory)
            {
                return !IsEmpty && !PathHelpers.IsNullOrEmpty(pivotDirectory) &&
                       ((PathBase)pivotDirectory).Parts.Segments.Length >= m_Parts.NbUp;
            }

            /// <summary>
            /// The empty absolute path when the relative path goes above the pivot's root.
            /// </summary>
            public IAbsolutePath GetAbsolutePathFrom(IAbsoluteDirectoryPath pivotDirectory)
            {
                // NbUp trailing segments are removed from the pivot and this path's segments
                // appended, with the root and separator taken from the pivot. Example: "..\\b"
                // from "C:\\a\\c" gives "C:\\a\\b". When the pivot is too shallow, the result is
                // an empty path of the same kind.
                PathParts parts = null;
                if (CanGetAbsolutePathFrom(pivotDirectory))
                {
                    PathParts pivot = ((PathBase)pivotDirectory).Parts;
                    string[] segments = pivot.Segments.Take(pivot.Segments.Length - m_Parts.NbUp).Concat(m_Parts.Segments).ToArray();
                    parts = new PathParts(pivot.Root, pivot.Separator, 0, segments);
                }
                if (IsFilePath)
                    return new AbsoluteFilePath(parts);
                return new AbsoluteDirectoryPath(parts);
            }
        }

        internal sealed class Drive : IDrive
        {
            private readonly char m_Letter;

            internal Drive(char letter)
            {
                // Upper-casing makes 'c' and 'C' equal drives; '/' is unchanged.
                m_Letter = char.ToUpperInvariant(letter);
            }

            public char Letter => m_Letter;

            /// <summary>
            /// A new DriveInfo is built on each read, for the Unix root or for a "X:\\" root.
            /// </summary>
            public DriveInfo DriveInfo => new DriveInfo(m_Letter == '/' ? "/" : m_Letter + ":\\");

            public override bool Equals(object obj)
            {
                return obj is Drive drive && drive.m_Letter == m_Letter;
            }

            public override int GetHashCode()
            {
                return m_Letter.GetHashCode();
            }

            public bool NotEquals(object obj)
            {
                return !Equals(obj);
            }
        }
    }
}
