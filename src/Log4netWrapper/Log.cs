/*
 * Implements ILog with no class interface of its own, so COM clients reach it only through ILog,
 * and every call goes to the one log4net logger given at construction.
 */
using System.Runtime.InteropServices;

namespace Log4netWrapper
{
    /// <summary>
    /// Writes each message through the log4net logger it wraps, at the level of the method called.
    /// </summary>
    [ComVisible(true)]
    [Guid("8a6d2e94-1b7c-4f53-a0e8-6c49d5b2f371")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class Log : ILog
    {
        /// <summary>
        /// The constructor does not check this for null, so a null logger fails on the first
        /// logging call.
        /// </summary>
        private readonly log4net.ILog m_log;

        public Log(log4net.ILog log)
        {
            m_log = log;
        }

        public void Debug(string message)
        {
            // Each method asks whether its level is enabled and writes only then, so messages
            // below the configured threshold stop here.
            if (m_log.IsDebugEnabled)
                m_log.Debug(message);
        }

        public void Info(string message)
        {
            if (m_log.IsInfoEnabled)
                m_log.Info(message);
        }

        public void Warn(string message)
        {
            if (m_log.IsWarnEnabled)
                m_log.Warn(message);
        }

        public void Error(string message)
        {
            if (m_log.IsErrorEnabled)
                m_log.Error(message);
        }

        public void Fatal(string message)
        {
            if (m_log.IsFatalEnabled)
                m_log.Fatal(message);
        }
    }
}
