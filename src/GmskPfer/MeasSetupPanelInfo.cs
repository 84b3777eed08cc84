/*
 * Builds the two-page Meas Setup soft panel. Page one holds the averaging keys and a branch to the
 * burst sync panel. Page two holds an IF gain branch, a branch to the Limits panel and a Meas
 * Preset key. Each key first takes its properties from a resource set, and then the code sets the
 * rest. The burst sync and IF gain readbacks are refreshed when the panel is activated. They are
 * also refreshed when "Burst Sync", "IFGainAuto" or "IFGain" changes, through
 * ControlsHelper.SafeBeginInvoke on ParentControl.
 */
using System;
using System.Resources;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;

//
// MeasSetupPanelInfo.cs
//

namespace Agilent.SA.Measurements.GmskPfer
{
	/// <summary>
	/// This softpanel info class contains all the soft keys for the Meas Setup panel.
	/// </summary>
	public class MeasSetupPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Constructor for the MeasSetupPanelInfo class.
		/// </summary>
		/// <param name="data">DataDictionary object.</param>
		/// <param name="constructorArgs">Constructor arguments.</param>
		public MeasSetupPanelInfo(IDataDictionary data, object[] constructorArgs)
			: base(data, constructorArgs)
		{
			// Each page gets six slots: two keys, three blank keys, then a final key. AddPageBreak
			// separates the two pages.
			InitializeMeasSetupPanel1();
			AddPageBreak();
			InitializeMeasSetupPanel2();

			// name, title, help, activation context
			Name = "MeasSetupPanel";
			Title = "Meas Setup";
			// OnActivated refreshes both readbacks so they reflect the current parameter values
			// when the panel is activated, not only after a change event.
			ActiveContext  = new EventHandler(OnActivated);
			HelpContext = 14510;
		}

		#region ISoftKeyInfoProvider members

		/// <summary>
		/// The Meas Setup panel softkeys.
		/// </summary>
		private void InitializeMeasSetupPanel1()
		{
			// Set panel properites from string resource for default values which has been defined in "Resources" folder
			ResourceManager rm = 
				new ResourceManager(
				"Agilent.SA.MeasPresentation.Gmsk.Pfer.SoftkeyPanels.Resources.MeasSetupPanelInfo", 
				System.Reflection.Assembly.GetExecutingAssembly());

			// The keys are created before SetPropertiesFromResource is called on them, which is
			// why creation comes first.
			m_averageBurstsButton = SoftKeyInfoFactory.CreateInstance(m_averageBurstsButton);
			m_averageModeButton = SoftKeyInfoFactory.CreateInstance(m_averageModeButton);
			m_syncTypeButton = SoftKeyInfoFactory.CreateInstance(m_syncTypeButton);

			// set default label text
			m_averageBurstsButton.SetPropertiesFromResource("MeasSetup.AvgBurst.", rm);
			m_averageModeButton.SetPropertiesFromResource("MeasSetup.AvgMode.", rm);
			m_syncTypeButton.SetPropertiesFromResource("MeasSetup.BurstSync.", rm);
			
			// AvgBurstSoft
			m_averageBurstsButton.BinaryVisible = true;
			m_averageBurstsButton.BinaryLeftText = "On";
			m_averageBurstsButton.BinaryRightText = "Off";
			m_averageBurstsButton.ButtonStyle = ActiveFunctionStyle.SpinKnob; 
			m_averageBurstsButton.Enabled = true;
			m_averageBurstsButton.KeyState = SoftKeyStates.Normal;
			m_averageBurstsButton.Name = "m_averageBurstsButton";
			m_averageBurstsButton.UserEnabled = false;
			m_averageBurstsButton.Visible = true;
			m_averageBurstsButton.InAllPages = false;
			m_averageBurstsButton.SelectedDataParameter = _dataDictionary["Average Number"] as INumericParameter;
			m_averageBurstsButton.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
			m_averageBurstsButton.HelpContext = 14520;


			// AvgModeSoft
			m_averageModeButton.ButtonStyle = RotaryStyle.TwoState;
			m_averageModeButton.Enabled = true;
			m_averageModeButton.KeyState = SoftKeyStates.Normal;
			m_averageModeButton.Name = "m_averageModeButton";
			m_averageModeButton.UserEnabled = false;
			m_averageModeButton.Visible = true;
			m_averageModeButton.InAllPages = false;
			// Each label carries an ExpRepeat value, which is matched against the enum value of
			// the bound "Average Mode" parameter.
			m_averageModeButton.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
			m_averageModeButton.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
			m_averageModeButton.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;
			m_averageModeButton.HelpContext = 14521;

			// BurstSyncBranch
			m_syncTypeButton.ButtonStyle = BranchStyle.Branch;
			m_syncTypeButton.KeyState = SoftKeyStates.Normal;
			m_syncTypeButton.Name = "m_syncTypeButton";
			m_syncTypeButton.SelectedKeyState = false;
			// This text is a starting value that UpdateBurstSyncReadback replaces with the display
			// name of the current Burst Sync value.
			m_syncTypeButton.SupplementalText = "Training Seq";
			m_syncTypeButton.UserEnabled = false;
			m_syncTypeButton.Visible = true;
			m_syncTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(BurstSyncPanelInfo));
			m_syncTypeButton.HelpContext = 14523;

