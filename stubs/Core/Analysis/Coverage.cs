// Stand-in for the product's engine: coverage data read from Cobertura XML files (as coverlet
// writes them) into the code model, line by line through the methods' sequence points.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using NDepend.Core.CodeModel;
using ObveVio.Project;

namespace NDepend.Core.Analysis
{
    internal static class Coverage
    {
        private static readonly Regex s_Condition = new Regex(@"\((?<covered>\d+)/(?<total>\d+)\)");

        /// <summary>
        /// A line of a coverage file: covered or not, and its branches covered out of all.
        /// </summary>
        private sealed class LineCoverage
        {
            internal bool Covered;
            internal int BranchesCovered;
            internal int Branches;
        }

        /// <summary>
        /// Merges the files in order, each with the lines before it as its merge mode says (Or: a
        /// line is covered when a file covers it; And: when every file does), then gives each
        /// method its covered and not covered lines; code tagged with the uncoverable attribute is
        /// excluded from coverage.
        /// </summary>
        internal static void Apply(CodeBase codeBase, IList<(string File, CoverageFileMergeMode Mode)> files, string uncoverableAttribute)
        {
            if (files.Count == 0)
                return;
            var lines = new Dictionary<(string, uint), LineCoverage>();
            foreach ((string file, CoverageFileMergeMode mode) in files)
                foreach (KeyValuePair<(string, uint), LineCoverage> line in Read(file))
                {
                    if (!lines.TryGetValue(line.Key, out LineCoverage merged))
                        lines[line.Key] = line.Value;
                    else
                    {
                        merged.Covered = mode == CoverageFileMergeMode.And ? merged.Covered && line.Value.Covered : merged.Covered || line.Value.Covered;
                        merged.BranchesCovered = mode == CoverageFileMergeMode.And ? Math.Min(merged.BranchesCovered, line.Value.BranchesCovered)
                                                                                   : Math.Max(merged.BranchesCovered, line.Value.BranchesCovered);
                    }
                }
            codeBase.CoverageDataAvailable = true;
            foreach (TypeElement type in codeBase.AllTypes.Where(t => !t.IsThirdParty))
            {
                type.IsExcludedFromCoverage = IsUncoverable(type, uncoverableAttribute) || (type.ParentType?.IsExcludedFromCoverage ?? false);
                foreach (MethodElement method in type.MethodElements)
                {
                    method.IsExcludedFromCoverage = type.IsExcludedFromCoverage || IsUncoverable(method, uncoverableAttribute);
                    List<LineCoverage> methodLines = method.IsExcludedFromCoverage ? new List<LineCoverage>() :
                        method.Lines.Select(l => (((SourceFile)l.SourceFile).BuildPath, l.Line)).Distinct().Where(lines.ContainsKey).Select(k => lines[k]).ToList();
                    if (methodLines.Count == 0)
                        continue;
                    method.CoveredLines = (uint)methodLines.Count(l => l.Covered);
                    method.NotCoveredLines = (uint)methodLines.Count(l => !l.Covered);
                    int branches = methodLines.Sum(l => l.Branches);
                    method.BranchCoverage = branches == 0 ? (byte?)null : (byte)(100 * methodLines.Sum(l => l.BranchesCovered) / branches);
                }
            }
        }

        private static bool IsUncoverable(CodeElement element, string uncoverableAttribute)
        {
            return !string.IsNullOrEmpty(uncoverableAttribute) && element.Annotations.Any(a => a.FullName == uncoverableAttribute || a.Name == uncoverableAttribute);
        }

        private static Dictionary<(string, uint), LineCoverage> Read(string file)
        {
            XDocument document = XDocument.Load(file);
            List<string> sources = document.Descendants("source").Select(s => s.Value.Trim()).ToList();
            var lines = new Dictionary<(string, uint), LineCoverage>();
            foreach (XElement @class in document.Descendants("class"))
            {
                string fileName = (string)@class.Attribute("filename");
                string path = System.IO.Path.IsPathRooted(fileName) ? fileName
                            : sources.Select(s => System.IO.Path.Combine(s, fileName)).FirstOrDefault(File.Exists) ?? System.IO.Path.Combine(sources.FirstOrDefault() ?? "", fileName);
                foreach (XElement line in @class.Elements("lines").Elements("line"))
                {
                    Match condition = s_Condition.Match((string)line.Attribute("condition-coverage") ?? "");
                    lines[(path, (uint)line.Attribute("number"))] = new LineCoverage
                    {
                        Covered = (long)line.Attribute("hits") > 0,
                        BranchesCovered = condition.Success ? int.Parse(condition.Groups["covered"].Value) : 0,
                        Branches = condition.Success ? int.Parse(condition.Groups["total"].Value) : 0,
                    };
                }
            }
            return lines;
        }
    }
}
