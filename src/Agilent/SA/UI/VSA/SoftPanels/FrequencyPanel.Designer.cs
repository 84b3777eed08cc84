namespace Agilent.SA.UI.VSA.SoftPanels
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class FrequencyPanel
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FrequencyPanel()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                object temp = Agilent.SA.UI.VSA.SoftPanels.FrequencyPanel.resourceMan;
                if (object.ReferenceEquals(temp, null))
                {
                    global::System.Resources.ResourceManager temp2 = new global::System.Resources.ResourceManager("Agilent.SA.UI.VSA.SoftPanels.FrequencyPanel", typeof(FrequencyPanel).Assembly);
                    Agilent.SA.UI.VSA.SoftPanels.FrequencyPanel.resourceMan = temp2;
                }

                return Agilent.SA.UI.VSA.SoftPanels.FrequencyPanel.resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return FrequencyPanel.resourceCulture;
            }
            set
            {
                FrequencyPanel.resourceCulture = value;
            }
        }

        internal static string _cf_LabelText1
        {
            get
            {
                return ResourceManager.GetString("_cf_LabelText1", resourceCulture);
            }
        }

        internal static string _offset_LabelText1
        {
            get
            {
                return ResourceManager.GetString("_offset_LabelText1", resourceCulture);
            }
        }

        internal static string _start_LabelText1
        {
            get
            {
                return ResourceManager.GetString("_start_LabelText1", resourceCulture);
            }
        }

        internal static string _step_BinaryLeftText
        {
            get
            {
                return ResourceManager.GetString("_step_BinaryLeftText", resourceCulture);
            }
        }

        internal static string _step_BinaryRightText
        {
            get
            {
                return ResourceManager.GetString("_step_BinaryRightText", resourceCulture);
            }
        }

        internal static string _step_LabelText1
        {
            get
            {
                return ResourceManager.GetString("_step_LabelText1", resourceCulture);
            }
        }

        internal static string _stop_LabelText1
        {
            get
            {
                return ResourceManager.GetString("_stop_LabelText1", resourceCulture);
            }
        }

        internal static string FrequencyPanel_Title
        {
            get
            {
                return ResourceManager.GetString("FrequencyPanel_Title", resourceCulture);
            }
        }
    }
}
