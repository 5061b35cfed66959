/*
 * Builds a timestamped work-folder path under C:\AutoTest and the log and result file paths inside
 * it, once.
 */
using System;

namespace ConfigurationAuto
{
    public class Configuration
    {
        public Configuration()
        {
        }

        public static string Todaysdate = DateTime.Now.ToString("_dd_MMM_yyyy_HH_mm_ss");

        /// <summary>
        /// Todaysdate must stay declared above this field; otherwise it is still null here and the
        /// timestamp silently drops out.
        /// </summary>
        public static string WorkSpace = "C:\\AutoTest" + Todaysdate  + "\\";
        public static string LogPath = WorkSpace + "Test.log";
        public static string ResultPath = WorkSpace + "Result.rtf";

    }
}
