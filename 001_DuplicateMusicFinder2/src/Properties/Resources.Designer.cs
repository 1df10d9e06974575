namespace DuplicateMusicFinder2.Properties {
    using System;
    
    
    /// <summary>
    ///   强类型资源类，用于查找图片资源。
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DuplicateMusicFinder2.Properties.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   启动画面的图片
        /// </summary>
        internal static System.Drawing.Bitmap cover {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cover", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   媒体信息读取插件的图标
        /// </summary>
        internal static System.Drawing.Bitmap audio {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("audio", resourceCulture)));
            }
        }
    }
}
