/*
 * Builds the WiSUNPanel that WirelessStdsPanel's branch key names; that key is shown only when the
 * VxaAFPEnabled parameter is true. InitializePanel runs the base setup and then adds seven Regular
 * immediate-action keys, each holding one XSUNFSK_ standard in ButtonData and all sharing one
 * click handler. The field names mirror the standard suffixes, so _2FSK_100_05 carries
 * XSUNFSK_100_05.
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
    class WiSUNPanel : StdsPanel
    {
        private IImmediateActionSoftKeyInfo _2FSK_50_1;
        private IImmediateActionSoftKeyInfo _2FSK_100_1;
        private IImmediateActionSoftKeyInfo _2FSK_100_05;
        private IImmediateActionSoftKeyInfo _2FSK_150_05;
        private IImmediateActionSoftKeyInfo _2FSK_200_1;
        private IImmediateActionSoftKeyInfo _2FSK_200_05;
        private IImmediateActionSoftKeyInfo _2FSK_300_05;

        public WiSUNPanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            var res = ResourceMgr;

            // All seven keys share this delegate, so the ButtonData set on each key is the only
            // per-key value.
            EventHandler standardHandler = new EventHandler(OnButtonClick);

            // Keys are added in ascending order of the first number in the standard name, with the
            // 1 variant before the 05 variant where both exist, e.g. 100_1 before 100_05 and 200_1
            // before 200_05.
            _2FSK_50_1.ButtonStyle = ImmediateActionStyle.Regular;
            _2FSK_50_1.ButtonData = Standards.XSUNFSK_50_1;
            _2FSK_50_1.Click = standardHandler;
            base.Add(_2FSK_50_1);

            _2FSK_100_1.ButtonStyle = ImmediateActionStyle.Regular;
            _2FSK_100_1.ButtonData = Standards.XSUNFSK_100_1;
            _2FSK_100_1.Click = standardHandler;
            base.Add(_2FSK_100_1);

            _2FSK_100_05.ButtonStyle = ImmediateActionStyle.Regular;
            _2FSK_100_05.ButtonData = Standards.XSUNFSK_100_05;
            _2FSK_100_05.Click = standardHandler;
            base.Add(_2FSK_100_05);

            _2FSK_150_05.ButtonStyle = ImmediateActionStyle.Regular;
            _2FSK_150_05.ButtonData = Standards.XSUNFSK_150_05;
            _2FSK_150_05.Click = standardHandler;
            base.Add(_2FSK_150_05);

            _2FSK_200_1.ButtonStyle = ImmediateActionStyle.Regular;
            _2FSK_200_1.ButtonData = Standards.XSUNFSK_200_1;
            _2FSK_200_1.Click = standardHandler;
            base.Add(_2FSK_200_1);

            _2FSK_200_05.ButtonStyle = ImmediateActionStyle.Regular;
            _2FSK_200_05.ButtonData = Standards.XSUNFSK_200_05;
            _2FSK_200_05.Click = standardHandler;
            base.Add(_2FSK_200_05);

            // Seventh and last key; this panel adds no page break, unlike WirelessStdsPanel.
            _2FSK_300_05.ButtonStyle = ImmediateActionStyle.Regular;
            _2FSK_300_05.ButtonData = Standards.XSUNFSK_300_05;
            _2FSK_300_05.Click = standardHandler;
            base.Add(_2FSK_300_05);
        }
    }
}
