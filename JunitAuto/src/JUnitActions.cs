using System.IO;
using System.Security;
using System.Xml;
using ConfigurationAuto;
using FileAuto;

namespace JunitAuto
{
    /// <summary>
    /// JUnit manipulation.
    /// </summary>
    public class JUnitActions
    {
        /// <summary>
        /// Generate JUnit XML file with defined settings.
        /// </summary>
        /// <param name="pathFileResultJunit">Path of JUnit file result.</param>
        /// <param name="className">Default: "Class Name".</param>
        /// <param name="name">Default: "Test Case 1".</param>
        /// <param name="time">Default: "0".</param>
        /// <param name="type">Test type that had a problem Default: "Type1".</param>
        /// <param name="errorMessageText">Test problem error message. Default: "".</param>
        public static void CreateXmlJunitFileError(string pathFileResultJunit, string className = "Class Name", string name = "Test Case 1", string time = "0", string type = "Type1", string errorMessageText = "")
        {
            string workSpace = Configuration.WorkSpace;
            // Workspace and name are joined with no separator added, so the workspace needs its
            // own trailing separator: "C:\ws\" + "report" gives "C:\ws\report.xml".
            string path = workSpace + pathFileResultJunit + ".xml";

            XmlDocument doc = new XmlDocument();

            // Called before any writes because every later write appends, so the report lines
            // follow whatever this call leaves in the file.
            FileActions.CreateAFile(path);

            WriteInAFile(path, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            WriteInAFile(path, "<testsuite test=\"1\">");
            // The values are escaped for XML, so quotes, ampersands and angle brackets in them
            // stay text and the report stays well-formed.
            WriteInAFile(path, "  <testcase classname=\"" + SecurityElement.Escape(className) + "\" name=\"" + SecurityElement.Escape(name) + "\" time=\"" + SecurityElement.Escape(time) + "\">");
            // The message is written with one space on each side inside the failure element.
            WriteInAFile(path, "    <failure type=\"" + SecurityElement.Escape(type) + "\"> " + SecurityElement.Escape(errorMessageText) + " </failure>");
            WriteInAFile(path, "  </testcase>");
            WriteInAFile(path, "</testsuite>");

            using (StreamWriter sw = new StreamWriter(path, true))
            {
                doc.Save(sw);
            }
        }

        /// <summary>
        /// Generate JUnit XML file with defined settings.
        /// </summary>
        /// <param name="className">Default: "Class Name".</param>
        /// <param name="name">Default: "Test Case 1".</param>
        /// <param name="time">Default: "0".</param>
        public static void CreateXmlJunitFilePassed(string pathFileResultJunit, string className = "Class Name", string name = "Test Case 1", string time = "0")
        {
            string workSpace = Configuration.WorkSpace;
            // The naming rule is the same as for the failure report, so both kinds of report land
            // in the same place for the same name.
            string path = workSpace + pathFileResultJunit + ".xml";

            XmlDocument doc = new XmlDocument();

            FileActions.CreateAFile(path);

            WriteInAFile(path, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            WriteInAFile(path, "<testsuite test=\"1\">");
            WriteInAFile(path, "  <testcase classname=\"" + SecurityElement.Escape(className) + "\" name=\"" + SecurityElement.Escape(name) + "\" time=\"" + SecurityElement.Escape(time) + "\">");
            WriteInAFile(path, "  </testcase>");
            WriteInAFile(path, "</testsuite>");

            using (StreamWriter sw = new StreamWriter(path, true))
            {
                doc.Save(sw);
            }
        }


        /// <summary>
        /// Each call reopens the file in append mode and closes it, so calls must be made in the
        /// order the lines should appear.
        /// </summary>
        static void WriteInAFile(string path, string text)
        {
            // A null or empty path is skipped without error; the callers always pass a path ending
            // in ".xml".
            if (!string.IsNullOrEmpty(path))
            {
                using (StreamWriter sw = new StreamWriter(path, true))
                {
                    sw.WriteLine(text);
                }
            }
        }
    }
}
