/*
 * Declares a COM-visible contract for a component that takes a request byte array and returns a
 * response byte array through a configured web service, set up by language, service address,
 * credentials, authentication type and proxy properties, and with Initialize and UnInitialize
 * calls.
 */
using System.Net.Security;
using System.Resources;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Runtime.InteropServices;
using log4net;
using log4net.Config;

namespace Dortelor
{
   /// <summary>
   /// The fixed GUID is the interface identity that COM clients bind to, so changing it breaks
   /// registered callers.
   /// </summary>
   [GuidAttribute("AEECBDAC-FA24-4E96-B95A-04973080AD42")]
   [ComVisible(true)]
   public interface IProxyTSACon
   {


      int LANG_CZ { get; }
      int LANG_SK { get; }
      int LANG_EN { get; }


      int CONNECTION_DEFAULT { get; }
      int CONNECTION_DIRECT { get; }
      int CONNECTION_PROXY { get; }


      int AUTH_NONE { get; }
      int AUTH_BASIC { get; }
      int AUTH_DIGEST { get; }
      int AUTH_NTLM { get; }
      int AUTH_KERBEROS { get; }


      int language { get; set; }
      string username { get; set; }
      string client { get; set; }

      string address { get; set; }
      string WSusername { get; set; }
      /// <summary>
      /// Password properties have setters only, so callers can assign them but never read them
      /// back.
      /// </summary>
      string WSpassword { set; }
      string WSdomain { get; set; }

      bool useDefaultCredentials { get; set; }

      int AuthenticationType { get; set; }


      int InternetConnectionType { get; set; }

      string WebProxyAddress { get; set; }
      string WebProxyUsername { get; set; }
      string WebProxyPassword { set; }


      byte[] GetTSA( byte [] TSARequest );


      void Initialize();


      void UnInitialize();
   }

}
