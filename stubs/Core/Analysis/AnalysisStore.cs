// Stand-in for the product's engine: where analysis results are kept. Each result is a folder of
// the project's output directory, named by its date, holding a copy of the analysed assemblies
// (with their PDB files) and of the coverage files, and AnalysisResult.xml, which names them
// with the settings the code base was built with; loading it builds the same code base again.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NDepend.Core.CodeModel;
using ObveVio.Path;
using ObveVio.Project;

namespace NDepend.Core.Analysis
{
    /// <summary>
    /// What a code base is built from.
    /// </summary>
    internal sealed class AnalysisInputs
    {
        internal string Name;
        internal List<string> Assemblies = new List<string>();
        internal List<(string File, CoverageFileMergeMode Mode)> CoverageFiles = new List<(string, CoverageFileMergeMode)>();
        internal string FromPath;
        internal string ToPath;
        internal string UncoverableAttribute;

        internal CodeBase Build(Action<string> warn)
        {
            CodeBase codeBase = AssemblyReader.Read(Name, Assemblies, Rebase, warn);
            Coverage.Apply(codeBase, CoverageFiles, UncoverableAttribute);
            return codeBase;
        }

        /// <summary>
        /// A source file path under FromPath moves under ToPath.
        /// </summary>
        private string Rebase(string path)
        {
            if (string.IsNullOrEmpty(FromPath) || string.IsNullOrEmpty(ToPath) || !PathHelpers.IsValidAbsoluteFilePath(path, out _))
                return path;
            IAbsoluteFilePath file = path.ToAbsoluteFilePath();
            IAbsoluteDirectoryPath from = FromPath.ToAbsoluteDirectoryPath();
            if (!file.CanGetRelativePathFrom(from) || file.GetRelativePathFrom(from).ToString().StartsWith(".."))
                return path;
            return file.GetRelativePathFrom(from).GetAbsolutePathFrom(ToPath.ToAbsoluteDirectoryPath()).ToString();
        }
    }

    internal static class AnalysisStore
    {
        internal const string RESULT_FILE = "AnalysisResult.xml";
        private const string DATE_FORMAT = "yyyy-MM-dd_HH-mm-ss-fff";

        internal static IAbsoluteDirectoryPath OutputDirectory(IProject project) => ((Project.Project)project).ToAbsolute(project.Properties.OutputDir);

        /// <summary>
        /// Keeps a result in a new folder of the output directory; without keepHistoric, the
        /// earlier results go.
        /// </summary>
        internal static AnalysisResultRef Save(IProject project, DateTime date, AnalysisInputs inputs, IAbsoluteFilePath reportFilePath, bool keepHistoric)
        {
            string output = OutputDirectory(project).ToString();
            if (!keepHistoric)
                foreach (AnalysisResultRef earlier in Refs(project))
                    Directory.Delete(System.IO.Path.GetDirectoryName(earlier.AnalysisResultFilePath.ToString()), true);
            string directory = System.IO.Path.Combine(output, date.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
            Directory.CreateDirectory(directory);
            var root = new XElement("AnalysisResult",
                new XAttribute("Name", inputs.Name), new XAttribute("Date", date.Ticks), new XAttribute("Report", reportFilePath?.ToString() ?? ""),
                new XAttribute("FromPath", inputs.FromPath ?? ""), new XAttribute("ToPath", inputs.ToPath ?? ""),
                new XAttribute("UncoverableAttribute", inputs.UncoverableAttribute ?? ""));
            foreach (string assembly in inputs.Assemblies)
            {
                string pdb = System.IO.Path.ChangeExtension(assembly, ".pdb");
                if (File.Exists(pdb))
                    File.Copy(pdb, System.IO.Path.Combine(directory, System.IO.Path.GetFileName(pdb)), true);
                File.Copy(assembly, System.IO.Path.Combine(directory, System.IO.Path.GetFileName(assembly)), true);
                root.Add(new XElement("Assembly", System.IO.Path.GetFileName(assembly)));
            }
            for (int i = 0; i < inputs.CoverageFiles.Count; i++)
            {
                File.Copy(inputs.CoverageFiles[i].File, System.IO.Path.Combine(directory, "Coverage" + i + ".xml"), true);
                root.Add(new XElement("Coverage", new XAttribute("MergeMode", inputs.CoverageFiles[i].Mode), "Coverage" + i + ".xml"));
            }
            string resultFile = System.IO.Path.Combine(directory, RESULT_FILE);
            root.Save(resultFile);
            return Read(project, resultFile);
        }

        internal static AnalysisResultRef Read(IProject project, string resultFile)
        {
            XElement root = XElement.Load(resultFile);
            string directory = System.IO.Path.GetDirectoryName(resultFile);
            var inputs = new AnalysisInputs
            {
                Name = (string)root.Attribute("Name"),
                Assemblies = root.Elements("Assembly").Select(a => System.IO.Path.Combine(directory, a.Value)).ToList(),
                CoverageFiles = root.Elements("Coverage").Select(c => (System.IO.Path.Combine(directory, c.Value), (CoverageFileMergeMode)Enum.Parse(typeof(CoverageFileMergeMode), (string)c.Attribute("MergeMode")))).ToList(),
                FromPath = (string)root.Attribute("FromPath"),
                ToPath = (string)root.Attribute("ToPath"),
                UncoverableAttribute = (string)root.Attribute("UncoverableAttribute"),
            };
            string report = (string)root.Attribute("Report");
            return new AnalysisResultRef(project, new DateTime((long)root.Attribute("Date")), resultFile.ToAbsoluteFilePath(),
                                         report.Length == 0 ? null : report.ToAbsoluteFilePath(), inputs);
        }

        internal static List<AnalysisResultRef> Refs(IProject project) => Refs(project, OutputDirectory(project).ToString());

        /// <summary>
        /// The results kept in the output directory, newest first.
        /// </summary>
        internal static List<AnalysisResultRef> Refs(IProject project, string output)
        {
            if (!Directory.Exists(output))
                return new List<AnalysisResultRef>();
            return Directory.GetDirectories(output).Select(d => System.IO.Path.Combine(d, RESULT_FILE)).Where(File.Exists)
                            .Select(f => Read(project, f)).OrderByDescending(r => r.Date).ToList();
        }
    }
}
