/*
 * Builds a soft-key panel for the adaptive equalizer. Four keys are bound directly to
 * data-dictionary parameters: on/off, filter length, adaptation constant and hold. A fifth,
 * momentary key sets a reset flag parameter to true when pressed. The constructor looks up that
 * flag before the keys are built, and the keys are added at positions 0 to 4.
 */
using System;
using System.Resources;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.Vsa.LTE;

using Keysight.SA;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
	public class AdaptiveEqualizerPanelInfo : SoftPanelInfo
	{
		private IDataDictionary m_data;
		private IBooleanParameter m_equalizerReset;

		#region member declarations
		protected IRotarySoftKeyInfo _eqFilterOnOffBtn;
		protected IActiveFunctionSoftKeyInfo _eqFilterLengthBtn;
		protected IActiveFunctionSoftKeyInfo _eqAdaptionConstantBtn;
		protected IRotarySoftKeyInfo _eqFilterHoldBtn;
		protected IImmediateActionSoftKeyInfo _eqFilterResetBtn;
		#endregion

		public AdaptiveEqualizerPanelInfo(IDataDictionary data) : base (data)
		{
			m_data = data;
            // Looked up once here, so the reset handler can write to it later without another
            // dictionary lookup.
            m_equalizerReset = data.SafeGet<IBooleanParameter>("EqualizerResetFlag");
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			base.HelpContext = 41755;

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AdaptiveEqualizerPanelInfo));
			this._eqFilterOnOffBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._eqFilterOnOffBtn);
			this._eqFilterLengthBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._eqFilterLengthBtn);
			this._eqAdaptionConstantBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._eqAdaptionConstantBtn);
			this._eqFilterHoldBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._eqFilterHoldBtn);
			this._eqFilterResetBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._eqFilterResetBtn);

			this._eqFilterOnOffBtn.ButtonStyle = RotaryStyle.HorizontalTwoElement;
            this._eqFilterOnOffBtn.LabelText1 = resources.GetString("_eqFilterOnOffBtnLabelText1");
			this._eqFilterOnOffBtn.AddElement("On", true);
			this._eqFilterOnOffBtn.AddElement("Off", false);
			this._eqFilterOnOffBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("EqualizerFlag");
			this._eqFilterOnOffBtn.Position = 0;
			this._eqFilterOnOffBtn.HelpContext = 41756;

			this._eqFilterLengthBtn.ButtonStyle = ActiveFunctionStyle.BoundedHorizontal;
			this._eqFilterLengthBtn.LabelText1 = resources.GetString("_eqFilterLengthBtnLabelText1");
			this._eqFilterLengthBtn.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("EqualizerLength");
			this._eqFilterLengthBtn.Position = 1;
			this._eqFilterLengthBtn.HelpContext = 41757;

			this._eqAdaptionConstantBtn.ButtonStyle = ActiveFunctionStyle.BoundedHorizontal;
			this._eqAdaptionConstantBtn.LabelText1 = resources.GetString("_eqAdaptionConstantBtnLabelText1");
			this._eqAdaptionConstantBtn.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("EqualizerAdaptationConstant");
			this._eqAdaptionConstantBtn.Position = 2;
			this._eqAdaptionConstantBtn.HelpContext = 41828;

			this._eqFilterHoldBtn.ButtonStyle = RotaryStyle.HorizontalTwoElement;
            this._eqFilterHoldBtn.LabelText1 = resources.GetString("_eqFilterHoldBtnLabelText1");
			this._eqFilterHoldBtn.AddElement("On", true);
			this._eqFilterHoldBtn.AddElement("Off", false);
			this._eqFilterHoldBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("EqualizerHoldFlag");
			this._eqFilterHoldBtn.Position = 3;
			this._eqFilterHoldBtn.HelpContext = 41758;

			this._eqFilterResetBtn.ButtonStyle = ImmediateActionStyle.Momentary;
            this._eqFilterResetBtn.LabelText1 = resources.GetString("_eqFilterResetBtnLabelText1");
			this._eqFilterResetBtn.Click += new System.EventHandler(EqualizerCoeffsReset);
			this._eqFilterResetBtn.Position = 4;
			this._eqFilterResetBtn.HelpContext = 41759;

			this.Add(this._eqFilterOnOffBtn);
			this.Add(this._eqFilterLengthBtn);
			this.Add(this._eqAdaptionConstantBtn);
			this.Add(this._eqFilterHoldBtn);
			this.Add(this._eqFilterResetBtn);
			this.Title = resources.GetString("Title");
			this.Name = "AdaptiveEqualizerPanelInfo";
			this.HelpContext = 41755;
		}

		public IRotarySoftKeyInfo EQFilterOnOffBtn
		{
			get { return _eqFilterOnOffBtn; }
		}

		public IActiveFunctionSoftKeyInfo EQFilterLengthBtn
		{
			get { return _eqFilterLengthBtn; }
		}

		public IActiveFunctionSoftKeyInfo EQAdaptionConstantBtn
		{
			get { return _eqAdaptionConstantBtn; }
		}

		public IRotarySoftKeyInfo EQFilterHoldBtn
		{
			get { return _eqFilterHoldBtn; }
		}

		public IImmediateActionSoftKeyInfo EQFilterResetBtn
		{
			get { return _eqFilterResetBtn; }
		}

		private void EqualizerCoeffsReset(object sender, EventArgs e)
		{
			// Only raises the flag. This class never sets it back to false, so pressing the key
			// again while it is still true does not change its value.
			this.m_equalizerReset.Value = true;
		}
	}
}
