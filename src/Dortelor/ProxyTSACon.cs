/*
 * Wraps a SOAP client behind a COM-visible object whose settings are plain properties. Callers set
 * the address, connection type, authentication and credentials, call Initialize to build and open
 * the channel, then pass a request byte array to GetTSA and get the response bytes back. Setters
 * that change how the channel is built close or abort any current client through UnInitialize, so
 * Initialize must run again after any of them before GetTSA succeeds. username and client travel
 * with each request and language only picks the error-message language, so changing them keeps the
 * channel. Validation and call failures surface as ProxyTSAConException with a code from
 * HResultCodes.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Reflection;
using System.ServiceModel;
using System.Security.Principal;
using System.Text;

using System.Resources;
using System.Security;

using log4net;

namespace Dortelor
{

    /// <summary>
    /// COM clients create this class through the fixed GUID and reach it only through the
    /// IProxyTSACon interface, since ClassInterfaceType.None generates no class interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("534595F1-82B4-4C05-AF56-107DDD7FECBE")]

    public class ProxyTSACon : IProxyTSACon
    {
        /// <summary>
        /// One logger for the class; log calls check the level first, so format arguments are built
        /// only when that level is on.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // constants
        internal const int CONST_LANG_CZ = 0;
        internal const int CONST_LANG_SK = 1;
        internal const int CONST_LANG_EN = 2;

        /// <summary>
        /// Read-only mirrors of the constants, so callers outside the assembly can pass the right
        /// numbers to language, InternetConnectionType and AuthenticationType; the language
        /// constants are internal because ProxyTSAConException also reads them.
        /// </summary>
        public int LANG_CZ { get { return CONST_LANG_CZ; } }
        public int LANG_SK { get { return CONST_LANG_SK; } }
        public int LANG_EN { get { return CONST_LANG_EN; } }


        /// <summary>
        /// DIRECT turns off the proxy for the binding, PROXY installs WebProxyAddress as the
        /// process default proxy, and DEFAULT uses whatever default proxy is already in place.
        /// </summary>
        const int CONST_CONNECTION_DEFAULT = 0;
        const int CONST_CONNECTION_DIRECT  = 1;
        const int CONST_CONNECTION_PROXY   = 2;

        public int CONNECTION_DEFAULT { get { return CONST_CONNECTION_DEFAULT; } }
        public int CONNECTION_DIRECT { get { return CONST_CONNECTION_DIRECT; } }
        public int CONNECTION_PROXY { get { return CONST_CONNECTION_PROXY; } }

        /// <summary>
        /// Mapped in Initialize to an HTTP transport credential type; KERBEROS maps to Windows.
        /// </summary>
        const int CONST_AUTH_NONE     = 0;
        const int CONST_AUTH_BASIC    = 1;
        const int CONST_AUTH_DIGEST   = 2;
        const int CONST_AUTH_NTLM     = 3;
        const int CONST_AUTH_KERBEROS = 4;

        public int AUTH_NONE { get { return CONST_AUTH_NONE; } }
        public int AUTH_BASIC { get { return CONST_AUTH_BASIC; } }
        public int AUTH_DIGEST { get { return CONST_AUTH_DIGEST; } }
        public int AUTH_NTLM { get { return CONST_AUTH_NTLM; } }
        public int AUTH_KERBEROS { get { return CONST_AUTH_KERBEROS; } }

        // vnitřni data
        string m_username;
        string m_client;
        string m_address;
        /// <summary>
        /// Applied in Initialize only when AuthenticationType is not NONE and both WSusername and
        /// WSpassword are non-null; WSdomain may stay null.
        /// </summary>
        string m_WSusername;
        string m_WSpassword;
        string m_WSdomain;
        /// <summary>
        /// When true and authentication is NTLM or KERBEROS, the default network credentials
        /// replace WSusername and WSpassword.
        /// </summary>
        bool   m_useDefaultCredentials;

        /// <summary>
        /// Read only when InternetConnectionType is PROXY; the proxy username and password are
        /// applied only if both are non-null.
        /// </summary>
        string m_WebProxyAddress;
        string m_WebProxyUsername;
        string m_WebProxyPassword;

        /// <summary>
        /// True only after Initialize reaches the end. Every setter that affects the channel clears
        /// it through UnInitialize, and a failed GetTSA clears it when it aborts the channel.
        /// </summary>
        bool m_initiated;

        /// <summary>
        /// Owned channel: Initialize replaces it, and UnInitialize closes or aborts it and sets it
        /// to null.
        /// </summary>
        ProxyTSAClient m_WSclient;

        /// <summary>
        /// All three start at 0, so a fresh object gives Czech messages, the default connection and
        /// no authentication.
        /// </summary>
        int m_language;
        int m_internetConnectionType;
        int m_AuthenticationType;

        // vlastnosti - public
        public string username
        {
            get
            {
                // Getters turn null into an empty string, but the field stays null, and GetTSA
                // sends the field, not this property.
                if (m_username == null)
                    return string.Empty;
                return m_username;
            }
            set
            {
                // No UnInitialize here: username and client are sent with each GetTSA call, so the
                // open channel stays valid.
                m_username = value;
                if (log.IsDebugEnabled)
                    log.DebugFormat("m_username={0}", m_username);
            }
        }
        public string client
        {
            get
            {
                if (m_client == null)
                    return string.Empty;
                return m_client;
            }
            set
            {
                m_client = value;
                if (log.IsDebugEnabled)
                    log.DebugFormat("m_client={0}", m_client);
            }
        }
        public string address
        {
            get
            {
                if (m_address == null)
                    return string.Empty;
                return m_address;
            }
            set
            {
                // Clears the channel before storing the new value, so GetTSA fails with
                // NOT_INITIALIZED until Initialize runs again.
                UnInitialize();
                m_address = value;
                if (log.IsDebugEnabled)
                    log.DebugFormat("m_address={0}", m_address);
            }
        }

        public string WSusername
        {
            get
            {
                if (m_WSusername == null)
                    return string.Empty;
                return m_WSusername;
            }
            set
            {
                UnInitialize();
                m_WSusername = value;
                if (log.IsDebugEnabled)
                    log.DebugFormat("m_WSusername={0}", m_WSusername);
            }
        }

        /// <summary>
        /// Write-only; the debug log shows only whether the value is null.
        /// </summary>
        public string WSpassword
        {
            set
            {
                UnInitialize();
                m_WSpassword = value;
                if (log.IsDebugEnabled)
                    log.DebugFormat("m_WSpassword={0}", (m_WSpassword == null) ? "<NULL>" : "****");
            }
        }
        public string WSdomain
        {
            get
            {
                if (m_WSdomain == null)
                    return string.Empty;
                return m_WSdomain;
            }
            set
            {
                UnInitialize();
                m_WSdomain = value;
                if (log.IsDebugEnabled)
                    log.DebugFormat("m_WSdomain={0}", m_WSdomain);
            }
        }
        public bool useDefaultCredentials
        {
            get
            {
                return m_useDefaultCredentials;
            }
            set
            {
                UnInitialize();
                m_useDefaultCredentials = value;
                if (log.IsDebugEnabled)
                    log.DebugFormat("m_useDefaultCredentials={0}", m_useDefaultCredentials);
            }
        }

        public string WebProxyAddress
        {
            get
            {
                if (m_WebProxyAddress == null)
                    return string.Empty;
                return m_WebProxyAddress;
            }
            set
            {
                UnInitialize();
                m_WebProxyAddress = value;
                if (log.IsDebugEnabled)
                    log.DebugFormat("m_WebProxyAddress={0}", m_WebProxyAddress);
            }
        }
        public string WebProxyUsername
        {
            get
            {
                if (m_WebProxyUsername == null)
                    return string.Empty;
                return m_WebProxyUsername;
            }
            set
            {
                UnInitialize();
                m_WebProxyUsername = value;
                if (log.IsDebugEnabled)
                    log.DebugFormat("m_WebProxyUsername={0}", m_WebProxyUsername);
            }
        }
        public string WebProxyPassword
        {
            set
            {
                UnInitialize();
                m_WebProxyPassword = value;
                if (log.IsDebugEnabled)
                    log.DebugFormat("m_WebProxyPassword={0}", (m_WebProxyPassword == null) ? "<NULL>" : "****");
            }
        }

        public int language
        {
            get
            {
                return m_language;
            }
            set
            {
                // Accepts 0 to 2; anything else throws BAD_PARAM and keeps the old language. No
                // UnInitialize, because language affects only error messages.
                if (value < CONST_LANG_CZ || value > CONST_LANG_EN)
                {
                    if (log.IsErrorEnabled)
                        log.ErrorFormat("Bad language value={0}", value);
                    HandleError(ProxyTSAConException.HResultCodes.BAD_PARAM);
                }
                else
                {
                    m_language = value;
                    if (log.IsDebugEnabled)
                        log.DebugFormat("m_language={0}", m_language);
                }
            }
        }

        public int InternetConnectionType
        {
            get
            {
                return m_internetConnectionType;
            }

            set
            {
                // Out-of-range values throw before UnInitialize, so a rejected value leaves the
                // current channel open.
                if (value < CONST_CONNECTION_DEFAULT || value > CONST_CONNECTION_PROXY)
                {
                    if (log.IsErrorEnabled)
                        log.ErrorFormat("Bad internet connection type value={0}", value);
                    HandleError(ProxyTSAConException.HResultCodes.BAD_PARAM);
                }
                else
                {
                    UnInitialize();
                    m_internetConnectionType = value;
                    if (log.IsDebugEnabled)
                        log.DebugFormat("m_internetConnectionType={0}", m_internetConnectionType);
                }
            }
        }

        public int AuthenticationType
        {
            get
            {
                return m_AuthenticationType;
            }

            set
            {
                // Accepts 0 to 4; for example 5 throws BAD_PARAM and the channel is kept.
                if (value < CONST_AUTH_NONE || value > CONST_AUTH_KERBEROS)
                {
                    if (log.IsErrorEnabled)
                        log.ErrorFormat("Bad authentication type value={0}", value);
                    HandleError(ProxyTSAConException.HResultCodes.BAD_PARAM);
                }
                else
                {
                    UnInitialize();
                    m_AuthenticationType = value;
                    if (log.IsDebugEnabled)
                        log.DebugFormat("m_authenticationType={0}", m_AuthenticationType);
                }
            }
        }

        /// <summary>
        /// Never returns. It logs the code in hex (BAD_PARAM shows as 80040509), then throws
        /// ProxyTSAConException with a message in the current language.
        /// </summary>
        private void  HandleError(ProxyTSAConException.HResultCodes hresult)
        {
             if (log.IsErrorEnabled)
                log.ErrorFormat("Returning error. HResult={0}", hresult.ToString("X"));
            throw new ProxyTSAConException(hresult, m_language);
        }

        // konstruktor
        public ProxyTSACon()
		{
            // Only logs assembly and system details; every setting keeps its default, so at least
            // address must be set before Initialize.
            if (log.IsInfoEnabled)
            {
                AssemblyName assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName();

                log.InfoFormat("Logging initiated ({0}, version: {1})", assemblyName.Name, assemblyName.Version.ToString());

                // Log some information about the system.
                string strSysInfo = Environment.NewLine +
                                    "--------------------------------------------" +
                                    Environment.NewLine +
                                    "OS version: " + Environment.OSVersion.ToString() +
                                    Environment.NewLine +
                                    ".NET version: " + Environment.Version.ToString() +
                                    Environment.NewLine +
                                    "--------------------------------------------";

                log.InfoFormat("System information: {0}", strSysInfo);
            }
		}

        // inicializuje obalku
        public void Initialize()
        {
             if (log.IsInfoEnabled)
                log.Info("Entering <Initialize>");

            // Releases the previous client first: an initialized one is closed and dropped,
            // otherwise a leftover one, for example from a failed Open, is aborted.
            if (m_initiated)
            {
                if (m_WSclient != null)
                {
                    m_WSclient.Close();
                    m_WSclient = null;
                }
                m_initiated = false;
            }
            else if (m_WSclient != null)
                m_WSclient.Abort();

            // Validation runs after the old client is released, so a failed Initialize also leaves
            // the object uninitialized.
            if (m_address == null)
            {
               if (log.IsErrorEnabled)
                    log.Error("Web service address not set!");
                HandleError(ProxyTSAConException.HResultCodes.WS_ADDRESS_NOT_SET);
            }
            // PROXY mode requires WebProxyAddress; the other modes ignore it.
            if (m_internetConnectionType == CONST_CONNECTION_PROXY && m_WebProxyAddress == null)
            {
                if (log.IsErrorEnabled)
                    log.Error("WebProxy address not set");
                HandleError(ProxyTSAConException.HResultCodes.WEBPROXY_ADDRESS_NOT_SET);
            }
            bool bHTTPS = false;
            try
            {
               Uri uri = new Uri(m_address);
               if (uri.Scheme == Uri.UriSchemeHttps)
                   bHTTPS = true;
               else if (uri.Scheme == Uri.UriSchemeHttp)
                   bHTTPS = false;
               else
               {
               if (log.IsErrorEnabled)
                    log.ErrorFormat("Unknown URI scheme : {0}, address={1}",uri.Scheme, m_address);
                   HandleError(ProxyTSAConException.HResultCodes.UNKNOWN_URI_SCHEME);
               }
            }
            catch (UriFormatException ex)
            {
               if (log.IsErrorEnabled)
                    log.Error(ex);
                HandleError(ProxyTSAConException.HResultCodes.BAD_WS_ADDRESS_FORMAT);
            }


            if (m_internetConnectionType == CONST_CONNECTION_PROXY)
            {
                if (log.IsDebugEnabled)
                    log.Debug("Setting up proxy connection");
                try
                {
                    // WebRequest.DefaultWebProxy is process-wide, so this proxy also serves other
                    // code in the process and stays in place after UnInitialize. Any failure here,
                    // such as a malformed proxy URI, becomes WEBPROXY_INIT_FAILED.
                    WebRequest.DefaultWebProxy = new WebProxy(new Uri(m_WebProxyAddress));
                    if (m_WebProxyUsername != null && m_WebProxyPassword != null)
                    {
                        if (log.IsDebugEnabled)
                            log.DebugFormat("Web proxy credentials set. m_WebProxyUsername={0}, m_WebProxyPassword={1}", m_WebProxyUsername, "****");
                        WebRequest.DefaultWebProxy.Credentials = new NetworkCredential(m_WebProxyUsername, m_WebProxyPassword);
                    }
                }
                catch (Exception ex)
                {
                    if (log.IsErrorEnabled)
                        log.Error(ex);
                    HandleError(ProxyTSAConException.HResultCodes.WEBPROXY_INIT_FAILED);
                }
            }

            // Adds TLS 1.0, 1.1 and 1.2 to the process-wide protocol set with |=, keeping any
            // protocols already enabled.
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls
                                                               | System.Net.SecurityProtocolType.Tls11
                                                               | System.Net.SecurityProtocolType.Tls12;


            
            BasicHttpBinding connectionBinding = new BasicHttpBinding();
            // Send, open and close may each take up to one minute, and receiving up to ten;
            // messages are buffered UTF-8 text.
            connectionBinding.SendTimeout = TimeSpan.FromMinutes(1);
            connectionBinding.OpenTimeout = TimeSpan.FromMinutes(1);
            connectionBinding.CloseTimeout = TimeSpan.FromMinutes(1);
            connectionBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);
            connectionBinding.AllowCookies = false;
            connectionBinding.BypassProxyOnLocal = false;
            connectionBinding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
            connectionBinding.MessageEncoding = WSMessageEncoding.Text;
            connectionBinding.TextEncoding = System.Text.Encoding.UTF8;
            connectionBinding.TransferMode = TransferMode.Buffered;


            connectionBinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;           

            // DIRECT bypasses any proxy; DEFAULT and PROXY both use WebRequest.DefaultWebProxy,
            // which PROXY mode has just set above.
            if (m_internetConnectionType == CONST_CONNECTION_DIRECT)
            {                
                connectionBinding.UseDefaultWebProxy = false;
            }
            else
            {                
                connectionBinding.UseDefaultWebProxy = true;
            }

            // https gives Transport. http gives TransportCredentialOnly when an authentication
            // type is chosen, else None.
            if(bHTTPS)
                connectionBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            else if (m_AuthenticationType != CONST_AUTH_NONE)
                connectionBinding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;
            else
                connectionBinding.Security.Mode = BasicHttpSecurityMode.None;

            

            // Values outside 0 to 4 cannot reach here, because the AuthenticationType setter
            // rejects them.
            switch (m_AuthenticationType)
            {
                case CONST_AUTH_NONE:
                    connectionBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                    break;
                case CONST_AUTH_BASIC:
                    connectionBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
                    break;
                case CONST_AUTH_DIGEST:
                    connectionBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Digest;
                    break;
                case CONST_AUTH_NTLM:
                    connectionBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
                    break;
                case CONST_AUTH_KERBEROS:
                    connectionBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                    break;
            }

            if (log.IsDebugEnabled)
                log.DebugFormat("HTTPS= {0}", (bHTTPS) ? "yes" : "no");

            // The binding is fixed into the client here, so later setter changes need a new
            // Initialize. AllowNtlm lets Windows authentication fall back to NTLM.
            m_WSclient = new ProxyTSAClient(connectionBinding, new EndpointAddress(m_address));
            m_WSclient.ClientCredentials.Windows.AllowNtlm = true;

            // Default network credentials are used only for NTLM and KERBEROS; with other types
            // useDefaultCredentials is ignored and the manual branch runs.
            if (m_useDefaultCredentials && (m_AuthenticationType == CONST_AUTH_KERBEROS || m_AuthenticationType == CONST_AUTH_NTLM))
            {
                m_WSclient.ClientCredentials.Windows.ClientCredential = CredentialCache.DefaultNetworkCredentials;
                if (log.IsDebugEnabled)
                    log.DebugFormat("Web service client credentials set to default network credentials. username={0}, domain={1}", m_WSclient.ClientCredentials.Windows.ClientCredential.UserName, m_WSclient.ClientCredentials.Windows.ClientCredential.Domain);
            }
            else
            {
                // Each authentication type fills its own credential slot, and NONE fills none.
                if (m_WSusername != null && m_WSpassword != null)
                {
                    if (log.IsDebugEnabled)
                        log.DebugFormat("Web service client credentials set manually. m_WSusername={0}, m_WSdomain={1}", m_WSusername, m_WSdomain);
                    if (m_AuthenticationType == CONST_AUTH_KERBEROS || m_AuthenticationType == CONST_AUTH_NTLM)
                    {
                        m_WSclient.ClientCredentials.Windows.ClientCredential.Domain = m_WSdomain;
                        m_WSclient.ClientCredentials.Windows.ClientCredential.UserName = m_WSusername;
                        m_WSclient.ClientCredentials.Windows.ClientCredential.Password = m_WSpassword;
                    }
                    else if (m_AuthenticationType == CONST_AUTH_DIGEST)
                    {
                        m_WSclient.ClientCredentials.HttpDigest.ClientCredential.UserName = m_WSusername;
                        m_WSclient.ClientCredentials.HttpDigest.ClientCredential.Password = m_WSpassword;
                        m_WSclient.ClientCredentials.HttpDigest.ClientCredential.Domain = m_WSdomain;
                        // Delegation lets the service use the caller's identity when it calls
                        // other servers.
                        m_WSclient.ClientCredentials.HttpDigest.AllowedImpersonationLevel = TokenImpersonationLevel.Delegation;
                    }
                    else if (m_AuthenticationType == CONST_AUTH_BASIC)
                    {
                        m_WSclient.ClientCredentials.UserName.UserName = m_WSusername;
                        m_WSclient.ClientCredentials.UserName.Password = m_WSpassword;
                    }
                }
            }
            // If Open throws, the exception reaches the caller unmapped and m_initiated stays
            // false; the next Initialize or UnInitialize aborts the client left in m_WSclient.
            m_WSclient.Open();

            m_initiated = true;
        }

        // odinicializuje obalku
        public void UnInitialize()
        {
            if (log.IsInfoEnabled)
                log.Info("Entering <UnInitialize>");

            // Only an opened client is closed. Created or faulted clients are aborted. This is
            // safe to call repeatedly, which the setters rely on.
            if (m_WSclient != null)
            {
                if (m_WSclient.State == CommunicationState.Opened)
                    m_WSclient.Close();
                else
                    m_WSclient.Abort();
                m_WSclient = null;
            }
            m_initiated = false;
        }

        public byte[] GetTSA(byte[] TSARequest)
        {
            if (log.IsInfoEnabled)
                log.Info("Entering <GetTSA>");

            // HandleError throws, so execution never gets past these checks with a null request or
            // no channel.
            if (TSARequest == null)
            {
               if (log.IsErrorEnabled)
                    log.Error("Bad parameter - TSARequest is null");
                HandleError(ProxyTSAConException.HResultCodes.BAD_PARAM);
            }
            if (!m_initiated)
            {
                if (log.IsErrorEnabled)
                    log.Error("Library not initialized");
                HandleError(ProxyTSAConException.HResultCodes.NOT_INITIALIZED);
            }

        
            try
            {
                if (log.IsDebugEnabled)
                    log.DebugFormat("Parameters: m_username={0}, m_client={1}, TSARequest length={2}", m_username, m_client, TSARequest.Length);

                // Sends m_username and m_client as stored, so unset values go as null, not the
                // empty string the properties return.
                byte[] result = m_WSclient.GetTSA(m_username, m_client, TSARequest);

                if (log.IsDebugEnabled)
                    log.DebugFormat("Answer received, length={0}", result.Length);

                return result;
            }
            catch (EndpointNotFoundException ex)
            {
                // The more specific WCF exceptions are caught before CommunicationException, from
                // which they derive. Each handler aborts the channel and clears m_initiated before
                // throwing the mapped code, so Initialize must be called again.
                if (log.IsErrorEnabled)
                    log.Error(ex);
                m_WSclient.Abort();
                m_initiated = false;
                HandleError(ProxyTSAConException.HResultCodes.WS_ENDPOINT_NOT_FOUND);
            }
            catch (System.TimeoutException ex)
            {
                // TimeoutException does not derive from CommunicationException, so its place in
                // this order does not matter.
                if (log.IsErrorEnabled)
                    log.Error(ex);
                m_WSclient.Abort();
                m_initiated = false;
                HandleError(ProxyTSAConException.HResultCodes.TIMEOUT_EXPIRED);
            }
            catch (FaultException ex)
            {
                if (log.IsErrorEnabled)
                    log.Error(ex);
                m_WSclient.Abort();
                m_initiated = false;
                HandleError(ProxyTSAConException.HResultCodes.PROXY_FAULT);
            }
            catch (System.ServiceModel.Security.MessageSecurityException ex)
            {
                if (log.IsErrorEnabled)
                    log.Error(ex);
                m_WSclient.Abort();
                m_initiated = false;
                HandleError(ProxyTSAConException.HResultCodes.AUTHENTICATION_FAILED);
            }
            catch(System.ServiceModel.Security.SecurityAccessDeniedException ex)
            {
                if (log.IsErrorEnabled)
                    log.Error(ex);
                m_WSclient.Abort();
                m_initiated = false;
                HandleError(ProxyTSAConException.HResultCodes.ACCESS_DENIED);
            }
            catch (CommunicationException ex)
            {
                if (log.IsErrorEnabled)
                    log.Error(ex);
                m_WSclient.Abort();
                m_initiated = false;
                HandleError(ProxyTSAConException.HResultCodes.COMMUNICATION_ERROR);
            }
            catch (Exception ex)
            {
                // Anything not matched above maps to INTERNAL_ERROR, with the same abort and
                // reset.
                if (log.IsErrorEnabled)
                    log.Error(ex);
                m_WSclient.Abort();
                m_initiated = false;
                HandleError(ProxyTSAConException.HResultCodes.INTERNAL_ERROR);
            }
        
         // Not reached: each catch ends in HandleError, which always throws, but C# still needs a
         // return on this path.
         return null;
        }
    }
}
