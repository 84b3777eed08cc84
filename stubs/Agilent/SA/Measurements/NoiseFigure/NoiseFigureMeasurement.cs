// Stand-in for the engine's noise figure measurement: the noise figure settings the views and panels
// read (the dictionary below), the measurement and calibration actions its panels run, and the
// results: for each frequency of the measurement list, the DUT's noise figure and gain as a Y-factor
// measurement with the set noise source ENR and cold temperature would show them.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;


namespace Agilent.SA.Measurements.NoiseFigure {
    public class NoiseFigureMeasurement : MeasurementBase {
        public const int POINTS_IN_METER_VIEW_TRACE = 100;
        public const int TraceCount = 4;
        public const int MarkerCount = 12;
        public const int LimitCount = 4;
        private const double T0 = 290.0;
        private readonly IDataDictionary _d;
        private readonly object _syncRoot = new object();

        public NoiseFigureMeasurement() : base("NoiseFigure") {
            _d = DataDictionary;
            Put(_d, new OnOffParameter("ApplyCal", OnOffValue.Off));
            _d["PlatformDatabase"] = GpsaParameters.CreatePlatformDatabase();
            Bool(_d, "Continuous Mode", true);
            Bool(_d, "CalDataInterpolated", false);
            Int(_d, "Sweep Average Count", 0, 0, 1000);
            Str(_d, "USB Ext Preamp Model", string.Empty);
            Str(_d, "USB Ext Preamp Serial", string.Empty);
            // The four result traces (noise figure, gain, Y factor, T effective) and the meter's trace (noise figure).
            _d["ResultTraceArray"] = new SAListParameterArray<double>("ResultTraceArray", 4);
            Put(_d, new SAListParameter<double>(NameStrings.NfigMeterTrace));
            Enum(_d, "Context", Types.FrequencyContext.RF);
            Enum(_d, "CurrentENRTable", ENRTables.MeasENRTable);
            Enum(_d, "CurrentLossCompType", LossCompType.After);
            Enum(_d, "DUT", Types.DUTTypes.Amplifier);
            Enum(_d, "Diagram", Diagram.Measurement);
            Bool(_d, "DirtyMarker", false);
            Bool(_d, "External Usb Preamp Connected", false);
            Bool(_d, "GraticuleState", false);
            Freq(_d, "IFCenterFreq", 1e9, 10e6, 26.5e9);
            Freq(_d, "IFFixedFreqSystDownConv", 1e9, 10e6, 26.5e9);
            Freq(_d, "IFFreqStart", 1e9, 10e6, 26.5e9);
            Freq(_d, "IFFreqStop", 1e9, 10e6, 26.5e9);
            Bool(_d, "Internal Preamp Auto", false);
            Bool(_d, "Internal Preamp", false);
            Freq(_d, "LOCenterFreq", 1e9, 10e6, 26.5e9);
            Bool(_d, "LOControlOnOff", false);
            Freq(_d, "LOFixedFreqSystDownConv", 1e9, 10e6, 26.5e9);
            Enum(_d, "LOFreqMode", Types.ExtLOMode.Fixed);
            Freq(_d, "LOFreqStart", 1e9, 10e6, 26.5e9);
            Freq(_d, "LOFreqStop", 1e9, 10e6, 26.5e9);
            Bool(_d, "LimitTest", false);
            Bool(_d, "LimitsTableEditorState", false);
            Enum(_d, "Loss After DUT Mode", Types.LossCompMode.Off);
            Enum(_d, "Loss Before DUT Mode", Types.LossCompMode.Off);
            Rel(_d, "Mechanical Atten", 10, 0, 70);
            Freq(_d, "RFCenterFreq", 1e9, 10e6, 26.5e9);
            Freq(_d, "RFFixedFreq", 1e9, 10e6, 26.5e9);
            Freq(_d, "RFFreqStart", 1e9, 10e6, 26.5e9);
            Freq(_d, "RFFreqStop", 1e9, 10e6, 26.5e9);
            Freq(_d, "Resolution Band Width", 1e9, 10e6, 26.5e9);
            Bool(_d, "Resolution Bandwidth Auto", false);
            Bool(_d, "SNS Attached", false);
            Int(_d, "SelectedLimit", 0, 0, 1000);
            Int(_d, "SelectedMarker", 0, 0, 1000);
            Int(_d, "Sweep Average Number", 0, 0, 1000);
            Bool(_d, "Sweep Average State", false);
            Int(_d, "Sweep Points", 0, 0, 1000);
            Bool(_d, "Sweep Time Auto", false);
            Time(_d, "Sweep Time", 0, 0, 100);
            Bool(_d, "SysDownConv", false);
            Enum(_d, "SystDownConvSideband", SideBandTypes.Lower);
            Enum(_d, "Themes", Types.Themes.Normal);
            Put(_d, new OnOffParameter(NameStrings.AutoLoadENR, OnOffValue.Off));
            Bool(_d, NameStrings.AutoScaling1, false);
            Bool(_d, NameStrings.AutoScaling2, false);
            Bool(_d, NameStrings.AutoScalingMeterView, false);
            Enum(_d, NameStrings.BWCC_Zoom, BWCCZoomEnum.Zoom2);
            Put(_d, new ListParameter(NameStrings.CalENRFrequencies, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Str(_d, NameStrings.CalENRModelID, string.Empty);
            Str(_d, NameStrings.CalENRSerialNumer, string.Empty);
            Put(_d, new ListParameter(NameStrings.CalENRValues, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Enum(_d, NameStrings.CalibrationType, Types.CalType.Internal);
            Bool(_d, NameStrings.ContinuousPkSearch, false);
            Rel(_d, NameStrings.DUTGain, 0, -100, 100);
            Double(_d, NameStrings.DUTInputMatch, 0, -1000, 1000);
            Rel(_d, NameStrings.DUTNoiseFigure, 0, -100, 100);
            Double(_d, NameStrings.DUTOutputMatch, 0, -1000, 1000);
            Enum(_d, NameStrings.DataDisplay, DataDisplay.ActiveOnly);
            Put(_d, new ListParameter(NameStrings.DisplayFreqList, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Int(_d, NameStrings.DisplayTablePosition, 0, 0, 1000);
            Enum(_d, NameStrings.ENRMode, ENRMode.Spot);
            Rel(_d, NameStrings.ENRUncertainty, 0, -100, 100);
            Bool(_d, NameStrings.FrequencyDiagramVisible, false);
            Enum(_d, NameStrings.FrequencyMode, FreqMode.Swept);
            Put(_d, new ListParameter(NameStrings.IFFrequencyList, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Put(_d, new ListParameter(NameStrings.IFUserFreqList, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Rel(_d, NameStrings.InstrGainUncertainty, 0, -100, 100);
            Double(_d, NameStrings.InstrInputMatch, 0, -1000, 1000);
            Rel(_d, NameStrings.InstrNoiseFigure, 0, -100, 100);
            Rel(_d, NameStrings.InstrNoiseFigureUncertainty, 0, -100, 100);
            Double(_d, NameStrings.LOPower, 0, -1000, 1000);
            Put(_d, new ListParameter(NameStrings.LOUserFreqList, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Enum(_d, NameStrings.Layout, NoiseFigureEnums.Layout.Graph);
            Bool(_d, NameStrings.LayoutAuto, false);
            Rel(_d, NameStrings.LossAfterDUTFixedValue, 0, -100, 100);
            Put(_d, new ListParameter(NameStrings.LossAfterDUTFrequencies, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Put(_d, new TemperatureParameter(NameStrings.LossAfterDUTTemperature, 296.5, 0, 30000));
            Put(_d, new ListParameter(NameStrings.LossAfterDUTValues, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Rel(_d, NameStrings.LossBeforeDUTFixedValue, 0, -100, 100);
            Put(_d, new ListParameter(NameStrings.LossBeforeDUTFrequencies, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Put(_d, new TemperatureParameter(NameStrings.LossBeforeDUTTemperature, 296.5, 0, 30000));
            Put(_d, new ListParameter(NameStrings.LossBeforeDUTValues, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Double(_d, NameStrings.MXAGainMeasUncert, 0, -1000, 1000);
            Bool(_d, NameStrings.MarkerTable, false);
            Put(_d, new OnOffParameter(NameStrings.MarkerYType, OnOffValue.Off));
            Double(_d, NameStrings.MaxUserCalAttenuation, 0, -1000, 1000);
            Put(_d, new ListParameter(NameStrings.MeasENRFrequencies, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Str(_d, NameStrings.MeasENRModelID, string.Empty);
            Str(_d, NameStrings.MeasENRSerialNumer, string.Empty);
            Put(_d, new ListParameter(NameStrings.MeasENRValues, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Put(_d, new ListParameter(NameStrings.MeasFreqList, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Bool(_d, NameStrings.MeasValid, false);
            Double(_d, NameStrings.MinUserCalAttenuation, 0, -1000, 1000);
            Bool(_d, NameStrings.NF2FPLicense, false);
            Bool(_d, NameStrings.NFEnrTableEditorState, false);
            Bool(_d, NameStrings.NFFreqTableEditorState, false);
            Bool(_d, NameStrings.NFLossTableEditorState, false);
            Bool(_d, NameStrings.NFManualCal, false);
            Bool(_d, NameStrings.NFManualMeas, false);
            Enum(_d, NameStrings.NFManualStatus, NFManualMode.ColdSource);
            Str(_d, NameStrings.NoiseFigureExtLOGpibAddress, string.Empty);
            Double(_d, NameStrings.NoiseSourceDUTMismatch, 0, -1000, 1000);
            Double(_d, NameStrings.NoiseSourceENRUncert, 0, -1000, 1000);
            Double(_d, NameStrings.NoiseSourceMXAMismatch, 0, -1000, 1000);
            Double(_d, NameStrings.NoiseSourceMatch, 0, -1000, 1000);
            Enum(_d, NameStrings.NoiseSourceModel, NoiseSourceModel.Agilent346A);
            Enum(_d, NameStrings.NoiseSourcePreference, NFNoiseSourceType.Auto);
            Time(_d, NameStrings.NoiseSourceSettlingTime, 0, 0, 100);
            Enum(_d, NameStrings.NoiseSourceState, NoiseSourceState.Normal);
            Put(_d, new OnOffParameter(NameStrings.OverlayedTraces, OnOffValue.Off));
            Enum(_d, NameStrings.PeakSearchType, PeakSearchType.Max);
            Put(_d, new ListParameter(NameStrings.RFUserFreqList, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Double(_d, NameStrings.RSSNoiseFigureUncertainty, 0, -1000, 1000);
            Bool(_d, NameStrings.RefTraceValid, false);
            Bool(_d, NameStrings.ResultsReady, false);
            Bool(_d, NameStrings.SNSTColdMode, false);
            Put(_d, new TemperatureParameter(NameStrings.SNSTColdValue, 296.5, 0, 30000));
            Bool(_d, NameStrings.ScaningExtLO, false);
            Int(_d, NameStrings.SelectedExtLOIndex, 0, 0, 1000);
            Enum(_d, NameStrings.SelectedFreqList, SelectedFreqList.IFFreqList);
            Enum(_d, NameStrings.SelectedTrace, NoiseFigureEnums.MarkerTraceEnum.Trace1);
            Bool(_d, NameStrings.ShowDutSetupDialog, false);
            Bool(_d, NameStrings.SourceConnectionValid, false);
            Double(_d, NameStrings.SpotENR, 0, -1000, 1000);
            Enum(_d, NameStrings.SpotENRMode, SpotENRMode.SpotENR);
            Put(_d, new TemperatureParameter(NameStrings.SpotTHot, 296.5, 0, 30000));
            Bool(_d, NameStrings.StripChartViewEnabled, false);
            Bool(_d, NameStrings.SysLOConnectionValid, false);
            Bool(_d, NameStrings.SysLOControlOnOff, false);
            Put(_d, new TemperatureParameter(NameStrings.TCold, 296.5, 0, 30000));
            Enum(_d, NameStrings.TColdMode, TColdMode.DefaultHot);
            Int(_d, NameStrings.TablePosition, 0, 0, 1000);
            // The graphs title a trace with its result's name in words (Noise Figure, Y Factor, ...).
            foreach (EnumParameter type in new[] { Enum(_d, NameStrings.Trace1DataType, NFTraceDataType.NoiseFigure), Enum(_d, NameStrings.Trace2DataType, NFTraceDataType.Gain) })
                foreach (EnumMemberInfo info in type.Members.GetEnumMemberInfo())
                    info.DisplayName = Agilent.SA.Utils.EnumUtils.GetGuiName((Enum)info.Member);
            Bool(_d, NameStrings.UncertaintyCalcAutomateSettings, false);
            Enum(_d, NameStrings.UncertaintyCalcDut, UncertaintyCalcDut.Amplifier);
            Enum(_d, NameStrings.UncertaintyCalcExtPreamp, UncertaintyCalcExtPreamp.Auto);
            Rel(_d, NameStrings.UncertaintyCalcExtPreampGain, 0, -100, 100);
            Double(_d, NameStrings.UncertaintyCalcExtPreampInputMatch, 0, -1000, 1000);
            Rel(_d, NameStrings.UncertaintyCalcExtPreampNF, 0, -100, 100);
            Rel(_d, NameStrings.UncertaintyCalcExtPreampNfeImprv, 0, -100, 100);
            Rel(_d, NameStrings.UncertaintyCalcInstrNfeImprovement, 0, -100, 100);
            Enum(_d, NameStrings.UncertaintyCalcInstrument, UncertaintyCalcInstrument.Auto);
            Freq(_d, NameStrings.UncertaintyCalcInstrumentFreq, 1e9, 10e6, 26.5e9);
            Enum(_d, NameStrings.UncertaintyCalcNoiseSource, UncertaintyCalcNoiseSource.A346A);
            Freq(_d, NameStrings.UncertaintyCalcNoiseSourceFreq, 1e9, 10e6, 26.5e9);
            Freq(_d, NameStrings.UncertaintyCalcSelectedFreq, 1e9, 10e6, 26.5e9);
            Bool(_d, NameStrings.UncertaintyCalcShowIntCalTrace, false);
            Bool(_d, NameStrings.UncertaintyCalcShowUncalTrace, false);
            Bool(_d, NameStrings.UncertaintyCalcShowUserCalTrace, false);
            Double(_d, NameStrings.UncertaintyCalcSweepParamLower, 0, -1000, 1000);
            Enum(_d, NameStrings.UncertaintyCalcSweepParamType, UncertaintyCalcSweepParamType.DutGain);
            Double(_d, NameStrings.UncertaintyCalcSweepParamUpper, 0, -1000, 1000);
            Int(_d, NameStrings.UncertaintyCalcSweepPoints, 0, 0, 1000);
            Bool(_d, NameStrings.UseCommonENRTable, false);
            Put(_d, new ListParameter(NameStrings.UserFrequencyList, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            Bool(_d, NameStrings.UserTColdFromSNS, false);
            Enum(_d, NameStrings.gainRefPosition, RefPosition.Bottom);
            Rel(_d, NameStrings.gainYRefValue, 0, -100, 100);
            // 5 dB a division: the DUT's gain (20 dB) within the gain scale.
            Rel(_d, NameStrings.gainYScalePerDiv, 5, -100, 100);
            Rel(_d, NameStrings.meterViewYRefValue, 0, -100, 100);
            Rel(_d, NameStrings.meterViewYScalePerDiv, 1, -100, 100);
            Enum(_d, NameStrings.noiseFactorRefPosition, RefPosition.Bottom);
            Double(_d, NameStrings.noiseFactorYRefValue, 0, -1000, 1000);
            Double(_d, NameStrings.noiseFactorYScalePerDiv, 1, -1000, 1000);
            Enum(_d, NameStrings.noiseFigureRefPosition, RefPosition.Bottom);
            Rel(_d, NameStrings.noiseFigureYRefValue, 0, -100, 100);
            Rel(_d, NameStrings.noiseFigureYScalePerDiv, 1, -100, 100);
            Enum(_d, NameStrings.pColdRefPosition, RefPosition.Bottom);
            Rel(_d, NameStrings.pColdYRefValue, 0, -100, 100);
            Rel(_d, NameStrings.pColdYScalePerDiv, 1, -100, 100);
            Enum(_d, NameStrings.pHotRefPosition, RefPosition.Bottom);
            Rel(_d, NameStrings.pHotYRefValue, 0, -100, 100);
            Rel(_d, NameStrings.pHotYScalePerDiv, 1, -100, 100);
            Enum(_d, NameStrings.tEffectiveRefPosition, RefPosition.Bottom);
            Put(_d, new TemperatureParameter(NameStrings.tEffectiveYRefValue, 296.5, 0, 30000));
            Put(_d, new TemperatureParameter(NameStrings.tEffectiveYScalePerDiv, 296.5, 0, 30000));
            Enum(_d, NameStrings.yFactorRefPosition, RefPosition.Bottom);
            Rel(_d, NameStrings.yFactorYRefValue, 0, -100, 100);
            Rel(_d, NameStrings.yFactorYScalePerDiv, 1, -100, 100);
            Enum(_d, Names.NFSysLOFreqMode, Types.ExtLOMode.Fixed);
            _d["LimitDisplay"] = new BooleanParameterArray("LimitDisplay", LimitCount, false);
            _d["LimitLower"] = Lists("LimitLower", LimitCount);
            _d["LimitUpper"] = Lists("LimitUpper", LimitCount);
            _d["LimitX"] = Lists("LimitX", LimitCount, () => new FrequencyParameter("Value", 0, 0, 1e12));
            _d["LimitTrace"] = new IntParameterArray("LimitTrace", LimitCount, 1, 1, TraceCount);
            _d["LimitType"] = new EnumParameterArray("LimitType", LimitCount, typeof(Types.LimitUpperLower), Types.LimitUpperLower.Upper);
            _d["MarkerState"] = new BooleanParameterArray("MarkerState", MarkerCount, false);
            _d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(NoiseFigureEnums.MarkerTraceEnum), NoiseFigureEnums.MarkerTraceEnum.Trace1);
            _d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerType), MarkerType.Normal);
            _d["MarkerXValue"] = new FrequencyParameterArray("MarkerXValue", MarkerCount, 1e9, -1e12, 1e12);
            _d["MarkerYValue"] = new DoubleParameterArray("MarkerYValue", MarkerCount, 0, -1e6, 1e6);
            // Each marker's reference is the next one (the last one's the first), as the graphs draw them; a marker turned
            // Delta turns its reference marker, if off, on where it stands, on its trace (Peak To Peak places its own), and
            // holds its offset from it.
            IntParameterArray references = new IntParameterArray("ReferenceTo", MarkerCount, 1, 1, MarkerCount);
            _d["ReferenceTo"] = references;
            EnumParameterArray markerTypes = (EnumParameterArray)_d["MarkerTypeEnum"];
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                references[m].Value = (m + 1) % MarkerCount + 1;
                markerTypes[m].AfterValueChanged += (s, e) => {
                    int r = references[m].Value - 1;
                    if (!MarkerType.Delta.Equals(markerTypes[m].Value) || r == m) return;
                    IFrequencyParameterArray x = (IFrequencyParameterArray)_d["MarkerXValue"];
                    double at = x[m].Value;
                    if (!((IBooleanParameterArray)_d["MarkerState"])[r].Value) {
                        ((IParameterArray)_d["MarkerTraceEnum"])[r].Value = ((IParameterArray)_d["MarkerTraceEnum"])[m].Value;
                        markerTypes[r].Value = MarkerType.Normal;
                        ((IBooleanParameterArray)_d["MarkerState"])[r].Value = true;
                        MarkerDataHandler.SetMarkerAbsXPosition(r, at);
                    }
                    MarkerDataHandler.SetMarkerAbsXPosition(m, at);
                };
            }
            _d[NameStrings.NoiseFigureExtLOAddressList] = new StringParameterArray(NameStrings.NoiseFigureExtLOAddressList, 8, string.Empty);
            _d[NameStrings.NoiseFigureExtLOManufactorList] = new StringParameterArray(NameStrings.NoiseFigureExtLOManufactorList, 8, string.Empty);
            _d[NameStrings.NoiseFigureExtLOModelList] = new StringParameterArray(NameStrings.NoiseFigureExtLOModelList, 8, string.Empty);
            _d[NameStrings.NoiseFigureExtLOSerialNumberList] = new StringParameterArray(NameStrings.NoiseFigureExtLOSerialNumberList, 8, string.Empty);
            _d[NameStrings.TraceDisplayState] = new BooleanParameterArray(NameStrings.TraceDisplayState, TraceCount, true);
            _d[NameStrings.TraceUpdateState] = new BooleanParameterArray(NameStrings.TraceUpdateState, TraceCount, true);
            _d[NameStrings.ViewBlankSelection] = new EnumParameterArray(NameStrings.ViewBlankSelection, TraceCount, typeof(ViewBlankSelections), ViewBlankSelections.TraceOn);

            foreach (string ctx in new[] { "IF", "LO" }) {
                Freq(_d, ctx + "FreqStart", 10e6, 10e6, 26.5e9);
                Freq(_d, ctx + "FreqStop", 3e9, 10e6, 26.5e9);
            }
            foreach (string ctx in new[] { "RF", "IF", "LO" })
                Freq(_d, ctx + "Span", 2.99e9, 0, 26.5e9);
            foreach (string name in new[] { "IFFixedFreqAmplifier", "IFFixedFreqDownConv", "IFFixedFreqUpConv", Names.NoiseFigureIFFixedFreqMultiStage })
                Freq(_d, name, 30e6, 10e6, 26.5e9);
            foreach (string name in new[] { "LOFixedFreqDownConv", "LOFixedFreqUpConv", Names.NoiseFigureLOFixedFreqMultiStage, Names.NoiseFigureLOFixedFreqFake })
                Freq(_d, name, 1e9, 10e6, 26.5e9);
            Enum(_d, "DUTSideband", SideBandTypes.Lower);
            // Settings with values of their own.
            Freq(_d, "RFFreqStart", 10e6, 10e6, 26.5e9);
            Freq(_d, "RFFreqStop", 3e9, 10e6, 26.5e9);
            Freq(_d, "RFCenterFreq", 1.505e9, 10e6, 26.5e9);
            Freq(_d, "Resolution Band Width", 4e6, 100e3, 8e6);
            Bool(_d, "Resolution Bandwidth Auto", true);
            Int(_d, "Sweep Points", 11, 2, 401);
            Int(_d, "Sweep Average Number", 10, 1, 1000);
            Time(_d, "Sweep Time", 0.1, 1e-3, 1000);
            Bool(_d, "Sweep Time Auto", true);
            Rel(_d, NameStrings.SpotENR, 15.2, -7, 50);
            Put(_d, new TemperatureParameter(NameStrings.SpotTHot, 9892.8, 0, 30000));
            Put(_d, new TemperatureParameter(NameStrings.TCold, 296.5, 0, 30000));
            Rel(_d, NameStrings.DUTNoiseFigure, 3, -100, 100);
            Rel(_d, NameStrings.DUTGain, 20, -100, 100);
            Rel(_d, NameStrings.InstrNoiseFigure, 12, -100, 100);
            Put(_d, new OnOffParameter("SourceState", OnOffValue.Off));
            Int(_d, "SelectedMarker", 1, 1, MarkerCount);
            Int(_d, "SelectedLimit", 0, 0, LimitCount - 1);
            Bool(_d, NameStrings.NF2FPLicense, false);
            Put(_d, new ListParameter(NameStrings.MeasFreqList, typeof(double), new FrequencyParameter("Value", 0, 0, 1e12)));
            for (int i = 0; i < TraceCount; i++)
                Put(_d, new NativeSingleListParameter("NFTrace" + (i + 1)));
            RememberPresets();

            ((IDataObject)_d["RFFreqStart"]).AfterValueChanged += (s, e) => Measure();
            ((IDataObject)_d["RFFreqStop"]).AfterValueChanged += (s, e) => Measure();
            ((IDataObject)_d["Sweep Points"]).AfterValueChanged += (s, e) => Measure();
            ((IDataObject)_d[NameStrings.DUTNoiseFigure]).AfterValueChanged += (s, e) => Measure();
            ((IDataObject)_d[NameStrings.DUTGain]).AfterValueChanged += (s, e) => Measure();
            Measure();
        }

        /// <summary>Locks the results while a view reads them.</summary>
        public object SyncRoot { get { return _syncRoot; } }

        /// <summary>Set when a new measurement is in; the view clears it once drawn.</summary>
        public bool ResultsUpdated { get; set; }

        public NoiseFigureReferenceTrace ReferenceTrace { get { return _reference ?? (_reference = new NoiseFigureReferenceTrace(this)); } }
        private NoiseFigureReferenceTrace _reference;

        /// <summary>The values of result trace 1 to 4 (noise figure, gain, Y factor, T effective) of the last measurement.</summary>
        public double[] TraceValues(int trace) {
            float[] values = ((NativeSingleListParameter)_d["NFTrace" + trace]).Value;
            return Array.ConvertAll(values, v => (double)v);
        }

        /// <summary>Carries the prompts and progress of the calibration and manual steps to the view.</summary>
        public NFDialogHelper DialogHelper { get; } = new NFDialogHelper();

        /// <summary>The noise figure uncertainty calculator (shown only with the two-frequency-point option).</summary>
        public INFUncertCalculator Calculator { get; } = new NFUncertCalculator();

        /// <summary>Re-resolves the settings that depend on each other.</summary>
        public NFDependencyResolver DependencyResolver { get; } = new NFDependencyResolver();

        /// <summary>Tests the results against the limit lines.</summary>
        public NFLimitHandler LimitHandler { get { return _limits ?? (_limits = new NFLimitHandler(this)); } }
        private NFLimitHandler _limits;

        /// <summary>Drives the external LOs of a frequency-converting DUT.</summary>
        public INoiseFigureExtLOController ExtLOController { get { return NoiseFigureMultiExtLOController.Instance; } }

        /// <summary>Reads the markers on the last results and runs their searches.</summary>
        public NoiseFigureMarkerDataHandler MarkerDataHandler { get { return _markers ?? (_markers = new NoiseFigureMarkerDataHandler(this)); } }
        private NoiseFigureMarkerDataHandler _markers;

        public ENRTableHandler ENR { get { return _enr ?? (_enr = new ENRTableHandler(_d)); } }
        private ENRTableHandler _enr;

        /// <summary>The frequencies of the last measurement.</summary>
        public double[] Frequencies { get; private set; }

        /// <summary>Measures once: the frequency list from the set start, stop and points, and at each
        /// frequency the noise figure (dB) and gain (dB) of the DUT in front of the analyzer
        /// (Friis: F = F_dut + (F_inst - 1) / G_dut). The DUT amplifier has its set gain at the middle of
        /// the measured band, 3 dB less at its edges (a band-pass seen across the band); the analyzer has its
        /// set noise figure at 0 Hz, rising 1 dB a GHz.</summary>
        public void Measure() {
            double start = ((IFrequencyParameter)_d["RFFreqStart"]).Value;
            double stop = ((IFrequencyParameter)_d["RFFreqStop"]).Value;
            int points = ((IIntParameter)_d["Sweep Points"]).Value;
            double nfDut = Math.Pow(10, ((IDoubleParameter)_d[NameStrings.DUTNoiseFigure]).Value / 10);
            double gainDb = ((IDoubleParameter)_d[NameStrings.DUTGain]).Value;
            double nfInstDb = ((IDoubleParameter)_d[NameStrings.InstrNoiseFigure]).Value;
            double enr = Math.Pow(10, ((IDoubleParameter)_d[NameStrings.SpotENR]).Value / 10);
            double[] freq = new double[points];
            double[] nf = new double[points], gain = new double[points], y = new double[points], teff = new double[points];
            double middle = (start + stop) / 2, half = Math.Max(1, Math.Abs(stop - start) / 2);
            for (int i = 0; i < points; i++) {
                freq[i] = points > 1 ? start + (stop - start) * i / (points - 1) : start;
                double off = (freq[i] - middle) / half;
                gain[i] = gainDb - 3 * off * off;
                double nfInst = Math.Pow(10, (nfInstDb + freq[i] / 1e9) / 10);
                double f = nfDut + (nfInst - 1) / Math.Pow(10, gain[i] / 10);
                nf[i] = 10 * Math.Log10(f);
                y[i] = 10 * Math.Log10((enr + f) / f);
                teff[i] = T0 * (f - 1);
            }
            lock (_syncRoot) {
                DependencyResolver.Resolved();
                Frequencies = freq;
                // The frequencies the results are shown at.
                ((IListParameter)_d[NameStrings.DisplayFreqList]).Value = new SAListValue<double>(freq);
                ((NativeSingleListParameter)_d["NFTrace1"]).Value = Array.ConvertAll(nf, v => (float)v);
                ((NativeSingleListParameter)_d["NFTrace2"]).Value = Array.ConvertAll(gain, v => (float)v);
                ((NativeSingleListParameter)_d["NFTrace3"]).Value = Array.ConvertAll(y, v => (float)v);
                ((NativeSingleListParameter)_d["NFTrace4"]).Value = Array.ConvertAll(teff, v => (float)v);
                SAListParameterArray<double> results = (SAListParameterArray<double>)_d["ResultTraceArray"];
                results[0].Value = nf; results[1].Value = gain; results[2].Value = y; results[3].Value = teff;
                ((SAListParameter<double>)_d[NameStrings.NfigMeterTrace]).Value = nf;
                ((IBooleanParameter)_d[NameStrings.ResultsReady]).Value = true;
                ((IBooleanParameter)_d[NameStrings.MeasValid]).Value = true;
                ResultsUpdated = true;
            }
        }

        /// <summary>Whether a frequency of the measurement list (or, for the calibration, of the
        /// calibration range) is above the low band (3.6 GHz).</summary>
        public bool AnyHighBandFreqsInMeasList(bool forCalibration) {
            double stop = ((IFrequencyParameter)_d["RFFreqStop"]).Value;
            return stop > 3.6e9;
        }

        /// <summary>Calibrate Now: the user calibration is made and applied.</summary>
        public void DoCalibrateNow() {
            ((IOnOffParameter)_d["ApplyCal"]).Value = OnOffValue.On;
            Measure();
        }

        public void DoDeleteUserCal() {
            ((IOnOffParameter)_d["ApplyCal"]).Value = OnOffValue.Off;
        }

        public void DoManualCalNow() {
            ((IBooleanParameter)_d[NameStrings.NFManualCal]).Value = true;
            DoCalibrateNow();
            ((IBooleanParameter)_d[NameStrings.NFManualCal]).Value = false;
        }

        public void DoManualMeas(bool on) {
            ((IBooleanParameter)_d[NameStrings.NFManualMeas]).Value = on;
            if (on) Measure();
        }

        public void DoOptimisePreselector() {
            Measure();
        }

        /// <summary>Deletes the selected limit line: its points are cleared and it is no longer shown.</summary>
        public void DoDeleteLimit() {
            DeleteLimit(((IIntParameter)_d["SelectedLimit"]).Value);
        }

        public void DoDeleteAllLimits() {
            for (int i = 0; i < LimitCount; i++) DeleteLimit(i);
        }

        private void DeleteLimit(int index) {
            foreach (string name in new[] { "LimitX", "LimitUpper", "LimitLower" })
                ((IDataObject)((IListParameterArray)_d[name])[index]).Value = new double[0];
            ((IBooleanParameterArray)_d["LimitDisplay"])[index].Value = false;
        }
    }
}