			Add(m_averageBurstsButton);
			Add(m_averageModeButton); 
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			Add(m_syncTypeButton);
		}

		void InitializeMeasSetupPanel2()
		{
			// Set panel properites from string resource for default values which has been defined in "Resources" folder
			ResourceManager rm = 
				new ResourceManager(
				"Agilent.SA.MeasPresentation.Gmsk.Pfer.SoftkeyPanels.Resources.MeasSetupPanelInfo", 
				System.Reflection.Assembly.GetExecutingAssembly());

			m_ifGainButton = SoftKeyInfoFactory.CreateInstance(m_ifGainButton);
			m_limitsButton = SoftKeyInfoFactory.CreateInstance(m_limitsButton);
			m_measPreset = SoftKeyInfoFactory.CreateInstance(m_measPreset);

			// set default label text
			m_ifGainButton.SetPropertiesFromResource("MeasSetup.IfGain.", rm);
			m_limitsButton.SetPropertiesFromResource("MeasSetup.Limits.", rm);
			m_measPreset.SetPropertiesFromResource("MeasSetup.MeasPreset.", rm);
			
			// IF Gain Auto
			m_ifGainButton.ButtonStyle = BranchStyle.Branch;
			m_ifGainButton.KeyState = SoftKeyStates.Normal;
			m_ifGainButton.Name = "m_ifGainButton";
			m_ifGainButton.SelectedKeyState = false;
			m_ifGainButton.Readback1 = "Low Gain";
			m_ifGainButton.UserEnabled = false;
			// IoUtils.IFGainIsAvailable is read once, here, so the key's visibility is fixed when
			// the panel is built.
			m_ifGainButton.Visible = IoUtils.IFGainIsAvailable;
			m_ifGainButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			// OnIfGainKey is passed as a constructor argument to IfGainPanelInfo. When it is
			// called with that panel as sender, it sets the help contexts on it.
			m_ifGainButton.BranchContext = new SoftPanelActivationInfo(
				typeof(Agilent.SA.Measurements.IfGainPanelInfo), new object[] { new EventHandler(OnIfGainKey) });
			m_ifGainButton.HelpContext = 14524;

			// LimitsBtn
			m_limitsButton.ButtonStyle = BranchStyle.None;
			m_limitsButton.KeyState = SoftKeyStates.Normal;
			m_limitsButton.Name = "m_limitsButton";
			m_limitsButton.SelectedKeyState = false;
			m_limitsButton.UserEnabled = false;
			m_limitsButton.Visible = true;

			m_limitsButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo));
			m_limitsButton.HelpContext = 14512;

			// Meas Preset button
			m_measPreset.ButtonStyle = GreenButtonStyle.SingleLine;
			m_measPreset.KeyState = SoftKeyStates.Normal;
			m_measPreset.Name = "m_measPreset";
			m_measPreset.UserEnabled = false;
			m_measPreset.Visible = true;

			m_measPreset.HelpContext = 14536;
			// A click runs OnMeasPresetClick, which requests a measurement preset.
			m_measPreset.Click = new EventHandler(OnMeasPresetClick);

			Add(m_ifGainButton);
			Add(m_limitsButton);
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			Add(m_measPreset);
		}

		private void OnActivated(object sender, EventArgs ea)
		{
			UpdateBurstSyncReadback();
			UpdateIfGainReadback();
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			IEnumParameter burstSyncSelect =
				_dataDictionary["Burst Sync"] as IEnumParameter;
			if (burstSyncSelect != null)
			{
				burstSyncSelect.AfterValueChanged +=
				new EventHandler(OnBurstSyncTypeValueChanged);
			}

			// IFGainAuto and IFGain both trigger the same readback refresh, even though the
			// readback reads only IFGain.
			IBooleanParameter ifGainAuto = _dataDictionary["IFGainAuto"] as IBooleanParameter;
			if (ifGainAuto != null)
			{
				ifGainAuto.AfterValueChanged += new EventHandler(OnIfGainValueChanged);
			}
			IBooleanParameter ifGain = _dataDictionary["IFGain"] as IBooleanParameter;
			if (ifGain != null)
			{
				ifGain.AfterValueChanged += new EventHandler(OnIfGainValueChanged);
			}
		}

		/// <summary>
		/// Each detach uses a new delegate, which compares equal to the one attached in
		/// ConnectEvents because the target and method match.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			IEnumParameter burstSyncSelect =
				_dataDictionary["Burst Sync"] as IEnumParameter;
			if (burstSyncSelect != null)
			{
				burstSyncSelect.AfterValueChanged -=
				new EventHandler(OnBurstSyncTypeValueChanged);
			}
			IBooleanParameter ifGainAuto = _dataDictionary["IFGainAuto"] as IBooleanParameter;
			if (ifGainAuto != null)
			{
				ifGainAuto.AfterValueChanged -= new EventHandler(OnIfGainValueChanged);
			}
			IBooleanParameter ifGain = _dataDictionary["IFGain"] as IBooleanParameter;
			if (ifGain != null)
			{
				ifGain.AfterValueChanged -= new EventHandler(OnIfGainValueChanged);
			}
		}

		void OnBurstSyncTypeValueChanged(object sender, EventArgs e)
		{
			System.Windows.Forms.MethodInvoker eDel = delegate
			{
				this.UpdateBurstSyncReadback();
			};
			ControlsHelper.SafeBeginInvoke((System.Windows.Forms.Control)ParentControl, eDel);
		}

		/// <summary>
		/// The current Burst Sync value is cast to GsmBurstSyncType and used to index Members. That
		/// member's DisplayName becomes the branch key's supplemental text.
		/// </summary>
		private void UpdateBurstSyncReadback()
		{
			IEnumParameter burstSyncParam = 
				_dataDictionary.SafeGet("Burst Sync") as IEnumParameter;
			GsmBurstSyncType burstSync = (GsmBurstSyncType)burstSyncParam.Value;
			m_syncTypeButton.SupplementalText = burstSyncParam.Members[burstSync].DisplayName;
		}

		void OnIfGainValueChanged(object sender, EventArgs e)
		{
			System.Windows.Forms.MethodInvoker eDel = delegate
			{
				this.UpdateIfGainReadback();
			};
			ControlsHelper.SafeBeginInvoke((System.Windows.Forms.Control)ParentControl, eDel);
		}
		private void UpdateIfGainReadback()
		{
			IBooleanParameter ifGainParam = 
				_dataDictionary.SafeGet("IFGain") as IBooleanParameter;
			// A true IFGain value shows "High Gain" and false shows "Low Gain", the same text the
			// key is given at construction.
			if (ifGainParam.Value == true)
			{
				m_ifGainButton.Readback1 = "High Gain";
			}
			else
			{
				m_ifGainButton.Readback1 = "Low Gain";
			}
		}


		protected void OnMeasPresetClick(object sender, EventArgs e)
		{
			// While AppHelpProvider.State is true, the click does nothing. It also does nothing if
			// no IStateManager service is returned.
			if (!AppHelpProvider.State)
			{
				IStateManager stateMgr = InstrumentServiceProvider.GetService<IStateManager>();
				if (stateMgr != null)
					stateMgr.Preset(PresetType.MeasPreset);
			}
		}

		private void OnIfGainKey(object sender, EventArgs ea)
		{

			// A sender that is not an IfGainPanelInfo is ignored. The HighGain and LowGain keys
			// share one help context.
			IfGainPanelInfo ifGainPnlInf = sender as IfGainPanelInfo;
			if (ifGainPnlInf != null)
			{
				ifGainPnlInf.HelpContext = 14524;
				ifGainPnlInf.IfGainAuto.HelpContext = 14525;
				ifGainPnlInf.HighGain.HelpContext = 14526;
				ifGainPnlInf.LowGain.HelpContext = 14526;
			}
		}
		#endregion

		private delegate void eventDelegate();

		protected IActiveFunctionSoftKeyInfo m_averageBurstsButton;
		protected IRotarySoftKeyInfo m_averageModeButton;
		protected IBranchSoftKeyInfo m_syncTypeButton;
		protected IAutoOneOfNSoftKeyInfo m_ifGainButton;
		protected IBranchSoftKeyInfo m_limitsButton;
		protected IGreenSoftKeyInfo m_measPreset;
	}
}
