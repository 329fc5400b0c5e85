// Stand-in for the product's engine: compiles code queries with C# scripting and runs them on a
// code base. A CQLinq query is a C# expression over QueryGlobals; a CQL query is translated to
// CQLinq first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Scripting;
using NDepend.Core.CodeModel;
using ObveVio.CodeModel;
using ObveVio.CodeQuery;

namespace NDepend.Core.Query
{
    internal sealed class QueryImpl : ExtensionMethodsQuery.IExtensionMethodsQuery
    {
        private static readonly ScriptOptions s_Options = ScriptOptions.Default
            .WithReferences(typeof(object).Assembly, typeof(Enumerable).Assembly, typeof(List<>).Assembly, typeof(ICodeBase).Assembly, typeof(CQLinq).Assembly,
                            Assembly.Load("netstandard"), Assembly.Load("System.Runtime"), Assembly.Load("System.Collections"))
            .WithImports("System", "System.Linq", "System.Collections.Generic", "ObveVio.CodeModel", "NDepend.Core.Query");

        /// <summary>
        /// The helpers that take a code element's name; a name that no element of the code base
        /// has is a compile error, unless AllowNoMatch follows it.
        /// </summary>
        private static readonly HashSet<string> s_NameTakingHelpers = new HashSet<string>
        {
            "IsUsedBy", "IsUsedByProject", "IsUsedByPackage", "IsUsedByType", "IsUsedByMethod", "DepthOfIsUsedBy", "IsIndirectlyUsedBy",
            "IsUsing", "IsUsingProject", "IsUsingPackage", "IsUsingType", "IsUsingMethod", "IsUsingField", "DepthOfIsUsing", "IsIndirectlyUsing",
            "DepthOfDeriveFrom", "DeriveFrom", "Implement", "ReturnTypeIs", "AssignField", "DepthOfAssignField", "IndirectlyAssignField",
            "CreateA", "DepthOfCreateA", "IndirectlyCreateA", "FieldTypeIs", "HasAnnotation",
        };
        private static readonly HashSet<string> s_MatchHelpers = new HashSet<string> { "MatchAssembly", "MatchPackage", "MatchType", "MatchMethod", "MatchField" };
        private static readonly HashSet<string> s_CompareHelpers = new HashSet<string>
        {
            "NewerVersion", "OlderVersion", "IsInNewerBuild", "IsInOlderBuild", "IsPresentInBothBuilds", "WasChanged", "CodeWasChanged", "CommentsWereChanged",
            "WasAdded", "WasRemoved", "IsUsedRecently", "IsNotUsedAnymore", "VisibilityWasChanged", "BecameObsolete", "IsUsedDifferently",
        };
        private static readonly HashSet<string> s_CoverageMembers = new HashSet<string>
        {
            "PercentageCoverage", "NbLinesOfCodeCovered", "NbLinesOfCodeNotCovered", "PercentageBranchCoverage", "CoverageDataAvailable", "IsExcludedFromCoverage",
        };

        public IController CreateAQueriesControllerFor(IGroupOfGroups groupOfGroups) => new Controller(groupOfGroups);

        public IQueryCompiled Compile(string queryString, ICodeBase codeBase) => Compile(queryString, codeBase, null);

        /// <summary>
        /// The query runs on the newer code base, and the compare helpers work against the context.
        /// </summary>
        public IQueryCompiled Compile(string queryString, ICompareContext compareContext) => Compile(queryString, compareContext.NewerCodeBase, compareContext);

        public ICollection<IQueryCompiled> CompileMany(ICollection<string> queryStrings, ICodeBase codeBase) => queryStrings.Select(q => Compile(q, codeBase)).ToList();

        public ICollection<IQueryCompiled> CompileMany(ICollection<string> queryStrings, ICompareContext compareContext) => queryStrings.Select(q => Compile(q, compareContext)).ToList();

        public KindOfCodeQuerySyntax GetKindOfCodeQuerySyntax(string queryString) => QueryHeader.Parse(queryString).IsCql ? KindOfCodeQuerySyntax.CQL1_0 : KindOfCodeQuerySyntax.CQLinq;

        public string ConvertToCQLinq(IQueryCompiledSuccess queryCompiledSuccess) => ((QueryCompiledSuccess)queryCompiledSuccess).CQLinqQueryString;

