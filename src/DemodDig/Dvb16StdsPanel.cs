/*
 * Builds the DVB 16APSK panel that DigVideoStdsPanel's first branch key names. InitializePanel
 * runs the base setup, creates one click handler shared by every key, and then adds six Bold
 * immediate-action keys in a fixed order. Each key carries one DVBT_16_APSK_RATIO_ standard in
 * ButtonData, so that value is all that tells the keys apart.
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
    class Dvb16StdsPanel : StdsPanel
    {
        private IImmediateActionSoftKeyInfo _dvb16cr23;
        private IImmediateActionSoftKeyInfo _dvb16cr34;
        private IImmediateActionSoftKeyInfo _dvb16cr45;
        private IImmediateActionSoftKeyInfo _dvb16cr56;
        private IImmediateActionSoftKeyInfo _dvb16cr89;
        private IImmediateActionSoftKeyInfo _dvb16cr910;

        public Dvb16StdsPanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            var res = ResourceMgr;

            // Shared by all six keys; a new key only needs this same delegate and its own
            // Standards value.
            EventHandler standardHandler = new EventHandler(OnButtonClick);

            // Every key in this panel uses Bold style, unlike the Regular immediate keys on the
            // parent digital-video panel.
            _dvb16cr23.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb16cr23.ButtonData = Standards.DVBT_16_APSK_RATIO_23;
            _dvb16cr23.Click = standardHandler;
            base.Add(_dvb16cr23);

            _dvb16cr34.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb16cr34.ButtonData = Standards.DVBT_16_APSK_RATIO_34;
            _dvb16cr34.Click = standardHandler;
            base.Add(_dvb16cr34);

            _dvb16cr45.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb16cr45.ButtonData = Standards.DVBT_16_APSK_RATIO_45;
            _dvb16cr45.Click = standardHandler;
            base.Add(_dvb16cr45);

            _dvb16cr56.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb16cr56.ButtonData = Standards.DVBT_16_APSK_RATIO_56;
            _dvb16cr56.Click = standardHandler;
            base.Add(_dvb16cr56);

            _dvb16cr89.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb16cr89.ButtonData = Standards.DVBT_16_APSK_RATIO_89;
            _dvb16cr89.Click = standardHandler;
            base.Add(_dvb16cr89);

            // Last key added; a new code rate needs its own field plus the same four steps, placed
            // where it should fall in the Add order.
            _dvb16cr910.ButtonStyle = ImmediateActionStyle.Bold;
            _dvb16cr910.ButtonData = Standards.DVBT_16_APSK_RATIO_910;
            _dvb16cr910.Click = standardHandler;
            base.Add(_dvb16cr910);
        }
    }
}
