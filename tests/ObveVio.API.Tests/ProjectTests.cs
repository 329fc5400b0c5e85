/*
 * Exercises project files end to end: creating blank projects in fresh temporary folders, saving
 * and reloading every settings section, the most-recently-used list, refusal of files that are not
 * projects, assembly resolution, relative path mode and the change notifications. Each test builds
 * its own project in a new directory so tests do not read each other's files, while all of them
 * share one project manager. Several checks compare objects after a save and load round trip, so
 * they depend on SaveProject writing everything that LoadProject reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveVio.CodeQuery;
using ObveVio.Path;
using ObveVio.Project;
using Xunit;

namespace ObveVio.API.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// One manager for all tests; its most-recently-used list therefore accumulates the
        /// projects every test creates.
        /// </summary>
        private static readonly IProjectManager s_Manager = new NDependServicesProvider().ProjectManager;

        /// <summary>
        /// Each call makes a new folder under the system temp directory named by a GUID in "N" form
        /// (32 hex digits, no dashes), so parallel or repeated runs never collide.
        /// </summary>
        internal static IAbsoluteDirectoryPath NewDirectory()
        {
            string directory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ObveVioTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            return directory.ToAbsoluteDirectoryPath();
        }

        /// <summary>
        /// Places "&lt;name&gt;.xml" in a brand-new directory, so the project's parent folder is
        /// empty apart from what the test adds.
        /// </summary>
        private static IProject NewProject(string name = "Sample")
        {
            return s_Manager.CreateBlankProject((NewDirectory() + "/" + name + ".xml").ToAbsoluteFilePath(), name);
        }

        [Fact]
        public void EverySettingIsSavedAndLoaded()
        {
            IProject project = NewProject();
            // The coverage file sits beside the project file; it need not exist for the setting to
            // be stored.
            IAbsoluteFilePath coverage = (project.Properties.FilePath.ParentDirectoryPath + "/coverage.xml").ToAbsoluteFilePath();
            project.Properties.Name = "Renamed";
            project.Properties.KeepXmlFiles = true;
            project.Properties.OutputDir = "/tmp/out".ToAbsoluteDirectoryPath();
            project.CodeToAnalyze.SetApplicationAssemblies(new[] { Analysed.FixturePath.ToAbsoluteFilePath() });
            project.CodeToAnalyze.ThirdPartyAssembliesNames.Add("System.Runtime");
            project.Report.ReportSectionsEnabled = ReportSections.Metrics;
            project.Report.ReportXslPath = "/tmp/report.xsl".ToAbsoluteFilePath();
            project.BaselineDuringAnalysis.KeepHistoric = false;
            project.BaselineDuringAnalysis.AnalysisResultMode = BaselineAnalysisResultMode.CreatedNDaysAgo;
            project.BaselineDuringAnalysis.AnalysisResultCreatedNDaysAgo = 5;
            project.BaselineInUI.ProjectMode = BaselineProjectMode.OtherProject;
            project.BaselineInUI.OtherProjectFilePath = "/tmp/other.xml".ToAbsoluteFilePath();
            project.Coverage.AddCoverageFile(coverage);
            // The indexer sets the merge mode of a coverage file already added on the previous
            // line.
            project.Coverage[coverage] = CoverageFileMergeMode.And;
            project.Coverage.UncoverableAttribute = "UncoverableByTestAttribute";
            project.DisabledWarnings.WarningsDisabled = new List<string> { "W1" };
            project.SourceFilesRebasing.FromPath = "/build/src".ToAbsoluteDirectoryPath();
            project.SourceFilesRebasing.ToPath = "/home/src".ToAbsoluteDirectoryPath();
            project.CodeQueries.SetDefaultCodeQueries();
            s_Manager.SaveProject(project);

            IProject loaded = s_Manager.LoadProject(project.Properties.FilePath);
            Assert.Equal("Renamed", loaded.Properties.Name);
            Assert.True(loaded.Properties.KeepXmlFiles);
            Assert.Equal(project.Properties.OutputDir, loaded.Properties.OutputDir);
            // Application assemblies are kept by name, so the fixture's file path comes back as
            // the name "Fixture".
            Assert.Equal(new[] { "Fixture" }, loaded.CodeToAnalyze.ApplicationAssembliesNames);
            Assert.Equal(new[] { "System.Runtime" }, loaded.CodeToAnalyze.ThirdPartyAssembliesNames);
            Assert.Equal(project.CodeToAnalyze.Directories, loaded.CodeToAnalyze.Directories);
            Assert.Equal(ReportSections.Metrics, loaded.Report.ReportSectionsEnabled);
            Assert.Equal(project.Report.ReportXslPath, loaded.Report.ReportXslPath);
            Assert.False(loaded.BaselineDuringAnalysis.KeepHistoric);
            // Baseline settings are compared through their description strings rather than field
            // by field.
            Assert.Equal(project.BaselineDuringAnalysis.GetBaselineSettingsDescription(), loaded.BaselineDuringAnalysis.GetBaselineSettingsDescription());
            Assert.Equal(project.BaselineInUI.GetBaselineSettingsDescription(), loaded.BaselineInUI.GetBaselineSettingsDescription());
            Assert.Equal(CoverageFileMergeMode.And, loaded.Coverage[coverage]);
            Assert.Equal(project.Coverage.GetCoverageDescription(), loaded.Coverage.GetCoverageDescription());
            Assert.Equal(new[] { "W1" }, loaded.DisabledWarnings.WarningsDisabled);
            Assert.Equal(project.SourceFilesRebasing.ToPath, loaded.SourceFilesRebasing.ToPath);
            // The default queries are compared pairwise in their recursive order with EqualsTo, so
            // they must load in the same order they were saved.
            Assert.All(project.CodeQueries.CodeQueriesSet.AllQueriesRecursive.Zip(loaded.CodeQueries.CodeQueriesSet.AllQueriesRecursive), p => Assert.True(p.First.EqualsTo(p.Second)));
        }

        [Fact]
        public void MostRecentlyUsedProjectsComeFirst()
        {
            IProject first = NewProject("First");
            IProject second = NewProject("Second");
            // Saving touches the second project again, making it the most recent of the two.
            s_Manager.SaveProject(second);
            List<IProjectRef> refs = s_Manager.GetMostRecentlyUsedProjects().ToList();
            int firstIndex = refs.FindIndex(r => r.ProjectFilePath.Equals(first.Properties.FilePath));
            int secondIndex = refs.FindIndex(r => r.ProjectFilePath.Equals(second.Properties.FilePath));
            // The upper bound firstIndex - 1 requires the second project to appear before the
            // first; if the first were missing, FindIndex gives -1 and the range 0..-2 fails.
            Assert.InRange(secondIndex, 0, firstIndex - 1);
            Assert.Equal("Second", refs[secondIndex].ProjectName);
            Assert.True(refs[secondIndex].DateLastTouched >= refs[firstIndex].DateLastTouched);
            Assert.Equal("Second", refs[secondIndex].Load().Properties.Name);
        }

        [Fact]
        public void FileThatIsNotAProjectIsRefused()
        {
            IAbsoluteFilePath file = (NewDirectory() + "/notes.xml").ToAbsoluteFilePath();
            File.WriteAllText(file.ToString(), "<Notes/>");
            // Well-formed XML with the wrong root element is refused with a message that names the
            // problem.
            ProjectException refused = Assert.Throws<ProjectException>(() => s_Manager.LoadProject(file));
            Assert.Contains("not a project file", refused.Message);
            File.WriteAllText(file.ToString(), "plain text");
            // Text that is not XML at all is reported through the same ProjectException type.
            Assert.Throws<ProjectException>(() => s_Manager.LoadProject(file));
        }

        [Fact]
        public void ResolveFindsAssembliesAndReportsTheOthers()
        {
            IProject project = NewProject();
            project.CodeToAnalyze.SetApplicationAssemblies(new[] { Analysed.FixturePath.ToAbsoluteFilePath(), "/tmp/Missing.dll".ToAbsoluteFilePath() });
            // Resolve returns false when any application assembly cannot be found, while still
            // filling the found list with those that can.
            Assert.False(project.CodeToAnalyze.Resolve(out ICollection<IAbsoluteFilePath> found, out ICollection<IAbsoluteFilePath> thirdParty,
                                                       out ICollection<IAssemblyResolvingError> errors, out ICollection<IAssemblyResolvingError> thirdPartyErrors));
            Assert.Equal(new[] { Analysed.FixturePath.ToAbsoluteFilePath() }, found);
            IAssemblyResolvingError error = Assert.Single(errors);
            // The error names the assembly by its file name without the extension.
            Assert.Equal("Missing", error.AssemblyName);
            Assert.NotEmpty(error.ErrorDescription);
            Assert.Empty(thirdParty);
            Assert.Empty(thirdPartyErrors);

            IAbsoluteFilePath copy = (NewDirectory() + "/Fixture.dll").ToAbsoluteFilePath();
            // A copy in another directory is found at its new path, showing resolution follows the
            // stored path.
            File.Copy(Analysed.FixturePath, copy.ToString());
            project.CodeToAnalyze.SetApplicationAssemblies(new[] { copy });
            Assert.True(project.CodeToAnalyze.Resolve(out found, out _, out _, out _));
            Assert.Equal(new[] { copy }, found);
        }

        [Fact]
        public void RelativePathModeIsCheckedSavedAndLoaded()
        {
            IProject project = NewProject();
            IAbsoluteDirectoryPath directory = (IAbsoluteDirectoryPath)project.Properties.FilePath.ParentDirectoryPath;
            project.Properties.OutputDir = (directory + "/out").ToAbsoluteDirectoryPath();
            // An output directory inside the project's own folder has a relative form, so
            // switching to relative mode is allowed.
            Assert.True(s_Manager.CanSwitchToPathMode(project, PathMode.Relative, out _));
            project.Report.ReportXslPath = @"C:\styles\report.xsl".ToAbsoluteFilePath();
            // Once the XSL path is one the check refuses, the switch is refused and the reason
            // names that path.
            Assert.False(s_Manager.CanSwitchToPathMode(project, PathMode.Relative, out string reason));
            Assert.Contains(@"C:\styles\report.xsl", reason);
            Assert.True(s_Manager.CanSwitchToPathMode(project, PathMode.Absolute, out _));

            // Clearing the XSL path removes the setting that blocked relative mode.
            project.Report.ReportXslPath = null;
            project.Properties.PathMode = PathMode.Relative;
            IAbsoluteFilePath assembly = (directory + "/input/Fixture.dll").ToAbsoluteFilePath();
            IAbsoluteFilePath coverage = (directory + "/input/coverage.xml").ToAbsoluteFilePath();
            Directory.CreateDirectory(assembly.ParentDirectoryPath.ToString());
            File.Copy(Analysed.FixturePath, assembly.ToString());
            project.CodeToAnalyze.SetApplicationAssemblies(new[] { assembly });
            project.Coverage.AddCoverageFile(coverage);
            s_Manager.SaveProject(project);
            // In relative mode the output directory is written to the file relative to the
            // project's folder.
            Assert.Contains("OutputDir=\"./out\"", File.ReadAllText(project.Properties.FilePath.ToString()));
            IProject loaded = s_Manager.LoadProject(project.Properties.FilePath);
            // The report file is derived from the output directory after loading: "<project
            // folder>/out/Report.html".
            Assert.Equal((directory + "/out/Report.html").ToAbsoluteFilePath(), loaded.Report.ReportFilePath);
            // Adding a coverage file that is already in the list returns false, proving the
            // coverage entry survived the reload.
            Assert.False(loaded.Coverage.AddCoverageFile(coverage));

            loaded.Properties.PathMode = PathMode.Absolute;
            // Moving the project file to another directory while in absolute mode tests that the
            // stored paths are not tied to the project's location.
            loaded.Properties.FilePath = (NewDirectory() + "/Moved.xml").ToAbsoluteFilePath();
            s_Manager.SaveProject(loaded);
            IProject moved = s_Manager.LoadProject(loaded.Properties.FilePath);
            // With no explicit mode set, the coverage file's merge mode is Or.
            Assert.Equal(CoverageFileMergeMode.Or, moved.Coverage[coverage]);
            // Resolution after the move still finds the assembly at its original absolute path.
            Assert.True(moved.CodeToAnalyze.Resolve(out ICollection<IAbsoluteFilePath> found, out _, out _, out _));
            Assert.Equal(new[] { assembly }, found);
        }

        [Fact]
        public void SettingsChangedTellsWhichSetting()
        {
            IProject project = NewProject();
            var changes = new List<ProjectSettings>();
            // The handler receives the project that changed and which settings section raised the
            // event.
            project.SettingsChanged += (changed, setting) =>
            {
                Assert.Same(project, changed);
                changes.Add(setting);
            };
            project.Properties.Name = "Other";
            // Assigning the same name again raises no event, which is why Properties appears once
            // in the expected list.
            project.Properties.Name = "Other";
            project.Coverage.UncoverableAttribute = "X";
            project.BaselineInUI.KeepHistoric = false;
            // Assigning a list counts as a change and raises the DisabledWarnings event.
            project.DisabledWarnings.WarningsDisabled = new List<string>();
            Assert.Equal(new[] { ProjectSettings.Properties, ProjectSettings.Coverage, ProjectSettings.BaselineInUI, ProjectSettings.DisabledWarnings }, changes);
        }

        [Fact]
        public void DefaultCodeQueriesAreAFewRules()
        {
            IProject project = NewProject();
            // A blank project starts with no queries at all.
            Assert.Empty(project.CodeQueries.CodeQueriesSet.AllQueriesRecursive);
            project.CodeQueries.SetDefaultCodeQueries();
            ICollection<IQuery> queries = project.CodeQueries.CodeQueriesSet.AllQueriesRecursive;
            // The range only bounds the number of defaults without fixing it exactly.
            Assert.InRange(queries.Count, 2, 10);
            // Every default must compile as a rule against the analysed code base without errors.
            Assert.All(queries, q => Assert.Equal(KindOfCodeQueryExpression.Rule, q.QueryString.Compile(Analysed.CodeBase).KindOfCodeQueryExpression));
            Assert.All(queries, q => Assert.False(q.QueryString.Compile(Analysed.CodeBase).HasErrors));
        }
    }
}
