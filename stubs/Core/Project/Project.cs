// Stand-in for the product's engine: an analysis project and its settings, kept in memory;
// ProjectManager saves and loads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveVio.CodeQuery;
using ObveVio.Path;
using ObveVio.Project;

namespace NDepend.Core.Project
{
    internal sealed class Project : IProject
    {
        internal Project(IAbsoluteFilePath filePath, string name, TemporaryProjectMode temporaryProjectMode)
        {
            Properties = new ProjectProperties(this, filePath, name, temporaryProjectMode);
            CodeToAnalyze = new ProjectCodeToAnalyze(this);
        }

        public IProjectProperties Properties { get; }
        public IProjectCodeToAnalyze CodeToAnalyze { get; }
        public IProjectReport Report => throw new NotImplementedException();
        public IProjectBaseline BaselineDuringAnalysis => throw new NotImplementedException();
        public IProjectBaseline BaselineInUI => throw new NotImplementedException();
        public IProjectCoverage Coverage => throw new NotImplementedException();
        public IProjectDisabledWarnings DisabledWarnings => throw new NotImplementedException();
        public IProjectSourceFilesRebasing SourceFilesRebasing => throw new NotImplementedException();
        public IProjectCodeQueries CodeQueries => throw new NotImplementedException();

        /// <summary>
        /// The directory of the project file, against which relative paths are read.
        /// </summary>
        internal IAbsoluteDirectoryPath Directory => (IAbsoluteDirectoryPath)Properties.FilePath.ParentDirectoryPath;

        internal IAbsoluteDirectoryPath ToAbsolute(IDirectoryPath path)
        {
            return path as IAbsoluteDirectoryPath ?? (IAbsoluteDirectoryPath)((IRelativePath)path).GetAbsolutePathFrom(Directory);
        }

        public IProjectRef GetProjectRef(DateTime dateLastTouched)
        {
            return new ProjectRef(Properties.Name, Properties.FilePath, dateLastTouched, Properties.TemporaryProjectMode);
        }

        public event Action<IProject, ProjectSettings> SettingsChanged;

        /// <summary>
        /// Sets a setting's field and raises SettingsChanged when the value changes.
        /// </summary>
        internal void Set<T>(ref T field, T value, ProjectSettings setting)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            Changed(setting);
        }

