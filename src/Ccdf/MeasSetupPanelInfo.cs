/*
 * Builds the CCDF measurement-setup soft panel. Its first page holds value keys bound to
 * data-dictionary parameters: counts, measure cycles and interval, plus an offset key used in two
 * modes only. After a page break come an IF gain key and a measurement preset key. The measurement
 * mode given at construction decides which offset parameter, if any, the offset key edits.
 * Handlers attached in ConnectEvents and removed in DisconnectEvents keep the IF gain key's
 * readback current, and each time the panel becomes the active context the counts key is made the
 * active function.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Ccdf
{
    class MeasSetupPanelInfo : SoftPanelInfo
    {
        public MeasSetupPanelInfo(IDataDictionary data, IMeasurement theMeas, MeasMode themeasmode)
            : base(data, data, theMeas, themeasmode)
        {
            // Both fields are set before AddKeys runs, because AddKeys reads the mode in its
            // switch and the preset key's click uses the measurement.
            _theMeas = theMeas;
            m_measMode = themeasmode;
            AddKeys();
            // When switching to meas setup, make the active button to be Counts, not Meas Cycles
            this.ActiveContext = delegate(object sender, EventArgs e)
            {
                this.ActiveFunction = m_countsButton;
            };
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.MeasSetupTitle;
            Name = "_measSetup";
            m_countsButton = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_countsButton);
            m_measCyclesButton = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_measCyclesButton);
            m_measIntervalButton = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_measIntervalButton);
            m_measOffsetButton = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_measOffsetButton);
            this.HelpContext = 7529;
            m_countsButton.HelpContext = 7506;
            m_measCyclesButton.HelpContext = 7507;
            m_measIntervalButton.HelpContext = 7508;
            #region Counts
            m_countsButton.Name = "m_countsButton";
            m_countsButton.ButtonStyle = ActiveFunctionStyle.Top;
            m_countsButton.SetMultilineLabels(SoftpanelResources.Counts);
            this.Add(m_countsButton);
            #endregion
            #region Meas Cycles
            m_measCyclesButton.Name = "m_measCyclesButton";
            m_measCyclesButton.ButtonStyle = ActiveFunctionStyle.Top;
            m_measCyclesButton.SetMultilineLabels(SoftpanelResources.MeasCycles);
            this.Add(m_measCyclesButton);
            #endregion
            #region Meas Interval
            m_measIntervalButton.Name = "m_measIntervalButton";
            m_measIntervalButton.ButtonStyle = ActiveFunctionStyle.Top;
            m_measIntervalButton.SetMultilineLabels(SoftpanelResources.MeasInterval);
            this.Add(m_measIntervalButton);
            #endregion
            #region Meas Offset
            m_measOffsetButton.Name = "m_measOffsetButton";
            m_measOffsetButton.ButtonStyle = ActiveFunctionStyle.Top;
            m_measOffsetButton.SetMultilineLabels(SoftpanelResources.MeasOffset);
            m_measOffsetButton.HelpContext = 7543;
            this.Add(m_measOffsetButton);
            #endregion
            // Binds the three value keys that every mode has; if SafeGet yields null, the cast to
            // IParameter passes null through without throwing.
            m_measCyclesButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>(NameStrings.MeasCycles);
            m_countsButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>(NameStrings.TargetCounts);
            m_measIntervalButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>(NameStrings.MeasInterval);
            // Example: in CDMA1xEVDO mode the offset key is shown, edits that mode's offset
            // parameter and the interval key gets another help context. In LTE_TDD only the
            // parameter and visibility change. Every other mode hides the offset key and leaves it
            // without a parameter.
            switch (m_measMode)
            {
                case MeasMode.CDMA1xEVDO:
                    m_measOffsetButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("CDMA1XEVDO_CCDF_Meas_Meas Offset");
                    m_measOffsetButton.Visible = true;
                    m_measIntervalButton.HelpContext = 7542;
                    break;
                case MeasMode.LTE_TDD:
                    m_measOffsetButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("LTETDD_CCDF_Meas_Meas Offset");
                    m_measOffsetButton.Visible = true;
                    break;
                default:
                    m_measOffsetButton.Visible = false;
                    break;
            }
            // Keys added after this break go on the next page of the panel.
            this.AddPageBreak();
            #region IF Gain
            m_ifGainButton = SoftKeyInfoFactory.CreateInstance<IAutoOneOfNSoftKeyInfo>(m_ifGainButton);
            m_ifGainButton.HelpContext = 6055;
            m_ifGainButton.Name = "m_ifGainButton";
            m_ifGainButton.SetMultilineLabels(SoftpanelResources.IfGain);
            // The readback starts from the current IF gain state, and OnIfGainChanged refreshes it
            // later.
            m_ifGainButton.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
            m_ifGainButton.AutoParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            // The key is shown only when IF gain is reported as available.
            m_ifGainButton.Visible = IoUtils.IFGainIsAvailable;
            m_ifGainButton.Click = delegate(object sender, EventArgs e)
            {
                // The context switch needs the parent to be a SoftPanelContainer; with any other
                // parent, or none, the click does nothing.
                SoftPanelContainer softPanelContainer = this.ParentControl as SoftPanelContainer;
                if (softPanelContainer != null)
                {
                    softPanelContainer.SetContext(new SoftPanelActivationInfo(typeof(CcdfIfGainPanelInfo)));
                }
            };
            this.Add(m_ifGainButton);
            #endregion

            #region Meas Preset
            m_measPresetButton = SoftKeyInfoFactory.CreateInstance<IGreenSoftKeyInfo>(m_measPresetButton);
            m_measPresetButton.HelpContext = 7511;
            m_measPresetButton.Name = "m_measPresetButton";
            m_measPresetButton.ButtonStyle = GreenButtonStyle.InformationGreen;
            m_measPresetButton.SetMultilineLabels(SoftpanelResources.MeasPreset);
            // Preset acts on the measurement passed to the constructor.
            m_measPresetButton.Click = delegate(object sender, EventArgs e) { _theMeas.Preset(); };
            m_measPresetButton.Position = 4;
            this.Add(m_measPresetButton);
            #endregion
        }


        #region Connect/Disconnect event handlers
        protected override void ConnectEvents()
        {
            // One handler serves both parameters, so a change to either the auto state or the gain
            // value refreshes the readback; a parameter that is not found is skipped.
            var eHandler = new EventHandler(OnIfGainChanged);
            IBooleanParameter p1 = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            if (p1 != null) p1.AfterValueChanged += eHandler;
            IBooleanParameter p2 = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            if (p2 != null) p2.AfterValueChanged += eHandler;

            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            // A new delegate for the same instance method compares equal to the one added in
            // ConnectEvents, so -= removes that earlier subscription.
            var eHandler = new EventHandler(OnIfGainChanged);
            IBooleanParameter p1 = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            if (p1 != null) p1.AfterValueChanged -= eHandler;
            IBooleanParameter p2 = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            if (p2 != null) p2.AfterValueChanged -= eHandler;

            base.DisconnectEvents();
        }
        #endregion

        #region Event handler
        /// <summary>
        /// Rebuilds the whole readback from the dictionary instead of patching it, so the text
        /// reflects the current values of both parameters.
        /// </summary>
        private void OnIfGainChanged(object sender, EventArgs e)
        {
            m_ifGainButton.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
        }
        #endregion

        #region Mandatory code dom variables
        IActiveFunctionSoftKeyInfo m_measCyclesButton;
        IActiveFunctionSoftKeyInfo m_measIntervalButton;
        IActiveFunctionSoftKeyInfo m_countsButton;
        IActiveFunctionSoftKeyInfo m_measOffsetButton;
        IAutoOneOfNSoftKeyInfo m_ifGainButton;
        IGreenSoftKeyInfo m_measPresetButton;
        #endregion
        /// <summary>
        /// Read only by AddKeys, to decide how the offset key is set up.
        /// </summary>
        private MeasMode m_measMode;
        private IMeasurement _theMeas;
    } // class MeasSetupPanelInfo
} // namespace
