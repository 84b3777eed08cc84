/*
 * Shows per-carrier settings and power results for a multi-carrier ACP measurement, plus a summary
 * of total power, total PSD, RF bandwidth and the reference power in use. The constructor builds a
 * CarrierInfoDisplay, fixes its PSD column choice and subscribes to parameter changes. Those
 * handlers marshal onto the UI thread through SafeBeginInvoke to change the frequency annotation
 * or the selected row. UpdateTable sizes and fills the table rows from the measurement's current
 * carrier info while holding the data object's sync root. UpdatePowerResults then writes power and
 * PSD into those rows by carrier index, and fills the reference fields according to the selected
 * radio device's power reference type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Agilent.SA.Measurements.PowerRefTypeStateFactory;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Acpr
{
    [DesignerCategory("")] //This prevents the class appearing in the designer windows to the left.
    public class McAcprCarrierInfoResultControl : ResultControl
    {
        /// <summary>
        /// Source of the carrier results, the left and right reference results, ReferencePower and
        /// the ScpiRes1 values read by UpdatePowerResults.
        /// </summary>
        private AcprMeasurement m_acprMeasurement;
        /// <summary>
        /// Table and summary fields written by the update methods; it is docked to fill this
        /// control.
        /// </summary>
        protected CarrierInfoDisplay _carrInfoView;

        /// <summary>
        /// Parameter dictionary read by string key on every update, so each update sees the current
        /// parameter values.
        /// </summary>
        protected IDataDictionary _data;

        /// <summary>
        /// Supplies PSD column visibility, the selected carrier parameter and whether the carrier
        /// allocation is contiguous.
        /// </summary>
        protected ICommonParametersAdapter _paramsAdapter;

        /// <summary>
        /// Its CurrentCarrierInfo is read afresh on each update rather than cached, so the table
        /// follows any change to the carrier setup.
        /// </summary>
        private IMcAcpCarrierInfoCollection _carrierInfoCollection;
        /// <summary>
        /// Placeholder shown wherever a value does not apply or the reference carrier is not valid.
        /// </summary>
        protected const string InvalidValueTextString = "---";

        /// <summary>
        /// Container that Dispose releases when it is non-null.
        /// </summary>
        private IContainer components = null;

        #region ConstructorDestructor

        public McAcprCarrierInfoResultControl(IDataDictionary data, AcprMeasurement acprMeasurement) : base(data)
        {
            // The adapter is fetched before the view is built because its PsdVisible flag decides
            // which table column the view shows.
            _paramsAdapter = (ICommonParametersAdapter) data.SafeGet("CommonParametersAdapterRef", true);

            //define the info view - need to make one for the Multi-carrier ACP.
            _carrInfoView = new CarrierInfoDisplay();
            // The PSD column replaces the parameter-set column. This choice is made only here, so
            // a later change of PsdVisible does not reconfigure the columns.
            if (_paramsAdapter.PsdVisible == true)
            {
                _carrInfoView.CarrierInfoTable.ParamSetVisible = false;
                _carrInfoView.CarrierInfoTable.CarrierPSDVisible = true;
            }
            _carrInfoView.Dock = DockStyle.Fill;
            Controls.Add(_carrInfoView);

            _data = data;

            m_acprMeasurement = acprMeasurement;
            _carrierInfoCollection = (IMcAcpCarrierInfoCollection) acprMeasurement.GetCarrierInfoCollectionRef();

            // A change of frequency type switches the offset column between offset and absolute
            // frequency annotation.
            this.EventConnectionManager.Add(_data.SafeGet < IEnumParameter >("CarrierFreqType"),
                new EventHandler(CarrierFreqType_ValueChanged));
            // The selected-carrier parameter and the AcpCarrierResult integer parameter share one
            // handler. ConvertCarrierIndex tells the two apart by their parameter type.
            this.EventConnectionManager.Add(_paramsAdapter.SelectedCarrier, new EventHandler(SelectedCarrier_ValueChanged), "ValueChanged");
            this.EventConnectionManager.Add(_data.SafeGet < IIntParameter >("AcpCarrierResult"),
                new EventHandler(SelectedCarrier_ValueChanged));
        }

        #endregion

        /// <summary>
        /// Runs on whatever thread raised the event; the table update is posted to the control's UI
        /// thread.
        /// </summary>
        private void CarrierFreqType_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                IEnumParameter enumParam = (IEnumParameter)sender;
                // The cast relies on the enum parameter's values lining up with
                // CarrierFreqAnnotType members.
                _carrInfoView.CarrierInfoTable.CarrierFreqType = (CarrierInfoTable.CarrierFreqAnnotType)enumParam.Value;
            });
        }

        private void SelectedCarrier_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                // The sender is passed along so ConvertCarrierIndex can tell an enum parameter
                // from an integer one.
                _carrInfoView.CarrierInfoTable.SelectedIndex = ConvertCarrierIndex(sender);
            });
        }

        /// <summary>
        /// Turns a carrier parameter into a 0-based row index. Enum parameters already hold 0-based
        /// values, while integer parameters are 1-based, so an integer value of 3 gives row 2. Any
        /// sender that is not an enum parameter is cast to IIntParameter.
        /// </summary>
        internal int ConvertCarrierIndex(object param)
        {
            int carrierIndex = 0;
            // CarrierResult param is represented as int in most measurements. In this case I need a little bit more
            // than int (preferred not to change the UI)therefore I represent it also as an enum param which has 0 based
            // values.
            if (param is IEnumParameter)
            {
                // Convert.ToInt32 on an Enum value yields its underlying integer.
                carrierIndex = Convert.ToInt32(((IEnumParameter) param).Value, CultureInfo.InvariantCulture);
            }
            else
            {
                carrierIndex = ((IIntParameter) param).Value - 1;
            }
            return carrierIndex;
        }

        #region Update Results Handling

        internal void UpdateTable()
        {
            // The whole fill is done under the data object's sync root, so other code locking the
            // same root cannot interleave with the reads below.
            lock (DataObject.SyncRoot)
            {
                // pull out all the unique params from the collection
                int numberOfCarriers = _carrierInfoCollection.CurrentCarrierInfo.NumberOfCarriers;
                IFrequencyParameterArray carrierFrequencies = _carrierInfoCollection.CurrentCarrierInfo.CarriersFreqOffset;

                IEnumParameter carrierFreqType = _data.SafeGet<IEnumParameter>("CarrierFreqType");

                // The sub-block column is shown only when the carrier allocation is not
                // contiguous.
                _carrInfoView.CarrierInfoTable.ColumnVisibleSubBlockIndex = !_paramsAdapter.IsAllocationContiguous;

                // The row count is set before the loop so that rows 0 to numberOfCarriers - 1
                // exist for the indexer below and for UpdatePowerResults.
                _carrInfoView.CarrierInfoTable.Count = numberOfCarriers;

                for (int i = 0; i < numberOfCarriers; i++)
                {
                    // The Offsets type shows the frequency-offset array entry; any other type
                    // shows the carrier's absolute frequency text.
                    string offsetFreqFormattedString = carrierFreqType.Value.Equals(McCarrierFreqType.Offsets)
                        ? carrierFrequencies[i].FormattedValue
                        : _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].CarrierAbsFreqFormattedValue;

                    _carrInfoView.CarrierInfoTable[i].IntegBW =
                        _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].ACPMeasNoiseBWText;
                    _carrInfoView.CarrierInfoTable[i].Filter =
                        _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].RRCFilterStateText;
                    _carrInfoView.CarrierInfoTable[i].OffsetFreq = offsetFreqFormattedString;

                    // The carrier's measure toggle is shown as On or Off.
                    _carrInfoView.CarrierInfoTable[i].PowerPresent =
                        _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].MeasureOn ? "On" : "Off";
                    _carrInfoView.CarrierInfoTable[i].ParamSetName = null;
                    // With a contiguous allocation every row shows the placeholder instead of a
                    // sub-block number.
                    _carrInfoView.CarrierInfoTable[i].SubBlockIndex = _paramsAdapter.IsAllocationContiguous
                        ? ((InvalidValueTextString))
                        : _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].SubBlockIndex.ToString();
                }

                // Header and reference field visibility is re-evaluated on each table fill, so it
                // follows the measurement type and reference type.
                this.HeaderVisiblityControl();
            }
        }

        /// <summary>
        /// Writes the power and PSD columns and the summary and reference fields. If no results
        /// exist or the result is not ready, nothing is written and only the repaint request below
        /// runs.
        /// </summary>
        internal void UpdatePowerResults()
        {
            IAcpResultsHolder acpResults = m_acprMeasurement.AcpResults;
            ICarrierResultsHolder[] carriers;

            if (acpResults != null && m_acprMeasurement.MeasResultReady)
            {
                carriers = acpResults.CarrierResults;
                if (carriers == null)
                {
                    // Null carrier results with a ready measurement are reported as an exception
                    // rather than shown as placeholders.
                    throw new NullReferenceException("ACP carrier results are not ready.");
                }
                StringBuilder sb = new StringBuilder();
                int numberOfCarriers = _carrierInfoCollection.CurrentCarrierInfo.NumberOfCarriers;
                IEnumParameter _measType = _data.SafeGet<IEnumParameter>("AcpMeasurementType");
                // The radio device value indexes every per-device array parameter read below.
                int device = (int)_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
                IEnumParameter<PowerRefType> powRefType = _data.SafeGet<IEnumParameterArray<PowerRefType>>("PowerReferenceType")[device];
                IEnumParameter psd = _data.SafeGet<IEnumParameter>("PSD Unit");
                // -1 means no reference carrier was found and makes the reference fields show the
                // placeholder.
                int indexOfMaxResult = -1;
                // Starts at negative infinity so the first measured finite power always replaces
                // it.
                double maxPower = double.NegativeInfinity;

                for (int i = 0; i < numberOfCarriers; i++)
                {
                    // Rows beyond the number of returned results are left with their previous
                    // text.
                    if ((carriers != null) && (i < carriers.Length))
                    {
                        // Measured carriers show four-digit power with a dBm suffix; unmeasured
                        // ones show the placeholder.
                        _carrInfoView.CarrierInfoTable[i].CarrierPower = (_carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].MeasureOn)
                                                              ? string.Format(NumericStringFormatter.ToFourDigitsStringWithNanHandling(carriers[i].ResultPower, true)) +
                                                                " dBm"
                                                              : (InvalidValueTextString);
                        if (_paramsAdapter.PsdVisible == true)
                        {
                            // Two decimals in the unit chosen by the PSD Unit parameter, or the
                            // placeholder for an unmeasured carrier.
                            _carrInfoView.CarrierInfoTable[i].CarrierPSD =
                                (_carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].MeasureOn)
                                    ? (PowerSpectralDensityUnit) psd.Value ==
                                      PowerSpectralDensityUnit.dBm_per_Hz
                                        ? string.Format("{0:f2} dBm/Hz", carriers[i].PsdInDbmPerHz)
                                        : string.Format("{0:f2} dBm/MHz", carriers[i].PsdInDbmPerMHz)
                                    : ((InvalidValueTextString));
                        }

                        // save off the max power and its index
                        // we will use these later to save time
                        if (_carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[i].MeasureOn &&
                            powRefType.Value == PowerRefType.CarrierIndex && maxPower < carriers[i].ResultPower)
                        {
                            // The maximum is tracked only for the CarrierIndex reference type.
                            // Because of the strict comparison the first of equal maxima wins, and
                            // a NaN power never wins. For example, powers of -10, -5 and -5 dBm
                            // give index 1.
                            maxPower = carriers[i].ResultPower;
                            indexOfMaxResult = i;
                        }
                    }
                }

                // Unit text with spaces, used by the total PSD and reference PSD fields.
                string psdUnitString =
                    (PowerSpectralDensityUnit) psd.Value ==
                    PowerSpectralDensityUnit.dBm_per_Hz
                        ? " dBm / Hz"
                        : " dBm / MHz";

                // Shows total power and total width as "power dBm / width". The formatted width is
                // parsed back to a number before it is concatenated, and the frequency unit text
                // from FreqUnitString follows it.
                _carrInfoView.TotalPowerValue.FormatedString =
                    NumericStringFormatter.ToFourDigitsStringWithNanHandling(acpResults.TotalCarrierPower, true) + " dBm / " + double.Parse(
                        NumericStringFormatter.ToFourDigitsStringWithNanHandling(acpResults.TotalCarrierWidth, true)) +
                    NumericStringFormatter.FreqUnitString(acpResults.TotalCarrierWidth);

                // PSD is total power minus 10·log10(width in Hz). For a 20 MHz width this is about
                // 73.01 dB, and per MHz 60 dB less, 13.01, so 10 dBm becomes -3.01 dBm/MHz. A zero
                // width makes Math.Log10 return -Infinity, so the value formatted is +Infinity.
                double psdDenominator = 10*Math.Log10(acpResults.TotalCarrierWidth);
                if (((PowerSpectralDensityUnit) psd.Value) == PowerSpectralDensityUnit.dBm_per_MHz)
                    psdDenominator -= 10*Math.Log10(1e6);
                _carrInfoView.TotalPsdValue.FormatedString =
                    NumericStringFormatter.ToFourDigitsStringWithNanHandling(
                        acpResults.TotalCarrierPower - psdDenominator, true) + psdUnitString;

                _carrInfoView.RfBwValue.FormatedString = NumericStringFormatter.ToFourDigitsStringWithNanHandling(
                        _carrierInfoCollection.CurrentCarrierInfo.RFBW, true) + " " +
                    NumericStringFormatter.FreqUnitString(_carrierInfoCollection.CurrentCarrierInfo.RFBW);

                // The reference fields depend on the selected device's power reference type.
                switch (powRefType.Value)
                {
                    // Both maximum types show separate left and right reference carriers, taken
                    // from the measurement's leftmost and rightmost reference results.
                    case PowerRefType.Maximum:
                    case PowerRefType.MaximumCompare:
                        AcpSingleRefCarrierResult leftmost = m_acprMeasurement.LeftmostRefResult;
                        AcpSingleRefCarrierResult rightmost = m_acprMeasurement.RightmostRefResult;
                        {
                            var leftIndex = leftmost.RefIndex;
                            var rightIndex = rightmost.RefIndex;

                            // A negative RefIndex means there is no reference on that side, and
                            // the helper then prints NaN power and the placeholder bandwidth.
                            var leftResult = leftIndex < 0 ? null : carriers[leftIndex];
                            var rightResult = rightIndex < 0 ? null : carriers[rightIndex];

                            // The helper clears the builder first, so each side's text is read out
                            // before the builder is reused.
                            AddPowerResultsToStringBuilder(sb, leftResult, " / ", leftIndex);
                            _carrInfoView.RefPowLeftValue.FormatedString = sb.ToString();

                            AddPowerResultsToStringBuilder(sb, rightResult, " / ", rightIndex);
                            _carrInfoView.RefPowRightValue.FormatedString = sb.ToString();

                            // The left and right reference PSD values come from ScpiRes1 positions
                            // 2 and 3.
                            var leftPsdResult = m_acprMeasurement.ScpiRes1[2];
                            var rightPsdResult = m_acprMeasurement.ScpiRes1[3];

                            // MaximumCompare inserts "SB " into the label. With index 2 the labels
                            // read "(Carrier #3:SB Left)", and "(Carrier #3:Left)" for Maximum.
                            var maxCompareSuffix = powRefType.Value == PowerRefType.Maximum ? "" : "SB ";

                            var psdIndexSuffixLeft = ":" + maxCompareSuffix + "Left)";
                            var psdIndexSuffixRight = ":" + maxCompareSuffix + "Right)";

                            SetPsdValue(leftIndex, leftPsdResult, psdIndexSuffixLeft, psdUnitString, _carrInfoView.CarrierNumLeftLabel,
                                _carrInfoView.RefPsdPowLeftValue);
                            SetPsdValue(rightIndex, rightPsdResult, psdIndexSuffixRight, psdUnitString, _carrInfoView.CarrierNumRightLabel,
                                _carrInfoView.RefPsdPowRightValue);
                            break;
                        }
                    // Uses the maximum found in the loop above. For types not named in this switch
                    // indexOfMaxResult stays -1, so these fields show the placeholder.
                    case PowerRefType.CarrierIndex:
                    default:
                        ICarrierResultsHolder reference = (indexOfMaxResult < 0) ? null : carriers[indexOfMaxResult];

                        AddPowerResultsToStringBuilder(sb, reference, " / ", indexOfMaxResult);

                        _carrInfoView.RefPowLeftValue.FormatedString = sb.ToString();
                        
                        // The reference PSD comes from ScpiRes1 position 3, and the label reads
                        // "(Carrier #n: Max)".
                        var scpiOffset = m_acprMeasurement.ScpiRes1[3];
                        SetPsdValue(indexOfMaxResult, scpiOffset, ": Max)", psdUnitString, _carrInfoView.CarrierNumLeftLabel,
                                    _carrInfoView.RefPsdPowLeftValue);
                        break;
                        
                    // The reference carrier number comes from the per-device 1-based
                    // AcpReferenceCarrierArray parameter.
                    case PowerRefType.CarrierNumber:
                        {
                            // In this case the reference result is KnownAcpReference.

                        IIntParameter indexParameter =
                                _data.SafeGet<IIntParameterArray>("AcpReferenceCarrierArray")[device];

                            bool isIndexValid = false;
                            ICarrierResultsHolder knownReference = null;


                            // Check if the index is valid regardless of the measure toggle.
                            // The result index does include the invalid results hence we can compare it with result count.
                            if (carriers.Length >= indexParameter.Value)
                            {
                                // Carrier number n maps to results entry n - 1. For example, with
                                // 4 results a value of 4 reads entry 3. A null result or a NaN
                                // power leaves the index invalid.
                                knownReference = carriers[(indexParameter.Value - 1)];
                                if ((knownReference != null) && (!Double.IsNaN(knownReference.ResultPower)))
                                {
                                    isIndexValid = true;
                                }
                            }
                            // If the carrier that is selected as the reference power source is not meas'd then we treat it as NaNs.
                            // NOTE: It does not affect the output, the index is made sure it is valid, this just makes things more robust by displaying NaNs. 
                            if (isIndexValid)
                            {
                                // A reference carrier whose measure toggle is off is treated as
                                // invalid, so it shows placeholders.
                                if (
                                    !(_carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[indexParameter.Value - 1]
                                        .MeasureOn))
                                {
                                    isIndexValid = false;
                                }
                            }

                            // The bandwidth text comes from the reference carrier's own noise
                            // bandwidth setting.
                            string channelBwString = isIndexValid
                                        ? (_carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[indexParameter.Value - 1]
                                            .ACPMeasNoiseBWText)
                                        : InvalidValueTextString;


                            sb.Clear();

                            if (isIndexValid)
                            {
                                // The power is shown in the result's own unit; the invalid case
                                // shows "--- dBm".
                                sb.Append(NumericStringFormatter.ToFourDigitsStringWithNanHandling(knownReference.ResultPower, true));
                                sb.Append(" ");
                                sb.Append(knownReference.ResultUnit);
                            }
                            else
                            {
                                sb.Append(InvalidValueTextString);
                                sb.Append(" dBm");
                            }
                            sb.Append(" / ");
                            sb.Append(channelBwString);

                            _carrInfoView.RefPowLeftValue.FormatedString = sb.ToString();
                            // The label shows the configured carrier number even when that carrier
                            // is invalid.
                            _carrInfoView.CarrierNumLeftLabel.Text = "(Carrier #" + (indexParameter.Value) + ")";
                            var resultString = "";
                            if (isIndexValid)
                            {
                                // ScpiRes1 position 3 is read only when the array has more than
                                // four entries; otherwise NaN is formatted.
                                var scpiOffsetTwo = m_acprMeasurement.ScpiRes1.Length > 4
                                    ? m_acprMeasurement.ScpiRes1[3]
                                    : Double.NaN;
                                resultString = NumericStringFormatter.ToFourDigitsStringWithNanHandling(scpiOffsetTwo, true);
                            }
                            else
                            {
                                resultString = InvalidValueTextString;
                            }
                            _carrInfoView.RefPsdPowLeftValue.FormatedString = resultString + psdUnitString;
                            break;
                        }
                    // A fixed reference shows the configured per-device power and PSD values
                    // instead of measured ones.
                    case PowerRefType.Fixed:
                        IAmplitudeParameter KnownCarrierPower =
                            _data.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray")[device];
                        IDoubleParameter KnownCarrierPSD =
                            _data.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray")[device];

                        // For a PSD measurement the power reference field shows the placeholder
                        // instead of the fixed power.
                        if (!_measType.Value.Equals(MeasurementType.PSD))
                        {
                            _carrInfoView.RefPowLeftValue.FormatedString = KnownCarrierPower.FormattedValue;
                        }
                        else
                        {
                            _carrInfoView.RefPowLeftValue.FormatedString = InvalidValueTextString;
                        }

                        // The fixed PSD value is shown whatever the measurement type.
                        _carrInfoView.RefPsdPowLeftValue.FormatedString = KnownCarrierPSD.FormattedValue;
                        break;

                    // Shows the measurement's reference power over the aggregated channel
                    // bandwidth. The text has three spaces before "dBm", as written.
                    case PowerRefType.AggregatedChanBw:
                        sb.Clear();

                        sb.Append(
                            NumericStringFormatter.ToFourDigitsStringWithNanHandling(m_acprMeasurement.ReferencePower, true));
                        sb.Append("   dBm");

                        sb.Append(" / ");
                        // With no active carriers the bandwidth is NaN and no unit is appended,
                        // and the PSD field below shows the placeholder.
                        double aggBw = _carrierInfoCollection.CurrentCarrierInfo.NumberOfActiveCarriers > 0 ? _carrierInfoCollection.CurrentCarrierInfo.AggregatedChanMeasBw : double.NaN;
                        sb.Append(NumericStringFormatter.ToFourDigitsStringWithNanHandling(aggBw, true));
                        if (_carrierInfoCollection.CurrentCarrierInfo.NumberOfActiveCarriers > 0)
                        {
                            sb.Append(NumericStringFormatter.FreqUnitString(_carrierInfoCollection.CurrentCarrierInfo.AggregatedChanMeasBw));
                        }
                        _carrInfoView.RefPowLeftValue.FormatedString = sb.ToString();
                        _carrInfoView.CarrierNumLeftLabel.Text = "(Aggregated Chan BW)";
                        // The PSD field is filled from ScpiRes1 position 3 only when there are
                        // active carriers.
                        _carrInfoView.RefPsdPowLeftValue.FormatedString = (_carrierInfoCollection.CurrentCarrierInfo.NumberOfActiveCarriers > 0 ? NumericStringFormatter.ToFourDigitsStringWithNanHandling(m_acprMeasurement.ScpiRes1[3], true) : InvalidValueTextString) + psdUnitString;
                        break;
                }
            }

            //trigger repaint...
            _carrInfoView.Invalidate(true);
        }

        /// <summary>
        /// Writes one reference PSD label and value. A non-negative 0-based index is shown 1-based,
        /// so index 0 with suffix ":Left)" gives "(Carrier #1:Left)". A negative index puts the
        /// placeholder in both the label and the value.
        /// </summary>
        private void SetPsdValue(int carrierIndex, double psdResult, string indexSuffix, string psdUnitString,
                                 Label carrierLabel, TextDisplay psdResultTextDisplay)
        {
            string resultCarrierIndex;
            string psdResultString;

            if (carrierIndex >= 0)
            {
                resultCarrierIndex = (carrierIndex + 1).ToString();
                psdResultString = NumericStringFormatter.ToFourDigitsStringWithNanHandling(psdResult, true);
            }
            else
            {
                resultCarrierIndex = psdResultString = InvalidValueTextString;
            }

            carrierLabel.Text = "(Carrier #" + resultCarrierIndex + indexSuffix;
            psdResultTextDisplay.FormatedString = psdResultString + psdUnitString;

        }

        /// <summary>
        /// Replaces the builder's content with "power unit", the separator, then the carrier's
        /// noise bandwidth text. Null results give a NaN power and a null unit, which
        /// StringBuilder.Append treats as nothing. A negative index gives the placeholder
        /// bandwidth.
        /// </summary>
        private void AddPowerResultsToStringBuilder(StringBuilder sb, ICarrierResultsHolder results, string spaceSlash, int carrierIndex)
        {
            string units = null;
            double result = double.NaN;
            
            if (results != null)
            {
                result = results.ResultPower;
                units= results.ResultUnit;
            }

            sb.Clear();
            sb.Append(NumericStringFormatter.ToFourDigitsStringWithNanHandling(result, true));
            sb.Append(" ");
            sb.Append(units);
            sb.Append(spaceSlash);

            if (carrierIndex>=0)
                sb.Append(_carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[carrierIndex].ACPMeasNoiseBWText);
            else
                sb.Append(InvalidValueTextString);
            
        }
        #endregion

        /// <summary>
        /// The PSD fields are visible only for a PSD measurement, and any other measurement type is
        /// treated like Power. The reference type then decides the carrier labels and the
        /// right-hand side.
        /// </summary>
        private void HeaderVisiblityControl()
        {
            int device = (int) _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            IEnumParameter<PowerRefType> powRefType = _data.SafeGet<IEnumParameterArray<PowerRefType>>("PowerReferenceType")[device];
            Enum measurementType = _data.SafeGet<IEnumParameter>("AcpMeasurementType").Value;
            switch ((MeasurementType) measurementType)
            {
                case MeasurementType.Power:
                default:
                    _carrInfoView.TotalPsdLabel.Visible = false;
                    _carrInfoView.TotalPsdValue.Visible = false;
                    _carrInfoView.RefPsdLeftLabel.Visible = false;
                    _carrInfoView.RefPsdPowLeftValue.Visible = false;
                    _carrInfoView.RefPsdRightLabel.Visible = false;
                    _carrInfoView.RefPsdPowRightValue.Visible = false;
                    break;
                case MeasurementType.PSD:
                    _carrInfoView.TotalPsdLabel.Visible = true;
                    _carrInfoView.TotalPsdValue.Visible = true;
                    _carrInfoView.RefPsdLeftLabel.Visible = true;
                    _carrInfoView.RefPsdPowLeftValue.Visible = true;
                    _carrInfoView.RefPsdRightLabel.Visible = true;
                    _carrInfoView.RefPsdPowRightValue.Visible = true;
                    break;
            }
            // Only Maximum shows the right-hand reference fields. Every other type, including
            // MaximumCompare, hides the right-hand PSD fields set by the switch above, so those
            // fields appear only for a PSD measurement with a Maximum reference.
            if (powRefType.Value == PowerRefType.Maximum)
            {
                _carrInfoView.RefPowLeftValue.Visible = true;
                _carrInfoView.CarrierNumLeftLabel.Visible = true;
                _carrInfoView.RefPowRightValue.Visible = true;
                _carrInfoView.CarrierNumRightLabel.Visible = true;
            }
            else if (powRefType.Value == PowerRefType.Fixed)
            {
                _carrInfoView.RefPowLeftValue.Visible = true;
                _carrInfoView.CarrierNumLeftLabel.Visible = false;
                _carrInfoView.RefPowRightValue.Visible = false;
                _carrInfoView.CarrierNumRightLabel.Visible = false;
                _carrInfoView.RefPsdRightLabel.Visible = false;
                _carrInfoView.RefPsdPowRightValue.Visible = false;
            }
            else
            {
                _carrInfoView.RefPowLeftValue.Visible = true;
                _carrInfoView.CarrierNumLeftLabel.Visible = true;
                _carrInfoView.RefPowRightValue.Visible = false;
                _carrInfoView.CarrierNumRightLabel.Visible = false;
                _carrInfoView.RefPsdRightLabel.Visible = false;
                _carrInfoView.RefPsdPowRightValue.Visible = false;
            }
        }

        #region Disposal

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the component container only on an explicit dispose, then lets the base
            // class release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates the component container and sets font-based scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
