using System;
using System.IO;
using System.Linq;
using ConfigurationAuto;
using FileAuto;
using JunitAuto;
using SqlAuto;

namespace Example
{
    /// <summary>
    /// A caller's part, and no more: Example.exe WORKSPACE SERVER DATABASE PASSWORD QUERY EXPECTED.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // TrimEnd plus one separator leaves exactly one trailing separator, since later paths
            // are concatenated: "C:\ws\\" and "C:\ws" both give "C:\ws\".
            Configuration.WorkSpace = args[0].TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Both paths are rebuilt here because at class init they were derived from the default
            // WorkSpace.
            Configuration.LogPath = Configuration.WorkSpace + "Test.log";
            Configuration.ResultPath = Configuration.WorkSpace + "Result.rtf";
            // The folder is created before the first log write, because the log writer does not
            // create folders.
            Directory.CreateDirectory(Configuration.WorkSpace);

            FileActions.WriteInAFileImportantInfo("AutoTest example");
            ImageCapture.ImageCapture.GetImageCapture(Configuration.WorkSpace + "Screen");

            // A failed query gives a 0x0 grid. Then rows is empty, FirstOrDefault gives null, and
            // the verification fails.
            string[,] grid = SqlActions.RunASqlQuery(args[4], args[1], args[2], args[3], new string[0, 0]);
            var rows = Enumerable.Range(0, grid.GetLength(0))
                .Select(row => string.Join(" | ", Enumerable.Range(0, grid.GetLength(1)).Select(column => grid[row, column])))
                .ToList();
            rows.ForEach(Console.WriteLine);

            if (VerificationActions.VerificationActions.VerifyIfExpectedValueExists(rows.FirstOrDefault(), args[5]))
            {
                JUnitActions.CreateXmlJunitFilePassed("Report", "Example", "Query");
            }
            else
            {
                JUnitActions.CreateXmlJunitFileError("Report", "Example", "Query", "0", "Verification", "The first row does not hold the expected value.");
            }
        }
    }
}
