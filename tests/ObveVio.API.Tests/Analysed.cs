using System;
using System.IO;
using System.Linq;
using ObveVio.Analysis;
using ObveVio.CodeModel;

// The tests share the console and the file of most recently used projects, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ObveVio.API.Tests
{
    /// <summary>
    /// The fixture assembly, analysed once for the tests that only read its code base.
    /// </summary>
    internal static class Analysed
    {
        internal static readonly string FixturePath = typeof(Fixture.Services.Registry).Assembly.Location;

        private static readonly Lazy<ICodeBase> s_CodeBase = new Lazy<ICodeBase>(() => new[] { FixturePath }.AnalyzeAssemblies().CodeBase);

        internal static ICodeBase CodeBase => s_CodeBase.Value;

        internal static IType Type(string fullName) => CodeBase.Types.Single(t => t.FullName == fullName);

        internal static IMethod Method(string fullName) => CodeBase.Methods.Single(m => m.FullName == fullName);
    }

    internal static class TestConsole
    {
        /// <summary>
        /// Runs the action with the input on standard input, and gives what it wrote.
        /// </summary>
        internal static string Run(string input, Action action)
        {
            TextReader inBefore = Console.In;
            TextWriter outBefore = Console.Out;
            var output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetIn(inBefore);
                Console.SetOut(outBefore);
            }
            return output.ToString();
        }
    }
}
