namespace DuplicateMusicFinder2.Properties {
    using System;
    
    
    /// <summary>
    ///   强类型资源类，用于查找界面文字。
    /// </summary>
    internal class SR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal SR() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DuplicateMusicFinder2.Properties.SR", typeof(SR).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ModifiedProjectTip {
            get {
                return ResourceManager.GetString("ModifiedProjectTip", resourceCulture);
            }
        }
        
        internal static string FirstRunWelcome {
            get {
                return ResourceManager.GetString("FirstRunWelcome", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string Error_OpenFile {
            get {
                return ResourceManager.GetString("Error_OpenFile", resourceCulture);
            }
        }
        
        internal static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        internal static string IgnoreWordConfirm {
            get {
                return ResourceManager.GetString("IgnoreWordConfirm", resourceCulture);
            }
        }
        
        internal static string IgnoreFolderConfirm {
            get {
                return ResourceManager.GetString("IgnoreFolderConfirm", resourceCulture);
            }
        }
        
        internal static string IgnoreFileConfirm {
            get {
                return ResourceManager.GetString("IgnoreFileConfirm", resourceCulture);
            }
        }
        
        internal static string Menu_IgnoreFile {
            get {
                return ResourceManager.GetString("Menu_IgnoreFile", resourceCulture);
            }
        }
        
        internal static string Menu_IgnoreFolder {
            get {
                return ResourceManager.GetString("Menu_IgnoreFolder", resourceCulture);
            }
        }
        
        internal static string Menu_IgnoreText {
            get {
                return ResourceManager.GetString("Menu_IgnoreText", resourceCulture);
            }
        }
    }
}
