/*
 * Extends the sweep control soft panel for the log plot measurement with a hidden sweep time key
 * and, only when option BFP is licensed, a gate branch key and a trace points key. When licensed,
 * the constructor fetches the gate state and gate method parameters and registers one handler for
 * value changes on both. That handler rewrites the gate key's bracketed readback, so AddKeys must
 * have created the gate key before either parameter fires.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Dsp;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Trace;
using Agilent.SA.Measurements.PhaseNoiseUtils;

namespace Agilent.SA.Measurements.LogPlot
{
    class LPSweepControlPanelInfo : SweepControlPanelInfo
    {
        IActiveFunctionSoftKeyInfo m_sweepTimeBtn;
        IBranchSoftKeyInfo m_gateButton;
        IActiveFunctionSoftKeyInfo m_pointsBtn;
        IBooleanParameter m_gateState;
        IEnumParameter m_gateMethod;
        IIntParameter m_tracePointsUI;

        public LPSweepControlPanelInfo(IDataDictionary data, string paramKey, int helpid, int pausehelpid)
            : base(data, paramKey, helpid, pausehelpid)
        {
            // The gate parameters are fetched and watched under the same license check that guards
            // the gate key in AddKeys, so the handler's key and parameters exist together.
            if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed)
            {
                m_gateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
                this.AddEventInfo(m_gateState, new EventHandler(this.OnGateStateMethodChanged), "AfterValueChanged", true);

                m_gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");
                this.AddEventInfo(m_gateMethod, new EventHandler(this.OnGateStateMethodChanged), "AfterValueChanged", true);

                m_tracePointsUI = _dataDictionary.SafeGet<IIntParameter>(NameStrings.TracePointsUI);
            }
        }

        protected override void AddKeys()
        {
            // The sweep time key is created hidden and added before base.AddKeys, so it comes
            // ahead of the base class keys in add order.
            m_sweepTimeBtn = SoftKeyInfoFactory.CreateInstance(m_sweepTimeBtn);
            m_sweepTimeBtn.ButtonStyle = ActiveFunctionStyle.PercentFill;
            m_sweepTimeBtn.Name = "m_sweepTimeBtn";
            m_sweepTimeBtn.LabelText1 = SoftpanelResources.SweepTime;
            m_sweepTimeBtn.BinaryLeftText = SoftpanelResources.Auto;
            m_sweepTimeBtn.BinaryRightText = SoftpanelResources.Man;
            m_sweepTimeBtn.Visible = false;
            m_sweepTimeBtn.HelpContext = HelpStrings.SweepControlPanel;
            Add(m_sweepTimeBtn);

            base.AddKeys();

            if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed)
            {
                m_gateButton = SoftKeyInfoFactory.CreateInstance(m_gateButton);
                m_gateButton.Name = "m_gateButton";
                m_gateButton.ButtonStyle = BranchStyle.Gate;
                m_gateButton.SetMultilineLabels(SoftpanelResources.Gate);
                // The initial readback shows the LO resource in brackets until
                // OnGateStateMethodChanged replaces it after either gate parameter changes.
                m_gateButton.IndirectText = "[" + SoftpanelResources.LO + "]";
                m_gateButton.BranchContext = new SoftPanelActivationInfo(typeof(LogPlotGatePanelInfo));
                m_gateButton.Position = 5;
                m_gateButton.HelpContext = HelpStrings.LogPlotGatePanel;

                m_pointsBtn = SoftKeyInfoFactory.CreateInstance(m_pointsBtn);
                m_pointsBtn.ButtonStyle = ActiveFunctionStyle.RangeBar;
                m_pointsBtn.LabelText1 = SoftpanelResources.Points;
                m_pointsBtn.SelectedDataParameter = this._dataDictionary.SafeGet<IIntParameter>(NameStrings.TracePointsUI);
                m_pointsBtn.Position = 6;
                m_pointsBtn.HelpContext = HelpStrings.LogPlotPoints;

                Add(m_gateButton);
                Add(m_pointsBtn);
            }
        }

        /// <summary>
        /// Builds the readback from both parameters' string forms, so a state shown as X and a
        /// method shown as Y give "[X, Y]".
        /// </summary>
        private void OnGateStateMethodChanged(object sender, EventArgs e)
        {
            m_gateButton.IndirectText = string.Format("[{0}, {1}]", m_gateState.ToString(), m_gateMethod.ToString());
        }
    }
}
