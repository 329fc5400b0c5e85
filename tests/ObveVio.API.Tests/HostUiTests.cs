/*
 * Drives the console forms of the host dialogs and the source-opening helpers against an analysed
 * fixture assembly. Each call goes through TestConsole.Run, whose first argument is the text the
 * dialog reads and whose returned string is what it wrote, so the typed answers are scripted line
 * by line. Dialogs that build a list (assemblies, comparison results) are read until an empty
 * line, and input that stops before that line cancels. The project and comparison dialogs read the
 * projects that RunTests.NewProject and RunAnalysis have just produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveVio.Analysis;
using ObveVio.CodeModel;
using ObveVio.Path;
using ObveVio.Project;
using Xunit;
using IProject = ObveVio.Project.IProject;

namespace ObveVio.API.Tests
{
    public class HostUiTests
    {
        /// <summary>
        /// Shared by every test in the class, so the project and analysis managers keep one state
        /// across them.
        /// </summary>
        private static readonly NDependServicesProvider s_Services = new NDependServicesProvider();

        [Fact]
        public void OpenSourceWritesTheDeclarationLine()
        {
            bool opened = false;
            string reason = "";
            // The dialog gets no input text; the method's declaration is written to the captured
            // output instead.
            string output = TestConsole.Run("", () => opened = Analysed.Method("Fixture.Shapes.Square+Builder.Build(Double)").TryOpenSource(out reason));
            Assert.True(opened);
            // On success the reason is replaced by null, not left as the empty string it started
            // with.
            Assert.Null(reason);
            ISourceFileLine line = Analysed.Method("Fixture.Shapes.Square+Builder.Build(Double)").SourceDecls.Single();
            // The expected form is the file path, the line number in parentheses, a colon, then
            // the source text of that line, which for this method begins with its opening brace.
            Assert.StartsWith(line.SourceFile.FilePathString + "(" + line.Line + "): {", output);

            // A field has no source declaration here, so the open fails and the reason says why
            // rather than throwing.
            Assert.False(Analysed.CodeBase.Fields.Single(f => f.Name == "m_Side").TryOpenSource(out reason));
            Assert.Contains("no source declaration", reason);
        }

        [Fact]
        public void CompareSourceWritesTheDifferingLines()
        {
            ISourceFileLine shapes = Analysed.Method("Fixture.Shapes.Square.Area()").SourceDecls.Single();
            ISourceFileLine services = Analysed.Method("Fixture.Services.Registry.Register(Double)").SourceDecls.Single();
            bool compared = false;
            // Lines are numbered per file: a leading minus marks a line of the receiver's file and
            // a plus marks a line of the argument's file, as in the two using lines below.
            string output = TestConsole.Run("", () => compared = shapes.TryCompareSourceWith(services));
            Assert.True(compared);
            Assert.Contains("1- using System;", output);
            Assert.Contains("1+ using Fixture.Shapes;", output);
        }

        [Fact]
        public void SelectAssembliesReadsPathsUntilAnEmptyLine()
        {
            IProjectManager manager = s_Services.ProjectManager;
            ICollection<IAbsoluteFilePath> assemblies = null;
            bool chosen = false;
            // The relative name is refused and skipped, the fixture path is kept, and the blank
            // line ends the list, so exactly one path comes back.
            TestConsole.Run("relative.dll\n" + Analysed.FixturePath + "\n\n", () => chosen = manager.ShowDialogSelectAssemblies(out assemblies));
            Assert.True(chosen);
            Assert.Equal(new[] { Analysed.FixturePath.ToAbsoluteFilePath() }, assemblies);

            var current = new List<IAbsoluteFilePath> { "/tmp/a.dll".ToAbsoluteFilePath() };
            // Starting from an existing list, new paths are appended after the ones already there.
            TestConsole.Run("/tmp/b.dll\n\n", () => chosen = manager.ShowDialogSelectAssemblies(current, out assemblies));
            Assert.Equal(new[] { "/tmp/a.dll", "/tmp/b.dll" }, assemblies.Select(a => a.ToString()));

            // Without the terminating blank line the dialog reports a cancel and hands back an
            // empty collection, not the list it started from.
            TestConsole.Run("/tmp/b.dll\n", () => chosen = manager.ShowDialogSelectAssemblies(current, out assemblies));
            Assert.False(chosen);
            Assert.Empty(assemblies);
        }

        [Fact]
        public void ChooseAnExistingProjectTakesANumberOrAPath()
        {
            IProject saved = RunTests.NewProject();
            IProject chosenProject = null;
            bool chosen = false;
            // The project just created is expected to be entry 1, the first of the numbered list
            // the dialog offers.
            TestConsole.Run("1\n", () => chosen = s_Services.ProjectManager.ShowDialogChooseAnExistingProject(out chosenProject));
            Assert.True(chosen);
            Assert.Equal(saved.Properties.FilePath, chosenProject.Properties.FilePath);
            // A full path instead of a number loads that project file directly.
            TestConsole.Run(saved.Properties.FilePath + "\n", () => chosen = s_Services.ProjectManager.ShowDialogChooseAnExistingProject(out chosenProject));
            Assert.Equal("Run", chosenProject.Properties.Name);

            // No input at all is a cancel, and the out project is null.
            TestConsole.Run("", () => chosen = s_Services.ProjectManager.ShowDialogChooseAnExistingProject(out chosenProject));
            Assert.False(chosen);
            Assert.Null(chosenProject);
        }

        [Fact]
        public void BuildComparisonChoosesTwoResults()
        {
            IProject project = RunTests.NewProject();
            IAnalysisResult older = project.RunAnalysis();
            IAnalysisResult newer = project.RunAnalysis();
            string path = project.Properties.FilePath.ToString();
            IProject projectOlder = null, projectNewer = null;
            IAnalysisResultRef refOlder = null, refNewer = null;
            bool chosen = false;
            // Answers come in the order older project, older result number, newer project, newer
            // result number. Results are listed newest first, so with two analyses entry 2 is the
            // older run and entry 1 the newer, which the date checks confirm.
            string output = TestConsole.Run(path + "\n2\n" + path + "\n1\n", () => chosen = s_Services.AnalysisManager.ShowDialogBuildComparison(out projectOlder, out refOlder, out projectNewer, out refNewer));
            Assert.True(chosen, output);
            Assert.Equal(older.AnalysisResultRef.Date, refOlder.Date);
            Assert.Equal(newer.AnalysisResultRef.Date, refNewer.Date);
            Assert.Equal(project.Properties.FilePath, projectNewer.Properties.FilePath);

            // A blank line where a result number is expected cancels the whole dialog and clears
            // every out value.
            TestConsole.Run(path + "\n\n", () => chosen = s_Services.AnalysisManager.ShowDialogBuildComparison(out projectOlder, out refOlder, out projectNewer, out refNewer));
            Assert.False(chosen);
            Assert.Null(projectOlder);
            Assert.Null(refOlder);
        }
    }
}
