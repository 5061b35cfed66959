/*
 * Static helpers that create files, append log lines to the file at Configuration.LogPath while
 * echoing them to the console, and append coloured lines to a RichTextBox that is saved as RTF at
 * Configuration.ResultPath. The log writers and the RTF writer read their path from Configuration
 * on every call and do nothing when it is null or empty, so that configuration has to be set
 * before they are used. Each log call opens the file in append mode and closes it before
 * returning, so no file handle is held between calls. Console background colour is set for a
 * single line and reset right after it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ConfigurationAuto;

namespace FileAuto
{
    public class FileActions
    {
        /// <summary>
        /// Shared box created once per process; because WriteInRtfText appends to whichever box it
        /// is given, passing this one on every call builds up a single document across calls.
        /// </summary>
        public static readonly RichTextBox RtBox = new RichTextBox();
        /// <summary>
        /// Returns false only when File.Create throws, for example on an invalid path or denied
        /// access; the exception is printed and swallowed rather than rethrown.
        /// </summary>
        public static bool CreateAFile(string path)
        {
            try
            {
                // An existing file is still recreated, and File.Create truncates it to zero
                // length, so its contents are lost; this branch only adds an extra console
                // message.
                if (File.Exists(path))
                {
                    Console.WriteLine(DateTime.Now + " That path exists already.");
                    // The empty using block disposes the returned FileStream at once, so the file
                    // is not left locked for later writers.
                    using (File.Create(path))
                    {
                    }
                    Console.WriteLine(DateTime.Now+" The file was created successfully.");
                }
                else
                {
                    using (File.Create(path))
                    {
                    }
                    Console.WriteLine(DateTime.Now+" The file was created successfully.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(DateTime.Now + " " + ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The file line is always written; writeDate affects only the file line, since the console
        /// line always carries the timestamp. Example: text "Done" with writeDate false writes
        /// "Done" to the file and "&lt;now&gt; Done" to the console.
        /// </summary>
        public static void WriteInAFile(string text,string color="blue",bool writeInConsole=true,bool writeDate=true,bool colorInConsole=false)
        {
            string path = Configuration.LogPath;

            if (!string.IsNullOrEmpty(path))
            {
                // Append mode creates the file if it is missing, and disposal flushes it;
                // exceptions from a bad path or a locked file reach the caller, unlike in
                // CreateAFile.
                using (var logFile = new StreamWriter(path, true))
                {
                    if (writeDate)
                    {
                        logFile.WriteLine(DateTime.Now + " "+text);
                    }
                    else
                    {
                        logFile.WriteLine(text);
                    }
                    if (writeInConsole)
                    {
                        // colorInConsole defaults to false here, so the switch is skipped unless
                        // the caller asks for colour; the unbraced switch is the whole if body,
                        // and the else below pairs with this if.
                        if(colorInConsole)
                        switch (color)
                        {
                            case "blue":
                                Console.BackgroundColor = ConsoleColor.Blue;
                                Console.WriteLine(DateTime.Now+" "+text);
                                Console.ResetColor();
                                break;
                            case "green":
                                Console.BackgroundColor = ConsoleColor.Green;
                                Console.WriteLine(DateTime.Now + " " + text);
                                Console.ResetColor();
                                break;
                            case "red":
                                Console.BackgroundColor = ConsoleColor.Red;
                                Console.WriteLine(DateTime.Now+" "+text);
                                Console.ResetColor();
                                break;
                            // Matching is case sensitive, so "Red" or any unknown name falls back
                            // to a blue background.
                            default:
                                Console.BackgroundColor = ConsoleColor.Blue;
                                Console.WriteLine(DateTime.Now + " " + text);
                                Console.ResetColor();
                                break;
                        }
                        else
                        {
                            Console.WriteLine(DateTime.Now + " " + text);
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Same flow as WriteInAFile, but every call writes five file lines: the text is framed by
        /// a timestamp-only padding line and a row of X characters above and below it.
        /// colorInConsole defaults to true here.
        /// </summary>
        public static void WriteInAFileImportantInfo(string text, string color="blue", bool writeInConsole=true,bool writeDate =true,bool colorInConsole =true)
        {
            string path = Configuration.LogPath;

            if (!string.IsNullOrEmpty(path))
            {
                using (var logFile = new StreamWriter(path, true))
                {
                    if (writeDate)
                    {
                        // The framing lines carry a timestamp even when writeDate is false; only
                        // the text line loses it.
                        logFile.WriteLine(DateTime.Now + "                                                              ");
                        logFile.WriteLine(DateTime.Now + " XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
                        logFile.WriteLine(DateTime.Now+" "+text);
                        logFile.WriteLine(DateTime.Now + " XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
                        logFile.WriteLine(DateTime.Now+ "                                                              ");
                    }
                    else
                    {
                        logFile.WriteLine(DateTime.Now + "                                                              ");
                        logFile.WriteLine(DateTime.Now + " XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
                        logFile.WriteLine(text);
                        logFile.WriteLine(DateTime.Now + " XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
                        logFile.WriteLine(DateTime.Now + "                                                              ");
                    }
                    if (writeInConsole)
                    {
                        if (colorInConsole)
                            switch (color)
                            {
                                case "blue":
                                    Console.BackgroundColor = ConsoleColor.Blue;
                                    Console.WriteLine(DateTime.Now + " " + text);
                                    Console.ResetColor();
                                    break;
                                case "green":
                                    Console.BackgroundColor = ConsoleColor.Green;
                                    Console.WriteLine(DateTime.Now + " " + text);
                                    Console.ResetColor();
                                    break;
                                case "red":
                                    Console.BackgroundColor = ConsoleColor.Red;
                                    Console.WriteLine(DateTime.Now + " " + text);
                                    Console.ResetColor();
                                    break;
                                default:
                                    Console.BackgroundColor = ConsoleColor.Blue;
                                    Console.WriteLine(DateTime.Now + " " + text);
                                    Console.ResetColor();
                                    break;
                            }
                        else
                        {
                            Console.WriteLine(DateTime.Now + " " + text);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Appends one coloured line to rtBox and saves rtBox as RTF to Configuration.ResultPath.
        /// If ResultPath is null or empty, nothing is appended.
        /// </summary>
        public static void WriteInRtfText(RichTextBox rtBox, string text = "Some Text", string color = "black", string font = "Arial", int size = 8)
        {
            // If the path is null or empty, the box is left untouched, not just the save skipped.
            string path = Configuration.ResultPath;
            if(!string.IsNullOrEmpty(path))
            {
                // Font and colour are assigned before AppendText so the new line is written with
                // them.
                rtBox.SelectionFont = new Font(font, size);
                switch (color)
                {
                    case "black":
                            rtBox.SelectionColor = Color.Black;
                            rtBox.AppendText(text + "\r\n");
                        // SaveFile rewrites the whole file from the box's full RTF content on
                        // every call, so the file mirrors the box instead of receiving only the
                        // new line.
                        rtBox.SaveFile(path);
                        break;
                    case "red":
                        // Red ignores the size argument and uses 10-point bold; for example, a
                        // call with size 8 still produces a 10-point bold line.
                        rtBox.SelectionFont = new Font(font, 10, FontStyle.Bold);
                        rtBox.SelectionColor = Color.Red;
                        rtBox.AppendText(text + "\r\n");
                        rtBox.SaveFile(path);
                        break;
                    case "green":
                        rtBox.SelectionColor = Color.Green;
                        rtBox.AppendText(text + "\r\n");
                        rtBox.SaveFile(path);
                        break;
                    case "blue":
                        rtBox.SelectionColor = Color.Blue;
                        rtBox.AppendText(text + "\r\n");
                        rtBox.SaveFile(path);
                        break;
                    // Unknown colour names, and differently cased ones such as "Black", fall back
                    // to black at the requested size.
                    default:
                        rtBox.SelectionColor = Color.Black;
                        rtBox.AppendText(text + "\r\n");
                        rtBox.SaveFile(path);
                        break;

                }
            }
        }
    }

}
