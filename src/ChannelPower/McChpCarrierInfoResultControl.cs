/*
 * Builds a per-carrier results table inside a docked CarrierInfoDisplay: power, optional PSD,
 * integration bandwidth, filter state, frequency, on/off, parameter set name and sub-block index.
 * The constructor reads the common parameters adapter from the data dictionary and subscribes to
 * three parameter changes. Those changes switch the frequency annotation or move the selected row,
 * and the handlers post their work to the UI thread. UpdateTable rebuilds every row under the data
 * object's lock. UpdatePowerResults acts only once MeasResultsReady is true, and then refreshes
 * just the power figures and the total and RF bandwidth summary.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// An empty designer category keeps Visual Studio from opening this control in the forms
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    internal class McChpCarrierInfoResultControl : ResultControl
    {
        /// <summary>
        /// Built in the constructor; holds the carrier table plus the summary and reference labels
        /// that UpdatePowerResults writes or hides.
        /// </summary>
        private CarrierInfoDisplay _carrInfoView;
        /// <summary>
        /// Source of the frequency type, result arrays, PSD unit, readiness flag and totals read by
        /// the handlers and update methods.
        /// </summary>
        private IDataDictionary _data;
        /// <summary>
        /// Supplies carrier count and per-carrier settings, always addressed by zero-based carrier
        /// index.
        /// </summary>
        private ICommonParametersAdapter _paramsAdapter;
        /// <summary>
        /// Placeholder written where a value does not apply: a carrier that is off, or the
        /// sub-block index when allocation is contiguous.
        /// </summary>
        private const string INVALID_VALUE_TEXT_STRING = "---";
        private System.ComponentModel.IContainer components;

        public McChpCarrierInfoResultControl(IDataDictionary data)
        {
            // Read first because the column choice just below depends on PsdVisible.
            _paramsAdapter = (ICommonParametersAdapter)data.SafeGet("CommonParametersAdapterRef", true);

            _carrInfoView = new CarrierInfoDisplay();
            // With PSD visible, the PSD column takes the place of the parameter-set column;
            // otherwise the table keeps its own defaults for both.
            if (_paramsAdapter.PsdVisible)
            {
                _carrInfoView.CarrierInfoTable.ParamSetVisible = false;
                _carrInfoView.CarrierInfoTable.CarrierPSDVisible = true;
            }

            _carrInfoView.Dock = DockStyle.Fill;
            Controls.Add(_carrInfoView);

            // Stored only after the view exists, so the handlers registered next always find both
            // fields set.
            _data = data;
            EventConnectionManager.Add(_data.SafeGet<IEnumParameter>("CarrierFreqType"), CarrierFreqType_ValueChanged);
            // Both selected-carrier sources share one handler. ConvertCarrierIndex tells them
            // apart by parameter type, because the two sources count carriers differently.
            EventConnectionManager.Add(_paramsAdapter.SelectedCarrier, SelectedCarrier_ValueChanged, "ValueChanged");
            EventConnectionManager.Add(_data.SafeGet<IIntParameter>("CarrierResult"), SelectedCarrier_ValueChanged);
        }

        /// <summary>
        /// The sender must be the CarrierFreqType enum parameter, and its value is cast straight to
        /// the table's annotation enum, so the two enums must share numbering.
        /// </summary>
        void CarrierFreqType_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(
                delegate()
                {
                    IEnumParameter param = (IEnumParameter)sender;
                    _carrInfoView.CarrierInfoTable.CarrierFreqType = (CarrierInfoTable.CarrierFreqAnnotType)param.Value;
                }));
        }

        /// <summary>
        /// Raised by either the adapter's SelectedCarrier or the CarrierResult parameter; the index
        /// conversion runs on the UI thread together with the assignment.
        /// </summary>
        void SelectedCarrier_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(
                delegate()
                {
                    _carrInfoView.CarrierInfoTable.SelectedIndex = ConvertCarrierIndex(sender);
                }));
        }

        /// <summary>
        /// An enum parameter's value is taken as already zero-based, so enum value 2 selects row 2.
        /// Any other sender is cast to IIntParameter and treated as one-based, so CarrierResult 3
        /// also selects row 2. A sender of neither type throws InvalidCastException.
        /// </summary>
        internal int ConvertCarrierIndex(object param)
        {
            int index = 0;
            if (param is IEnumParameter)
            {
                index = Convert.ToInt32(((IEnumParameter)param).Value, CultureInfo.InvariantCulture);
            }
            else
            {
                index = ((IIntParameter)param).Value - 1;
            }

            return index;
        }

        /// <summary>
        /// Holds DataObject.SyncRoot for the whole pass so settings and results are read together.
        /// Count is set before the loop, which keeps every row index from 0 to Count - 1 valid.
        /// </summary>
        internal void UpdateTable()
        {
            lock (DataObject.SyncRoot)
            {
                IIntParameter numCarr = _paramsAdapter.NumOfCarriers;
                IFrequencyParameterArray offsetArray = _paramsAdapter.CarrierFreqOffsetArray;
                IEnumParameter freqType = _data.SafeGet<IEnumParameter>("CarrierFreqType");
                SAListParameter<float> power = _data.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[(int)ChannelPowerResult.CarrierPower];

                // The sub-block column is shown only for non-contiguous allocation, which matches
                // the placeholder choice at the end of the loop.
                _carrInfoView.CarrierInfoTable.ColumnVisibleSubBlockIndex = !_paramsAdapter.IsAllocationContiguous;
                _carrInfoView.CarrierInfoTable.Count = numCarr.Value;
                for (int n = 0; n < numCarr.Value; n++)
                {
                    // In offset mode the row shows the formatted offset array entry; any other
                    // frequency type uses the adapter's absolute frequency text.
                    string offStr = freqType.Value.Equals(McCarrierFreqType.Offset) ? offsetArray[n].FormattedValue : _paramsAdapter.CarrierAbsFreqFormattedValue(n);

                    // The result list can be shorter than the carrier count, for example before
                    // any measurement. Such rows keep whatever power and PSD text they already
                    // had.
                    if (n < power.Value.Length)
                    {
                        // A carrier that is on with -12.346 shows "-12.35 dBm"; the format uses
                        // the current culture.
                        _carrInfoView.CarrierInfoTable[n].CarrierPower = _paramsAdapter.CarrierState(n) ?
                            String.Format("{0:f2} dBm", power.Value[n]) : INVALID_VALUE_TEXT_STRING;
                        if (_paramsAdapter.PsdVisible)
                        {
                            // The guard above checks only the power list, so the PSD list must
                            // hold at least as many entries as the power list.
                            SAListParameter<float> psd = _data.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[(int)ChannelPowerResult.CarrierPsd];
                            IEnumParameter psdUnit = _data.SafeGet<IEnumParameter>("PSD Unit");
                            // dBm/Hz values are shown as they are. Otherwise 60 dB is added to
                            // convert them to dBm/MHz, since 1 MHz is 10^6 Hz: -100 dBm/Hz becomes
                            // "-40.00 dBm/MHz".
                            _carrInfoView.CarrierInfoTable[n].CarrierPSD = _paramsAdapter.CarrierState(n) ?
                                ((Types.PowerSpectralDensityUnit)psdUnit.Value == Types.PowerSpectralDensityUnit.dBm_Hz ? String.Format("{0:f2} dBm/Hz", psd.Value[n]) :
                                String.Format("{0:f2} dBm/MHz", psd.Value[n] + 60d)) :
                                INVALID_VALUE_TEXT_STRING;
                        }
                    }
                    // The settings columns below are written for every carrier, whether or not it
                    // has a result.
                    _carrInfoView.CarrierInfoTable[n].IntegBW = _paramsAdapter.CarrierChpIntegBwText(n);
                    _carrInfoView.CarrierInfoTable[n].Filter = _paramsAdapter.CarrierRRCFilterStateText(n);
                    _carrInfoView.CarrierInfoTable[n].OffsetFreq = offStr;
                    _carrInfoView.CarrierInfoTable[n].PowerPresent = _paramsAdapter.CarrierState(n) ? "On" : "Off";
                    _carrInfoView.CarrierInfoTable[n].ParamSetName = _paramsAdapter.CarrierParamSetName(n);
                    _carrInfoView.CarrierInfoTable[n].SubBlockIndex = _paramsAdapter.IsAllocationContiguous ? INVALID_VALUE_TEXT_STRING : _paramsAdapter.CarrierSubblockIndex(n).ToString();
                }
            }
        }

        /// <summary>
        /// Does not resize the table. It relies on UpdateTable having already created at least as
        /// many rows as there are carriers, because the loop runs to the carrier count and not to
        /// the table's Count.
        /// </summary>
        internal void UpdatePowerResults()
        {
            var measReady = _data.SafeGet<IBooleanParameter>("MeasResultsReady");
            if (measReady.Value == true)
            {
                IIntParameter numCarr = _paramsAdapter.NumOfCarriers;
                SAListParameter<float> power = _data.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[(int)ChannelPowerResult.CarrierPower];
                IEnumParameter psdUnit = _data.SafeGet<IEnumParameter>("PSD Unit");

                for (int n = 0; n < numCarr.Value; n++)
                {
                    // Count > 0 skips the refresh until the table has been built once.
                    if (n < power.Value.Length && _carrInfoView.CarrierInfoTable.Count > 0)
                    {
                        _carrInfoView.CarrierInfoTable[n].CarrierPower = _paramsAdapter.CarrierState(n) ?
                            String.Format("{0:f2} dBm", power.Value[n]) : INVALID_VALUE_TEXT_STRING;
                        if (_paramsAdapter.PsdVisible)
                        {
                            SAListParameter<float> psd = _data.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[(int)ChannelPowerResult.CarrierPsd];
                            _carrInfoView.CarrierInfoTable[n].CarrierPSD = _paramsAdapter.CarrierState(n) ?
                                ((Types.PowerSpectralDensityUnit)psdUnit.Value == Types.PowerSpectralDensityUnit.dBm_Hz ? String.Format("{0:f2} dBm/Hz", psd.Value[n]) :
                                String.Format("{0:f2} dBm/MHz", psd.Value[n] + 60d)) :
                                INVALID_VALUE_TEXT_STRING;
                        }
                    }
                }

                // Every reference carrier and reference PSD label on both sides is hidden on each
                // refresh.
                _carrInfoView.RefCarrierPowLabel.Visible = false;
                _carrInfoView.RefPowLeftValue.Visible = false;
                _carrInfoView.CarrierNumLeftLabel.Visible = false;
                _carrInfoView.RefPowRightValue.Visible = false;
                _carrInfoView.CarrierNumRightLabel.Visible = false;
                _carrInfoView.RefPsdLeftLabel.Visible = false;
                _carrInfoView.RefPsdPowLeftValue.Visible = false;
                _carrInfoView.RefPsdRightLabel.Visible = false;
                _carrInfoView.RefPsdPowRightValue.Visible = false;

                var totalPow = _data.SafeGet<IDoubleParameter>("ChannelPowerResult");
                double integBw = _data.SafeGet<IDoubleParameter>("Integ BW").Value;
                var totalPsd = _data.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");
                // The suffix follows the same PSD unit rule as the per-row PSD text.
                string psdUnitString = (Types.PowerSpectralDensityUnit)psdUnit.Value == Types.PowerSpectralDensityUnit.dBm_Hz ? " / Hz" : " / MHz";

                // The four-digit bandwidth text is parsed back to a double and printed again. The
                // unit from FreqUnitString is appended with no space in between, and both the
                // parse and the print use the current culture.
                _carrInfoView.TotalPowerValue.FormatedString = ((IParameter)totalPow).FormattedValue + " / " + double.Parse(NumericStringFormatter.ToFourDigitsString(integBw)).ToString() + NumericStringFormatter.FreqUnitString(integBw);
                _carrInfoView.TotalPsdValue.FormatedString = ((IParameter)totalPsd).FormattedValue + psdUnitString;
                // Unlike the total power line, the RF bandwidth puts a space between the number
                // and its unit.
                _carrInfoView.RfBwValue.FormatedString = NumericStringFormatter.ToFourDigitsString(_paramsAdapter.McRFBW) + " " + NumericStringFormatter.FreqUnitString(_paramsAdapter.McRFBW);

                // Passing true repaints the child controls as well.
                _carrInfoView.Invalidate(true);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Drawing.Region.#ctor(System.Drawing.Rectangle)", Justification = "Microsoft assembly.")]
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose and only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Drawing.Font.#ctor(System.String,System.Single,System.Drawing.FontStyle,System.Drawing.GraphicsUnit)", Justification = "Microsoft assembly.")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