        internal void Changed(ProjectSettings setting)
        {
            SettingsChanged?.Invoke(this, setting);
        }
    }

    internal sealed class ProjectRef : IProjectRef
    {
        internal ProjectRef(string projectName, IAbsoluteFilePath projectFilePath, DateTime dateLastTouched, TemporaryProjectMode temporaryProjectMode)
        {
            ProjectName = projectName;
            ProjectFilePath = projectFilePath;
            DateLastTouched = dateLastTouched;
            TemporaryProjectMode = temporaryProjectMode;
        }

        public string ProjectName { get; }
        public IAbsoluteFilePath ProjectFilePath { get; }
        public DateTime DateLastTouched { get; }
        public TemporaryProjectMode TemporaryProjectMode { get; }

        public IProject Load()
        {
            return ProjectManager.Instance.LoadProject(ProjectFilePath);
        }
    }

    internal sealed class ProjectProperties : IProjectProperties
    {
        private readonly Project m_Project;
        private string m_Name;
        private IDirectoryPath m_OutputDir;
        private IAbsoluteFilePath m_FilePath;
        private PathMode m_PathMode;
        private bool m_KeepXmlFiles;

        internal ProjectProperties(Project project, IAbsoluteFilePath filePath, string name, TemporaryProjectMode temporaryProjectMode)
        {
            m_Project = project;
            m_FilePath = filePath;
            m_Name = name;
            TemporaryProjectMode = temporaryProjectMode;
            m_OutputDir = (filePath.ParentDirectoryPath.ToString() + "/" + name + "Output").ToAbsoluteDirectoryPath();
        }

        public string Name { get => m_Name; set => m_Project.Set(ref m_Name, value, ProjectSettings.Properties); }
        public IDirectoryPath OutputDir { get => m_OutputDir; set => m_Project.Set(ref m_OutputDir, value, ProjectSettings.Properties); }
        public IAbsoluteFilePath FilePath { get => m_FilePath; set => m_Project.Set(ref m_FilePath, value, ProjectSettings.Properties); }
        public PathMode PathMode { get => m_PathMode; set => m_Project.Set(ref m_PathMode, value, ProjectSettings.Properties); }
        public TemporaryProjectMode TemporaryProjectMode { get; }
        public bool KeepXmlFiles { get => m_KeepXmlFiles; set => m_Project.Set(ref m_KeepXmlFiles, value, ProjectSettings.Properties); }
    }

    /// <summary>
    /// Assemblies are kept by name (the file name without its extension) and found as .dll or
    /// .exe files in the directories.
    /// </summary>
    internal sealed class ProjectCodeToAnalyze : IProjectCodeToAnalyze
    {
        private static readonly string[] s_Extensions = { ".dll", ".exe" };
        private readonly Project m_Project;

        internal ProjectCodeToAnalyze(Project project)
        {
            m_Project = project;
        }

        public ICollection<string> ApplicationAssembliesNames { get; } = new List<string>();
        public ICollection<string> ThirdPartyAssembliesNames { get; } = new List<string>();
        public ICollection<IDirectoryPath> Directories { get; } = new List<IDirectoryPath>();
        public ICollection<IAbsoluteDirectoryPath> DirectoriesAbsolute => Directories.Select(m_Project.ToAbsolute).ToList();

        public void SetApplicationAssemblies(ICollection<IAbsoluteFilePath> assembliesPath)
        {
            ApplicationAssembliesNames.Clear();
            foreach (IAbsoluteFilePath path in assembliesPath)
            {
                ApplicationAssembliesNames.Add(System.IO.Path.GetFileNameWithoutExtension(path.ToString()));
                if (!Directories.Contains(path.ParentDirectoryPath))
                    Directories.Add(path.ParentDirectoryPath);
            }
            m_Project.Changed(ProjectSettings.CodeToAnalyze);
        }

        public bool Resolve(out ICollection<IAbsoluteFilePath> applicationAssemblies, out ICollection<IAbsoluteFilePath> thirdPartyAssemblies,
                            out ICollection<IAssemblyResolvingError> applicationAssembliesError, out ICollection<IAssemblyResolvingError> thirdPartyAssembliesError)
        {
            Resolve(ApplicationAssembliesNames, out applicationAssemblies, out applicationAssembliesError);
            Resolve(ThirdPartyAssembliesNames, out thirdPartyAssemblies, out thirdPartyAssembliesError);
            return applicationAssembliesError.Count == 0 && thirdPartyAssembliesError.Count == 0;
        }

        private void Resolve(IEnumerable<string> names, out ICollection<IAbsoluteFilePath> found, out ICollection<IAssemblyResolvingError> errors)
        {
            found = new List<IAbsoluteFilePath>();
            errors = new List<IAssemblyResolvingError>();
            foreach (string name in names)
            {
                IAbsoluteFilePath file = DirectoriesAbsolute.Where(d => !d.IsEmpty)
                    .SelectMany(d => s_Extensions.Select(e => (d + "/" + name + e).ToAbsoluteFilePath()))
                    .FirstOrDefault(f => f.Exists);
                if (file != null)
                    found.Add(file);
                else
                    errors.Add(new AssemblyResolvingError(name, "No file " + name + ".dll or " + name + ".exe in the directories " + string.Join(", ", DirectoriesAbsolute) + "."));
            }
        }
    }

    internal sealed class AssemblyResolvingError : IAssemblyResolvingError
    {
        internal AssemblyResolvingError(string assemblyName, string errorDescription)
        {
            AssemblyName = assemblyName;
            ErrorDescription = errorDescription;
        }

        public string AssemblyName { get; }
        public string ErrorDescription { get; }
    }
}
