using System;

namespace ObveVio.Path
{
    /// <summary>
    /// Only Drive, OnSameDriveThan, Exists and the two relative-path methods have bodies here, and
    /// all of them throw NotImplementedException. The remaining IAbsolutePath members stay
    /// abstract.
    /// </summary>
    internal abstract class IAbsolutePathContract : IAbsolutePath
    {
        public IDrive Drive
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool OnSameDriveThan(IAbsolutePath pathAbsoluteOther)
        {
            throw new System.NotImplementedException();
        }

        #region Properties to own

        /// <summary>
        /// From here down the members are abstract and need no body in this class. Exists is the
        /// one exception, with a throwing body.
        /// </summary>
        public abstract bool IsEmpty { get; }

        public abstract bool IsAbsolutePath { get; }

        public abstract bool IsRelativePath { get; }

        public abstract bool IsDirectoryPath { get; }

        public abstract bool IsFilePath { get; }

        public bool Exists
        {
            get { throw new System.NotImplementedException(); }
        }

        #endregion

        public abstract bool HasThisPathMode(PathMode pathMode);        

        public IRelativePath GetRelativePathFrom(IAbsoluteDirectoryPath pivotDirectory)
        {
            throw new System.NotImplementedException();
        }

        public bool CanGetRelativePathFrom(IAbsoluteDirectoryPath pivotDirectory)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// For absolute paths (which includes absolute file paths and absolute directory paths), if the path is 
        /// the path of a directory then this property returns <see cref="System.IO.Directory.GetParent"/>, otherwise it returns <see cref="System.IO.Directory.GetParent"/>.
        /// If there is no parent directory, <see cref="IAbsoluteDirectoryPath.IsEmpty"/> of the returned path returns <c>true</c>. 
        /// </summary>
        /// <returns>For absolute paths (which includes absolute file paths and absolute directory paths), if the path is 
        /// the path of a directory then this property returns <see cref="System.IO.Directory.GetParent"/>, otherwise it returns <see cref="System.IO.Directory.GetParent"/>.
        /// If there is no parent directory, <see cref="IAbsoluteDirectoryPath.IsEmpty"/> of the returned path returns <c>true</c>.
        /// </returns>
        public abstract IDirectoryPath ParentDirectoryPath {get;}

        /// <summary>
        /// This is abstract like ParentDirectoryPath. Per the summary above, a missing parent shows
        /// up as an empty returned path rather than null.
        /// </summary>
        public abstract bool HasParentDirectory { get;}

        public abstract bool NotEquals(object obj);
    }
}
