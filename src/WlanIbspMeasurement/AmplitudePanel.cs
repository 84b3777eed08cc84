/*
 * Binds the Y-scale softkeys (reference value, scale per division, reference position, auto
 * scaling) to different data-dictionary parameters depending on which window of the measurement
 * view container is current, and sets the state of the preselector-adjust and attenuation-adjust
 * keys. The constructor keeps the container passed as the first constructor argument and runs
 * WindowChanged once so the first bindings match the current window. BindPanel repeats that window
 * switch on every bind, after first binding the RF parameters and deciding whether preselector
 * hardware exists, and only then lets the base class bind. Window 1 uses the "_RF" parameters,
 * window 3 uses the FFT ones, and every other window hides auto scaling.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// Class to handle the RF Graph's y Scale and Attenuation soft panel
    /// </summary>
    public class AmplitudePanel : AmplitudeYScalePanelInfo
    {

        #region Attributes
        /// <summary>
        /// View container whose CurrentWindow selects the parameter set; it is read in both
        /// WindowChanged and BindPanel.
        /// </summary>
        private IbspMeasViewContainer m_vc;
        #endregion

        #region Constructor
        public AmplitudePanel(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // The first constructor argument must be an IbspMeasViewContainer, or this cast
            // throws. It has to be stored before WindowChanged below reads CurrentWindow from it.
            m_vc = (IbspMeasViewContainer)constructorArgs[0];
            WindowChanged(this, null);
        }

        #endregion

        /// <summary>
        /// Label this panel and set help contexts
        /// </summary>
        protected override void Initialize()
        {
            base.HelpContext = 6045;
            RefValue.HelpContext = 59001;
            ScalePerDiv.HelpContext = 59002;
            RefPosition.HelpContext = 59003;
            AutoScaling.HelpContext = 59004;
        }

        /// <summary>
        /// create and initialize every single softkey info
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            // Builds the four Y-scale keys in the same order that Initialize later uses to set
            // their help contexts.
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        /// <summary>
        /// create and initialize reference position softkey
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            base.CreateAndInitRefPos();
            // After the base creates the key, its enum is pointed at the RF reference-position
            // parameter, so the window 1 binding is the starting state.
            RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition_RF");
        }

        /// <summary>
        /// Binding specific parameter to softkeys
        /// </summary>
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            // Reads the window once, so this bind uses one value throughout.
            int curWindow = m_vc.CurrentWindow;
            // These RF bindings are the default. For window 3 the switch below replaces them, and
            // window 2 keeps them with auto scaling hidden.
            RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ReferenceLevel_RF");
            ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ScalePerDivision_RF");
            AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");

            //[11853] If preselector adjust is not available
            // then we want to hide the menu option for Preselector Adjust
            IFrequencyParameter preselectorParam = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");

            // The platform database is a Hashtable. The cast on the next line unboxes its
            // "PreselHwExists" entry, so a missing entry or a missing table makes this bind throw.
            System.Collections.Hashtable pdb = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            //we want to Populate PreselAdjust with parameter only when HW Exists other wise show "--"
            bool preselHwExists = (bool)pdb["PreselHwExists"];

            // With hardware, the key is bound to the "Preselector Adjust" frequency parameter.
            // Without it, the key is unbound and hidden.
            if (preselHwExists)
            {
                PreselAdjust.SelectedDataParameter = preselectorParam;
            }
            else
            {
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }

            // Same mapping as WindowChanged. The `as` casts leave a key unbound (null) if the
            // entry is not of the requested interface.
            switch (curWindow)
            {
                case 1:                                                                                // Spectrum at 8 o'clock clicked
                    RefValue.SelectedDataParameter = _dataDictionary["ReferenceLevel_RF"] as INumericParameter;
                    ScalePerDiv.SelectedDataParameter = _dataDictionary["ScalePerDivision_RF"] as INumericParameter;
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_RF"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");
                    AutoScaling.Visible = true;
                    break;
                case 2:                                                                                // I/Q Meas. (not active in mp1) at 2 o'clock clicked
                    AutoScaling.Visible = false;
                    break;
                case 3:                                                                                // FFT at 10 o'clock clicked
                    RefValue.SelectedDataParameter = _dataDictionary["YRefValue"] as INumericParameter;
                    ScalePerDiv.SelectedDataParameter = _dataDictionary["YScalePerDiv"] as INumericParameter;
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_FFT");
                    AutoScaling.Visible = true;
                    break;
                default:
                    AutoScaling.Visible = false;
                    // For any window other than 1 to 3 the method returns here, so base.BindPanel
                    // is skipped for that bind.
                    return;
            }
            // Runs only for windows 1, 2 and 3, after every key has its final parameter.
            base.BindPanel(sp, page);
        }
        /// <summary>
        /// Mirrors the switch in BindPanel, but an unknown window breaks instead of returning,
        /// since there is no base call to skip. Only the constructor calls it here.
        /// </summary>
        private void WindowChanged(object sender, EventArgs e)
        {
            int curWindow = m_vc.CurrentWindow;
            switch (curWindow)
            {
                case 1:                                                                                // Spectrum at 8 o'clock clicked
                    RefValue.SelectedDataParameter = _dataDictionary["ReferenceLevel_RF"] as INumericParameter;
                    ScalePerDiv.SelectedDataParameter = _dataDictionary["ScalePerDivision_RF"] as INumericParameter;
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_RF"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");
                    AutoScaling.Visible = true;
                    break;
                case 2:                                                                                // I/Q Meas. (not active in mp1) at 2 o'clock clicked
                    AutoScaling.Visible = false;
                    break;
                case 3:                                                                                // FFT at 10 o'clock clicked
                    RefValue.SelectedDataParameter = _dataDictionary["YRefValue"] as INumericParameter;
                    ScalePerDiv.SelectedDataParameter = _dataDictionary["YScalePerDiv"] as INumericParameter;
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_FFT");
                    AutoScaling.Visible = true;
                    break;
                default:
                    AutoScaling.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Attenuation panel is activated
        /// </summary>
        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            // The base handling runs first, and then the adjust buttons are changed.
            base.OnAttenOrRangePanelActivated(sender, ea);
            AttenuationPanelInfo atten = sender as AttenuationPanelInfo;
            // Acts only when the sender is an attenuation panel and more than one constructor
            // argument was supplied. In that case both adjust buttons get UserEnabled true and
            // Enabled false.
            if (atten != null && ConstructorArgs.Length > 1)
            {
                atten.AdjustAttenBtn.UserEnabled = true;
                atten.PreAdjustAttenBtn.UserEnabled = true;
                atten.AdjustAttenBtn.Enabled = false;
                atten.PreAdjustAttenBtn.Enabled = false;
            }
        }
    }
}
