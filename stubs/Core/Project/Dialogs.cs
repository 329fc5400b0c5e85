// Stand-in for the product's dialogs: console stand-ins that print their question on standard
// output and read the answer from standard input. An empty answer or the end of input cancels.
using System;
using System.Collections.Generic;
using System.Linq;
using NDepend.Core.Analysis;
using ObveVio.Analysis;
using ObveVio.Path;
using ObveVio.Project;

namespace NDepend.Core.Project
{
    internal static class Dialogs
    {
        /// <summary>
        /// The answer, or null for a cancel.
        /// </summary>
        internal static string Ask(string question)
        {
            Console.WriteLine(question);
            string answer = Console.ReadLine()?.Trim();
            return string.IsNullOrEmpty(answer) ? null : answer;
        }

        /// <summary>
        /// One valid assembly path a line, an empty line to end; the list is kept only when it
        /// ends with an empty line and holds a path.
        /// </summary>
        internal static bool SelectAssemblies(ICollection<IAbsoluteFilePath> current, out ICollection<IAbsoluteFilePath> assemblies)
        {
            var selected = new List<IAbsoluteFilePath>(current ?? new IAbsoluteFilePath[0]);
            Console.WriteLine("Assemblies selected: " + (selected.Count == 0 ? "none" : string.Join(", ", selected)));
            Console.WriteLine("Enter one assembly path a line, then an empty line:");
            string line;
            while (!string.IsNullOrEmpty(line = Console.ReadLine()?.Trim()))
            {
                if (PathHelpers.IsValidAbsoluteFilePath(line, out string reason))
                    selected.Add(line.ToAbsoluteFilePath());
                else
                    Console.WriteLine("{" + line + "} refused: " + reason);
            }
            bool chosen = line != null && selected.Count > 0;
            assemblies = chosen ? selected : new List<IAbsoluteFilePath>();
            return chosen;
        }

        /// <summary>
        /// Lists the most recently used projects and takes a number or a project file path.
        /// </summary>
        internal static bool ChooseProject(string question, out IProject project)
        {
            List<IProjectRef> refs = ProjectManager.Instance.GetMostRecentlyUsedProjects().ToList();
            for (int i = 0; i < refs.Count; i++)
                Console.WriteLine((i + 1) + ". " + refs[i].ProjectName + " " + refs[i].ProjectFilePath);
            project = null;
            string answer = Ask(question + " (a number or a project file path):");
            if (answer == null)
                return false;
            try
            {
                if (int.TryParse(answer, out int number) && number >= 1 && number <= refs.Count)
                    project = refs[number - 1].Load();
                else if (PathHelpers.IsValidAbsoluteFilePath(answer, out _))
                    project = ProjectManager.Instance.LoadProject(answer.ToAbsoluteFilePath());
            }
            catch (ProjectException ex)
            {
                Console.WriteLine(ex.Message);
            }
            return project != null;
        }

        /// <summary>
        /// A project, then the number of one of its analysis results.
        /// </summary>
        internal static bool ChooseResult(string which, out IProject project, out IAnalysisResultRef result)
        {
            result = null;
            if (!ChooseProject("Project of the " + which + " build", out project))
                return false;
            List<AnalysisResultRef> refs = AnalysisStore.Refs(project);
            for (int i = 0; i < refs.Count; i++)
                Console.WriteLine((i + 1) + ". " + refs[i].Date.ToUniversalTime().ToString("u"));
            if (int.TryParse(Ask("Analysis result of the " + which + " build (a number):"), out int number) && number >= 1 && number <= refs.Count)
                result = refs[number - 1];
            return result != null;
        }
    }
}
