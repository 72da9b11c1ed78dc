using System;
using System.Runtime.InteropServices;

namespace Log4netWrapper
{
    /// <summary>
    /// The COM interface of LogManager: configures log4net and hands out loggers.
    /// </summary>
    [ComVisible(true)]
    [Guid("5b0a4c1e-8f3d-4e62-9a71-2d6c3f8e4b90")]
    public interface ILogManager
    {
        void ConfigureAndWatch(String xmlConfigFile);

        ILog GetLogger(string name);
    }
}
