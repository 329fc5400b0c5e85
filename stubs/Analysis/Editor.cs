// Stand-in for the product's source editor: a console stand-in that writes the source line of an
// element, or the lines in which two source files differ, to standard output.
using System;
using System.IO;
using System.Linq;
using ObveVio.CodeModel;

namespace ObveVio.AnalysisImpl
{
    internal sealed class Editor : ExtensionMethodsTooling.IExtensionMethodsTooling
    {
        /// <summary>
        /// Writes file(line): text of the element's first source declaration.
        /// </summary>
        public bool TryOpenSource(ICodeElement codeElement, out string failureReason)
        {
            ISourceFileLine line = codeElement.SourceDecls.FirstOrDefault();
            if (line == null)
            {
                failureReason = "{" + codeElement.Name + "} has no source declaration.";
                return false;
            }
            if (!File.Exists(line.SourceFile.FilePathString))
            {
                failureReason = "The source file {" + line.SourceFile.FilePathString + "} is missing.";
                return false;
            }
            string[] text = File.ReadAllLines(line.SourceFile.FilePathString);
            Console.WriteLine(line.SourceFile.FilePathString + "(" + line.Line + "): " + (line.Line <= text.Length ? text[line.Line - 1].Trim() : ""));
            failureReason = null;
            return true;
        }

        /// <summary>
        /// Writes each line number where the two files differ, with the line of each file
        /// (- for the first, + for the other).
        /// </summary>
        public bool TryCompareSourceWith(ISourceFileLine sourceFileLine, ISourceFileLine sourceFileLineOther, out string failureReason)
        {
            string missing = new[] { sourceFileLine, sourceFileLineOther }.Select(l => l.SourceFile.FilePathString).FirstOrDefault(f => !File.Exists(f));
            if (missing != null)
            {
                failureReason = "The source file {" + missing + "} is missing.";
                return false;
            }
            string[] text = File.ReadAllLines(sourceFileLine.SourceFile.FilePathString);
            string[] other = File.ReadAllLines(sourceFileLineOther.SourceFile.FilePathString);
            Console.WriteLine("--- " + sourceFileLine.SourceFile.FilePathString + "(" + sourceFileLine.Line + ")");
            Console.WriteLine("+++ " + sourceFileLineOther.SourceFile.FilePathString + "(" + sourceFileLineOther.Line + ")");
            for (int i = 0; i < Math.Max(text.Length, other.Length); i++)
            {
                string line = i < text.Length ? text[i] : null, otherLine = i < other.Length ? other[i] : null;
                if (line == otherLine)
                    continue;
                if (line != null)
                    Console.WriteLine((i + 1) + "- " + line);
                if (otherLine != null)
                    Console.WriteLine((i + 1) + "+ " + otherLine);
            }
            failureReason = null;
            return true;
        }
    }
}