        private static IQueryCompiled Compile(string queryString, ICodeBase codeBase, ICompareContext compareContext)
        {
            QueryHeader header = QueryHeader.Parse(queryString);
            if (!header.IsCql)
                return CompileCQLinq(queryString, queryString, header, KindOfCodeQuerySyntax.CQLinq, codeBase, compareContext, 0);
            if (!CqlTranslator.TryTranslate(queryString.Substring(header.BodyStart), out string cqlinq, out string error))
                return new QueryCompiledError(queryString, KindOfCodeQuerySyntax.CQL1_0, header.Kind, new IQueryCompilationError[] { new QueryCompilationError(error, 0, queryString.Length) });
            QueryHeader translatedHeader = QueryHeader.Parse(cqlinq);
            translatedHeader.Description = header.Description;
            return CompileCQLinq(queryString, cqlinq, translatedHeader, KindOfCodeQuerySyntax.CQL1_0, codeBase, compareContext, null);
        }

        /// <summary>
        /// Compiles the CQLinq text; errors are placed in the original query string at
        /// errorOffset plus their place in the text, or over the whole query when errorOffset is null.
        /// </summary>
        private static IQueryCompiled CompileCQLinq(string originalQueryString, string cqlinq, QueryHeader header, KindOfCodeQuerySyntax syntax,
                                                    ICodeBase codeBase, ICompareContext compareContext, int? errorOffset)
        {
            int bodyStart = header.BodyStart;
            Script<object> script = CSharpScript.Create<object>(cqlinq.Substring(bodyStart), s_Options, typeof(QueryGlobals));
            var errors = new List<IQueryCompilationError>();
            void AddError(string description, int start, int length)
            {
                errors.Add(errorOffset == null ? new QueryCompilationError(description, 0, originalQueryString.Length)
                                               : new QueryCompilationError(description, errorOffset.Value + bodyStart + start, length));
            }
            foreach (Diagnostic diagnostic in script.Compile().Where(d => d.Severity == DiagnosticSeverity.Error))
                AddError(diagnostic.GetMessage(), diagnostic.Location.SourceSpan.Start, diagnostic.Location.SourceSpan.Length);

            Compilation compilation = script.GetCompilation();
            SyntaxTree tree = compilation.SyntaxTrees.Single();
            SyntaxNode root = tree.GetRoot();
            if (errors.Count == 0)
                CheckNames(root, (CodeBase)codeBase, AddError);
            var last = root.DescendantNodes().OfType<GlobalStatementSyntax>().LastOrDefault()?.Statement as ExpressionStatementSyntax;
            bool hasValue = last != null && last.SemicolonToken.IsMissing;
            ITypeSymbol resultType = hasValue ? compilation.GetSemanticModel(tree).GetTypeInfo(last.Expression).Type : null;
            ITypeSymbol rowType = resultType == null ? null : RowType(resultType);
            List<ITypeSymbol> columns = rowType == null ? new List<ITypeSymbol>() :
                                        rowType.IsAnonymousType ? rowType.GetMembers().OfType<IPropertySymbol>().Select(p => p.Type).ToList() : new List<ITypeSymbol> { rowType };
            if (errors.Count == 0 && (resultType == null || (rowType == null && !IsNumber(resultType))))
                AddError("A query must end with an expression: a sequence or a number.", 0, cqlinq.Length - bodyStart);
            if (columns.Count > RecordBase.MAX_ARITY)
                AddError("A query row can't have more than " + RecordBase.MAX_ARITY + " columns.", 0, cqlinq.Length - bodyStart);
            if (errors.Count > 0)
                return new QueryCompiledError(originalQueryString, syntax, header.Kind, errors);

            HashSet<string> identifiers = root.DescendantNodes().OfType<IdentifierNameSyntax>().Select(i => i.Identifier.ValueText).ToHashSet();
            RecordCellType kindOfMatch = columns.Count == 0 ? RecordCellType.Unknow : RecordCellTypeHelper.GetEnumValFromType(ToType(columns[0]) ?? typeof(object));
            return new QueryCompiledSuccess(originalQueryString, syntax, header, script, codeBase, compareContext, kindOfMatch,
                                            identifiers.Contains("JustMyCode"), identifiers.Overlaps(s_CoverageMembers),
                                            compareContext != null && identifiers.Overlaps(s_CompareHelpers))
            {
                CQLinqQueryString = cqlinq,
                RowType = rowType == null || rowType.IsAnonymousType ? null : ToType(rowType) ?? typeof(object),
                ColumnsNames = rowType != null && rowType.IsAnonymousType ? rowType.GetMembers().OfType<IPropertySymbol>().Select(p => p.Name).ToList()
                             : new List<string> { kindOfMatch.ToString() },
            };
        }

