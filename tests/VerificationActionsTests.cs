using System.Drawing;
using Xunit;
using Checks = VerificationActions.VerificationActions;

namespace Tests
{
    public class VerificationActionsTests : Workspace
    {
        [Fact]
        public void GetResultsTicketCodeWantsEighteenNumeralsAfterTheLastColon()
        {
            // Only the text after the last colon counts, trimmed, and it must be exactly 18
            // digits. Each check also writes a coloured line to the report.
            Assert.True(Checks.GetResultsTicketCode("Ticket: x: 123456789012345678 "));
            Assert.Equal(Color.Green.ToArgb(), ReportLine("TEST RESULT: 123456789012345678").Item1);

            // Seventeen digits fail on the length check, and a letter fails on the digit check.
            Assert.False(Checks.GetResultsTicketCode("Ticket: 12345678901234567"));
            Assert.Equal(Color.Red.ToArgb(), ReportLine("THE NUMBER OF CHARACTERS IS 18 | TEST RESULT: 12345678901234567").Item1);
            Assert.False(Checks.GetResultsTicketCode("Ticket: 12345678901234567A"));
            Assert.Equal(Color.Red.ToArgb(), ReportLine("ALL CHARACTERS ARE NUMBERS | TEST RESULT: 12345678901234567A").Item1);
            // Empty input is reported as "null".
            Assert.False(Checks.GetResultsTicketCode(""));
            Assert.Equal(Color.Red.ToArgb(), ReportLine("null | TEST RESULT: ").Item1);
        }

        [Fact]
        public void VerifyIfExpectedValueExistsWantsTheValueInTheResult()
        {
            // The expected value only has to occur somewhere in the result.
            Assert.True(Checks.VerifyIfExpectedValueExists("order 42 saved", "42"));
            Assert.Equal(Color.Green.ToArgb(), ReportLine("EXPECTED RESULT: 42 | TEST RESULT: order 42 saved").Item1);

            // A near value or an empty result both fail, and each is written in red.
            Assert.False(Checks.VerifyIfExpectedValueExists("order 41 saved", "42"));
            Assert.Equal(Color.Red.ToArgb(), ReportLine("EXPECTED RESULT: 42 | TEST RESULT: order 41 saved").Item1);
            Assert.False(Checks.VerifyIfExpectedValueExists("", "42"));
            Assert.Equal(Color.Red.ToArgb(), ReportLine("EXPECTED RESULT: 42 | TEST RESULT: ").Item1);
        }
    }
}
