// Stand-in for the product's engine: the project manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveVio.Path;
using ObveVio.Project;

namespace NDepend.Core.Project
{
    internal sealed class ProjectManager : IProjectManager
    {
        internal static readonly ProjectManager Instance = new ProjectManager();

        /// <summary>
        /// The file that keeps the most recently used projects between runs, a line each: date,
        /// temporary mode, file path and name, separated by tabulations.
        /// </summary>
        private static readonly string s_MostRecentlyUsedFile = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "ObveVio", "MostRecentlyUsedProjects.txt");
        private const int MAX_MOST_RECENTLY_USED = 10;

        public IProject CreateBlankProject(IAbsoluteFilePath projectFilePath, string projectName)
        {
            var project = new Project(projectFilePath, projectName, TemporaryProjectMode.NotTemporary);
            Touch(project);
            return project;
        }

        public void SaveProject(IProject project)
        {
            ProjectFile.Write((Project)project);
            Touch(project);
        }

        public IProject LoadProject(IAbsoluteFilePath projectFilePath)
        {
            Project project = ProjectFile.Read(projectFilePath);
            Touch(project);
            return project;
        }

        public ICollection<IProjectRef> GetMostRecentlyUsedProjects()
        {
            lock (s_MostRecentlyUsedFile)
            {
                if (!File.Exists(s_MostRecentlyUsedFile))
                    return new List<IProjectRef>();
                return File.ReadAllLines(s_MostRecentlyUsedFile).Select(line => line.Split('\t')).Where(f => f.Length == 4)
                    .Select(f => (IProjectRef)new ProjectRef(f[3], f[2].ToAbsoluteFilePath(), new DateTime(long.Parse(f[0])), (TemporaryProjectMode)Enum.Parse(typeof(TemporaryProjectMode), f[1])))
                    .ToList();
            }
        }

        private void Touch(IProject project)
        {
            IProjectRef touched = project.GetProjectRef(DateTime.Now);
            lock (s_MostRecentlyUsedFile)
            {
                IEnumerable<IProjectRef> refs = new[] { touched }.Concat(GetMostRecentlyUsedProjects().Where(r => !r.ProjectFilePath.Equals(touched.ProjectFilePath))).Take(MAX_MOST_RECENTLY_USED);
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(s_MostRecentlyUsedFile));
                File.WriteAllLines(s_MostRecentlyUsedFile, refs.Select(r => r.DateLastTouched.Ticks + "\t" + r.TemporaryProjectMode + "\t" + r.ProjectFilePath + "\t" + r.ProjectName));
            }
        }

        /// <summary>
        /// The relative mode needs every absolute path of the project on the root of the project
        /// file's folder.
        /// </summary>
        public bool CanSwitchToPathMode(IProject project, PathMode pathMode, out string reasonCantSwitch)
        {
            var concrete = (Project)project;
            IAbsolutePath other = pathMode == PathMode.Relative ? ProjectFile.AbsolutePaths(concrete).FirstOrDefault(p => !p.CanGetRelativePathFrom(concrete.Directory)) : null;
            reasonCantSwitch = other == null ? null : "The path {" + other + "} is not on the root of the project file's folder {" + concrete.Directory + "}, so it cannot be made relative.";
            return other == null;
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

        public bool ShowDialogSelectAssemblies(out ICollection<IAbsoluteFilePath> applicationAssemblies) => Dialogs.SelectAssemblies(null, out applicationAssemblies);
        public bool ShowDialogSelectAssemblies(ICollection<IAbsoluteFilePath> applicationAssembliesIn, out ICollection<IAbsoluteFilePath> applicationAssembliesOut) => Dialogs.SelectAssemblies(applicationAssembliesIn, out applicationAssembliesOut);
        public bool ShowDialogChooseAnExistingProject(out IProject project) => Dialogs.ChooseProject("Project to open", out project);
    }
}
