/*
 * Builds the DVB 32APSK panel, the second branch target of DigVideoStdsPanel. It follows the same
 * pattern as the 16APSK panel: base setup first, one shared click handler, then Bold
 * immediate-action keys added in order, each carrying one DVBT_32_APSK_RATIO_ standard in
 * ButtonData.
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
    class Dvb32StdsPanel : StdsPanel
    {
        private IImmediateActionSoftKeyInfo _dvb32cr34;
        private IImmediateActionSoftKeyInfo _dvb32cr45;
        private IImmediateActionSoftKeyInfo _dvb32cr56;
        private IImmediateActionSoftKeyInfo _dvb32cr89;
        private IImmediateActionSoftKeyInfo _dvb32cr910;

        public Dvb32StdsPanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            var res = ResourceMgr;

            // One delegate is reused for all five keys, so only the ButtonData set on each key
            // differs between them.
            EventHandler standardHandler = new EventHandler(OnButtonClick);

            // The list begins at RATIO_34; unlike the 16APSK panel there is no RATIO_23 key, so
            // this panel adds five keys instead of six.
            _dvb32cr34.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb32cr34.ButtonData = Standards.DVBT_32_APSK_RATIO_34;
            _dvb32cr34.Click = standardHandler;
            base.Add(_dvb32cr34);

            _dvb32cr45.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb32cr45.ButtonData = Standards.DVBT_32_APSK_RATIO_45;
            _dvb32cr45.Click = standardHandler;
            base.Add(_dvb32cr45);

            _dvb32cr56.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb32cr56.ButtonData = Standards.DVBT_32_APSK_RATIO_56;
            _dvb32cr56.Click = standardHandler;
            base.Add(_dvb32cr56);

            _dvb32cr89.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb32cr89.ButtonData = Standards.DVBT_32_APSK_RATIO_89;
            _dvb32cr89.Click = standardHandler;
            base.Add(_dvb32cr89);

            _dvb32cr910.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb32cr910.ButtonData = Standards.DVBT_32_APSK_RATIO_910;
            _dvb32cr910.Click = standardHandler;
            base.Add(_dvb32cr910);
        }
    }
}
