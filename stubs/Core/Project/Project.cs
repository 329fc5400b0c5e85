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
            Report = new ProjectReport(this);
            BaselineDuringAnalysis = new ProjectBaseline(this, ProjectSettings.BaselineDuringAnalysis);
            BaselineInUI = new ProjectBaseline(this, ProjectSettings.BaselineInUI);
            Coverage = new ProjectCoverage(this);
            DisabledWarnings = new ProjectDisabledWarnings(this);
            SourceFilesRebasing = new ProjectSourceFilesRebasing(this);
            CodeQueries = new ProjectCodeQueries(this);
        }

        public IProjectProperties Properties { get; }
        public IProjectCodeToAnalyze CodeToAnalyze { get; }
        public IProjectReport Report { get; }
        public IProjectBaseline BaselineDuringAnalysis { get; }
        public IProjectBaseline BaselineInUI { get; }
        public IProjectCoverage Coverage { get; }
        public IProjectDisabledWarnings DisabledWarnings { get; }
        public IProjectSourceFilesRebasing SourceFilesRebasing { get; }
        public IProjectCodeQueries CodeQueries { get; }

        /// <summary>
        /// The directory of the project file, against which relative paths are read.
        /// </summary>
        internal IAbsoluteDirectoryPath Directory => (IAbsoluteDirectoryPath)Properties.FilePath.ParentDirectoryPath;

        internal IAbsoluteDirectoryPath ToAbsolute(IDirectoryPath path)
        {
            return path as IAbsoluteDirectoryPath ?? (IAbsoluteDirectoryPath)((IRelativePath)path)?.GetAbsolutePathFrom(Directory);
        }

        internal IAbsoluteFilePath ToAbsolute(IFilePath path)
        {
            return path as IAbsoluteFilePath ?? (IAbsoluteFilePath)((IRelativePath)path)?.GetAbsolutePathFrom(Directory);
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
            foreach (string name in assembliesPath.Select(p => System.IO.Path.GetFileNameWithoutExtension(((PathHelpers.PathBase)p).Parts.Segments.Last())).Distinct())
                ApplicationAssembliesNames.Add(name);
            // The given files' directories come first, so that Resolve finds these files.
            List<IDirectoryPath> given = assembliesPath.Select(p => p.ParentDirectoryPath).Distinct().ToList();
            List<IDirectoryPath> others = Directories.Where(d => !given.Contains(m_Project.ToAbsolute(d))).ToList();
            Directories.Clear();
            foreach (IDirectoryPath directory in given.Concat(others))
                Directories.Add(directory);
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

    internal sealed class ProjectReport : IProjectReport
    {
        private readonly Project m_Project;
        private ReportFormat m_ReportFormat;
        private ReportSections m_ReportSectionsEnabled = ReportSections.All;
        private IFilePath m_ReportXslPath;
        private ReportOptionsFlags m_ReportOptionsFlags;

        internal ProjectReport(Project project)
        {
            m_Project = project;
        }

        /// <summary>
        /// Report.html in the output directory.
        /// </summary>
        public IAbsoluteFilePath ReportFilePath => (m_Project.ToAbsolute(m_Project.Properties.OutputDir) + "/Report.html").ToAbsoluteFilePath();
        public ReportFormat ReportFormat { get => m_ReportFormat; set => m_Project.Set(ref m_ReportFormat, value, ProjectSettings.Report); }
        public ReportSections ReportSectionsEnabled { get => m_ReportSectionsEnabled; set => m_Project.Set(ref m_ReportSectionsEnabled, value, ProjectSettings.Report); }
        public IFilePath ReportXslPath { get => m_ReportXslPath; set => m_Project.Set(ref m_ReportXslPath, value, ProjectSettings.Report); }
        public ReportOptionsFlags ReportOptionsFlags { get => m_ReportOptionsFlags; set => m_Project.Set(ref m_ReportOptionsFlags, value, ProjectSettings.Report); }
    }

    internal sealed class ProjectBaseline : IProjectBaseline
    {
        private readonly ProjectSettings m_Setting;
        private bool m_KeepHistoric = true;
        private BaselineProjectMode m_ProjectMode;
        private BaselineAnalysisResultMode m_AnalysisResultMode;
        private byte m_AnalysisResultCreatedNDaysAgo;
        private IFilePath m_OtherProjectFilePath;
        private IFilePath m_ParticularAnalysisResultFilePath;

        internal ProjectBaseline(Project project, ProjectSettings setting)
        {
            Project = project;
            m_Setting = setting;
        }

        internal Project Project { get; }
        public bool KeepHistoric { get => m_KeepHistoric; set => Project.Set(ref m_KeepHistoric, value, m_Setting); }
        public BaselineProjectMode ProjectMode { get => m_ProjectMode; set => Project.Set(ref m_ProjectMode, value, m_Setting); }
        public BaselineAnalysisResultMode AnalysisResultMode { get => m_AnalysisResultMode; set => Project.Set(ref m_AnalysisResultMode, value, m_Setting); }
        public byte AnalysisResultCreatedNDaysAgo { get => m_AnalysisResultCreatedNDaysAgo; set => Project.Set(ref m_AnalysisResultCreatedNDaysAgo, value, m_Setting); }
        public IFilePath OtherProjectFilePath { get => m_OtherProjectFilePath; set => Project.Set(ref m_OtherProjectFilePath, value, m_Setting); }
        public IFilePath ParticularAnalysisResultFilePath { get => m_ParticularAnalysisResultFilePath; set => Project.Set(ref m_ParticularAnalysisResultFilePath, value, m_Setting); }

        public string GetBaselineSettingsDescription()
        {
            string project = ProjectMode == BaselineProjectMode.ThisProject ? "this project" : "the project {" + OtherProjectFilePath + "}";
            string result;
            switch (AnalysisResultMode)
            {
                case BaselineAnalysisResultMode.CreatedNDaysAgo:
                    result = "the analysis result created " + AnalysisResultCreatedNDaysAgo + " days ago or before";
                    break;
                case BaselineAnalysisResultMode.ParticularAnalysisResult:
                    result = "the analysis result {" + ParticularAnalysisResultFilePath + "}";
                    break;
                default:
                    result = "the most recent analysis result";
                    break;
            }
            return "Compare with " + result + " of " + project + (KeepHistoric ? "; earlier results are kept." : "; earlier results are not kept.");
        }
    }

    internal sealed class ProjectCoverage : IProjectCoverage
    {
        private readonly Project m_Project;
        private readonly Dictionary<IFilePath, CoverageFileMergeMode> m_MergeModes = new Dictionary<IFilePath, CoverageFileMergeMode>();
        private readonly List<IFilePath> m_Files = new List<IFilePath>();
        private string m_UncoverableAttribute;

        internal ProjectCoverage(Project project)
        {
            m_Project = project;
        }

        public bool AddCoverageFile(IFilePath coverageFilePath)
        {
            if (m_Files.Contains(coverageFilePath))
                return false;
            m_Files.Add(coverageFilePath);
            m_MergeModes[coverageFilePath] = CoverageFileMergeMode.Or;
            m_Project.Changed(ProjectSettings.Coverage);
            return true;
        }

        public bool RemoveCoverageFile(IFilePath coverageFilePath)
        {
            if (!m_Files.Remove(coverageFilePath))
                return false;
            m_MergeModes.Remove(coverageFilePath);
            m_Project.Changed(ProjectSettings.Coverage);
            return true;
        }

        public ICollection<IFilePath> CoverageFiles => m_Files.AsReadOnly();

        public CoverageFileMergeMode this[IFilePath coverageFilePath]
        {
            get => m_MergeModes[coverageFilePath];
            set
            {
                if (!m_Files.Contains(coverageFilePath))
                    throw new ArgumentException("{" + coverageFilePath + "} is not a coverage file of the project.");
                CoverageFileMergeMode mode = m_MergeModes[coverageFilePath];
                m_Project.Set(ref mode, value, ProjectSettings.Coverage);
                m_MergeModes[coverageFilePath] = mode;
            }
        }

        public string UncoverableAttribute { get => m_UncoverableAttribute; set => m_Project.Set(ref m_UncoverableAttribute, value, ProjectSettings.Coverage); }

        public string GetCoverageDescription()
        {
            if (m_Files.Count == 0)
                return "No coverage file.";
            return "Coverage read from " + string.Join(", ", m_Files.Select(f => f + " (" + m_MergeModes[f] + ")")) +
                   (string.IsNullOrEmpty(UncoverableAttribute) ? "." : "; code tagged with " + UncoverableAttribute + " is excluded.");
        }
    }

    internal sealed class ProjectDisabledWarnings : IProjectDisabledWarnings
    {
        private readonly Project m_Project;
        private ICollection<string> m_WarningsDisabled = new List<string>();

        internal ProjectDisabledWarnings(Project project)
        {
            m_Project = project;
        }

        public ICollection<string> WarningsDisabled { get => m_WarningsDisabled; set => m_Project.Set(ref m_WarningsDisabled, value, ProjectSettings.DisabledWarnings); }
    }

    internal sealed class ProjectSourceFilesRebasing : IProjectSourceFilesRebasing
    {
        private readonly Project m_Project;
        private IAbsoluteDirectoryPath m_FromPath;
        private IAbsoluteDirectoryPath m_ToPath;

        internal ProjectSourceFilesRebasing(Project project)
        {
            m_Project = project;
        }

        public IAbsoluteDirectoryPath FromPath { get => m_FromPath; set => m_Project.Set(ref m_FromPath, value, ProjectSettings.SourceFilesRebasing); }
        public IAbsoluteDirectoryPath ToPath { get => m_ToPath; set => m_Project.Set(ref m_ToPath, value, ProjectSettings.SourceFilesRebasing); }
    }

    internal sealed class ProjectCodeQueries : IProjectCodeQueries
    {
        private readonly Project m_Project;
        private IGroupOfGroups m_CodeQueriesSet = new Query.GroupOfGroups();

        internal ProjectCodeQueries(Project project)
        {
            m_Project = project;
        }

        public IGroupOfGroups CodeQueriesSet { get => m_CodeQueriesSet; set => m_Project.Set(ref m_CodeQueriesSet, value, ProjectSettings.CodeQueries); }

        /// <summary>
        /// The few rules of DefaultCodeQueries.xml, shipped with the stand-in.
        /// </summary>
        public void SetDefaultCodeQueries()
        {
            using (Stream stream = typeof(ProjectCodeQueries).Assembly.GetManifestResourceStream("NDepend.Core.DefaultCodeQueries.xml"))
            {
                var document = new System.Xml.XmlDocument();
                document.Load(stream);
                CodeQueriesSet = Query.QuerySetXml.Read(document.DocumentElement);
            }
        }
    }
}
