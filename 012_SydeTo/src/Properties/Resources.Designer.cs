namespace SydeTo.Properties {

    



    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]

    public class Resources {

        

        private static global::System.Resources.ResourceManager resourceMan;

        

        private static global::System.Globalization.CultureInfo resourceCulture;

        

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]

        internal Resources() {

        }

        

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]

        internal static global::System.Resources.ResourceManager ResourceManager {

            get {

                if (object.ReferenceEquals(resourceMan, null)) {

                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SydeTo.Properties.Resources", typeof(Resources).Assembly);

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

        

        internal static System.Drawing.Bitmap BtnHover {

            get {

                object obj = ResourceManager.GetObject("BtnHover", resourceCulture);

                return ((System.Drawing.Bitmap)(obj));

            }

        }

        

        internal static System.Drawing.Bitmap BtnNormal {

            get {

                object obj = ResourceManager.GetObject("BtnNormal", resourceCulture);

                return ((System.Drawing.Bitmap)(obj));

            }

        }

        

        internal static System.Drawing.Bitmap BtnProject {

            get {

                object obj = ResourceManager.GetObject("BtnProject", resourceCulture);

                return ((System.Drawing.Bitmap)(obj));

            }

        }

        

        public static System.Drawing.Icon e8 {

            get {

                object obj = ResourceManager.GetObject("e8", resourceCulture);

                return ((System.Drawing.Icon)(obj));

            }

        }

        

        internal static System.Drawing.Bitmap HiRes_CN {

            get {

                object obj = ResourceManager.GetObject("HiRes_CN", resourceCulture);

                return ((System.Drawing.Bitmap)(obj));

            }

        }

        

        internal static System.Drawing.Bitmap HiRes_EN {

            get {

                object obj = ResourceManager.GetObject("HiRes_EN", resourceCulture);

                return ((System.Drawing.Bitmap)(obj));

            }

        }

        

        internal static System.Drawing.Bitmap HiRes_TW {

            get {

                object obj = ResourceManager.GetObject("HiRes_TW", resourceCulture);

                return ((System.Drawing.Bitmap)(obj));

            }

        }

        

        internal static System.Drawing.Bitmap Logo {
            get {
                object obj = ResourceManager.GetObject("Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LoRes_CN {
            get {
                object obj = ResourceManager.GetObject("LoRes_CN", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap LoRes_EN {
            get {
                object obj = ResourceManager.GetObject("LoRes_EN", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap LoRes_TW {
            get {
                object obj = ResourceManager.GetObject("LoRes_TW", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap manual {
            get {
                object obj = ResourceManager.GetObject("manual", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap Monitor {
            get {
                object obj = ResourceManager.GetObject("Monitor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap newProj {
            get {
                object obj = ResourceManager.GetObject("newProj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap openProj {
            get {
                object obj = ResourceManager.GetObject("openProj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap play {
            get {
                object obj = ResourceManager.GetObject("play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap recentlyProj {
            get {
                object obj = ResourceManager.GetObject("recentlyProj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap recorder {
            get {
                object obj = ResourceManager.GetObject("recorder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap stop {
            get {
                object obj = ResourceManager.GetObject("stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap watermark {
            get {
                object obj = ResourceManager.GetObject("watermark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查詢類似 (Bitmap) 的 System.Drawing.Bitmap 類型的本機化資源。
        /// </summary>
        internal static System.Drawing.Bitmap watermark_en {
            get {
                object obj = ResourceManager.GetObject("watermark_en", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
