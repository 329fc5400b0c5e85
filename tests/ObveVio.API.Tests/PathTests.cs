/*
 * Checks how absolute and relative file and directory paths are validated, normalised, compared
 * and converted. Both the slash form rooted at "/" and the drive-letter form are accepted, and
 * comparisons ignore case. Operations that have no answer, such as a relative path across drives
 * or above the root, return an empty path and not null. The collection helpers compare path sets
 * without regard to order and find the deepest directory that all members share.
 */
using System.Collections.Generic;
using ObveVio.Path;
using Xunit;

namespace ObveVio.API.Tests
{
    public class PathTests
    {
        [Fact]
        public void ValidatesAndParsesBothForms()
        {
            Assert.True(PathHelpers.IsValidAbsoluteFilePath("/tmp/lib/a.dll", out _));
            Assert.True(PathHelpers.IsValidAbsoluteFilePath(@"C:\lib\a.dll", out _));
            // A relative path is refused and the out reason gives an explanation.
            Assert.False(PathHelpers.IsValidAbsoluteFilePath(@"lib\a.dll", out string reason));
            Assert.NotNull(reason);
            // A trailing separator makes this a directory, so it does not validate as a file path.
            Assert.False(PathHelpers.IsValidAbsoluteFilePath("/tmp/lib/", out _));
            Assert.False(PathHelpers.IsValidAbsoluteFilePath(null, out _));
            // Stepping above the root cannot be normalised, and the conversion throws rather than
            // returning an empty path.
            Assert.Throws<System.ArgumentException>(() => "/../a.dll".ToAbsoluteFilePath());

            // Dot segments are folded: "/tmp/./lib/../lib" climbs out of lib and back in, leaving
            // "/tmp/lib/a.dll".
            IAbsoluteFilePath file = "/tmp/./lib/../lib/a.dll".ToAbsoluteFilePath();
            Assert.Equal("/tmp/lib/a.dll", file.ToString());
            // Equality ignores case, so "/TMP/lib" equals the parent "/tmp/lib".
            Assert.Equal("/TMP/lib".ToAbsoluteDirectoryPath(), file.ParentDirectoryPath);
            // A path rooted at the slash reports that slash as its drive letter.
            Assert.Equal('/', file.Drive.Letter);
            Assert.True(file.IsAbsolutePath && file.IsFilePath && file.HasThisPathMode(PathMode.Absolute));
            // The drive-letter form is rewritten with an upper-case drive and backslashes.
            Assert.Equal(@"C:\lib\a.dll", @"c:/lib/a.dll".ToAbsoluteFilePath().ToString());
        }

        [Fact]
        public void EmptyPathsAndRootsHaveNoParent()
        {
            Assert.True(PathHelpers.IsNullOrEmpty(null));
            Assert.True(PathHelpers.IsNullOrEmpty(PathHelpers.EmptyAbsoluteDirectoryPath));
            Assert.False(PathHelpers.EmptyAbsoluteDirectoryPath.IsAbsolutePath);
            IAbsoluteDirectoryPath root = "/".ToAbsoluteDirectoryPath();
            Assert.False(root.HasParentDirectory);
            // The root's parent is an empty path object, not null, so callers can test IsEmpty.
            Assert.True(root.ParentDirectoryPath.IsEmpty);
            Assert.True("/tmp".ToAbsoluteDirectoryPath().HasParentDirectory);
        }

