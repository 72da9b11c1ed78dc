using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;
using System.ServiceModel;
using Dortelor;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Tsp;
using Xunit;
using Codes = Dortelor.ProxyTSAConException.HResultCodes;

public class ProxyTSAServiceFixture : IDisposable
{
    public readonly string Address = LoopbackAddress();
    readonly ServiceHost m_host;

    public ProxyTSAServiceFixture()
    {
        m_host = ProxyTSA.ProxyTSAService.Start(Address);
    }

    /// <summary>
    /// An address on a loopback port that nothing listens on yet.
    /// </summary>
    public static string LoopbackAddress()
    {
        // Port 0 lets the operating system pick a free port. The listener stops at once, which
        // frees the port for the service, or leaves it with nothing listening.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return "http://localhost:" + port + "/ProxyTSA.svc";
    }

    public void Dispose()
    {
        m_host.Close();
    }
}

public class ProxyTSAServiceTests : IClassFixture<ProxyTSAServiceFixture>
{
    readonly ProxyTSACon m_con = new ProxyTSACon();

    public ProxyTSAServiceTests(ProxyTSAServiceFixture service)
    {
        m_con.address = service.Address;
        m_con.username = "alice";
        m_con.client = "desk1";
        m_con.Initialize();
    }

    [Fact]
    public void GetTSAReturnsAGrantedTimeStamp()
    {
        byte[] digest = SHA256.Create().ComputeHash(new byte[] { 1, 2, 3 });
        TimeStampRequestGenerator generator = new TimeStampRequestGenerator();
        generator.SetCertReq(true);
        // Validate below checks the reply against this request, including its nonce of 42, and
        // status 0 means granted in RFC 3161.
        TimeStampRequest request = generator.Generate(TspAlgorithms.Sha256, digest, BigInteger.ValueOf(42));

        TimeStampResponse response = new TimeStampResponse(m_con.GetTSA(request.GetEncoded()));

        Assert.Equal(0, response.Status);
        response.Validate(request);
        Assert.Equal(digest, response.TimeStampToken.TimeStampInfo.GetMessageImprintDigest());
    }

    [Fact]
    public void ARequestThatIsNoTimeStampReqIsAProxyFaultAndNeedsInitialize()
    {
        ProxyTSAConTests.AssertFails(Codes.PROXY_FAULT, () => m_con.GetTSA(new byte[] { 1, 2, 3 }));
        ProxyTSAConTests.AssertFails(Codes.NOT_INITIALIZED, () => m_con.GetTSA(new byte[] { 1, 2, 3 }));
    }

    [Fact]
    public void NothingListeningIsEndpointNotFound()
    {
        m_con.address = ProxyTSAServiceFixture.LoopbackAddress();
        m_con.Initialize();
        ProxyTSAConTests.AssertFails(Codes.WS_ENDPOINT_NOT_FOUND, () => m_con.GetTSA(new byte[] { 1 }));
    }

    [Fact]
    public void ProxyModeSendsTheRequestToTheWebProxy()
    {
        // This listener plays the web proxy: it reads one request line, then closes without
        // replying, which makes GetTSA throw.
        TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        IWebProxy saved = WebRequest.DefaultWebProxy;
        try
        {
            // This host is never contacted, because a request sent through a proxy names the full
            // target URI in its request line.
            m_con.address = "http://tsa.example/ProxyTSA.svc";
            m_con.InternetConnectionType = m_con.CONNECTION_PROXY;
            m_con.WebProxyAddress = "http://localhost:" + ((IPEndPoint)proxy.LocalEndpoint).Port + "/";
            m_con.Initialize();
            string requestLine = null;
            System.Threading.Thread accept = new System.Threading.Thread(() =>
            {
                using (TcpClient connection = proxy.AcceptTcpClient())
                    requestLine = new StreamReader(connection.GetStream()).ReadLine();
            });
            accept.Start();
            Assert.Throws<ProxyTSAConException>(() => m_con.GetTSA(new byte[] { 1 }));
            // The wait is capped at 30 seconds, and if no connection came, requestLine stays null
            // and the assert fails.
            accept.Join(TimeSpan.FromSeconds(30));
            Assert.Equal("POST http://tsa.example/ProxyTSA.svc HTTP/1.1", requestLine);
        }
        finally
        {
            // The process-wide default proxy is restored whatever happened, so this test's proxy
            // mode cannot reach later tests.
            WebRequest.DefaultWebProxy = saved;
            proxy.Stop();
        }
    }

    [Fact]
    public void SettingTheAddressDropsTheChannel()
    {
        // Assigning even the same address is enough to make GetTSA report NOT_INITIALIZED.
        m_con.address = m_con.address;
        ProxyTSAConTests.AssertFails(Codes.NOT_INITIALIZED, () => m_con.GetTSA(new byte[] { 1 }));
    }
}
