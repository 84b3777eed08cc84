/*
 * Shows a table of carriers, with an RF-BW table and a sub-block table beside it, and keeps the
 * table's selected row in step with the "SelectCarrier" parameter in both directions. The
 * constructor hosts a CarrierEntireInfoDisplay and subscribes to the frequency-type and
 * carrier-selection parameters, whose handlers change the table on the control's thread through
 * SafeBeginInvoke. UpdateTable rebuilds all three tables in one pass under a lock. It reads the
 * carrier count and offsets from the data dictionary, and the per-carrier text, RF-BW and
 * sub-block figures from the statically imported MsrEntireCarrierInfo members.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.TM.UI.Controls;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.Msr.MsrEntireCarrierInfo;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class MsrMonitorSpecCarrierInfoResultControl : ResultControl
    {
        private CarrierEntireInfoDisplay _carrierEntireInfoDisplay;
        private IDataDictionary _data;
        /// <summary>
        /// Placeholder shown in the sub-block index column when the carrier allocation has no
        /// sub-blocks.
        /// </summary>
        private const string INVALID_VALUE_TEXT_STRING = "---";
        private System.ComponentModel.IContainer components;

        public MsrMonitorSpecCarrierInfoResultControl(IDataDictionary data)
        {
            _carrierEntireInfoDisplay = new CarrierEntireInfoDisplay();
            // Subscribed before the control is shown so that any row the user picks is written
            // back to the "SelectCarrier" parameter.
            _carrierEntireInfoDisplay.CarrierInfoTable.SelectionChanged += new EventHandler(CarrierInfoTable_SelectionChanged);
            _carrierEntireInfoDisplay.Dock = DockStyle.Fill;
            this.Controls.Add(_carrierEntireInfoDisplay);  

            _data = data;

            // Both parameters are looked up by name, so the same dictionary must later hold
            // "SelectCarrier" and "MsrCarrierFreqType" for the handlers and UpdateTable to work.
            EventConnectionManager.Add(_data.SafeGet<IEnumParameter>("MsrCarrierFreqType"), CarrierFreqType_ValueChanged);
            EventConnectionManager.Add(_data.SafeGet<IIntParameter>("SelectCarrier"), SelectedCarrier_ValueChanged);
        }

        private void CarrierInfoTable_SelectionChanged(object sender, EventArgs e)
        {
            IIntParameter selectCarrierParam = _data.SafeGet<IIntParameter>("SelectCarrier");
            // Table rows are 0-based and the parameter is 1-based, so selecting row 0 sets carrier
            // 1.
            selectCarrierParam.Value = _carrierEntireInfoDisplay.CarrierInfoTable.SelectedIndex + 1;
        }

        private void CarrierFreqType_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                // The parameter's enum value is cast straight to the table's annotation type,
                // which relies on the two enums sharing their numeric values.
                IEnumParameter p = (IEnumParameter)sender;
                _carrierEntireInfoDisplay.CarrierInfoTable.CarrierFreqType = (CarrierInfoTable.CarrierFreqAnnotType)p.Value;
            }));
        }

        private void SelectedCarrier_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                IIntParameter p = (IIntParameter)sender;
                // Reverse of the mapping in CarrierInfoTable_SelectionChanged: carrier 3 selects
                // row 2.
                _carrierEntireInfoDisplay.CarrierInfoTable.SelectedIndex = p.Value - 1;
            }));
        }

        internal void UpdateTable()
        {
            // Every read of the shared carrier data and every table write happens inside this one
            // lock, so the tables are built from a single state of that data.
            lock (DataObject.SyncRoot)
            {
                UpdateRfbwTable();
                UpdateSubBlockTable();

                IIntParameter numOfCarriers = _data.SafeGet<IIntParameter>("NumOfCarriers");
                IFrequencyParameterArray carrierFreqOffset = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
                IEnumParameter carrierFreqType = null;
                carrierFreqType = _data.SafeGet<IEnumParameter>("MsrCarrierFreqType");
                Msr.CarrierAllocationType carrierAllocationType = (Msr.CarrierAllocationType)_data.SafeGet<IEnumParameter>("CarrierAllocation").Value;

                // Only ContiguousNonASA allocation shows the sub-block index column; each row
                // below uses the same test to choose between the real index and "---".
                if (carrierAllocationType == Msr.CarrierAllocationType.ContiguousNonASA)
                {
                    _carrierEntireInfoDisplay.CarrierInfoTable.ColumnVisibleSubBlockIndex = true;
                }
                else
                {
                    _carrierEntireInfoDisplay.CarrierInfoTable.ColumnVisibleSubBlockIndex = false;
                }

                // The row count is set before the loop so that rows 0 to n-1 exist when they are
                // indexed; with zero carriers the table is emptied and the loop does not run.
                _carrierEntireInfoDisplay.CarrierInfoTable.Count = numOfCarriers.Value;
                for (int i = 0; i < numOfCarriers.Value; i++)
                {
                    // Index i is used for both carrierFreqOffset and MsrCarrierInfoList, so both
                    // must hold at least NumOfCarriers entries. OffsetFromRFBWCenter shows the
                    // offset from the RF-BW center, and any other type shows the carrier's
                    // absolute frequency.
                    string displayedOffsetFreq = carrierFreqType.Value.Equals(Msr.CarrierFreqType.OffsetFromRFBWCenter) ? carrierFreqOffset[i].FormattedValue : MsrCarrierInfoList[i].CarrierAbsFreqFormattedValue;
                    _carrierEntireInfoDisplay.CarrierInfoTable[i].IntegBW = MsrCarrierInfoList[i].CarrierBWText;
                    // The filter column is always shown as "OFF".
                    _carrierEntireInfoDisplay.CarrierInfoTable[i].Filter = "OFF";
                    _carrierEntireInfoDisplay.CarrierInfoTable[i].OffsetFreq = displayedOffsetFreq;
                    _carrierEntireInfoDisplay.CarrierInfoTable[i].PowerPresent = MsrCarrierInfoList[i].MeasureCarrierText;
                    _carrierEntireInfoDisplay.CarrierInfoTable[i].ParamSetName = MsrCarrierInfoList[i].ParamSetName;
                    _carrierEntireInfoDisplay.CarrierInfoTable[i].SubBlockIndex = carrierAllocationType == Msr.CarrierAllocationType.ContiguousNonASA ? MsrCarrierInfoList[i].SubBlockIndex.ToString() : INVALID_VALUE_TEXT_STRING;
                }
            }
        }

        private void UpdateRfbwTable()
        {
            // Rows are cleared first so each refresh leaves exactly the two rows added below.
            _carrierEntireInfoDisplay.RfbwDataGridView.Rows.Clear();
            // Each value is shown with four digits followed by its frequency unit, both derived
            // from the same number.
            string rfbwValueString = NumericStringFormatter.ToFourDigitsString(RFBW) + " " + NumericStringFormatter.FreqUnitString(RFBW);
            string rfbwCenterFrequencyValueString = NumericStringFormatter.ToFourDigitsString(RFBWCenterFrequency) + " " + NumericStringFormatter.FreqUnitString(RFBWCenterFrequency);
            _carrierEntireInfoDisplay.RfbwDataGridView.Rows.Add("RF-BW", rfbwValueString);
            _carrierEntireInfoDisplay.RfbwDataGridView.Rows.Add("RF-BW Center", rfbwCenterFrequencyValueString);
        }

        private void UpdateSubBlockTable()
        {
            // Cleared first so each refresh leaves exactly three rows. The gap uses index 1, and
            // the widths use indices 1 and 2.
            _carrierEntireInfoDisplay.SubBlockDataGridView.Rows.Clear();
            string subBlockGapFormattedValue = SetFourDigitsString(Msr.MsrEntireCarrierInfo.SubBlockGap(1));
            string subBlockOneBwValueString = SetFourDigitsString(Msr.MsrEntireCarrierInfo.SubBlockBw(1));
            string subBlockTwoBwValueString = SetFourDigitsString(Msr.MsrEntireCarrierInfo.SubBlockBw(2));
            _carrierEntireInfoDisplay.SubBlockDataGridView.Rows.Add("Sub-block Gap", subBlockGapFormattedValue);
            _carrierEntireInfoDisplay.SubBlockDataGridView.Rows.Add("Sub-block 1 BW", subBlockOneBwValueString);
            _carrierEntireInfoDisplay.SubBlockDataGridView.Rows.Add("Sub-block 2 BW", subBlockTwoBwValueString);
        }

        private static string SetFourDigitsString(double doubleParam)
        {
            // The unit is appended only to a real number. A NaN value gets only what
            // ToFourDigitsStringWithNanHandling returns for it, with no unit after it.
            string RFBWValueString = !double.IsNaN(doubleParam) ?
                    NumericStringFormatter.ToFourDigitsStringWithNanHandling(doubleParam, true) + " " + NumericStringFormatter.FreqUnitString(doubleParam) :
                    NumericStringFormatter.ToFourDigitsStringWithNanHandling(doubleParam, true);

            return RFBWValueString;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
