/*
 * Abstract class implementing IProjectManager, which covers loading and saving projects, creating
 * blank or temporary projects, listing recent projects, checking a path-mode switch and showing
 * selection dialogs. Every method throws NotImplementedException before using its arguments or
 * assigning its out parameters.
 */
using System.Collections.Generic;

using ObveVio.Path;

namespace ObveVio.Project
{
    internal abstract class IProjectManagerContract : IProjectManager
    {
        public IProject LoadProject(IAbsoluteFilePath projectFilePath)
        {
            throw new System.NotImplementedException();
        }

        public void SaveProject(IProject project)
        {
            throw new System.NotImplementedException();
        }

        public ICollection<IProjectRef> GetMostRecentlyUsedProjects()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns a bool together with an out string for the reason, so a refused switch can come
        /// with an explanation.
        /// </summary>
        public bool CanSwitchToPathMode(IProject project, PathMode pathMode, out string reasonCantSwitch)
        {
            throw new System.NotImplementedException();
        }

        public IProject CreateBlankProject(IAbsoluteFilePath projectFilePath, string projectName)
        {
            throw new System.NotImplementedException();
        }

        public IProject CreateTemporaryProject(ICollection<IAbsoluteFilePath> applicationAssemblies, TemporaryProjectMode temporaryProjectMode)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// There are two overloads: this one has only an out list, and the next one also takes an
        /// input list of assemblies.
        /// </summary>
        public bool ShowDialogSelectAssemblies(out ICollection<IAbsoluteFilePath> applicationAssemblies)
        {
            throw new System.NotImplementedException();
        }

        public bool ShowDialogSelectAssemblies(ICollection<IAbsoluteFilePath> applicationAssembliesIn, out ICollection<IAbsoluteFilePath> applicationAssembliesOut)
        {
            throw new System.NotImplementedException();
        }

        public bool ShowDialogChooseAnExistingProject(out IProject project)
        {
            throw new System.NotImplementedException();
        }
    }
}
