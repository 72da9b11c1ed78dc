/*
 * Gives COM clients access to log4net: configuration comes from an XML file beside the host
 * executable and is watched for changes, and loggers are returned wrapped in Log, with unnamed
 * calling threads labelled by process and thread ids.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using log4net;
using log4net.Config;

namespace Log4netWrapper
{
    [ComVisible(true)]
    [Guid("207176e2-2a8c-49fc-b745-2c8c1d152880")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class LogManager : ILogManager
    {
        [DllImport("kernel32.dll", SetLastError = false)]
        static extern uint GetCurrentProcessId();
        [DllImport("kernel32.dll", SetLastError = false)]
        static extern uint GetCurrentThreadId();

        public void ConfigureAndWatch(String xmlConfigFile)
        {
            // A null or empty name falls back to the default file name, and the file is looked up
            // in the main module's folder rather than in the working directory.
            if (xmlConfigFile == null || xmlConfigFile == string.Empty)
            {
                xmlConfigFile = "log4net.config.xml";
            }
            FileInfo fileInfo = new FileInfo(Process.GetCurrentProcess().MainModule.FileName);
            fileInfo = new FileInfo(Path.Combine(fileInfo.DirectoryName, xmlConfigFile));
            if (!File.Exists(fileInfo.FullName))
            {
                throw new FileNotFoundException();
            }
            XmlConfigurator.ConfigureAndWatch(fileInfo);
        }

        public ILog GetLogger(string name)
        {
            try
            {
                Thread thread = Thread.CurrentThread;
                // Only unnamed threads are named, and any failure is swallowed so a logger is
                // still returned; process 1200, native thread 884 and managed id 5 give
                // 1200-884-5.
                if(thread.Name == null)
                {
                    thread.Name = string.Format("{0}-{1}-{2}", GetCurrentProcessId(), GetCurrentThreadId(), thread.ManagedThreadId);
                }
            }
            catch
            {
                // Intentionally left blank.
            }
            return new Log(log4net.LogManager.GetLogger(name));
        }
    }
}
