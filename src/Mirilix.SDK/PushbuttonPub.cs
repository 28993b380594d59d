using System;
using System.IO;

namespace Mirilix.SDK
{
    /// <summary>
    /// What the plug-in's parts share: the log.
    /// </summary>
    public static class PushbuttonPub
    {
        public static readonly Logger log = new Logger(Path.Combine(Path.GetTempPath(), "Mirilix.Tab.log"));
    }

    /// <summary>
    /// Appends timestamped lines to a log file.
    /// </summary>
    public class Logger
    {
        private readonly string m_sPath;

        public Logger(string sPath)
        {
            m_sPath = sPath;
        }

        public void Log(string sWhere, string sMessage)
        {
            File.AppendAllText(m_sPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + sWhere + " " + sMessage + Environment.NewLine);
        }
    }
}
