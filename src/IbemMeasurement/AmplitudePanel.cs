/*
 * Points the amplitude panel's reference value, scale per division, reference position and
 * auto-scale keys at different data-dictionary parameters, depending on which window of the
 * measurement view container is current. The constructor stores the container and applies the
 * current window's bindings once. BindPanel repeats that choice on top of default RF bindings. It
 * also shows or hides the preselector adjust key from the platform database, and it calls the base
 * binding only for the three known windows. When an attenuation panel is activated, its two adjust
 * buttons are left disabled if more than one constructor argument was given.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.IbemMeasurement
{
	/// <summary>
	/// Amplitude soft panel for IBEM measurement
	/// </summary>
	public class AmplitudePanel : AmplitudeYScalePanelInfo
	{
	    /// <summary>
	    /// Read by both binding passes through CurrentWindow; it is only ever set in the
	    /// constructor.
	    /// </summary>
	    IbemMeasViewContainer m_vc;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dic">Data dictionary</param>
		/// <param name="constructorArgs">The first element is the measurement view container.</param>
		public AmplitudePanel(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs)
		{
		    // Must be assigned before WindowChanged, which reads CurrentWindow. An empty
		    // constructorArgs array throws on the index, and a first element of another type
		    // throws on the cast.
		    m_vc =  (IbemMeasViewContainer)constructorArgs[0];
		    // Binds the keys for the window that is current at construction, before any BindPanel
		    // call.
		    WindowChanged(this, null);
		}

		protected override void Initialize()
		{
		    HelpContext         = 42600;
		    RefValue.HelpContext      = 42601;
		    ScalePerDiv.HelpContext   = 42603;
		    RefPosition.HelpContext   = 42604;
		    AutoScaling.HelpContext   = 42605;
            // Keeps the inherited microwave path control hidden for this measurement.
            _microwavePathControl.Visible = false;
		}

		/// <summary>
		/// Create and initialize the four keys for amplitude panel
		/// </summary>
		protected override void CreateYScaleSoftkeyInfo()
		{
		    // Only these four Y-scale keys are built. The calls are virtual, so the
		    // CreateAndInitRefPos override below is the one that runs here.
		    CreateAndInitRefValue();
		    CreateAndInitDivValue();
		    CreateAndInitRefPos();
		    CreateAndInitAutoScaling();
		}

        protected override void CreateAndInitRefPos()
        {
            base.CreateAndInitRefPos();
            // After the base setup, rebinds reference position to the RF parameter.
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition_RF");
        }
		/// <summary>
		/// This functin is used to bind y axis parameters. It only could be executed on changing of window.
		/// </summary>
		/// <param name="sp">soft panel object</param>
		/// <param name="page">it is useless</param>
		public override void BindPanel(CommonSoftPanel sp, int page)
		{
            // The window is read once here and drives the switch below.
            int win = m_vc.CurrentWindow;

            // Defaults for every window; the switch overrides them. For Fft, for example,
            // reference value and scale stay on the RF parameters and auto-scale stays bound to
            // YAutoScale_RF but is hidden.
            RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ReferenceLevel_RF");
            ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ScalePerDivision_RF");
            AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");

            IFrequencyParameter preAdjustParam = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");

            System.Collections.Hashtable PlatformDatabase = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

		    // Unboxing a missing entry (null) or a non-bool value throws here.
		    bool PreselHwExists = (bool)PlatformDatabase["PreselHwExists"];

		    // The preselector adjust key is bound only when the hardware reports a preselector;
		    // otherwise it is unbound and hidden.
		    if (PreselHwExists)
		    {
		        PreselAdjust.SelectedDataParameter = preAdjustParam;
		    }
            else
		    {
		        PreselAdjust.SelectedDataParameter = null;
		        PreselAdjust.Visible = false;
		        PreselAdjust.Visible = false;
		    }

            switch(win)
            {
                case (int)Windows.Arbitrary:
                    RefValue.SelectedDataParameter = _dataDictionary["ReferenceLevel_RF"] as INumericParameter;
                    ScalePerDiv.SelectedDataParameter = _dataDictionary["ScalePerDivision_RF"] as INumericParameter;
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_RF"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");
                    AutoScaling.Visible = true;
                    break;
                case (int)Windows.Fft:
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_RF"] as IEnumParameter;
                    AutoScaling.Visible = false;
                    break;
                // Spectrogram switches to the non-RF Y-scale parameters and to the FFT auto-scale
                // flag.
                case (int)Windows.Spectrogram:
                    RefValue.SelectedDataParameter = _dataDictionary["YRefValue"] as INumericParameter;
                    ScalePerDiv.SelectedDataParameter = _dataDictionary["YScalePerDiv"] as INumericParameter;
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_FFT");
                    AutoScaling.Visible = true;
                    break;
                default:
                    AutoScaling.Visible = false;
                    // An unrecognized window returns before base.BindPanel, so the base binding is
                    // skipped for it.
                    return;
            }
		    

			// Runs after all the window-specific selections above, and only for Arbitrary, Fft and
			// Spectrogram.
			base.BindPanel(sp, page);

		}

	    /// <summary>
	    /// Mirrors the window switch in BindPanel but without the RF defaults or the preselector
	    /// step. For Fft no parameter is rebound, so the keys keep their earlier bindings.
	    /// </summary>
	    private void WindowChanged(object sender, EventArgs e)
	    {
	        switch (m_vc.CurrentWindow)
	        {
	            case (int) Windows.Arbitrary:
	                RefValue.SelectedDataParameter = _dataDictionary["ReferenceLevel_RF"] as INumericParameter; 
	                ScalePerDiv.SelectedDataParameter =
	                    _dataDictionary["ScalePerDivision_RF"] as INumericParameter;
	                RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_RF"] as IEnumParameter;
	                AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");
	                AutoScaling.Visible = true;
	                break;
	            case (int) Windows.Fft:
	                AutoScaling.Visible = false;
	                break;
	            case (int) Windows.Spectrogram:
	                RefValue.SelectedDataParameter = _dataDictionary["YRefValue"] as INumericParameter;
	                ScalePerDiv.SelectedDataParameter = _dataDictionary["YScalePerDiv"] as INumericParameter;
	                RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition"] as IEnumParameter;
	                AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_FFT");
	                AutoScaling.Visible = true;
	                break;
	            default:
	                AutoScaling.Visible = false;
	                return;
	        }
	    }


        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            base.OnAttenOrRangePanelActivated(sender, ea);

            AttenuationPanelInfo attenPanel = sender as AttenuationPanelInfo;

            object[] argsTest = (object[])ConstructorArgs;
            // Acts only when the sender is an attenuation panel and more than one constructor
            // argument was passed. The cast throws if ConstructorArgs is not an object array.
            if (attenPanel != null &&  argsTest.Length>1)
            {
                // Each button gets UserEnabled true paired with Enabled false, the same pairing
                // BwPanel uses when it creates its bandwidth keys.
                attenPanel.AdjustAttenBtn.UserEnabled = true;
                attenPanel.PreAdjustAttenBtn.UserEnabled = true;

                attenPanel.AdjustAttenBtn.Enabled = false;
                attenPanel.PreAdjustAttenBtn.Enabled = false;
            }
        }
	}
}
