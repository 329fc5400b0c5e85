// Stand-in for the product's engine: compiled queries, their errors and their execution results.
using System;
using System.Collections.Generic;
using Microsoft.CodeAnalysis.Scripting;
using ObveVio.CodeModel;
using ObveVio.CodeQuery;

namespace NDepend.Core.Query
{
    internal abstract class QueryCompiled : IQueryCompiled
    {
        protected QueryCompiled(string originalQueryString, KindOfCodeQuerySyntax syntax, KindOfCodeQueryExpression expression)
        {
            OriginalQueryString = originalQueryString;
            KindOfCodeQuerySyntax = syntax;
            KindOfCodeQueryExpression = expression;
        }

        public string OriginalQueryString { get; }
        public KindOfCodeQuerySyntax KindOfCodeQuerySyntax { get; }
        public KindOfCodeQueryExpression KindOfCodeQueryExpression { get; }
        public bool HasErrors => this is IQueryCompiledError;
        public IQueryCompiledSuccess QueryCompiledSuccess => this as IQueryCompiledSuccess;
        public IQueryCompiledError QueryCompiledError => this as IQueryCompiledError;
    }

    internal sealed class QueryCompiledError : QueryCompiled, IQueryCompiledError
    {
        internal QueryCompiledError(string originalQueryString, KindOfCodeQuerySyntax syntax, KindOfCodeQueryExpression expression, ICollection<IQueryCompilationError> errors)
            : base(originalQueryString, syntax, expression)
        {
            Errors = errors;
        }

        public ICollection<IQueryCompilationError> Errors { get; }
    }

    internal sealed class QueryCompilationError : IQueryCompilationError
    {
        internal QueryCompilationError(string description, int subStringStartPos, int subStringLength)
        {
            Description = description;
            SubStringStartPos = subStringStartPos;
            SubStringLength = subStringLength;
        }

        public string Description { get; }
        public int SubStringStartPos { get; }
        public int SubStringLength { get; }
    }

    internal sealed class QueryCompiledSuccess : QueryCompiled, IQueryCompiledSuccess
    {
        internal QueryCompiledSuccess(string originalQueryString, KindOfCodeQuerySyntax syntax, QueryHeader header, Script<object> script,
                                      ICodeBase codeBase, ICompareContext compareContext, RecordCellType kindOfMatch, bool relyOnJustMyCode, bool relyOnCodeCoverageData,
                                      bool relyOnCompareContext)
            : base(originalQueryString, syntax, header.Kind)
        {
            Header = header;
            Script = script;
            CodeBaseOnWhichToExecute = codeBase;
            CompareContextOnWhichToExecute = compareContext;
            KindOfMatch = kindOfMatch;
            RelyOnJustMyCode = relyOnJustMyCode;
            RelyOnCodeCoverageData = relyOnCodeCoverageData;
            RelyOnCompareContext = relyOnCompareContext;
        }

        internal QueryHeader Header { get; }
        internal Script<object> Script { get; }
        internal string CQLinqQueryString { get; set; }
        internal Type RowType { get; set; }
        internal List<string> ColumnsNames { get; set; }
        public ICodeBase CodeBaseOnWhichToExecute { get; }
        public ICompareContext CompareContextOnWhichToExecute { get; }
        public bool RelyOnCompareContext { get; }
        public bool RelyOnJustMyCode { get; }
        public bool RelyOnCodeCoverageData { get; }
        public RecordCellType KindOfMatch { get; }
    }

    internal sealed class QueryExecutionResult : IQueryExecutionResult
    {
        internal QueryExecutionResult(QueryExecutionStatus status, IQueryExecutionSuccessResult successResult, Exception exception, TimeSpan executionDuration)
        {
            Status = status;
            SuccessResult = successResult;
            Exception = exception;
            ExecutionDuration = executionDuration;
        }

        public QueryExecutionStatus Status { get; }
        public IQueryExecutionSuccessResult SuccessResult { get; }
        public Exception Exception { get; }
        public TimeSpan ExecutionDuration { get; }
    }

    internal sealed class QueryExecutionSuccessResult : IQueryExecutionSuccessResult
    {
        public ICodeBase CodeBaseOnWhichQueryHasBeenExecuted { get; set; }
        public string OriginalQueryString { get; set; }
        public bool IsARuleViolated { get; set; }
        public ICollection<RecordBase> Records { get; set; }
        public bool IsSingleScalarResult { get; set; }
        public double? SingleScalarValue { get; set; }
        public ICollection<ICodeElement> TargetCodeElements { get; set; }
        public ICollection<ICodeElement> MatchedCodeElements { get; set; }
        public ICollection<string> ColumnsNames { get; set; }
        public string Description { get; set; }
    }
}
