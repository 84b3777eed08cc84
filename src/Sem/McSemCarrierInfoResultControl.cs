/*
 * Fills a Windows Forms carrier-info view for the multi-carrier SEM measurement, using values from
 * a shared data dictionary and a common-parameters adapter. The constructor builds the view, docks
 * it, and subscribes to the carrier-frequency-type and selected-carrier parameters. Both handlers
 * move their work onto the UI thread through SafeBeginInvoke before they touch the table.
 * UpdateTable rebuilds the per-carrier rows under the data object's lock and then sets which
 * header fields are visible. UpdatePowerResults writes carrier powers, PSDs, totals and
 * reference-power text into those rows, but only once the MeasResultsReady flag is true.
 */
namespace Agilent.SA.Measurements.Sem
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.MAC.Sem;
    using Agilent.SA.Measurements.Interfaces.MultiCarrier;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using PowerRefType = Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType;

    /// <summary>
    /// Carrier Info table (or tab) has a grid of 8 carrier's settings for SEM measurement
    /// Frequency Offset (or Absolute depends on setting on AMAC application);
    /// Bandwidth of integration (for Spectrum & PSD mask);
    /// Subblock number;
    /// Power  must be ON or OFF (to exist on the grid if carrier-specific;
    /// Param set used;
    /// RRC - On/Off
    /// </summary>
    [DesignerCategory("")]
    public class McSemCarrierInfoResultControl : ResultControl
    {
        #region Fields
        /// <summary>
        /// The UI of carrier info
        /// </summary>
        protected CarrierInfoDisplay _carrInfoView;

        /// <summary>
        /// The data container
        /// </summary>
        protected IDataDictionary _data;

        /// <summary>
        /// _paramsAdapter adapter
        /// </summary>
        protected ICommonParametersAdapter _paramsAdapter;

        /// <summary>
        /// The invalid value text string
        /// </summary>
        protected const string InvalidValueTextString = "---";
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="McSemCarrierInfoResultControl"/> class.
        /// </summary>
        /// <param name="data">The data reference object</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="data" /> is <see langword="null" />.</exception>
        public McSemCarrierInfoResultControl(IDataDictionary data)
            : base(data)
        {
            // The adapter is read first because its PsdVisible flag decides the table's columns
            // just below, and every later method reads carrier settings through it.
            _paramsAdapter = (ICommonParametersAdapter)data.SafeGet("CommonParametersAdapterRef", true);
            _carrInfoView = new CarrierInfoDisplay();
            // When PSD is visible, the parameter-set column is swapped for a carrier PSD column.
            // UpdatePowerResults checks the same flag before it writes CarrierPSD cells.
            if (_paramsAdapter.PsdVisible)
            {
                _carrInfoView.CarrierInfoTable.ParamSetVisible = false;
                _carrInfoView.CarrierInfoTable.CarrierPSDVisible = true;
            }

            // Fill docking makes the view take the whole result control.
            _carrInfoView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(_carrInfoView);
            // The same dictionary given to the base is kept here, and every later lookup of
            // measurement values goes through it.
            _data = data;

            // The selected-carrier subscription names its ValueChanged event explicitly, while the
            // frequency-type one uses the manager's two-argument overload.
            base.EventConnectionManager.Add(_data.SafeGet<IEnumParameter>("CarrierFreqType"), new EventHandler(this.CarrierFreqType_ValueChanged));
            base.EventConnectionManager.Add(_paramsAdapter.SelectedCarrier, new EventHandler(this.SelectedCarrier_ValueChanged), "ValueChanged");
        }

        #region Local functions
        /// <summary>
        /// Runs on whichever thread raises the change and queues the update onto the control's UI
        /// thread. The enum value is cast straight to the table's annotation type, so both
        /// enumerations must share numeric values.
        /// </summary>
        private void CarrierFreqType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                // The sender is taken to be the CarrierFreqType parameter registered in the
                // constructor, and any other type throws on the cast.
                IEnumParameter p = (IEnumParameter)sender;
                _carrInfoView.CarrierInfoTable.CarrierFreqType = (CarrierInfoTable.CarrierFreqAnnotType)p.Value;
            }));
        }

                    /// <summary>
        /// Handler of Selected Carrier Value changed event.
        /// </summary>
        /// <param name="sender">Source object</param>
        /// <param name="e">Event args</param>
        private void SelectedCarrier_ValueChanged(object sender, EventArgs e)
        {
            // Uses the same UI-thread marshaling as the frequency-type handler, so the table's
            // SelectedIndex is only set on the control's own thread.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                // The index goes through ConvertCarrierIndex because the selected-carrier
                // parameter may be either an enum or an int parameter.
                _carrInfoView.CarrierInfoTable.SelectedIndex = this.ConvertCarrierIndex(sender);
            }));
        }

        /// <summary>
        /// Returns a zero-based carrier index. An enum parameter's value is taken as already
        /// zero-based, so enum value 2 gives index 2. Any other parameter is cast to IIntParameter
        /// and treated as one-based, so value 3 gives index 2. A parameter of neither type throws
        /// InvalidCastException.
        /// </summary>
        internal int ConvertCarrierIndex(object param)
        {
            int carrierIndex = 0;

            if (param is IEnumParameter)
            {
                carrierIndex = Convert.ToInt32(((IEnumParameter)param).Value, CultureInfo.InvariantCulture);
            }
            else // IIntParameter
            {
                carrierIndex = (((IIntParameter)param).Value) - 1;
            }

            return carrierIndex;
        }

        /// <summary>
        /// The DataObject.SyncRoot lock is held for the whole pass, so the carrier count, arrays
        /// and frequency type are read as one consistent set. Count is assigned before the loop so
        /// rows 0 to Count-1 exist when the indexer is used.
        /// </summary>
        internal virtual void UpdateTable()
        {
            lock (DataObject.SyncRoot)
            {
                IIntParameter carrierCount = _paramsAdapter.NumOfCarriers;
                IEnumParameter selCarrier = (IEnumParameter)_paramsAdapter.SelectedCarrier;
                IFrequencyParameterArray fromCarrier = _paramsAdapter.CarrierFreqOffsetArray;
                IEnumParameter carrierFreqTypeParameter = _data.SafeGet<IEnumParameter>("CarrierFreqType");

                _carrInfoView.CarrierInfoTable.ColumnVisibleSubBlockIndex = !_paramsAdapter.IsAllocationContiguous;
                _carrInfoView.CarrierInfoTable.Count = carrierCount.Value;
                for (int i = 0; i < carrierCount.Value; i++)
                {
                    // In Offset mode the cell uses the formatted entry of the offset array. Any
                    // other frequency-type value falls through to the adapter's absolute-frequency
                    // text for the same carrier.
                    var sOffset = ((McCarrierFreqType)carrierFreqTypeParameter.Value).Equals(McCarrierFreqType.Offset) ? fromCarrier[i].FormattedValue : _paramsAdapter.CarrierAbsFreqFormattedValue(i);

                    _carrInfoView.CarrierInfoTable[i].IntegBW = _paramsAdapter.CarrierSEMIntegBWText(i);
                    _carrInfoView.CarrierInfoTable[i].Filter = _paramsAdapter.CarrierRRCFilterStateText(i);
                    _carrInfoView.CarrierInfoTable[i].OffsetFreq = sOffset;
                    // The carrier's boolean state from the adapter becomes the literal text "On"
                    // or "Off".
                    _carrInfoView.CarrierInfoTable[i].PowerPresent = _paramsAdapter.CarrierState(i) ? "On" : "Off";
                    _carrInfoView.CarrierInfoTable[i].ParamSetName = _paramsAdapter.CarrierParamSetName(i);
                    // With contiguous allocation every row gets "---". Otherwise the subblock
                    // index is converted with the current culture's ToString.
                    _carrInfoView.CarrierInfoTable[i].SubBlockIndex = _paramsAdapter.IsAllocationContiguous ?  InvalidValueTextString : _paramsAdapter.CarrierSubblockIndex(i).ToString();
                }

                // Runs inside the lock, so the header visibility is set from the same MeasType and
                // PowerReferenceType snapshot as the rows.
                this.HeaderVisiblityControl();
            }
        }
                    /// <summary>
                    /// Takes no lock, unlike UpdateTable, and writes into rows that UpdateTable
                    /// created for the carrier count. If the results are not ready, nothing in the
                    /// view changes, Invalidate included, and the previous text stays on screen.
                    /// </summary>
                    internal virtual void UpdatePowerResults()
        {
            // Check if the result data is ready to clear previous powers
            IBooleanParameter measResultsReady = _data.SafeGet<IBooleanParameter>("MeasResultsReady");
            bool isResultsReady = measResultsReady.Value;
            if (isResultsReady)
            {
                // Get the power values from the same parameterized measurement array
                IIntParameter carrierCount = _paramsAdapter.NumOfCarriers;
                IAmplitudeParameterArray carrierPowerArray = _data.SafeGet<IAmplitudeParameterArray>("SemCarrierPowers");
                IAmplitudeParameterArray carrierPsdArray = _data.SafeGet<IAmplitudeParameterArray>("SemCarrierPSDs");
                IAmplitudeParameter carrierTotalPower = _data.SafeGet<IAmplitudeParameter>("CarrierTotalPower");
                IFrequencyParameter carrierTotalPsdBandwidth = _data.SafeGet<IFrequencyParameter>("CarrierTotalPsdBandwidth");
                IAmplitudeParameter carrierTotalPsd = _data.SafeGet<IAmplitudeParameter>("CarrierTotalPsd");
                IBooleanParameter includeCarriersWithoutPower = _data.SafeGet<IBooleanParameter>("MeasAllRefCarriers");
                IEnumParameter typeOfMeasurement = _data.SafeGet<IEnumParameter>("MeasType");
                Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType powerRefParameter = (Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType)_data.SafeGet<IEnumParameter>("PowerReferenceType").Value;
                // Read once here for the default branch of the reference-power switch. A negative
                // value means no maximum-power carrier is known.
                var maxCarrierPowerIndex = _data.SafeGet<IIntParameter>("MaxCarrierPowerIndex").Value;
                for (int carrierIndex = 0; carrierIndex < carrierCount.Value; carrierIndex++)
                {
                    // Guards against a power array shorter than the carrier count and against null
                    // entries. Those rows keep whatever text they had before.
                    if ((carrierIndex < carrierPowerArray.Size) && (carrierPowerArray[carrierIndex] != null))
                    {
                        // A value is shown only when the carrier is On, or MeasAllRefCarriers is
                        // true, and the power is not negative infinity. For example, an Off
                        // carrier with the flag false shows "---" even if a power was measured.
                        _carrInfoView.CarrierInfoTable[carrierIndex].CarrierPower = (_paramsAdapter.CarrierState(carrierIndex) || includeCarriersWithoutPower.Value) && carrierPowerArray[carrierIndex].Value != Double.NegativeInfinity ? carrierPowerArray[carrierIndex].FormattedValue : InvalidValueTextString;
                        if (_paramsAdapter.PsdVisible)
                        {
                            // Uses the same On/flag and not-negative-infinity test on the power
                            // entry at this index. The PSD number is formatted with two decimals
                            // in the current culture, with a fixed "dBm/Hz" unit.
                            _carrInfoView.CarrierInfoTable[carrierIndex].CarrierPSD = (_paramsAdapter.CarrierState(carrierIndex) || includeCarriersWithoutPower.Value) && carrierPowerArray[carrierIndex].Value != Double.NegativeInfinity ? string.Format("{0:f2} dBm/Hz", carrierPsdArray[carrierIndex].Value) : InvalidValueTextString;
                        }
                    }
                }

                // For main tab - chamge the display text
                switch (powerRefParameter)
                {
                    // For RefSpectrum, CarrierIndex1 and Absolute references, the total-power
                    // field shows only "--- dBm".
                    case PowerRefType.RefSpectrum:
                    case PowerRefType.CarrierIndex1:
                    case PowerRefType.Absolute:
                        _carrInfoView.TotalPowerValue.FormatedString = InvalidValueTextString + " dBm";
                        break;

                    default:
                        // Every other reference type shows total power, a slash, then the PSD
                        // bandwidth as a four-digit number followed by its unit text.
                        _carrInfoView.TotalPowerValue.FormatedString = carrierTotalPower.FormattedValue + " / " + NumericStringFormatter.ToFourDigitsString(carrierTotalPsdBandwidth.Value) + NumericStringFormatter.FreqUnitString(carrierTotalPsdBandwidth.Value);
                        break;
                }

                // Total PSD and RF bandwidth are written whatever is visible, and
                // HeaderVisiblityControl decides whether they appear.
                _carrInfoView.TotalPsdValue.FormatedString = carrierTotalPsd.FormattedValue + " / Hz";
                _carrInfoView.RfBwValue.FormatedString = NumericStringFormatter.ToFourDigitsString(_paramsAdapter.McRFBW) + " " + NumericStringFormatter.FreqUnitString(_paramsAdapter.McRFBW);

                // For Tab #2
                IDoubleParameterArray offIntegLevel = _data.SafeGet<IDoubleParameterArray>("OffsetIntegLevel");
                // In every array, index 0 feeds the left field. Index 1, the right field, is read
                // only in the List/RefSpectrum branch and the RefSpectrum cases of the MeasType
                // switch.
                IDoubleParameterArray offPSD = _data.SafeGet<IDoubleParameterArray>("OffsetPSD");
                IDoubleParameterArray offMinMarginLevel = _data.SafeGet<IDoubleParameterArray>("OffsetMinMarginLevel");
                switch (powerRefParameter)
                {
                    // List and RefSpectrum fill two columns. The left uses the first subblock's
                    // maximum-power carrier and offIntegLevel[0], and the right uses
                    // MaxCarrierPowerIndexSB2 and offIntegLevel[1].
                    case PowerRefType.List:
                    case PowerRefType.RefSpectrum:
                        var maxCarrierPowerIndexSB1 = _dataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndex").Value;
                        if (maxCarrierPowerIndexSB1 >= 0)
                        {
                            _carrInfoView.RefPowLeftValue.FormatedString = offIntegLevel[0].FormattedValue + " dBm / " + _paramsAdapter.CarrierSEMIntegBWText(maxCarrierPowerIndexSB1);
                            // The label shows the index as one-based, so a stored index of 2 reads
                            // "(Carrier #3: Left)".
                            _carrInfoView.CarrierNumLeftLabel.Text = "(Carrier #" + (maxCarrierPowerIndexSB1 + 1) + ": Left)";
                        }
                        else
                        {
                            // A negative index blanks both the level and the carrier number with
                            // dashes.
                            _carrInfoView.RefPowLeftValue.FormatedString = "--- dBm / ---";
                            _carrInfoView.CarrierNumLeftLabel.Text = "(Carrier ---: Left)";
                        }

                        var maxCarrierPowerIndexSB2 = _dataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndexSB2").Value;
                        if (maxCarrierPowerIndexSB2 >= 0)
                        {
                            _carrInfoView.RefPowRightValue.FormatedString = offIntegLevel[1].FormattedValue + " dBm / " + _paramsAdapter.CarrierSEMIntegBWText(maxCarrierPowerIndexSB2);
                            _carrInfoView.CarrierNumRightLabel.Text = "(Carrier #" + (maxCarrierPowerIndexSB2 + 1) + ": Right)";
                        }
                        else
                        {
                            _carrInfoView.RefPowRightValue.FormatedString = "--- dBm / ---";
                            _carrInfoView.CarrierNumRightLabel.Text = "(Carrier ---: Right)";
                        }

                        break;
                    // A default placed between cases still catches only the reference types that
                    // are not listed. It uses the index read before the loop.
                    default:
                        if (maxCarrierPowerIndex >= 0)
                        {
                            _carrInfoView.RefPowLeftValue.FormatedString = offIntegLevel[0].FormattedValue + " dBm / " + _paramsAdapter.CarrierSEMIntegBWText(maxCarrierPowerIndex);
                            _carrInfoView.CarrierNumLeftLabel.Text = "(Carrier #" + (maxCarrierPowerIndex + 1) + ": Max)";
                        }
                        else
                        {
                            // Unlike the List/RefSpectrum path, a negative index here still shows
                            // the measured level, and only the bandwidth and carrier number become
                            // dashes.
                            _carrInfoView.RefPowLeftValue.FormatedString = offIntegLevel[0].FormattedValue + " dBm / ---";
                            _carrInfoView.CarrierNumLeftLabel.Text = "(Carrier ---: Max)";
                        }

                        break;
                    // CarrierIndex is one-based. For example, a value of 2 calls CarrierState(1)
                    // and CarrierSEMIntegBWText(1), while the label reads "(Carrier #2)".
                    case PowerRefType.CarrierIndex1:
                        IIntParameter carrierIndexParam = _data.SafeGet<IIntParameter>("CarrierIndex");
                        // The level is shown only if that carrier is On or MeasAllRefCarriers is
                        // set. Otherwise only the level becomes dashes and the bandwidth text is
                        // kept.
                        _carrInfoView.RefPowLeftValue.FormatedString = (_paramsAdapter.CarrierState(carrierIndexParam.Value - 1) || includeCarriersWithoutPower.Value) ? offIntegLevel[0].FormattedValue + " dBm / " + _paramsAdapter.CarrierSEMIntegBWText(carrierIndexParam.Value - 1) : "--- dBm / " + _paramsAdapter.CarrierSEMIntegBWText(carrierIndexParam.Value - 1);
                        _carrInfoView.CarrierNumLeftLabel.Text = "(Carrier #" + carrierIndexParam.Value + ")";
                        break;
                    case PowerRefType.Absolute:
                        var type = (Agilent.SA.MAC.Sem.RefType)typeOfMeasurement.Value;
                        // Under an Absolute reference, PSD-mask and minimum-margin measurements
                        // show "---" here. Every other MeasType shows the PowerReference
                        // parameter's formatted value.
                        switch (type)
                        {
                            case Agilent.SA.MAC.Sem.RefType.PsdMask:
                            case Agilent.SA.MAC.Sem.RefType.MinimumMargin:
                                _carrInfoView.RefPowLeftValue.FormatedString = InvalidValueTextString;
                                break;
                            default:
                                _carrInfoView.RefPowLeftValue.FormatedString = _data.SafeGet<IAmplitudeParameter>("PowerReference").FormattedValue;
                                break;
                        }

                        break;
                    case PowerRefType.CarrierList:
                        // CarrierList shows only the level with " dBm", with no bandwidth or
                        // carrier number.
                        _carrInfoView.RefPowLeftValue.FormatedString = offIntegLevel[0].FormattedValue + " dBm";
                        break;
                }

                // Sets the second reference field from MeasType, and the left side always starts
                // from index 0. RefSpectrum adds a right value from index 1, and Absolute replaces
                // the left value with PSDReference or PeakReference. None and unlisted values
                // leave these fields untouched.
                var psdOrMinLevelMeasType = (Agilent.SA.MAC.Sem.RefType)typeOfMeasurement.Value;
                switch (psdOrMinLevelMeasType)
                {
                    case Agilent.SA.MAC.Sem.RefType.PsdMask:
                        _carrInfoView.RefPsdPowLeftValue.FormatedString = offPSD[0].FormattedValue + " dBm / Hz";
                        if (powerRefParameter.Equals(PowerRefType.RefSpectrum))
                        {
                            _carrInfoView.RefPsdPowRightValue.FormatedString = offPSD[1].FormattedValue + " dBm / Hz";
                        }
                        else if (powerRefParameter.Equals(PowerRefType.Absolute))
                        {
                            _carrInfoView.RefPsdPowLeftValue.FormatedString = _data.SafeGet<IAmplitudeParameter>("PSDReference").FormattedValue;
                        }

                        break;
                    case Agilent.SA.MAC.Sem.RefType.MinimumMargin:
                        _carrInfoView.RefPsdPowLeftValue.FormatedString = offMinMarginLevel[0].FormattedValue + " dBm";
                        if (powerRefParameter.Equals(PowerRefType.RefSpectrum))
                        {
                            _carrInfoView.RefPsdPowRightValue.FormatedString = offMinMarginLevel[1].FormattedValue + " dBm";
                        }
                        else if (powerRefParameter.Equals(PowerRefType.Absolute))
                        {
                            _carrInfoView.RefPsdPowLeftValue.FormatedString = _data.SafeGet<IAmplitudeParameter>("PeakReference").FormattedValue;
                        }

                        break;
                    case Agilent.SA.MAC.Sem.RefType.None:
                        break;
                }

                // Invalidate(true) repaints the view and its child controls so the new strings are
                // drawn.
                _carrInfoView.Invalidate(true);
            }
        }
                /// <summary>
        /// Header UI visiblity control
        /// </summary>
        private void HeaderVisiblityControl()
        {
            // tab #2
            string headerHideRight = "Ref Spectrum Pk:";
            string headerShow = "Ref PSD:";

            // Both PSD labels are reset to "Ref PSD:" first, so a "Ref Spectrum Pk:" label from an
            // earlier MinimumMargin pass does not stay after MeasType changes.
            _carrInfoView.RefPsdLeftLabel.Text = headerShow;
            _carrInfoView.RefPsdRightLabel.Text = headerShow;

            // The first switch, on MeasType, sets the PSD row's visibility, and the second, on
            // PowerReferenceType, can override it. Order matters: with PsdMask and an Absolute
            // reference, the right PSD items are shown first and then hidden.
            switch ((Agilent.SA.MAC.Sem.RefType)_data.SafeGet<IEnumParameter>("MeasType").Value)
            {
                // None and any MeasType value not listed hide every total-PSD and reference-PSD
                // item.
                case Agilent.SA.MAC.Sem.RefType.None:
                default:
                    // If Neither Spectrum Emission Mask nor PSD is selected
                    _carrInfoView.TotalPsdLabel.Visible = false;
                    _carrInfoView.TotalPsdValue.Visible = false;
                    _carrInfoView.RefPsdLeftLabel.Visible = false;
                    _carrInfoView.RefPsdPowLeftValue.Visible = false;
                    _carrInfoView.RefPsdRightLabel.Visible = false;
                    _carrInfoView.RefPsdPowRightValue.Visible = false;
                    break;
                case Agilent.SA.MAC.Sem.RefType.PsdMask:
                    // If PSD is selected
                    _carrInfoView.TotalPsdLabel.Visible = true;
                    _carrInfoView.TotalPsdValue.Visible = true;
                    _carrInfoView.RefPsdLeftLabel.Visible = true;
                    _carrInfoView.RefPsdPowLeftValue.Visible = true;
                    _carrInfoView.RefPsdRightLabel.Visible = true;
                    _carrInfoView.RefPsdPowRightValue.Visible = true;
                    break;
                // Minimum margin keeps the total PSD hidden but shows both reference columns,
                // relabeled for spectrum peak.
                case Agilent.SA.MAC.Sem.RefType.MinimumMargin:
                    _carrInfoView.TotalPsdLabel.Visible = false;
                    _carrInfoView.TotalPsdValue.Visible = false;

                    _carrInfoView.RefPsdLeftLabel.Visible = true;
                    _carrInfoView.RefPsdLeftLabel.Text = headerHideRight;
                    _carrInfoView.RefPsdPowLeftValue.Visible = true;
                    _carrInfoView.RefPsdRightLabel.Visible = true;
                    _carrInfoView.RefPsdRightLabel.Text = headerHideRight;
                    _carrInfoView.RefPsdPowRightValue.Visible = true;
                    break;
            }

            switch ((Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType)_data.SafeGet<IEnumParameter>("PowerReferenceType").Value)
            {
                // List and RefSpectrum hide total PSD even when PsdMask showed it, and they show
                // both the left and right reference-power columns with carrier numbers.
                case Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType.List:
                case Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType.RefSpectrum:
                    _carrInfoView.TotalPsdLabel.Visible = false;
                    _carrInfoView.TotalPsdValue.Visible = false;

                    _carrInfoView.RefPowLeftValue.Visible = true;            // both Spectrum Emission Mask and PSD show
                    _carrInfoView.CarrierNumLeftLabel.Visible = true;        // both Spectrum Emission Maks and PSD show
                    _carrInfoView.RefPowRightValue.Visible = true;           // both Spectrum Emission Maks and PSD show
                    _carrInfoView.CarrierNumRightLabel.Visible = true;       // both Spectrum Emission Maks and PSD show

                    break;
                // Absolute shows only the left reference value, with no carrier number and no
                // right-hand PSD items.
                case Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType.Absolute:
                    _carrInfoView.TotalPsdLabel.Visible = false;
                    _carrInfoView.TotalPsdValue.Visible = false;

                    _carrInfoView.RefPowLeftValue.Visible = true;
                    _carrInfoView.CarrierNumLeftLabel.Visible = false;
                    _carrInfoView.RefPowRightValue.Visible = false;
                    _carrInfoView.CarrierNumRightLabel.Visible = false;

                    _carrInfoView.RefPsdRightLabel.Visible = false;
                    _carrInfoView.RefPsdPowRightValue.Visible = false;
                    break;
                // A carrier-index reference shows the left value with its carrier number and hides
                // every right-hand item.
                case Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType.CarrierIndex1:
                    // If PSD is selected, only left Collumn shows up
                    // PSD (Carrier #)
                    _carrInfoView.TotalPsdLabel.Visible = false;
                    _carrInfoView.TotalPsdValue.Visible = false;

                    _carrInfoView.RefPowLeftValue.Visible = true;
                    _carrInfoView.CarrierNumLeftLabel.Visible = true;
                    _carrInfoView.RefPowRightValue.Visible = false;
                    _carrInfoView.CarrierNumRightLabel.Visible = false;

                    _carrInfoView.RefPsdRightLabel.Visible = false;
                    _carrInfoView.RefPsdPowRightValue.Visible = false;
                    break;
                // CarrierList leaves total-PSD visibility as the MeasType pass set it, and hides
                // carrier numbers and all right-hand items.
                case Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType.CarrierList:
                    _carrInfoView.RefPowLeftValue.Visible = true;
                    _carrInfoView.CarrierNumLeftLabel.Visible = false;
                    _carrInfoView.RefPowRightValue.Visible = false;
                    _carrInfoView.CarrierNumRightLabel.Visible = false;

                    _carrInfoView.RefPsdRightLabel.Visible = false;
                    _carrInfoView.RefPsdPowRightValue.Visible = false;
                    break;
                // Any other reference type shows the left value with its carrier number and hides
                // the right-hand power and PSD items.
                default:
                    _carrInfoView.RefPowLeftValue.Visible = true;
                    _carrInfoView.CarrierNumLeftLabel.Visible = true;
                    _carrInfoView.RefPowRightValue.Visible = false;
                    _carrInfoView.CarrierNumRightLabel.Visible = false;
                    _carrInfoView.RefPsdRightLabel.Visible = false;
                    _carrInfoView.RefPsdPowRightValue.Visible = false;
                    break;
            }
        }
        #endregion
    }
}
