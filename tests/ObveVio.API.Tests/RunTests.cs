/*
 * Runs full analyses on saved projects built around a private copy of the fixture assembly. The
 * tests cover warnings for missing assemblies, result history and retention, report sections,
 * merged coverage files with source rebasing, and baseline selection. Each test calls NewProject
 * to get its own directory, so a test that overwrites the assembly or deletes results leaves the
 * others alone. One shared project manager creates and saves every project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveVio.Analysis;
using ObveVio.CodeModel;
using ObveVio.CodeQuery;
using ObveVio.Path;
using ObveVio.Project;
using Xunit;
using IProject = ObveVio.Project.IProject;

namespace ObveVio.API.Tests
{
    public class RunTests
    {
        private static readonly IProjectManager s_Manager = new NDependServicesProvider().ProjectManager;

        /// <summary>
        /// A saved project whose assembly is a copy of the fixture in its own folder.
        /// </summary>
        internal static IProject NewProject(params string[] extraAssemblies)
        {
            // The fresh directory keeps this project's assembly and results apart from those of
            // other tests.
            IAbsoluteDirectoryPath directory = ProjectTests.NewDirectory();
            string assembly = System.IO.Path.Combine(directory.ToString(), "Fixture.dll");
            File.Copy(Analysed.FixturePath, assembly);
            // The .pdb is copied under the matching name beside the assembly, so methods in this
            // project's analysis carry source lines, which the coverage and rebasing checks read.
            File.Copy(System.IO.Path.ChangeExtension(Analysed.FixturePath, ".pdb"), System.IO.Path.ChangeExtension(assembly, ".pdb"));
            // The project is named "Run", and that name is the report heading checked in
            // ReportShowsTheChosenSections.
            IProject project = s_Manager.CreateBlankProject((directory + "/Run.xml").ToAbsoluteFilePath(), "Run");
            // The fixture always comes first, and any extra paths follow as given, whether or not
            // they exist.
            project.CodeToAnalyze.SetApplicationAssemblies(new[] { assembly }.Concat(extraAssemblies).Select(a => a.ToAbsoluteFilePath()).ToList());
            // The project is saved so its file exists on disk, which
            // BaselineNamesTheResultToCompareWith needs when it points at another project by file
            // path.
            s_Manager.SaveProject(project);
            return project;
        }

        [Fact]
        public void MissingAssemblyWarnsAndDisabledWarningsAreDropped()
        {
            IProject project = NewProject("/tmp/Gone.dll", "/tmp/Hidden.dll");
            // The warning is disabled with the braced name "{Hidden}", the same form the "{Gone}"
            // warning text carries.
            project.DisabledWarnings.WarningsDisabled.Add("{Hidden}");
            var logs = new List<IAnalysisLog>();
            // Log entries are collected through the callback while the analysis runs.
            IAnalysisResult result = project.RunAnalysis(logs.Add, null);
            Assert.Single(logs, l => l.Category == AnalysisLogCategory.Warning && l.Description.Contains("{Gone}"));
            Assert.DoesNotContain(logs, l => l.Description.Contains("Hidden"));
            // Neither missing path adds a project, so only the fixture is analysed.
            Assert.Equal("Fixture", result.CodeBase.Application.Projects.Single().Name);
        }

        [Fact]
        public void HistoryKeepsEachResult()
        {
            IProject project = NewProject();
            IAnalysisResult first = project.RunAnalysis();
            string assembly = project.CodeToAnalyze.DirectoriesAbsolute.Single() + "/Fixture.dll";
            // The fixture copy is overwritten with the xunit assert assembly, so the second
            // analysis sees different code without the Square type.
            File.Copy(typeof(Assert).Assembly.Location, assembly, true);
            IAnalysisResult second = project.RunAnalysis();

            Assert.True(project.TryGetMostRecentAnalysisResultRef(out IAnalysisResultRef mostRecent));
            Assert.Equal(second.AnalysisResultRef.Date, mostRecent.Date);
            Assert.False(mostRecent.IsHistoric);
            ICollection<IAnalysisResultRef> available = project.GetAvailableAnalysisResultsRefs();
            // Results are listed newest first: second, then first.
            Assert.Equal(new[] { second.AnalysisResultRef.Date, first.AnalysisResultRef.Date }, available.Select(r => r.Date));
            Assert.True(available.Last().IsHistoric);
            // Both runs fall in the current month, so there is a single group whose MonthDate is
            // day 1 of that month and which holds both refs.
            IAnalysisResultsRefsForAMonth month = Assert.Single(project.GetAvailableAnalysisResultsRefsGroupedPerMonth());
            Assert.Equal(new DateTime(first.AnalysisResultRef.Date.Year, first.AnalysisResultRef.Date.Month, 1), month.MonthDate);
            Assert.Equal(2, month.AnalysisResultRefs.Count);
            Assert.True(File.Exists(first.AnalysisResultRef.AnalysisResultFilePath.ToString()));

            // Loading the older, historic ref brings back the code base that still has Square.
            ICodeBase loaded = available.Last().Load().CodeBase;
            Assert.Contains(loaded.Application.Types, t => t.FullName == "Fixture.Shapes.Square");
            Assert.DoesNotContain(second.CodeBase.Application.Types, t => t.FullName == "Fixture.Shapes.Square");
        }

        [Fact]
        public void WithoutKeepHistoricOnlyTheLastResultStays()
        {
            IProject project = NewProject();
            // A project with no result yet gives false and a null ref.
            Assert.False(project.TryGetMostRecentAnalysisResultRef(out IAnalysisResultRef none));
            Assert.Null(none);
            // With KeepHistoric off, each new run drops the previous result, so only the last one
            // stays listed.
            project.BaselineDuringAnalysis.KeepHistoric = false;
            IAnalysisResultRef removed = project.RunAnalysis().AnalysisResultRef;
            IAnalysisResult last = project.RunAnalysis();
            Assert.Equal(last.AnalysisResultRef.Date, Assert.Single(project.GetAvailableAnalysisResultsRefs()).Date);
            // Loading the dropped ref fails with an AnalysisException whose message names
            // Fixture.dll inside that result's directory.
            Assert.Contains(System.IO.Path.GetDirectoryName(removed.AnalysisResultFilePath.ToString()) + "/Fixture.dll", Assert.Throws<AnalysisException>(() => removed.Load()).Message);
        }

        [Fact]
        public void ReportShowsTheChosenSections()
        {
            IProject project = NewProject();
            // The default queries include "Methods with too many parameters", which the report is
            // expected to show.
            project.CodeQueries.SetDefaultCodeQueries();
            IController controller = project.CodeQueries.CodeQueriesSet.CreateQueriesController();
            // Adds a group named "Hidden" with one query whose comment line is "Hidden query". The
            // report is expected to leave this query out.
            controller.DoAddGroup(controller.CreateGroup("Hidden", true, false, new[] { controller.CreateQuery(true, "// Hidden query\nApplication.Types", true, true, false, false) }, null), controller.RootParent);
            IAnalysisResult result = project.RunAnalysisAndBuildReport();
            // The result ref records where the report was written.
            Assert.Equal(project.Report.ReportFilePath, result.AnalysisResultRef.ReportFilePath);
            string report = File.ReadAllText(project.Report.ReportFilePath.ToString());
            Assert.Contains("<h1>Run</h1>", report);
            // The code base section has a row per count, so the Types row must equal the analysed
            // type count.
            Assert.Contains("<tr><td>Types</td><td>" + result.CodeBase.Application.Types.Count() + "</td></tr>", report);
            Assert.Contains("Methods with too many parameters", report);
            Assert.DoesNotContain("Hidden query", report);

            // With only the code queries section enabled, the code base section disappears on the
            // next report.
            project.Report.ReportSectionsEnabled = ReportSections.CodeQueries;
            project.RunAnalysisAndBuildReport();
            report = File.ReadAllText(project.Report.ReportFilePath.ToString());
            Assert.DoesNotContain("<h2>Code base</h2>", report);
            Assert.Contains("<h2>Code queries</h2>", report);
            // A run that builds no report leaves ReportFilePath null.
            Assert.Null(project.RunAnalysis().AnalysisResultRef.ReportFilePath);
        }

        /// <summary>
        /// Writes a temporary Cobertura-style file for nbLines consecutive lines starting at the
        /// given line, each with the same hit count. The source element holds the file's directory
        /// and the class filename holds its name, so together they point at the fixture source. For
        /// example, (area, 3, 1) marks the first line L of Area and L+1 and L+2 with 1 hit each.
        /// </summary>
        private static string Cobertura(ISourceFileLine line, int nbLines, int hits)
        {
            string lines = string.Concat(Enumerable.Range((int)line.Line, nbLines).Select(n => "<line number=\"" + n + "\" hits=\"" + hits + "\" branch=\"False\" />"));
            string file = System.IO.Path.GetTempFileName();
            File.WriteAllText(file, "<coverage><sources><source>" + line.SourceFile.DirectoryPath + "</source></sources><packages><package name=\"Fixture\"><classes>" +
                                    "<class name=\"C\" filename=\"" + line.SourceFile.FileName + "\"><lines>" + lines + "</lines></class></classes></package></packages></coverage>");
            return file;
        }

        [Fact]
        public void CoverageFilesAreReadAndMerged()
        {
            IProject project = NewProject();
            ISourceFileLine area = Analysed.Method("Fixture.Shapes.Square.Area()").SourceDecls.Single();
            ISourceFileLine ctor = Analysed.Method("Fixture.Shapes.Square..ctor(Double)").SourceDecls.Single();
            // Area gets three hit lines, then an And file with 0 hits on its first line. The
            // constructor gets four lines with 0 hits and four with 2 hits, both merged with Or.
            var files = new[] { (Cobertura(area, 3, 1), CoverageFileMergeMode.Or), (Cobertura(ctor, 4, 0), CoverageFileMergeMode.Or),
                                (Cobertura(ctor, 4, 2), CoverageFileMergeMode.Or), (Cobertura(area, 1, 0), CoverageFileMergeMode.And) };
            foreach ((string file, CoverageFileMergeMode mode) in files)
            {
                project.Coverage.AddCoverageFile(file.ToAbsoluteFilePath());
                // The merge mode is set through the project's coverage indexer, keyed by the file
                // path.
                project.Coverage[file.ToAbsoluteFilePath()] = mode;
            }
            // With this attribute name, the test expects Registry to be excluded from coverage and
            // Square.Area not to be.
            project.Coverage.UncoverableAttribute = "MarkerAttribute";

            ICodeBase codeBase = project.RunAnalysis().CodeBase;
            Assert.True(codeBase.CoverageDataAvailable);
            IMethod areaMethod = codeBase.Methods.Single(m => m.FullName == "Fixture.Shapes.Square.Area()");
            // The And file turns Area's first line uncovered: 3 lines minus 1 gives 2 covered and
            // 1 not covered.
            Assert.Equal(2u, areaMethod.NbLinesOfCodeCovered);
            Assert.Equal(1u, areaMethod.NbLinesOfCodeNotCovered);
            // Or of 0 hits and 2 hits covers all four constructor lines, giving 100.
            Assert.Equal((byte)100, codeBase.Methods.Single(m => m.FullName == "Fixture.Shapes.Square..ctor(Double)").PercentageCoverage);
            // No file mentions Circle.Area, so it has no coverage value.
            Assert.Null(codeBase.Methods.Single(m => m.FullName == "Fixture.Shapes.Circle.Area()").PercentageCoverage);
            IType registry = codeBase.Types.Single(t => t.Name == "Registry");
            Assert.True(registry.IsExcludedFromCoverage);
            Assert.False(areaMethod.IsExcludedFromCoverage);

            // Rebasing maps the fixture source directory to a new empty one. Coverage still
            // matches Area, and its source file path now starts with the new directory.
            project.SourceFilesRebasing.FromPath = area.SourceFile.DirectoryPath.ToAbsoluteDirectoryPath();
            project.SourceFilesRebasing.ToPath = ProjectTests.NewDirectory();
            areaMethod = project.RunAnalysis().CodeBase.Methods.Single(m => m.FullName == "Fixture.Shapes.Square.Area()");
            Assert.Equal(2u, areaMethod.NbLinesOfCodeCovered);
            Assert.StartsWith(project.SourceFilesRebasing.ToPath.ToString(), areaMethod.SourceDecls.Single().SourceFile.FilePathString);
        }

        [Fact]
        public void BaselineNamesTheResultToCompareWith()
        {
            IProject project = NewProject();
            IAnalysisResult first = project.RunAnalysis();
            IAnalysisResult second = project.RunAnalysis();
            IProjectBaseline baseline = project.BaselineInUI;
            // The default baseline is the most recent result, which is the second run.
            Assert.Equal(second.AnalysisResultRef.Date, baseline.GetAnalysisResultRefToCompareWith().Date);

            baseline.AnalysisResultMode = BaselineAnalysisResultMode.CreatedNDaysAgo;
            // Both results were just made, so none is at least one day old and no baseline is
            // found. With 0 days, the newest result is used.
            baseline.AnalysisResultCreatedNDaysAgo = 1;
            Assert.Null(baseline.GetAnalysisResultRefToCompareWith());
            baseline.AnalysisResultCreatedNDaysAgo = 0;
            Assert.Equal(second.AnalysisResultRef.Date, baseline.GetAnalysisResultRefToCompareWith().Date);

            baseline.AnalysisResultMode = BaselineAnalysisResultMode.ParticularAnalysisResult;
            // A particular result file selects that exact result, here the first.
            baseline.ParticularAnalysisResultFilePath = first.AnalysisResultRef.AnalysisResultFilePath;
            Assert.Equal(first.AnalysisResultRef.Date, baseline.GetAnalysisResultRefToCompareWith().Date);

            // The other project has never been analysed, so its most recent result does not exist.
            baseline.ProjectMode = BaselineProjectMode.OtherProject;
            baseline.OtherProjectFilePath = NewProject().Properties.FilePath;
            baseline.AnalysisResultMode = BaselineAnalysisResultMode.MostRecent;
            Assert.Null(baseline.GetAnalysisResultRefToCompareWith());

            // A project with no results of its own can still point at a particular result file.
            // IsHistoric follows that file: the second run is its project's most recent result,
            // while the first is historic.
            IProjectBaseline withoutResults = NewProject().BaselineInUI;
            withoutResults.AnalysisResultMode = BaselineAnalysisResultMode.ParticularAnalysisResult;
            withoutResults.ParticularAnalysisResultFilePath = second.AnalysisResultRef.AnalysisResultFilePath;
            Assert.False(withoutResults.GetAnalysisResultRefToCompareWith().IsHistoric);
            withoutResults.ParticularAnalysisResultFilePath = first.AnalysisResultRef.AnalysisResultFilePath;
            Assert.True(withoutResults.GetAnalysisResultRefToCompareWith().IsHistoric);
        }
    }
}
