/*
 * Logger that checks the permissionLog app setting before every write and turns lists of input and
 * output objects into one formatted text block. Each object is serialized with ParamSerializer
 * onto its own line, LogFormer wraps the result, and the text goes to the inherited file or
 * database writer, with or without a user. SecurityLoggerFactory exposes one shared instance
 * through both logger interfaces.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Common
{
    public class SecurityLogger : Logger,IFileLogger ,IDbLogger 
    {
        private LogFormer former;
        public SecurityLogger()
        {
            
            
            
            former = new LogFormer();
        }

        /// <summary>
        /// Returns the raw setting, or "False" when it is missing. Callers compare the result to
        /// "True" exactly, so "true" or "TRUE" leaves logging off.
        /// </summary>
        private string HasLogger()
        {
            string hasLog = "False";
            hasLog = System.Configuration.ConfigurationSettings.AppSettings["permissionLog"];
            if(hasLog==null)
                hasLog="False";
            return hasLog;
        }

        #region IDbLogger Members

        public void LogToDb(List<object> inputs, List<object> outputs, string action)
        {
            if(HasLogger()=="True")
               writeToDb(CreateLog(inputs, outputs, action));
        }

        #endregion


        #region IFileLogger Members
      

        public void LogToFile(List<object> inputs, List<object> outputs, string action)
        {
            if (HasLogger() == "True")
                writeToFile(CreateLog(inputs, outputs, action));
        }

        #endregion

        public void LogToFile(List<object> inputs, List<object> outputs, string action, Data.User user)
        {
            if (HasLogger() == "True")
                writeToFile(CreateLog(inputs, outputs, action),user);
        }

        public void LogToDb(List<object> inputs, List<object> outputs, string action, Data.User user)
        {
            if (HasLogger() == "True")
                writeToDb(CreateLog(inputs, outputs, action),user);
        }

        private string CreateLog(List<object> inputs,List<object> outputs,string action)
        {
            StringBuilder builderInput = new StringBuilder();
            StringBuilder builderOutput = new StringBuilder();

            ParamSerializer serializer = new ParamSerializer();

            LogFormer formater =new LogFormer();

            // Empty lists yield empty sections under the input and output headings.
            foreach (object input in inputs)
                builderInput.AppendLine(serializer.Serialize(input));
            foreach (object output in outputs)
                builderOutput.AppendLine(serializer.Serialize(output));

            return formater.FormatLog(builderInput.ToString(),
                builderOutput.ToString(), action);

        }
    }
}
