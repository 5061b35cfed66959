using System.Linq;
using System.Xml.Linq;
using JunitAuto;
using Xunit;

namespace Tests
{
    public class JUnitActionsTests : Workspace
    {
        [Fact]
        public void CreateXmlJunitFileErrorWritesOneFailedTestcase()
        {
            // The message holds XML special characters and must come back unchanged after parsing.
            JUnitActions.CreateXmlJunitFileError("report", "Suite", "Login", "3", "Assert", "expected <Welcome> & got \"Hi\"");
            var testcase = XDocument.Load(Dir + "report.xml").Root.Elements("testcase").Single();
            Assert.Equal("Suite", (string)testcase.Attribute("classname"));
            Assert.Equal("Login", (string)testcase.Attribute("name"));
            Assert.Equal("3", (string)testcase.Attribute("time"));
            var failure = testcase.Element("failure");
            Assert.Equal("Assert", (string)failure.Attribute("type"));
            // The failure text is padded with one space on each side.
            Assert.Equal(" expected <Welcome> & got \"Hi\" ", failure.Value);
        }

        [Fact]
        public void CreateXmlJunitFilePassedReplacesAnEarlierReport()
        {
            // Only the name is given, so this failing report uses the other arguments' defaults.
            JUnitActions.CreateXmlJunitFileError("report");
            JUnitActions.CreateXmlJunitFilePassed("report", "Suite", "Login", "2");
            var testcase = XDocument.Load(Dir + "report.xml").Root.Elements("testcase").Single();
            Assert.Equal("Login", (string)testcase.Attribute("name"));
            // A passed testcase has no child elements, so no failure remains from the report
            // above.
            Assert.Empty(testcase.Elements());
        }
    }
}
