/*
 * Builds a small "Freq Range" panel with absolute start and stop frequency keys for one row of the
 * spurious range table. Each key is bound to the element of the range start or stop frequency
 * array that matches the selected range number. While the panel's events are connected, a change
 * of that number binds both keys again to the new row. ConnectEvents and DisconnectEvents must
 * come in pairs, because removal uses the delegate stored when the handler was added.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    [DesignerCategory("")]
    public class McSpurFreqRangeSoftPanel : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo _absStartFreqKey;
        private IActiveFunctionSoftKeyInfo _absStopFreqKey;

        /// <summary>
        /// Stored so that DisconnectEvents removes the same delegate instance that ConnectEvents
        /// added.
        /// </summary>
        private EventHandler _rangeIndexChanged;

        public McSpurFreqRangeSoftPanel(IDataDictionary dic, object[] args) : base(dic, args)
        {
            _absStartFreqKey = SoftKeyInfoFactory.CreateInstance(_absStartFreqKey);
            _absStopFreqKey = SoftKeyInfoFactory.CreateInstance(_absStopFreqKey);
            // The selected range number is one-based. For example, range 2 selects element 1 of
            // the start and stop arrays.
            int index = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber).Value - 1;
            {
                _absStartFreqKey.ButtonStyle = default(ActiveFunctionStyle);
                _absStartFreqKey.LabelText1 = "Abs Start Freq";
                _absStartFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(
                   SpuriousEmissionNameStrings.RangeStartFrequencyArray)[index];
                _absStartFreqKey.Enabled = true;
                _absStartFreqKey.KeyState = SoftKeyStates.Default;
                _absStartFreqKey.UserEnabled = true;
                _absStartFreqKey.Visible = true;
                _absStartFreqKey.HelpContext = 8589;
                _absStopFreqKey.ButtonStyle = default(ActiveFunctionStyle);
                _absStopFreqKey.LabelText1 = "Abs Stop Freq";
                _absStopFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(
                   SpuriousEmissionNameStrings.RangeStopFrequencyArray)[index];
                _absStopFreqKey.Enabled = true;
                _absStopFreqKey.KeyState = SoftKeyStates.Default;
                _absStopFreqKey.UserEnabled = true;
                _absStopFreqKey.Visible = true;
                _absStopFreqKey.HelpContext = 8590;
            }

            // In add order, a blank key comes first and the start and stop keys follow it.
            AddBlankKey();
            Add(_absStartFreqKey);
            Add(_absStopFreqKey);
            Title = "Freq Range";
            HelpContext = 8582;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _rangeIndexChanged = OnRangeIndex_AfterValueChanged;
            // Subscribed for the lifetime of the connection, so the keys follow range changes made
            // on other panels as well.
            _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber).AfterValueChanged += _rangeIndexChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber).AfterValueChanged -= _rangeIndexChanged;
        }

        /// <summary>
        /// Repeats the constructor's index calculation and binding, so both keys always point at
        /// the same row.
        /// </summary>
        private void OnRangeIndex_AfterValueChanged(object sender, EventArgs args)
        {
            int index = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber).Value - 1;
            _absStartFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(
                    SpuriousEmissionNameStrings.RangeStartFrequencyArray)[index];
            _absStopFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(
                   SpuriousEmissionNameStrings.RangeStopFrequencyArray)[index];
        }
    }
}
