/*
 * Defines the WLAN EVM "Pilot Track" soft panel and the "Tracking Mode" sub-panel it branches to.
 * PilotTrackPanelInfo binds three on/off rotary keys to boolean tracking parameters and adds a
 * branch key that opens TrackingModePanelInfo. While its events are connected, each ActiveContext
 * firing enables or disables the branch key according to the radio standard. The same firing
 * labels the branch key with the currently selected tracking mode. TrackingModePanelInfo offers
 * two one-of-N keys bound to the same TrkMode parameter, and each key returns to the previous
 * panel once pressed.
 */
namespace Agilent.SA.Measurements.WlanEvm
{
	using System;

	using Agilent.SA.AppCommon;
	using Agilent.SA.Application;
	using Agilent.SA.Types;
	using Keysight.SA.Data;
	using Agilent.SA.InstInterfaces;

	/// <summary>
	/// Provides panel info for WlanEvm Pilot Track panel.
	/// </summary>
	internal class PilotTrackPanelInfo : SoftPanelInfo
	{
		protected IRotarySoftKeyInfo m_TrkAmplitudeBtn;
		protected IRotarySoftKeyInfo m_TrkPhaseBtn;
		protected IRotarySoftKeyInfo m_TrkTimingBtn;
		/// <summary>
		/// Branch key whose Enabled state and SupplementalText are rewritten by the two handlers.
		/// </summary>
		protected IBranchSoftKeyInfo m_TrkModeBtn;
		private IEnumParameter _TrackingMode;
		private IEnumParameter _RadioStd;

		/// <summary>
		/// This is the class constructor.
		/// </summary>
		/// <param name="dd">The data dictionary.</param>
		public PilotTrackPanelInfo(IDataDictionary dd)
			: base(dd)
		{
			// Set the name for this soft panel info instance.
			this.Name = "PilotTrackPanelInfo";

			// Set the tab title for this panel info instance.
			this.Title = "Pilot Track";

			this.HelpContext = 46359;

			// Initialize the soft keys
			this.InitializeSoftkeys();

			// Both handlers read these fields, so they must be set before ActiveContext fires.
			_RadioStd = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
			_TrackingMode = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.TrkMode);

		}

