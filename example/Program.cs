using System;
using System.IO;
using Dortelor;
using Log4netWrapper;

// Uses both parts as a COM client does: configures logging, connects to the ProxyTSA service,
// sends an RFC 3161 request file and writes the reply.
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 5)
        {
            Console.Error.WriteLine("usage: Example.exe address username client request.tsq reply.tsr [language 0|1|2]");
            return 2;
        }
        LogManager logManager = new LogManager();
        // Under Mono the host executable is mono itself, so the configuration is passed by its absolute path.
        logManager.ConfigureAndWatch(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config.xml"));
        ILog log = logManager.GetLogger("Example");

        ProxyTSACon con = new ProxyTSACon();
        try
        {
            if (args.Length > 5)
                con.language = int.Parse(args[5]);
            con.address = args[0];
            con.username = args[1];
            con.client = args[2];
            con.Initialize();
            byte[] reply = con.GetTSA(File.ReadAllBytes(args[3]));
            File.WriteAllBytes(args[4], reply);
            log.Info(string.Format("Reply of {0} bytes written to {1}", reply.Length, args[4]));
            return 0;
        }
        catch (ProxyTSAConException ex)
        {
            Console.Error.WriteLine("Error 0x{0:X8}: {1}", ex.HResult, ex.Message);
            return 1;
        }
        finally
        {
            con.UnInitialize();
        }
    }
}
