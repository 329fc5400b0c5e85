/*
 * Compares the analysed fixture with a second build made at test time. Shapes.cs and Services.cs
 * are edited by string replacement, compiled with Roslyn into a new Fixture.dll with a portable
 * PDB, and analysed. The new code base is then paired with the shared older one in a single
 * compare context. The context is built lazily, so the first test to run pays for the compile and
 * the analysis. Each test checks one kind of difference: added, removed or changed code,
 * third-party use, visibility, obsolescence, and queries run against the context.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using ObveVio.Analysis;
using ObveVio.CodeModel;
using ObveVio.CodeQuery;
using Xunit;

namespace ObveVio.API.Tests
{
    public class CompareTests
    {
        /// <summary>
        /// The changed build is the newer code base, and the shared fixture analysis is passed as
        /// the older one.
        /// </summary>
        private static readonly Lazy<ICompareContext> s_Context = new Lazy<ICompareContext>(() =>
            new[] { BuildChangedFixture() }.AnalyzeAssemblies().CodeBase.CreateCompareContextWithOlder(Analysed.CodeBase));

        /// <summary>
        /// Builds a second version of the fixture: Circle.Diameter() added, ShapeBase.ToString()
        /// removed, Square.Area() changed, Circle.Radius internal, ShapeBase.Describe obsolete,
        /// Registry.Reset() calling List.Contains instead of List.Clear.
        /// </summary>
        private static string BuildChangedFixture()
        {
            // The directory of the fixture sources is taken from the PDB source declaration of
            // Square.Area.
            string sources = Analysed.Method("Fixture.Shapes.Square.Area()").SourceDecls.Single().SourceFile.DirectoryPath;
            // Each Replace must match the exact text of Shapes.cs, including newlines and
            // indentation. A string that no longer matches leaves the text unchanged, and the test
            // that expects that difference fails.
            string shapes = File.ReadAllText(System.IO.Path.Combine(sources, "Shapes.cs"))
                .Replace("public double Radius;", "internal double Radius;\n\n        public double Diameter()\n        {\n            return 2 * Radius;\n        }")
                .Replace("        public override string ToString()\n        {\n            return Describe(Area());\n        }\n", "")
                .Replace("return m_Side * m_Side;", "return Math.Abs(m_Side * m_Side);")
                .Replace("protected static string Describe", "[Obsolete]\n        protected static string Describe");
            // The edited Shapes.cs path and the emitted Fixture.dll both go under this directory.
            string directory = ProjectTests.NewDirectory().ToString();
            // Services.cs keeps its original path while Shapes.cs gets one in the new directory.
            // These paths are the source locations that the PDB records.
            var trees = new[] { CSharpSyntaxTree.ParseText(shapes, path: System.IO.Path.Combine(directory, "Shapes.cs"), encoding: Encoding.UTF8),
                                CSharpSyntaxTree.ParseText(File.ReadAllText(System.IO.Path.Combine(sources, "Services.cs")).Replace("m_Circles.Clear();", "m_Circles.Contains(null);"), path: System.IO.Path.Combine(sources, "Services.cs"), encoding: Encoding.UTF8) };
            // The references are the runtime's trusted platform assemblies without Fixture.dll,
            // plus the assembly of CodeRuleAttribute that Services.cs needs. Dropping Fixture.dll
            // keeps the compilation from referencing the assembly it rebuilds.
            var references = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(System.IO.Path.PathSeparator).Where(p => System.IO.Path.GetFileName(p) != "Fixture.dll")
                .Append(typeof(ObveVio.Attributes.CodeRuleAttribute).Assembly.Location).Select(p => MetadataReference.CreateFromFile(p));
            CSharpCompilation compilation = CSharpCompilation.Create("Fixture", trees, references, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            string assembly = System.IO.Path.Combine(directory, "Fixture.dll");
            using (FileStream dll = File.Create(assembly))
            using (FileStream pdb = File.Create(System.IO.Path.ChangeExtension(assembly, ".pdb")))
            {
                // A portable PDB is written next to the DLL so that source declarations of the
                // newer build can be read.
                EmitResult emitted = compilation.Emit(dll, pdb, options: new EmitOptions(debugInformationFormat: DebugInformationFormat.PortablePdb));
                // If the compile fails, its diagnostics become the assertion message.
                Assert.True(emitted.Success, string.Join("\n", emitted.Diagnostics));
            }
            return assembly;
        }

        /// <summary>
        /// Finds a method or field of the newer application code by full name. OfType picks the
        /// kind asked for, and Single throws when there is no match or more than one.
        /// </summary>
        private static T Newer<T>(string fullName) where T : IMember => s_Context.Value.NewerCodeBase.Application.Methods.Concat<IMember>(s_Context.Value.NewerCodeBase.Application.Fields).OfType<T>().Single(m => m.FullName == fullName);

        [Fact]
        public void AddedCodeIsOnlyInTheNewerBuild()
        {
            ICompareContext context = s_Context.Value;
            IMethod diameter = Newer<IMethod>("Fixture.Shapes.Circle.Diameter()");
            // Diameter exists only in the newer build, so it has no older version. Circle.Area is
            // in both builds and is not counted as added.
            Assert.True(context.WasAdded(diameter));
            Assert.True(context.IsInNewerBuild(diameter) && !context.IsInOlderBuild(diameter));
            Assert.Null(context.OlderVersion(diameter));
            Assert.False(context.WasAdded(Newer<IMethod>("Fixture.Shapes.Circle.Area()")));
        }

        [Fact]
        public void RemovedCodeIsOnlyInTheOlderBuild()
        {
            ICompareContext context = s_Context.Value;
            // ToString is looked up in the older code base because the newer build no longer
            // declares it.
            IMethod toString = Analysed.Method("Fixture.Shapes.ShapeBase.ToString()");
            Assert.True(context.WasRemoved(toString));
            Assert.Null(context.NewerVersion(toString));
            Assert.False(context.WasRemoved(Analysed.Method("Fixture.Shapes.Square.Area()")));
        }

        [Fact]
        public void ChangedCodeIsFoundByItsIL()
        {
            ICompareContext context = s_Context.Value;
            IMethod area = Newer<IMethod>("Fixture.Shapes.Square.Area()");
            Assert.True(context.CodeWasChanged(area));
            Assert.True(context.WasChanged(area));
            // The older version is the very object from the shared analysis, not a copy.
            Assert.Same(Analysed.Method("Fixture.Shapes.Square.Area()"), context.OlderVersion(area));
            // The source of Register is unchanged, so its code is not reported as changed, even
            // though Square.Area changed.
            Assert.False(context.CodeWasChanged(Newer<IMethod>("Fixture.Services.Registry.Register(Double)")));
            // The newer Square type is also expected to report a code change; only its Area method
            // differs.
            Assert.True(context.CodeWasChanged(context.NewerVersion(Analysed.Type("Fixture.Shapes.Square"))));
            // Math.Abs is first used by the new Square.Area, so it counts as used recently.
            Assert.True(context.IsUsedRecently(context.NewerCodeBase.ThirdParty.Methods.First(m => m.FullName.StartsWith("System.Math.Abs("))));
        }

        [Fact]
        public void ThirdPartyTypeUsedDifferentlyIsNotChanged()
        {
            ICompareContext context = s_Context.Value;
            // List<T> is third-party code. Reset called Clear in the older build and calls
            // Contains in the newer one.
            IType list = context.NewerCodeBase.ThirdParty.Types.Single(t => t.Name == "List<T>");
            Assert.True(context.IsUsedRecently(list.Methods.Single(m => m.Name == "Contains(T)")));
            Assert.True(context.IsNotUsedAnymore(context.OlderVersion(list).Methods.Single(m => m.Name == "Clear()")));
            // Calling different List methods marks neither List nor its assembly as changed, while
            // the calling Reset method is marked as changed.
            Assert.False(context.CodeWasChanged(list));
            Assert.False(context.WasChanged(list.ParentProject));
            Assert.True(context.CodeWasChanged(Newer<IMethod>("Fixture.Services.Registry.Reset()")));
        }

        [Fact]
        public void VisibilityChangeIsFound()
        {
            // Radius went from public to internal in the edited Shapes.cs.
            IField radius = Newer<IField>("Fixture.Shapes.Circle.Radius");
            Assert.True(s_Context.Value.VisibilityWasChanged(radius));
            Assert.True(radius.IsInternal);
            Assert.False(s_Context.Value.VisibilityWasChanged(Newer<IMethod>("Fixture.Shapes.Circle.Area()")));
        }

        [Fact]
        public void ElementObsoleteInTheNewerBuildIsFound()
        {
            // Describe carries [Obsolete] only in the newer build.
            Assert.True(s_Context.Value.BecameObsolete(Newer<IMethod>("Fixture.Shapes.ShapeBase.Describe(Object)")));
            Assert.False(s_Context.Value.BecameObsolete(Newer<IMethod>("Fixture.Shapes.Circle.Area()")));
        }

        [Fact]
        public void CompareQueriesRunAgainstTheContext()
        {
            // The query is compiled against the compare context. A query that calls WasAdded
            // relies on the context; a query with no compare method does not.
            IQueryCompiledSuccess query = "from m in Methods where m.WasAdded() select m".Compile(s_Context.Value).QueryCompiledSuccess;
            Assert.True(query.RelyOnCompareContext);
            Assert.False("from t in Application.Types where t.NbMethods > 2 select t".Compile(s_Context.Value).QueryCompiledSuccess.RelyOnCompareContext);
            Assert.Same(s_Context.Value, query.CompareContextOnWhichToExecute);
            IQueryExecutionSuccessResult added = query.Execute().SuccessResult;
            // Besides Diameter, the expected set holds List<T>.Contains and Math.Abs, the
            // third-party methods that the newer build starts to use.
            Assert.Equal(new[] { "Fixture.Shapes.Circle.Diameter()", "System.Collections.Generic.List<T>.Contains(T)", "System.Math.Abs(Double)" }, added.Records.Select(r => ((IMethod)r[0].m_UntypedValue).FullName).OrderBy(n => n));
            IQueryExecutionSuccessResult changed = "from m in Application.Methods where m.CodeWasChanged() && m.OlderVersion() != null select m".Compile(s_Context.Value).QueryCompiledSuccess.Execute().SuccessResult;
            Assert.Contains(changed.MatchedCodeElements, e => ((IMethod)e).FullName == "Fixture.Shapes.Square.Area()");
            // The same query compiled against a plain code base, with no compare context, is
            // expected to end with the Exception status.
            Assert.Equal(QueryExecutionStatus.Exception, "from m in Methods where m.WasAdded() select m".Compile(Analysed.CodeBase).QueryCompiledSuccess.Execute().Status);
        }
    }
}
