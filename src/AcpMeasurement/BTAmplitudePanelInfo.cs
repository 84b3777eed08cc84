/*
 * Adapts the amplitude Y-scale softkey panel to the ACP view container's current window, switching
 * the reference level, scale per division, reference position and auto-scale keys between RF and
 * FFT parameters. The view container arrives as the first constructor argument. Both
 * WindowChanged, run once at construction, and BindPanel read it and apply the same per-window
 * mapping. Preselector adjust is bound only when the platform database reports preselector
 * hardware. Attenuation adjust keys are disabled when this panel was built with more than one
 * constructor argument.
 */
using System;
using System.Collections;

using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    /// <summary>
    /// Enhanced Amplitude Scale Info panel
    /// </summary>
    public class BTAmplitudePanelInfo : AmplitudeYScalePanelInfo
    {
        #region Constructor
        /// <summary>
        /// Source of CurrentWindow, which is compared against AcpMeasViewContainer.WindowIndex
        /// values to choose which parameters the keys edit.
        /// </summary>
        private AcpMeasViewContainer m_vc;

        /// <summary>
        /// constructorArgs must hold an AcpMeasViewContainer at index 0; an empty array or another
        /// type there makes the constructor throw.
        /// </summary>
        public BTAmplitudePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // Save view container for later use
            m_vc = (AcpMeasViewContainer)constructorArgs[0];

            // Set the correct softkey values based on current window
            WindowChanged(this, null);
        }
        #endregion Constructor

        #region Protected Methods
        /// <summary>
        /// Sets help contexts on the panel and its four Y-scale keys, and hides the microwave path
        /// key.
        /// </summary>
        override protected void Initialize()
        {
            HelpContext = 42100;
            RefValue.HelpContext = 42101;
            ScalePerDiv.HelpContext = 42102;
            RefPosition.HelpContext = 42103;
            AutoScaling.HelpContext = 42104;

            _microwavePathControl.Visible = false;
        }

        /// <summary>
        /// Creates only the four Y-scale keys, each through its own CreateAndInit method;
        /// RefPosition then gets its RF enum from the override below.
        /// </summary>
        override protected void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        override protected void CreateAndInitRefPos()
        {
            // The base call builds the key; the next line replaces its enum parameter with the RF
            // reference position.
            base.CreateAndInitRefPos();

            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition_RF");
        }

        /// <summary>
        /// Binds the RF value, scale and auto-scale parameters first as defaults, then the window
        /// switch overrides them. Rf rebinds the RF set, Fft swaps in the FFT set, and Waveform
        /// keeps the RF defaults but hides auto-scale.
        /// </summary>
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            int currentWindow = m_vc.CurrentWindow;

            RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ReferenceLevel_RF");
            ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ScalePerDivision_RF");
            AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");

            // Bind the new parameters to the Ampl All softkey panel.
            IFrequencyParameter freqAdjust1 = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");

            // The PlatformDatabase table must hold PreselHwExists as a boxed bool; a missing entry
            // unboxes null and throws NullReferenceException.
            Hashtable hash = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool preselHwExists = (bool)hash["PreselHwExists"];
            if (preselHwExists)
            {
                PreselAdjust.SelectedDataParameter = freqAdjust1;
            }
            else
            {
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }

            switch (currentWindow)
            {
                case (int)AcpMeasViewContainer.WindowIndex.Rf:
                    RefValue.SelectedDataParameter = (_dataDictionary["ReferenceLevel_RF"] as INumericParameter);
                    ScalePerDiv.SelectedDataParameter = (_dataDictionary["ScalePerDivision_RF"] as INumericParameter);
                    RefPosition.SelectedEnumParameter = (_dataDictionary["YRefPosition_RF"] as IEnumParameter);
                    AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");
                    AutoScaling.Visible = true;
                    break;
                case (int)AcpMeasViewContainer.WindowIndex.Waveform:
                    AutoScaling.Visible = false;
                    break;
                case (int)AcpMeasViewContainer.WindowIndex.Fft:
                    RefValue.SelectedDataParameter = (_dataDictionary["YRefValue"] as INumericParameter);
                    ScalePerDiv.SelectedDataParameter = (_dataDictionary["YScalePerDiv"] as INumericParameter);
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_FFT");
                    AutoScaling.Visible = true;
                    break;
                default:
                    AutoScaling.Visible = false;
                    return;
            }
            base.BindPanel(sp, page);
        }
        #endregion Protected Methods

        #region Private Methods
        /// <summary>
        /// Applies the same per-window mapping as BindPanel's switch. For example, with
        /// CurrentWindow equal to WindowIndex.Fft, the keys edit YRefValue, YScalePerDiv,
        /// YRefPosition and YAutoScale_FFT. Waveform and any other window only hide auto-scale and
        /// leave earlier bindings in place.
        /// </summary>
        private void WindowChanged(object sender, EventArgs e)
        {
            switch (m_vc.CurrentWindow)
            {
                case (int)AcpMeasViewContainer.WindowIndex.Rf:
                    RefValue.SelectedDataParameter = (_dataDictionary["ReferenceLevel_RF"] as INumericParameter);
                    ScalePerDiv.SelectedDataParameter = (_dataDictionary["ScalePerDivision_RF"] as INumericParameter);
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_RF"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");
                    AutoScaling.Visible = true;
                    break;
                case (int)AcpMeasViewContainer.WindowIndex.Waveform:
                    AutoScaling.Visible = false;
                    break;
                case (int)AcpMeasViewContainer.WindowIndex.Fft:
                    RefValue.SelectedDataParameter = (_dataDictionary["YRefValue"] as INumericParameter);
                    ScalePerDiv.SelectedDataParameter = (_dataDictionary["YScalePerDiv"] as INumericParameter);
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
        /// After the base handling, an attenuation panel's adjust and pre-adjust keys get Enabled
        /// false and UserEnabled true when ConstructorArgs, which must be an object[], holds more
        /// than one element. Other sender types keep whatever the base set.
        /// </summary>
        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            base.OnAttenOrRangePanelActivated(sender, ea);

            AttenuationPanelInfo amplAtten = sender as AttenuationPanelInfo;
            if (null != amplAtten && ((object[])ConstructorArgs).Length > 1)
            {
                amplAtten.AdjustAttenBtn.UserEnabled = true;
                amplAtten.PreAdjustAttenBtn.UserEnabled = true;

                amplAtten.AdjustAttenBtn.Enabled = false;
                amplAtten.PreAdjustAttenBtn.Enabled = false;
            }
        }
        #endregion Private Methods
    }
}
