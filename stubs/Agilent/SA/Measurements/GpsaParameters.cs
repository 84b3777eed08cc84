// Stand-in for the host's swept SA state: every setting the presentation reads from the
// measurement's data dictionary, with the type it casts to, its preset value and limits; the
// parameter groups; and the platform database of the plain stand-in analyzer (no options).
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    /// <summary>
    /// Builds the swept analyzer's settings as parameters in a measurement's data dictionary. Fill
    /// registers each one with its preset value and limits through the Put helpers, then builds the
    /// parameter groups. It wires AfterValueChanged handlers so related values follow each other:
    /// span, RBW and sweep time; the total attenuation; the shown "UI" frequencies; the view; and
    /// the Auto/Man rules. RememberPresets runs last and snapshots every value, including each
    /// element of a parameter array, so that Preset can later write them back.
    /// CreatePlatformDatabase returns fixed option flags and limits.
    /// </summary>
    internal static class GpsaParameters {
        public const double MinFrequency = -80e6;
        public const double MaxFrequency = 26.5e9;
        private const double FullSpanStart = 10e6;

        // Preset values, kept per dictionary so Restore Meas Defaults can put them back.
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IDataDictionary, Dictionary<IDataObject, object>> Presets =
            new System.Runtime.CompilerServices.ConditionalWeakTable<IDataDictionary, Dictionary<IDataObject, object>>();

        public static Hashtable CreatePlatformDatabase() {
            Hashtable p = new Hashtable();
            foreach (string key in new[] {
                "External1 Trigger Available", "External2 Trigger Available", "Line Trigger Available",
                "Periodic Timer Available", "RFBurst Trigger Available", "Video Trigger Available",
                "Trig Auto-Holdoff Available", "GateSourceVideoAvail", "LOCanSweep", "SweepSetupAvailable",
                "SingleAttenuator", "Electrical Atten", "PrefilterAvail" })
                p[key] = true;
            foreach (string key in new[] {
                "External3 Trigger Available", "External4 Trigger Available", "Pxi Backplane Trigger Available",
                "RFBurst Trigger Rel Available", "PreselHwExists", "EMCSupportAvail", "PhaseNoiseOptAvail",
                "SteppedBucketsAvailable", "ADCDitherHighAvail", "WideZerospanAvailable", "SupportPeakToMeanRatioSet",
                "FmtTqtAvailable", "Internal Trigger Available", "Protocol Event Available",
                "Protocol ChanDetection Event Available", "Protocol FrameAligned Event Available", "RFInputPowerRangingExists",
                "HighPowerRFIOAvailable", "External1 Trigger Pulse Set" })
                p[key] = false;
            p["PreampMaxFreq"] = 3.6e9;
            p["PreampLowBandMaxFreq"] = 3.6e9;
            p["ElectricalAttenMaxFreq"] = 3.6e9;
            p["MaxIFBW"] = 25e6;
            p["FftWidths"] = new List<double> { 4.11e3, 10.05e3, 167.4e3, 411.9e3, 7.99e6, 10e6, 25e6 };
            p["LOMapping"] = null;
            p["WBDIFAvailable"] = false;
            p["AuxWBDIFAvailable"] = false;
            p["IfPathSelectable"] = false;
            return p;
        }

        public static void Fill(GPSAMeasurement meas, IDataDictionary d, Hashtable groups) {
            int traces = GPSAMeasurement.TraceCount;
            GPSA.GpsaEngine engine = meas.Engine;
            d["NUM_TRACES"] = traces;
            d["NUM_SPECTRUM_TRACES"] = traces;
            d["GpsaDataInjector"] = new GpsaDataInjector();
            d["SupportedInputs"] = new SupportedInputParameter(false);
            Hashtable paths = new Hashtable();
            foreach (MicrowavePathEnum path in new[] { MicrowavePathEnum.LowNoisePath, MicrowavePathEnum.MicrowavePreselectorBypass, MicrowavePathEnum.FullBypass })
                paths[path] = false;
            d["Microwave Path Implemented"] = paths;

            // Frequency: center/span/start/stop kept consistent by the frequency group.
            FrequencyParameter center = Freq(d, "Center Frequency", 13.255e9, MinFrequency + FrequencyGroup.MinSpan / 2, MaxFrequency - FrequencyGroup.MinSpan / 2);
            FrequencyParameter span = Freq(d, "Span", MaxFrequency - FullSpanStart, 0, MaxFrequency - MinFrequency);
            FrequencyParameter start = Freq(d, "Start Frequency", FullSpanStart, MinFrequency, MaxFrequency);
            FrequencyParameter stop = Freq(d, "Stop Frequency", MaxFrequency, MinFrequency, MaxFrequency);
            FrequencyGroup freq = new FrequencyGroup(center, span, start, stop);
            groups["FreqGroup"] = freq;
            FrequencyParameter offset = Freq(d, "Frequency Offset", 0, -500e9, 500e9);
            foreach (FrequencyParameter raw in new[] { center, start, stop }) Shown(d, raw, offset);
            // The traces are swept at the frequencies shown (offset included); auto tune sets the analyzer's own.
            freq.PeakFrequency = () => (engine.FindPeak(1, double.NegativeInfinity, double.PositiveInfinity, new PeakCriteria()) ?? center.Value + offset.Value) - offset.Value;
            Freq(d, "Center Frequency Step", 2.649e9, -MaxFrequency, MaxFrequency);
            Bool(d, "Center Frequency Step State", true);
            Freq(d, "LastSpan", span.Value, 0, MaxFrequency - MinFrequency);
            Bool(d, "CenterSpanMode", true);
            Bool(d, "ZeroSpanBoolean", false);
            Enum(d, "X Axis Scale", XAxisScale.Linear);
            Freq(d, "ExtMixFreqLimits", MaxFrequency, 0, 1.1e12);
            Bool(d, "SourceTrackingEnabled", false);
            groups["SpanGroup"] = new SpanGroup(span, (IBooleanParameter)d["ZeroSpanBoolean"], (IFrequencyParameter)d["LastSpan"],
                Double(d, "SpanRbwRatio", 106, 2, 10000), Bool(d, "SpanRbwRatioMode", true), MaxFrequency - FullSpanStart) {
                Center = center, FullSpanCenter = (FullSpanStart + MaxFrequency) / 2 };

            // Bandwidth, sweep time and points: RBW and sweep time follow the span in auto.
            BandGroup band = new BandGroup(d);
            groups["BandGroup"] = band;
            IntParameter points = Int(d, "Sweep Points", 1001, 1, 100001);
            TimeParameter sweepTime = Time(d, "Sweep Time", 0.0689, 1e-6, 6000);
            BooleanParameter sweepTimeAuto = Bool(d, "Sweep Time Auto", true);
            SweepTimePtsGroup timePts = new SweepTimePtsGroup(points, sweepTime, sweepTimeAuto);
            groups["SweepTimePtsGroup"] = timePts;
            SpanGroup spanGroup = (SpanGroup)groups["SpanGroup"];
            EventHandler couple = (s, e) => {
                band.UpdateAutoRbw(span.Value, spanGroup.SpanRbwRatio.Value);
                timePts.UpdateAutoTime(span.Value, band.Rbw.Value);
            };
            span.AfterValueChanged += couple;
            band.Rbw.AfterValueChanged += (s, e) => timePts.UpdateAutoTime(span.Value, band.Rbw.Value);
            band.RbwMode.AfterValueChanged += couple;
            sweepTimeAuto.AfterValueChanged += couple;
            spanGroup.SpanRbwRatio.AfterValueChanged += couple;
            couple(null, EventArgs.Empty);
            d["RbwMode"] = band.RbwMode;
            groups["SweepTypeGroup"] = new SweepTypeGroup(d);

            // Traces, detectors, markers, peak search.
            UserTraceGroup userTraces = new UserTraceGroup(d, engine);
            groups["UserTraceGroup"] = userTraces;
            groups["DetectorGroup"] = new DetectorParamGroup(d, traces);
            MarkerGroup markers = new MarkerGroup(d, traces);
            groups["MarkerGroup"] = markers;
            groups["MarkerToGroup"] = new MarkerToGroup(d, markers, engine);
            groups["MarkerFuncGroup"] = new MarkerFuncGroup(d, markers);
            groups["PeakSearchGroup"] = new PeakSearchGroup(d, markers, engine);
            groups["MAMMarkerGroup"] = new MaMarkerGroup(() => engine.UpdateMarkers());
            d["MarkerY"] = new MarkerYParameterArray("MarkerY", MarkerGroup.Count, 0, -1000, 1000);
            d["MarkerTableY"] = new MarkerYParameterArray("MarkerTableY", MarkerGroup.Count, 0, -1000, 1000);
            d["MarkerXAnnot"] = new TimeFreqParameterArray("MarkerXAnnot", MarkerGroup.Count, 0, -1e12, 1e12);
            d["MarkerYContainer"] = new SwitchableParameterArray();
            Int(d, "MarkerYType", 0, 0, 1);
            d["CoupleMarkers"] = markers.MarkerCoupledState;
            d["MarkerTypeEnum"] = markers.MarkerModes;
            d["MarkerTraceEnum"] = markers.MarkerTrace;
            d["ReferenceTo"] = markers.RefMarker;
            d["DetectorAutoAllTraces"] = new ImmediateAction("DetectorAutoAllTraces", new Action(() => SetAll((IBooleanParameterArray)d["Detector Auto"], true)));
            d["DetectorAveragePreset"] = new ImmediateAction("DetectorAveragePreset", new Action(() => SetEach((IEnumParameterArray)d["Detector"], Detector.Peak, Detector.Average, Detector.NegativePeak)));
            d["DetectorSamplePreset"] = new ImmediateAction("DetectorSamplePreset", new Action(() => SetEach((IEnumParameterArray)d["Detector"], Detector.Peak, Detector.Sample, Detector.NegativePeak)));
            Bool(d, "ContinuousPeakDisplay", false);
            Bool(d, "CoupleTraceMarker", false);
            Bool(d, "SigID", false);
            Enum(d, "SigIDMode", SigIDMode.Time);
            // One entry a row of the peak table (ten rows).
            d["PeakListX"] = new TimeFreqParameterArray("PeakListX", 10, 0, -1e12, 1e12);
            d["PeakListY"] = new AmplitudeParameterArray("PeakListY", 10, -200, -1000, 1000);
            d["PeakListDeltaLimit"] = new DoubleParameterArray("PeakListDeltaLimit", 10, 0, -1000, 1000);
            Bool(d, "PeakTableState", false);
            Bool(d, "PeakTableOn", false);
            Bool(d, "DeltaToLimitOn", false);
            Enum(d, "DeltaLimitLine", DeltaToLimitLine.Limit1);
            d["Impedance"] = new ImpedanceParameter("Impedance", 50, 50, 75);

            // Amplitude.
            // The reference level is one setting: the amplitude panel's Y reference value is the display's reference level.
            d["YRefValue"] = Amp(d, "ReferenceLevel", 0, -170, 30);
            Rel(d, "ReferenceLevelOffset", 0, -327.6, 327.6);
            Rel(d, "YScalePerDiv", 10, 0.1, 20);
            d["Y Scale Type"] = new ScaleTypeEnumParam("Y Scale Type", ScaleType.Log);
            d["Y Axis Unit"] = new AmplitudeUnitParameter("Y Axis Unit", AntennaAmplitudeUnit.DBm);
            Enum(d, "AmpcorAntennaFactorState", AntennaUnit.None);
            RelativeAmplitudeParameter mechAtten = Rel(d, "Mechanical Atten", 10, 0, 70);
            Rel(d, "Mechanical Atten Step Size", 10, 2, 10);
            // No auto-ranging input hardware here; the sweep is not paused.
            Bool(d, "IsAutoRangingEquipped", false);
            Bool(d, "m_isPausing", false);
            Enum(d, "MechanicalAttenStepEnum", MechAttenStep.Ten);
            RelativeAmplitudeParameter elecAtten = Rel(d, "Electrical Atten", 0, 0, 24);
            BooleanParameter elecAttenOn = Bool(d, "Electrical Atten State", false);
            RelativeAmplitudeParameter totalAtten = Rel(d, "TotalAtten", 10, 0, 94);
            // The total attenuation is the mechanical one plus the electrical one while that is on.
            EventHandler atten = (s, e) => totalAtten.Value = mechAtten.Value + (elecAttenOn.Value ? elecAtten.Value : 0);
            mechAtten.AfterValueChanged += atten;
            elecAtten.AfterValueChanged += atten;
            elecAttenOn.AfterValueChanged += atten;
            Bool(d, "TenDbStepOnly", false);
            Amp(d, "Max Mixer Level", -10, -50, -10);
            Enum(d, "Max Mixer Level Rule", MaxMixerLevelRule.Normal);
            Rel(d, "Mixer Level Offset", 0, -30, 30);
            Enum(d, "Pre-Adjust Atten", PreAdjustAttenMethod.Off);
            Amp(d, "RangeInDbm", 0, -170, 30);
            Rel(d, "Peak To Mean Ratio For Standard", 0, 0, 100);
            Bool(d, "Internal Preamp", false);
            Enum(d, "Internal Preamp Band", PreampBand.LowBand);
            d["Internal Preamp Mode"] = new PreampModeEnumParam("Internal Preamp Mode", PreampMode.Off);
            Freq(d, "PreampMaxFreq", 3.6e9, 0, MaxFrequency);
            Freq(d, "Preselector Adjust", 0, -500e6, 500e6);
            d["Preselector Center"] = new ImmediateAction("Preselector Center", new Action(() => { }));
            Bool(d, "IsBandZero", true);
            Int(d, "Bandlock", 0, 0, 10);
            Bool(d, "PerMHzState", false);
            Enum(d, "Microwave Path Control", MicrowavePathEnum.Standard);
            Rel(d, "ExtGainBtsDb", 0, -100, 100);
            Rel(d, "ExtGainMsDb", 0, -100, 100);
            Rel(d, "ExtGainPreampDb", 0, -100, 100);
            FromSystem(d, "Input Port");
            Enum(d, "RF Signal Input", SignalInput.RF);
            FromSystem(d, "BBIQ SignalInput");
            Enum(d, "BBIQ I Range", BbiqGainRange.Zero);
            Enum(d, "BBIQ Q Range", BbiqGainRange.Zero);
            d["BBIQ Range Auto"] = new OnOffParameter("BBIQ Range Auto", OnOffValue.On);
            Rel(d, "BBIQ ExtIGain", 0, -100, 100);
            Rel(d, "BBIQ ExtQGain", 0, -100, 100);
            Bool(d, "IFGain", false);
            Bool(d, "IFGainAuto", true);
            d["Swept IF Gain"] = new SweptIFGainEnumParam("Swept IF Gain", LowHigh.Low);
            Bool(d, "Swept IF Gain Auto", true);
            d["FftIFGain"] = new FftIFGainEnumParam("FftIFGain", FftIfGainUI.Autorange);
            Bool(d, "FftIFGainAuto", true);
            d["Adc Dither"] = new AdcDitherEnumParam("Adc Dither", OnOffHighAuto.Off);
            Bool(d, "Adc Dither Auto", true);
            Bool(d, "IF Dithering", false);
            Bool(d, "Image Protection", false);
            Put(d, new EnumParameter<RadioDevice>("Radio Device", RadioDevice.Bts));

            // Meas setup: averaging, noise, phase noise, demod.
            Int(d, "Average Number", 100, 1, 20001);
            Int(d, "Average Counter", 0, 0, 20001);
            Bool(d, "Average State", false);
            Enum(d, "Average Type", AverageType.Log);
            Bool(d, "Average Type Auto", true);
            Bool(d, "NdBState", false);
            Rel(d, "NdBValue", -3, -100, -0.01);
            Int(d, "Phase Noise Opt", 0, 0, 4);
            Bool(d, "Phase Noise Opt Auto", true);
            d["NoiseCorrections"] = new OnOffParameter("NoiseCorrections", OnOffValue.Off);
            d["PhaseNoiseCompensation"] = new OnOffParameter("PhaseNoiseCompensation", OnOffValue.Off);
            Enum(d, "NoiseCorrectionsGui", FullAdaptiveOff.Off);
            d["NoiseSourceState"] = new OnOffParameter("NoiseSourceState", OnOffValue.Off);
            Enum(d, "NoiseSourceType", NoiseSourceEnumType.Normal);
            Bool(d, "ACPEnhancedDynamicRange", false);
            Bool(d, "ADemodExists", false);
            Enum(d, "DemodType", DemodType.Off);
            Enum(d, "Demod Type", DemodType.Off);
            Time(d, "DemodTime", 0.5, 0, 1000);
            Freq(d, "AMChannelBW", 100e3, 1, 8e6);
            Freq(d, "FMChannelBW", 100e3, 1, 8e6);
            Freq(d, "PMChannelBW", 100e3, 1, 8e6);
            Enum(d, "Deemphasis", Deemphasis.Off);
            Enum(d, "RtsaVirtualMeas", RtsaVirtualMeas.SpectrumAnalysis);
            Bool(d, "LegacyUseDefaultString", true);
            Str(d, "LegacyModelString", string.Empty);
            FromSystem(d, "Themes");

            // Views, display lines and trace zoom / zone span.
            Enum(d, "ViewType", GpsaViewType.Default);
            Enum(d, "ViewMenu", GpsaViewMenu.Standard);
            Enum(d, "TraceSelectionAxisType", TraceSelectionAxisType.Frequency);
            foreach (string name in new[] {
                "LimitsTableEditorState", "AmpcorTableEditorState", "MPAdapterAmpcorTableEditorState", "ZoneSpanZoomWindowOn",
                "Recall", "ZoneSpanDisplayUpdate", "ZoneSpanDisconnectEvents", "ZoneSpanForceUpdate", "TraceZoomWindowActive",
                "TraceZoom", "ZoneSpanViewOn", "SpectrogramResultState", "PreviewZoneSpanViewOnState", "PreviewZoneSpanZoomWindowOnState",
                "SelectSourceViewState", "SourceCalcViewState", "EscCalculatingOpenShort", "EscOpenCalcActive", "EscShortCalcActive",
                "Restart", "DisplayEnable", "MarkerCoupledState", "ExtMixViewState" })
                if (d[name] == null) Bool(d, name, name == "DisplayEnable");
            Int(d, "SourceOrder", 0, 0, 64);
            Int(d, "SourceOrderSelected", 0, 0, 64);
            Freq(d, "TraceZoomCF", center.Value, MinFrequency, MaxFrequency);
            Freq(d, "TraceZoomSpan", span.Value / 10, 0, MaxFrequency);
            Time(d, "TraceZoomCenterTime", 0, 0, 6000);
            Time(d, "TraceZoomTime", 0, 0, 6000);
            Int(d, "TraceZoomPoints", 1001, 1, 100001);
            Freq(d, "ZoneCenter", center.Value, MinFrequency, MaxFrequency);
            Freq(d, "ZoneSpan", span.Value / 10, 0, MaxFrequency);
            d["Defined Line Array"] = new AmplitudeParameterArray("Defined Line Array", 4, -25, -1000, 1000);
            d["Defined Line State Array"] = new BooleanParameterArray("Defined Line State Array", 4, false);
            d["Frequency Line Array"] = new FrequencyParameterArray("Frequency Line Array", 4, center.Value, MinFrequency, MaxFrequency);
            d["Frequency Line State Array"] = new BooleanParameterArray("Frequency Line State Array", 4, false);
            d["Time Line Array"] = new TimeParameterArray("Time Line Array", 4, 0, 0, 6000);
            d["Time Line State Array"] = new BooleanParameterArray("Time Line State Array", 4, false);
            // The selected display, frequency and time line: 0 to 3 (line 1 to 4).
            Int(d, "SelectedDisplayLine", 0, 0, 3);
            Int(d, "SelectedFreqLine", 0, 0, 3);
            Int(d, "SelectedTimeLine", 0, 0, 3);
            d["TraceMarkers"] = new IntParameterArray("TraceMarkers", 2, 1, 1, MarkerGroup.Count);
            d["TraceMarkerTimeUIs"] = new TimeParameterArray("TraceMarkerTimeUIs", 2, 0, 0, 6000);
            d["TraceNumberDisplayTraces"] = new IntParameterArray("TraceNumberDisplayTraces", 2, 1, 1, traces);
            Int(d, "SpectrogramRefHuePosition", 100, 0, 100);
            Int(d, "SpectrogramBottomHuePosition", 0, 0, 100);
            Double(d, "SpectrogramHue", 0, 0, 360);
            d["SpectrogramAutoAdjustHuePosition"] = new ImmediateAction("SpectrogramAutoAdjustHuePosition", new Action(() => { }));

            // Limits and amplitude corrections.
            int limits = 6;
            Bool(d, "LimitTest", false);
            d["LimitDisplay"] = new BooleanParameterArray("LimitDisplay", limits, false);
            d["LimitTrace"] = new IntParameterArray("LimitTrace", limits, 1, 1, traces);
            d["LimitType"] = new EnumParameterArray("LimitType", limits, typeof(LimitUpperLower), LimitUpperLower.Upper);
            d["LimitMarginState"] = new BooleanParameterArray("LimitMarginState", limits, false);
            d["LimitMarginVal"] = new RelativeAmplitudeParameterArray("LimitMarginVal", limits, 0, -40, 40);
            d["LimitRelToCF"] = new BooleanParameterArray("LimitRelToCF", limits, false);
            d["LimitRelToRL"] = new BooleanParameterArray("LimitRelToRL", limits, false);
            d["LimitAmplitudeInterpolate"] = new EnumParameterArray("LimitAmplitudeInterpolate", limits, typeof(EnumLogLin), EnumLogLin.Logarithmic);
            d["LimitControlInterpolate"] = new EnumParameterArray("LimitControlInterpolate", limits, typeof(EnumLogLin), EnumLogLin.Linear);
            d["LimitXOffset"] = new TimeFreqParameterArray("LimitXOffset", limits, 0, -500e9, 500e9);
            d["LimitYOffset"] = new RelativeAmplitudeParameterArray("LimitYOffset", limits, 0, -327.6, 327.6);
            d["LimitX"] = Lists("LimitX", limits);
            d["LimitUpper"] = Lists("LimitUpper", limits, () => new AmplitudeParameter("Value", 0, -1e12, 1e12));
            d["LimitLower"] = Lists("LimitLower", limits, () => new AmplitudeParameter("Value", 0, -1e12, 1e12));
            d["LimitComment"] = Texts("LimitComment", "Comment", limits);
            d["LimitDescription"] = Texts("LimitDescription", "Description", limits);
            Int(d, "SelectedLimit", 1, 1, limits);
            Enum(d, "LimitXUnits", Agilent.SA.Types.TimeFrequencyUnit.Frequency);
            Bool(d, "ChangeXAxisUnitsCheckBoxChecked", false);
            d["AmpcorX"] = Lists("AmpcorX", 4);
            d["AmpcorY"] = Lists("AmpcorY", 4);
            d["MPAdapterAmpcorX"] = Lists("MPAdapterAmpcorX", 4);
            d["MPAdapterAmpcorY"] = Lists("MPAdapterAmpcorY", 4);
            Int(d, "AmpcorSelected", 1, 1, 4);
            d["AmpcorLLAllowed"] = true;
            Int(d, "MPAdapterAmpcorSelected", 1, 1, 4);

            // Measure at marker.
            Bool(d, "MAMCenterPresel", false);
            Enum(d, "MAMCoupling", OnOffValue.Off);
            d["MAMDetDwell"] = new TimeParameterArray("MAMDetDwell", 3, 0.2, 1e-6, 100);
            d["MAMDetector"] = new EnumParameterArray("MAMDetector", 3, typeof(DetectorMAM), DetectorMAM.Peak);
            Enum(d, "MAMPosition", LeftRight.Right);
            Bool(d, "MAMWindow", false);

            FillTrigger(d);
            FillGate(d);
            FillFmt(d);
            FillModeAndStandards(d);
            FollowViews(d);
            FollowCouplings(d, span, band);
            RememberPresets(d);
        }

        /// <summary>
        /// The view the measurement shows: an open table editor, source window or result table
        /// takes the screen, else the view the View menu picks (full screen keeps the last one);
        /// the view's own states follow it.
        /// </summary>
        private static void FollowViews(IDataDictionary d) {
            IEnumParameter view = (IEnumParameter)d["ViewType"];
            IEnumParameter menu = (IEnumParameter)d["ViewMenu"];
            string[] states = { "LimitsTableEditorState", "AmpcorTableEditorState", "MPAdapterAmpcorTableEditorState",
                "SelectSourceViewState", "SourceCalcViewState", "PeakTableOn", "MarkerTableState" };
            GpsaViewType[] views = { GpsaViewType.LimitTableEdit, GpsaViewType.AmpcorTableEdit, GpsaViewType.MPAdapterAmpcorTableEdit,
                GpsaViewType.EscSelectSource, GpsaViewType.EscOSCalc, GpsaViewType.PeakTable, GpsaViewType.MarkerTable };
            GpsaViewType menuView = GpsaViewType.Default;
            EventHandler update = (s, e) => {
                switch ((GpsaViewMenu)menu.Value) {
                    case GpsaViewMenu.Standard: menuView = GpsaViewType.Default; break;
                    case GpsaViewMenu.Spectrogram: menuView = GpsaViewType.Spectrogram; break;
                    case GpsaViewMenu.TraceZoom: menuView = GpsaViewType.TraceZoom; break;
                    case GpsaViewMenu.ZoneSpan: menuView = GpsaViewType.ZoneSpan; break;
                }
                GpsaViewType next = menuView;
                for (int i = states.Length - 1; i >= 0; i--)
                    if (((IBooleanParameter)d[states[i]]).Value) next = views[i];
                if (!view.Value.Equals(next)) view.Value = next;
            };
            menu.AfterValueChanged += update;
            foreach (string state in states) ((IBooleanParameter)d[state]).AfterValueChanged += update;
            view.AfterValueChanged += (s, e) => {
                ((IBooleanParameter)d["SpectrogramResultState"]).Value = view.Value.Equals(GpsaViewType.Spectrogram);
                ((IBooleanParameter)d["TraceZoom"]).Value = view.Value.Equals(GpsaViewType.TraceZoom);
                ((IBooleanParameter)d["ZoneSpanViewOn"]).Value = view.Value.Equals(GpsaViewType.ZoneSpan);
            };
        }

        /// <summary>
        /// The Auto/Man settings: CF Step in auto is a tenth of the span (a quarter of the RBW in
        /// zero span); the attenuation in auto brings a signal at the reference level to the max
        /// mixer level (in whole steps); the auto choices of the Meas Setup panels are their preset
        /// values.
        /// </summary>
        private static void FollowCouplings(IDataDictionary d, IFrequencyParameter span, BandGroup band) {
            Action step = Auto((IDataObject)d["Center Frequency Step"], (IBooleanParameter)d["Center Frequency Step State"],
                () => span.Value > 0 ? span.Value / 10 : band.Rbw.Value / 4);
            span.AfterValueChanged += (s, e) => step();
            band.Rbw.AfterValueChanged += (s, e) => step();
            IDoubleParameter refLevel = (IDoubleParameter)d["ReferenceLevel"], mixer = (IDoubleParameter)d["Max Mixer Level"];
            IDoubleParameter atten = (IDoubleParameter)d["Mechanical Atten"], attenStep = (IDoubleParameter)d["Mechanical Atten Step Size"];
            Action attenAuto = Auto(atten, (IBooleanParameter)d["Mechanical Atten Auto"], () => System.Math.Max(atten.MinValue,
                System.Math.Min(atten.MaxValue, System.Math.Ceiling((refLevel.Value - mixer.Value) / attenStep.Value) * attenStep.Value)));
            foreach (IDataObject p in new IDataObject[] { refLevel, mixer, attenStep }) p.AfterValueChanged += (s, e) => attenAuto();
            foreach (string name in new[] { "Average Type", "Swept IF Gain", "FftIFGain", "Adc Dither", "Phase Noise Opt" }) {
                IDataObject value = (IDataObject)d[name];
                object preset = value.Value;
                Auto(value, (IBooleanParameter)d[name == "FftIFGain" ? "FftIFGainAuto" : name + " Auto"], () => preset);
            }
        }

        // The "... UI" frequency the panels and the measurement bar show and take: the analyzer's
        // frequency plus the frequency offset, within the analyzer's limits shifted by the offset.
        // Every stand-in that has a "... UI" frequency couples it here.
        internal static void Shown(IDataDictionary d, FrequencyParameter raw, IFrequencyParameter offset) {
            FrequencyParameter ui = Freq(d, raw.Name + " UI", raw.Value + offset.Value, raw.MinValue + offset.Value, raw.MaxValue + offset.Value);
            bool busy = false;
            EventHandler fromRaw = (s, e) => {
                if (busy) return;
                busy = true;
                try {
                    ui.MinValue = raw.MinValue + offset.Value;
                    ui.MaxValue = raw.MaxValue + offset.Value;
                    ui.Value = raw.Value + offset.Value;
                } finally {
                    busy = false;
                }
            };
            raw.AfterValueChanged += fromRaw;
            offset.AfterValueChanged += fromRaw;
            ui.AfterValueChanged += (s, e) => {
                if (busy) return;
                busy = true;
                try {
                    raw.Value = ui.Value - offset.Value;
                } finally {
                    busy = false;
                }
                fromRaw(s, e);
            };
        }

        // While auto is on the value follows the rule (the returned action applies it again); a
        // value set by anything else (an entry, a choice, a marker function) turns auto off.
        private static Action Auto(IDataObject value, IBooleanParameter auto, Func<object> rule) {
            bool applying = false;
            Action apply = () => {
                if (!auto.Value) return;
                applying = true;
                try {
                    value.Value = rule();
                } finally {
                    applying = false;
                }
            };
            value.DataTouched += (s, e) => { if (!applying) auto.Value = false; };
            auto.AfterValueChanged += (s, e) => apply();
            apply();
            return apply;
        }

        /// <summary>Every parameter back to the value it had when the measurement was built.</summary>
        public static void Preset(IDataDictionary d) {
            Dictionary<IDataObject, object> presets;
            if (!Presets.TryGetValue(d, out presets)) return;
            foreach (KeyValuePair<IDataObject, object> p in presets) p.Key.Value = p.Value;
        }

        internal static void FillTrigger(IDataDictionary d) {
            Enum(d, "TriggerSource", TriggerSource.Free);
            foreach (string source in new[] { "Video", "Line", "External1", "External2", "External3", "External4", "RFBurst", "Periodic Timer" }) {
                if (source == "Video") Amp(d, "Video Trigger Level", -25, -170, 30);
                else if (source.StartsWith("External")) Amp(d, source + " Trigger Level", 1.2, -5, 5).Unit = "V";
                else if (source == "Line") Double(d, "Line Trigger Level", 0, -5, 5);
                if (source != "Periodic Timer") {
                    Enum(d, source + " Trigger Slope", Agilent.SA.Types.Slope.Pos);
                    Bool(d, source + " Trigger Zero Span Delay Comp", false);
                }
                Time(d, source + " Trigger Delay", 1e-6, -150e-3, 500);
                Bool(d, source + " Trigger Delay State", false);
                Int(d, source.Replace(" ", "") + "TriggerAcqPerTrigger", 1, 1, 1000);
                Time(d, source.Replace(" ", "") + "TriggerTotalTime", 0, 0, 1000);
            }
            Amp(d, "RFBurst Trigger Level Abs", -20, -200, 30);
            Rel(d, "RFBurst Trigger Level Rel", -20, -200, 30);
            Enum(d, "RFBurst Trigger Level Type", RfBurstTriggerLevelType.Absolute);
            foreach (string name in new[] { "Protocol Event", "Protocol ChanDetection Event", "Protocol FrameAligned Event" }) {
                Time(d, name + " Delay", 0, -150e-3, 500);
                Bool(d, name + " Delay State", false);
            }
            Time(d, "Periodic Timer Period", 20e-3, 100e-9, 3000);
            Time(d, "Periodic Timer Offset MUI", 0, -1000, 1000);
            Time(d, "Periodic Timer Offset MUI Save", 0, -1000, 1000);
            Enum(d, "Periodic Timer Sync Source", PeriodTrigSyncSource.Off);
            Time(d, "PeriodicTimerTriggerTotalTime", 0, 0, 1000);
            Int(d, "PeriodicTimerTriggerAcqPerTrigger", 1, 1, 1000);
            Int(d, "Pxi Backplane Trigger Line", 0, 0, 7);
            Time(d, "Trigger Holdoff", 0.1, 0, 0.5);
            Bool(d, "Trigger Holdoff State", false);
            Enum(d, "Trigger Holdoff Type", TriggerHoldoffType.Normal);
            Time(d, "Automatic Trigger Time", 0.1, 1e-3, 100);
            Bool(d, "Automatic Trigger Time State", false);
            Bool(d, "XAxisRelativeToTriggerUi", false);
            Bool(d, "TV Trigger Available", false);
            Enum(d, "TV Trigger Field", TVTriggerField.EntireFrame);
            Enum(d, "TV Trigger Standard", TVTriggerStandard.MNTSC);
            Int(d, "TV Trigger Line", 17, 1, 1250);
            Enum(d, "SourceTriggerType", ExternalSourceTrigger.Ext1);
            Bool(d, "Freq Mask Trigger Available", false);
            foreach (string input in new[] { "BBIQ I", "BBIQ Q", "BBIQ Mag", "BBIQ I Input", "BBIQ Q Input", "BBIQ Aux Mag" }) {
                Time(d, input + " Trigger Delay", 1e-6, -150e-3, 500);
                Bool(d, input + " Trigger Delay State", false);
                Amp(d, input + " Trigger Level", -25, -200, 30);
                Enum(d, input + " Trigger Slope", LowHigh.High);
            }
            Freq(d, "BBIQ Aux Mag Trigger BW", 1e6, 1, 40e6);
            Freq(d, "BBIQ Aux Mag Trigger CF", 0, -40e6, 40e6);
            Amp(d, "Internal Trigger Level", -25, -200, 30);
            Enum(d, "Internal Trigger Slope", LowHigh.High);
            foreach (string source in new[] { "Internal", "Pxi Backplane" }) {
                Time(d, source + " Trigger Delay", 1e-6, -150e-3, 500);
                Bool(d, source + " Trigger Delay State", false);
            }
            Enum(d, "Pxi Backplane Trigger Slope", LowHigh.High);
            Time(d, "GateFrameSyncHoldoff", 0, 0, 1);
            Bool(d, "GateFrameSyncHoldoffState", false);
        }

        private static void FillGate(IDataDictionary d) {
            Bool(d, "GateState", false);
            Bool(d, "GateView", false);
            Enum(d, "GateMethod", GateMethod.LO);
            Enum(d, "GateSource", TriggerSource.External);
            Enum(d, "GateControl", LowHigh.High);
            Enum(d, "GateDelayCompensation", GateDelayCompensation.Uncompensated);
            Time(d, "GateDelay", 1e-6, 0, 100);
            Time(d, "GateLength", 1e-6, 1e-7, 5);
            Time(d, "GateHoldoff", 0, 0, 1);
            Bool(d, "GateHoldoffAuto", true);
            Str(d, "GateLengthDisableReason", string.Empty);
            Str(d, "GateStateDisableReason", string.Empty);
            Time(d, "GateViewStartTime", 0, 0, 100);
            Double(d, "GateViewSweepTime", 1e-3, 1e-6, 100);
            d["GateLengthFftForced"] = false;
        }

        private static void FillFmt(IDataDictionary d) {
            Enum(d, "FmtMaskType", FmtMaskType.Upper);
            Enum(d, "FmtTriggerCriteria", FmtMaskTrigCriteria.Enter);
            Enum(d, "FmtTriggerMask", FmtMaskType.Upper);
            Int(d, "FmtAcqPerTrigger", 1, 1, 1000);
            Time(d, "FmtTotalTime", 0, 0, 1000);
            Time(d, "FmtTriggerDelay", 0, -150e-3, 500);
            Bool(d, "FmtTriggerDelayState", false);
            foreach (string name in new[] { "FmtViewState", "FmtRelToCF", "FmtRelToRL", "FmtMaskOpacityPreview", "FmtBuildFromTraceCheckBoxChecked",
                "FmtImportMaskCheckBoxChecked", "FmtNewMaskCheckBoxChecked", "FmtDeleteMaskCheckBoxChecked", "FmtDeleteAllMaskCheckBoxChecked" })
                Bool(d, name, false);
            foreach (string kind in new[] { "Density", "Spectral" }) {
                foreach (string c in new[] { "Red", "Green", "Blue" }) Int(d, "Fmt" + kind + c, 128, 0, 255);
                Int(d, "Fmt" + kind + "Transparency", 50, 0, 100);
                Int(d, "Fmt" + kind + "EditorTransparency", 50, 0, 100);
                Double(d, "Fmt" + kind + "MaskHue", 0, 0, 360);
                Double(d, "Fmt" + kind + "MaskOpacity", 0.5, 0, 1);
                Double(d, "Fmt" + kind + "MaskEditorOpacity", 0.5, 0, 1);
            }
            d["FmtMaskNames"] = new StringParameterArray("FmtMaskNames", 6, string.Empty);
            d["FmtXOffsets"] = new TimeFreqParameterArray("FmtXOffsets", 2, 0, -500e9, 500e9);
            d["FmtYOffsets"] = new RelativeAmplitudeParameterArray("FmtYOffsets", 2, 0, -327.6, 327.6);
            d["FmtAbsFreqValues"] = Lists("FmtAbsFreqValues", 2);
            d["FmtAbsAmplValues"] = Lists("FmtAbsAmplValues", 2);
            d["FmtTqtAvailable"] = false;
            Enum(d, "FmtTqtCriteria", TimeQualifiedCriteria.Disabled);
            Time(d, "FmtTqtTimeDuration1", 1e-3, 0, 10);
            Time(d, "FmtTqtTimeDuration2", 2e-3, 0, 10);
        }

        private static void FillModeAndStandards(IDataDictionary d) {
            Bool(d, "UseGlobalCF", false);
            Bool(d, "UseGlobalEMCStd", false);
            Bool(d, "UseGlobalExtendBandLimit", false);
            Bool(d, "GlobalBandLimitExtensionSupported", false);
            Enum(d, "DemodLTEDuplexMode", LteDuplexDivisionMode.Fdd);
            LteDirection(d, LteLinkType.Uplink);
            Enum(d, "NbIotSubCarrierSpacing", NBIoTSubCarrierSpacingMode.SubCarrierSpacing15);
            Enum(d, "PredefPRACHFormat", PRACHPreambleFormat.Off);
            Enum(d, "ModeLTEPresetToStandardState", OnOffValue.Off);
            Enum(d, "PredefCpLengthMode", OnOffValue.Off);
            Enum(d, "AnalysisSlot", TddLteAnalysisSlotSelection.TS0);
            Enum(d, "TddConfigRelativeToComponentCarrier", OnOffValue.Off);
            Time(d, "LTEPowerMeasureInterval", 1e-3, 1e-6, 1);
            Bool(d, "ModAccuracyOn", false);
            Bool(d, "TxOutputSpecOn", false);
            Enum(d, "Device Type", RadioDevice.Bts);
            // The radio standard the measurement bars show (none until a mode sets one).
            Enum(d, "RadioStd", Agilent.SA.Types.RadioStandard.None);
            foreach (string name in new[] { "Radio Std", "ModType", "MeasOptimization", "DVB Channel Table",
                "DVB NTSC-J Table", "DVB NTSC-M Table", "DVB Pal-B/G Table", "DVB Pal-D/K Table", "DVB Pal-I Table", "DVB Pal-M Table" })
                Enum(d, name, OnOffValue.Off);
            Double(d, "DVB Channel Number", 1, 0, 200);
            First(d, "EmcStandard", typeof(EmcStandard));
            First(d, "LegacyModel", typeof(LegacyEmulationMode));
            First(d, "PeakReadout", typeof(PkTblReadoutType));
            First(d, "PeakSort", typeof(PkSortType));
            Amp(d, "DisplayLineValue", -25, -200, 100);
            Bool(d, "Mechanical Atten Auto", true);
            Bool(d, global::Agilent.SA.GpsaEngine.SADataDictionary.SIGNAL_TRACK_STATE, false);
            Time(d, "Trigger Delay", 1e-6, -150e-3, 500);
            Bool(d, "Trigger Delay State", false);
            Bool(d, "AmpcorGroupBreak", false);
        }

        /// <summary>The carrier settings of the LTE-Advanced frequency panel: center frequency auto, its offset and the carrier reference.</summary>
        internal static void FillLteAdvCarrier(IDataDictionary d) {
            Bool(d, SteppedBaseParameterCatalog.CenterFrequencyAuto, true);
            Freq(d, AppParameterCatalog.CenterFreqOffset, 0, -MaxFrequency, MaxFrequency);
            Freq(d, AppParameterCatalog.CarrierRefFreq, 1e9, MinFrequency, MaxFrequency);
        }

        /// <summary>Puts every entry of another measurement's dictionary into d, under the same names (the same objects).</summary>
        internal static void AddAll(IDataDictionary d, IDataDictionary from) {
            foreach (string name in new List<string>(((DataDictionary)from).Names))
                d[name] = from[name];
        }

        internal static void RememberPresets(IDataDictionary d) {
            Dictionary<IDataObject, object> presets = new Dictionary<IDataObject, object>();
            DataDictionary dictionary = d as DataDictionary;
            if (dictionary == null) return;
            foreach (string name in dictionary.Names) {
                IDataObject p = d[name] as IDataObject;
                if (p != null && !presets.ContainsKey(p)) presets[p] = Snapshot(p.Value);
                IParameterArray array = d[name] as IParameterArray;
                if (array != null)
                    for (int i = 0; i < array.Size; i++)
                        if (!presets.ContainsKey(array[i])) presets[array[i]] = Snapshot(array[i].Value);
            }
            Presets.Remove(d);
            Presets.Add(d, presets);
        }

        // A list's rows are copied: a list parameter keeps one rows object, which a set clears before it takes the new rows.
        private static object Snapshot(object value) {
            ParameterList rows = value as ParameterList;
            if (rows == null || rows.GetType() != typeof(ParameterList)) return value;
            ParameterList copy = new ParameterList(rows.ItemType);
            copy.AddRange(rows);
            return copy;
        }

        internal static void SetAll(IParameterArray array, object value) {
            for (int i = 0; i < array.Size; i++) array[i].Value = value;
        }

        // The detector presets name a detector for each of the first traces (Peak T1, Avg T2, NPeak T3).
        internal static void SetEach(IParameterArray array, params object[] values) {
            for (int i = 0; i < array.Size && i < values.Length; i++) array[i].Value = values[i];
        }

        internal static ListParameterArray Lists(string name, int count) {
            return Lists(name, count, () => new DoubleParameter("Value", 0, -1e12, 1e12));
        }

        internal static ListParameterArray Lists(string name, int count, Func<IParameter> element) {
            return new ListParameterArray(name, count, typeof(double), element);
        }

        // A text list with one empty row a limit (its comment or description).
        internal static ListParameter Texts(string name, string element, int rows) {
            ListParameter list = new ListParameter(name, typeof(string), new StringParameter(element, string.Empty));
            for (int i = 0; i < rows; i++) list.Value.Add(string.Empty);
            return list;
        }

        // An instrument-wide setting: the system data service's own parameter, so the measurement and the system panels share one value.
        internal static void FromSystem(IDataDictionary d, string name) {
            d[name] = InstrumentServiceProvider.GetService<ISystemDataService>()[name];
        }

        internal static T Put<T>(IDataDictionary d, T p) where T : IDataObject {
            d[p.Name] = p;
            return p;
        }

        internal static BooleanParameter Bool(IDataDictionary d, string name, bool value) { return Put(d, new BooleanParameter(name, value)); }
        internal static IntParameter Int(IDataDictionary d, string name, int value, int min, int max) { return Put(d, new IntParameter(name, value, min, max)); }
        internal static DoubleParameter Double(IDataDictionary d, string name, double value, double min, double max) { return Put(d, new DoubleParameter(name, value, min, max)); }
        internal static FrequencyParameter Freq(IDataDictionary d, string name, double value, double min, double max) { return Put(d, new FrequencyParameter(name, value, min, max)); }
        internal static TimeParameter Time(IDataDictionary d, string name, double value, double min, double max) { return Put(d, new TimeParameter(name, value, min, max)); }
        internal static AmplitudeParameter Amp(IDataDictionary d, string name, double value, double min, double max) { return Put(d, new AmplitudeParameter(name, value, min, max)); }
        internal static RelativeAmplitudeParameter Rel(IDataDictionary d, string name, double value, double min, double max) { return Put(d, new RelativeAmplitudeParameter(name, value, min, max)); }
        internal static StringParameter Str(IDataDictionary d, string name, string value) { return Put(d, new StringParameter(name, value)); }
        internal static EnumParameter First(IDataDictionary d, string name, Type enumType) { return Put(d, new EnumParameter(name, enumType, System.Enum.GetValues(enumType).GetValue(0))); }
        internal static EnumParameter Enum(IDataDictionary d, string name, object value) { return Put(d, new EnumParameter(name, value.GetType(), value)); }

        /// <summary>The LTE link direction (DemodLTELinkType): its members are Uplink and Downlink, which the Direction key steps through.</summary>
        internal static void LteDirection(IDataDictionary d, LteLinkType value) {
            Enum(d, "DemodLTELinkType", value).Members = new EnumMemberInfoHashtable(typeof(LteLinkType), new object[] { LteLinkType.Uplink, LteLinkType.Downlink });
        }
    }
}
