/*
 * Compiles query strings against the analysed fixture code base and checks their results: record
 * cells and their types, column names, scalar results, rule violation, time-outs and exceptions,
 * and error positions inside the query text. The two helpers fail the test at once when compiling
 * or running does not succeed, so the other tests read success results directly. The older CQL
 * syntax is detected, translated and run through the same compiler.
 */
using System;
using System.Linq;
using ObveVio.CodeModel;
using ObveVio.CodeQuery;
using Xunit;

namespace ObveVio.API.Tests
{
    public class QueryTests
    {
        private static IQueryCompiledSuccess Compile(string query)
        {
            IQueryCompiled compiled = query.Compile(Analysed.CodeBase);
            // The message is built before the assertion runs, and the null-conditional keeps it
            // from failing when a successful compile has no error object.
            Assert.False(compiled.HasErrors, compiled.QueryCompiledError?.Errors.First().Description);
            return compiled.QueryCompiledSuccess;
        }

        private static IQueryExecutionSuccessResult Run(string query)
        {
            IQueryExecutionResult result = Compile(query).Execute();
            Assert.Equal(QueryExecutionStatus.Success, result.Status);
            return result.SuccessResult;
        }

        [Fact]
        public void QueryGivesRecordsOfItsCellType()
        {
            // A leading comment line in the query becomes the result's description, checked below
            // as "Squares".
            IQueryCompiledSuccess compiled = Compile("// Squares\nfrom t in Application.Types where t.Name == \"Square\" select t");
            Assert.Equal(RecordCellType.Type, compiled.KindOfMatch);
            Assert.Same(Analysed.CodeBase, compiled.CodeBaseOnWhichToExecute);
            IQueryExecutionSuccessResult result = compiled.Execute().SuccessResult;
            RecordBase record = Assert.Single(result.Records);
            // Each record cell carries both the matched value and its cell type.
            Assert.Same(Analysed.Type("Fixture.Shapes.Square"), record[0].m_UntypedValue);
            Assert.Equal(RecordCellType.Type, record[0].m_RecordCellType);
            Assert.Equal(new ICodeElement[] { Analysed.Type("Fixture.Shapes.Square") }, result.MatchedCodeElements);
            Assert.Equal("Squares", result.Description);
            Assert.False(result.IsSingleScalarResult);
        }

        [Fact]
        public void AnonymousTypeRowsGiveOneColumnPerProperty()
        {
            IQueryExecutionSuccessResult result = Run("from m in Application.Methods where m.Name == \"Build(Double)\" select new { m, m.NbParameters, m.FullName }");
            // Columns of an anonymous-type select are named after its properties, in declaration
            // order.
            Assert.Equal(new[] { "m", "NbParameters", "FullName" }, result.ColumnsNames);
            RecordBase record = Assert.Single(result.Records);
            Assert.Equal(3, record.RecordArity);
            // NbParameters comes back as an unsigned short and FullName as a string.
            Assert.Equal(new[] { RecordCellType.Method, RecordCellType.UShort, RecordCellType.String }, Enumerable.Range(0, 3).Select(i => record[i].m_RecordCellType));
            Assert.Equal("Fixture.Shapes.Square+Builder.Build(Double)", record[2].m_UntypedValue);

            RecordBase withUsers = Assert.Single(Run("from t in Application.Types where t.Name == \"Square\" select new { t, Users = Application.Methods.Where(m => m.IsUsing(\"Fixture.Shapes.Square\")) }").Records);
            // A property holding a sequence of methods becomes a single Methods cell that
            // enumerates them.
            Assert.Equal(RecordCellType.Methods, withUsers[1].m_RecordCellType);
            Assert.Equal(new[] { Analysed.Method("Fixture.Services.Registry.Register(Double)") }, (System.Collections.Generic.IEnumerable<IMethod>)withUsers[1].m_UntypedValue);
        }

        [Fact]
        public void CompileErrorsArePlacedInTheQueryString()
        {
            // NbMethod is not a member, so compiling fails.
            const string query = "// bad\nwarnif count > 0 from t in Types where t.NbMethod > 3 select t";
            IQueryCompiled compiled = query.Compile(Analysed.CodeBase);
            Assert.True(compiled.HasErrors);
            Assert.Null(compiled.QueryCompiledSuccess);
            IQueryCompilationError error = Assert.Single(compiled.QueryCompiledError.Errors);
            // The error's start and length locate the unknown member inside the original query
            // string, including the leading comment line.
            Assert.Equal("NbMethod", query.Substring(error.SubStringStartPos, error.SubStringLength));
            // The warnif prefix still marks the expression as a rule even though the compile
            // failed.
            Assert.Equal(KindOfCodeQueryExpression.Rule, compiled.KindOfCodeQueryExpression);
            // A single element and a plain string are both refused because a query must end with a
            // sequence or a number.
            foreach (string wrongKind in new[] { "Types.First()", "\"text\"" })
                Assert.Equal("A query must end with an expression: a sequence or a number.", Assert.Single(wrongKind.Compile(Analysed.CodeBase).QueryCompiledError.Errors).Description);
        }

        [Fact]
        public void NumberQueryGivesASingleScalar()
        {
            IQueryExecutionSuccessResult result = Run("Application.Types.Count()");
            Assert.True(result.IsSingleScalarResult);
            Assert.Equal(Analysed.CodeBase.Application.Types.Count(), result.SingleScalarValue);
            // A count query returns its value as a scalar and no records.
            Assert.Empty(result.Records);
        }

