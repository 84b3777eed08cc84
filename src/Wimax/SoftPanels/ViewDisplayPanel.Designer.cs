namespace Agilent.SA.Measurements.Wimax.SoftPanels {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.SA.Measurements.Wimax.SoftPanels.ViewDisplayPanel", typeof(ViewDisplayPanel).Assembly);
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
        

        internal static string _presetBasic_LabelText1 {
            get {
                return ResourceManager.GetString("_presetBasic_LabelText1", resourceCulture);
            }
        }
        

        internal static string _presetBasic_LabelText2 {
            get {
                return ResourceManager.GetString("_presetBasic_LabelText2", resourceCulture);
            }
        }

        internal static string _presetDiag_LabelText1 {
            get {
                return ResourceManager.GetString("_presetDiag_LabelText1", resourceCulture);
            }
        }
        

        internal static string _presetDiag_LabelText2 {
            get {
                return ResourceManager.GetString("_presetDiag_LabelText2", resourceCulture);
            }
        }
        

        internal static string _presetEVM_LabelText1 {
            get {
                return ResourceManager.GetString("_presetEVM_LabelText1", resourceCulture);
            }
        }
        

        internal static string _presetEVM_LabelText2 {
            get {
                return ResourceManager.GetString("_presetEVM_LabelText2", resourceCulture);
            }
        }
        

        internal static string _presetPower_LabelText1 {
            get {
                return ResourceManager.GetString("_presetPower_LabelText1", resourceCulture);
            }
        }
        

        internal static string _presetPower_LabelText2 {
            get {
                return ResourceManager.GetString("_presetPower_LabelText2", resourceCulture);
            }
        }
    }
}
