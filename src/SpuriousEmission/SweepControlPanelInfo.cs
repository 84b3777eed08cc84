/*
 * Builds the sweep-control soft panel with a Sweep Setup branch key, a Pause/Resume key and a Gate
 * branch key, separated by blank placeholder keys. The constructor stores the measurement mode,
 * builds the keys, then subscribes to AfterValueChanged on the GateState, GateMethod, pausing and
 * MeasSweepTypeUI parameters, skipping any that the data dictionary lookup does not yield.
 * Pressing Pause flips the pausing parameter, and that parameter's change handler swaps the key
 * label between Pause and Resume. Gate changes rewrite the Gate key's indirect text, and a
 * sweep-type change makes the Sweep Setup key visible.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    internal class SweepControlPanelInfo : SoftPanelInfo
    {
        private IBranchSoftKeyInfo m_keySweepSetup;
        private IImmediateActionSoftKeyInfo m_keyPauseResume;
        private IBranchSoftKeyInfo m_keyGate;
        private IBooleanParameter _isPausing;
        private IEnumParameter _gateMethod;
        private MeasMode m_measMode;

        public SweepControlPanelInfo(IDataDictionary data, MeasMode measMode)
            : base(data, new object[] { data, measMode })
        {
            // The parameter may be absent; null checks guard both the event hookup below and the
            // pause key's click handler.
            _isPausing = data.SafeGet("m_isPausing") as IBooleanParameter;

            // m_measMode must be set before AddKeys, which reads it to build the Gate panel's
            // activation arguments.
            m_measMode = measMode;
            AddKeys();

            // The event listeners keeps the button name in sync with the current setting for GateState and GateMethod.
            IBooleanParameter gateState = _dataDictionary.SafeGet("GateState") as IBooleanParameter;
            if (gateState != null)
            {
                AddEventInfo(gateState, OnGateStateMethodChanged, "AfterValueChanged", true);
            }
            _gateMethod = _dataDictionary.SafeGet("GateMethod") as IEnumParameter;
            if (_gateMethod != null)
            {
                AddEventInfo(_gateMethod, OnGateStateMethodChanged, "AfterValueChanged", true);
            }
            if (_isPausing != null)
            {
                AddEventInfo(_isPausing, OnIsPausingChanged, "AfterValueChanged", true);
            }

            IEnumParameter measSweepTypeUI = _dataDictionary.SafeGet("MeasSweepTypeUI") as IEnumParameter;
            if (measSweepTypeUI != null)
            {
                AddEventInfo(measSweepTypeUI, OnSweepTypeChanged, "AfterValueChanged", true);
            }
        }

        private void AddKeys()
        {
            Title = ResourceCatalog.SoftpanelResources.SweepControlTitle;
            Name = "_sweepcontrol";
            // The order of the AddBlankKey and Add calls lays out the panel: a blank, Sweep Setup,
            // Pause, two blanks, then Gate.
            AddBlankKey();

            // Add a Sweep Setup Key
            m_keySweepSetup = SoftKeyInfoFactory.CreateInstance(m_keySweepSetup);
            m_keySweepSetup.Name = "m_keySweepSetup";
            m_keySweepSetup.ButtonStyle = BranchStyle.Normal;
            m_keySweepSetup.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SweepSetup);
            m_keySweepSetup.BranchContext = new SoftPanelActivationInfo(typeof(SweepSetupPanelInfo));
            Add(m_keySweepSetup);

            // Add a Pause Key
            m_keyPauseResume = SoftKeyInfoFactory.CreateInstance(m_keyPauseResume);
            m_keyPauseResume.Name = "m_keyPauseResume";
            m_keyPauseResume.ButtonStyle = ImmediateActionStyle.Normal;
            m_keyPauseResume.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Pause);
            // The click only toggles the parameter; the label is changed by OnIsPausingChanged, so
            // the label also follows changes made to the parameter by other code. If the parameter
            // is missing, the click does nothing.
            m_keyPauseResume.Click = delegate
            {
                if (_isPausing != null)
                {
                    _isPausing.Value = !_isPausing.Value;
                }
            };
            Add(m_keyPauseResume);

            AddBlankKey();
            AddBlankKey();

            // Add a Gate Button
            m_keyGate = SoftKeyInfoFactory.CreateInstance(m_keyGate);
            m_keyGate.Name = "m_keyGate";
            m_keyGate.ButtonStyle = BranchStyle.Activated;
            m_keyGate.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Gate);
            // Only the third argument varies: it is true when this panel was built for
            // MeasMode.ZeroSpan. The other arguments are passed as fixed values.
            m_keyGate.BranchContext = new SoftPanelActivationInfo(typeof(GatePanelInfo), new object[] { _dataDictionary, true, (m_measMode == MeasMode.ZeroSpan), false, null, true });
            Add(m_keyGate);
      
            // Help Context settings
            HelpContext = 8560;
            m_keyPauseResume.HelpContext = 8576;
            m_keyGate.HelpContext = FrameworkHelp.IRASoftkeySweepGate;
        }

        private void OnIsPausingChanged(object sender, EventArgs e)
        {
            // Shows Resume while the pausing value is true and Pause otherwise.
            if (_isPausing.Value)
            {
                m_keyPauseResume.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Resume);
            }
            else
            {
                m_keyPauseResume.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Pause);
            }
        }

        private void OnGateStateMethodChanged(object sender, EventArgs e)
        {
            IBooleanParameter gateState = _dataDictionary.SafeGet("GateState") as IBooleanParameter;
            IEnumParameter gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");
            // Both parameters are looked up again on each call, so one handler serves a change to
            // either. The text has the form "[state, method]", built from each parameter's
            // ToString.
            m_keyGate.IndirectText = string.Format("[{0}, {1}]", gateState.ToString(), gateMethod.ToString());
        }

        private void OnSweepTypeChanged(object sender, EventArgs e)
        {
            // Any sweep-type change shows the key. The new value is not inspected, so nothing here
            // hides it again.
            m_keySweepSetup.Visible = true;
        }
    }
}