        [Fact]
        public void RuleIsViolatedWhenItsCountConditionHolds()
        {
            // With count > 0 the rule is violated, so at least one interface exists among the
            // application types.
            Assert.True(Run("warnif count > 0 from t in Application.Types where t.IsInterface select t").IsARuleViolated);
            // With count >= 2 it is not violated, so there is exactly one interface.
            Assert.False(Run("warnif count >= 2 from t in Application.Types where t.IsInterface select t").IsARuleViolated);
            // Without warnif a query is never a violated rule, however many results it has.
            Assert.False(Run("from t in Application.Types where t.IsInterface select t").IsARuleViolated);
        }

        [Fact]
        public void TimeOutAndExceptionHaveTheirStatus()
        {
            // Three types at one second each far exceed the 50 ms limit, so the status is TimeOut
            // and there is no success result.
            IQueryExecutionResult slow = Compile("Application.Types.Take(3).Select(t => { System.Threading.Thread.Sleep(1000); return t; })").Execute(TimeSpan.FromMilliseconds(50));
            Assert.Equal(QueryExecutionStatus.TimeOut, slow.Status);
            Assert.Null(slow.SuccessResult);
            // Subtracting a count from itself always gives zero, so the first record divides by
            // zero.
            IQueryExecutionResult failing = Compile("Application.Types.Select(t => 1 / (t.NbMethods.Value - t.NbMethods.Value))").Execute();
            Assert.Equal(QueryExecutionStatus.Exception, failing.Status);
            // The exception thrown inside the query is kept on the result instead of propagating.
            Assert.IsType<DivideByZeroException>(failing.Exception);
            Assert.True(failing.ExecutionDuration > TimeSpan.Zero);
        }

        [Fact]
        public void HelpersWorkInsideQueryStrings()
        {
            // NameLike treats its argument as a case-insensitive regular expression, so "^REGIS"
            // matches Register.
            IQueryExecutionSuccessResult result = Run("from m in Application.Methods where m.NameLike(\"^REGIS\") && m.IsUsing(\"Fixture.Shapes.IShape\") select m");
            Assert.Equal(new ICodeElement[] { Analysed.Method("Fixture.Services.Registry.Register(Double)") }, result.MatchedCodeElements);
            Assert.Equal(2, Run("from t in Application.Types where t.DeriveFrom(\"Fixture.Shapes.ShapeBase\") select t").Records.Count);

            // A name string that matches nothing in the code base is a compile error.
            const string unknown = "from m in Application.Methods where m.IsUsing(\"No.Such\") select m";
            IQueryCompilationError error = Assert.Single(unknown.Compile(Analysed.CodeBase).QueryCompiledError.Errors);
            // The error span covers the string literal, quotes included.
            Assert.Equal("\"No.Such\"", unknown.Substring(error.SubStringStartPos, error.SubStringLength));
            // AllowNoMatch turns the same unknown name into a query that compiles and returns no
            // records.
            Assert.Empty(Run("from m in Application.Methods where m.IsUsing(\"No.Such\".AllowNoMatch()) select m").Records);
        }

        [Fact]
        public void CqlIsTranslatedToCQLinq()
        {
            const string cql = "WARN IF Count > 1 IN SELECT TYPES FROM NAMESPACES \"Fixture.Shapes\" WHERE NbMethods > 1 AND NOT IsInterface ORDER BY Name";
            // Capital CQL keywords are recognised as the older syntax and a from clause as CQLinq.
            Assert.Equal(KindOfCodeQuerySyntax.CQL1_0, cql.GetKindOfCodeQuerySyntax());
            Assert.Equal(KindOfCodeQuerySyntax.CQLinq, "from t in Types select t".GetKindOfCodeQuerySyntax());
            IQueryCompiledSuccess compiled = Compile(cql);
            Assert.Equal(KindOfCodeQuerySyntax.CQL1_0, compiled.KindOfCodeQuerySyntax);
            // The CQL rule is translated into a CQLinq rule keeping its count condition.
            Assert.StartsWith("warnif count > 1 from e in Types", compiled.ConvertToCQLinq());
            IQueryExecutionSuccessResult result = compiled.Execute().SuccessResult;
            // ORDER BY Name gives alphabetical order; five types is more than one, so the rule is
            // violated.
            Assert.Equal(new[] { "Circle", "Circle+Style", "ShapeBase", "Square", "Square+Builder" }, result.Records.Select(r => ((IType)r[0].m_UntypedValue).Name));
            Assert.True(result.IsARuleViolated);
            // A CQL query cut off mid-condition fails to compile.
            Assert.True("SELECT METHODS WHERE NbParameters >".Compile(Analysed.CodeBase).HasErrors);
        }

        [Fact]
        public void CqlKeepsRegexesAsWrittenAndReadsUsageConditions()
        {
            // The regex is kept as written, escapes included, and matches the four Area() methods
            // in that namespace.
            Assert.Equal(4, Run("SELECT METHODS FROM NAMESPACES \"Fixture.Shapes\" WHERE NameLike \"^Area\\(\\)$\"").Records.Count);
            Assert.Equal(new[] { "Registry" }, Run("SELECT TYPES WHERE IsUsing \"Fixture.Shapes.Circle\"").Records.Select(r => ((IType)r[0].m_UntypedValue).Name));
            // A rule string taken from a CodeRuleAttribute compiles and runs like any other query.
            string calledByRegister = new ObveVio.Attributes.CodeRuleAttribute("SELECT METHODS WHERE IsCalledBy \"Fixture.Services.Registry.Register(Double)\"").CodeRuleString;
            Assert.Contains(Analysed.Method("Fixture.Shapes.Square+Builder.Build(Double)"), Run(calledByRegister).MatchedCodeElements);
        }
    }
}
