using System;
using System.IO;
using ParallelTextCompare;

namespace Examples
{
    /// <summary>Word pairs of an aligned pairs file: ParallelTextCompare pairs.xml result.txt</summary>
    static class ParallelTextCompareExample
    {
        public static void Run(string[] args)
        {
            LanguageSolver solver = new LanguageSolver();
            solver.Open(args[0]);
            solver.SolveA(args[1]);
            Console.Write(File.ReadAllText(args[1]));
        }
    }
}
