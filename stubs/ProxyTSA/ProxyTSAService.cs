// Stand-in for the ProxyTSA web service: hosts the project's own IProxyTSA contract with
// ServiceHost and BasicHttpBinding, and answers each RFC 3161 request as a time-stamping
// authority would, with a key and self-signed certificate made at start.
using System;
using System.ServiceModel;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace ProxyTSA
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class ProxyTSAService : IProxyTSA
    {
        // An arbitrary policy OID for the stand-in's tokens.
        const string TSA_POLICY = "1.3.6.1.4.1.99999.1";

        readonly TimeStampResponseGenerator m_responseGenerator;
        long m_serial;

        public ProxyTSAService()
        {
            RsaKeyPairGenerator keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair keys = keyGenerator.GenerateKeyPair();

            X509Name name = new X509Name("CN=ProxyTSA stand-in");
            X509V3CertificateGenerator certificateGenerator = new X509V3CertificateGenerator();
            certificateGenerator.SetSerialNumber(BigInteger.One);
            certificateGenerator.SetIssuerDN(name);
            certificateGenerator.SetSubjectDN(name);
            certificateGenerator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certificateGenerator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            certificateGenerator.SetPublicKey(keys.Public);
            certificateGenerator.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.id_kp_timeStamping));
            X509Certificate certificate = certificateGenerator.Generate(new Asn1SignatureFactory("SHA256WithRSA", keys.Private));

            TimeStampTokenGenerator tokenGenerator = new TimeStampTokenGenerator(keys.Private, certificate, TspAlgorithms.Sha256, TSA_POLICY);
            tokenGenerator.SetCertificates(CollectionUtilities.CreateStore(new[] { certificate }));
            m_responseGenerator = new TimeStampResponseGenerator(tokenGenerator, TspAlgorithms.Allowed);
        }

        public byte[] GetTSA(string username, string client, byte[] timestampRequest)
        {
            Console.WriteLine("GetTSA username={0} client={1} request length={2}", username, client, timestampRequest == null ? 0 : timestampRequest.Length);
            TimeStampRequest request;
            try
            {
                request = new TimeStampRequest(timestampRequest);
            }
            catch (Exception ex)
            {
                throw new FaultException("Not an RFC 3161 TimeStampReq: " + ex.Message);
            }
            return m_responseGenerator.Generate(request, BigInteger.ValueOf(++m_serial), DateTime.UtcNow).GetEncoded();
        }

        /// <summary>
        /// Opens a host for a new service at the address, e.g. http://localhost:8080/ProxyTSA.svc.
        /// </summary>
        public static ServiceHost Start(string address)
        {
            ServiceHost host = new ServiceHost(new ProxyTSAService());
            host.AddServiceEndpoint(typeof(IProxyTSA), new BasicHttpBinding(), address);
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ProxyTSA.exe http://localhost:8080/ProxyTSA.svc");
                Environment.Exit(2);
            }
            using (ServiceHost host = Start(args[0]))
            {
                Console.WriteLine("ProxyTSA stand-in listening at {0}", args[0]);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }
    }
}
