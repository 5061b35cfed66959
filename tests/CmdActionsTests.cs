using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using CmdAuto;
using Xunit;

namespace Tests
{
    // cmd.exe is stubs/cmd.exe, first on PATH as the README's test command has it.
    public class CmdActionsTests : Workspace
    {
        [Fact]
        public void RunACmdCommandReadOutputLogsTheOutputOfACommandRunFromTheRoot()
        {
            Assert.True(CmdActions.RunACmdCommandReadOutput(new List<object> { Dir, "echo ran in && pwd" }));
            // "/" from pwd shows the command ran after "cd\" moved to the root.
            Assert.Contains("CMD OUTPUT: ran in\n/\n", Log);
            Assert.Equal(Color.Black.ToArgb(), ReportLine("CMD OUTPUT: ran in").Item1);
        }

        [Fact]
        public void RunAProcessRunsTheScriptInItsFolderAfterTheSetupLine()
        {
            string folder = Dir + "my scripts/";
            Directory.CreateDirectory(folder);
            // The script writes done.tmp and then renames it, so done.txt appears only once it is
            // complete.
            File.WriteAllText(folder + "job.cmd", "cat '" + Dir + "setup.txt' > done.tmp && mv done.tmp done.txt\n");
            Assert.True(CmdActions.RunAProcess(new List<object> { folder + "job.cmd", "echo setup > '" + Dir + "setup.txt'" }));

            // RunAProcess returns once the input is written, not when the script ends, so the test
            // polls for up to 10 s.
            var clock = Stopwatch.StartNew();
            while (!File.Exists(folder + "done.txt") && clock.ElapsedMilliseconds < 10000)
                Thread.Sleep(50);
            Assert.Equal("setup\n", File.ReadAllText(folder + "done.txt"));
        }

        [Fact]
        public void AListTooShortGivesFalseAndAnExceptionLine()
        {
            // A one-item list throws on param[1], which is logged and gives false.
            Assert.False(CmdActions.RunACmdCommandReadOutput(new List<object> { Dir }));
            Assert.Contains("Exception ", Log);
        }
    }
}
