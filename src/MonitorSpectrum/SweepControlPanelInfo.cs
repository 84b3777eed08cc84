/*
 * Builds a soft-key panel for sweep settings: a sweep time key with Auto/Man toggle, a
 * pause/resume key, a branch key that opens the gate panel, and a sweep points key, with blank
 * keys filling the gaps. The constructor creates and lays out the keys first and then binds them
 * to data-dictionary parameters, because binding writes to the key objects that AddKeys creates.
 * After that, changes to the sweep type, pause flag and gate parameters reach the handlers below,
 * which update key labels, enabled state and the gate key's bracketed text.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.GPSA.Rules;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
	internal class SweepControlPanelInfo : SoftPanelInfo
	{
		IActiveFunctionSoftKeyInfo m_sweepTimeButton;
		IImmediateActionSoftKeyInfo m_pauseButton;
		IBranchSoftKeyInfo m_gateButton;
		IActiveFunctionSoftKeyInfo m_pointsButton;

        IEnumParameter m_sweepTypeUI;
        ITimeParameter m_sweepTime;
        IBooleanParameter m_sweepTimeAuto;
        IBooleanParameter m_isPausing;
        IBooleanParameter m_gateState;
        IEnumParameter m_gateMethod;
        IIntParameter m_sweepPoints;

        public SweepControlPanelInfo(IDataDictionary data)
			:base(data)
		{
			// This order is required: BindParameters sets properties on the key objects, which are
			// null until AddKeys creates them.
			AddKeys();
        
            BindParameters();
		}

        #region private members


        private void BindParameters()
        {
            m_sweepTypeUI = _dataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            // Subscribes to the parameter's AfterValueChanged event, so the sweep time key's
            // enabled state tracks the sweep type.
            base.AddEventInfo(m_sweepTypeUI, new EventHandler(OnSweepTypeChanged), "AfterValueChanged", true);

            m_sweepTime = _dataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            m_sweepTimeAuto = _dataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto");
            m_sweepTimeButton.SelectedDataParameter = m_sweepTime;
            m_sweepTimeButton.SelectedBooleanParameter = m_sweepTimeAuto;
            // The Auto/Man toggle is read from Sweep Time Auto only here; no handler in this class
            // updates it later.
            m_sweepTimeButton.BinaryToggle = m_sweepTimeAuto.Value;

            // The data dictionary key for the pause flag is the literal string "m_isPausing", so
            // it must match the name under which the flag is stored.
            m_isPausing = _dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");
            base.AddEventInfo(m_isPausing, new EventHandler(OnPauseResumeChanged), "AfterValueChanged", true);

            m_gateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
            // Gate state and gate method share one handler, so a change to either rebuilds the
            // gate key's text from both.
            base.AddEventInfo(m_gateState, new EventHandler(OnGateStateMethodChanged), "AfterValueChanged", true);

            m_gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");
            base.AddEventInfo(m_gateMethod, new EventHandler(OnGateStateMethodChanged), "AfterValueChanged", true);

            m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            m_pointsButton.SelectedDataParameter = m_sweepPoints;
        }
        #endregion

        #region UI

        /// <summary>
        /// Add the keys
        /// </summary>
        private void AddKeys()
		{
			// first create the keys
			m_sweepTimeButton = SoftKeyInfoFactory.CreateInstance(m_sweepTimeButton);
			// Each field is still null when it is passed in, so its declared type decides which
			// kind of soft key the factory returns.
			m_pauseButton = SoftKeyInfoFactory.CreateInstance(m_pauseButton);
			m_gateButton = SoftKeyInfoFactory.CreateInstance(m_gateButton);
			m_pointsButton = SoftKeyInfoFactory.CreateInstance(m_pointsButton);

			Title = SoftpanelResources.SweepControlTitle;

			HelpContext = 18068;
			m_sweepTimeButton.HelpContext = 18034;
			m_pauseButton.HelpContext = 18061;
			m_gateButton.HelpContext = 3292;
			m_pointsButton.HelpContext = 18043;

			// Set the properties
			m_sweepTimeButton.Name = "m_sweepTimeButton";
			m_sweepTimeButton.ButtonStyle = ActiveFunctionStyle.Binary2;
			m_sweepTimeButton.SetMultilineLabels(SoftpanelResources.SweepTime);
			m_sweepTimeButton.BinaryLeftText = SoftpanelResources.Auto;
			m_sweepTimeButton.BinaryRightText = SoftpanelResources.Man;

			Add(m_sweepTimeButton);
			// Keys take panel slots in the order Add and AddBlankKey are called, so these blank
			// keys set where the following keys appear.
			AddBlankKey();

			m_pauseButton.Name = "m_pauseButton";
			m_pauseButton.ButtonStyle = ImmediateActionStyle.Normal;
			m_pauseButton.SetMultilineLabels(SoftpanelResources.Pause);
			// The click only flips the pause parameter; the Pause/Resume label is changed by
			// OnPauseResumeChanged when that parameter's change event fires.
			m_pauseButton.Click += (sender, e) => {
                m_isPausing.Value = !m_isPausing.Value;
			};
			Add(m_pauseButton);
			AddBlankKey();
			AddBlankKey();

			m_gateButton.Name = "m_gateButton";
			m_gateButton.ButtonStyle = BranchStyle.Indirect;
			m_gateButton.SetMultilineLabels(SoftpanelResources.Gate);
			// This placeholder text stays on the key until a gate state or gate method change runs
			// OnGateStateMethodChanged.
			m_gateButton.IndirectText = "[" + SoftpanelResources.LO + "]";
            // Pressing the branch key opens a GatePanelInfo built with this data dictionary and
            // the fixed arguments listed here.
            m_gateButton.BranchContext = new SoftPanelActivationInfo(typeof(GatePanelInfo), new object[]{this._dataDictionary,
                                                                                                    true,
                                                                                                    false,
                                                                                                    false,
                                                                                                    null,
                                                                                                    true,
                                                                                                    });
			Add(m_gateButton);

			m_pointsButton.Name = "m_pointsButton";
			m_pointsButton.ButtonStyle = ActiveFunctionStyle.SimpleNumeric;
			m_pointsButton.SetMultilineLabels(SoftpanelResources.Points);
			Add(m_pointsButton);
		}

        #endregion

        #region event handler

        private void OnSweepTypeChanged(object sender, EventArgs e)
        {
            // With FFT acquisition, SweepTimeRule decides whether manual sweep time can be used
            // and so whether the key is enabled; every other sweep type always enables it.
            if ((AcquisitionTech)m_sweepTypeUI.Value==AcquisitionTech.FFT)
            {
                m_sweepTimeButton.SetMultilineLabels(SoftpanelResources.SweepTime);
                m_sweepTimeButton.Enabled = SweepTimeRule.FftManualSweepTimeEnabled();
            }
            else
            {
                m_sweepTimeButton.SetMultilineLabels(SoftpanelResources.SweepTime);
                m_sweepTimeButton.Enabled = true;
            }
        }

        private void OnPauseResumeChanged(object sender, EventArgs e)
        {
            // Shows Resume while measurement is paused and Pause otherwise, so the key names the
            // action its next press performs.
            if (m_isPausing.Value)
            {
                m_pauseButton.SetMultilineLabels(SoftpanelResources.Resume);
            }
            else
            {
                m_pauseButton.SetMultilineLabels(SoftpanelResources.Pause);
            }
        }

        private void OnGateStateMethodChanged(object sender, EventArgs e)
        {
            // Rebuilds the key's bracketed text from both gate parameters in the form "[state,
            // method]".
            m_gateButton.IndirectText = String.Format("[{0}, {1}]", m_gateState, m_gateMethod);
        }
        #endregion
    }
}
