/*
 * Builds the range table's softkeys. Each key is produced by SoftKeyInfoFactory from its current
 * field, given a label, and bound to a data dictionary parameter named "Range ...", so editing the
 * key edits that parameter. Auto Fill is bound to no parameter and runs a click handler instead.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Harmonics
{
    partial class RangeTablePanelAuto
    {
        /// <summary>
        /// The keys of the selected harmonic's row of the range table, and Auto Fill, which fills
        /// every row from the fundamental.
        /// </summary>
        protected virtual void CreateKeys(object[] args)
        {
            _SelectedHarmonic = SoftKeyInfoFactory.CreateInstance(_SelectedHarmonic);
            _SelectedHarmonic.SetMultilineLabels("Select Harmonic");
            _SelectedHarmonic.HelpContext = 0x0000779E;
            // The as cast yields null if the entry has another type, and the key is then left
            // without a bound parameter.
            _SelectedHarmonic.SelectedDataParameter = _dataDictionary["Range Harmonic"] as INumericParameter;
            // Select Harmonic is made the panel's active function; the tone keys that follow do
            // not change it.
            ActiveFunction = _SelectedHarmonic;

            _ToneState = SoftKeyInfoFactory.CreateInstance(_ToneState);
            _ToneState.LabelText1 = "State";
            // Two elements, On then Off, which stand for the boolean state parameter bound below.
            _ToneState.AddElement("On", "Off");
            _ToneState.SelectedBooleanParameter = _dataDictionary["Range Tone State"] as IBooleanParameter;
            _ToneState.ButtonStyle = RotaryStyle.Normal;

            _ToneFrequency = SoftKeyInfoFactory.CreateInstance(_ToneFrequency);
            _ToneFrequency.SetMultilineLabels("Frequency");
            _ToneFrequency.SelectedDataParameter = _dataDictionary["Range Tone Frequency"] as INumericParameter;

            _ToneRBW = SoftKeyInfoFactory.CreateInstance(_ToneRBW);
            _ToneRBW.SetMultilineLabels("Res BW");
            _ToneRBW.SelectedDataParameter = _dataDictionary["Range Tone RBW"] as INumericParameter;

            _ToneDwellTime = SoftKeyInfoFactory.CreateInstance(_ToneDwellTime);
            _ToneDwellTime.SetMultilineLabels("Dwell Time");
            _ToneDwellTime.SelectedDataParameter = _dataDictionary["Range Tone Dwell Time"] as INumericParameter;

            _AutoFillRangeTable = SoftKeyInfoFactory.CreateInstance(_AutoFillRangeTable);
            _AutoFillRangeTable.SetMultilineLabels("Auto Fill");
            // This is the only key here that acts on a click rather than on a bound parameter.
            _AutoFillRangeTable.Click += new EventHandler(AutoFillRangeTable_Click);
        }
    }
}
