using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using FileAuto;
using static FileAuto.FileActions;


namespace CmdAuto { 
    public class CmdActions
    {

       

        public static bool RunAProcess( List<object> param)//method to actually run a program in the shell
        {

            try {
                //param[0] = path of the shell program/bat to execute
                //param[1] = parameters to the shell program 
                var scriptName = Path.GetFileName(param[0].ToString()); //how to get the name of the file
              var folderPath =  Path.GetDirectoryName(param[0].ToString()); //how to get the folder of the file

                Process proc = new Process { StartInfo = { FileName = "cmd.exe", UseShellExecute = false, Verb = "runas", RedirectStandardOutput = true, RedirectStandardInput = true } };

                proc.Start();
                // The setup command is sent only when exactly two items are given; any other count
                // skips it.
                if (param.Count == 2)//have pamamters from the list 

                {
                    proc.StandardInput.WriteLine(param[1]);

                }
               // Order matters: the setup line runs first, then the folder change, so the script
               // name on the next line resolves in its folder.
               // /d switches the drive too, for a script on another drive than cmd's.
               proc.StandardInput.WriteLine("cd /d " + folderPath);
               proc.StandardInput.WriteLine(scriptName);
               // Closing input lets cmd exit once it has run the lines above.
               proc.StandardInput.Close();
                
            }
            catch (Exception e)
            {
                WriteInAFile("Exception " + e, "blue");
                return false;
            }
            // True means the lines were written to cmd, not that the script finished.
            return true;
        
           
        }

        public static bool RunACmdCommandReadOutput(List<object> param)//run in CMD.
        {
            try
            {
                var location = param[0].ToString();
                var command = param[1].ToString();
                using (var proc = new Process())
                {
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.FileName = "cmd.exe";
                    // /c makes cmd exit after the command; "cd\" first moves to the root of the
                    // current drive and "&" chains the command after it.
                    proc.StartInfo.Arguments = @"/c cd\&" + command;
                    proc.Start();
                    // Read all output before WaitForExit, because a child that fills the redirected
                    // output buffer blocks and waiting first would never return.
                    string result = proc.StandardOutput.ReadToEnd();
                    WriteInAFile("CMD OUTPUT: " + result, "");
                    WriteInRtfText(RtBox, "CMD OUTPUT: " + result, "black", "Arial", 8);


                    proc.WaitForExit();
                }
            }
            catch (Exception e)
            {
                WriteInAFile("Exception " + e, "blue");
                return false;
            }
            return true;


        }
    }
}
