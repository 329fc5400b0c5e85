// Stand-in for the product's engine: the analysis report, plain HTML: the project, the date, the
// code base's counts and the result of each active query of the project (rules violated first),
// the last two as the project's report sections say.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using ObveVio.Analysis;
using ObveVio.CodeModel;
using ObveVio.CodeQuery;
using IProject = ObveVio.Project.IProject;
using ObveVio.Project;

namespace ObveVio.AnalysisImpl
{
    internal static class Report
    {
        internal static string Build(IProject project, IAnalysisResult result)
        {
            ICodeBaseView application = result.CodeBase.Application;
            ReportSections sections = project.Report.ReportSectionsEnabled;
            var html = new StringBuilder();
            html.Append("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>").Append(Encode(project.Properties.Name)).Append("</title></head><body>\n");
            html.Append("<h1>").Append(Encode(project.Properties.Name)).Append("</h1>\n<p>Analysed on ").Append(result.AnalysisResultRef.Date.ToUniversalTime().ToString("u")).Append("</p>\n");
            if (sections.HasFlag(ReportSections.Metrics))
            {
                html.Append("<h2>Code base</h2>\n<table>\n");
                Row(html, "Assemblies", application.Projects.Count());
                Row(html, "Namespaces", application.Packages.Count());
                Row(html, "Types", application.Types.Count());
                Row(html, "Methods", application.Methods.Count());
                Row(html, "Fields", application.Fields.Count());
                Row(html, "Lines of code", result.CodeBase.NbLinesOfCode ?? 0);
                Row(html, "IL instructions", result.CodeBase.NbBCInstructions ?? 0);
                html.Append("</table>\n");
            }
            if (sections.HasFlag(ReportSections.CodeQueries))
            {
                html.Append("<h2>Code queries</h2>\n<table>\n");
                foreach ((string state, string title, string value) in QueryResults(project, result.CodeBase).OrderBy(r => r.State == "Rule violated" ? 0 : 1))
                    html.Append("<tr><td>").Append(state).Append("</td><td>").Append(Encode(title)).Append("</td><td>").Append(Encode(value)).Append("</td></tr>\n");
                html.Append("</table>\n");
            }
            return html.Append("</body></html>\n").ToString();
        }

        private static void Row(StringBuilder html, string name, object value)
        {
            html.Append("<tr><td>").Append(name).Append("</td><td>").Append(value).Append("</td></tr>\n");
        }

        private static string Encode(string text) => WebUtility.HtmlEncode(text);

        private static IEnumerable<(string State, string Title, string Value)> QueryResults(IProject project, ICodeBase codeBase)
        {
            foreach (IQuery query in project.CodeQueries.CodeQueriesSet.AllQueriesRecursive.Where(IsActive))
            {
                string title = query.QueryString.Split('\n')[0].TrimStart('/', ' ').Trim();
                IQueryCompiled compiled = query.QueryString.Compile(codeBase);
                if (compiled.HasErrors)
                {
                    yield return ("Error", title, compiled.QueryCompiledError.Errors.First().Description);
                    continue;
                }
                IQueryExecutionResult execution = compiled.QueryCompiledSuccess.Execute();
                if (execution.Status != QueryExecutionStatus.Success)
                {
                    yield return (execution.Status.ToString(), title, execution.Exception?.Message ?? "");
                    continue;
                }
                IQueryExecutionSuccessResult success = execution.SuccessResult;
                string state = compiled.KindOfCodeQueryExpression != KindOfCodeQueryExpression.Rule ? "Query" : success.IsARuleViolated ? "Rule violated" : "Rule";
                yield return (state, title, success.IsSingleScalarResult ? success.SingleScalarValue.ToString() : success.Records.Count + " matches");
            }
        }

        /// <summary>
        /// A query runs when it and every group above it are active, and those groups are shown in
        /// the report.
        /// </summary>
        private static bool IsActive(IQuery query)
        {
            for (IGroupOfGroups parent = query.Parent; parent is IGroup group; parent = group.Parent)
                if (!group.IsActive || !group.ShownInReport)
                    return false;
            return query.IsActive;
        }
    }
}
