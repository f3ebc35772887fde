#pragma warning disable 1591

namespace Ion.Services.ThirdParties {
    /// Resource
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        /// The resource manager that serves the <see cref="ResourceManager"/> property
        private static global::System.Resources.ResourceManager resourceMan;

        /// The culture for the <see cref="ResourceManager"/> property
        private static global::System.Globalization.CultureInfo resourceCulture;


        /// Used to create a new ResourceManager instance
        internal Resource() {
        }

        /// Returns the cached ResourceManager instance used by this class
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ion.Services.ThirdParties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// Get or set the cultural information of this resource accessor
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }



        internal static string ClearanceServiceConfiguration {
            get {
                return ResourceManager.GetString("ClearanceServiceConfiguration", resourceCulture);
            }
        }


        internal static string LantedorBWCRoleConfiguration {
            get {
                return ResourceManager.GetString("LantedorBWCRoleConfiguration", resourceCulture);
            }
        }


        internal static string LantedorIntegrationManagerConfiguration {
            get {
                return ResourceManager.GetString("LantedorIntegrationManagerConfiguration", resourceCulture);
            }
        }


        internal static string GarsavikBwcServiceConfiguration {
            get {
                return ResourceManager.GetString("GarsavikBwcServiceConfiguration", resourceCulture);
            }
        }


        internal static string SpsServerServiceConfiguration {
            get {
                return ResourceManager.GetString("SpsServerServiceConfiguration", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
