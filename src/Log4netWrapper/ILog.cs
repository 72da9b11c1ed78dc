/*
 * Declares the COM-visible logging interface, with one method per level from Debug to Fatal, each
 * taking a single message string.
 */
using System.Runtime.InteropServices;

namespace Log4netWrapper
{
    /// <summary>
    /// The COM-visible logger that LogManager.GetLogger returns.
    /// </summary>
    [ComVisible(true)]
    [Guid("c3e1f7a2-6d48-4b1e-8c25-9f0a7d3b6e14")]
    public interface ILog
    {
        void Debug(string message);
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Fatal(string message);
    }
}
