/*
 * Checks LogManager from a configuration file to the written log line, and checks that a
 * configuration path that does not exist throws FileNotFoundException.
 */
using System;
using System.IO;
using Xunit;

public class LogManagerTests
{
    [Fact]
    public void ALoggerWritesThroughTheConfiguredFile()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        string logFile = Path.Combine(dir, "test.log");
        string config = Path.Combine(dir, "log4net.config.xml");
        // MinimalLock makes the appender hold the file only while it writes, so the test can read
        // it back, and the INFO root level lets the Info call through.
        File.WriteAllText(config,
            "<log4net><appender name='File' type='log4net.Appender.FileAppender'>" +
            "<file value='" + logFile + "' /><lockingModel type='log4net.Appender.FileAppender+MinimalLock' />" +
            "<layout type='log4net.Layout.PatternLayout'><conversionPattern value='%level %logger %message%newline' /></layout>" +
            "</appender><root><level value='INFO' /><appender-ref ref='File' /></root></log4net>");

        Log4netWrapper.LogManager manager = new Log4netWrapper.LogManager();
        manager.ConfigureAndWatch(config);
        manager.GetLogger("LogManagerTests").Info("line from the test");

        // The pattern gives level, logger name and message, each separated by a space.
        Assert.Contains("INFO LogManagerTests line from the test", File.ReadAllText(logFile));
    }

    [Fact]
    public void AMissingConfigurationFileThrows()
    {
        string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "log4net.config.xml");
        // The path lies in a new random directory, so neither the directory nor the file exists.
        Assert.Throws<FileNotFoundException>(() => new Log4netWrapper.LogManager().ConfigureAndWatch(missing));
    }
}
