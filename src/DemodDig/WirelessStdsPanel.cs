/*
 * Builds the wireless standards panel: seven immediate-action keys that each carry a standard in
 * ButtonData and share one click handler, plus a branch key whose context names WiSUNPanel. A page
 * break is added after the sixth key, so Zigbee 2450 and the WiSUN branch come after it. The
 * branch key's visibility comes from a boolean parameter read from the data dictionary during
 * InitializePanel.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.DemodDig
{
    class WirelessStdsPanel : StdsPanel
    {
        private IImmediateActionSoftKeyInfo _bluetooth;
        private IImmediateActionSoftKeyInfo _hiperHbr;
        private IImmediateActionSoftKeyInfo _hiperLbr;
        private IImmediateActionSoftKeyInfo _wlan;
        private IImmediateActionSoftKeyInfo _zigbee868;
        private IImmediateActionSoftKeyInfo _zigbee915;
        private IImmediateActionSoftKeyInfo _zigbee2450;
        private IBranchSoftKeyInfo _wisun;

        public WirelessStdsPanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            var res = ResourceMgr;

            EventHandler standardHandler = new EventHandler(OnButtonClick);

            _bluetooth.ButtonStyle = ImmediateActionStyle.Regular;
            _bluetooth.ButtonData = Standards.BLUETOOTH;
            _bluetooth.Click = standardHandler;
            base.Add(_bluetooth);

            // Styles vary in this panel: Bluetooth is Regular, the two HIPER keys and WLAN are
            // Italic, and the three Zigbee keys are Bold.
            _hiperHbr.ButtonStyle = ImmediateActionStyle.Italic;
            _hiperHbr.ButtonData = Standards.HIPER_HBR;
            _hiperHbr.Click = standardHandler;
            base.Add(_hiperHbr);

            _hiperLbr.ButtonStyle = ImmediateActionStyle.Italic;
            _hiperLbr.ButtonData = Standards.HIPER_LBR;
            _hiperLbr.Click = standardHandler;
            base.Add(_hiperLbr);

            _wlan.ButtonStyle = ImmediateActionStyle.Italic;
            _wlan.ButtonData = Standards.WLAN;
            _wlan.Click = standardHandler;
            base.Add(_wlan);

            _zigbee868.ButtonStyle = ImmediateActionStyle.Bold;
            _zigbee868.ButtonData = Standards.ZIGBEE_868;
            _zigbee868.Click = standardHandler;
            base.Add(_zigbee868);

            _zigbee915.ButtonStyle = ImmediateActionStyle.Bold;
            _zigbee915.ButtonData = Standards.ZIGBEE_915;
            _zigbee915.Click = standardHandler;
            base.Add(_zigbee915);
            // The break falls after six keys, Bluetooth through Zigbee 915, so the three Zigbee
            // keys end up split across it.
            base.AddPageBreak();

            _zigbee2450.ButtonStyle = ImmediateActionStyle.Bold;
            _zigbee2450.ButtonData = Standards.ZIGBEE_2450;
            _zigbee2450.Click = standardHandler;
            base.Add(_zigbee2450);

            _wisun.ButtonStyle = BranchStyle.Italic;
            _wisun.BranchContext = new SoftPanelActivationInfo(typeof(WiSUNPanel));
            // The visibility is taken from the VxaAFPEnabled boolean parameter; this method sets
            // it only once, at initialization, and nothing here updates it afterwards.
            _wisun.Visible = _dataDictionary.SafeGet<IBooleanParameter>(NameStringApp.VxaAFPEnabled).Value;
            base.Add(_wisun);
        }
    }
}
