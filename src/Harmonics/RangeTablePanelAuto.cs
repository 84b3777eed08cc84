/*
 * Builds the range table soft panel for the harmonics measurement, which is reached from the Range
 * Table key on the measurement setup panel. Keys for the selected harmonic and its tone state,
 * frequency, bandwidth and dwell time are added in a fixed order, with blanks standing in for null
 * keys. An auto-fill action follows, whose click handler runs a callback held in the data
 * dictionary.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.CommonData.GlobalData;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.HarmonicsEnums;

namespace Agilent.SA.Measurements.Harmonics
{
    partial class RangeTablePanelAuto : SoftPanelInfo
    {
        #region constructors
        public RangeTablePanelAuto(IDataDictionary data) : this(data, new object[0]) { }
        public RangeTablePanelAuto(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "RangeTable";
            Title = "Range Table";

            CreateKeys(args);

            AddKeys(args);

            HelpContext = 0x0000779D;
        }
        #endregion

        #region internal keys
        protected IActiveFunctionSoftKeyInfo _SelectedHarmonic;
        protected IRotarySoftKeyInfo _ToneState;
        protected IActiveFunctionSoftKeyInfo _ToneFrequency;
        protected IActiveFunctionSoftKeyInfo _ToneRBW;
        protected IActiveFunctionSoftKeyInfo _ToneDwellTime;
        protected IImmediateActionSoftKeyInfo _AutoFillRangeTable;
        #endregion

        #region create, add, and connect

        /// <summary>
        /// Every branch adds exactly one entry and a blank always fills the sixth place, so the
        /// auto-fill key is always seventh.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            if (_SelectedHarmonic != null)
                Add(_SelectedHarmonic);
            else
                AddBlankKey();

            if (_ToneState != null)
                Add(_ToneState);
            else
                AddBlankKey();

            if (_ToneFrequency != null)
                Add(_ToneFrequency);
            else
                AddBlankKey();

            if (_ToneRBW != null)
                Add(_ToneRBW);
            else
                AddBlankKey();

            if (_ToneDwellTime != null)
                Add(_ToneDwellTime);
            else
                AddBlankKey();

            AddBlankKey();
            if (_AutoFillRangeTable != null)
                Add(_AutoFillRangeTable);
            else
                AddBlankKey();
        }
        #endregion


        /// <summary>
        /// Looks up the auto-fill ImmediateAction by name, casts its callback to ThreadStart and
        /// invokes it synchronously on the calling thread.
        /// </summary>
        private void AutoFillRangeTable_Click(object sender, EventArgs e)
        {
            ImmediateAction autoFillFrame = _dataDictionary["m_autoFillRangeTable"] as ImmediateAction;
            (autoFillFrame.CallbackDelegate as System.Threading.ThreadStart).Invoke();
        }
    }
}
