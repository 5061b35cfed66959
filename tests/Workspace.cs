using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ConfigurationAuto;
using Xunit;

// The parts keep static state (Configuration's paths, FileActions.RtBox), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Points the three Configuration paths at a fresh folder for each test and creates it, as a caller does.
    /// </summary>
    public abstract class Workspace
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "AutoTest" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        protected Workspace()
        {
            Directory.CreateDirectory(Dir);
            Configuration.WorkSpace = Dir;
            Configuration.LogPath = Dir + "Test.log";
            Configuration.ResultPath = Dir + "Result.rtf";
        }

        protected string Log => File.Exists(Configuration.LogPath) ? File.ReadAllText(Configuration.LogPath) : "";

        /// <summary>Finds text in the RTF report at ResultPath and returns its colour (ARGB) and whether it is bold.</summary>
        protected static Tuple<int, bool> ReportLine(string text)
        {
            using (var box = new RichTextBox())
            {
                box.LoadFile(Configuration.ResultPath);
                int at = box.Text.LastIndexOf(text, StringComparison.Ordinal);
                Assert.True(at >= 0, "not in the report: " + text);
                box.Select(at, text.Length);
                return Tuple.Create(box.SelectionColor.ToArgb(), box.SelectionFont.Bold);
            }
        }
    }
}
