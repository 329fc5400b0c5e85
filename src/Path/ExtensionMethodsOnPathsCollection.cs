using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ObveVio.Path
{
    /// <summary>
    /// Provides some extension methods targetting IEnumerable of IPath, ICollection and arguments lists like params[]. 
    /// </summary>
    public static class ExtensionMethodsOnPathsCollection
    {
        /// <summary>
        /// Order-insensitive comparison. Two null collections count as equal; one null does not.
        /// The counts must match first, so that when every path of collection1 finds a partner,
        /// collection2 has none left over.
        /// </summary>
        public static bool ContainsSamePathsThan<T>(this ICollection<T> collection1, ICollection<T>  collection2) where T : class, IPath
        {
            if (collection1 == null) return collection2 == null;
            if (collection2 == null) return false;

            if (collection1.Count != collection2.Count) return false;

            List<T> list2 = new List<T>(collection2);
            foreach (T p1 in collection1)
            {
                // Removing each match lets a path be used only once. So {a, a} against {a, b} is
                // rejected: the second a finds nothing, while {a, a} against {a, a} is accepted.
                if (!list2.Remove(p1))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false for an empty collection, a null or empty entry, or paths on different
        /// drives. The out value starts as the empty path, so it is set on every false return too.
        /// </summary>
        public static bool TryGetCommonRootDirectory(this ICollection<IAbsoluteDirectoryPath> collection, out IAbsoluteDirectoryPath commonRootDirectory)
        {
            commonRootDirectory = PathHelpers.EmptyAbsoluteDirectoryPath;
            if (collection.Count == 0)
                return false;

            foreach (IAbsoluteDirectoryPath p in collection)
                if (PathHelpers.IsNullOrEmpty(p))
                    return false;

            IAbsoluteDirectoryPath dFirst = collection.First();
            bool allAreEqualFirst = true;
            foreach (IAbsoluteDirectoryPath dir in collection)
                if (!dFirst.Equals(dir))
                {
                    allAreEqualFirst = false;
                    break;
                }

            if (allAreEqualFirst)
            {
                commonRootDirectory = dFirst;
                return true;
            }

            // Paths on different drives have no common root, so this check comes before splitting.
            foreach (IAbsoluteDirectoryPath dir in collection)
                if (!dFirst.OnSameDriveThan(dir))
                    return false;

            List<string[]> dirSplitLists = new List<string[]>();
            int minSplitLength = int.MaxValue;
            // All the paths are on the same drive, so they share its separator.
            char separator = dFirst.Drive.Letter == '/' ? '/' : '\\';

            foreach (IAbsoluteDirectoryPath dir in collection)
            {
                // Splitting C:\a\b and C:\a\c gives [C:, a, b] and [C:, a, c], /a/b and /a/c give
                // [, a, b] and [, a, c]. The shared prefix is then C:\a or /a.
                string[] dirSplit = dir.ToString().Split(separator);
                if (dirSplit.Length < minSplitLength)
                    minSplitLength = dirSplit.Length;
                dirSplitLists.Add(dirSplit);
            }

            String sharedDirPath = string.Empty;
            // Only the first minSplitLength segments are compared. A path that is a prefix of all
            // the others, such as C:\a against C:\a\b, is itself the result.
            for (int iCurrLevel = 0; iCurrLevel < minSplitLength; iCurrLevel++)
            {
                String currLevelSplit = dirSplitLists[0][iCurrLevel];
                foreach (string[] arr in dirSplitLists)
                    if (String.Compare(arr[iCurrLevel], currLevelSplit, StringComparison.CurrentCultureIgnoreCase) != 0)
                    {
                        commonRootDirectory = PathHelpers.ToAbsoluteDirectoryPath(sharedDirPath);
                        return true;
                    }

                // Each segment is followed by the separator, so that a shared root alone gives
                // C:\ or /.
                sharedDirPath += currLevelSplit + separator;
            }
            commonRootDirectory = PathHelpers.ToAbsoluteDirectoryPath(sharedDirPath);
            return true;
        }
    }
}
