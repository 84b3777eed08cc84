/*
 * Builds the sweep control soft panel: sweep time, acquisition time, sweep number and pause keys,
 * a blank slot, a gate branch key, and a points key that is added only under the Ibwa license. The
 * constructor runs AddKeys, BindData and AttachEventHandlers in that order. BindData writes into
 * buttons that AddKeys created, and the handlers read the parameters that BindData fetched. The
 * handlers swap which time keys are enabled when MeasMethod changes and relabel the pause and gate
 * keys from their parameters. Each handler also runs once at the end of setup so the keys start
 * out matching the current values.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

namespace  Agilent.SA.Measurements.IbemMeasurement
{
	/// <summary>
	/// Summary description for IbemSweepControlPanelInfo.
	/// </summary>
	public class IbemSweepControlPanelInfo : SoftPanelInfo
	{
		// Strings for key labels based on state
		static readonly string PauseKeyLabel = "Pause";
		/// <summary>
		/// The pause key's label is chosen from these by OnIsPausingChanged, replacing the resource
		/// label set in AddKeys.
		/// </summary>
		static readonly string ResumeKeyLabel = "Resume";

		// Data members
		IEnumParameter	m_sweepTypeUI;
		ITimeParameter	m_sweepTime;
		IIntParameter   m_sweepNum;
		ITimeParameter	m_acqTime;
		IBooleanParameter	m_isPausing;
		IBooleanParameter	m_gateState;
		IIntParameter	m_sweepPoints;
		IBooleanParameter m_sweepPointsAuto;

		// Softkeyinfos
		IActiveFunctionSoftKeyInfo	m_SweepTimeButton;
		IActiveFunctionSoftKeyInfo	m_AcqTimeButton;
        IActiveFunctionSoftKeyInfo  m_SweepNumButton;
		IImmediateActionSoftKeyInfo	m_PauseButton;
		IBranchSoftKeyInfo			m_GateButton;
		IActiveFunctionSoftKeyInfo	m_PointsButton;

		/// <summary>
		/// Used by BindData for lookups and passed on to the gate panel's activation info.
		/// </summary>
		IDataDictionary m_data;

		public IbemSweepControlPanelInfo(IDataDictionary dic):base(dic)
		{
			m_data = dic;
			HelpContext = 42659;

			AddKeys();
			BindData();
			AttachEventHandlers();
		}

		/// <summary>
		/// Sweep time becomes the active function only when its key exists, is enabled and the
		/// method is Ibem. Under Ibwa the key is disabled, so the active function is left
		/// unchanged.
		/// </summary>
		private void SweepControlPanel_ActiveContext(object sender, EventArgs e)
		{
			if((m_SweepTimeButton != null)  && 
				( m_SweepTimeButton.Enabled &&
				 ((BluetoothEnums.MeasureMethod)m_sweepTypeUI.Value == BluetoothEnums.MeasureMethod.Ibem )))
			{
				ActiveFunction = m_SweepTimeButton;
			}
		}

		private void AttachEventHandlers()
		{
			// Refreshes the enable states first, so the Enabled check in
			// SweepControlPanel_ActiveContext sees the current method.
			ActiveContext = delegate(object sender, EventArgs e)
			{
				OnSweepTypeValueChanged(sender, e);
				SweepControlPanel_ActiveContext(sender, e);
			};

			IImmediateActionSoftKeyInfo btnSKInfo = m_PauseButton;
			// The pause click is wired directly, while the parameter handlers below are registered
			// by event name through the base panel.
			btnSKInfo.Click += new System.EventHandler(OnPauseResume_Button);
			AddEventInfo(m_sweepTypeUI, new EventHandler(OnSweepTypeValueChanged), "AfterValueChanged", true);
			AddEventInfo(m_isPausing,	new System.EventHandler(OnIsPausingChanged), "AfterValueChanged", true);
			AddEventInfo(m_gateState,	new System.EventHandler(OnGateStateChanged), "AfterValueChanged", true);
			// Of the gating options, only radar gating is shown. These flags and m_data go into
			// the gate panel's activation info.
			bool showRadarGating = true;
			bool showSweepGating = false;
			bool showGateMethod = false;
			bool showGateDelay = false;
			bool showUnsupportedGatingConfigKeys = false;

			{
				SoftPanelActivationInfo gatePanelActivationInfo = new SoftPanelActivationInfo(
					typeof(GatePanelInfo),
					m_data,
					showRadarGating,
					showSweepGating,
					showGateMethod,
					null,
					showGateDelay,
					showUnsupportedGatingConfigKeys);
				m_GateButton.BranchContext = gatePanelActivationInfo;
			}

			// Applies the initial method, pause and gate state to the keys.
			OnSweepTypeValueChanged(this, null);
			OnIsPausingChanged(this, null);
			OnGateStateChanged(this, null);
		}
		/// <summary>
		/// Bind softkeys to their paramteres.
		/// </summary>
		private void BindData()
		{
			m_sweepTypeUI = m_data["MeasMethod"] as IEnumParameter;
			// With the as-casts, a missing or wrongly typed entry leaves the field null, and the
			// later handlers read Value from these fields without a null check.
			AssertUtil.DebugAssert("IbemSweepControlPanelInfo", m_sweepTypeUI != null, "Couldn't get Sweep Type");
            
			m_sweepTime = m_data["Sweep Time"] as ITimeParameter;
			AssertUtil.DebugAssert("IbemSweepControlPanelInfo", m_sweepTime != null, "Couldn't get Sweep Time");
			m_SweepTimeButton.SelectedDataParameter = m_sweepTime;

			m_acqTime = m_data["BTModeAcqTime"] as ITimeParameter;
			AssertUtil.DebugAssert("IbemSweepControlPanelInfo", m_acqTime != null, "Couldn't get Acq Time");
			m_AcqTimeButton.SelectedDataParameter = m_acqTime;

            m_sweepNum = m_data["SweepNum"] as IIntParameter;
            AssertUtil.DebugAssert("IbemSweepControlPanelInfo", m_sweepNum != null, "Couldn't get Sweep Num");
            m_SweepNumButton.SelectedDataParameter = m_sweepNum;

			m_isPausing = m_data["m_isPausing"] as IBooleanParameter;
			AssertUtil.DebugAssert("IbemSweepControlPanelInfo", m_isPausing != null, "Couldn't get isPausing");

			m_gateState = m_data["GateState"] as IBooleanParameter;
			AssertUtil.DebugAssert("IbemSweepControlPanelInfo", m_gateState != null, "Couldn't get Gate State");


			m_sweepPoints = m_data["Sweep Points"] as IIntParameter;
			AssertUtil.DebugAssert("IbemSweepControlPanelInfo", m_sweepPoints != null, "Couldn't get Sweep Points");
			m_PointsButton.SelectedDataParameter = m_sweepPoints;

			m_sweepPointsAuto = m_data["SweepPointsAuto"] as IBooleanParameter;
			AssertUtil.DebugAssert("IbemSweepControlPanelInfo", m_sweepPointsAuto != null, "Couldn't get Sweep Points Auto");
			// The points key is bound to both the count and its auto flag, matching its CondCouple
			// style.
			m_PointsButton.SelectedBooleanParameter = m_sweepPointsAuto;		
		}


		/// <summary>
		/// Add all the keys and setup some properties.
		/// </summary>
		private void AddKeys()
		{
			Title = SoftpanelResources.SweepControl;
            Name = "_sweepCtrl";
			m_SweepTimeButton = AddActiveFunctionKey(ActiveFunctionStyle.Value, SoftpanelResources.SweepTime);
			m_SweepTimeButton.UserEnabled = true;
			m_SweepTimeButton.HelpContext = 42660;

			m_AcqTimeButton = AddActiveFunctionKey(ActiveFunctionStyle.Value, SoftpanelResources.AcquisitionTime);
			m_AcqTimeButton.HelpContext = 42661;
			m_AcqTimeButton.UserEnabled = true;

            m_SweepNumButton = AddActiveFunctionKey(ActiveFunctionStyle.Value, SoftpanelResources.SweepNumber);
            m_SweepNumButton.HelpContext = 42673;

			m_PauseButton = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.Pause);
			m_PauseButton.HelpContext = 18061;
        
			//softkey that toggles gating [on | off]
			AddBlankKey();
			// "[LO]" is the initial text; OnGateStateChanged replaces it with the on/off form.
			m_GateButton = AddBranchKey(BranchStyle.Normal, SoftpanelResources.Gate,  null, "[LO]" );
			m_GateButton.HelpContext = 3292;
			m_GateButton.UserEnabled = true;

			//Number of points key
			m_PointsButton = SoftKeyInfoFactory.CreateInstance(m_PointsButton);
			m_PointsButton.Name = "m_PointsButton";
			m_PointsButton.ButtonStyle = ActiveFunctionStyle.CondCouple;
			m_PointsButton.LabelText1 = SoftpanelResources.Points;
			m_PointsButton.HelpContext = 42681;
			m_PointsButton.Enabled = m_PointsButton.Visible = true;
            //Only show points if N9068A option in installed
            BluetoothType BtLicense = BluetoothType.Ibwa;
            if (BluetoothUtilities.IsLicensed(BtLicense))
            {
                this.Add(m_PointsButton);
            }

		}

		// ------------ Callbacks -----------
		private void OnPauseResume_Button(object sender, EventArgs e)
		{
			// Only flips the shared parameter; the label follows through OnIsPausingChanged.
			m_isPausing.Value = !m_isPausing.Value;
		}

		private void OnIsPausingChanged(object sender, EventArgs e)
		{
			if (m_isPausing.Value)
			{
                m_PauseButton.LabelText1 = ResumeKeyLabel;
			}
			else
			{
                m_PauseButton.LabelText1 = PauseKeyLabel;
			}
		}

		private void OnSweepTypeValueChanged(object sender, EventArgs e)
		{
			BluetoothEnums.MeasureMethod measureMethod = (BluetoothEnums.MeasureMethod)m_sweepTypeUI.Value;

			// The two methods are mirror images. Under Ibem, sweep time and points are enabled and
			// acquisition time is disabled; Ibwa does the reverse, and UserEnabled is always set
			// opposite to Enabled.
			switch(measureMethod)
			{
				case BluetoothEnums.MeasureMethod.Ibem:
				{
					m_SweepTimeButton.UserEnabled = false;
					m_PointsButton.UserEnabled = false;
					m_AcqTimeButton.UserEnabled = true;

					m_SweepTimeButton.Enabled = true;
					m_PointsButton.Enabled = true;
					m_AcqTimeButton.Enabled = false;
				}
					break;
				case BluetoothEnums.MeasureMethod.Ibwa:
				{
					m_SweepTimeButton.UserEnabled = true;
					m_PointsButton.UserEnabled = true;
					m_AcqTimeButton.UserEnabled = false;

					m_SweepTimeButton.Enabled = false;
					m_PointsButton.Enabled = false;
					m_AcqTimeButton.Enabled = true;
				}
					break;
				default:
				{
					// For debug only, should not be here
					AssertUtil.DebugAssert("Bluetooth.Ibem.SweepControl", false, "Invalid Measure Method selected.");
				}
					break;
			}
		}

		private void OnGateStateChanged(object sender, EventArgs e)
		{
			if (m_gateState.Value)
			{
				// Only the on/off part changes; the "LO" part stays constant.
				m_GateButton.IndirectText = "[On, LO]";
			}
			else
			{
				m_GateButton.IndirectText = "[Off, LO]";
			}
		}
	}
}
