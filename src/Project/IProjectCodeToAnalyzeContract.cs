/*
 * Abstract IProjectCodeToAnalyze implementation in which every property and method, Resolve
 * included, throws NotImplementedException when called.
 */
using System.Collections.Generic;

namespace ObveVio.Project
{
	/// <summary>
	/// Collection of code to analyze.
	/// Code are directories or particular assemblies.
	/// </summary>
	internal abstract class IProjectCodeToAnalyzeContract : IProjectCodeToAnalyze
	{
		#region IProjectCodeToAnalyze (Members)

		public ICollection<string> ApplicationAssembliesNames
		{
			get { throw new System.NotImplementedException(); }
		}

		public ICollection<string> ThirdPartyAssembliesNames
		{
			get { throw new System.NotImplementedException(); }
		}

		/// <summary>
		/// Directories is typed to the general IDirectoryPath, while DirectoriesAbsolute is typed
		/// to absolute directory paths only.
		/// </summary>
		public ICollection<ObveVio.Path.IDirectoryPath> Directories
		{
			get { throw new System.NotImplementedException(); }
		}

		public ICollection<ObveVio.Path.IAbsoluteDirectoryPath> DirectoriesAbsolute
		{
			get { throw new System.NotImplementedException(); }
		}

		/// <summary>
		/// SetApplicationAssemblies takes absolute file paths, whereas ApplicationAssembliesNames
		/// exposes plain strings.
		/// </summary>
		public void SetApplicationAssemblies ( ICollection< ObveVio.Path.IAbsoluteFilePath > assembliesPath ) {
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Resolve reports a Boolean plus four out collections: resolved paths and errors, each for
		/// application and for third-party assemblies. As out parameters, all four must be assigned
		/// before any normal return.
		/// </summary>
		public bool Resolve( out ICollection<ObveVio.Path.IAbsoluteFilePath> applicationAssemblies, out ICollection<ObveVio.Path.IAbsoluteFilePath> thirdPartyAssemblies, out ICollection<IAssemblyResolvingError> applicationAssembliesError, out ICollection<IAssemblyResolvingError> thirdPartyAssembliesError ) {
			throw new System.NotImplementedException();
		}
		
		#endregion IProjectCodeToAnalyze (Members)
	}
}
