/*
 * Checks ProxyTSACon without a service: the setting checks in Initialize, the checks in GetTSA,
 * rejected out-of-range settings and the message language. Each failure is told apart by its
 * HResult.
 */
using System;
using Dortelor;
using Xunit;
using Codes = Dortelor.ProxyTSAConException.HResultCodes;

public class ProxyTSAConTests
{
    /// <summary>
    /// Passes only if the action throws ProxyTSAConException whose HResult equals the code cast to
    /// int, and ProxyTSAServiceTests reuses it.
    /// </summary>
    internal static void AssertFails(Codes expected, Action action)
    {
        ProxyTSAConException ex = Assert.Throws<ProxyTSAConException>(action);
        Assert.Equal((int)expected, ex.HResult);
    }

    [Fact]
    public void InitializeChecksTheConnectionSettings()
    {
        ProxyTSACon con = new ProxyTSACon();
        // One object walks through the checks in turn: no address, a non-HTTP scheme, an address
        // with no host, then the two proxy-address failures.
        AssertFails(Codes.WS_ADDRESS_NOT_SET, con.Initialize);
        con.address = "ftp://localhost/ProxyTSA.svc";
        AssertFails(Codes.UNKNOWN_URI_SCHEME, con.Initialize);
        con.address = "http://";
        AssertFails(Codes.BAD_WS_ADDRESS_FORMAT, con.Initialize);

        con.address = "http://localhost/ProxyTSA.svc";
        con.InternetConnectionType = con.CONNECTION_PROXY;
        AssertFails(Codes.WEBPROXY_ADDRESS_NOT_SET, con.Initialize);
        con.WebProxyAddress = "http://";
        AssertFails(Codes.WEBPROXY_INIT_FAILED, con.Initialize);
    }

    [Fact]
    public void GetTSANeedsARequestAndInitialize()
    {
        ProxyTSACon con = new ProxyTSACon();
        // A null request gives BAD_PARAM before initialization, so that check comes ahead of the
        // initialization check.
        AssertFails(Codes.BAD_PARAM, () => con.GetTSA(null));
        AssertFails(Codes.NOT_INITIALIZED, () => con.GetTSA(new byte[] { 1 }));
    }

    [Fact]
    public void OutOfRangeSettingsKeepTheOldValue()
    {
        ProxyTSACon con = new ProxyTSACon();
        con.language = con.LANG_SK;
        // Setting 3 throws, and the old LANG_SK value stays. The same holds for the other two
        // settings with 5 and -1.
        AssertFails(Codes.BAD_PARAM, () => con.language = 3);
        Assert.Equal(con.LANG_SK, con.language);

        con.AuthenticationType = con.AUTH_BASIC;
        AssertFails(Codes.BAD_PARAM, () => con.AuthenticationType = 5);
        Assert.Equal(con.AUTH_BASIC, con.AuthenticationType);

        con.InternetConnectionType = con.CONNECTION_DIRECT;
        AssertFails(Codes.BAD_PARAM, () => con.InternetConnectionType = -1);
        Assert.Equal(con.CONNECTION_DIRECT, con.InternetConnectionType);
    }

    [Fact]
    public void MessagesAreInTheChosenLanguage()
    {
        ProxyTSACon con = new ProxyTSACon();
        string[] messages = new string[3];
        for (int lang = 0; lang < 3; lang++)
        {
            con.language = lang;
            // For languages 0, 1 and 2 the same failure is raised, and only its text changes:
            // Czech, Slovak, then English.
            messages[lang] = Assert.Throws<ProxyTSAConException>(() => con.GetTSA(new byte[] { 1 })).Message;
        }
        Assert.Equal("Knihovna nebyla inicializována.", messages[0]);
        Assert.Equal("Knižnica nebola inicializovaná.", messages[1]);
        Assert.Equal("Library was not initialized.", messages[2]);
    }
}
