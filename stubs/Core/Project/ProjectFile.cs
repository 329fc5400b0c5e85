// Stand-in for the product's engine: the project file, the stand-in's own plain XML format. In
// the relative path mode, paths are written relative to the project file's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using NDepend.Core.Query;
using ObveVio.Path;
using ObveVio.Project;

namespace NDepend.Core.Project
{
    internal static class ProjectFile
    {
        private const string TAG_PROJECT = "ObveVioProject";

        internal static void Write(Project project)
        {
            string filePath = project.Properties.FilePath.ToString();
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
            using (XmlWriter writer = XmlWriter.Create(filePath, new XmlWriterSettings { Indent = true }))
            {
                string Path(IPath path) => ToText(project, path);
                IProjectProperties properties = project.Properties;
                writer.WriteStartElement(TAG_PROJECT);
                writer.WriteAttributeString("Name", properties.Name);
                writer.WriteAttributeString("PathMode", properties.PathMode.ToString());
                writer.WriteAttributeString("TemporaryProjectMode", properties.TemporaryProjectMode.ToString());
                writer.WriteAttributeString("KeepXmlFiles", properties.KeepXmlFiles.ToString());
                writer.WriteAttributeString("OutputDir", Path(properties.OutputDir));

                writer.WriteStartElement("CodeToAnalyze");
                foreach (IDirectoryPath directory in project.CodeToAnalyze.Directories)
                    writer.WriteElementString("Directory", Path(directory));
                foreach (string name in project.CodeToAnalyze.ApplicationAssembliesNames)
                    writer.WriteElementString("Application", name);
                foreach (string name in project.CodeToAnalyze.ThirdPartyAssembliesNames)
                    writer.WriteElementString("ThirdParty", name);
                writer.WriteEndElement();

                IProjectReport report = project.Report;
                writer.WriteStartElement("Report");
                writer.WriteAttributeString("Format", report.ReportFormat.ToString());
                writer.WriteAttributeString("Sections", report.ReportSectionsEnabled.ToString());
                writer.WriteAttributeString("Options", report.ReportOptionsFlags.ToString());
                writer.WriteAttributeString("XslPath", Path(report.ReportXslPath));
                writer.WriteEndElement();

                foreach ((string kind, IProjectBaseline baseline) in new[] { ("DuringAnalysis", project.BaselineDuringAnalysis), ("InUI", project.BaselineInUI) })
                {
                    writer.WriteStartElement("Baseline");
                    writer.WriteAttributeString("Kind", kind);
                    writer.WriteAttributeString("KeepHistoric", baseline.KeepHistoric.ToString());
                    writer.WriteAttributeString("ProjectMode", baseline.ProjectMode.ToString());
                    writer.WriteAttributeString("AnalysisResultMode", baseline.AnalysisResultMode.ToString());
                    writer.WriteAttributeString("NDaysAgo", baseline.AnalysisResultCreatedNDaysAgo.ToString());
                    writer.WriteAttributeString("OtherProjectFilePath", Path(baseline.OtherProjectFilePath));
                    writer.WriteAttributeString("ParticularAnalysisResultFilePath", Path(baseline.ParticularAnalysisResultFilePath));
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("Coverage");
                writer.WriteAttributeString("UncoverableAttribute", project.Coverage.UncoverableAttribute ?? "");
                foreach (IFilePath file in project.Coverage.CoverageFiles)
                {
                    writer.WriteStartElement("File");
                    writer.WriteAttributeString("MergeMode", project.Coverage[file].ToString());
                    writer.WriteString(Path(file));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("DisabledWarnings");
                foreach (string warning in project.DisabledWarnings.WarningsDisabled)
                    writer.WriteElementString("Warning", warning);
                writer.WriteEndElement();

                writer.WriteStartElement("SourceFilesRebasing");
                writer.WriteAttributeString("FromPath", Path(project.SourceFilesRebasing.FromPath));
                writer.WriteAttributeString("ToPath", Path(project.SourceFilesRebasing.ToPath));
                writer.WriteEndElement();

                QuerySetXml.Write(writer, project.CodeQueries.CodeQueriesSet);
                writer.WriteEndElement();
            }
        }

        internal static Project Read(IAbsoluteFilePath projectFilePath)
        {
            var document = new XmlDocument();
            try
            {
                document.Load(projectFilePath.ToString());
            }
            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is UnauthorizedAccessException)
            {
                throw new ProjectException("Cannot read the project file {" + projectFilePath + "}: " + ex.Message);
            }
            XmlElement root = document.DocumentElement;
            // A project file written by NDepend itself, whose root element is NDepend, is refused
            // here as not a project file; this stub reads only files it wrote.
            if (root.Name != TAG_PROJECT)
                throw new ProjectException("The file {" + projectFilePath + "} is not a project file: its root element is " + root.Name + ", not " + TAG_PROJECT + ".");
            try
            {
                return Read(projectFilePath, root);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NullReferenceException)
            {
                throw new ProjectException("The project file {" + projectFilePath + "} is damaged: " + ex.Message);
            }
        }

        private static Project Read(IAbsoluteFilePath projectFilePath, XmlElement root)
        {
            var project = new Project(projectFilePath, root.GetAttribute("Name"), Enum<TemporaryProjectMode>(root.GetAttribute("TemporaryProjectMode")));
            IProjectProperties properties = project.Properties;
            properties.PathMode = Enum<PathMode>(root.GetAttribute("PathMode"));
            properties.KeepXmlFiles = bool.Parse(root.GetAttribute("KeepXmlFiles"));
            properties.OutputDir = (IDirectoryPath)ToPath(project, root.GetAttribute("OutputDir"), false);

            XmlElement code = Child(root, "CodeToAnalyze");
            foreach (XmlElement element in code.ChildNodes.OfType<XmlElement>())
            {
                if (element.Name == "Directory")
                    project.CodeToAnalyze.Directories.Add((IDirectoryPath)ToPath(project, element.InnerText, false));
                else
                    (element.Name == "Application" ? project.CodeToAnalyze.ApplicationAssembliesNames : project.CodeToAnalyze.ThirdPartyAssembliesNames).Add(element.InnerText);
            }

            XmlElement report = Child(root, "Report");
            project.Report.ReportFormat = Enum<ReportFormat>(report.GetAttribute("Format"));
            project.Report.ReportSectionsEnabled = Enum<ReportSections>(report.GetAttribute("Sections"));
            project.Report.ReportOptionsFlags = Enum<ReportOptionsFlags>(report.GetAttribute("Options"));
            project.Report.ReportXslPath = (IFilePath)ToPath(project, report.GetAttribute("XslPath"), true);

            foreach (XmlElement element in root.GetElementsByTagName("Baseline").OfType<XmlElement>())
            {
                IProjectBaseline baseline = element.GetAttribute("Kind") == "InUI" ? project.BaselineInUI : project.BaselineDuringAnalysis;
                baseline.KeepHistoric = bool.Parse(element.GetAttribute("KeepHistoric"));
                baseline.ProjectMode = Enum<BaselineProjectMode>(element.GetAttribute("ProjectMode"));
                baseline.AnalysisResultMode = Enum<BaselineAnalysisResultMode>(element.GetAttribute("AnalysisResultMode"));
                baseline.AnalysisResultCreatedNDaysAgo = byte.Parse(element.GetAttribute("NDaysAgo"));
                baseline.OtherProjectFilePath = (IFilePath)ToPath(project, element.GetAttribute("OtherProjectFilePath"), true);
                baseline.ParticularAnalysisResultFilePath = (IFilePath)ToPath(project, element.GetAttribute("ParticularAnalysisResultFilePath"), true);
            }

            XmlElement coverage = Child(root, "Coverage");
            project.Coverage.UncoverableAttribute = coverage.GetAttribute("UncoverableAttribute");
            foreach (XmlElement file in coverage.ChildNodes.OfType<XmlElement>())
            {
                var path = (IFilePath)ToPath(project, file.InnerText, true);
                project.Coverage.AddCoverageFile(path);
                project.Coverage[path] = Enum<CoverageFileMergeMode>(file.GetAttribute("MergeMode"));
            }

            project.DisabledWarnings.WarningsDisabled = Child(root, "DisabledWarnings").ChildNodes.OfType<XmlElement>().Select(e => e.InnerText).ToList();

            XmlElement rebasing = Child(root, "SourceFilesRebasing");
            project.SourceFilesRebasing.FromPath = (IAbsoluteDirectoryPath)ToPath(project, rebasing.GetAttribute("FromPath"), false);
            project.SourceFilesRebasing.ToPath = (IAbsoluteDirectoryPath)ToPath(project, rebasing.GetAttribute("ToPath"), false);

            project.CodeQueries.CodeQueriesSet = QuerySetXml.Read(Child(root, QuerySetXml.TAG_SET));
            return project;
        }

        private static XmlElement Child(XmlElement parent, string name) => parent.ChildNodes.OfType<XmlElement>().First(e => e.Name == name);

        private static T Enum<T>(string text) where T : struct => (T)System.Enum.Parse(typeof(T), text);

        /// <summary>
        /// The text of a path: relative to the project file's folder in the relative mode, where
        /// it can be made so.
        /// </summary>
        private static string ToText(Project project, IPath path)
        {
            if (PathHelpers.IsNullOrEmpty(path))
                return "";
            if (project.Properties.PathMode == PathMode.Relative && path is IAbsolutePath absolute && absolute.CanGetRelativePathFrom(project.Directory))
                return absolute.GetRelativePathFrom(project.Directory).ToString();
            return path.ToString();
        }

        /// <summary>
        /// The absolute path that the text names, a relative one read from the project file's
        /// folder, so that the loaded project compares paths by what they name and a save writes
        /// them in its current path mode.
        /// </summary>
        private static IPath ToPath(Project project, string text, bool isFile)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            if (isFile)
                return project.ToAbsolute(PathHelpers.IsValidAbsoluteFilePath(text, out _) ? text.ToAbsoluteFilePath() : (IFilePath)text.ToRelativeFilePath());
            return project.ToAbsolute(PathHelpers.IsValidAbsoluteDirectoryPath(text, out _) ? text.ToAbsoluteDirectoryPath() : (IDirectoryPath)text.ToRelativeDirectoryPath());
        }

        /// <summary>
        /// The absolute paths of a project, which the relative mode writes relative to its folder.
        /// </summary>
        internal static IEnumerable<IAbsolutePath> AbsolutePaths(Project project)
        {
            IEnumerable<IPath> all = new IPath[]
            {
                project.Properties.OutputDir, project.Report.ReportXslPath,
                project.BaselineDuringAnalysis.OtherProjectFilePath, project.BaselineDuringAnalysis.ParticularAnalysisResultFilePath,
                project.BaselineInUI.OtherProjectFilePath, project.BaselineInUI.ParticularAnalysisResultFilePath,
                project.SourceFilesRebasing.FromPath, project.SourceFilesRebasing.ToPath,
            }.Concat(project.CodeToAnalyze.Directories).Concat(project.Coverage.CoverageFiles);
            return all.OfType<IAbsolutePath>().Where(p => !p.IsEmpty);
        }
    }
}
