// Stand-in for the product's engine: analysis results, their references and the logs of a run.
using System;
using ObveVio.Analysis;

using ObveVio.CodeQuery;
using ObveVio.Path;
using ObveVio.Project;

namespace NDepend.Core.Analysis
{
    internal sealed class AnalysisResult : IAnalysisResult
    {
        internal AnalysisResult(IAnalysisResultRef analysisResultRef, ObveVio.CodeModel.ICodeBase codeBase, IGroupOfGroups queriesExtractedFromCode)
        {
            AnalysisResultRef = analysisResultRef;
            CodeBase = codeBase;
            QueriesExtractedFromCode = queriesExtractedFromCode;
        }

        public IAnalysisResultRef AnalysisResultRef { get; }
        public ObveVio.CodeModel.ICodeBase CodeBase { get; }
        public IGroupOfGroups QueriesExtractedFromCode { get; }
    }

    internal sealed class AnalysisResultRef : IAnalysisResultRef
    {
        internal AnalysisResultRef(IProject project, DateTime date)
        {
            Project = project;
            Date = date;
        }

        public IProject Project { get; }
        public DateTime Date { get; }
        public IAbsoluteFilePath AnalysisResultFilePath => throw new NotImplementedException();
        public IAbsoluteFilePath ReportFilePath => throw new NotImplementedException();
        public bool IsHistoric => throw new NotImplementedException();
        public IAnalysisResult Load() => throw new NotImplementedException();
        public IAnalysisResult Load(Action<IProgressLog> progressLogHandler) => throw new NotImplementedException();
    }

    internal sealed class AnalysisLog : IAnalysisLog
    {
        internal AnalysisLog(AnalysisLogCategory category, string description)
        {
            Category = category;
            Description = description;
        }

        public AnalysisLogCategory Category { get; }
        public string Description { get; }
    }

    internal sealed class ProgressLog : IProgressLog
    {
        internal ProgressLog(byte estimatedPercentageDone, string description)
        {
            EstimatedPercentageDone = estimatedPercentageDone;
            Description = description;
        }

        public byte EstimatedPercentageDone { get; }
        public string Description { get; }
    }
}
