/*
 * Builds the DTMB-specific adjacent channel power view on top of the shared ACPR view and feeds
 * its result panel from the measurement's latest results. The constructor looks up the limit-test,
 * device-type, bandwidth and pass/fail parameters and subscribes change handlers to three of them.
 * UpdateResults picks one of two paths from the current bandwidth and device type. With 8 MHz and
 * Derived it fills the special panel from the DTMB-specific offset results and pass/fail flags;
 * otherwise it fills the common panel from the ordinary offset results. Both paths then fill the
 * carrier-power and PSD metric. The change handlers decide whether the special metric is shown.
 * Activate runs the device-type handler once so that flag matches the parameters before any change
 * event arrives.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.SystemInternal;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.GpsaInstrument.SourceSelector;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// This class handles activation of the APCR measurement.
    /// </summary>
    internal class DTMBAcprView : AcprMeasurementView

    {
        /// <summary>
        /// Result control built in the constructor and handed to the base as LowerResult. Every
        /// result, metric and visibility update in this class writes to its m_acprResultDisplay.
        /// </summary>
        DTMBAcprResultControl m_dtmbAcprResultControl = null;
        /// <summary>
        /// Limit test on/off flag. Its change handler shows or hides both adjacent pass/fail
        /// indicators together.
        /// </summary>
        IBooleanParameter m_limitTestOn = null;
        /// <summary>
        /// DTMB device type (Derived or Common in the shown code). It is read both when choosing
        /// the update path and when deciding SpecialResultMetricOn.
        /// </summary>
        IEnumParameter m_DTMBDeviceType = null;
        /// <summary>
        /// First and second adjacent pass/fail results. No change handler is attached to these;
        /// their values are copied to the display on each special-path update.
        /// </summary>
        IBooleanParameter m_firstAdjPassFailLimit = null;
        IBooleanParameter m_secondAdjPassFailLimit = null;
        /// <summary>
        /// Current DTMB radio bandwidth. It is read alongside the device type in UpdateResults and
        /// in both metric-visibility handlers.
        /// </summary>
        IEnumParameter m_DTMBCurrentRaidoBW = null;

        /// <summary>
        /// Resolves the DTMB parameters from m_data by name, subscribes the handlers through the
        /// connection manager, then creates the DTMB result control. The handlers dereference
        /// m_dtmbAcprResultControl, so the control must exist before any queued handler body runs.
        /// </summary>
        public DTMBAcprView(IMeasurement theMeas, AcprGraphResult acprGraphResult, AcprResultControl acprResultControl, CommonGateResultControl commonGateControl, EventConnectionManager manager)
            : base(theMeas, acprGraphResult, acprResultControl, commonGateControl, manager)

        {
            // This parameter is fetched with SafeGet. The others below use an indexer with an 'as'
            // cast, which yields null if the named entry is not of the expected parameter type.
            m_limitTestOn = m_data.SafeGet<IBooleanParameter>("AcpLimitTest");
            manager.Add(m_limitTestOn, LimitTestState_ValueChanged);

            m_DTMBDeviceType = m_data["Device Type"] as IEnumParameter;
            manager.Add(m_DTMBDeviceType, DTMBDeviceType_ValueChanged);

            m_DTMBCurrentRaidoBW = m_data["Radio BW"] as IEnumParameter;
            manager.Add(m_DTMBCurrentRaidoBW, DTMBRaidoBW_ValueChanged);

            // These two parameters are read only in UpdateAllSpecialPowerResultsForDTMB, so
            // nothing refreshes the display when they change between result updates.
            m_firstAdjPassFailLimit = m_data["First Adjacent Pass/Fail Limit"] as IBooleanParameter;
            m_secondAdjPassFailLimit = m_data["Second Adjacent Pass/Fail Limit"] as IBooleanParameter;

            // The control is built from the same data set and measurement the base view uses, so
            // its display reflects the same parameters.
            m_dtmbAcprResultControl = new DTMBAcprResultControl(m_data, m_acprMeasurement);

            // Publishes the DTMB control through the inherited LowerResult property, so this
            // control is the one the base view uses as its lower result.
            LowerResult = m_dtmbAcprResultControl;
        }

        protected override void Activate()
        {
            // The base activation runs first, so the shared view is set up before the DTMB metric
            // flag is recomputed.
            base.Activate();
            // Calls the handler directly with an empty event so SpecialResultMetricOn is set from
            // the current bandwidth and device type at activation, even if neither parameter has
            // changed.
            DTMBDeviceType_ValueChanged(this, EventArgs.Empty);

        }

        /// <summary>
        /// Refreshes the gate trace, graph, result tables and metric only when resultsUpdated is
        /// true. Markers are refreshed on every call, whether or not new results arrived.
        /// </summary>
        public override void UpdateResults(bool resultsUpdated)
        {
            if (resultsUpdated)
            {
                //Update Trace, Gate and Marker
                UpdateGateTrace();
                // The graph control is refreshed before the bars and tables are rebuilt below.
                m_acprGraphResult.UpdateGraphResultControl();
                // The special path runs only for 8 MHz bandwidth with the Derived device type. For
                // example, BW8MHz with Derived goes here, while BW8MHz with Common, or any other
                // bandwidth with Derived, takes the common path in the else branch.
                if ((DTMBModeParamStateFactory.enumRadioBW)m_DTMBCurrentRaidoBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW8MHz && (DTMBModeParamStateFactory.enumDeviceType)m_DTMBDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Derived)
                {
                    // Update ACP Results
                    UpdateAllSpecialPowerResultsForDTMB();
                    // Power results (bars, carrier rows, pass/fail flags) are filled before the
                    // offset table. Each of these methods catches and logs its own exceptions, so
                    // a failure in one does not stop the other.
                    UpdateSpecialOffsetResultsForDTMB();

                    // Result Metric update.
                    if (m_acprMeasurement.AcpResults != null)
                    {
                        // The metric strings are built in one of two ways. When the data set has a
                        // "Y Axis Unit" entry, the shared m_parameterForUnitConversion formats the
                        // value in the user's unit. Otherwise the value gets plain four-digit
                        // formatting with no unit.
                        string CarrierPower;
                        string PSDRefValue;
                        if (m_data.Contains("Y Axis Unit"))
                        {
                            // m_parameterForUnitConversion is shared scratch state. Its
                            // FormattedValue must be read right after each assignment, because the
                            // next assignment overwrites it.
                            m_parameterForUnitConversion.Value =
                                m_acprMeasurement.AcpResults.TotalCarrierPower;
                            // The trailing "/" separates the carrier power from the carrier width
                            // that the display shows next to it.
                            CarrierPower = m_parameterForUnitConversion.FormattedValue + "/";

                            m_parameterForUnitConversion.Value =
                                m_acprMeasurement.AcpResults.PsdReference;
                            PSDRefValue = m_parameterForUnitConversion.FormattedValue;
                        }

                        else
                        {
                            CarrierPower =
                                NumericStringFormatter.ToFourDigitsString(
                                    m_acprMeasurement.AcpResults.TotalCarrierPower, false);
                            PSDRefValue = NumericStringFormatter.ToFourDigitsString(
                                    m_acprMeasurement.AcpResults.PsdReference, false);
                        }

                        m_dtmbAcprResultControl.m_acprResultDisplay.CarrierPower
                            .FormatedString = CarrierPower;

                        // The carrier width is split into a number and a unit taken separately
                        // from the same TotalCarrierWidth. The number is the four-digit string
                        // parsed back to a double, and FreqUnitString supplies the matching unit
                        // label, so the two must stay paired.
                        m_dtmbAcprResultControl.m_acprResultDisplay.CarrierPowerHz =
                            Double.Parse(NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.TotalCarrierWidth));

                        m_dtmbAcprResultControl.m_acprResultDisplay.CarrierPowerHzUnit =
                            NumericStringFormatter.FreqUnitString(
                                m_acprMeasurement.AcpResults.TotalCarrierWidth);

                        m_dtmbAcprResultControl.m_acprResultDisplay.PsdRefValue =
                            PSDRefValue;

                        // The PSD reference value is shown only when the measurement type is
                        // PSD_Ref_Trace; in Normal mode it is filled but hidden.
                        m_dtmbAcprResultControl.m_acprResultDisplay.PsdRefVisible =
                            (MeasurementType)m_acprMeasurement.MeasType.Value
                            == MeasurementType.PSD_Ref_Trace;
                    }
                }

                else
                {
                    // The common path fills the same carrier rows as the special path but reads
                    // OffsetResults into the ordinary offset table. It does not touch the
                    // pass/fail flags.
                    UpdateAllCommonPowerResultsForDTMB();
                    UpdateCommonOffsetResultsForDTMB();

                    // Builds the same carrier-power and PSD metric as the special path, using the
                    // same unit-conversion rule.
                    if (m_acprMeasurement.AcpResults != null)
                    {
                        string CarrierPower;
                        string PSDRefValue;
                        if (m_data.Contains("Y Axis Unit"))
                        {
                            m_parameterForUnitConversion.Value =
                                m_acprMeasurement.AcpResults.TotalCarrierPower;
                            CarrierPower = m_parameterForUnitConversion.FormattedValue + "/";

                            m_parameterForUnitConversion.Value =
                                m_acprMeasurement.AcpResults.PsdReference;
                            PSDRefValue = m_parameterForUnitConversion.FormattedValue;
                        }

                        else
                        {
                            CarrierPower =
                                NumericStringFormatter.ToFourDigitsString(
                                    m_acprMeasurement.AcpResults.TotalCarrierPower, false);
                            PSDRefValue = NumericStringFormatter.ToFourDigitsString(
                                    m_acprMeasurement.AcpResults.PsdReference, false);
                        }

                        m_dtmbAcprResultControl.m_acprResultDisplay.CarrierPower
                            .FormatedString = CarrierPower;

                        m_dtmbAcprResultControl.m_acprResultDisplay.CarrierPowerHz =
                            Double.Parse(NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.TotalCarrierWidth));

                        m_dtmbAcprResultControl.m_acprResultDisplay.CarrierPowerHzUnit =
                            NumericStringFormatter.FreqUnitString(
                                m_acprMeasurement.AcpResults.TotalCarrierWidth);

                        m_dtmbAcprResultControl.m_acprResultDisplay.PsdRefValue =
                            PSDRefValue;

                        m_dtmbAcprResultControl.m_acprResultDisplay.PsdRefVisible =
                            (MeasurementType)m_acprMeasurement.MeasType.Value
                            == MeasurementType.PSD_Ref_Trace;
                    }
                }

                // Invalidate display if more results coming.
                if (m_acprGraphResult.m_acprGraph != null)
                {
                    // The result display is repainted only when the graph exists; otherwise the
                    // new values sit in the display until it is next drawn.
                    m_dtmbAcprResultControl.m_acprResultDisplay.Invalidate(false);
                }

                // The gate graph is redrawn only while gate view is on. Its grid is refreshed
                // first and the graph is then invalidated.
                if (m_gateView.Value)
                {
                    m_commonGateControl.m_gateGraph.Refresh(RefreshType.GridOnly);
                    m_commonGateControl.m_gateGraph.Invalidate(false);
                }
            }

            // This runs outside the resultsUpdated check, so markers also refresh on calls that
            // carry no new results.
            UpdateMarkersForDTMBAcprView();
        }

        /// <summary>
        /// Thin wrapper so UpdateResults can call the base marker update through a private name.
        /// </summary>
        private void UpdateMarkersForDTMBAcprView()
        {
            base.UpdateMarkers();
        }

        /// <summary>
        /// Fills the graph bars, the carrier rows and both pass/fail flags for the special (8 MHz,
        /// Derived) panel. An exception at any step ends the method and is logged, and the
        /// remaining steps are skipped for this update.
        /// </summary>
        private void UpdateAllSpecialPowerResultsForDTMB()
        {
            // Exceptions are not propagated out of the main message loop, causing the application to hang if an
            // unhandled exception occurs.
            try
            {
                // Bars are redrawn only when AllPowerResults exists; otherwise the graph keeps its
                // previous bars.
                if (m_acprMeasurement.AcpResults.AllPowerResults != null)
                {
                    m_acprGraphResult.m_acprGraph.Bars.UpdateBars(
                                            m_acprMeasurement.AcpResults.AllPowerResults);
                }

                if (m_acprMeasurement.AcpResults.CarrierResults != null)
                {
                    // One display row per carrier result, in the same index order. A zero-length
                    // result array produces an empty row array that is still passed to the
                    // display.
                    CarrierPowerValue[] carrierPowerValues =
                            new CarrierPowerValue[m_acprMeasurement.AcpResults.CarrierResults.Length];

                    for (int i = 0; i < carrierPowerValues.Length; i++)
                    {
                        carrierPowerValues[i] = new CarrierPowerValue();

                        string carrierPower = "";
                        // Unit conversion is used only when the measurement reports a carrier
                        // power at this index and the data set has "Y Axis Unit". Otherwise the
                        // text is the four-digit number, a space, the result's own ResultUnit,
                        // then " /".
                        if (m_acprMeasurement.IndexedCarrierPwrPresent(i) &&
                            m_data.Contains("Y Axis Unit"))
                        {
                            m_parameterForUnitConversion.Value =
                                m_acprMeasurement.AcpResults.CarrierResults[i].ResultPower;
                            carrierPower = m_parameterForUnitConversion.FormattedValue + " /";
                        }
                        else
                        {
                            carrierPower = String.Format("{0} {1} /",
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.CarrierResults[i].ResultPower, false),
                                m_acprMeasurement.AcpResults.CarrierResults[i].ResultUnit);
                        }

                        carrierPowerValues[i].CarrierPower = carrierPower;
                        // The integration bandwidth text pairs a four-digit number with the
                        // frequency unit derived from the same value.
                        carrierPowerValues[i].IntegBW = String.Format("{0} {1}",
                            NumericStringFormatter.ToFourDigitsString(
                            m_acprMeasurement.AcpResults.CarrierResults[i].IntegBW),
                            NumericStringFormatter.FreqUnitString(
                            m_acprMeasurement.AcpResults.CarrierResults[i].IntegBW));

                        carrierPowerValues[i].Filter =
                            m_acprMeasurement.AcpResults.CarrierResults[i].Filter.ToString();
                    }

                    // The AcpCarrierResult integer is passed to the display together with the
                    // rows. If that entry is missing or not an integer parameter, the rows are not
                    // pushed and the display keeps its previous carrier rows.
                    IIntParameter secondCarrierEnabled = m_data["AcpCarrierResult"] as
                                                         IIntParameter;
                    if (secondCarrierEnabled != null)
                    {
                        m_dtmbAcprResultControl.m_acprResultDisplay.AddCarrierPower(carrierPowerValues,
                            secondCarrierEnabled.Value);
                    }
                }

                // The pass/fail values are copied even when CarrierResults is null. Whether they
                // are visible is controlled separately by LimitTestState_ValueChanged.
                m_dtmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFail = m_firstAdjPassFailLimit.Value;
                m_dtmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFail = m_secondAdjPassFailLimit.Value;
            }
            catch (Exception except)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateAllSpecialPowerResultsForDTMB",
                    System.Diagnostics.EventLogEntryType.Error, except.Message.ToString());
            }
        }

        /// <summary>
        /// Fills the special offset table from OffsetResultsForDTMB and sets the PSD unit label. It
        /// runs only when those results exist, and any exception is logged.
        /// </summary>
        private void UpdateSpecialOffsetResultsForDTMB()
        {
            try
            {
                if (m_acprMeasurement.AcpResults.OffsetResultsForDTMB != null)
                {
                    DTMBOffsetPowerValue[] offsetPowerValues =
                            new DTMBOffsetPowerValue[m_acprMeasurement.AcpResults.OffsetResultsForDTMB.Length];

                    for (int i = 0; i < offsetPowerValues.Length; i++)
                    {
                        // In Normal mode the relative and absolute values are copied straight from
                        // the DTMB result, without the four-digit formatting the common table
                        // applies.
                        if ((MeasurementType)m_acprMeasurement.MeasType.Value
                            == MeasurementType.Normal)
                        {
                            offsetPowerValues[i] = new DTMBOffsetPowerValue();

                            offsetPowerValues[i].RelPowerDBc =
                                m_acprMeasurement.AcpResults.OffsetResultsForDTMB[i].RelativeDBc;

                            offsetPowerValues[i].AbsPowerDBm =
                                m_acprMeasurement.AcpResults.OffsetResultsForDTMB[i].AbsoluteDBm;

                            offsetPowerValues[i].Filter =
                                m_acprMeasurement.AcpResults.OffsetResultsForDTMB[i].Filter.ToString();
                        }
                        else if ((MeasurementType)m_acprMeasurement.MeasType.Value
                            == MeasurementType.PSD_Ref_Trace)
                        {
                            offsetPowerValues[i] = new DTMBOffsetPowerValue();

                            offsetPowerValues[i].RelPowerDBc = "---";

                            offsetPowerValues[i].AbsPowerDBm = "---";

                            offsetPowerValues[i].Filter =
                                m_acprMeasurement.AcpResults.OffsetResultsForDTMB[i].Filter.ToString();
                        }
                    }

                    // The whole table is replaced from the array built above, so its rows match
                    // OffsetResultsForDTMB by index.
                    m_dtmbAcprResultControl.m_acprResultDisplay.AddOffsetPowerSpecial(offsetPowerValues);

                    // PSD Unit
                    IEnumParameter psdUnit = m_data["PSD Unit"] as IEnumParameter;
                    // Only dBm/Hz maps to the dBm/Hz label; every other PSD unit value falls back
                    // to the dBm label.
                    if ((PowerSpectralDensityUnit)psdUnit.Value ==
                        PowerSpectralDensityUnit.DBmPerHz)
                    {
                        m_dtmbAcprResultControl.m_acprResultDisplay.PsdUnit =
                            AcprSpecialResultDisplay.PsdUnitType.DBmPerHz;
                    }
                    else
                    {
                        m_dtmbAcprResultControl.m_acprResultDisplay.PsdUnit =
                            AcprSpecialResultDisplay.PsdUnitType.DBm;
                    }
                }
            }
            catch (Exception except)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateSpecialOffsetResultsForDTMB",
                    System.Diagnostics.EventLogEntryType.Error,
                    except.Message.ToString());
            }
        }

        /// <summary>
        /// Same steps as UpdateAllSpecialPowerResultsForDTMB for the bars and carrier rows, used on
        /// the common path. The pass/fail flags are not set here.
        /// </summary>
        private void UpdateAllCommonPowerResultsForDTMB()
        {
            // Exceptions are not propagated out of the main message loop, causing the application to hang if an
            // unhandled exception occurs.
            try
            {
                // Bars are redrawn only when AllPowerResults is present; a missing array leaves
                // the previous bars on the graph.
                if (m_acprMeasurement.AcpResults.AllPowerResults != null)
                {
                    m_acprGraphResult.m_acprGraph.Bars.UpdateBars(
                                            m_acprMeasurement.AcpResults.AllPowerResults);
                }

                if (m_acprMeasurement.AcpResults.CarrierResults != null)
                {
                    CarrierPowerValue[] carrierPowerValues =
                            new CarrierPowerValue[m_acprMeasurement.AcpResults.CarrierResults.Length];

                    // Builds one carrier row per CarrierResults entry, keeping the same index
                    // order.
                    for (int i = 0; i < carrierPowerValues.Length; i++)
                    {
                        carrierPowerValues[i] = new CarrierPowerValue();

                        string carrierPower = "";
                        // Uses the unit-conversion parameter only for carriers the measurement
                        // reports as present and only when "Y Axis Unit" exists. Otherwise the
                        // text is the formatted number, ResultUnit and " /".
                        if (m_acprMeasurement.IndexedCarrierPwrPresent(i) &&
                            m_data.Contains("Y Axis Unit"))
                        {
                            m_parameterForUnitConversion.Value =
                                m_acprMeasurement.AcpResults.CarrierResults[i].ResultPower;
                            carrierPower = m_parameterForUnitConversion.FormattedValue + " /";
                        }
                        else
                        {
                            carrierPower = String.Format("{0} {1} /",
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.CarrierResults[i].ResultPower, false),
                                m_acprMeasurement.AcpResults.CarrierResults[i].ResultUnit);
                        }

                        carrierPowerValues[i].CarrierPower = carrierPower;
                        carrierPowerValues[i].IntegBW = String.Format("{0} {1}",
                            NumericStringFormatter.ToFourDigitsString(
                            m_acprMeasurement.AcpResults.CarrierResults[i].IntegBW),
                            NumericStringFormatter.FreqUnitString(
                            m_acprMeasurement.AcpResults.CarrierResults[i].IntegBW));

                        carrierPowerValues[i].Filter =
                            m_acprMeasurement.AcpResults.CarrierResults[i].Filter.ToString();
                    }

                    // Rows reach the display only when AcpCarrierResult resolves to an integer
                    // parameter, whose value goes along with them.
                    IIntParameter secondCarrierEnabled = m_data["AcpCarrierResult"] as
                                                         IIntParameter;
                    if (secondCarrierEnabled != null)
                    {
                        m_dtmbAcprResultControl.m_acprResultDisplay.AddCarrierPower(carrierPowerValues,
                            secondCarrierEnabled.Value);
                    }
                }
            }
            catch (Exception except)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateAllCommonPowerResultsForDTMB",
                    System.Diagnostics.EventLogEntryType.Error,
                    except.Message.ToString());
            }
        }

        /// <summary>
        /// Fills the common offset table from OffsetResults. Each row gets its offset frequency,
        /// integration bandwidth, lower and upper relative and absolute values, and filter, all as
        /// display strings.
        /// </summary>
        private void UpdateCommonOffsetResultsForDTMB()
        {
            try
            {
                if (m_acprMeasurement.AcpResults.OffsetResults != null)
                {
                    OffsetPowerValue[] offsetPowerValues =
                            new OffsetPowerValue[m_acprMeasurement.AcpResults.OffsetResults.Length];

                    for (int i = 0; i < offsetPowerValues.Length; i++)
                    {
                        if ((MeasurementType)m_acprMeasurement.MeasType.Value
                            == MeasurementType.Normal)
                        {
                            offsetPowerValues[i] = new OffsetPowerValue();

                            // In the TD-SCDMA and MOD-CDMA ACPR modes the shown offset is the
                            // inner edge of the integration band, OffsetFrequency minus half of
                            // IntegBw. For example, an offset of 1.6 MHz with a 1.28 MHz band
                            // shows 0.96 MHz. Every other mode shows OffsetFrequency unchanged.
                            if (MeasMode.ACPRTDSCDMA == m_acprMeasurement.MeasurementMode)
                            {
                                // The edge frequency is computed twice, once for the number and
                                // once for its unit label, so both describe the same value.
                                offsetPowerValues[i].OffsetFreq = String.Format("{0} {1}",
                                    NumericStringFormatter.ToFourDigitsString(
                                    (m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency
                                     - (m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0))),
                                    NumericStringFormatter.FreqUnitString(
                                    (m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency
                                     - (m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0))));
                            }
                            else if (MeasMode.ACPRMODCDMA == m_acprMeasurement.MeasurementMode)
                            {
                                offsetPowerValues[i].OffsetFreq = String.Format("{0} {1}",
                                    NumericStringFormatter.ToFourDigitsString(
                                    (m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency
                                     - (m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0))),
                                    NumericStringFormatter.FreqUnitString(
                                    (m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency
                                     - (m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0))));
                            }
                            else
                            {
                                offsetPowerValues[i].OffsetFreq = String.Format("{0} {1}",
                                    NumericStringFormatter.ToFourDigitsString(
                                    m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency),
                                    NumericStringFormatter.FreqUnitString(
                                    m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency));
                            }

                            offsetPowerValues[i].IntegBW = String.Format("{0} {1}",
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw),
                                NumericStringFormatter.FreqUnitString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw));

                            // In Normal mode the four power columns come from the lower and upper
                            // dBc and dBm results.
                            offsetPowerValues[i].LowerDBc =
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].LowerDBc, false);

                            offsetPowerValues[i].LowerDBm =
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].LowerDBm, false);

                            offsetPowerValues[i].UpperDBc =
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].UpperDBc, false);

                            offsetPowerValues[i].UpperDBm =
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].UpperDBm, false);

                            offsetPowerValues[i].Filter =
                                m_acprMeasurement.AcpResults.OffsetResults[i].Filter.ToString();
                        }
                        else if ((MeasurementType)m_acprMeasurement.MeasType.Value
                            == MeasurementType.PSD_Ref_Trace)
                        {
                            offsetPowerValues[i] = new OffsetPowerValue();
                            if (MeasMode.ACPRTDSCDMA == m_acprMeasurement.MeasurementMode)
                            {
                                // Same inner-edge rule as in Normal mode: OffsetFrequency minus
                                // half of IntegBw, computed once for the number and once for its
                                // unit.
                                offsetPowerValues[i].OffsetFreq = String.Format("{0} {1}",
                                    NumericStringFormatter.ToFourDigitsString(
                                    (m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency
                                     - (m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0))),
                                    NumericStringFormatter.FreqUnitString(
                                    (m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency
                                     - (m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0))));
                            }
                            else if (MeasMode.ACPRMODCDMA == m_acprMeasurement.MeasurementMode)
                            {
                                offsetPowerValues[i].OffsetFreq = String.Format("{0} {1}",
                                    NumericStringFormatter.ToFourDigitsString(
                                    (m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency
                                     - (m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0))),
                                    NumericStringFormatter.FreqUnitString(
                                    (m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency
                                     - (m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0))));
                            }
                            else
                            {
                                offsetPowerValues[i].OffsetFreq = String.Format("{0} {1}",
                                    NumericStringFormatter.ToFourDigitsString(
                                    m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency),
                                    NumericStringFormatter.FreqUnitString(
                                    m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency));
                            }

                            offsetPowerValues[i].IntegBW = String.Format("{0} {1}",
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw),
                                NumericStringFormatter.FreqUnitString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw));

                            // The column names come from the Normal-mode layout, but here they
                            // carry the relative PSD values.
                            offsetPowerValues[i].LowerDBc =
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].LowerRelPsdInDB, false);

                            offsetPowerValues[i].LowerDBm =
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].LowerAbsPsd, false);

                            offsetPowerValues[i].UpperDBc =
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].UpperRelPsdInDB, false);

                            offsetPowerValues[i].UpperDBm =
                                NumericStringFormatter.ToFourDigitsString(
                                m_acprMeasurement.AcpResults.OffsetResults[i].UpperAbsPsd, false);

                            offsetPowerValues[i].Filter =
                                m_acprMeasurement.AcpResults.OffsetResults[i].Filter.ToString();
                        }
                    }

                    // AddOffsetPower feeds the common table, while the special path uses
                    // AddOffsetPowerSpecial with the DTMB row type.
                    m_dtmbAcprResultControl.m_acprResultDisplay.AddOffsetPower(offsetPowerValues);

                    // PSD Unit
                    IEnumParameter psdUnit = m_data["PSD Unit"] as IEnumParameter;
                    // Same unit mapping as the special path: dBm/Hz maps to dBm/Hz, and anything
                    // else maps to dBm.
                    if ((PowerSpectralDensityUnit)psdUnit.Value ==
                        PowerSpectralDensityUnit.DBmPerHz)
                    {
                        m_dtmbAcprResultControl.m_acprResultDisplay.PsdUnit =
                            AcprSpecialResultDisplay.PsdUnitType.DBmPerHz;
                    }
                    else
                    {
                        m_dtmbAcprResultControl.m_acprResultDisplay.PsdUnit =
                            AcprSpecialResultDisplay.PsdUnitType.DBm;
                    }
                }
            }
            catch (Exception except)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateCommonOffsetResultsForDTMB",
                    System.Diagnostics.EventLogEntryType.Error,
                    except.Message.ToString());
            }
        }

        /// <summary>
        /// Shows or hides both adjacent pass/fail indicators together, following the limit test
        /// flag. The parameter is read inside the delegate, so it reflects the value when the
        /// delegate runs.
        /// </summary>
        private void LimitTestState_ValueChanged(object sender, EventArgs e)
        {
            // The display change is handed to ControlsHelper.SafeBeginInvoke with this view rather
            // than being made directly in the event handler.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {                
                if (m_limitTestOn.Value)
                {
                    m_dtmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFailVisible = true;
                    m_dtmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFailVisible = true;
                }
                else
                {
                    m_dtmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFailVisible = false;
                    m_dtmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFailVisible = false;
                }
            });
        }

        /// <summary>
        /// Rule for SpecialResultMetricOn: it is true only at 8 MHz with a device type other than
        /// Common. For example, BW8MHz with Derived gives true, BW8MHz with Common gives false, and
        /// any other bandwidth gives false whatever the device type.
        /// </summary>
        private void DTMBDeviceType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Any bandwidth other than 8 MHz turns the special metric off and skips the
                // device-type check.
                if ((DTMBModeParamStateFactory.enumRadioBW)m_DTMBCurrentRaidoBW.Value != DTMBModeParamStateFactory.enumRadioBW.BW8MHz)
                {
                    m_dtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                    return;
                }

                // Derived breaks out to the true assignment below. An enum value not listed here
                // also falls through to true, and only Common returns early with false.
                switch ((DTMBModeParamStateFactory.enumDeviceType)m_DTMBDeviceType.Value)
                {
                    case DTMBModeParamStateFactory.enumDeviceType.Derived:
                        break;

                    case DTMBModeParamStateFactory.enumDeviceType.Common:
                        m_dtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                        return;
                }

                m_dtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = true;
            });
        }

        /// <summary>
        /// Runs when the radio bandwidth changes. Only BW6MHz turns the special metric off
        /// directly; any other bandwidth goes on to the same device-type switch as the device-type
        /// handler.
        /// </summary>
        private void DTMBRaidoBW_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                DTMBModeParamStateFactory.enumRadioBW enumRadioBw = (DTMBModeParamStateFactory.enumRadioBW)m_DTMBCurrentRaidoBW.Value;
                // For example, switching to 6 MHz hides the special metric whatever the device
                // type. Switching to 8 MHz shows it only if the device type is not Common.
                if (enumRadioBw == DTMBModeParamStateFactory.enumRadioBW.BW6MHz)
                {
                    m_dtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                    return;
                }

                switch ((DTMBModeParamStateFactory.enumDeviceType)m_DTMBDeviceType.Value)
                {
                    case DTMBModeParamStateFactory.enumDeviceType.Derived:
                        break;

                    case DTMBModeParamStateFactory.enumDeviceType.Common:
                        m_dtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                        return;
                }

                m_dtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = true;
            });
        }

        /// <summary>
        /// Disposes the DTMB result control only when called with disposing set to true, but clears
        /// the field in both cases. The base Dispose runs last, after this class has released its
        /// own control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // m_isDisposed is not set in the shown code; a repeat call returns here only if the
            // base Dispose sets it.
            if (m_isDisposed)
            {
                return;
            }
            if (disposing)
            {
                if (m_dtmbAcprResultControl != null)
                {
                    m_dtmbAcprResultControl.Dispose();
                }
            }

            // Clearing the reference after disposal means later code sees null rather than a
            // disposed control.
            m_dtmbAcprResultControl = null;

            base.Dispose(disposing);

        }
    }
}
