using System;
using System.Diagnostics.CodeAnalysis;

namespace ObveVio.Path
{
	/// <summary>
	/// Ask for a path in mode FileSystem,
	/// which corresponds to the syntax representation
	/// used in the file system. 
	/// </summary>
	/// <remarks>
	/// For example:
	/// Absolute path: "C:\MyFolder\MyFile.cs";
	/// Relative path: "..\..\MyFile.cs", "MyFile.cs", ".\MyFile.cs".
	/// 
	/// Be careful also about the fact that null path is available as an option.
	/// </remarks>
	[SuppressMessage ( "Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix" )]
	internal abstract class IPathContract : IPath
	{
		#region IPath (Members)

		/// <summary>
		/// Whether a path is a null path.
		/// </summary>
		public bool IsEmpty
		{
			// Going by the summaries below, an empty path answers false to both IsAbsolutePath and
			// IsRelativePath.
			get { throw new System.NotImplementedException(); }
		}

		/// <summary>
		/// Whether a path is an absolute path. Implies IsEmpty is false.
		/// </summary>
		public bool IsAbsolutePath
		{
			get { throw new System.NotImplementedException(); }
		}

		/// <summary>
		/// Whether a path is an relative path. Implies IsEmpty is false.
		/// </summary>
		public bool IsRelativePath
		{
			get { throw new System.NotImplementedException(); }
		}

		/// <summary>
		/// Whether the path is a path to a directory.
		/// </summary>
		public bool IsDirectoryPath
		{
			get { throw new System.NotImplementedException(); }
		}

		/// <summary>
		/// Whether the path respects the specified path mode.
		/// </summary>
		public bool HasThisPathMode ( PathMode pathMode ) {
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Whether the path is a path to a file.
		/// </summary>
		public bool IsFilePath
		{
			get { throw new System.NotImplementedException(); }
		}

		/// <summary>
		/// Parent directory path of this path.
		/// May be an empty directory if does not exists.
		/// </summary>
		public IDirectoryPath ParentDirectoryPath
		{
			// The parent may come back as an empty directory path rather than null, so test
			// HasParentDirectory or IsEmpty.
			get { throw new System.NotImplementedException(); }
		}

		/// <summary>
		/// Flag that indicates whether the path has a parent directory or not.
		/// </summary>
		public Boolean HasParentDirectory
		{
			get { throw new System.NotImplementedException(); }
		}

		/// <returns>
		/// True if the paths are not equal, false otherwise.
		/// </returns>
		public bool NotEquals ( object obj ) {
			// NotEquals takes object, so any value can be passed, not only an IPath.
			throw new System.NotImplementedException();
		}
		
		#endregion IPath (Members)
	}
}