		#region Overrides
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// The keys are refreshed when the panel becomes the active context, not on each
			// parameter change.
			this.ActiveContext += this.OnRadioStdChanged;
			this.ActiveContext += this.OnPilotTrackingModeChanged;

		}
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// Removes the same two handlers, so repeated connect/disconnect cycles do not stack
			// subscriptions.
			this.ActiveContext -= this.OnRadioStdChanged;
			this.ActiveContext -= this.OnPilotTrackingModeChanged;
		}
		#endregion

		#region Private Methods

		private void InitializeSoftkeys()
		{

			// Initialize the Track Amplitude Radio Button.
			this.m_TrkAmplitudeBtn = SoftKeyInfoFactory.CreateInstance(m_TrkAmplitudeBtn);
			this.m_TrkPhaseBtn = SoftKeyInfoFactory.CreateInstance(m_TrkPhaseBtn);
			this.m_TrkTimingBtn = SoftKeyInfoFactory.CreateInstance(m_TrkTimingBtn);

			// Track Amplitude uses DualLine, so its label is split across LabelText1 and
			// LabelText2.
			this.m_TrkAmplitudeBtn.ButtonStyle = RotaryStyle.DualLine;
			this.m_TrkAmplitudeBtn.Enabled = true;
			this.m_TrkAmplitudeBtn.HelpContext = 46360;
			this.m_TrkAmplitudeBtn.LabelText1 = "Track";
			this.m_TrkAmplitudeBtn.LabelText2 = "Amplitude";
			// Each rotary maps "On" to true and "Off" to false on its bound boolean parameter.
			this.m_TrkAmplitudeBtn.AddElement("On", true);
			this.m_TrkAmplitudeBtn.AddElement("Off", false);
			this.m_TrkAmplitudeBtn.Name = "m_TrkAmplitudeBtn";
			this.m_TrkAmplitudeBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TrkAmplitude);
			this.m_TrkAmplitudeBtn.UserEnabled = true;
			this.m_TrkAmplitudeBtn.Visible = true;

			// Initialize the Track Phase Error Radio Button.
			this.m_TrkPhaseBtn.ButtonStyle = RotaryStyle.SingleLine;
			this.m_TrkPhaseBtn.Enabled = true;
			this.m_TrkPhaseBtn.HelpContext = 46361;
			this.m_TrkPhaseBtn.LabelText1 = "Track Phase";
			this.m_TrkPhaseBtn.AddElement("On", true);
			this.m_TrkPhaseBtn.AddElement("Off", false);
			this.m_TrkPhaseBtn.Name = "m_TrkPhaseBtn";
			this.m_TrkPhaseBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TrkPhase);
			this.m_TrkPhaseBtn.UserEnabled = true;
			this.m_TrkPhaseBtn.Visible = true;

			// Initialize the Track Timing Error Radio Button.
			this.m_TrkTimingBtn.ButtonStyle = RotaryStyle.SingleLine;
			this.m_TrkTimingBtn.Enabled = true;
			this.m_TrkTimingBtn.HelpContext = 46362;
			this.m_TrkTimingBtn.LabelText1 = "Track Timing";
			this.m_TrkTimingBtn.AddElement("On", true);
			this.m_TrkTimingBtn.AddElement("Off", false);
			this.m_TrkTimingBtn.Name = "m_TrkTimingBtn";
			this.m_TrkTimingBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TrkTiming);
			this.m_TrkTimingBtn.UserEnabled = true;
			this.m_TrkTimingBtn.Visible = true;

			this.m_TrkTimingBtn.Visible = true;
			// Initialize the Track Mode Branch Button
			this.m_TrkModeBtn = SoftKeyInfoFactory.CreateInstance(m_TrkModeBtn);
			this.m_TrkModeBtn.Name = "m_TrkModeBtn";
			this.m_TrkModeBtn.ButtonStyle = BranchStyle.Simple;
			this.m_TrkModeBtn.LabelText1 = "Track Mode";
			// Pressing Track Mode opens a TrackingModePanelInfo panel.
			this.m_TrkModeBtn.BranchContext = new SoftPanelActivationInfo(typeof(TrackingModePanelInfo));
			this.m_TrkModeBtn.ApplyProperties();
			this.m_TrkModeBtn.HelpContext = -1;

			// Add the softkeys to this panel.
			this.Add(this.m_TrkAmplitudeBtn);
			this.Add(this.m_TrkPhaseBtn);
			this.Add(this.m_TrkTimingBtn);
			this.Add(this.m_TrkModeBtn);
		}


		protected void OnRadioStdChanged(object sender, EventArgs e)
		{
			// UserEnabled is forced true on every call, so only Enabled carries the result of the
			// standard check.
			this.m_TrkModeBtn.UserEnabled=true;
			// The mode key is disabled for 802.11a/g OFDM and for 802.11p, and enabled for every
			// other standard.
			if (Utilities.Is11ag_OFDM(_RadioStd) || (WLANRadioStandard)this._RadioStd.Value == WLANRadioStandard.C802_11p)
			{ this.m_TrkModeBtn.Enabled = false; }
			else { this.m_TrkModeBtn.Enabled = true; }
		}

		protected void OnPilotTrackingModeChanged(object sender, EventArgs e)
		{
			// For example, a PreEq mode shows "Pre EQ" beneath the Track Mode label.
			switch ((PilotTrackMode)this._TrackingMode.Value)
			{
				case PilotTrackMode.PostEq:
					this.m_TrkModeBtn.SupplementalText = "Post EQ";
					break;
				case PilotTrackMode.PreEq:
					this.m_TrkModeBtn.SupplementalText = "Pre EQ";
					break;
				default:		// if user has not selected the pilot tracking mode, e.g. by Meas Done
					this.m_TrkModeBtn.SupplementalText = "";
					break;
			}
		}
		#endregion

	}

	/// <summary>
	/// Sub-panel listing the two pilot tracking modes as a single mutually exclusive choice.
	/// </summary>
	internal class TrackingModePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Group holding the Post EQ and Pre EQ keys; AddKeys registers it with the panel.
		/// </summary>
		protected OneOfNInfoList selections;
		protected IOneOfNSelectionSoftKeyInfo _postEQ, _preEQ;

		#region ctors
		public TrackingModePanelInfo(IDataDictionary data)
			: this(data, new object[0])
		{ }

		public TrackingModePanelInfo(IDataDictionary data,
									 object[] args)

			: base(data, args)

		{
			this.Name = "PilotTrackingMode";
			this.Title = "Tracking Mode";
			this.HelpContext = -1;

			// CreateKeys must run first, since AddKeys registers selections and the keys that it
			// builds.
			CreateKeys(args);

			AddKeys(args);

		}
		#endregion
		protected virtual void CreateKeys(object[] args)
		{
			selections = new OneOfNInfoList(this._postEQ, this._preEQ);
			// Binds the group to TrkMode, the same parameter PilotTrackPanelInfo reads for its
			// supplemental text.
			selections.BindParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.TrkMode);

			this._postEQ = SoftKeyInfoFactory.CreateInstance(this._postEQ);
			this._postEQ.LabelText1 = "Post EQ";
			// Positions 0 and 1 put Post EQ first and Pre EQ second.
			this._postEQ.Position = 0;
			this._postEQ.HelpContext = -1;
			this._postEQ.ButtonStyle = ImmediateActionStyle.Simple;
			// ButtonData holds the PilotTrackMode value that this key stands for in the bound
			// group.
			this._postEQ.ButtonData = PilotTrackMode.PostEq;
			// After a selection the display returns to the panel that branched here.
			this._postEQ.BranchContext = SoftPanelInfo.ReturnToPrevious;
			selections.Add(this._postEQ);

			this._preEQ = SoftKeyInfoFactory.CreateInstance(this._preEQ);
			this._preEQ.LabelText1 = "Pre EQ";
			this._preEQ.Position = 1;
			this._preEQ.HelpContext = -1;
			this._preEQ.ButtonStyle = ImmediateActionStyle.Simple;
			this._preEQ.ButtonData = PilotTrackMode.PreEq;
			this._preEQ.BranchContext = SoftPanelInfo.ReturnToPrevious;
			selections.Add(this._preEQ);
		}

		protected virtual void AddKeys(object[] args)
		{
			// Registers the group so the panel treats its keys as one choice.
			this.OneOfNInfoListCollection.Add(selections);

			// Each key is added only if CreateKeys produced it.
			if (this._postEQ != null)
				this.Add(this._postEQ);

			if (this._preEQ != null)
				this.Add(this._preEQ);
		}
	}
}
