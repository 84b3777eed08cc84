namespace Agilent.SA.Measurements
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    partial class NoiseReducPanelInfo
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    System.Resources.ResourceManager temp =
                        new System.Resources.ResourceManager("Agilent.SA.Measurements.NoiseReducPanelInfo", typeof(NoiseReducPanelInfo).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Gets a display name for the noise reduction softpanel
        /// </summary>
        internal static string _this_Title
        {
            get
            {
                return ResourceManager.GetString("_this_Title", resourceCulture);
            }
        }

        /// <summary>
        /// Gets a label for the Noise Floor Extension key
        /// </summary>
        internal static string _noiseFloorExtension_LabelText1
        {
            get
            {
                return ResourceManager.GetString("_noiseFloorExtension_LabelText1", resourceCulture);
            }
        }

        /// <summary>
        /// Gets a label for the Noise Floor Extension key
        /// </summary>
        internal static string _noiseFloorExtension_LabelText2
        {
            get
            {
                return ResourceManager.GetString("_noiseFloorExtension_LabelText2", resourceCulture);
            }
        }

        /// <summary>
        /// Gets a label for the Phase Noise Compensation key
        /// </summary>
        internal static string _pnCompensation_LabelText1
        {
            get
            {
                return ResourceManager.GetString("_pnCompensation_LabelText1", resourceCulture);
            }
        }

        /// <summary>
        /// Gets a label for the Phase Noise Compensation key
        /// </summary>
        internal static string _pnCompensation_LabelText2
        {
            get
            {
                return ResourceManager.GetString("_pnCompensation_LabelText2", resourceCulture);
            }
        }
    }
}
