namespace Agilent.SA.UI.VSA.SoftPanels {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ViewDisplayPanel {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ViewDisplayPanel() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.SA.UI.VSA.SoftPanels.ViewDisplayPanel", typeof(ViewDisplayPanel).Assembly);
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
        
        internal static string _layout_LabelText1 {
            get {
                return ResourceManager.GetString("_layout_LabelText1", resourceCulture);
            }
        }
        
        internal static string Grid2x2_LabelText1 {
            get {
                return ResourceManager.GetString("Grid2x2_LabelText1", resourceCulture);
            }
        }
        
        internal static string Grid2x3_LabelText1 {
            get {
                return ResourceManager.GetString("Grid2x3_LabelText1", resourceCulture);
            }
        }
        
        internal static string Grid3x2_LabelText1 {
            get {
                return ResourceManager.GetString("Grid3x2_LabelText1", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon Layout_Grid2x2 {
            get {
                object obj = ResourceManager.GetObject("Layout_Grid2x2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Layout_Grid2x3 {
            get {
                object obj = ResourceManager.GetObject("Layout_Grid2x3", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Layout_Grid3x2 {
            get {
                object obj = ResourceManager.GetObject("Layout_Grid3x2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Layout_Single {
            get {
                object obj = ResourceManager.GetObject("Layout_Single", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Layout_Stack2 {
            get {
                object obj = ResourceManager.GetObject("Layout_Stack2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Layout_Stack3 {
            get {
                object obj = ResourceManager.GetObject("Layout_Stack3", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string Single_LabelText1 {
            get {
                return ResourceManager.GetString("Single_LabelText1", resourceCulture);
            }
        }
        
        internal static string Stack2_LabelText1 {
            get {
                return ResourceManager.GetString("Stack2_LabelText1", resourceCulture);
            }
        }
        
        internal static string Stack3_LabelText1 {
            get {
                return ResourceManager.GetString("Stack3_LabelText1", resourceCulture);
            }
        }
    }
}
