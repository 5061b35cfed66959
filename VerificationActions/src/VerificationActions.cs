using FileAuto;
using System;

namespace VerificationActions
{
    public class VerificationActions
    {
        /// <summary>
        /// Verify if the result ticket contains a list of 18 numbers.
        /// (The ticket code is the text after the last ':' character, trimmed; all its characters have to be numbers).
        /// </summary>
        /// <param name="result">String to be verified.</param>
        /// <returns>True if the ticket code has 18 characters and all of them are numbers; otherwise false.</returns>
        public static bool GetResultsTicketCode(string result)
        {
            try
            {
                if (string.IsNullOrEmpty(result))
                {
                    FileActions.WriteInRtfText(FileActions.RtBox, "EXPECTED RESULT: All numbers na dno null | TEST RESULT: " + result, "red", "Arial", 8);
                    return false;
                }
                else
                {
                    //if contains all numbers
                    string ticketCode = result.Substring(result.LastIndexOf(':') + 1).Trim();

                    // The length is checked before the characters, so a wrong-length code is
                    // logged with the length message even if it also holds non-numbers.
                    if (ticketCode.Length != 18)
                    {
                        FileActions.WriteInRtfText(FileActions.RtBox, "EXPECTED RESULT: THE NUMBER OF CHARACTERS IS 18 | TEST RESULT: " + ticketCode, "red", "Arial", 8);
                        return false;
                    }

                    foreach (char c in ticketCode)
                    {
                        // char.IsNumber accepts any Unicode numeric character, not only ASCII 0-9,
                        // so those also pass this check.
                        if (!char.IsNumber(c))
                        {
                            FileActions.WriteInRtfText(FileActions.RtBox, "EXPECTED RESULT: ALL CHARACTERS ARE NUMBERS | TEST RESULT: " + ticketCode, "red", "Arial", 8);
                            return false;
                        }
                    }
                    FileActions.WriteInRtfText(FileActions.RtBox, "EXPECTED RESULT: ALL CHARACTERS ARE NUMBERS | TEST RESULT: " + ticketCode, "green", "Arial", 8);
                }
            }
            catch (Exception e)
            {
                // Exceptions go to the file, not the rich-text log, so a failure caused by an
                // exception shows no red line.
                FileActions.WriteInAFile("Exception: " + e, "blue", true, true, false);
                return false;
            }
            // Reached only when every check passed and the green line was written.
            return true;
        }

        /// <summary>
        /// Verify if a string contains the expected value.
        /// </summary>
        /// <param name="testResult">Test result that needs to be verified.</param>
        /// <param name="expectedValue">Expected result that the test needs to present.</param>
        /// <returns>True if the test result contains the expected value; otherwise false.</returns>
        public static bool VerifyIfExpectedValueExists(string testResult, string expectedValue)
        {
            try
            {
                // A null expectedValue makes Contains throw, which the catch turns into false; an
                // empty expectedValue matches any non-empty result.
                if (string.IsNullOrEmpty(testResult) || !testResult.Contains(expectedValue))
                {
                    FileActions.WriteInRtfText(FileActions.RtBox, "EXPECTED RESULT: " + expectedValue + " | TEST RESULT: " + testResult, "red", "Arial", 8);
                    return false;
                }
                else
                {
                    FileActions.WriteInRtfText(FileActions.RtBox, "EXPECTED RESULT: " + expectedValue + " | TEST RESULT: " + testResult, "green", "Arial", 8);
                }
            }
            catch (Exception e)
            {
                FileActions.WriteInAFile("Exception: " + e, "blue", true, true, false);
                return false;
            }
            return true;
        }
    }
}