        private static void CheckNames(SyntaxNode root, CodeBase codeBase, Action<string, int, int> addError)
        {
            foreach (InvocationExpressionSyntax invocation in root.DescendantNodes().OfType<InvocationExpressionSyntax>())
            {
                if (!(invocation.Expression is MemberAccessExpressionSyntax access))
                    continue;
                string helper = access.Name.Identifier.ValueText;
                ExpressionSyntax name = s_NameTakingHelpers.Contains(helper) ? invocation.ArgumentList.Arguments.FirstOrDefault()?.Expression
                                      : s_MatchHelpers.Contains(helper) && !IsFollowedByAllowNoMatch(invocation) ? access.Expression : null;
                if (name is LiteralExpressionSyntax literal && literal.IsKind(SyntaxKind.StringLiteralExpression) && codeBase.Named(literal.Token.ValueText).Count == 0)
                    addError("No code element is named {" + literal.Token.ValueText + "}; add .AllowNoMatch() after the name to allow it.", literal.SpanStart, literal.Span.Length);
            }
        }

        private static bool IsFollowedByAllowNoMatch(InvocationExpressionSyntax invocation)
        {
            return invocation.Parent is MemberAccessExpressionSyntax access && access.Name.Identifier.ValueText == "AllowNoMatch";
        }

        /// <summary>
        /// A number, or a nullable number.
        /// </summary>
        private static bool IsNumber(ITypeSymbol type)
        {
            if (type is INamedTypeSymbol named && named.ConstructedFrom.SpecialType == SpecialType.System_Nullable_T)
                type = named.TypeArguments[0];
            return type.SpecialType >= SpecialType.System_SByte && type.SpecialType <= SpecialType.System_Double;
        }

        /// <summary>
        /// The type of a row: T for a sequence of T, null for a number or a string.
        /// </summary>
        private static ITypeSymbol RowType(ITypeSymbol resultType)
        {
            if (resultType.SpecialType == SpecialType.System_String)
                return null;
            if (resultType is INamedTypeSymbol named && named.ConstructedFrom.SpecialType == SpecialType.System_Collections_Generic_IEnumerable_T)
                return named.TypeArguments[0];
            return resultType.AllInterfaces.FirstOrDefault(i => i.ConstructedFrom.SpecialType == SpecialType.System_Collections_Generic_IEnumerable_T)?.TypeArguments[0];
        }

        /// <summary>
        /// The loaded type of a symbol, or null for a type of the query itself.
        /// </summary>
        private static Type ToType(ITypeSymbol symbol)
        {
            if (symbol.IsAnonymousType || symbol is ITypeParameterSymbol)
                return null;
            if (symbol is IArrayTypeSymbol array)
                return ToType(array.ElementType)?.MakeArrayType();
            if (symbol is INamedTypeSymbol named && named.IsGenericType && !named.IsDefinition)
            {
                Type definition = ToType(named.OriginalDefinition);
                Type[] arguments = named.TypeArguments.Select(ToType).ToArray();
                return definition == null || arguments.Contains(null) ? null : definition.MakeGenericType(arguments);
            }
            string name = symbol.ContainingType != null ? ToType(symbol.ContainingType)?.FullName + "+" + symbol.MetadataName
                        : symbol.ContainingNamespace.IsGlobalNamespace ? symbol.MetadataName : symbol.ContainingNamespace.ToDisplayString() + "." + symbol.MetadataName;
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
        }

        public IQueryExecutionResult Execute(IQueryCompiledSuccess queryCompiledSuccess) => Execute(queryCompiledSuccess, null, Timeout.InfiniteTimeSpan);
        public IQueryExecutionResult Execute(IQueryCompiledSuccess queryCompiledSuccess, ICodeBaseView justMyCode) => Execute(queryCompiledSuccess, justMyCode, Timeout.InfiniteTimeSpan);
        public IQueryExecutionResult Execute(IQueryCompiledSuccess queryCompiledSuccess, TimeSpan cqlinqQueryExecTimeOut) => Execute(queryCompiledSuccess, null, cqlinqQueryExecTimeOut);

        /// <summary>
        /// Runs the query, its sequence enumerated, within the time-out.
        /// </summary>
        public IQueryExecutionResult Execute(IQueryCompiledSuccess queryCompiledSuccess, ICodeBaseView justMyCode, TimeSpan cqlinqQueryExecTimeOut)
        {
            var query = (QueryCompiledSuccess)queryCompiledSuccess;
            ICodeBase codeBase = query.CodeBaseOnWhichToExecute;
            var globals = new QueryGlobals(codeBase, justMyCode ?? codeBase.Application);
            Stopwatch stopwatch = Stopwatch.StartNew();
            Task<QueryExecutionSuccessResult> run = Task.Run(() =>
            {
                CQLinq.CodeBase = (CodeBase)codeBase;
                CQLinq.CompareContext = (CompareContext)query.CompareContextOnWhichToExecute;
                object value = query.Script.RunAsync(globals).GetAwaiter().GetResult().ReturnValue;
                return ToResult(query, value is IEnumerable sequence && !(value is string) ? sequence.Cast<object>().ToList() : value);
            });
            try
            {
                if (!run.Wait(cqlinqQueryExecTimeOut))
                    return new QueryExecutionResult(QueryExecutionStatus.TimeOut, null, null, stopwatch.Elapsed);
            }
            catch (AggregateException ex)
            {
                return new QueryExecutionResult(QueryExecutionStatus.Exception, null, ex.InnerException, stopwatch.Elapsed);
            }
            return new QueryExecutionResult(QueryExecutionStatus.Success, run.Result, null, stopwatch.Elapsed);
        }

