// Stand-in for the product's engine: the project manager.
using System;
using System.Collections.Generic;
using System.IO;
using ObveVio.Path;
using ObveVio.Project;

namespace NDepend.Core.Project
{
    internal sealed class ProjectManager : IProjectManager
    {
        internal static readonly ProjectManager Instance = new ProjectManager();

        public IProject CreateBlankProject(IAbsoluteFilePath projectFilePath, string projectName)
        {
            return new Project(projectFilePath, projectName, TemporaryProjectMode.NotTemporary);
        }

        /// <summary>
        /// A project in a new folder under the temporary directory, whose code to analyse is the
        /// given assemblies.
        /// </summary>
        public IProject CreateTemporaryProject(ICollection<IAbsoluteFilePath> applicationAssemblies, TemporaryProjectMode temporaryProjectMode)
        {
            string directory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ObveVio", Guid.NewGuid().ToString("N"));
            var project = new Project(System.IO.Path.Combine(directory, "Temporary.xml").ToAbsoluteFilePath(), "Temporary", temporaryProjectMode);
            project.CodeToAnalyze.SetApplicationAssemblies(applicationAssemblies);
            return project;
        }

        public IProject LoadProject(IAbsoluteFilePath projectFilePath) => throw new NotImplementedException();
        public void SaveProject(IProject project) => throw new NotImplementedException();
        public ICollection<IProjectRef> GetMostRecentlyUsedProjects() => throw new NotImplementedException();
        public bool CanSwitchToPathMode(IProject project, PathMode pathMode, out string reasonCantSwitch) => throw new NotImplementedException();
        public bool ShowDialogSelectAssemblies(out ICollection<IAbsoluteFilePath> applicationAssemblies) => throw new NotImplementedException();
        public bool ShowDialogSelectAssemblies(ICollection<IAbsoluteFilePath> applicationAssembliesIn, out ICollection<IAbsoluteFilePath> applicationAssembliesOut) => throw new NotImplementedException();
        public bool ShowDialogChooseAnExistingProject(out IProject project) => throw new NotImplementedException();
    }
}
