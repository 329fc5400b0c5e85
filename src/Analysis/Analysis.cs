/*
 * Declares the contracts for analysis results. An IAnalysisResultRef points at a stored result by
 * its project, date, result file and report file, and its Load overloads produce an
 * IAnalysisResult that holds the code base and the queries. One Load overload also takes a handler
 * that receives IProgressLog values. IAnalysisManager hands back two project/result pairs through
 * out parameters for a build comparison.
 */
using System;
using System.Collections.Generic;

namespace ObveVio.Analysis
{
   public enum AnalysisLogCategory : int
   {
      Info = 0,
      Warning = 1,
      Error = 2,
   }

   public interface IAnalysisLog
   {
      AnalysisLogCategory Category { get; }
      string Description { get; }
   }

   public interface IAnalysisManager
   {
      /// <summary>
      /// The bool result comes with four out parameters, and C# requires an implementation to
      /// assign all four before it returns normally, whatever the bool is.
      /// </summary>
      bool ShowDialogBuildComparison( out ObveVio.Project.IProject projectOlder,
                                      out IAnalysisResultRef analysisResultRefOlder,
                                      out ObveVio.Project.IProject projectNewer,
                                      out IAnalysisResultRef analysisResultRefNewer );
   }

   public interface IAnalysisResult
   {
      IAnalysisResultRef AnalysisResultRef { get; }
      ObveVio.CodeModel.ICodeBase CodeBase { get; }
      ObveVio.CodeQuery.IGroupOfGroups QueriesExtractedFromCode { get; }
   }

   public interface IAnalysisResultRef
   {
      IAnalysisResult Load();
      IAnalysisResult Load( Action<IProgressLog> progressLogHandler );

      ObveVio.Project.IProject Project { get; }
      DateTime Date { get; }
      ObveVio.Path.IAbsoluteFilePath AnalysisResultFilePath { get; }
      ObveVio.Path.IAbsoluteFilePath ReportFilePath { get; }
      bool IsHistoric { get; }
   }

   public interface IAnalysisResultsRefsForAMonth
   {
      DateTime MonthDate { get; }
      ICollection<IAnalysisResultRef> AnalysisResultRefs { get; }
   }

   public interface IProgressLog
   {
      byte EstimatedPercentageDone { get; }
      string Description { get; }
   }
}
