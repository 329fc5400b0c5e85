namespace ObveVio.Path
{
   /// <summary>
   /// A file or directory path, absolute or relative, or the empty path. Two paths are equal when
   /// they have the same kind and the same text, case ignored.
   /// </summary>
   public interface IPath
   {
      bool IsEmpty { get; }
      bool IsAbsolutePath { get; }
      bool IsRelativePath { get; }
      bool IsDirectoryPath { get; }
      bool IsFilePath { get; }
      bool HasThisPathMode( PathMode pathMode );

      /// <summary>
      /// An empty directory path, not null, where there is no parent.
      /// </summary>
      IDirectoryPath ParentDirectoryPath { get; }
      bool HasParentDirectory { get; }

      bool NotEquals( object obj );
   }

   public interface IAbsolutePath : IPath
   {
      IDrive Drive { get; }
      bool OnSameDriveThan( IAbsolutePath pathAbsoluteOther );
      bool Exists { get; }

      /// <summary>
      /// Returns the relative path from a pivot directory, or the empty relative path where
      /// there is none (another drive).
      /// </summary>
      IRelativePath GetRelativePathFrom( IAbsoluteDirectoryPath pivotDirectory );
      bool CanGetRelativePathFrom( IAbsoluteDirectoryPath pivotDirectory );
   }

   public interface IFilePath : IPath
   {
   }

   public interface IDirectoryPath : IPath
   {
   }

   public interface IAbsoluteFilePath : IAbsolutePath, IFilePath
   {
   }

   public interface IAbsoluteDirectoryPath : IAbsolutePath, IDirectoryPath
   {
   }

   /// <summary>
   /// The drive of an absolute path: its letter, or '/' for the one root of a Unix path.
   /// </summary>
   public interface IDrive
   {
      char Letter { get; }
      System.IO.DriveInfo DriveInfo { get; }
      bool NotEquals( object obj );
   }

   public enum PathMode
   {
      Absolute,
      Relative,
   }
}
