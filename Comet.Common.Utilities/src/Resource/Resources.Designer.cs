namespace Comet.Common.Utilities.Resource {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Comet.Common.Utilities.Resource.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ExitMenuText {
            get {
                return ResourceManager.GetString("ExitMenuText", resourceCulture);
            }
        }
        
        public static string FileSizeGigabyte {
            get {
                return ResourceManager.GetString("FileSizeGigabyte", resourceCulture);
            }
        }
        
        public static string FileSizeKilobyte {
            get {
                return ResourceManager.GetString("FileSizeKilobyte", resourceCulture);
            }
        }
        
        public static string FileSizeMegabyte {
            get {
                return ResourceManager.GetString("FileSizeMegabyte", resourceCulture);
            }
        }
        
        public static string Starting {
            get {
                return ResourceManager.GetString("Starting", resourceCulture);
            }
        }
        
        public static string ThreeLetterWindowsLangName {
            get {
                return ResourceManager.GetString("ThreeLetterWindowsLangName", resourceCulture);
            }
        }
    }
}
