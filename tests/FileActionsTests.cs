using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ConfigurationAuto;
using FileAuto;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test gets a fresh folder from Workspace, so files and log lines from other tests never
    /// show up here.
    /// </summary>
    public class FileActionsTests : Workspace
    {
        [Fact]
        public void CreateAFileCreatesEmptiesOrFails()
        {
            string path = Dir + "a.txt";
            // CreateAFile returns true and leaves an empty file. Over an existing file it
            // truncates the content, and it returns false when the parent folder does not exist.
            Assert.True(FileActions.CreateAFile(path));
            Assert.Equal(0, new FileInfo(path).Length);
            File.WriteAllText(path, "old");
            Assert.True(FileActions.CreateAFile(path));
            Assert.Equal(0, new FileInfo(path).Length);
            Assert.False(FileActions.CreateAFile(Dir + "missing/a.txt"));
        }

        [Fact]
        public void WriteInAFileAppendsDatedAndUndatedLinesOnlyWithALogPath()
        {
            // The first call's line starts with a parseable date before the text, and the second
            // call's line is the bare text.
            FileActions.WriteInAFile("first", "green", true, true, true);
            FileActions.WriteInAFile("second", "blue", true, false);
            string[] lines = File.ReadAllLines(Configuration.LogPath);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(" first", lines[0]);
            Assert.True(DateTime.TryParse(lines[0].Substring(0, lines[0].Length - " first".Length), out _), lines[0]);
            Assert.Equal("second", lines[1]);

            // With an empty LogPath the text goes nowhere: Dir still holds only the earlier
            // Test.log.
            Configuration.LogPath = "";
            FileActions.WriteInAFile("lost");
            Assert.Equal(new[] { "Test.log" }, Directory.GetFiles(Dir).Select(Path.GetFileName));
        }

        [Fact]
        public void WriteInAFileImportantInfoWritesAFiveLineBanner()
        {
            FileActions.WriteInAFileImportantInfo("banner", "red", true, false);
            string[] lines = File.ReadAllLines(Configuration.LogPath);
            Assert.Equal(5, lines.Length);
            Assert.Equal("banner", lines[2]);
            // Rows 1 and 3 are rules of at least 100 X's. Rows 0 and 4 end in at least 60 spaces
            // after some text.
            foreach (int rule in new[] { 1, 3 })
                Assert.Matches(" X{100,}$", lines[rule]);
            foreach (int blank in new[] { 0, 4 })
                Assert.Matches("\\S {60,}$", lines[blank]);
        }

        [Fact]
        public void WriteInRtfTextSavesTheGivenBoxInItsColour()
        {
            var box = new RichTextBox();
            FileActions.WriteInRtfText(box, "all good", "green", "Arial", 8);
            FileActions.WriteInRtfText(box, "went wrong", "red", "Arial", 8);
            // Green lines are saved plain and red lines bold.
            Assert.Equal(Tuple.Create(Color.Green.ToArgb(), false), ReportLine("all good"));
            Assert.Equal(Tuple.Create(Color.Red.ToArgb(), true), ReportLine("went wrong"));

            // Deleting the earlier report first means any .rtf found below could only come from
            // the "lost" call.
            File.Delete(Configuration.ResultPath);
            Configuration.ResultPath = "";
            FileActions.WriteInRtfText(box, "lost", "black");
            Assert.DoesNotContain("lost", box.Text);
            Assert.Empty(Directory.GetFiles(Dir, "*.rtf"));
        }
    }
}
