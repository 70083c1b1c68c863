/*
 * Turns one logged action into a text block: a timestamp line, the action, the input and output
 * text, and a row of asterisks as a separator.
 */
using System.Text;
namespace EnterpriseFramework.Security.Common
{
    public class LogFormer
    {

        public LogFormer()
        {

        }


        public string FormatLog(string inParams, string outParams, string action)
        {
            StringBuilder logger = new StringBuilder();
            // No separator follows "Date Time", and DateTime.Now is formatted in the current
            // culture.
            logger.AppendLine("Date Time"+System.DateTime.Now.ToString());
            logger.AppendLine("Action:" + action);
            logger.AppendLine("input parameters");
            logger.AppendLine(inParams);
            logger.AppendLine("output parameters");
            logger.AppendLine(outParams);
            logger.AppendLine("************");


            string output = logger.ToString();
            return output;
        }
    }
}
