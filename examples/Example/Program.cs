/*
 * Command-line entry point that treats every argument but the last as an assembly path and the
 * last as a query. It analyses those assemblies into a code base and compiles the query against
 * that code base. It then prints the compile errors, the execution failure, a single scalar, or a
 * header row followed by one row per record. The exit code is 0 when results are printed, 1 on a
 * compile or execution failure and 2 on wrong usage.
 */
using System;
using System.Linq;
using ObveVio.Analysis;
using ObveVio.CodeModel;
using ObveVio.CodeQuery;

namespace ObveVio.Example
{
    /// <summary>
    /// Analyses the assemblies named by the arguments and runs the query given as the last one.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // At least one assembly and the query are needed, so fewer than two arguments end with
            // exit code 2 before anything is analysed.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: Example <assembly>... <query>");
                return 2;
            }
            // Take(args.Length - 1) leaves out the query, so args {a.dll, b.dll, q} analyse a.dll
            // and b.dll, each resolved against the current directory.
            ICodeBase codeBase = args.Take(args.Length - 1).Select(System.IO.Path.GetFullPath).ToArray().AnalyzeAssemblies().CodeBase;
            string queryString = args[args.Length - 1];
            IQueryCompiled compiled = queryString.Compile(codeBase);
            if (compiled.HasErrors)
            {
                // SubStringStartPos and SubStringLength index the query string that was compiled,
                // so each error shows the exact text it covers.
                foreach (IQueryCompilationError error in compiled.QueryCompiledError.Errors)
                    Console.WriteLine("Error at " + error.SubStringStartPos + " {" + queryString.Substring(error.SubStringStartPos, error.SubStringLength) + "}: " + error.Description);
                return 1;
            }
            IQueryExecutionResult result = compiled.QueryCompiledSuccess.Execute();
            if (result.Status != QueryExecutionStatus.Success)
            {
                Console.WriteLine(result.Status + ": " + result.Exception?.Message);
                return 1;
            }
            IQueryExecutionSuccessResult success = result.SuccessResult;
            // A scalar result prints one value and no header row.
            if (success.IsSingleScalarResult)
            {
                Console.WriteLine(success.SingleScalarValue);
                return 0;
            }
            Console.WriteLine(string.Join(" | ", success.ColumnsNames));
            // Each record prints its cells 0 to RecordArity - 1 with the same " | " separator as
            // the header, so columns line up with ColumnsNames by position.
            foreach (RecordBase record in success.Records)
                Console.WriteLine(string.Join(" | ", Enumerable.Range(0, record.RecordArity).Select(i => record[i].m_UntypedValue)));
            return 0;
        }
    }
}
