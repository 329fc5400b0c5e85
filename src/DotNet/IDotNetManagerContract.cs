/*
 * Abstract class implementing IDotNetManager in which each member throws NotImplementedException.
 * The members are the framework queries (an installation check, the most recent .NET and
 * Silverlight versions, and the assembly directories for a version) and the assembly-file checks
 * IsAssembly and GetAssemblyInfo.
 */
using System.Collections.Generic;

using ObveVio.Path;

namespace ObveVio.DotNet
{
    internal abstract class IDotNetManagerContract : IDotNetManager
    {
        #region .Net Framework

        public bool IsInstalled(DotNetFrameworkVersion dotNetFrameworkVersion)
        {
            throw new System.NotImplementedException();
        }

        public DotNetFrameworkVersion MostRecentDotNetFrameworkVersionInstalled
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Unlike the .NET version above, this value is nullable, so the interface can report that
        /// no Silverlight version was found.
        /// </summary>
        public DotNetFrameworkVersion? MostRecentSilverlightFrameworkVersionInstalled
        {
            get { throw new System.NotImplementedException(); }
        }              

        public ICollection<IAbsoluteDirectoryPath> GetDotNetFrameworkAssembliesDirectories(DotNetFrameworkVersion dotNetFrameworkVersion)
        {
            throw new System.NotImplementedException();
        }

        #endregion

        public bool IsAssembly(IAbsoluteFilePath filePath)
        {
            throw new System.NotImplementedException();
        }
        
        public IAssemblyInfo GetAssemblyInfo(IAbsoluteFilePath filePath)
        {
            throw new System.NotImplementedException();
        }        
    }
}
