/*
 * Builds the view selection soft panel for the cdma2000 code domain measurement. Five one-of-N
 * keys, one per ViewSelect value, sit in a single list bound to the view switch parameter, so the
 * keys and the view choice stay tied together. Four keys branch to the same view settings panel,
 * while the I/Q error key acts immediately. The constructor subscribes to after-value-changed
 * events on the Walsh code and radio device parameters. Each change re-evaluates which keys are
 * enabled: with a base radio device and a nonzero Walsh code only the power graph and metrics key
 * stays enabled, and otherwise all five are enabled.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkCore;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Agilent.SA.Application.Controls;
using Agilent.SA.Database;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    internal class CdpViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        private IOneOfNSelectionBranchSoftKeyInfo m_cdpAndCdeButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_iqSymbolPolarButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_demodBitsButton;
        private IOneOfNSelectionSoftKeyInfo m_iqErrorButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_cdpAndMetricsButton;
        /// <summary>
        /// Parameter that the one-of-N list is bound to; when it is missing from the dictionary,
        /// the keys are still added but left unbound.
        /// </summary>
        private IEnumParameter _viewSwitch;
        /// <summary>
        /// Together with _walshCode, this decides the enable state of the view keys; both must be
        /// present for the change handlers to act.
        /// </summary>
        private IEnumParameter<RadioDevice> _radioDevice;
        private IIntParameter _walshCode;

        public CdpViewDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer view) : base(data, view)
        {
            // Hook up parameters
            _viewSwitch = data.SafeGet<IEnumParameter>(NameStrings.ViewSwitch);
            _radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            _walshCode = data.SafeGet<IIntParameter>(NameStrings.WalshCodeQOF);
            // The Display key branches to the cdma2000 display panel and passes the same
            // dictionary and view as activation arguments.
            Display.BranchContext = (new SoftPanelActivationInfo(typeof(CdpCdma2kDisplayPanelInfo), new object[] { data, view }));
            this.HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCDPView; 
            // Keys are created before the handlers are registered, because the handlers set
            // Enabled on each key.
            AddKeys();
            // A handler is subscribed only for a parameter that was found in the dictionary.
            if (_walshCode != null)
            { AddEventInfo( _walshCode, new EventHandler(this.OnWalshCodeChanged), "AfterValueChanged", true); } // Called when the Walsh Code changes.
            if (_radioDevice != null)
            { AddEventInfo(_radioDevice, new EventHandler(this.OnRadioDeviceChanged), "AfterValueChanged", true); } // Called when the Radio Device changes.
        }

        private bool IsBase()
        {
            if (_radioDevice.Value == RadioDevice.Base) { return true; }
            return false;
        }

        private void AddKeys()
        {

            // One activation context is shared by the four branch keys, and each opens the view
            // settings panel with the same dictionary and view.
            SoftPanelActivationInfo spa = new SoftPanelActivationInfo(typeof(ViewSettingsPanelInfo), new object[] { _dataDictionary, _measView });
            m_cdpAndMetricsButton = SoftKeyInfoFactory.CreateInstance(m_cdpAndMetricsButton);
            m_cdpAndMetricsButton.Name = "m_cdpAndMetricsButton";
            m_cdpAndMetricsButton.ButtonStyle = BranchStyle.Auto;
            m_cdpAndMetricsButton.LabelText1 = "Power Graph &&";
            m_cdpAndMetricsButton.LabelText2 = "Metrics";
            m_cdpAndMetricsButton.BranchContext = spa;
            m_cdpAndMetricsButton.HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCdpViewSelect_CDPAndMetrics;
            m_cdpAndMetricsButton.UserEnabled = true;
            Add(m_cdpAndMetricsButton);

            m_cdpAndCdeButton = SoftKeyInfoFactory.CreateInstance(m_cdpAndCdeButton);
            m_cdpAndCdeButton.Name = "m_cdpAndCdeButton";
            m_cdpAndCdeButton.ButtonStyle = BranchStyle.Auto;
            m_cdpAndCdeButton.LabelText1 = "CDP Graph";
            m_cdpAndCdeButton.LabelText2 = "&& CDE Graph";
            m_cdpAndCdeButton.BranchContext = spa;
            m_cdpAndCdeButton.HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCdpViewSelect_CDPAndCDE;
            m_cdpAndCdeButton.UserEnabled = true;
            Add(m_cdpAndCdeButton);

            // Unlike the other keys, this one has an immediate-action style and no branch context,
            // so selecting it only changes the view.
            m_iqErrorButton = SoftKeyInfoFactory.CreateInstance(m_iqErrorButton);
            m_iqErrorButton.Name = "m_iqErrorButton";
            m_iqErrorButton.ButtonStyle = ImmediateActionStyle.Auto;
            m_iqErrorButton.LabelText1 = "I/Q Error";
            m_iqErrorButton.LabelText2 = "(Quad View)";
            m_iqErrorButton.HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCdpViewSelect_IQError;
            m_iqErrorButton.UserEnabled = true;
            Add(m_iqErrorButton);

            m_iqSymbolPolarButton = SoftKeyInfoFactory.CreateInstance(m_iqSymbolPolarButton);
            m_iqSymbolPolarButton.Name = "m_iqSymbolPolarButton";
            m_iqSymbolPolarButton.ButtonStyle = BranchStyle.Auto;
            m_iqSymbolPolarButton.LabelText1 = "Code Domain";
            m_iqSymbolPolarButton.LabelText2 = "(Quad View)";
            m_iqSymbolPolarButton.BranchContext = spa;
            m_iqSymbolPolarButton.HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCdpViewSelect_CodeDomain;
            m_iqSymbolPolarButton.UserEnabled = true;
            Add(m_iqSymbolPolarButton);

            m_demodBitsButton = SoftKeyInfoFactory.CreateInstance(m_demodBitsButton);
            m_demodBitsButton.Name = "m_demodBitsButton";
            // This key uses the NoWrap style and a single label line, unlike the other branch
            // keys.
            m_demodBitsButton.ButtonStyle = BranchStyle.NoWrap;
            m_demodBitsButton.LabelText1 = "Demod Bits";
            m_demodBitsButton.BranchContext = spa;
            m_demodBitsButton.HelpContext = (int)Cdma2kHelpContextWLS.HelpIdCdpViewSelect_DemodBits;
            m_demodBitsButton.UserEnabled = true;
            Add(m_demodBitsButton);

            //sets the button's data type
            m_cdpAndMetricsButton.ButtonData = ViewSelect.CdpAndMetrics;
            m_cdpAndCdeButton.ButtonData = ViewSelect.CdpAndCde;
            m_iqErrorButton.ButtonData = ViewSelect.IQError;
            m_iqSymbolPolarButton.ButtonData = ViewSelect.CodeDomain;
            m_demodBitsButton.ButtonData = ViewSelect.DemodBits;

            // Grouping all five keys in one list makes them a single one-of-N selection, in the
            // order given here.
            OneOfNInfoList branchInfoList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_cdpAndMetricsButton, m_cdpAndCdeButton, m_iqErrorButton, m_iqSymbolPolarButton, m_demodBitsButton });
            if (_viewSwitch != null)
            { branchInfoList.BindParameter = _viewSwitch; }                           // Bind the _viewSwitch to the instrument view 
            OneOfNInfoListCollection.Add(branchInfoList);
        }

        private void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            // Both parameters are read by UpdateViewButtenEnabeState, so it runs only when both
            // exist.
            if (_radioDevice == null || _walshCode == null) { return; } // return because we do not know what base and mobile means
            UpdateViewButtenEnabeState();
        }

        private void OnWalshCodeChanged(object sender, EventArgs e)
        {
            if (_walshCode == null || _radioDevice == null) { return; }  // return because we do not know what 'off' and 'on' means
            UpdateViewButtenEnabeState();
        }

        /// <summary>
        /// For example, radio device Base with Walsh code 5 leaves only the power graph and metrics
        /// key enabled. Base with Walsh code 0, or any other radio device, enables all five keys.
        /// The power graph and metrics key is enabled in both cases.
        /// </summary>
        private void UpdateViewButtenEnabeState()
        {
            int walshCode = _walshCode.Value;
            RadioDevice radioDevice = _radioDevice.Value;
            if (radioDevice == RadioDevice.Base && walshCode != 0)
            {
                m_cdpAndMetricsButton.Enabled = true;
                m_cdpAndCdeButton.Enabled = false;
                m_iqErrorButton.Enabled = false;
                m_iqSymbolPolarButton.Enabled = false;
                m_demodBitsButton.Enabled = false;
            }
            else
            {
                m_cdpAndMetricsButton.Enabled = true;
                m_cdpAndCdeButton.Enabled = true;
                m_iqErrorButton.Enabled = true;
                m_iqSymbolPolarButton.Enabled = true;
                m_demodBitsButton.Enabled = true;
            }
        }
    }
}
