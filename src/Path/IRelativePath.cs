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
	public interface IRelativePath : IPath
	{
		/// <summary>
		/// Returns the absolute path from a pivot directory, if success. If failure, returns the empty absolute path (and not null). 
		/// </summary>
		IAbsolutePath GetAbsolutePathFrom( IAbsoluteDirectoryPath pivotDirectory );

		/// <summary>
		/// Whether the absolute version or this relative path can be computed from the specified pivot directory.
		/// </summary>
		bool CanGetAbsolutePathFrom( IAbsoluteDirectoryPath pivotDirectory );
	}
}
