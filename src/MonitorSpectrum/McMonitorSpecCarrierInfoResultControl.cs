/*
 * Fills a docked carrier-information display for a multi-carrier monitor-spectrum measurement,
 * using a parameters adapter and entries from a shared data dictionary. The constructor reads the
 * adapter from the dictionary and decides which of the parameter-set or PSD columns to show. It
 * then subscribes to the carrier frequency type and the selected carrier, and both handlers post
 * their table changes to the control's thread. UpdateTable is reached through the owning view. It
 * rebuilds the RF-BW and sub-block summary grids, then rewrites one row per carrier, and the
 * frequency-type entry decides whether those rows show relative offsets or absolute frequencies.
 */
using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.MultiCarrier;
using Agilent.SA.Graph;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class McMonitorSpecCarrierInfoResultControl : ResultControl
    {
        private CarrierEntireInfoDisplay _carrierEntireInfoDisplay;
        private IDataDictionary _data;
        private ICommonParametersAdapter _paramsAdapter;
        /// <summary>
        /// Placeholder written into the sub-block column when the allocation is contiguous, so
        /// every row shows it instead of an index.
        /// </summary>
        private const string INVALID_VALUE_TEXT_STRING = "---";
        private IContainer components;

        /// <summary>
        /// The dictionary supplies both the adapter and the "CarrierFreqType" entry, and it is kept
        /// in _data so UpdateTable can look that entry up again.
        /// </summary>
        public McMonitorSpecCarrierInfoResultControl(IDataDictionary data)
        {
            // Every later member dereferences _paramsAdapter with no null check, so the dictionary
            // must hold this entry.
            _paramsAdapter = (ICommonParametersAdapter)data.SafeGet("CommonParametersAdapterRef", true);

            // create the carrier info display
            _carrierEntireInfoDisplay = new CarrierEntireInfoDisplay();
            // The parameter-set and PSD columns are set to opposite values of PsdVisible, so
            // exactly one of them is shown, and this is decided only here at construction.
            _carrierEntireInfoDisplay.CarrierInfoTable.ParamSetVisible = !_paramsAdapter.PsdVisible;
            _carrierEntireInfoDisplay.CarrierInfoTable.CarrierPSDVisible = _paramsAdapter.PsdVisible;

            _carrierEntireInfoDisplay.Dock = DockStyle.Fill;
            Controls.Add(_carrierEntireInfoDisplay);

            _data = data;
            
            // This subscribes to the same "CarrierFreqType" entry that UpdateTable reads to choose
            // between relative and absolute frequencies.
            EventConnectionManager.Add(_data.SafeGet<IEnumParameter>("CarrierFreqType"), this.CarrierFreqType_ValueChanged);
            // The handler accepts either an enum parameter or an integer parameter, so
            // SelectedCarrier may be either kind.
            EventConnectionManager.Add(_paramsAdapter.SelectedCarrier, SelectedCarrier_ValueChanged, "ValueChanged");
        }

        private void CarrierFreqType_ValueChanged(object sender, System.EventArgs e)
        {
            // The table is only touched inside the posted delegate, and the cast assumes the
            // parameter's value maps directly onto CarrierFreqAnnotType.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                var obj = (IEnumParameter)sender;
                _carrierEntireInfoDisplay.CarrierInfoTable.CarrierFreqType = (CarrierInfoTable.CarrierFreqAnnotType)obj.Value;
            });
        }

        private void SelectedCarrier_ValueChanged(object sender, System.EventArgs e)
        {
            // carrierIndex is captured by the lambda and always assigned inside it before use, so
            // its initial zero never reaches the table.
            int carrierIndex = 0;

            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                if (sender is IEnumParameter)
                {
                    carrierIndex = System.Convert.ToInt32(((IEnumParameter)sender).Value, System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    // An integer parameter is treated as one-based, so a value of 3 selects table
                    // row 2, while an enum value is used as is.
                    carrierIndex = ((IIntParameter)sender).Value - 1;
                }

                _carrierEntireInfoDisplay.CarrierInfoTable.SelectedIndex = carrierIndex;
            });
        }

        // user can lock the data to make sure the data are contiguous when the table is being updated
        internal void UpdateTable()
        {
            lock (DataObject.SyncRoot)
            {
                UpdateRfbwTable();
                UpdateSubBlockTable();

                IIntParameter count = _paramsAdapter.NumOfCarriers;
                IFrequencyParameterArray offsetArray = _paramsAdapter.CarrierFreqOffsetArray;

                IEnumParameter carrierFreqType = _data.SafeGet<IEnumParameter>("CarrierFreqType");

                // The sub-block index column is shown only for non-contiguous allocation.
                _carrierEntireInfoDisplay.CarrierInfoTable.ColumnVisibleSubBlockIndex = !_paramsAdapter.IsAllocationContiguous;
                // Count is set before the loop, which then writes rows 0 through count.Value - 1.
                _carrierEntireInfoDisplay.CarrierInfoTable.Count = count.Value;

                for (int i = 0; i < count.Value; i++)
                {
					// The value is boxed and compared with Equals, so only the same enum type and
					// value count as relative; anything else, including a value of another type,
					// takes the absolute branch.
					if (((object)carrierFreqType.Value).Equals(McCarrierFreqType.RelativeFreq))
					{
						// In relative mode, the offset text comes preformatted from the adapter's
						// offset array at the same carrier index.
						string offset = offsetArray[i].FormattedValue;
						_carrierEntireInfoDisplay.CarrierInfoTable[i].IntegBW = _paramsAdapter.CarrierBWText(i);
						_carrierEntireInfoDisplay.CarrierInfoTable[i].Filter = "OFF";
						_carrierEntireInfoDisplay.CarrierInfoTable[i].OffsetFreq = offset;
						_carrierEntireInfoDisplay.CarrierInfoTable[i].PowerPresent = _paramsAdapter.CarrierState(i) ? "On" : "Off";
						_carrierEntireInfoDisplay.CarrierInfoTable[i].ParamSetName = _paramsAdapter.CarrierParamSetName(i);
						// Non-contiguous allocation shows the adapter's sub-block index for this
						// carrier as text.
						_carrierEntireInfoDisplay.CarrierInfoTable[i].SubBlockIndex = _paramsAdapter.IsAllocationContiguous ? INVALID_VALUE_TEXT_STRING :
																						_paramsAdapter.CarrierSubblockIndex(i).ToString();
					}
					else
					{
						// Absolute mode stores the carrier's absolute frequency text in the same
						// OffsetFreq column, so that column's meaning follows the frequency type.
						string offset = _paramsAdapter.CarrierAbsFreqFormattedValue(i);
						_carrierEntireInfoDisplay.CarrierInfoTable[i].IntegBW = _paramsAdapter.CarrierBWText(i);
						_carrierEntireInfoDisplay.CarrierInfoTable[i].Filter = "OFF";
						_carrierEntireInfoDisplay.CarrierInfoTable[i].OffsetFreq = offset;
						_carrierEntireInfoDisplay.CarrierInfoTable[i].PowerPresent = _paramsAdapter.CarrierState(i) ? "On" : "Off";
						_carrierEntireInfoDisplay.CarrierInfoTable[i].ParamSetName = _paramsAdapter.CarrierParamSetName(i);
						_carrierEntireInfoDisplay.CarrierInfoTable[i].SubBlockIndex = _paramsAdapter.IsAllocationContiguous ? INVALID_VALUE_TEXT_STRING :
																						_paramsAdapter.CarrierSubblockIndex(i).ToString();
					}

                }
            }
        }

        private void UpdateRfbwTable()
        {
            // Clearing first means repeated updates replace the two rows instead of appending
            // more.
            _carrierEntireInfoDisplay.RfbwDataGridView.Rows.Clear();
            
            // Each cell joins the four-digit number and the unit string, both derived from the
            // same raw value, with one space between them.
            string RfBw = NumericStringFormatter.ToFourDigitsString(_paramsAdapter.McRFBW) + " " + NumericStringFormatter.FreqUnitString(_paramsAdapter.McRFBW);
            string RfBwCenter = NumericStringFormatter.ToFourDigitsString(_paramsAdapter.McRFBWCenterFreq) + " " + NumericStringFormatter.FreqUnitString(_paramsAdapter.McRFBWCenterFreq);
            _carrierEntireInfoDisplay.RfbwDataGridView.Rows.Add("RF-BW", RfBw);
            _carrierEntireInfoDisplay.RfbwDataGridView.Rows.Add("RF-BW Center", RfBwCenter);
        }

        private void UpdateSubBlockTable()
        {
            _carrierEntireInfoDisplay.SubBlockDataGridView.Rows.Clear();
            
            // The gap is queried with index 1 and bandwidths for sub-blocks 1 and 2, so this grid
            // always gets three rows whatever the carrier count.
            string subBlockGap = SetFourDigitsString(_paramsAdapter.SubblockGap(1));
            string subBlockBw1 = SetFourDigitsString(_paramsAdapter.SubblockBw(1));
            string subBlockBw2 = SetFourDigitsString(_paramsAdapter.SubblockBw(2));
            
            _carrierEntireInfoDisplay.SubBlockDataGridView.Rows.Add("Sub-block Gap", subBlockGap);
            _carrierEntireInfoDisplay.SubBlockDataGridView.Rows.Add("Sub-block 1 BW", subBlockBw1);
            _carrierEntireInfoDisplay.SubBlockDataGridView.Rows.Add("Sub-block 2 BW", subBlockBw2);
        }

        /// <summary>
        /// A NaN value gets the formatter's text alone with no unit, while any other value gets a
        /// space and its frequency unit appended.
        /// </summary>
        private static string SetFourDigitsString(double doubleParam)
        {
            string returnStr = double.IsNaN(doubleParam) ?
                                NumericStringFormatter.ToFourDigitsStringWithNanHandling(doubleParam, true) :
                                NumericStringFormatter.ToFourDigitsStringWithNanHandling(doubleParam, true) + " " + NumericStringFormatter.FreqUnitString(doubleParam);

            return returnStr;
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
