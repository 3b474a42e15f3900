namespace EvteVia {
    namespace Resources {
        internal sealed class TabControl {
            private static global::System.Resources.ResourceManager resourceMan;
            private static global::System.Globalization.CultureInfo resourceCulture;
            private TabControl() {
            }
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public static global::System.Resources.ResourceManager ResourceManager {
                get {
                    if (object.ReferenceEquals(resourceMan, null)) {
                        global::System.Resources.ResourceManager temp =
                           new global::System.Resources.ResourceManager("EvteVia.AlririoTabControl", typeof(TabControl).Assembly);
                        global::System.Threading.Thread.MemoryBarrier();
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
            
            public static System.Drawing.Bitmap TabDisabledR {
                get {
                    object obj = ResourceManager.GetObject("TabDisabledR", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabDisabledM {
                get {
                    object obj = ResourceManager.GetObject("TabDisabledM", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabDisabledL {
                get {
                    object obj = ResourceManager.GetObject("TabDisabledL", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap NextNormal {
                get {
                    object obj = ResourceManager.GetObject("NextNormal", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabPressedR {
                get {
                    object obj = ResourceManager.GetObject("TabPressedR", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabBg {
                get {
                    object obj = ResourceManager.GetObject("TabBg", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap NextDisabled {
                get {
                    object obj = ResourceManager.GetObject("NextDisabled", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap Border {
                get {
                    object obj = ResourceManager.GetObject("Border", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabHoverM {
                get {
                    object obj = ResourceManager.GetObject("TabHoverM", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabNormalM {
                get {
                    object obj = ResourceManager.GetObject("TabNormalM", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap PrevDisabled {
                get {
                    object obj = ResourceManager.GetObject("PrevDisabled", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabFocusedL {
                get {
                    object obj = ResourceManager.GetObject("TabFocusedL", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabFocusedM {
                get {
                    object obj = ResourceManager.GetObject("TabFocusedM", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap PrevPressed {
                get {
                    object obj = ResourceManager.GetObject("PrevPressed", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap NextPressed {
                get {
                    object obj = ResourceManager.GetObject("NextPressed", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap NextHover {
                get {
                    object obj = ResourceManager.GetObject("NextHover", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap PrevHover {
                get {
                    object obj = ResourceManager.GetObject("PrevHover", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabNormalR {
                get {
                    object obj = ResourceManager.GetObject("TabNormalR", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabPressedM {
                get {
                    object obj = ResourceManager.GetObject("TabPressedM", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabHoverR {
                get {
                    object obj = ResourceManager.GetObject("TabHoverR", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabNormalL {
                get {
                    object obj = ResourceManager.GetObject("TabNormalL", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap PrevNormal {
                get {
                    object obj = ResourceManager.GetObject("PrevNormal", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabFocusedR {
                get {
                    object obj = ResourceManager.GetObject("TabFocusedR", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabPressedL {
                get {
                    object obj = ResourceManager.GetObject("TabPressedL", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
            
            public static System.Drawing.Bitmap TabHoverL {
                get {
                    object obj = ResourceManager.GetObject("TabHoverL", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
        }
    }
}
