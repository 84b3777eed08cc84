/*
 * Builds a standards panel of eight immediate-action keys for P25, DECT, TETRA, VDL4, HCPM,
 * HDQPSK, MIL_STD_CPM and SOQPSK_TG. InitializePanel runs the base setup, wires one shared handler
 * to every key, tags each key with its Standards value and adds the keys in a fixed order. The
 * first four keys use Regular style and the last four use Italic.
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
    class OtherStdsPanel : StdsPanel
    {
        private IImmediateActionSoftKeyInfo _apco25;
        private IImmediateActionSoftKeyInfo _dect;
        private IImmediateActionSoftKeyInfo _tetra;
        private IImmediateActionSoftKeyInfo _vdl;
        private IImmediateActionSoftKeyInfo _hcpm;
        private IImmediateActionSoftKeyInfo _hdqpsk;
        private IImmediateActionSoftKeyInfo _milstdcpm;
        private IImmediateActionSoftKeyInfo _soqpsktg;

        public OtherStdsPanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            var res = ResourceMgr;

            // Set the standard's event handler
            EventHandler standardHandler = new EventHandler(OnButtonClick);

            // Each block sets style, standard and handler before Add, so the key is fully set up
            // when the base panel receives it; the field name and the Standards value need not
            // match, as here with _apco25 and P25.
            _apco25.ButtonStyle = ImmediateActionStyle.Regular;
            _apco25.ButtonData = Standards.P25;
            _apco25.Click = standardHandler;
            base.Add(_apco25);

            _dect.ButtonStyle = ImmediateActionStyle.Regular;
            _dect.ButtonData = Standards.DECT;
            _dect.Click = standardHandler;
            base.Add(_dect);

            _tetra.ButtonStyle = ImmediateActionStyle.Regular;
            _tetra.ButtonData = Standards.TETRA;
            _tetra.Click = standardHandler;
            base.Add(_tetra);

            _vdl.ButtonStyle = ImmediateActionStyle.Regular;
            _vdl.ButtonData = Standards.VDL4;
            _vdl.Click = standardHandler;
            base.Add(_vdl);

            // From here on the style switches to Italic, while the four keys before use Regular,
            // so each style group stays contiguous in the Add order.
            _hcpm.ButtonStyle = ImmediateActionStyle.Italic;
            _hcpm.ButtonData = Standards.HCPM;
            _hcpm.Click = standardHandler;
            base.Add(_hcpm);

            _hdqpsk.ButtonStyle = ImmediateActionStyle.Italic;
            _hdqpsk.ButtonData = Standards.HDQPSK;
            _hdqpsk.Click = standardHandler;
            base.Add(_hdqpsk);

            _milstdcpm.ButtonStyle = ImmediateActionStyle.Italic;
            _milstdcpm.ButtonData = Standards.MIL_STD_CPM;
            _milstdcpm.Click = standardHandler;
            base.Add(_milstdcpm);

            // Last of the eight keys; a key added after it would join the Italic group unless its
            // style is set otherwise.
            _soqpsktg.ButtonStyle = ImmediateActionStyle.Italic;
            _soqpsktg.ButtonData = Standards.SOQPSK_TG;
            _soqpsktg.Click = standardHandler;
            base.Add(_soqpsktg);
        }
        
    }
}
