// Stand-in for the product's engine: analysis results, their references and the logs of a run.
using System;
using System.Collections.Generic;
using System.Linq;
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
        private readonly AnalysisInputs m_Inputs;

        internal AnalysisResultRef(IProject project, DateTime date, IAbsoluteFilePath analysisResultFilePath, IAbsoluteFilePath reportFilePath, AnalysisInputs inputs)
        {
            Project = project;
            Date = date;
            AnalysisResultFilePath = analysisResultFilePath;
            ReportFilePath = reportFilePath;
            m_Inputs = inputs;
        }

        public IProject Project { get; }
        public DateTime Date { get; }
        public IAbsoluteFilePath AnalysisResultFilePath { get; }
        public IAbsoluteFilePath ReportFilePath { get; }
        /// <summary>
        /// True unless it is the most recent result kept beside it, in its project's output
        /// directory.
        /// </summary>
        public bool IsHistoric => !AnalysisResultFilePath.Equals(AnalysisStore.Refs(Project, AnalysisResultFilePath.ParentDirectoryPath.ParentDirectoryPath.ToString()).FirstOrDefault()?.AnalysisResultFilePath);

        public IAnalysisResult Load() => Load(null);

        /// <summary>
        /// Builds the code base again from the copies kept with the result; a copy that can't be
        /// read fails the load.
        /// </summary>
        public IAnalysisResult Load(Action<IProgressLog> progressLogHandler)
        {
            progressLogHandler?.Invoke(new ProgressLog(0, "Loading the analysis result {" + AnalysisResultFilePath + "}"));
            CodeModel.CodeBase codeBase = m_Inputs.Build(warning => throw new AnalysisException(warning));
            progressLogHandler?.Invoke(new ProgressLog(100, "Analysis result loaded"));
            return new AnalysisResult(this, codeBase, Query.QuerySetXml.ExtractedFromCode(codeBase));
        }
    }

    internal sealed class AnalysisResultsRefsForAMonth : IAnalysisResultsRefsForAMonth
    {
        internal AnalysisResultsRefsForAMonth(DateTime monthDate, ICollection<IAnalysisResultRef> analysisResultRefs)
        {
            MonthDate = monthDate;
            AnalysisResultRefs = analysisResultRefs;
        }

        public DateTime MonthDate { get; }
        public ICollection<IAnalysisResultRef> AnalysisResultRefs { get; }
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
