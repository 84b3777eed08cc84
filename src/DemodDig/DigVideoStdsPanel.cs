/*
 * Builds the digital-video standards soft-key panel: seven immediate-action keys, each holding one
 * standard in ButtonData and all sharing one click handler, then two branch keys whose contexts
 * name Dvb16StdsPanel and Dvb32StdsPanel. All wiring happens in InitializePanel, which runs the
 * base panel setup first and then hands the keys to the base panel one by one. The order of the
 * Add calls is the order in which the keys reach the base panel, so moving a block changes that
 * order.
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
    class DigVideoStdsPanel : StdsPanel
    {
        private IImmediateActionSoftKeyInfo _dtv8;
        private IImmediateActionSoftKeyInfo _dtv16;
        private IImmediateActionSoftKeyInfo _dvb16;
        private IImmediateActionSoftKeyInfo _dvb32;
        private IImmediateActionSoftKeyInfo _dvb64;
        private IImmediateActionSoftKeyInfo _dvb128;
        private IImmediateActionSoftKeyInfo _dvb256;
        private IBranchSoftKeyInfo _dvb16apsk;
        private IBranchSoftKeyInfo _dvb32apsk;

        public DigVideoStdsPanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            var res = ResourceMgr;

            // One delegate instance is shared by all seven immediate keys, so their clicks differ
            // only in the sender and the ButtonData it was given below.
            EventHandler standardHandler = new EventHandler(OnButtonClick);

            // Each block sets style, standard and handler before Add, so a key is fully configured
            // by the time the base panel receives it.
            _dtv8.ButtonStyle = ImmediateActionStyle.Regular;
            _dtv8.ButtonData = Standards.DTV_8_VSB;
            _dtv8.Click = standardHandler;
            base.Add(_dtv8);

            _dtv16.ButtonStyle = ImmediateActionStyle.Regular;
            _dtv16.ButtonData = Standards.DTV_16_VSB;
            _dtv16.Click = standardHandler;
            base.Add(_dtv16);

            _dvb16.ButtonStyle = ImmediateActionStyle.Regular;
            _dvb16.ButtonData = Standards.DVBT_16_QAM;
            _dvb16.Click = standardHandler;
            base.Add(_dvb16);

            _dvb32.ButtonStyle = ImmediateActionStyle.Regular;
            _dvb32.ButtonData = Standards.DVBT_32_QAM;
            _dvb32.Click = standardHandler;
            base.Add(_dvb32);

            _dvb64.ButtonStyle = ImmediateActionStyle.Regular;
            _dvb64.ButtonData = Standards.DVBT_64_QAM;
            _dvb64.Click = standardHandler;
            base.Add(_dvb64);

            _dvb128.ButtonStyle = ImmediateActionStyle.Regular;
            _dvb128.ButtonData = Standards.DVBT_128_QAM;
            _dvb128.Click = standardHandler;
            base.Add(_dvb128);

            _dvb256.ButtonStyle = ImmediateActionStyle.Regular;
            _dvb256.ButtonData = Standards.DVBT_256_QAM;
            _dvb256.Click = standardHandler;
            base.Add(_dvb256);

            // The two branch keys get no Click or ButtonData; each instead carries a
            // SoftPanelActivationInfo built from a panel type, first the DVB 16APSK panel, then
            // the 32APSK one.
            _dvb16apsk.ButtonStyle = BranchStyle.Regular;
            _dvb16apsk.BranchContext = new SoftPanelActivationInfo(typeof(Dvb16StdsPanel));
            base.Add(_dvb16apsk);
            _dvb32apsk.ButtonStyle = BranchStyle.Regular;
            _dvb32apsk.BranchContext = new SoftPanelActivationInfo(typeof(Dvb32StdsPanel));
            base.Add(_dvb32apsk);
        }

    }
}
