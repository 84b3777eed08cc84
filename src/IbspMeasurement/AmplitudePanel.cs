/*
 * Drives the amplitude Y-scale softkey panel, pointing its reference value, scale per division,
 * reference position and auto-scaling keys at either the RF data-dictionary parameters or the
 * generic FFT ones, depending on the view container's current window. The constructor keeps the
 * view container from its first constructor argument and binds once right away. BindPanel repeats
 * the same window switch on every bind and also shows or hides the preselector-adjust key from the
 * platform database. For windows other than RF, Bluetooth analysis and FFT, auto scaling is hidden
 * and the base binding is skipped.
 */
namespace Agilent.SA.Measurements.IbspMeasurement
{
    using System;
    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.Measurements;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using System.Collections;

    /// <summary>
    /// Summary description for AmplitudePanel.
    /// </summary>
    public class AmplitudePanel : AmplitudeYScalePanelInfo
    {
        public AmplitudePanel(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // m_vc must be set before the WindowChanged call below, which reads its CurrentWindow;
            // a first argument of any other type makes this cast throw.
            m_vc = (IbspMeasViewContainer)constructorArgs[0];
            // Initializes the panel according to current window.
            WindowChanged(this, null);
        }

        /// <summary>
        /// Sets help contexts for the panel, its Y-scale keys and auto scaling, and hides the
        /// microwave path control, which nothing in this class shows again.
        /// </summary>
        protected override void Initialize()
        {
            this.HelpContext = 42300;
            RefValue.HelpContext = 42301;
            this.ScalePerDiv.HelpContext = 42303;
            this.RefPosition.HelpContext = 42304;
            this.AutoScaling.HelpContext = 42305;
            this._microwavePathControl.Visible = false;
        }

        /// <summary>
        /// Keys are created in the order reference value, scale per division, reference position,
        /// auto scaling; the overridden CreateAndInitRefPos runs here, so the reference position
        /// key starts bound to the RF parameter.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            base.CreateAndInitRefValue();
            base.CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling(); // Not in AmplitudeYScalePanelInfo as it differs between BT and PE 
        }

        protected override void CreateAndInitRefPos()
        {
            base.CreateAndInitRefPos();

            // After the base creates the key, its enum is replaced with YRefPosition_RF, so before
            // any window switch the key edits the RF reference position.
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition_RF");
        }
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            int window = m_vc.CurrentWindow;

            // RF bindings are set first as a fallback: the Bluetooth analysis case keeps them and
            // the RF and FFT cases overwrite them. The reference position key is not set here, so
            // in Bluetooth analysis it keeps its last binding.
            this.RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ReferenceLevel_RF");
            this.ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ScalePerDivision_RF");
            this.AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");

            IFrequencyParameter freq = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // PlatformDatabase must hold a boxed bool under PreselHwExists; the unboxing cast
            // throws if the key is missing or holds another type.
            bool preselHwExists = (bool)(platformDatabase["PreselHwExists"]);
            if (preselHwExists)
            {
                this.PreselAdjust.SelectedDataParameter = freq;
            }
            else
            {
                // Without preselector hardware the key is unbound and hidden, so it cannot edit
                // the Preselector Adjust frequency.
                this.PreselAdjust.SelectedDataParameter = null;
                this.PreselAdjust.Visible = false;// this works for the down key in pane
                this.PreselAdjust.Visible = false;// this also works fine
            }

            switch (window)
            {
                case (int)Measurement.WindowView.RF:
                    this.RefValue.SelectedDataParameter = (_dataDictionary["ReferenceLevel_RF"] as INumericParameter);
                    this.ScalePerDiv.SelectedDataParameter = (_dataDictionary["ScalePerDivision_RF"] as INumericParameter);
                    this.RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_RF"] as IEnumParameter;
                    this.AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");

                    this.AutoScaling.Visible = true;
                    break;
                case (int)Measurement.WindowView.BluetoothAnalysis:
                    this.AutoScaling.Visible = false;
                    break;
                case (int)Measurement.WindowView.FFT:
                    // FFT uses the generic Y-axis parameters instead of the _RF ones; the as cast
                    // yields null, leaving the key unbound, if an entry is not of the expected
                    // interface.
                    this.RefValue.SelectedDataParameter = (_dataDictionary["YRefValue"] as INumericParameter);
                    this.ScalePerDiv.SelectedDataParameter = (_dataDictionary["YScalePerDiv"] as INumericParameter);
                    this.RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition"] as IEnumParameter;
                    this.AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_FFT");

                    this.AutoScaling.Visible = true;
                    break;
                // Any other window hides auto scaling and returns early, so base.BindPanel is not
                // called for it.
                default:
                    this.AutoScaling.Visible = false;
                    return;
            }
            base.BindPanel(sp, page);
        }

        /// <summary>
        /// Applies the same window-to-parameter mapping as the switch in BindPanel, without the
        /// preselector handling or the base bind, so both switches must be changed together.
        /// Example: in the FFT window the reference value key edits YRefValue and auto scaling
        /// edits YAutoScale_FFT.
        /// </summary>
        private void WindowChanged(object sender, EventArgs e)
        {
            int window = m_vc.CurrentWindow;
            switch (window)
            {
                case (int)Measurement.WindowView.RF:
                    this.RefValue.SelectedDataParameter = (_dataDictionary["ReferenceLevel_RF"] as INumericParameter);
                    this.ScalePerDiv.SelectedDataParameter = (_dataDictionary["ScalePerDivision_RF"] as INumericParameter);
                    this.RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_RF"] as IEnumParameter;
                    this.AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");

                    this.AutoScaling.Visible = true;
                    break;
                case (int)Measurement.WindowView.BluetoothAnalysis:
                    this.AutoScaling.Visible = false;
                    break;
                case (int)Measurement.WindowView.FFT:
                    this.RefValue.SelectedDataParameter = (_dataDictionary["YRefValue"] as INumericParameter);
                    this.ScalePerDiv.SelectedDataParameter = (_dataDictionary["YScalePerDiv"] as INumericParameter);
                    this.RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition"] as IEnumParameter;
                    this.AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_FFT");
                    this.AutoScaling.Visible = true;
                    break;
                default:
                    this.AutoScaling.Visible = false;
                    return;
            }
        }

        // Override the base class activated event handler for AttenuationPanelInfo or PannelPanelInfo. If no HW for preAmp, we would not want to turn
        // the preAmp key back at ON position automatically.
        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            base.OnAttenOrRangePanelActivated(sender, ea);   // To turn off AdjustAtten and PreAdjust keys (in RF mode)

            AttenuationPanelInfo attenPanel = sender as AttenuationPanelInfo;
            // The adjust keys are changed only when the activated panel is an AttenuationPanelInfo
            // and this panel received more than one constructor argument; otherwise the states
            // left by the base handler stand.
            if (attenPanel != null && ConstructorArgs.Length > 1)
            {
                attenPanel.AdjustAttenBtn.UserEnabled = true;       // Use the same as in else condition to make both keys work well under no HW for preAmp case
                attenPanel.PreAdjustAttenBtn.UserEnabled = true;
                attenPanel.AdjustAttenBtn.Enabled = false;
                attenPanel.PreAdjustAttenBtn.Enabled = false;
            }
        }
        /// <summary>
        /// The view container of the measurement, used to find the current window.
        /// </summary>
        IbspMeasViewContainer m_vc;
    } //End Of Class
}
