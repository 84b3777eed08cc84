/*
 * Builds and refreshes the ACPR result view for the DTMB measurement. The constructor looks up the
 * limit-test, device-type, radio-bandwidth and pass/fail parameters by name and registers change
 * handlers for the first three. SetupDisplays creates the graph and a DTMB result table, and
 * UpdateLayout and SetSize then place them and split the height according to the gate state.
 * UpdateResults picks a special path (8 MHz bandwidth with a HandHeld device) or a common path,
 * fills the carrier and offset rows and the total carrier and PSD reference text, then repaints.
 * The device-type and bandwidth handlers switch the table's special result metric on or off.
 */
using System;
using System.Diagnostics;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.engines;
using Agilent.SA.SystemInternal;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// This is View class for the DTMB ACPR Measurement.
    /// </summary>
    public class DTMBAcprViewContainer : AcprViewContainer
    {
        /// <summary>
        /// Result table shown by this view. It is created in CreateAcprResultTable and read through
        /// DtmbAcprResultControl by every update path. Dispose sets it back to null, so the
        /// base-class hooks near the end of the class check it for null first.
        /// </summary>
        private DTMBAcprResultControl m_dtmbAcprResultControl;
        /// <summary>
        /// The "AcpLimitTest" parameter. Its changes show or hide both adjacent-channel pass/fail
        /// indicators together.
        /// </summary>
        private IBooleanParameter m_limitTestOn;
        /// <summary>
        /// The "Device Type" parameter. Together with the radio bandwidth it picks the result path
        /// in UpdateResults and the special-metric state in the change handlers.
        /// </summary>
        private IEnumParameter  m_DTMBDeviceType;
        /// <summary>
        /// Read only in UpdateAllSpecialPowerResultsForDTMB, where it is copied into the display's
        /// first adjacent pass/fail flag. No change handler is registered for it.
        /// </summary>
        private IBooleanParameter m_firstAdjPassFailLimit;                    
        private IBooleanParameter m_secondAdjPassFailLimit;
        /// <summary>
        /// The "Radio BW" parameter, cast to DTMBModeParamStateFactory.enumRadioBW wherever it is
        /// tested.
        /// </summary>
        private IEnumParameter m_DTMBCurrentRaidoBW;

        /// <summary>
        /// LimitTestOn is fetched with SafeGet. The other parameters use the indexer with an "as"
        /// cast, which yields null when the entry has another interface type. Only limit test,
        /// device type and radio bandwidth get change handlers. The two pass/fail limits are read
        /// on demand during result updates instead.
        /// </summary>
        public DTMBAcprViewContainer( Agilent.SA.Application.IMeasurement theMeas, IApplicationView parentView) : base(theMeas,  parentView)
        {

            // Create Parameter
            LimitTestOn = m_data.SafeGet<IBooleanParameter>("AcpLimitTest");
            EventConnectionManager.Add(LimitTestOn, LimitTestState_ValueChanged);

            DtmbDeviceType = m_data["Device Type"] as IEnumParameter;
            EventConnectionManager.Add(DtmbDeviceType, DTMBDeviceType_ValueChanged);
            
            DtmbCurrentRaidoBw = m_data["Radio BW"] as IEnumParameter;
            EventConnectionManager.Add(DtmbCurrentRaidoBw, DTMBRaidoBW_ValueChanged);
            
            FirstAdjPassFailLimit = m_data["First Adjacent Pass/Fail Limit"] as IBooleanParameter;
            SecondAdjPassFailLimit = m_data["Second Adjacent Pass/Fail Limit"] as IBooleanParameter;
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
        }

        protected override void CreateMeasurementBar()
        {
            // Replaces the measurement bar with the shared digital-video bar labelled "DTMB". The
            // boolean flags are passed to DigitalVideoCommonMeasBar as they stand.
            m_measBar = new DigitalVideoCommonMeasBar(Measurement, "DTMB", false, false, true, false, true, true );
        }

        protected override void SetupDisplays()
        {
            // The order matters: common displays first, then the bar graph, then the table.
            // UpdateLayout hands m_dtmbAcprResultControl to AddAcprControls, so the table must
            // already exist by then or a null control is passed.
            SetupCommonDisplays();
            CreateAcprGraphResult();
            CreateAcprResultTable();    
        }

        protected override void CreateAcprResultTable()
        {
            // The table is built from the same parameter store and measurement as the view. The
            // chained assignment gives the control's Name and its ResultName the same string.
            m_dtmbAcprResultControl = new DTMBAcprResultControl(m_data, AcprMeasurement);
            m_dtmbAcprResultControl.Name = DtmbAcprResultControl.ResultName = "m_dtmbAcprResultControl";
        }

        protected override void UpdateLayout()
        {
            // Passes the gated and ungated layout names and the DTMB table to AddAcprControls. It
            // then resizes at once so the placed controls get heights that match the current gate
            // state.
            AddAcprControls("DTMBAcpGateLayout", "DTMBAcpNoGateLayout", m_dtmbAcprResultControl );
            SetSize();    
        }

        /// <summary>
        /// Splits the client height between the gate result, the bar graph and the result table;
        /// every control keeps the full width. When GateView is null, nothing is resized and
        /// SizeLayout is not called.
        /// </summary>
        protected override void SetSize()
        {
            int w = ViewClientSize.Width;
            int h = ViewClientSize.Height;
            if( GateView != null )
            {
                if( GateView.Value == true ) 
                {
                    // Gate view on: the gate result gets 40% of the height, the graph 55% of the
                    // rest, and the table the remainder. For h = 1000 that is 400 for the gate,
                    // (int)(600 * 0.55) = 330 for the graph and 1000 - 400 - 330 = 270 for the
                    // table. Using the remainder keeps the three parts summing to h despite
                    // truncation.
                    int compressedHeight = (int)(h * 0.4);
                    int compressedGraphHeight = (int)((h - compressedHeight) * 0.55);
                    if (m_gateResultControl != null)
                    {
                        m_gateResultControl.DesiredSize = new System.Drawing.Size(w, compressedHeight);
                    }
                    
                    if (m_acprGraphResult != null)
                    {
                        m_acprGraphResult.DesiredSize = new System.Drawing.Size(w, compressedGraphHeight);
                    }

                    if (DtmbAcprResultControl != null)
                    {
                        DtmbAcprResultControl.DesiredSize = new System.Drawing.Size(w, h - compressedHeight - compressedGraphHeight);
                    }
                }
                else
                {
                    // Gate view off: there is no gate result, the graph takes 62% and the table
                    // the rest. For h = 1000 that is 620 and 380.
                    int compressedHeight = (int)(h * 0.62);
                    if (m_acprGraphResult != null)
                    {
                        m_acprGraphResult.DesiredSize = new System.Drawing.Size(w, compressedHeight);
                    }
                    if (DtmbAcprResultControl != null)
                    {
                        DtmbAcprResultControl.DesiredSize = new System.Drawing.Size(w, h - compressedHeight);
                    }
                }
                // SizeLayout runs once after all desired sizes are set, in both branches.
                SizeLayout();
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Set after base.Initialize so the DVB frequency panel is the default panel this view
            // ends up with.
            DefaultPanel = typeof( DVBFreqPanelInfo );
        }

        protected override void ProcessFrequencyKey()
        {
            // The frequency key opens the same DVB frequency panel that Initialize sets as the
            // default, rather than a panel of its own.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        protected override void Activate()
        {
            base.Activate();
            //call the DTMBDeviceType_ValueChanged to make the metric result off for DTMB ACP view when 
            //in "SA" measurement this view will be created and activated. 
            DTMBDeviceType_ValueChanged(this, System.EventArgs.Empty);
        }
        /// <summary>
        /// Handles update result for a DTMB Acpr View
        /// </summary>
        /// <param name="resultsUpdated">When this boolean flag is set
        /// it get will refreshed</param>
        public override void UpdateResults(bool resultsUpdated)
        {
            // When resultsUpdated is false, the graph, tables and gate are left as they are, and
            // only the marker refresh at the end runs.
            if (resultsUpdated == true)
            {
                UpdateGateTrace();
                GraphResultWindow.UpdateGraphResultControl();
                // The special path needs exactly BW8MHZ together with HandHeld. Any other device
                // value takes the common path, although DTMBDeviceType_ValueChanged turns the
                // special metric on for every non-Terminal device at 8 MHz.
                if( (DTMBModeParamStateFactory.enumRadioBW)(DtmbCurrentRaidoBw.Value) == DTMBModeParamStateFactory.enumRadioBW.BW8MHZ && (DTMBModeParamStateFactory.enumDeviceType)DtmbDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.HandHeld )
                {            
                    UpdateAllSpecialPowerResultsForDTMB();
                    UpdateSpecialOffsetResultsForDTMB();
                    if (AcprMeasurement.AcpResults != null)
                    {
                        // With a "Y Axis Unit" parameter, both values pass through
                        // ParameterForUnitConversion. That one object is reused, so the total is
                        // read from FormattedValue before the PSD reference overwrites it. The
                        // total ends in "/" so it runs straight into the carrier width text.
                        string totalCarrierPow;
                        string psdRef;
                        if (m_data.Contains("Y Axis Unit"))
                        {
                            ParameterForUnitConversion.Value = AcprMeasurement.AcpResults.TotalCarrierPower;
                            totalCarrierPow = ParameterForUnitConversion.FormattedValue + "/";
                            ParameterForUnitConversion.Value = AcprMeasurement.AcpResults.PsdReference;
                            psdRef = ParameterForUnitConversion.FormattedValue;
                        }
                        else
                        {
                            totalCarrierPow = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.TotalCarrierPower, false);
                            psdRef = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.PsdReference, false);
                        }
                        DtmbAcprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = totalCarrierPow;
                        // The carrier width is rounded through the four-digit string and parsed
                        // back to a double. Its unit comes separately from FreqUnitString, so the
                        // number and the unit are derived from the same width.
                        DtmbAcprResultControl.m_acprResultDisplay.CarrierPowerHz = Double.Parse(NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.TotalCarrierWidth));
                        DtmbAcprResultControl.m_acprResultDisplay.CarrierPowerHzUnit = NumericStringFormatter.FreqUnitString(AcprMeasurement.AcpResults.TotalCarrierWidth);
                        DtmbAcprResultControl.m_acprResultDisplay.PsdRefValue = psdRef;
                        // The PSD reference is visible only when the measurement type is Occupied,
                        // and hidden for every other type.
                        DtmbAcprResultControl.m_acprResultDisplay.PsdRefVisible = ((MeasurementType)AcprMeasurement.MeasType.Value == MeasurementType.Occupied) ?
                                                           true : false;
                    }
                }
                else
                {
                    // Mirrors the special branch. The differences are that the standard offset
                    // table is filled and the pass/fail flags are not touched. The header text
                    // that follows is built exactly as in the special branch.
                    UpdateAllCommonPowerResultsForDTMB();
                    UpdateCommonOffsetResultsForDTMB();
                    if (AcprMeasurement.AcpResults != null)
                    {
                        string totalCarrierPow;
                        string psdRef;
                        if (m_data.Contains("Y Axis Unit"))
                        {
                            ParameterForUnitConversion.Value = AcprMeasurement.AcpResults.TotalCarrierPower;
                            totalCarrierPow = ParameterForUnitConversion.FormattedValue + "/";
                            ParameterForUnitConversion.Value = AcprMeasurement.AcpResults.PsdReference;
                            psdRef = ParameterForUnitConversion.FormattedValue;
                        }
                        else
                        {
                            totalCarrierPow = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.TotalCarrierPower, false);
                            psdRef = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.PsdReference, false);
                        }
                        DtmbAcprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = totalCarrierPow;
                        DtmbAcprResultControl.m_acprResultDisplay.CarrierPowerHz = Double.Parse(NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.TotalCarrierWidth));
                        DtmbAcprResultControl.m_acprResultDisplay.CarrierPowerHzUnit = NumericStringFormatter.FreqUnitString(AcprMeasurement.AcpResults.TotalCarrierWidth);
                        DtmbAcprResultControl.m_acprResultDisplay.PsdRefValue = psdRef;
                        DtmbAcprResultControl.m_acprResultDisplay.PsdRefVisible = ((MeasurementType)AcprMeasurement.MeasType.Value == MeasurementType.Occupied) ?
                                                           true : false;
                    }
                }
                // The table is repainted only when the bar graph exists. Invalidate(false)
                // repaints the display without its child controls.
                if (GraphResultWindow.m_acprGraph != null)
                {
                    DtmbAcprResultControl.m_acprResultDisplay.Invalidate(false);
                }
                // The gate graph is refreshed with the measurement refresh type and repainted only
                // while the gate view is on.
                if (GateView.Value == true)
                {
                    GateResultControl.m_gateGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Measurement);
                    GateResultControl.m_gateGraph.Invalidate(false);
                }
            }
            // Runs on every call, including when resultsUpdated is false, so markers follow the
            // trace even without new results.
            UpdateMarkersForDTMBAcprView();
        }

        private void UpdateMarkersForDTMBAcprView()
        {
            // Marker updating here consists only of OnRefresh on this view.
            OnRefresh();
        }

        private void UpdateAllSpecialPowerResultsForDTMB()
        {
            // Any exception is logged to MessageLogger as an error and the rest of the method is
            // skipped. For example, if formatting a carrier row throws, the pass/fail flags below
            // keep their previous values.
            try
            {
                if (AcprMeasurement.AcpResults.AllPowerResults != null)
                {
                    // The bars are redrawn from every power result at once. When AllPowerResults
                    // is null, the previous bars stay on screen.
                    GraphResultWindow.m_acprGraph.Bars.UpdateBars(AcprMeasurement.AcpResults.AllPowerResults);
                }
                if (AcprMeasurement.AcpResults.CarrierResults != null)
                {
                    CarrierPowerValue[] carrierResults = new CarrierPowerValue[AcprMeasurement.AcpResults.CarrierResults.Length];
                    for (int i = 0; i < carrierResults.Length; i++)
                    {
                        carrierResults[i] = new CarrierPowerValue();
                        string carrierPowerStr;
                        // Unit conversion is used only when the measurement reports power present
                        // for carrier i and "Y Axis Unit" exists. Otherwise the row shows the
                        // four-digit power and the carrier's own ResultUnit. Both forms end in "
                        // /", with a space, unlike the total carrier text.
                        if (AcprMeasurement.IndexedCarrierPwrPresent(i) && m_data.Contains("Y Axis Unit"))
                        {
                            ParameterForUnitConversion.Value = AcprMeasurement.AcpResults.CarrierResults[i].ResultPower;
                            carrierPowerStr = ParameterForUnitConversion.FormattedValue + " /";
                        }
                        else
                            carrierPowerStr = string.Format("{0} {1} /", NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.CarrierResults[i].ResultPower, false),
                                                            AcprMeasurement.AcpResults.CarrierResults[i].ResultUnit);

                        carrierResults[i].CarrierPower = carrierPowerStr;
                        // The integrated bandwidth is shown as the four-digit number, a space,
                        // then the unit chosen by FreqUnitString for that same value.
                        carrierResults[i].IntegBW = string.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.CarrierResults[i].IntegBW),
                                                        NumericStringFormatter.FreqUnitString(AcprMeasurement.AcpResults.CarrierResults[i].IntegBW));
                        carrierResults[i].Filter = AcprMeasurement.AcpResults.CarrierResults[i].Filter;
                    }
                    // The rows reach the display only when "AcpCarrierResult" is an int parameter,
                    // and its value is passed along with them. Otherwise the array built above is
                    // discarded.
                    var carrierResult = m_data["AcpCarrierResult"] as IIntParameter;
                    if (carrierResult != null)
                    {
                        DtmbAcprResultControl.m_acprResultDisplay.AddCarrierPower(carrierResults, carrierResult.Value);
                    }
                }
                // Copied on every update whatever LimitTestOn says; whether the flags are shown is
                // set separately by LimitTestState_ValueChanged.
                DtmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFail = FirstAdjPassFailLimit.Value;
                DtmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFail = SecondAdjPassFailLimit.Value;
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateAllSpecialPowerResultsForDTMB",
                    EventLogEntryType.Error, ex.Message.ToString());
            }
        }

        private void UpdateSpecialOffsetResultsForDTMB()
        {
            try
            {
                // Uses the DTMB-specific OffsetResultsForDTMB array. When it is null, neither the
                // offset rows nor the PSD unit are changed.
                if (AcprMeasurement.AcpResults.OffsetResultsForDTMB != null)
                {
                    DTMBOffsetPowerValue[] offsetResults =
                        new DTMBOffsetPowerValue[AcprMeasurement.AcpResults.OffsetResultsForDTMB.Length];
                    for (int i = 0; i < offsetResults.Length; i++)
                    {
                        // ChannelPower copies the relative dBc, absolute dBm and filter values.
                        // Occupied shows "---" for both powers but keeps the filter. For any other
                        // measurement type the array entry stays null, and the whole array, nulls
                        // included, is still passed on below.
                        if ((MeasurementType)AcprMeasurement.MeasType.Value == MeasurementType.ChannelPower)
                        {
                            offsetResults[i] = new DTMBOffsetPowerValue();
                            offsetResults[i].RelPowerDBc =
                                AcprMeasurement.AcpResults.OffsetResultsForDTMB[i].RelativeDBc;
                            offsetResults[i].AbsPowerDBm =
                                AcprMeasurement.AcpResults.OffsetResultsForDTMB[i].AbsoluteDBm;
                            offsetResults[i].Filter = AcprMeasurement.AcpResults.OffsetResultsForDTMB[i].Filter;
                        }
                        else if ((MeasurementType)AcprMeasurement.MeasType.Value == MeasurementType.Occupied)
                        {
                            offsetResults[i] = new DTMBOffsetPowerValue();
                            offsetResults[i].RelPowerDBc = "---";
                            offsetResults[i].AbsPowerDBm = "---";
                            offsetResults[i].Filter = AcprMeasurement.AcpResults.OffsetResultsForDTMB[i].Filter;
                        }
                    }
                    DtmbAcprResultControl.m_acprResultDisplay.AddOffsetPowerSpecial(offsetResults);
                    // WPerHz maps to the display's WPerHz, and every other value maps to WPerMHz.
                    // A missing or non-enum "PSD Unit" entry makes psdUnit null. The dereference
                    // then throws, and the catch below logs it.
                    var psdUnit = m_data["PSD Unit"] as IEnumParameter;
                    if ((PowerSpectralDensityUnit)psdUnit.Value == PowerSpectralDensityUnit.WPerHz)
                    {
                        DtmbAcprResultControl.m_acprResultDisplay.PsdUnit =
                            AcprSpecialResultDisplay.PsdUnitType.WPerHz;
                    }
                    else
                    {
                        DtmbAcprResultControl.m_acprResultDisplay.PsdUnit =
                            AcprSpecialResultDisplay.PsdUnitType.WPerMHz;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateSpecialOffsetResultsForDTMB",
                    EventLogEntryType.Error, ex.Message.ToString());
            }

        }
        /// <summary>
        /// Same as UpdateAllSpecialPowerResultsForDTMB, with the same bars, carrier rows and
        /// logging, but without copying the pass/fail flags.
        /// </summary>
        private void UpdateAllCommonPowerResultsForDTMB()
        {
            try
            {
                if (AcprMeasurement.AcpResults.AllPowerResults != null)
                {
                    GraphResultWindow.m_acprGraph.Bars.UpdateBars(AcprMeasurement.AcpResults.AllPowerResults);
                }
                if (AcprMeasurement.AcpResults.CarrierResults != null)
                {
                    CarrierPowerValue[] carrierResults = new CarrierPowerValue[AcprMeasurement.AcpResults.CarrierResults.Length];
                    for (int i = 0; i < carrierResults.Length; i++)
                    {
                        carrierResults[i] = new CarrierPowerValue();
                        string carrierPowerStr;
                        if (AcprMeasurement.IndexedCarrierPwrPresent(i) && m_data.Contains("Y Axis Unit"))
                        {
                            ParameterForUnitConversion.Value = AcprMeasurement.AcpResults.CarrierResults[i].ResultPower;
                            carrierPowerStr = ParameterForUnitConversion.FormattedValue + " /";
                        }
                        else
                            carrierPowerStr = string.Format("{0} {1} /", NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.CarrierResults[i].ResultPower, false),
                                                            AcprMeasurement.AcpResults.CarrierResults[i].ResultUnit);

                        carrierResults[i].CarrierPower = carrierPowerStr;
                        carrierResults[i].IntegBW = string.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.CarrierResults[i].IntegBW),
                                                        NumericStringFormatter.FreqUnitString(AcprMeasurement.AcpResults.CarrierResults[i].IntegBW));
                        carrierResults[i].Filter = AcprMeasurement.AcpResults.CarrierResults[i].Filter;
                    }
                    var carrierResult = m_data["AcpCarrierResult"] as IIntParameter;
                    if (carrierResult != null)
                    {
                        DtmbAcprResultControl.m_acprResultDisplay.AddCarrierPower(carrierResults, carrierResult.Value);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateAllCommonPowerResultsForDTMB", EventLogEntryType.Error, ex.Message.ToString());
            }
        }

        private void UpdateCommonOffsetResultsForDTMB()
        {
            try
            {
                // Fills the standard offset table from OffsetResults instead of
                // OffsetResultsForDTMB. Each row carries the offset frequency, integration
                // bandwidth, lower and upper values and filter.
                if (AcprMeasurement.AcpResults.OffsetResults != null)
                {
                    OffsetPowerValue[] offsetResults = new OffsetPowerValue[AcprMeasurement.AcpResults.OffsetResults.Length];
                    for (int i = 0; i < offsetResults.Length; i++)
                    {
                        if ((MeasurementType)AcprMeasurement.MeasType.Value == MeasurementType.ChannelPower)
                        {
                            offsetResults[i] = new OffsetPowerValue();
                            // In DVBTACPR and DVBT_LOS modes the offset column shows
                            // OffsetFrequency minus half of IntegBw. For example, an 8 MHz offset
                            // with a 7.56 MHz integration bandwidth shows 4.22 MHz. All other
                            // modes show OffsetFrequency unchanged.
                            if (MeasMode.DVBTACPR == AcprMeasurement.MeasurementMode)
                            {
                                offsetResults[i].OffsetFreq = String.Format("{0} {1}",NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - AcprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0D),
                                    NumericStringFormatter.FreqUnitString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - AcprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0D));
                            }
                            else if (MeasMode.DVBT_LOS == AcprMeasurement.MeasurementMode)
                            {
                                offsetResults[i].OffsetFreq = String.Format("{0} {1}",NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - AcprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0D),
                                    NumericStringFormatter.FreqUnitString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - AcprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0D));
                            }
                            else
                            {
                                offsetResults[i].OffsetFreq = String.Format("{0} {1}",NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency),
                                     NumericStringFormatter.FreqUnitString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency));
                            }
                            offsetResults[i].IntegBW = String.Format("{0} {1}",NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].IntegBw),
                                 NumericStringFormatter.FreqUnitString( AcprMeasurement.AcpResults.OffsetResults[i].IntegBw));
                            
                            // ChannelPower fills the lower and upper columns with relative dBc and
                            // absolute dBm power, each as a four-digit string.
                            offsetResults[i].LowerDBc = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].LowerDBc,false);
                            offsetResults[i].LowerDBm = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].LowerDBm,false);
                            offsetResults[i].UpperDBc = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].UpperDBc,false);
                            offsetResults[i].UpperDBm = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].UpperDBm,false);
                            offsetResults[i].Filter = AcprMeasurement.AcpResults.OffsetResults[i].Filter;
                        }
                        else if ((MeasurementType)AcprMeasurement.MeasType.Value == MeasurementType.Occupied)
                        {
                            offsetResults[i] = new OffsetPowerValue();
                            if (MeasMode.DVBTACPR == AcprMeasurement.MeasurementMode)
                            {
                                offsetResults[i].OffsetFreq = String.Format("{0} {1}",NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - AcprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0D),
                                    NumericStringFormatter.FreqUnitString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - AcprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0D));
                            }
                            else if (MeasMode.DVBT_LOS == AcprMeasurement.MeasurementMode)
                            {
                                offsetResults[i].OffsetFreq = String.Format("{0} {1}",NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - AcprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0D),
                                    NumericStringFormatter.FreqUnitString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency - AcprMeasurement.AcpResults.OffsetResults[i].IntegBw / 2.0D));
                            }
                            else
                            {
                                offsetResults[i].OffsetFreq = String.Format("{0} {1}",NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency),
                                         NumericStringFormatter.FreqUnitString(AcprMeasurement.AcpResults.OffsetResults[i].OffsetFrequency));
                            }
                            offsetResults[i].IntegBW = String.Format("{0} {1}",NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].IntegBw),
                                 NumericStringFormatter.FreqUnitString( AcprMeasurement.AcpResults.OffsetResults[i].IntegBw));
                            // Occupied reuses the same four fields for PSD results: relative PSD
                            // in dB goes in the dBc fields and absolute PSD in the dBm fields.
                            offsetResults[i].LowerDBc = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].LowerRelPsdInDB,false);
                            offsetResults[i].LowerDBm = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].LowerAbsPsd,false);
                            offsetResults[i].UpperDBc = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].UpperRelPsdInDB,false);
                            offsetResults[i].UpperDBm = NumericStringFormatter.ToFourDigitsString(AcprMeasurement.AcpResults.OffsetResults[i].UpperAbsPsd,false);
                            offsetResults[i].Filter = AcprMeasurement.AcpResults.OffsetResults[i].Filter;
                        }
                    }
                    // The array goes to the display only after the loop. Entries for measurement
                    // types other than ChannelPower and Occupied are still null.
                    DtmbAcprResultControl.m_acprResultDisplay.AddOffsetPower(offsetResults);
                    var psdUnit = m_data["PSD Unit"] as IEnumParameter;
                    if ((PowerSpectralDensityUnit)psdUnit.Value == PowerSpectralDensityUnit.WPerHz)
                    {
                        DtmbAcprResultControl.m_acprResultDisplay.PsdUnit =
                            AcprSpecialResultDisplay.PsdUnitType.WPerHz;
                    }
                    else
                    {
                        DtmbAcprResultControl.m_acprResultDisplay.PsdUnit =
                            AcprSpecialResultDisplay.PsdUnitType.WPerMHz;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("AcprMeasurementView.UpdateCommonOffsetResultsForDTMB",
                    EventLogEntryType.Error, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows or hides the adjacent channel pass/fail indicators when the limit test state changes
        /// </summary>
        private void LimitTestState_ValueChanged(object sender, EventArgs e)
        {
            // The visibility change is passed to ControlsHelper.SafeBeginInvoke with this view
            // rather than run inline in the handler. Both indicators always take the current
            // LimitTestOn value together.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                if (LimitTestOn.Value)
                {
                    DtmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFailVisible = true;
                    DtmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFailVisible = true;
                }
                else
                {
                    DtmbAcprResultControl.m_acprResultDisplay.FirstAcpPassFailVisible = false;
                    DtmbAcprResultControl.m_acprResultDisplay.SecondAcpPassFailVisible = false;
                }
            });
        }

        /// <summary>
        /// The special metric is on only at BW8MHZ with a non-Terminal device. BW8MHZ with Terminal
        /// turns it off, BW8MHZ with HandHeld or any other device value turns it on, and every
        /// other bandwidth turns it off. Activate also calls this handler directly with this view
        /// as sender.
        /// </summary>
        private void DTMBDeviceType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                if ((DTMBModeParamStateFactory.enumRadioBW)(DtmbCurrentRaidoBw.Value) != DTMBModeParamStateFactory.enumRadioBW.BW8MHZ)
                {
                    DtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                }
                else
                {
                    switch ((DTMBModeParamStateFactory.enumDeviceType)DtmbDeviceType.Value)
                    {
                        case DTMBModeParamStateFactory.enumDeviceType.Terminal:
                            {
                                DtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                                break;
                            }
                        case DTMBModeParamStateFactory.enumDeviceType.HandHeld:
                        default:
                            {
                                DtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = true;
                                break;
                            }
                    }
                }
            });
        }

        /// <summary>
        /// BW6MHZ turns the special metric off. Any other bandwidth defers to the device type:
        /// Terminal gives off, anything else gives on. For a bandwidth that is neither 6 nor 8 MHz
        /// with HandHeld, this handler turns the metric on while DTMBDeviceType_ValueChanged turns
        /// it off. The shown state then depends on which handler ran last.
        /// </summary>
        private void DTMBRaidoBW_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                DTMBModeParamStateFactory.enumRadioBW currentRadioBW = (DTMBModeParamStateFactory.enumRadioBW)(DtmbCurrentRaidoBw.Value);
                if (currentRadioBW != DTMBModeParamStateFactory.enumRadioBW.BW6MHZ)
                {
                    switch ((DTMBModeParamStateFactory.enumDeviceType)DtmbDeviceType.Value)
                    {
                        case DTMBModeParamStateFactory.enumDeviceType.Terminal:
                            {
                                DtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                                break;
                            }
                        case DTMBModeParamStateFactory.enumDeviceType.HandHeld:
                        default:
                            {
                                DtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = true;
                                break;
                            }
                    }
                }
                else
                {
                    DtmbAcprResultControl.m_acprResultDisplay.SpecialResultMetricOn = false;
                }
            });
        }

        /// <summary>
        /// Sends carrier rows to the DTMB table. It does nothing before CreateAcprResultTable has
        /// run or after Dispose has cleared the control. carrierResult is dereferenced without a
        /// check.
        /// </summary>
        protected override void AddCarrierPowerToAcprResultControl(CarrierPowerValue[] carrierPowerValue, IIntParameter carrierResult)
        {
            if (DtmbAcprResultControl != null)
            {
                DtmbAcprResultControl.m_acprResultDisplay.AddCarrierPower(carrierPowerValue, carrierResult.Value);
            }
        }

        /// <summary>
        /// Writes only the total carrier text and the PSD reference text; the carrier width, its
        /// unit and the PSD visibility are left unchanged.
        /// </summary>
        protected override void SetNewCarrierPowerValAndPsdRefVal(string totalCarrierPow, string psdRef)
        {
            if (DtmbAcprResultControl != null)
            {
                DtmbAcprResultControl.m_acprResultDisplay.CarrierPower.FormatedString = totalCarrierPow;
                DtmbAcprResultControl.m_acprResultDisplay.PsdRefValue = psdRef;
            }
        }

        /// <summary>
        /// Repaints the DTMB table without its child controls, skipping the call when the table is
        /// absent.
        /// </summary>
        protected override void AcprResultControlInvalidate()
        {
            if (DtmbAcprResultControl != null)
            {
                 DtmbAcprResultControl.m_acprResultDisplay.Invalidate(false);
            }
        }

        #region IDispose
        /// <summary>
        /// Returns at once when m_isDisposed is already set. The table is disposed only on the
        /// disposing path, but the reference is cleared on both paths before the base class cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
                return;
            if (disposing)
            {
                if (DtmbAcprResultControl != null)
                {
                    DtmbAcprResultControl.Dispose();
                }
            }
            // Cleared even when disposing is false, so the null checks in the hooks above skip the
            // table afterwards.
            DtmbAcprResultControl = null;
            base.Dispose(disposing);
        }
        #endregion

        #region parameters

        /// <summary>
        /// Plain accessor over m_dtmbAcprResultControl. Dispose uses the setter to clear it, and
        /// the update methods reach the display through m_acprResultDisplay on it.
        /// </summary>
        public DTMBAcprResultControl DtmbAcprResultControl
        {
            get { return m_dtmbAcprResultControl; }
            set { m_dtmbAcprResultControl = value; }
        }

        public IBooleanParameter LimitTestOn
        {
            get { return m_limitTestOn; }
            set { m_limitTestOn = value; }
        }

        public IEnumParameter DtmbDeviceType
        {
            get { return m_DTMBDeviceType; }
            set { m_DTMBDeviceType = value; }
        }

        public IBooleanParameter FirstAdjPassFailLimit
        {
            get { return m_firstAdjPassFailLimit; }
            set { m_firstAdjPassFailLimit = value; }
        }

        public IBooleanParameter SecondAdjPassFailLimit
        {
            get { return m_secondAdjPassFailLimit; }
            set { m_secondAdjPassFailLimit = value; }
        }

        public IEnumParameter DtmbCurrentRaidoBw
        {
            get { return m_DTMBCurrentRaidoBW; }
            set { m_DTMBCurrentRaidoBW = value; }
        }

        #endregion
    }
}
