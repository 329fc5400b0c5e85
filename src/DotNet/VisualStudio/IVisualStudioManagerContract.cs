/*
 * Abstract class implementing IVisualStudioManager whose four methods each throw
 * NotImplementedException. They would resolve assemblies from a solution or project, list recently
 * used solutions or projects, check whether a version is installed and show a selection dialog.
 */
using System.Collections.Generic;

using ObveVio.Path;

namespace ObveVio.DotNet.VisualStudio
{
    internal abstract class IVisualStudioManagerContract : IVisualStudioManager
    {
        public ICollection<IAbsoluteFilePath> GetAssembliesFromVisualStudioSolutionOrProject(IAbsoluteFilePath visualStudioSolutionOrProjectFilePath)
        {
            throw new System.NotImplementedException();
        }

        public ICollection<IAbsoluteFilePath> GetMostRecentlyUsedVisualStudioSolutionOrProject(VisualStudioVersion visualStudioVersion)
        {
            throw new System.NotImplementedException();
        }

        public bool IsVisualStudioVersionIntalled(VisualStudioVersion visualStudioVersion)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The body throws first, so the out parameter is never assigned and no bool is returned.
        /// </summary>
        public bool ShowDialogSelectVisualStudioSolutionsOrProjects(out ICollection<IAbsoluteFilePath> visualStudioSolutionsOrProjectsFilePaths)
        {
            throw new System.NotImplementedException();
        }
    }
}
