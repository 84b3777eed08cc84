/*
 * Drives the CMMB adjacent channel power view: it builds the shared displays, the ACPR bar graph
 * and a CMMBAcprResultControl table, sizes them, and fills the table with formatted strings after
 * each measurement update. The constructor fetches the device type, radio bandwidth, limit test
 * and pass/fail parameters from m_data and subscribes handlers to the first three; those handlers
 * switch indicators on the table through SafeBeginInvoke. On each update the Device Type value
 * picks one of two paths: BTS uses the "special" carrier and offset layout, and any other type
 * uses the "common" one. The result control is created in CreateAcprResultTable, and UpdateResults
 * and the handlers use it without checking for null.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Vsa.Wrapper;
using Agilent.SA.SystemInternal;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// ACPR view container for CMMB. It adds a CMMB-specific result table and keeps that table in
    /// step with the measurement's parameters and results.
    /// </summary>
    public class CMMBAcprViewContainer : AcprViewContainer
    {
        /// <summary>
        /// Result table built by CreateAcprResultTable. It is set to null again in Dispose.
        /// </summary>
        private CMMBAcprResultControl m_cmmbAcprResultControl;
        /// <summary>
        /// Device Type parameter. A BTS value selects the special result path, and UE turns the
        /// special result metric off.
        /// </summary>
        private IEnumParameter m_CMMBDeviceType;
        /// <summary>
        /// Radio BW parameter. Together with the device type it decides SpecialResultMetricOn.
        /// </summary>
        private IEnumParameter m_CMMBRadioBW;
        /// <summary>
        /// ACP limit test switch. It controls whether the two pass/fail indicators are visible.
        /// </summary>
        private IBooleanParameter m_limitTestOn;
        /// <summary>
        /// First adjacent pass/fail result. It is copied into the table only on the BTS path.
        /// </summary>
        private IBooleanParameter m_firstAdjPassFailLimit;
        private IBooleanParameter m_secondAdjPassFailLimit;

        public CMMBAcprViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // Each parameter is fetched and then subscribed right away, so later changes call the
            // matching handler on this instance.
            LimitTestOn = m_data.SafeGet<IBooleanParameter>("AcpLimitTest");
            EventConnectionManager.Add(LimitTestOn, CMMBLimitTestState_ValueChanged);
            CmmbDeviceType = m_data.SafeGet<IEnumParameter>("Device Type");
            EventConnectionManager.Add(CmmbDeviceType, CMMBDeviceType_ValueChanged);
            CmmbRadioBw = m_data.SafeGet<IEnumParameter>("Radio BW");
            EventConnectionManager.Add(CmmbRadioBw, CMMBRaidoBW_ValueChanged);
            // The pass/fail parameters are read but not subscribed, so their values reach the
            // table only when UpdateAllSpecialPowerResultsForCMMB runs. If the entry is not an
            // IBooleanParameter, the as cast leaves the property null, and the read in that method
            // then throws inside its try block and is logged.
            FirstAdjPassFailLimit = m_data["First Adjacent Pass/Fail Limit"] as IBooleanParameter;
            SecondAdjPassFailLimit = m_data["Second Adjacent Pass/Fail Limit"] as IBooleanParameter;
        }

        /// <summary>
        /// The measurement bar is assigned before base.InitializeComponent so that the base setup
        /// sees the CMMB bar instead of a default one.
        /// </summary>
        protected override void InitializeComponent()
        {
            m_measBar = new DigitalVideoCommonMeasBar(Measurement, "CMMB", false, false, true, false, true, true);
            base.InitializeComponent();
        }

        /// <summary>
        /// The order matters: shared displays first, then the graph, then the table. UpdateLayout
        /// and SetSize expect all three to exist.
        /// </summary>
        protected override void SetupDisplays()
        {
            SetupCommonDisplays();
            CreateAcprGraphResult();
            CreateAcprResultTable();
        }

        /// <summary>
        /// Replaces the base table with the CMMB control. Name and ResultName are both set to the
        /// same string by the chained assignment.
        /// </summary>
        protected override void CreateAcprResultTable()
        {
            CmmbAcprResultControl = new CMMBAcprResultControl(m_data, this.AcprMeasurement);
            CmmbAcprResultControl.Name = CmmbAcprResultControl.ResultName = "CmmbAcprResultControl";
        }

        protected override void UpdateLayout()
        {
            // Passes one layout name for gated views and one for ungated views, plus the CMMB
            // table. SetSize then applies the pixel sizes.
            AddAcprControls("CMMBAcpGateLayout", "CMMBAcpNoGateLayout", CmmbAcprResultControl);
            this.SetSize();
        }

        /// <summary>
        /// Splits the client height between the controls, and uses the full width for each. With
        /// gate on and a height of 500: the gate area gets 200, the graph gets (int)(300*0.55)=165,
        /// and the table gets 500-200-165=135. With gate off: the graph gets 310 and the table gets
        /// 190. The table takes whatever is left, so truncation never loses pixels. If GateView is
        /// null, nothing is sized and SizeLayout is not called.
        /// </summary>
        protected override void SetSize()
        {
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;

            if (GateView != null)
            {
                if (GateView.Value)
                {
                    // with gate
                    int gateResultHeight = (int)(height * 0.4);
                    // Graph height is 55% of what remains after the gate area, not 55% of the full
                    // height.
                    int acprGraphHeight = (int)((height - gateResultHeight) * 0.55);
                    if (m_gateResultControl != null)
                    {
                        m_gateResultControl.DesiredSize = new Size(width, gateResultHeight);
                    }

                    if (m_acprGraphResult != null)
                    {
                        m_acprGraphResult.DesiredSize = new Size(width, acprGraphHeight);
                    }

                    if (CmmbAcprResultControl != null)
                    {
                        CmmbAcprResultControl.DesiredSize = new Size(width, height - gateResultHeight - acprGraphHeight);
                    }
                }
                else
                {
                    // without gate
                    int acprGraphHeight = (int)(height * 0.62);
                    if (m_acprGraphResult != null)
                    {
                        m_acprGraphResult.DesiredSize = new Size(width, acprGraphHeight);
                    }

                    if (CmmbAcprResultControl != null)
                    {
                        CmmbAcprResultControl.DesiredSize = new Size(width, height - acprGraphHeight);
                    }
                }
                // Runs after the DesiredSize values are set so that the layout uses the new sizes.
                SizeLayout();
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Set after base.Initialize so that it overrides any default panel the base chose.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        protected override void Activate()
        {
            base.Activate();
            // The device type handler otherwise runs only on value changes. Calling it here sets
            // SpecialResultMetricOn from the current radio BW and device type each time the view
            // is activated.
            CMMBDeviceType_ValueChanged(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns right away and does not touch the control or the base
            // again.
            if (m_isDisposed)
            {
                return;
            }

            // The child control is disposed only on an explicit Dispose (disposing true). The
            // reference is cleared in both cases before base cleanup runs.
            if (disposing && CmmbAcprResultControl != null)
            {
                CmmbAcprResultControl.Dispose();
            }
            CmmbAcprResultControl = null;
            base.Dispose(disposing);
        }

        protected override void ProcessFrequencyKey()
        {
            // The frequency key opens the DVB frequency panel, the same panel that Initialize sets
            // as the default.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        /// <summary>
        /// When resultsUpdated is false, only the markers are refreshed. Otherwise the gate trace
        /// and graph are updated, the table is filled through the BTS or non-BTS path, and the
        /// controls are repainted. Both branches format total carrier power and the PSD reference
        /// in the same way.
        /// </summary>
        public override void UpdateResults(bool resultsUpdated)
        {
            if (resultsUpdated)
            {
                UpdateGateTrace();

                this.GraphResultWindow.UpdateGraphResultControl();

                // Only BTS takes the special path. Every other device type goes to the else
                // branch.
                if ((CMMBModeParamStateFactory.enumDeviceType)CmmbDeviceType.Value == CMMBModeParamStateFactory.enumDeviceType.BTS)
                {
                    UpdateAllSpecialPowerResultsForCMMB();

                    UpdateSpecialOffsetResultsForCMMB();

                    // Carrier and PSD text are written only when AcpResults exists. Otherwise the
                    // table keeps its previous strings.
                    if (this.AcprMeasurement.AcpResults != null)
                    {
                        string tcp;
                        string psd;
                        if (m_data.Contains("Y Axis Unit"))
                        {
                            // ParameterForUnitConversion works as a scratch formatter. Assigning
                            // Value and then reading FormattedValue renders the number in the
                            // configured Y axis unit. The trailing "/" separates total carrier
                            // power from the PSD value in the table.
                            ParameterForUnitConversion.Value = this.AcprMeasurement.AcpResults.TotalCarrierPower;
                            tcp = ParameterForUnitConversion.FormattedValue + "/";
                            ParameterForUnitConversion.Value = this.AcprMeasurement.AcpResults.PsdReference;
                            psd = ParameterForUnitConversion.FormattedValue;
                        }
                        else
                        {
                            // Without a Y Axis Unit parameter, the numbers are shown with four
                            // digits and no unit conversion.
                            tcp = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.TotalCarrierPower, false);
                            psd = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.PsdReference, false);
                        }

                        CmmbAcprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = tcp;
                        // The width passes through the four-digit text form and is parsed back to
                        // a double. The unit text comes separately from FreqUnitString, so the
                        // number and unit stay paired.
                        CmmbAcprResultControl.m_acprResultDisplay.CarrierPowerHz = Double.Parse(NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.TotalCarrierWidth));
                        CmmbAcprResultControl.m_acprResultDisplay.CarrierPowerHzUnit = NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.TotalCarrierWidth);
                        CmmbAcprResultControl.m_acprResultDisplay.PsdRefValue = psd;
                        // The PSD reference is shown only in Relative measurement type.
                        CmmbAcprResultControl.m_acprResultDisplay.PsdRefVisible = (this.AcprMeasurement.MeasType.Value == MeasurementType.Relative ? true : false);
                    }
                }
                else // E-TMMB (Single Carrier is default)
                {
                    // The non-BTS path fills the common offset layout and does not copy the
                    // pass/fail flags.
                    UpdateAllCommonPowerResultsForCMMB();

                    UpdateCommonOffsetResultsForCMMB();

                    if (this.AcprMeasurement.AcpResults != null)
                    {
                        string tcp;
                        string psd;
                        if (m_data.Contains("Y Axis Unit"))
                        {
                            ParameterForUnitConversion.Value = this.AcprMeasurement.AcpResults.TotalCarrierPower;
                            tcp = ParameterForUnitConversion.FormattedValue + "/";
                            ParameterForUnitConversion.Value = this.AcprMeasurement.AcpResults.PsdReference;
                            psd = ParameterForUnitConversion.FormattedValue;
                        }
                        else
                        {
                            tcp = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.TotalCarrierPower, false);
                            psd = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.PsdReference, false);
                        }

                        CmmbAcprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = tcp;
                        CmmbAcprResultControl.m_acprResultDisplay.CarrierPowerHz = Double.Parse(NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.TotalCarrierWidth));
                        CmmbAcprResultControl.m_acprResultDisplay.CarrierPowerHzUnit = NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.TotalCarrierWidth);
                        CmmbAcprResultControl.m_acprResultDisplay.PsdRefValue = psd;
                        CmmbAcprResultControl.m_acprResultDisplay.PsdRefVisible = (this.AcprMeasurement.MeasType.Value == MeasurementType.Relative ? true : false);
                    }
                }

                // The table is repainted only when the bar graph exists.
                if(this.GraphResultWindow.m_acprGraph != null)
                {
                    CmmbAcprResultControl.m_acprResultDisplay.Invalidate(false);
                }

                // With gate view on, the gate graph gets a full refresh and is then invalidated so
                // the new trace is painted.
                if (GateView.Value)
                {
                    GateResultControl.m_gateGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.Full);
                    GateResultControl.m_gateGraph.Invalidate(false);
                }

            }

            // Markers are refreshed on every call, even when no new results arrived.
            UpdateMarkersForCMMBAcprView();
        }

        /// <summary>
        /// Updates the acpr markers.
        /// </summary>
        private void UpdateMarkersForCMMBAcprView()
        {
            // Marker refresh is delegated entirely to OnRefresh.
            OnRefresh();
        }

        /// <summary>
        /// Updates the power results.
        /// </summary>
        private void UpdateAllSpecialPowerResultsForCMMB()
        {
            // Any exception is logged under this method's name and not rethrown. Steps that ran
            // before the failure, such as the bar update, stay applied.
            try
            {
                if ((this.AcprMeasurement.AcpResults.AllPowerResults != null))
                {
                    // The graph bars take the full power result set directly, before the table
                    // strings are built.
                    GraphResultWindow.m_acprGraph.Bars.UpdateBars(this.AcprMeasurement.AcpResults.AllPowerResults);
                }

                if ((this.AcprMeasurement.AcpResults.CarrierResults != null))
                {
                    // Builds one CarrierPowerValue per carrier result, in the same order as the
                    // results.
                    var powerResults = new CarrierPowerValue[this.AcprMeasurement.AcpResults.CarrierResults.Length];

                    for (int index = 0; index < powerResults.Length; index++)
                    {
                        powerResults[index] = new CarrierPowerValue();

                        string carrierPowerString;

                        // The unit-converted string is used only when that carrier's power is
                        // present and a Y Axis Unit parameter exists. Otherwise the raw value is
                        // printed with its own ResultUnit. Both forms end in " /".
                        if (this.AcprMeasurement.IndexedCarrierPwrPresent(index) && (m_data.Contains("Y Axis Unit")))
                        {
                            ParameterForUnitConversion.Value = this.AcprMeasurement.AcpResults.CarrierResults[index].ResultPower;
                            carrierPowerString = ParameterForUnitConversion.FormattedValue + " /";
                        }
                        else
                        {
                            carrierPowerString = string.Format("{0} {1} /",
                                NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.CarrierResults[index].ResultPower, false),
                                this.AcprMeasurement.AcpResults.CarrierResults[index].ResultUnit);
                        }

                        powerResults[index].CarrierPower = carrierPowerString;
                        powerResults[index].IntegBW = string.Format("{0} {1}",
                                            NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.CarrierResults[index].IntegBW),
                                            NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.CarrierResults[index].IntegBW));
                        powerResults[index].Filter = this.AcprMeasurement.AcpResults.CarrierResults[index].Filter;
                    }

                    // If AcpCarrierResult is missing or not an int parameter, the built array is
                    // discarded and the table keeps its old carrier lines.
                    var carrierResult = m_data["AcpCarrierResult"] as IIntParameter;

                    if (carrierResult != null)
                    {
                        // This method must be invoked because lines are added and removed from the trace
                        CmmbAcprResultControl.m_acprResultDisplay.AddCarrierPower(powerResults, carrierResult.Value);
                    }
                }

                // These flags are refreshed only on the BTS path. Their visibility is handled
                // separately by CMMBLimitTestState_ValueChanged.
                CmmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFail = FirstAdjPassFailLimit.Value;
                CmmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFail = SecondAdjPassFailLimit.Value;
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateAllSpecialPowerResultsForCMMB", EventLogEntryType.Error, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Updates the special offset power results
        /// </summary>
        private void UpdateSpecialOffsetResultsForCMMB()
        {
            // Builds the special offset rows from OffsetResultsForDTMB. Absolute type shows the
            // relative dBc and absolute dBm values. Relative type shows "---" for both but keeps
            // the filter. An entry is created only for these two measurement types.
            try
            {
                // Update DTMB OffsetResultControl only when it's Absolute
                if (this.AcprMeasurement.AcpResults.OffsetResultsForDTMB != null)
                {
                    DTMBOffsetPowerValue[] specialOffsetPowerResults = new DTMBOffsetPowerValue[this.AcprMeasurement.AcpResults.OffsetResultsForDTMB.Length];

                    for (int index = 0; index < specialOffsetPowerResults.Length; index++)
                    {
                        if (this.AcprMeasurement.MeasType.Value == MeasurementType.Absolute)
                        {
                            specialOffsetPowerResults[index] = new DTMBOffsetPowerValue();
                            specialOffsetPowerResults[index].RelPowerDBc = this.AcprMeasurement.AcpResults.OffsetResultsForDTMB[index].RelativeDBc;
                            specialOffsetPowerResults[index].AbsPowerDBm = this.AcprMeasurement.AcpResults.OffsetResultsForDTMB[index].AbsoluteDBm;
                            specialOffsetPowerResults[index].Filter = this.AcprMeasurement.AcpResults.OffsetResultsForDTMB[index].Filter;
                        }
                        else if (this.AcprMeasurement.MeasType.Value == MeasurementType.Relative)
                        {
                            specialOffsetPowerResults[index] = new DTMBOffsetPowerValue();
                            specialOffsetPowerResults[index].RelPowerDBc = "---";
                            specialOffsetPowerResults[index].AbsPowerDBm = "---";
                            specialOffsetPowerResults[index].Filter = this.AcprMeasurement.AcpResults.OffsetResultsForDTMB[index].Filter;
                        }
                    }

                    // The array goes to AddOffsetPowerSpecial, the special layout, in contrast to
                    // AddOffsetPower on the common path.
                    CmmbAcprResultControl.m_acprResultDisplay.AddOffsetPowerSpecial(specialOffsetPowerResults);

                    //--Set PSD unit
                    var psdUnit = m_data["PSD Unit"] as IEnumParameter;
                    // Per_Hz maps to Hz. Every other PSD unit value maps to MHz.
                    if ((PowerSpectralDensityUnit)psdUnit.Value == PowerSpectralDensityUnit.Per_Hz)
                    {
                        CmmbAcprResultControl.m_acprResultDisplay.PsdUnit = AcprSpecialResultDisplay.PsdUnitType.Hz;
                    }
                    else
                    {
                        CmmbAcprResultControl.m_acprResultDisplay.PsdUnit = AcprSpecialResultDisplay.PsdUnitType.MHz;
                    }
                }
            }
            catch(Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateSpecialOffsetResultsForCMMB", EventLogEntryType.Error, ex.Message.ToString());
            }
        }
        
        /// <summary>
        /// Updates the power results for E-TMMB.
        /// </summary>
        private void UpdateAllCommonPowerResultsForCMMB()
        {
            // Same carrier handling as the special path, but without copying the pass/fail flags.
            try
            {
                if ((this.AcprMeasurement.AcpResults.AllPowerResults != null))
                {
                    GraphResultWindow.m_acprGraph.Bars.UpdateBars(this.AcprMeasurement.AcpResults.AllPowerResults);
                }

                if (this.AcprMeasurement.AcpResults.CarrierResults != null)
                {
                    CarrierPowerValue[] powerResults = new CarrierPowerValue[this.AcprMeasurement.AcpResults.CarrierResults.Length];

                    for (var index = 0; index < powerResults.Length; index++)
                    {
                        powerResults[index] = new CarrierPowerValue();

                        string carrierPowerString = "";

                        if (this.AcprMeasurement.IndexedCarrierPwrPresent(index) && (m_data.Contains("Y Axis Unit")))
                        {
                            ParameterForUnitConversion.Value = this.AcprMeasurement.AcpResults.CarrierResults[index].ResultPower;
                            carrierPowerString = ParameterForUnitConversion.FormattedValue + " /";
                        }
                        else
                        {
                            carrierPowerString = string.Format("{0} {1} /",
                                NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.CarrierResults[index].ResultPower, false),
                                this.AcprMeasurement.AcpResults.CarrierResults[index].ResultUnit);
                        }
                        
                        powerResults[index].CarrierPower = carrierPowerString;
                        powerResults[index].IntegBW = string.Format("{0} {1}",
                                            NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.CarrierResults[index].IntegBW),
                                            NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.CarrierResults[index].IntegBW));
                        powerResults[index].Filter = this.AcprMeasurement.AcpResults.CarrierResults[index].Filter;
                    }

                    var carrierResult = m_data["AcpCarrierResult"] as IIntParameter;

                    if (carrierResult != null)
                    {
                        // This method must be invoked because lines are added and removed from the trace
                        CmmbAcprResultControl.m_acprResultDisplay.AddCarrierPower(powerResults, carrierResult.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateAllCommonPowerResultsForCMMB", EventLogEntryType.Error, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Updates the common offset power results for E-TMMB
        /// </summary>
        private void UpdateCommonOffsetResultsForCMMB()
        {
            try
            {
                // Builds the common offset rows from OffsetResults. Both measurement types fill
                // offset frequency, integration bandwidth and filter. They differ only in which
                // power values go into the dBc and dBm slots.
                if (this.AcprMeasurement.AcpResults.OffsetResults != null)
                {
                    OffsetPowerValue[] offsetPowerResults = new OffsetPowerValue[this.AcprMeasurement.AcpResults.OffsetResults.Length];

                    for (int index = 0; index < offsetPowerResults.Length; index++)
                    {
                        if (this.AcprMeasurement.MeasType.Value == MeasurementType.Absolute)
                        {
                            offsetPowerResults[index] = new OffsetPowerValue();

                            // In DvbT and DvbTCom modes the offset shown is moved down by half the
                            // integration bandwidth. For example, 8e6 - 7.61e6/2 = 4.195e6 Hz.
                            // Other modes show OffsetFrequency unchanged.
                            if (MeasMode.DvbT == this.AcprMeasurement.MeasurementMode)
                            {
                                offsetPowerResults[index].OffsetFreq = string.Format("{0} {1}",
                                           NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency - (this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw / 2)),
                                           NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency - (this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw / 2)));
                            }
                            else if (MeasMode.DvbTCom == this.AcprMeasurement.MeasurementMode)
                            {
                                offsetPowerResults[index].OffsetFreq = string.Format("{0} {1}",
                                           NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency - (this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw / 2)),
                                           NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency - (this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw / 2)));
                            }
                            else
                            {
                                offsetPowerResults[index].OffsetFreq = string.Format("{0} {1}",
                                          NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency),
                                          NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency));
                            }
                            offsetPowerResults[index].IntegBW = string.Format("{0} {1}",
                                                NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw),
                                                NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw));
                            // In Absolute type the lower and upper slots hold the band powers in
                            // dBc and dBm.
                            offsetPowerResults[index].LowerDBc = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].LowerDBc, false);
                            offsetPowerResults[index].LowerDBm = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].LowerDBm, false);
                            offsetPowerResults[index].UpperDBc = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].UpperDBc, false);
                            offsetPowerResults[index].UpperDBm = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].UpperDBm, false);
                            offsetPowerResults[index].Filter = this.AcprMeasurement.AcpResults.OffsetResults[index].Filter;
                        }
                        else if (this.AcprMeasurement.MeasType.Value == MeasurementType.Relative)
                        {
                            offsetPowerResults[index] = new OffsetPowerValue();

                            // Same offset frequency rule as the Absolute branch.
                            if (MeasMode.DvbT == this.AcprMeasurement.MeasurementMode)
                            {
                                offsetPowerResults[index].OffsetFreq = string.Format("{0} {1}",
                                           NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency - (this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw / 2)),
                                           NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency - (this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw / 2)));
                            }
                            else if (MeasMode.DvbTCom == this.AcprMeasurement.MeasurementMode)
                            {
                                offsetPowerResults[index].OffsetFreq = string.Format("{0} {1}",
                                           NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency - (this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw / 2)),
                                           NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency - (this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw / 2)));
                            }
                            else
                            {
                                offsetPowerResults[index].OffsetFreq = string.Format("{0} {1}",
                                          NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency),
                                          NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.OffsetResults[index].OffsetFrequency));
                            }
                            offsetPowerResults[index].IntegBW = string.Format("{0} {1}",
                                                NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw),
                                                NumericStringFormatter.FreqUnitString(this.AcprMeasurement.AcpResults.OffsetResults[index].IntegBw));
                            // In Relative type the same slots hold PSD values instead: relative
                            // PSD in dB goes in the dBc fields and absolute PSD goes in the dBm
                            // fields.
                            offsetPowerResults[index].LowerDBc = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].LowerRelPsdInDB, false);
                            offsetPowerResults[index].LowerDBm = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].LowerAbsPsd, false);
                            offsetPowerResults[index].UpperDBc = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].UpperRelPsdInDB, false);
                            offsetPowerResults[index].UpperDBm = NumericStringFormatter.ToFourDigitsString(this.AcprMeasurement.AcpResults.OffsetResults[index].UpperAbsPsd, false);
                            offsetPowerResults[index].Filter = this.AcprMeasurement.AcpResults.OffsetResults[index].Filter;
                        }
                    }

                    // Use only when it's E-TMMB
                    CmmbAcprResultControl.m_acprResultDisplay.AddOffsetPower(offsetPowerResults);

                    //--Set PSD unit
                    var psdUnit = m_data["PSD Unit"] as IEnumParameter;
                    // Uses the same PSD unit mapping as the special path: Per_Hz maps to Hz, and
                    // anything else maps to MHz.
                    if ((PowerSpectralDensityUnit)psdUnit.Value == PowerSpectralDensityUnit.Per_Hz)
                    {
                        CmmbAcprResultControl.m_acprResultDisplay.PsdUnit = AcprSpecialResultDisplay.PsdUnitType.Hz;
                    }
                    else
                    {
                        CmmbAcprResultControl.m_acprResultDisplay.PsdUnit = AcprSpecialResultDisplay.PsdUnitType.MHz;
                    }
                }
            }
            catch(Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateCommonOffsetResultsForCMMB", EventLogEntryType.Error, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs on the UI thread through SafeBeginInvoke. Both pass/fail indicators are shown or
        /// hidden together, following LimitTestOn.
        /// </summary>
        private void CMMBLimitTestState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                if (LimitTestOn.Value == false)
                {
                    CmmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFailVisible = false;
                    CmmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFailVisible = false;
                }
                else
                {
                    CmmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFailVisible = true;
                    CmmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFailVisible = true;
                }
            });
        }

        /// <summary>
        /// SpecialResultMetricOn is true only when radio BW is MHz8 and the device type is not UE.
        /// For example, MHz8 with BTS gives true, MHz8 with UE gives false, and any other bandwidth
        /// gives false. Activate also calls this directly.
        /// </summary>
        private void CMMBDeviceType_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                if ((CMMBModeParamStateFactory.enumRadioBW)CmmbRadioBw.Value == CMMBModeParamStateFactory.enumRadioBW.MHz8)
                {
                    switch ((CMMBModeParamStateFactory.enumDeviceType)CmmbDeviceType.Value)
                    {
                        case CMMBModeParamStateFactory.enumDeviceType.UE:
                            CmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                            break;
                        default:
                            CmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = true;
                            break;
                    }
                }
                else
                {
                    CmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                }
            });
        }

        /// <summary>
        /// Unlike the device type handler, this one tests for MHz2 instead of MHz8. Any bandwidth
        /// other than MHz2 with a non-UE device turns the metric on, and MHz2 or UE turns it off.
        /// </summary>
        private void CMMBRaidoBW_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                CMMBModeParamStateFactory.enumRadioBW radioBw = (CMMBModeParamStateFactory.enumRadioBW)CmmbRadioBw.Value;
                if (radioBw != CMMBModeParamStateFactory.enumRadioBW.MHz2)
                {
                    switch ((CMMBModeParamStateFactory.enumDeviceType)CmmbDeviceType.Value)
                    {
                        case CMMBModeParamStateFactory.enumDeviceType.UE:
                            CmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                            break;
                        default:
                            CmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = true;
                            break;
                    }
                }
                else
                {
                    CmmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                }
            });
        }

        /// <summary>
        /// Base hook for pushing carrier lines. It does nothing before the CMMB table exists or
        /// after Dispose clears it.
        /// </summary>
        protected override void AddCarrierPowerToAcprResultControl(Graph.CarrierPowerValue[] carrierPowerValue, IIntParameter carrierResult)
        {
            // Use only when it's CMMB
            if (CmmbAcprResultControl != null)
            {
                CmmbAcprResultControl.m_acprResultDisplay.AddCarrierPower(carrierPowerValue, carrierResult.Value);
            }
        }

        /// <summary>
        /// Base hook that writes total carrier power and PSD reference text directly into the CMMB
        /// table. It is skipped while the table is null.
        /// </summary>
        protected override void SetNewCarrierPowerValAndPsdRefVal(string totalCarrierPow, string psdRef)
        {
            if (CmmbAcprResultControl != null)
            {
                CmmbAcprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = totalCarrierPow;
                CmmbAcprResultControl.m_acprResultDisplay.PsdRefValue = psdRef;
            }
        }

        /// <summary>
        /// Base hook that repaints the CMMB table. It is skipped while the table is null.
        /// </summary>
        protected override void AcprResultControlInvalidate()
        {
            if (CmmbAcprResultControl != null)
            {
                CmmbAcprResultControl.m_acprResultDisplay.Invalidate(false);
            }
        }

        #region Properties

        /// <summary>
        /// Plain accessor without change notification. CreateAcprResultTable sets it, and Dispose
        /// clears it.
        /// </summary>
        public CMMBAcprResultControl CmmbAcprResultControl
        {
            get
            {
                return m_cmmbAcprResultControl;
            }

            set
            {
                m_cmmbAcprResultControl = value;
            }
        }

        /// <summary>
        /// Set once in the constructor, and read by UpdateResults and both metric handlers.
        /// </summary>
        public IEnumParameter CmmbDeviceType
        {
            get
            {
                return m_CMMBDeviceType;
            }

            set
            {
                m_CMMBDeviceType = value;
            }
        }

        /// <summary>
        /// Set once in the constructor, and read by both metric handlers.
        /// </summary>
        public IEnumParameter CmmbRadioBw
        {
            get
            {
                return m_CMMBRadioBW;
            }

            set
            {
                m_CMMBRadioBW = value;
            }
        }

        /// <summary>
        /// Set once in the constructor, and read by the limit test handler.
        /// </summary>
        public IBooleanParameter LimitTestOn
        {
            get
            {
                return m_limitTestOn;
            }

            set
            {
                m_limitTestOn = value;
            }
        }

        /// <summary>
        /// Set in the constructor through an as cast, so it can be null.
        /// </summary>
        public IBooleanParameter FirstAdjPassFailLimit
        {
            get
            {
                return m_firstAdjPassFailLimit;
            }

            set
            {
                m_firstAdjPassFailLimit = value;
            }
        }

        /// <summary>
        /// Set in the constructor through an as cast, so it can be null. It is read with the first
        /// flag on the BTS path.
        /// </summary>
        public IBooleanParameter SecondAdjPassFailLimit
        {
            get
            {
                return m_secondAdjPassFailLimit;
            }

            set
            {
                m_secondAdjPassFailLimit = value;
            }
        }


        #endregion
    }
}
