/*
 * Gives IAssemblyInfo an abstract base whose eight members all throw NotImplementedException when
 * read. Those members are the file name, file path, version, strong-name and PDB flags, target
 * runtime, platform target and assembly references. None of them is abstract, so a subclass has no
 * override duty. None is virtual either, so a subclass can only hide them with new, and that
 * changes nothing for callers going through IAssemblyInfo unless the subclass lists IAssemblyInfo
 * again.
 */
namespace ObveVio.DotNet
{
    using System;
    using System.Collections.Generic;
    using ObveVio.CodeQuery;
    using ObveVio.Path;

    internal abstract class IAssemblyInfoContract : IAssemblyInfo
    {
        public string FileNameWithoutExtension
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public IAbsoluteFilePath FilePath
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Both Version and TargetRuntime use System.Version, so any comparison between them
        /// follows that class's component-by-component ordering.
        /// </summary>
        public Version Version
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool IsStrongNamed
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public bool PDBAvailable
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public Version TargetRuntime
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public PlatformTarget PlatformTarget
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public ICollection<IAssemblyReference> AssembliesReferences
        {
            get
            {
                throw new NotImplementedException();
            }
        }
    }
}
