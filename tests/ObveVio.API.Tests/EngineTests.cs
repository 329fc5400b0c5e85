/*
 * Tests how the engine analyses the fixture assembly. The checks cover loading through
 * NDependServicesProvider, projects, namespaces, types, members and their parents, usage read from
 * IL, totals and nesting depth, inheritance and attributes, and source positions from the PDB.
 * Most tests read the shared Analysed code base. The tests on missing or repeated assemblies build
 * a temporary project and run their own analysis, with log and progress callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveVio.Analysis;
using ObveVio.CodeModel;
using ObveVio.Path;
using Xunit;

namespace ObveVio.API.Tests
{
    public class EngineTests
    {
        [Fact]
        public void StartingTheApiLoadsTheEngine()
        {
            // Creating the provider is expected to load the engine, so both managers are set right
            // after construction.
            var provider = new NDependServicesProvider();
            Assert.NotNull(provider.ProjectManager);
            Assert.NotNull(provider.AnalysisManager);
        }

        [Fact]
        public void AnalyzeAssembliesReadsTheFixture()
        {
            ICodeBase codeBase = Analysed.CodeBase;
            IProject project = codeBase.Application.Projects.Single();
            Assert.Equal("Fixture", project.Name);
            // Namespaces are reported as packages, and each fixture file declares one namespace.
            Assert.Equal(new[] { "Fixture.Services", "Fixture.Shapes" }, codeBase.Application.Packages.Select(p => p.Name).OrderBy(n => n));

            // A nested type's name joins parent and child with +, as in reflection names.
            IType builder = Analysed.Type("Fixture.Shapes.Square+Builder");
            Assert.Equal("Fixture.Shapes.Square", builder.ParentType.FullName);
            Assert.Equal("Fixture.Shapes", builder.ParentPackage.Name);
            Assert.Same(project, builder.ParentProject);
            IMethod build = Analysed.Method("Fixture.Shapes.Square+Builder.Build(Double)");
            Assert.Equal("Build", build.SimpleName);
            Assert.Same(builder, build.ParentType);
            IField side = codeBase.Fields.Single(f => f.Name == "m_Side");
            Assert.Equal("Fixture.Shapes.Square", side.ParentType.FullName);
            // m_Side is declared readonly, so the field is init-only.
            Assert.True(side.IsPrivate && side.IsInitOnly);
            Assert.Equal("System.Double", side.FieldType.FullName);
            // System.Double comes from outside the analysed assembly, so it is third party, in
            // System.Runtime or System.Private.CoreLib.
            Assert.True(side.FieldType.IsThirdParty);
            Assert.Contains(codeBase.ThirdParty.Projects, p => p.Name == "System.Runtime" || p.Name == "System.Private.CoreLib");
        }

        [Fact]
        public void MissingAssemblyGivesAWarningAndTheRunGoesOn()
        {
            // The file is expected not to exist in the temp directory.
            string missing = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "NoSuchAssembly.dll");
            var assemblies = new List<IAbsoluteFilePath> { Analysed.FixturePath.ToAbsoluteFilePath(), missing.ToAbsoluteFilePath() };
            var logs = new List<IAnalysisLog>();
            var progress = new List<IProgressLog>();
            ObveVio.Project.IProject project = new NDependServicesProvider().ProjectManager.CreateTemporaryProject(assemblies, ObveVio.Project.TemporaryProjectMode.Temporary);

            // Logs and progress reports are gathered through the two callbacks while the analysis
            // runs.
            IAnalysisResult result = project.RunAnalysis(logs.Add, progress.Add);

            // A missing assembly gives a warning that names it rather than an exception, and the
            // run still ends with an info log.
            Assert.Contains(logs, l => l.Category == AnalysisLogCategory.Warning && l.Description.Contains("NoSuchAssembly"));
            Assert.Equal(AnalysisLogCategory.Info, logs.Last().Category);
            // Progress percentages must never go down: the list must equal its own stably sorted
            // copy.
            Assert.Equal(progress.Select(p => p.EstimatedPercentageDone).OrderBy(p => p), progress.Select(p => p.EstimatedPercentageDone));
            Assert.Single(result.CodeBase.Application.Projects);
            Assert.Same(project, result.AnalysisResultRef.Project);
        }

        [Fact]
        public void WindowsFormMissingAssemblyWarnsAndTheSameAssemblyIsReadOnce()
        {
            // The fixture path is listed twice, and a Windows path to an assembly that does not
            // exist is added.
            var assemblies = new List<IAbsoluteFilePath> { Analysed.FixturePath.ToAbsoluteFilePath(), Analysed.FixturePath.ToAbsoluteFilePath(), @"C:\nowhere\Gone.dll".ToAbsoluteFilePath() };
            var logs = new List<IAnalysisLog>();
            ObveVio.Project.IProject project = new NDependServicesProvider().ProjectManager.CreateTemporaryProject(assemblies, ObveVio.Project.TemporaryProjectMode.Temporary);

            ICodeBase codeBase = project.RunAnalysis(logs.Add, _ => { }).CodeBase;

            // The warning shows the missing assembly's name between braces, without its extension.
            Assert.Contains(logs, l => l.Category == AnalysisLogCategory.Warning && l.Description.Contains("{Gone}"));
            Assert.Single(codeBase.Application.Projects);
            // Listing the fixture twice must not double its types, so the count matches the shared
            // analysis.
            Assert.Equal(Analysed.CodeBase.Application.Types.Count(), codeBase.Application.Types.Count());
        }

        [Fact]
        public void NullAndInvalidPathStringsAreRefused()
        {
            // A null path throws ArgumentNullException. A relative path throws ArgumentException,
            // whose message shows the path between braces.
            Assert.Throws<ArgumentNullException>(() => new string[] { null }.AnalyzeAssemblies());
            ArgumentException invalid = Assert.Throws<ArgumentException>(() => new[] { "relative/a.dll" }.AnalyzeAssemblies());
            Assert.Contains("{relative/a.dll}", invalid.Message);
        }

        [Fact]
        public void UsageIsReadFromTheIL()
        {
            IMethod register = Analysed.Method("Fixture.Services.Registry.Register(Double)");
            IMethod build = Analysed.Method("Fixture.Shapes.Square+Builder.Build(Double)");
            IField count = Analysed.CodeBase.Fields.Single(f => f.Name == "s_Count");
            // Register calls Build through new Square.Builder(), so the call is seen from both the
            // caller and the callee.
            Assert.Contains(build, register.MethodsCalled);
            Assert.Contains(register, build.MethodsCallingMe);
            // The statement s_Count = s_Count + 1 in Register makes Register an assigner of the
            // field.
            Assert.Contains(register, count.MethodsAssigningMe);
            Assert.True(register.AssignField(count));
            Assert.True(build.CreateA(Analysed.Type("Fixture.Shapes.Square")));
            // Register holds the built shape as an IShape and calls Area on it, which counts as
            // using IShape.
            Assert.True(register.IsUsing(Analysed.Type("Fixture.Shapes.IShape")));
            Assert.True(Analysed.Type("Fixture.Shapes.Square").IsUsedBy(register.ParentPackage));
            // Casting s_Count to object boxes an int, which makes Registry a type using boxing.
            Assert.True(((IType)register.ParentType).IsUsingBoxing);
            Assert.True(register.ChangesTypeState);
        }

        [Fact]
        public void NestedTypesDoNotUseTheirParentAndTypeArgumentsAreUsed()
        {
            IType circle = Analysed.Type("Fixture.Shapes.Circle");
            IType registry = Analysed.Type("Fixture.Services.Registry");
            // Style is expected to use only Object, String and Void, and not Circle, the type it
            // is nested in.
            Assert.Equal(new[] { "Object", "String", "Void" }, Analysed.Type("Fixture.Shapes.Circle+Style").TypesUsed.Select(t => t.Name).OrderBy(n => n));
            // The List<Circle> field of Registry is the only use of Circle by another type; Style,
            // nested in Circle, does not count.
            Assert.Equal(new[] { registry }, circle.TypesUsingMe);
            Assert.Contains(circle, registry.TypesUsed);
        }

        [Fact]
        public void TotalsCountNestedTypesAndASwitchIsOneLevelDeep()
        {
            IPackage shapes = Analysed.CodeBase.Packages.Single(p => p.Name == "Fixture.Shapes");
            // Package and project totals must equal the sums over their child types, where a type
            // with no value counts as 0.
            Assert.Equal((uint)shapes.ChildTypes.Sum(t => t.NbBCInstructions ?? 0), shapes.NbBCInstructions);
            Assert.Equal((uint)shapes.ChildTypes.Sum(t => t.NbLinesOfCode ?? 0), shapes.NbLinesOfCode);
            IProject project = Analysed.CodeBase.Application.Projects.Single();
            Assert.Equal((uint)project.ChildTypes.Sum(t => t.NbBCInstructions ?? 0), project.NbBCInstructions);
            // The switch in Kind has three flat cases, so the method's nesting depth is 1.
            Assert.Equal((ushort)1, Analysed.Method("Fixture.Services.Registry.Kind(Int32)").BCNestingDepth);
        }

        [Fact]
        public void InheritanceAndAnnotationsAreRead()
        {
            IType square = Analysed.Type("Fixture.Shapes.Square");
            IType shapeBase = Analysed.Type("Fixture.Shapes.ShapeBase");
            IType shape = Analysed.Type("Fixture.Shapes.IShape");
            Assert.True(square.DeriveFrom(shapeBase));
            // Square derives from ShapeBase directly, so the depth is 1.
            Assert.Equal((ushort)1, square.DepthOfDeriveFrom(shapeBase));
            // ShapeBase implements IShape directly, and Square and Circle implement it through
            // ShapeBase.
            Assert.Equal(new[] { "Circle", "ShapeBase", "Square" }, shape.TypesThatImplementMe.Select(t => t.Name).OrderBy(n => n));
            Assert.True(square.Implement(shape));
            Assert.Contains(Analysed.Method("Fixture.Shapes.ShapeBase.Area()"), Analysed.Method("Fixture.Shapes.Square.Area()").OverriddensBase);
            // Registry carries [Marker], which resolves to MarkerAttribute.
            Assert.True(Analysed.Type("Fixture.Services.Registry").HasAnnotation(Analysed.Type("Fixture.Shapes.MarkerAttribute")));
        }

        [Fact]
        public void SourceDeclarationsComeFromThePdb()
        {
            ISourceFileLine line = Analysed.Method("Fixture.Shapes.Square.Area()").SourceDecls.Single();
            Assert.Equal("Shapes.cs", line.SourceFile.FileName);
            string[] source = File.ReadAllLines(line.SourceFile.FilePathString);
            // Line is 1-based, so Line - 1 skips to the declared line. Taking two lines lets the
            // match fall on that line or the one after it.
            Assert.Contains("m_Side * m_Side", string.Join("\n", source.Skip((int)line.Line - 1).Take(2)));
            // m_Side is expected to have no source declaration, because the PDB records positions
            // for method bodies and not for fields.
            Assert.False(Analysed.CodeBase.Fields.Single(f => f.Name == "m_Side").SourceFileDeclAvailable);
        }
    }
}
