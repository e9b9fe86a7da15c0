using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using log4net;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    /// <summary>
    /// Reads an ISD file (the ini schema of a module, an XML file next to the module's .ahk) into
    /// the INISCHEMA classes.
    /// </summary>
    public class ISDLoader
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The serializer is built once per process, as building one is costly.
        /// </summary>
        private static XmlSerializer serializer = new XmlSerializer(typeof(INISCHEMA));

        /// <summary>
        /// Returns null when the file can't be read or isn't a valid ISD. The error is always
        /// logged, and with issueWarnings it is also put in the WarningBucket.
        /// </summary>
        public INISCHEMA loadISDFile(string isdFilePath, bool issueWarnings)
        {
            INISCHEMA schema = null;
            try
            {
                using (FileStream stream = new FileStream(isdFilePath, FileMode.Open, FileAccess.Read))
                {
                    schema = (INISCHEMA)serializer.Deserialize(stream);
                }
            }
            catch (Exception e)
            {
                // XmlSerializer wraps the real cause, which holds the useful message.
                string message = (e.InnerException != null) ? e.InnerException.Message : e.Message;
                logger.Error("Couldn't load ISD file " + isdFilePath + " : " + message);
                if (issueWarnings)
                    WarningBucket.getInstance().addWarning("ISD file " + isdFilePath + " is not valid : " + message);
            }
            return schema;
        }
    }
}
