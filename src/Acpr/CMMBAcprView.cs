/*
 * Drives the CMMB-mode ACPR result view. The constructor fetches the limit-test, device-type and
 * radio-bandwidth parameters, subscribes handlers to the first three, and installs a CMMB result
 * control as the lower result pane. On each results update, UpdateResults turns the raw AcpResults
 * numbers into display strings. A Handset device type takes the special path, with special offsets
 * and pass/fail flags; any other device type takes the common path. The change handlers run on the
 * UI thread and switch pass/fail visibility and the special-metric layout. Activate calls
 * base.Activate first and then re-runs the device-type handler, so the layout matches the
 * parameters current at activation.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.SystemInternal;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.UICommon.Data;

namespace Agilent.SA.Measurements.Acpr
{
    internal class CMMBAcprView : AcprMeasurementView
    {
        #region Members

        /// <summary>
        /// Lower-pane control that all CMMB results are written into through its
        /// m_acprResultDisplay. It is created in the constructor and handed to base.LowerResult.
        /// Dispose disposes it and sets it to null.
        /// </summary>
        CMMBAcprResultControl     m_cmmbAcprResultControl;

        /// <summary>
        /// Read by UpdateResults to choose the handset or common path. Also read by both layout
        /// handlers; its own change event is wired to CMMBDeviceType_ValueChanged.
        /// </summary>
        IEnumParameter                    m_CMMBDeviceType = null;
        /// <summary>
        /// Radio bandwidth. Both layout handlers read it to decide whether the special result
        /// metric is shown.
        /// </summary>
        IEnumParameter                    m_CMMBRadioBW = null;

        /// <summary>
        /// When this flag changes, CMMBLimitTestState_ValueChanged shows or hides both adjacent
        /// pass/fail indicators.
        /// </summary>
        IBooleanParameter                 m_limitTestOn = null;
        /// <summary>
        /// Not subscribed to. Its value is copied to the display on every handset-path update
        /// instead.
        /// </summary>
        IBooleanParameter                 m_firstAdjPassFailLimit = null;
        IBooleanParameter                 m_secondAdjPassFailLimit = null;
        #endregion

        #region Constructor
        public CMMBAcprView(IMeasurement theMeas, 
                            AcprGraphResult acprGraphResult,
                            AcprResultControl acprResultControl,
                            CommonGateResultControl commonGateControl,
                            EventConnectionManager manager)
            : base(theMeas, acprGraphResult, acprResultControl, commonGateControl, manager)
        {
            // Each parameter is fetched and then registered with the connection manager, so its
            // ValueChanged event reaches the matching handler.
            m_limitTestOn = m_data.SafeGet< IBooleanParameter>("AcpLimitTest");
            manager.Add(m_limitTestOn, CMMBLimitTestState_ValueChanged);

            m_CMMBDeviceType = m_data.SafeGet<IEnumParameter>("Device Type");
            manager.Add(m_CMMBDeviceType, CMMBDeviceType_ValueChanged);

            m_CMMBRadioBW = m_data.SafeGet<IEnumParameter>("Radio BW");
            manager.Add(m_CMMBRadioBW, CMMBRaidoBW_ValueChanged);

            // Looked up with the indexer and "as", so a parameter that is missing or of another
            // type leaves the field null. No change handler is attached to either pass/fail
            // parameter.
            m_firstAdjPassFailLimit = m_data["First Adjacent Pass/Fail Limit"] as IBooleanParameter;
            m_secondAdjPassFailLimit = m_data["Second Adjacent Pass/Fail Limit"] as IBooleanParameter;

            // Built from the same data set and measurement as the base view. It is then assigned
            // to LowerResult so the view's lower pane is the CMMB control.
            m_cmmbAcprResultControl = new CMMBAcprResultControl(m_data, m_acprMeasurement);
            base.LowerResult = m_cmmbAcprResultControl;

        }

        #endregion

        /// <summary>
        /// No value-change event fires when the view becomes active, so the device-type handler is
        /// called directly. This sets SpecialResultMetricOn from the current radio bandwidth and
        /// device type.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            CMMBDeviceType_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// When resultsUpdated is false, the whole block is skipped and only the markers are
        /// refreshed at the end.
        /// </summary>
        public override void UpdateResults(bool resultsUpdated)
        {
            if (resultsUpdated)
            {
                UpdateGateTrace();
                m_acprGraphResult.UpdateGraphResultControl();

                // Only Handset selects the special path. Every other device type value falls
                // through to the common path.
                if ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.Handset)
                {
                    // These calls read AcpResults before the null check below. Each wraps its work
                    // in try/catch, so any exception from them is logged rather than thrown.
                    UpdateAllSpecialPowerResultsForCMMB();
                    UpdateSpecialOffsetResultsForCMMB();

                    if (m_acprMeasurement.AcpResults != null)
                    {
                        string strTotalCarrierPwr = "";
                        string strPSDRef = "";
                        // With a "Y Axis Unit" parameter present, values go through
                        // m_parameterForUnitConversion to be formatted in the current unit.
                        // Without it, they are formatted as plain four-digit numbers.
                        if (m_data.Contains("Y Axis Unit"))
                        {
                            // The shared conversion parameter is reused: setting Value and then
                            // reading FormattedValue gives each string in turn, so the assignment
                            // must come before the read.
                            m_parameterForUnitConversion.Value = m_acprMeasurement.AcpResults.TotalCarrierPower;
                            // The carrier power string ends in "/". The carrier width is set
                            // separately below through CarrierPowerHz and CarrierPowerHzUnit.
                            strTotalCarrierPwr = m_parameterForUnitConversion.FormattedValue + "/";

                            m_parameterForUnitConversion.Value = m_acprMeasurement.AcpResults.PsdReference;
                            strPSDRef = m_parameterForUnitConversion.FormattedValue;
                        }
                        else
                        {
                            strTotalCarrierPwr = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.TotalCarrierPower, false);
                            strPSDRef = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.PsdReference, false);
                        }
                        m_cmmbAcprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = strTotalCarrierPwr;
                        // The width is formatted with ToFourDigitsString and parsed back into a
                        // double. The number shown is therefore the formatted one, and its unit
                        // comes from FreqUnitString for the same width.
                        m_cmmbAcprResultControl.m_acprResultDisplay.CarrierPowerHz = Double.Parse(NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.TotalCarrierWidth));
                        m_cmmbAcprResultControl.m_acprResultDisplay.CarrierPowerHzUnit = NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.TotalCarrierWidth);
                        m_cmmbAcprResultControl.m_acprResultDisplay.PsdRefValue = strPSDRef;
                        // The PSD reference value is shown only when the measurement type is
                        // Receiver.
                        m_cmmbAcprResultControl.m_acprResultDisplay.PsdRefVisible = ((MeasurementType)m_acprMeasurement.MeasType.Value) == MeasurementType.Receiver ? true : false;
                    }
                }
                else
                {
                    // Common path for non-Handset devices. It uses the standard offset layout and
                    // never sets the pass/fail values.
                    UpdateAllCommonPowerResultsForCMMB();
                    UpdateCommonOffsetResultsForCMMB();

                    if (m_acprMeasurement.AcpResults != null)
                    {
                        string strTotalCarrierPwr = "";
                        string strPSDRef = "";
                        if (m_data.Contains("Y Axis Unit"))
                        {
                            m_parameterForUnitConversion.Value = m_acprMeasurement.AcpResults.TotalCarrierPower;
                            strTotalCarrierPwr = m_parameterForUnitConversion.FormattedValue + "/";

                            m_parameterForUnitConversion.Value = m_acprMeasurement.AcpResults.PsdReference;
                            strPSDRef = m_parameterForUnitConversion.FormattedValue;
                        }
                        else
                        {
                            strTotalCarrierPwr = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.TotalCarrierPower, false);
                            strPSDRef = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.PsdReference, false);
                        }
                        m_cmmbAcprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = strTotalCarrierPwr;
                        m_cmmbAcprResultControl.m_acprResultDisplay.CarrierPowerHz = Double.Parse(NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.TotalCarrierWidth));
                        m_cmmbAcprResultControl.m_acprResultDisplay.CarrierPowerHzUnit = NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.TotalCarrierWidth);
                        m_cmmbAcprResultControl.m_acprResultDisplay.PsdRefValue = strPSDRef;
                        m_cmmbAcprResultControl.m_acprResultDisplay.PsdRefVisible = ((MeasurementType)m_acprMeasurement.MeasType.Value) == MeasurementType.Receiver ? true : false;
                    }
                }

                // The result display is repainted only when the graph exists.
                if (m_acprGraphResult.m_acprGraph != null)
                {
                    m_cmmbAcprResultControl.m_acprResultDisplay.Invalidate(false);
                }

                // The gate graph is refreshed and repainted only while gate view is switched on.
                if (m_gateView.Value)
                {
                    m_commonGateControl.m_gateGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.Update);
                    m_commonGateControl.m_gateGraph.Invalidate(false);
                }

            }

            // Runs even when resultsUpdated is false, so the markers follow every call.
            UpdateMarkersForCMMBAcprView();
        }

        /// <summary>
        /// Thin wrapper over the base UpdateMarkers.
        /// </summary>
        private void UpdateMarkersForCMMBAcprView()
        {
            UpdateMarkers();
        }

        /// <summary>
        /// Handset-path carrier update. It pushes all power results to the graph bars, builds one
        /// CarrierPowerValue row per carrier result, and copies the two pass/fail values. Any
        /// exception is published to MessageLogger and not rethrown, so UpdateResults continues
        /// with the offsets.
        /// </summary>
        private void UpdateAllSpecialPowerResultsForCMMB()
        {
            try
            {

                if (m_acprMeasurement.AcpResults.AllPowerResults != null)
                {
                    // The bars are updated only when AllPowerResults is non-null. Otherwise the
                    // bars keep their previous state.
                    m_acprGraphResult.m_acprGraph.Bars.UpdateBars(m_acprMeasurement.AcpResults.AllPowerResults);
                }

                if (m_acprMeasurement.AcpResults.CarrierResults != null)
                {
                    // The row array matches CarrierResults one-to-one, so row i always describes
                    // CarrierResults[i].
                    CarrierPowerValue[] uiCarrierResults = new CarrierPowerValue[m_acprMeasurement.AcpResults.CarrierResults.Length];
                    for (int i = 0; i < uiCarrierResults.Length; i++)
                    {
                        uiCarrierResults[i] = new CarrierPowerValue();

                        string pwrString = "";
                        // Unit conversion is used only when the measurement reports a power for
                        // carrier i and "Y Axis Unit" exists. Otherwise the power is formatted
                        // with the carrier's own ResultUnit, for example "number unit /".
                        if (m_acprMeasurement.IndexedCarrierPwrPresent(i) && m_data.Contains("Y Axis Unit"))
                        {
                            m_parameterForUnitConversion.Value = m_acprMeasurement.AcpResults.CarrierResults[i].ResultPower;
                            pwrString = m_parameterForUnitConversion.FormattedValue + " /";
                        }
                        else
                        {
                            pwrString = string.Format("{0} {1} /",
                                         NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.CarrierResults[i].ResultPower, false),
                                         m_acprMeasurement.AcpResults.CarrierResults[i].ResultUnit);
                        }
                        uiCarrierResults[i].CarrierPower = pwrString;

                        // Integration bandwidth is shown as a four-digit number followed by its
                        // frequency unit string.
                        uiCarrierResults[i].IntegBW =
                                 string.Format("{0} {1}",
                                 NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.CarrierResults[i].IntegBW),
                                 NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.CarrierResults[i].IntegBW));
                        uiCarrierResults[i].Filter = m_acprMeasurement.AcpResults.CarrierResults[i].Filter.ToString();
                    }
                    // The display receives the rows only when "AcpCarrierResult" exists as an int
                    // parameter, and its value is passed alongside them. If the parameter is
                    // missing, the carrier rows are built but never shown.
                    IIntParameter pCarrier = m_data["AcpCarrierResult"] as IIntParameter;
                    if (pCarrier != null)
                        m_cmmbAcprResultControl.m_acprResultDisplay.AddCarrierPower(uiCarrierResults, (int)pCarrier.Value);
                }

                // The pass/fail values are refreshed only on this handset path.
                m_cmmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFail = m_firstAdjPassFailLimit.Value;
                m_cmmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFail = m_secondAdjPassFailLimit.Value;
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateAllSpecialPowerResultsForCMMB",
                    EventLogEntryType.Error, new string[] { ex.Message.ToString() });
            }
        }

        /// <summary>
        /// Handset-path offset update, built from OffsetResultsForDTMB and shown with
        /// AddOffsetPowerSpecial. A HighFreqSource measurement copies the relative dBc and absolute
        /// dBm values. A Receiver measurement shows "---" for both and keeps only the filter.
        /// </summary>
        private void UpdateSpecialOffsetResultsForCMMB()
        {
            try
            {
                if (m_acprMeasurement.AcpResults.OffsetResultsForDTMB != null)
                {
                    DTMBOffsetPowerValue[] uiOffsetResults = new DTMBOffsetPowerValue[m_acprMeasurement.AcpResults.OffsetResultsForDTMB.Length];

                    for (int i = 0; i < uiOffsetResults.Length; i++)
                    {
                        // The measurement type is checked for each element. For any type other
                        // than HighFreqSource or Receiver, that element stays null in the array
                        // passed to the display.
                        if ((MeasurementType)m_acprMeasurement.MeasType.Value == MeasurementType.HighFreqSource)
                        {
                            uiOffsetResults[i] = new DTMBOffsetPowerValue();

                            uiOffsetResults[i].RelPowerDBc = m_acprMeasurement.AcpResults.OffsetResultsForDTMB[i].RelativeDBc;
                            uiOffsetResults[i].AbsPowerDBm = m_acprMeasurement.AcpResults.OffsetResultsForDTMB[i].AbsoluteDBm;
                            
                            uiOffsetResults[i].Filter = m_acprMeasurement.AcpResults.OffsetResultsForDTMB[i].Filter.ToString();
                        }
                        else if ((MeasurementType)m_acprMeasurement.MeasType.Value == MeasurementType.Receiver)
                        {
                            uiOffsetResults[i] = new DTMBOffsetPowerValue();

                            uiOffsetResults[i].RelPowerDBc = "---";
                            uiOffsetResults[i].AbsPowerDBm = "---";
                            

                            uiOffsetResults[i].Filter = m_acprMeasurement.AcpResults.OffsetResultsForDTMB[i].Filter.ToString();
                        }
                    }
                    m_cmmbAcprResultControl.m_acprResultDisplay.AddOffsetPowerSpecial(uiOffsetResults);

                    // The display's PSD unit is MHz only for MHzHighFreq. Any other PSD unit value
                    // maps to Hz.
                    IEnumParameter psdUnit = m_data["PSD Unit"] as IEnumParameter;

                    if ((PowerSpectralDensityUnit)psdUnit.Value == PowerSpectralDensityUnit.MHzHighFreq)
                    {
                        m_cmmbAcprResultControl.m_acprResultDisplay.PsdUnit = AcprSpecialResultDisplay.PsdUnitType.MHz;
                    }
                    else
                    {
                        m_cmmbAcprResultControl.m_acprResultDisplay.PsdUnit = AcprSpecialResultDisplay.PsdUnitType.Hz;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateSpecialOffsetResultsForCMMB",
                    EventLogEntryType.Error, new string[] { ex.Message.ToString() });
            }

        }

        /// <summary>
        /// Common-path carrier update. It has the same bar and carrier-row logic as the special
        /// version but leaves the pass/fail indicators untouched. Exceptions are published to
        /// MessageLogger and not rethrown.
        /// </summary>
        private void UpdateAllCommonPowerResultsForCMMB()
        {
            try
            {

                if (m_acprMeasurement.AcpResults.AllPowerResults != null)
                {
                    m_acprGraphResult.m_acprGraph.Bars.UpdateBars(m_acprMeasurement.AcpResults.AllPowerResults);
                }

                if (m_acprMeasurement.AcpResults.CarrierResults != null)
                {

                    CarrierPowerValue[] uiCarrierResults = new CarrierPowerValue[m_acprMeasurement.AcpResults.CarrierResults.Length];
                    for (int i = 0; i < uiCarrierResults.Length; i++)
                    {
                        uiCarrierResults[i] = new CarrierPowerValue();

                        string pwrString = "";
                        if (m_acprMeasurement.IndexedCarrierPwrPresent(i) && m_data.Contains("Y Axis Unit"))
                        {
                            m_parameterForUnitConversion.Value = m_acprMeasurement.AcpResults.CarrierResults[i].ResultPower;
                            pwrString = m_parameterForUnitConversion.FormattedValue + " /";
                        }
                        else
                        {
                            pwrString = string.Format("{0} {1} /",
                                         NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.CarrierResults[i].ResultPower, false),
                                         m_acprMeasurement.AcpResults.CarrierResults[i].ResultUnit);
                        }
                        uiCarrierResults[i].CarrierPower = pwrString;

                        uiCarrierResults[i].IntegBW =
                                 string.Format("{0} {1}",
                                 NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.CarrierResults[i].IntegBW),
                                 NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.CarrierResults[i].IntegBW));
                        uiCarrierResults[i].Filter = m_acprMeasurement.AcpResults.CarrierResults[i].Filter.ToString();
                    }
                    IIntParameter pCarrier = m_data["AcpCarrierResult"] as IIntParameter;
                    if (pCarrier != null)
                        m_cmmbAcprResultControl.m_acprResultDisplay.AddCarrierPower(uiCarrierResults, (int)pCarrier.Value);
                }
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateAllCommonPowerResultsForCMMB",
                    EventLogEntryType.Error, new string[] { ex.Message.ToString() });
            }
        }

        /// <summary>
        /// Common-path offset update, built from OffsetResults. For HighFreqSource and Receiver
        /// alike, the offset frequency column depends on the measurement mode. The four power
        /// columns are filled from absolute and relative power for HighFreqSource, and from PSD
        /// values for Receiver. Elements for any other measurement type stay null.
        /// </summary>
        private void UpdateCommonOffsetResultsForCMMB()
        {
            try
            {
                if (m_acprMeasurement.AcpResults.OffsetResults != null)
                {
                    OffsetPowerValue[] uiOffsetResults = new OffsetPowerValue[m_acprMeasurement.AcpResults.OffsetResults.Length];

                    for (int i = 0; i < uiOffsetResults.Length; i++)
                    {
                        if ((MeasurementType)m_acprMeasurement.MeasType.Value == MeasurementType.HighFreqSource)
                        {
                            uiOffsetResults[i] = new OffsetPowerValue();
                            // In CmmbAcpr and CmmbCcdf modes, the offset shown is the offset
                            // frequency minus half the integration bandwidth. For example, a 5 MHz
                            // offset with a 2 MHz bandwidth displays as 4 MHz. In other modes, the
                            // raw offset frequency is shown.
                            if (MeasMode.CmmbAcpr == m_acprMeasurement.MeasurementMode)
                            {
                                uiOffsetResults[i].OffsetFreq =
                                     string.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2),
                                     NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2));
                            }
                            else if (MeasMode.CmmbCcdf == m_acprMeasurement.MeasurementMode)
                            {
                                uiOffsetResults[i].OffsetFreq =
                                      string.Format("{0} {1}",
                                                NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2),
                                                NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2));
                            }
                            else
                            {
                                uiOffsetResults[i].OffsetFreq =
                                     string.Format("{0} {1}",
                                                NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency),
                                                NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency));
                            }
                            uiOffsetResults[i].IntegBW =
                                string.Format("{0} {1}",
                                           NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw),
                                           NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw));
                            // For HighFreqSource, the columns carry the lower and upper relative
                            // dBc and absolute dBm values, each formatted to four digits.
                            uiOffsetResults[i].LowerDBc = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].LowerDBc, false);
                            uiOffsetResults[i].LowerDBm = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].LowerDBm, false);
                            uiOffsetResults[i].UpperDBc = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].UpperDBc, false);
                            uiOffsetResults[i].UpperDBm = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].UpperDBm, false);
                            uiOffsetResults[i].Filter = m_acprMeasurement.AcpResults.OffsetResults[i].Filter.ToString();
                        }
                        else if ((MeasurementType)m_acprMeasurement.MeasType.Value == MeasurementType.Receiver)
                        {
                            uiOffsetResults[i] = new OffsetPowerValue();

                            if (MeasMode.CmmbAcpr == m_acprMeasurement.MeasurementMode)
                            {
                                uiOffsetResults[i].OffsetFreq =
                                     string.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2),
                                     NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2));
                            }
                            else if (MeasMode.CmmbCcdf == m_acprMeasurement.MeasurementMode)
                            {
                                uiOffsetResults[i].OffsetFreq =
                                      string.Format("{0} {1}",
                                                NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2),
                                                NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2));
                            }
                            else
                            {
                                uiOffsetResults[i].OffsetFreq =
                                     string.Format("{0} {1}",
                                                NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency),
                                                NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency));
                            }
                            uiOffsetResults[i].IntegBW =
                                string.Format("{0} {1}",
                                           NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw),
                                           NumericStringFormatter.FreqUnitString(m_acprMeasurement.AcpResults.OffsetResults[i].IntegBw));

                            // For Receiver, the same dBc and dBm columns carry relative PSD in dB
                            // and absolute PSD instead. The column names do not change.
                            uiOffsetResults[i].LowerDBc = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].LowerRelPsdInDB, false);
                            uiOffsetResults[i].LowerDBm = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].LowerAbsPsd, false);
                            uiOffsetResults[i].UpperDBc = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].UpperRelPsdInDB, false);
                            uiOffsetResults[i].UpperDBm = NumericStringFormatter.ToFourDigitsString(m_acprMeasurement.AcpResults.OffsetResults[i].UpperAbsPsd, false);
                            
                            uiOffsetResults[i].Filter = m_acprMeasurement.AcpResults.OffsetResults[i].Filter.ToString();
                        }

                    }
                   
                    // The common layout uses AddOffsetPower, while the handset path uses
                    // AddOffsetPowerSpecial.
                    m_cmmbAcprResultControl.m_acprResultDisplay.AddOffsetPower(uiOffsetResults);

                    IEnumParameter psdUnit = m_data["PSD Unit"] as IEnumParameter;

                    if ((PowerSpectralDensityUnit)psdUnit.Value == PowerSpectralDensityUnit.MHzHighFreq)
                    {
                        m_cmmbAcprResultControl.m_acprResultDisplay.PsdUnit = AcprSpecialResultDisplay.PsdUnitType.MHz;
                    }
                    else
                    {
                        m_cmmbAcprResultControl.m_acprResultDisplay.PsdUnit = AcprSpecialResultDisplay.PsdUnitType.Hz;
                    }

                }
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateCommonOffsetResultsForCMMB",
                    EventLogEntryType.Error, new string[] { ex.Message.ToString() });
            }

        }

        #region Event Handler

        /// <summary>
        /// Marshalled through SafeBeginInvoke because the parameter event may arrive off the UI
        /// thread. Both adjacent pass/fail indicators are visible exactly when the limit test is
        /// on.
        /// </summary>
        void CMMBLimitTestState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                if (m_limitTestOn.Value == false)
                {
                    m_cmmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFailVisible = false;
                    m_cmmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFailVisible = false;
                }
                else
                {
                    m_cmmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFailVisible = true;
                    m_cmmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFailVisible = true;
                }
            });
        }

        /// <summary>
        /// SpecialResultMetricOn is true only when the radio bandwidth is BW8000kHz and the device
        /// type is not BaseStaation. Handset and any unlisted value reach the default case and also
        /// give true. Every other radio bandwidth turns the metric off.
        /// </summary>
        void CMMBDeviceType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            { 
                if ((CMMBModeParamStateFactory.enumRadioBW)m_CMMBRadioBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW8000kHz)
                {
                    switch ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value)
                    {
                        case CMMBModeParamStateFactory.enumDeviceType.Handset:
                        default:
                            m_cmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = true;
                            break;
                        case CMMBModeParamStateFactory.enumDeviceType.BaseStaation:
                            m_cmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                            break;
                    }
                }
                else
                {
                    m_cmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                }
            });
        }

        /// <summary>
        /// BW2000kHz always turns the special metric off. Any other bandwidth gives true unless the
        /// device type is BaseStaation; Handset and unlisted device types share the default case.
        /// The update is queued on the UI thread like the other handlers.
        /// </summary>
        void CMMBRaidoBW_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            { 
                CMMBModeParamStateFactory.enumRadioBW radioBW = (CMMBModeParamStateFactory.enumRadioBW)m_CMMBRadioBW.Value;
                switch (radioBW)
                {
                    case CMMBModeParamStateFactory.enumRadioBW.BW2000kHz:
                        m_cmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                        break;
                    default:
                        switch ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value)
                        {
                            case CMMBModeParamStateFactory.enumDeviceType.Handset:
                            default:
                                m_cmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = true;
                                break;
                            case CMMBModeParamStateFactory.enumDeviceType.BaseStaation:
                                m_cmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                                break;
                        }
                        break;
                }
            });

        }

        #endregion

        /// <summary>
        /// The m_isDisposed guard makes repeated calls return early. The CMMB control is disposed
        /// only when called with disposing true, but the field is cleared in both cases.
        /// base.Dispose runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
            {
                return;
            }

            if (disposing && m_cmmbAcprResultControl != null)
            {
                m_cmmbAcprResultControl.Dispose();
            }
            m_cmmbAcprResultControl = null;

            base.Dispose(disposing);
        }

    }
}
