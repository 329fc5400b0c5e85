using System;
using System.Diagnostics.CodeAnalysis;

namespace ObveVio.Path
{
	/// <summary>
	/// Ask for a path in mode Relative,
	/// which corresponds to a path that can be calculated from a specified element.
	/// </summary>
	/// <remarks>
	/// For example:
	/// Absolute path: "C:\MyFolder\MyFile.cs";
	/// Relative path: "..\..\MyFile.cs", "MyFile.cs", ".\MyFile.cs".
	/// 
	/// Be careful also about the fact that null path is available as an option.
	/// </remarks>
	[SuppressMessage ( "Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix" )]
	internal abstract class IRelativePathContract : IRelativePath
	{
		#region IRelativePath (Members)

		/// <summary>
		/// Returns the absolute path from a pivot directory, if success. If failure, returns the empty absolute path (and not null). 
		/// </summary>
		public IAbsolutePath GetAbsolutePathFrom( IAbsoluteDirectoryPath pivotDirectory ) {
			// This is the reverse of IPathContract: the IRelativePath members here are concrete
			// and throw, while the IPath members below stay abstract. On failure the result is the
			// empty absolute path, not null, so callers test IsEmpty on it.
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Whether the absolute version or this relative path can be computed from the specified pivot directory.
		/// </summary>
		public bool CanGetAbsolutePathFrom( IAbsoluteDirectoryPath pivotDirectory ) {
			// Asking here first with the same pivot lets a caller avoid handling an empty result.
			throw new System.NotImplementedException();
		}
		
		#endregion IRelativePath (Members)

		#region IPath (Members)

		/// <summary>
		/// Whether a path is a null path.
		/// </summary>
		public abstract bool IsEmpty { get; }

		/// <summary>
		/// Whether a path is an absolute path. Implies IsEmpty is false.
		/// </summary>
		public abstract bool IsAbsolutePath { get; }

		/// <summary>
		/// Whether a path is an relative path. Implies IsEmpty is false.
		/// </summary>
		public abstract bool IsRelativePath { get; }

		/// <summary>
		/// Whether the path is a path to a directory.
		/// </summary>
		public abstract bool IsDirectoryPath { get; }

		/// <summary>
		/// Whether the path respects the specified path mode.
		/// </summary>
		public abstract bool HasThisPathMode ( PathMode pathMode );

		/// <summary>
		/// Whether the path is a path to a file.
		/// </summary>
		public abstract bool IsFilePath { get; }

		/// <summary>
		/// Parent directory path of this path.
		/// May be an empty directory if does not exists.
		/// </summary>
		public abstract IDirectoryPath ParentDirectoryPath { get; }

		/// <summary>
		/// Flag that indicates whether the path has a parent directory or not.
		/// </summary>
		public abstract Boolean HasParentDirectory { get; }

		/// <returns>
		/// True if the paths are not equal, false otherwise.
		/// </returns>
		public abstract bool NotEquals ( object obj );
		

		#endregion IPath (Members)
	}
}
