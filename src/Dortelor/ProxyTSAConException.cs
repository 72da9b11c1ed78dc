/*
 * Defines the exception and COM error codes the wrapper throws. Each code gets a localized
 * message, looked up by the code's enum name in a Czech, Slovak or English resource set. The code
 * becomes the exception's HResult, which COM callers receive as the failing HRESULT.
 */
using System;
using System.Runtime.InteropServices;

namespace Dortelor
{
    [ComVisible(false)]
    public class ProxyTSAConException : Exception
    {
        /// <summary>
        /// Codes follow INITIAL_CODE in steps of one: for example WS_ADDRESS_NOT_SET is 0x80040501
        /// and ACCESS_DENIED is 0x8004050E.
        /// </summary>
        public enum HResultCodes : int
        {
            // nove chybove kody
            INITIAL_CODE = unchecked((int)(0x80040500)),
            WS_ADDRESS_NOT_SET = INITIAL_CODE + 1,
            BAD_WS_ADDRESS_FORMAT = INITIAL_CODE + 2,
            UNKNOWN_URI_SCHEME = INITIAL_CODE + 3,
            WS_ENDPOINT_NOT_FOUND = INITIAL_CODE + 4,
            TIMEOUT_EXPIRED = INITIAL_CODE + 5,
            PROXY_FAULT = INITIAL_CODE + 6,
            COMMUNICATION_ERROR = INITIAL_CODE + 7,
            INTERNAL_ERROR = INITIAL_CODE + 8,
            BAD_PARAM = INITIAL_CODE + 9,
            NOT_INITIALIZED = INITIAL_CODE + 10,
            WEBPROXY_ADDRESS_NOT_SET = INITIAL_CODE + 11,
            WEBPROXY_INIT_FAILED = INITIAL_CODE + 12,
            AUTHENTICATION_FAILED = INITIAL_CODE + 13,
            ACCESS_DENIED = INITIAL_CODE + 14,
        }

        /// <summary>
        /// INITIAL_CODE is these parts combined: severity 1 in the top bit, facility 4 from bit 16
        /// up and 0x500 in the low word give 0x80040500.
        /// </summary>
        public const int HRES_SEVERITY_SUCCESS = 0;
        public const int HRES_SEVERITY_ERROR = 1;
        public const int HRES_FACILITY_ITF = 4;
        public const int HRES_COM_RANGE_START = 0x500;

        /// <param name="lang"> 0 = cz, 1 = sk, 2 = en</param>
        public ProxyTSAConException(HResultCodes hresult, int lang) : base(GetErrorDescription(hresult, lang))
        {
            this.HResult = (int)hresult;
        }


        /// <summary>
        /// Any lang other than 0 or 1 falls back to English. A missing resource set goes to the
        /// catch and returns that language's not-found text, while a missing key returns null from
        /// GetString instead.
        /// </summary>
        public static string GetErrorDescription(HResultCodes hResult, int lang)
        {
            try
            {
                if ( lang == ProxyTSACon.CONST_LANG_CZ)
                    return Resources.HResults_cz.ResourceManager.GetString(hResult.ToString());
                else if (lang == ProxyTSACon.CONST_LANG_SK)
                    return Resources.HResults_sk.ResourceManager.GetString(hResult.ToString());
                else
                    return Resources.HResults_en.ResourceManager.GetString(hResult.ToString());
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                if (lang == ProxyTSACon.CONST_LANG_CZ)
                    return Resources.HResults_cz.ERROR_DESCRIPTION_NOT_FOUND;
                else if (lang == ProxyTSACon.CONST_LANG_SK)
                    return Resources.HResults_sk.ERROR_DESCRIPTION_NOT_FOUND;
                else
                    return Resources.HResults_en.ERROR_DESCRIPTION_NOT_FOUND;
            }
        }
    }
}