        /// <summary>
        /// Builds the rows while the query executes: a cell holding a sequence keeps it read into a
        /// list.
        /// </summary>
        private static QueryExecutionSuccessResult ToResult(QueryCompiledSuccess query, object value)
        {
            var result = new QueryExecutionSuccessResult
            {
                CodeBaseOnWhichQueryHasBeenExecuted = query.CodeBaseOnWhichToExecute,
                OriginalQueryString = query.OriginalQueryString,
                Description = query.Header.Description,
                Records = new List<RecordBase>(),
                ColumnsNames = new List<string>(),
                TargetCodeElements = new List<ICodeElement>(),
                MatchedCodeElements = new List<ICodeElement>(),
            };
            double count;
            if (value is List<object> rows)
            {
                Type rowType = query.RowType ?? rows.FirstOrDefault()?.GetType() ?? typeof(object);
                bool anonymous = query.RowType == null;
                PropertyInfo[] properties = anonymous ? rowType.GetProperties() : new PropertyInfo[0];
                Type[] columnTypes = anonymous ? properties.Select(p => p.PropertyType).ToArray() : new[] { rowType };
                Type[] elementTypes = columnTypes.Select(SequenceElementType).ToArray();
                columnTypes = columnTypes.Select((t, i) => elementTypes[i] == null ? t : typeof(IEnumerable<>).MakeGenericType(elementTypes[i])).ToArray();
                object Cell(object cell, int i) => cell == null || elementTypes[i] == null ? cell : Activator.CreateInstance(typeof(List<>).MakeGenericType(elementTypes[i]), cell);
                if (rows.Count > 0)
                {
                    var prototype = (RecordBase)Activator.CreateInstance(RecordBase.RecordTypes[columnTypes.Length - 1].MakeGenericType(columnTypes));
                    foreach (object row in rows)
                        result.Records.Add(prototype.CreateBrotherInstance((anonymous ? properties.Select(p => p.GetValue(row)).ToArray() : new[] { row }).Select(Cell).ToArray()));
                }
                result.ColumnsNames = query.ColumnsNames;
                result.MatchedCodeElements = result.Records.Select(r => r[0].m_UntypedValue).OfType<ICodeElement>().Distinct().ToList();
                result.TargetCodeElements = result.MatchedCodeElements;
                count = rows.Count;
            }
            else
            {
                result.IsSingleScalarResult = value != null && (value.GetType().IsPrimitive || value is decimal) && !(value is bool) && !(value is char);
                result.SingleScalarValue = result.IsSingleScalarResult ? Convert.ToDouble(value) : (double?)null;
                count = result.SingleScalarValue ?? 0;
            }
            result.IsARuleViolated = query.KindOfCodeQueryExpression == KindOfCodeQueryExpression.Rule && query.Header.IsViolated(count);
            return result;
        }

        /// <summary>
        /// T for a sequence interface such as IEnumerable&lt;T&gt; or IOrderedEnumerable&lt;T&gt;, whose
        /// value may still be unread; null for any other type.
        /// </summary>
        private static Type SequenceElementType(Type type)
        {
            if (!type.IsInterface)
                return null;
            Type sequence = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? type : type.GetInterface("IEnumerable`1");
            return sequence?.GetGenericArguments()[0];
        }

        /// <summary>
        /// The application code less the elements that the active notmycode queries of the set
        /// match.
        /// </summary>
        public ICodeBaseView ComputeJustMyCode(IGroupOfGroups groupOfGroups, ICodeBase codeBase)
        {
            var excluded = new HashSet<ICodeElement>();
            foreach (IQuery query in groupOfGroups.AllQueriesRecursive.Where(q => q.IsActive))
            {
                if (Compile(query.QueryString, codeBase) is IQueryCompiledSuccess compiled && compiled.KindOfCodeQueryExpression == KindOfCodeQueryExpression.JustMyCodeDefinition)
                {
                    IQueryExecutionResult result = Execute(compiled);
                    if (result.Status == QueryExecutionStatus.Success)
                        excluded.UnionWith(result.SuccessResult.MatchedCodeElements);
                }
            }
            return codeBase.Application.CreateSubView(e => !excluded.Contains(e));
        }
    }
}