        [Fact]
        public void RelativePathsGoBothWays()
        {
            IAbsoluteFilePath file = "/tmp/lib/a.dll".ToAbsoluteFilePath();
            IAbsoluteDirectoryPath pivot = "/tmp/other/sub".ToAbsoluteDirectoryPath();
            IRelativePath relative = file.GetRelativePathFrom(pivot);
            // From /tmp/other/sub, two steps up (sub, then other) reach /tmp, then lib/a.dll
            // follows, giving "../../lib/a.dll".
            Assert.Equal("../../lib/a.dll", relative.ToString());
            Assert.True(relative.IsRelativePath && relative.IsFilePath);
            Assert.Equal(file, relative.GetAbsolutePathFrom(pivot));
            Assert.False(relative.CanGetAbsolutePathFrom("/tmp".ToAbsoluteDirectoryPath()));
            // From /tmp, two steps up would pass the root, so the conversion is refused and yields
            // an empty path.
            Assert.True(relative.GetAbsolutePathFrom("/tmp".ToAbsoluteDirectoryPath()).IsEmpty);

            IAbsoluteFilePath windowsFile = @"C:\lib\a.dll".ToAbsoluteFilePath();
            // The case-insensitive match makes the file sit directly in the pivot, so only the
            // current-directory marker and the file name remain, in backslash form.
            Assert.Equal(@".\a.dll", windowsFile.GetRelativePathFrom(@"C:\LIB".ToAbsoluteDirectoryPath()).ToString());
            Assert.False(windowsFile.CanGetRelativePathFrom(@"D:\lib".ToAbsoluteDirectoryPath()));
            // Different drives have no relative path between them, and the result is empty rather
            // than an exception.
            Assert.True(windowsFile.GetRelativePathFrom(@"D:\lib".ToAbsoluteDirectoryPath()).IsEmpty);
            Assert.True(windowsFile.NotEquals(file));
        }

        [Fact]
        public void CollectionsComparePathsAndFindTheirCommonRoot()
        {
            var a = new List<IAbsoluteFilePath> { "/a/x.dll".ToAbsoluteFilePath(), "/a/x.dll".ToAbsoluteFilePath() };
            var b = new List<IAbsoluteFilePath> { "/A/X.dll".ToAbsoluteFilePath(), "/b/y.dll".ToAbsoluteFilePath() };
            // b's second entry is not in a, so the sets differ even though /A/X.dll matches
            // /a/x.dll by case-insensitive equality.
            Assert.False(a.ContainsSamePathsThan(b));
            // Order does not matter: the same paths in reverse order count as the same set.
            Assert.True(a.ContainsSamePathsThan(new List<IAbsoluteFilePath> { a[1], a[0] }));
            Assert.True(b.ContainsSamePathsThan(new List<IAbsoluteFilePath> { b[1], b[0] }));

            var dirs = new List<IAbsoluteDirectoryPath> { "/src/a/b".ToAbsoluteDirectoryPath(), "/src/a/c".ToAbsoluteDirectoryPath(), "/src/a".ToAbsoluteDirectoryPath() };
            Assert.True(dirs.TryGetCommonRootDirectory(out IAbsoluteDirectoryPath common));
            // One member is itself the parent of the other two, so it is the common root.
            Assert.Equal("/src/a".ToAbsoluteDirectoryPath(), common);

            var sharedRootOnly = new List<IAbsoluteDirectoryPath> { "/a/b".ToAbsoluteDirectoryPath(), "/c/d".ToAbsoluteDirectoryPath() };
            Assert.True(sharedRootOnly.TryGetCommonRootDirectory(out common));
            // When only the root is shared, the root is still a valid common directory.
            Assert.Equal("/", common.ToString());
            var windowsForm = new List<IAbsoluteDirectoryPath> { @"C:\x\a".ToAbsoluteDirectoryPath(), @"c:\X\b\c".ToAbsoluteDirectoryPath() };
            Assert.True(windowsForm.TryGetCommonRootDirectory(out common));
            // The first entry's spelling is kept for the result even though the second differs in
            // case.
            Assert.Equal(@"C:\x", common.ToString());

            var otherRoots = new List<IAbsoluteDirectoryPath> { @"C:\a".ToAbsoluteDirectoryPath(), @"D:\a".ToAbsoluteDirectoryPath() };
            Assert.False(otherRoots.TryGetCommonRootDirectory(out common));
            // Directories on different drives have no common root; the out value is an empty path.
            Assert.True(common.IsEmpty);
        }
    }
}
