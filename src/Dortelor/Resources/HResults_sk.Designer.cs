namespace Dortelor.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class HResults_sk {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal HResults_sk() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dortelor.Resources.HResults_sk", typeof(HResults_sk).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ACCESS_DENIED {
            get {
                return ResourceManager.GetString("ACCESS_DENIED", resourceCulture);
            }
        }

        internal static string AUTHENTICATION_FAILED {
            get {
                return ResourceManager.GetString("AUTHENTICATION_FAILED", resourceCulture);
            }
        }

        internal static string BAD_PARAM {
            get {
                return ResourceManager.GetString("BAD_PARAM", resourceCulture);
            }
        }

        internal static string BAD_WS_ADDRESS_FORMAT {
            get {
                return ResourceManager.GetString("BAD_WS_ADDRESS_FORMAT", resourceCulture);
            }
        }

        internal static string COMMUNICATION_ERROR {
            get {
                return ResourceManager.GetString("COMMUNICATION_ERROR", resourceCulture);
            }
        }

        internal static string ERROR_DESCRIPTION_NOT_FOUND {
            get {
                return ResourceManager.GetString("ERROR_DESCRIPTION_NOT_FOUND", resourceCulture);
            }
        }

        internal static string INTERNAL_ERROR {
            get {
                return ResourceManager.GetString("INTERNAL_ERROR", resourceCulture);
            }
        }

        internal static string NOT_INITIALIZED {
            get {
                return ResourceManager.GetString("NOT_INITIALIZED", resourceCulture);
            }
        }

        internal static string PROXY_FAULT {
            get {
                return ResourceManager.GetString("PROXY_FAULT", resourceCulture);
            }
        }

        internal static string TIMEOUT_EXPIRED {
            get {
                return ResourceManager.GetString("TIMEOUT_EXPIRED", resourceCulture);
            }
        }

        internal static string UNKNOWN_URI_SCHEME {
            get {
                return ResourceManager.GetString("UNKNOWN_URI_SCHEME", resourceCulture);
            }
        }

        internal static string WEBPROXY_ADDRESS_NOT_SET {
            get {
                return ResourceManager.GetString("WEBPROXY_ADDRESS_NOT_SET", resourceCulture);
            }
        }

        internal static string WEBPROXY_INIT_FAILED {
            get {
                return ResourceManager.GetString("WEBPROXY_INIT_FAILED", resourceCulture);
            }
        }

        internal static string WS_ADDRESS_NOT_SET {
            get {
                return ResourceManager.GetString("WS_ADDRESS_NOT_SET", resourceCulture);
            }
        }

        internal static string WS_ENDPOINT_NOT_FOUND {
            get {
                return ResourceManager.GetString("WS_ENDPOINT_NOT_FOUND", resourceCulture);
            }
        }
    }
}
