/*
 * Builds a two-page advanced-settings panel. The first page holds six keys bound to boolean, enum
 * and double parameters. After a page break, the second page holds an IF gain branch key and a
 * phase noise optimization branch key. Both branch keys show readback text derived from
 * parameters. That text is refreshed whenever the panel becomes active and, while events are
 * connected, whenever the IF gain or phase noise parameter changes. The IF gain sub-panel gets its
 * help contexts from a callback passed through its activation info.
 */
using System;
using System.Resources;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.FrameworkInterface;
using Agilent.SA.FrameworkPresentation;


using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.Vsa.LTE;

using Keysight.SA;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
	public class AdvancedPanelInfo : SoftPanelInfo
	{
		private IDataDictionary m_data;
		
		private IIntParameter m_phNoiseOpt;
		#region member declarations
		protected IRotarySoftKeyInfo _antiAliasingFilteringFlagBtn;
		protected IRotarySoftKeyInfo _evmRefPowerAsRMSFlagBtn;
		protected IRotarySoftKeyInfo _spectrumInversionFlagBtn;
		protected IRotarySoftKeyInfo _rrcFilterFlagBtn;
		protected IActiveFunctionSoftKeyInfo _rrcFilterAlphaBtn;
		protected IRotarySoftKeyInfo _lowSNRFlagBtn;
		
		protected IAutoOneOfNSoftKeyInfo _IFGain;
		protected IOneOfNBranchSoftKeyInfo m_PhNoiseOptButton;
		#endregion

        public AdvancedPanelInfo(IDataDictionary data)
            : base(data)
        {
			m_data =data;
			m_phNoiseOpt =m_data.SafeGet<IIntParameter>("Phase Noise Opt");
			
			InitializeComponent();

			// Refreshing on activation keeps both readbacks current even if the parameters changed
			// while events were disconnected.
			ActiveContext += UpdatePhaseReadback;
			ActiveContext += UpdateIFGainReadback;
		}

		private void InitializeComponent()
		{
			base.HelpContext = 41767;

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AdvancedPanelInfo));

			this._antiAliasingFilteringFlagBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._antiAliasingFilteringFlagBtn);
			this._evmRefPowerAsRMSFlagBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._evmRefPowerAsRMSFlagBtn);
			this._spectrumInversionFlagBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._spectrumInversionFlagBtn);
			this._rrcFilterFlagBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._rrcFilterFlagBtn);
			this._rrcFilterAlphaBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._rrcFilterAlphaBtn);
			this._lowSNRFlagBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._lowSNRFlagBtn);
			this._IFGain = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._IFGain);

			this._antiAliasingFilteringFlagBtn.ButtonStyle = RotaryStyle.VerticalTwoElementTwoLabel;
            this._antiAliasingFilteringFlagBtn.LabelText1 = resources.GetString("_antiAliasingFilteringFlagBtnLabelText1");
            this._antiAliasingFilteringFlagBtn.LabelText2 = resources.GetString("_antiAliasingFilteringFlagBtnLabelText2");
			this._antiAliasingFilteringFlagBtn.AddElement("On", true);
			this._antiAliasingFilteringFlagBtn.AddElement("Off", false);
			this._antiAliasingFilteringFlagBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("AntiAliasingFilteringFlag");
			this._antiAliasingFilteringFlagBtn.Position = 0;
			this._antiAliasingFilteringFlagBtn.Visible = true; 
			this._antiAliasingFilteringFlagBtn.HelpContext = 41768;

			this._evmRefPowerAsRMSFlagBtn.ButtonStyle = RotaryStyle.VerticalTwoElement;
            this._evmRefPowerAsRMSFlagBtn.LabelText1 = resources.GetString("_evmRefPowerAsRMSBtnLabelText1");
			this._evmRefPowerAsRMSFlagBtn.AddElement("RMS", enumEVMRef.RMS);
			this._evmRefPowerAsRMSFlagBtn.AddElement("Max", enumEVMRef.Max);
			this._evmRefPowerAsRMSFlagBtn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("EvmReferenceType");
			this._evmRefPowerAsRMSFlagBtn.Position = 1;
			this._evmRefPowerAsRMSFlagBtn.Visible = true;
			this._evmRefPowerAsRMSFlagBtn.HelpContext = 41769;

			this._spectrumInversionFlagBtn.ButtonStyle = RotaryStyle.VerticalTwoElement;
            this._spectrumInversionFlagBtn.LabelText1 = resources.GetString("_spectrumInversionBtnLabelText1");
			this._spectrumInversionFlagBtn.AddElement("Normal", enumSpectrum.normal);
			this._spectrumInversionFlagBtn.AddElement("Invert", enumSpectrum.invert);
			this._spectrumInversionFlagBtn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("SpectrumInversionType");
			this._spectrumInversionFlagBtn.Position = 2;
			this._spectrumInversionFlagBtn.Visible = true;
			this._spectrumInversionFlagBtn.HelpContext = 41770;

			this._rrcFilterFlagBtn.ButtonStyle = RotaryStyle.HorizontalTwoElement;
            this._rrcFilterFlagBtn.LabelText1 = resources.GetString("_rrcFilterFlagBtnLabelText1");
			this._rrcFilterFlagBtn.AddElement("On", true);
			this._rrcFilterFlagBtn.AddElement("Off", false);
			this._rrcFilterFlagBtn.SelectedBooleanParameter = _dataDictionary["RRCFilterState"] as IBooleanParameter;
			this._rrcFilterFlagBtn.Position = 3;
			this._rrcFilterFlagBtn.HelpContext = 41771;

			this._rrcFilterAlphaBtn.ButtonStyle = ActiveFunctionStyle.BoundedHorizontal;
            this._rrcFilterAlphaBtn.LabelText1 = resources.GetString("_rrcFilterAlphaBtnLabelText1");
			this._rrcFilterAlphaBtn.SelectedDataParameter = _dataDictionary["FilterAlpha"] as IDoubleParameter;
			this._rrcFilterAlphaBtn.Position = 4;
			this._rrcFilterAlphaBtn.HelpContext = 41772;

			this._lowSNRFlagBtn.ButtonStyle = RotaryStyle.VerticalTwoElementTwoLabel;
            this._lowSNRFlagBtn.LabelText1 = resources.GetString("_lowSNRFlagBtnLabelText1");
            this._lowSNRFlagBtn.LabelText2 = resources.GetString("_lowSNRFlagBtnLabelText2");
			this._lowSNRFlagBtn.AddElement("On", true);
			this._lowSNRFlagBtn.AddElement("Off", false);
			this._lowSNRFlagBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LowSNRFlag");
			this._lowSNRFlagBtn.Position = 5;
			this._lowSNRFlagBtn.Visible = true;
			this._lowSNRFlagBtn.HelpContext = 41829;
			
			this._IFGain = SoftKeyInfoFactory.CreateInstance(this._IFGain);
			this._IFGain.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Auto;
			this._IFGain.LabelText1 = resources.GetString("IFGainLabelText1");
			this._IFGain.Readback1 = GetReadbackText("IFGain");
			this._IFGain.Visible = true;
			this._IFGain.Enabled = true;
			this._IFGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			this._IFGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new object[] { new EventHandler(OnIfGainPanel_Activated) });
			this._IFGain.Position=0;
			this._IFGain.HelpContext =41832;						

			m_PhNoiseOptButton = SoftKeyInfoFactory.CreateInstance(m_PhNoiseOptButton);
			m_PhNoiseOptButton.ButtonStyle = OneOfNBranchStyle.AutoBoundedVerticalPadded;
			m_PhNoiseOptButton.HelpContext = 40238;
			m_PhNoiseOptButton.LabelText1 = SoftpanelResources.PhNoiseOptTitle;
			m_PhNoiseOptButton.Name = "m_PhNoiseOptButton";
			m_PhNoiseOptButton.BranchContext = new SoftPanelActivationInfo(
				typeof(PhNoiseOptPanelInfo),
				new object[]{40238, 40238,40238,40238,40238});
			m_PhNoiseOptButton.UserEnabled=true;
			m_PhNoiseOptButton.Position = 1;
			m_PhNoiseOptButton.Enabled=true;
			m_PhNoiseOptButton.Visible=LOModeUtilities.PhaseNoiseOptimizationIsAvailable;
			
			this.Add(this._antiAliasingFilteringFlagBtn);
			this.Add(this._evmRefPowerAsRMSFlagBtn);
			this.Add(this._spectrumInversionFlagBtn);
			this.Add(this._rrcFilterFlagBtn);
			this.Add(this._rrcFilterAlphaBtn);
			this.Add(this._lowSNRFlagBtn);
			AddPageBreak();
			
			this.Add(this._IFGain);
			this.Add(this.m_PhNoiseOptButton);
			this.Title =resources.GetString("Title");
			this.Name = "AdvancedPanelInfo";
			this.HelpContext = 41767;
		}

		public IRotarySoftKeyInfo AntiAliasingFilteringFlagBtn
		{
			get { return _antiAliasingFilteringFlagBtn; }
		}

		public IRotarySoftKeyInfo EvmRefPowerAsRMSFlagBtn
		{
			get { return _evmRefPowerAsRMSFlagBtn; }
		}

		public IRotarySoftKeyInfo SpectrumInversionFlagBtn
		{
			get { return _spectrumInversionFlagBtn; }
		}

		public IRotarySoftKeyInfo RRCFilterFlagBtn
		{
			get { return _rrcFilterFlagBtn; }
		}

		public IActiveFunctionSoftKeyInfo RRCFilterAlphaBtn
		{
			get { return _rrcFilterAlphaBtn; }
		}

		public IRotarySoftKeyInfo LowSNRFlagBtn
		{
			get { return _lowSNRFlagBtn; }
		}

		#region ConnectEvenetHandler and event handlers

		/// <summary>
		/// Subscribes the readback updaters to the phase noise option and IF gain parameters.
		/// DisconnectEvents removes exactly the same two handlers, so any handler added here needs
		/// a matching removal there.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			m_phNoiseOpt.AfterValueChanged += UpdatePhaseReadback;
			_dataDictionary.SafeGet<IBooleanParameter>("IFGain").AfterValueChanged += UpdateIFGainReadback;
		}
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			m_phNoiseOpt.AfterValueChanged -= UpdatePhaseReadback;
			_dataDictionary.SafeGet<IBooleanParameter>("IFGain").AfterValueChanged -= UpdateIFGainReadback;
		}
		
	
		
		/// <summary>
		/// Passed to the IF gain sub-panel through its activation info. When that panel activates,
		/// it receives its help contexts here, and high and low gain share one context. A sender
		/// that is not an IfGainPanelInfo is ignored.
		/// </summary>
		private void OnIfGainPanel_Activated(object sender, EventArgs ea)
		{
			IfGainPanelInfo panelInfo = sender as IfGainPanelInfo;
			if (panelInfo != null)
			{
				panelInfo.HelpContext = 41832;
				panelInfo.IfGainAuto.HelpContext =41833; 
				panelInfo.HighGain.HelpContext =41834;
				panelInfo.LowGain.HelpContext = 41834;
			}
		}
		
		#endregion

		#region Private method to update Autolevel's IFGain readback

		/// <summary>
		/// Reads the named boolean parameter: true shows "High Gain", false "Low Gain". It is
		/// evaluated when the key is built and again whenever the IF gain setting changes.
		/// </summary>
		private string GetReadbackText(string IFGain)
		{
			string newValue;
			if ( _dataDictionary.SafeGet<IBooleanParameter>(IFGain).Value)
				newValue = "High Gain";
			else
				newValue = "Low Gain";

			return newValue;

		}

		/// <summary>
		/// Reuses GetReadbackText, so the text after a change matches the text set when the key was
		/// built. For example, if IFGain becomes false, the key reads "Low Gain".
		/// </summary>
		private void UpdateIFGainReadback(object sender, EventArgs args)
		{
			this._IFGain.Readback1 = GetReadbackText("IFGain");
		}

		#endregion

		/// <summary>
		/// Rereads the parameter from the dictionary rather than using m_phNoiseOpt; both are
		/// looked up under the same "Phase Noise Opt" key.
		/// </summary>
		private void UpdatePhaseReadback(object sender, EventArgs args)
		{
			String newValue;
			
			IIntParameter data = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
			// Maps the option value to readback text: 2 gives wide offset, 3 gives fast tuning,
			// and any other value, such as 0 or 1, falls through to close-in.
			switch (data.Value)
			{
				case 2:
					newValue = SoftpanelResources.PhNoiseOpt_WideOffset;
					break;
				case 3:
					newValue = SoftpanelResources.PhNoiseOpt_FastTuning; 
					break;
				default:
					newValue = SoftpanelResources.PhNoiseOpt_CloseIn; 
					break;
			}
			
			m_PhNoiseOptButton.Readback1 = newValue;

		}
	}
}
