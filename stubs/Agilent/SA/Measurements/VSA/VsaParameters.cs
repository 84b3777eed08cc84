// Stand-in for the host's VSA measurement settings: fills a VSA measurement's dictionary with every
// name the VSA screens and panels read, each with the type they cast it to. A per-trace or
// per-marker setting is a parameter array under its name whose elements also stand under
// MeasUtil.KeyArray(name, index). The marker actions move the marker on its trace's data, or set
// the frequencies and reference level from it.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.VSA {
    /// <summary>
    /// Fills a VSA measurement's dictionary with named settings, each with a default and a range,
    /// and adds actions that run code when triggered. Center and span are linked to start and stop
    /// through AfterValueChanged handlers that share one coupling flag, so a write made by one
    /// handler does not start the other: for example, center 1e9 and span 10e6 give start 995e6 and
    /// stop 1005e6, and setting stop to 1010e6 then gives span 15e6 and center 1002.5e6. Per-trace
    /// and per-marker settings go in through Elements, which stores the array under its name and
    /// each element under MeasUtil.KeyArray(name, i). A marker action takes a 1-based marker number
    /// and works out the marker's point on its trace from the current center and span. It then
    /// applies the chosen rule to that point, writes the new X back and redraws the marker. A
    /// marker-to action copies the marker's X into the target setting, clamped to that setting's
    /// range.
    /// </summary>
    internal static class VsaParameters {
        public static void Fill(VsaMeasurementBase meas, IDataDictionary d, int traces, int markers) {
            d[NameStringTrace.NumTraces] = traces;
            d[NameStringMarker.NumMarkers] = markers;

            // frequency, span, bandwidth
            FrequencyParameter center = Freq(d, NameStringMeas.InputCenter, 1e9, -10e6, 26.5e9);
            FrequencyParameter span = Freq(d, NameStringMeas.InputSpan, 10e6, 10, 40e6);
            FrequencyParameter start = Freq(d, NameStringNewMeas.StartFrequency, 995e6, -30e6, 26.5e9);
            FrequencyParameter stop = Freq(d, NameStringNewMeas.StopFrequency, 1005e6, -10e6, 26.6e9);
            // Center and span set start and stop; start or stop sets center and span.
            bool coupling = false;
            EventHandler fromCenter = (o, e) => {
                if (coupling) return;
                coupling = true;
                start.Value = center.Value - span.Value / 2;
                stop.Value = center.Value + span.Value / 2;
                coupling = false;
            };
            EventHandler fromEnds = (o, e) => {
                if (coupling) return;
                coupling = true;
                span.Value = Math.Max(span.MinValue, stop.Value - start.Value);
                center.Value = (start.Value + stop.Value) / 2;
                coupling = false;
            };
            center.AfterValueChanged += fromCenter;
            span.AfterValueChanged += fromCenter;
            start.AfterValueChanged += fromEnds;
            stop.AfterValueChanged += fromEnds;
            Freq(d, NameStringMeas.InputCenterStep, 1e6, 1, 26.5e9);
            Bool(d, NameStringMeas.InputCenterStepAuto, true);
            Freq(d, NameStringMeas.XCenterFreq, 1e9, -10e6, 26.5e9);
            Freq(d, NameStringMeas.ResBW, 100e3, 1, 10e6);
            Enum(d, NameStringMeas.RbwType, RBWType.Span);
            Enum(d, NameStringNewMeas.FftWindowType, FftWindowType.FlatTop);
            Int(d, NameStringNewMeas.FreqPoints, 401, 11, 409601);
            Bool(d, NameStringNewMeas.AutoFreqPoints, true);
            Act(d, new VsaImmediateAction(NameStringNewMeas.FullSpan)).OnAction += () => ((IDoubleParameter)d[NameStringMeas.InputSpan]).Value = 40e6;
            Bool(d, NameStringMeas.SigTrk, false);

            // amplitude and input
            Double(d, NameStringNewMeas.RangeInDbm, 0, -50, 30);
            Rel(d, "ExtGainDb", 0, -100, 100);
            Bool(d, NameStringMeas.UserCalConstsOn, false);
            Enum(d, NameStringPhNoiseOptHwParm.PhaseNoiseOptDualLoop, PhNoiseOptHwParmType.CloseIn);
            Enum(d, NameString.InputPort, SignalInput.Rf);
            Enum(d, "Input Port", SignalInput.Rf);
            Enum(d, "RF Signal Input", SignalInput.Rf);
            Enum(d, "BBIQ SignalInput", BbiqSignalInput.BBIQ);
            Enum(d, "BBIQ I Range", BbiqGainRange.Gain0_dBmVertical);
            Enum(d, "BBIQ Q Range", BbiqGainRange.Gain0_dBmVertical);
            Put(d, new OnOffParameter("BBIQ Range Auto", OnOffValue.Off));
            Put(d, new OnOffParameter("BBIQ Range Auto Shadow", OnOffValue.Off));
            Put(d, new OnOffParameter("BBIQ Range QSameAsI", OnOffValue.On));
            Bool(d, "BBIQ Range Auto Supported", false);

            // sweep, averaging, gate
            Time(d, NameStringMeas.TimeMainLength, 40e-6, 1e-9, 10);
            Act(d, new VsaImmediateAction(NameStringNewMeas.PauseResume)).OnAction += meas.PauseResume;
            Enum(d, NameStringMeas.AverageType, AverageStyle.Off);
            Bool(d, NameStringMeas.AverageFast, false);
            Int(d, NameStringMeas.AverageUpdate, 10, 1, 10000);
            Bool(d, NameStringMeas.AverageUpdateIsCnt, false);
            Int(d, NameStringMeas.NumberOfAverages, 10, 1, 10000);
            Double(d, NameStringMeas.OverlapAverageMaxPercentage, 0, 0, 99);
            Double(d, NameStringMeas.OverlapMaxPercentage, 0, 0, 99);
            Bool(d, NameStringNewMeas.AvgEnable, false);
            Enum(d, NameStringNewMeas.AvgMode, AvgMode.Repetitive);
            Enum(d, NameStringNewMeas.AvgType, AvgType.RMS);
            Bool(d, NameStringMeas.GateEnable, false);
            Time(d, NameStringMeas.GateDelay, 0, -1, 1);
            Time(d, NameStringMeas.GateLength, 1e-6, 1e-9, 1);

            // trigger
            Enum(d, NameStringMeas.TriggerType, TriggerStyle.Free);
            Time(d, NameStringMeas.TriggerDelay, 0, -1, 1);
            Double(d, NameStringMeas.TriggerMagLevel, -20, -200, 30);
            Bool(d, NameStringNewMeas.TriggerVidDelayEnable, false);
            Time(d, NameStringNewMeas.TriggerVidDelay, 0, -1, 1);
            Bool(d, NameStringNewMeas.TriggerVidHoldoffEnable, false);
            Time(d, NameStringNewMeas.TriggerVidHoldoff, 0, 0, 1);
            Enum(d, NameStringNewMeas.TriggerVidHoldoffType, TriggerHoldoffType.Below);
            Enum(d, NameStringNewMeas.TriggerVidSlope, TriggerSlopeType.Positive);
            Bool(d, NameStringNewMeas.TriggerRefLine, false);
            Elements(d, new BooleanParameterArray(NameStringNewMeas.TriggerExtDelayEnable, 2, false));
            Elements(d, new TimeParameterArray(NameStringNewMeas.TriggerExtDelay, 2, 0, -1, 1));
            Elements(d, new BooleanParameterArray(NameStringNewMeas.TriggerExtHoldoffEnable, 2, false));
            Elements(d, new TimeParameterArray(NameStringNewMeas.TriggerExtHoldoff, 2, 0, 0, 1));
            Elements(d, new EnumParameterArray(NameStringNewMeas.TriggerExtHoldoffType, 2, typeof(TriggerHoldoffType), TriggerHoldoffType.Below));
            Elements(d, new DoubleParameterArray(NameStringNewMeas.TriggerExtLevel, 2, 1.2, -5, 5));
            Elements(d, new EnumParameterArray(NameStringNewMeas.TriggerExtSlope, 2, typeof(TriggerSlopeType), TriggerSlopeType.Positive));
            Bool(d, NameStringNewMeas.TriggerProtEventDelayEn, false);
            Bool(d, NameStringNewMeas.TriggerProtChDetDelayEn, false);
            Bool(d, NameStringNewMeas.TriggerProtFrameDelayEn, false);

            // recording and playback
            Bool(d, NameStringRecord.PlaybackOn, false);
            Bool(d, NameStringApp.PlaybackEnabled, false);
            Bool(d, NameStringRecord.PlayLoop, false);
            Str(d, NameStringRecord.RecordFile, "");
            Enum(d, NameStringRecord.RecTrigType, TriggerStyle.Free);
            Bool(d, NameStringRecord.RecTrigDelayEnable, false);
            Time(d, NameStringRecord.RecTrigDelayMxa, 0, -1, 1);
            Bool(d, NameStringRecord.RecTrigHoldoffEnable, false);
            Time(d, NameStringRecord.RecTrigHoldoffMxa, 0, 0, 1);
            Enum(d, NameStringRecord.RecTrigHoldoffType, TriggerHoldoffType.Below);
            Double(d, NameStringRecord.RecTrigLevel, 0, -5, 5);
            Double(d, NameStringRecord.RecTrigMagLevel, -20, -200, 30);
            Enum(d, NameStringRecord.RecTrigSlope, TriggerSlopeType.Positive);
            Bool(d, NameStringApp.DispInTrace, false);
            Int(d, NameStringApp.ExportTraceNum, 1, 1, traces);
            Int(d, NameStringApp.ImportRegNum, 1, 1, 6);
            Bool(d, NameStringApp.IncludeTraceHdr, true);

            // traces and layout
            Enum(d, NameStringMeas.DisplayLayout, DisplayLayoutType.Single);
            Int(d, NameStringTraces.ActiveTrace, 1, 1, traces);
            Bool(d, NameStringTraces.DisplayAllLines, false);
            Act(d, new VsaImmediateAction(NameStringTraces.ZoomWindow));
            StringParameter[] names = new StringParameter[traces];
            for (int i = 0; i < traces; i++) {
                names[i] = Str(d, MeasUtil.KeyArray(NameStringTrace.DataName, i), i == 0 ? "Spectrum1" : i == 1 ? "Main Time1" : TraceViewBase.NoData);
                TraceViewBase trace = new TraceViewBase(d, i);
                Act(d, new VsaImmediateAction(MeasUtil.KeyArray(NameStringTrace.YAutoScale, i))).OnAction += trace.YScaleAuto;
            }
            Elements(d, new EnumParameterArray(NameStringTrace.YCoordinate, traces, typeof(YCoordinateType), YCoordinateType.LogMagnitude));
            Elements(d, new EnumParameterArray(NameStringTrace.YUnit, traces, typeof(YUnitType), YUnitType.Auto));
            Elements(d, new BooleanParameterArray(NameStringTrace.XScaleAuto, traces, true));
            Elements(d, new DoubleParameterArray(NameStringTrace.XLeft, traces, 995e6, -1e12, 1e12));
            Elements(d, new DoubleParameterArray(NameStringTrace.XRight, traces, 1005e6, -1e12, 1e12));
            Elements(d, new DoubleParameterArray(NameStringTrace.XWidth, traces, 10e6, 0, 1e12));
            Elements(d, new DoubleParameterArray(NameStringTrace.XRefValue, traces, 995e6, -1e12, 1e12));
            Elements(d, new EnumParameterArray(NameStringTrace.XRefPos, traces, typeof(XReferencePos), XReferencePos.Left));
            Elements(d, new DoubleParameterArray(NameStringTrace.XEyeLength, traces, 1, 0.1, 40));
            Elements(d, new DoubleParameterArray(NameStringTrace.VectXCtr, traces, 0, -1e12, 1e12));
            Elements(d, new DoubleParameterArray(NameStringTrace.YPerDiv, traces, 10, 0.001, 1000));
            Elements(d, new DoubleParameterArray(NameStringTrace.YRefLevel, traces, 0, -1000, 1000));
            Elements(d, new DoubleParameterArray(NameStringTrace.YLogRatio, traces, 10, 1, 100));
            Elements(d, new DoubleParameterArray(NameStringTrace.YRefPos, traces, 100, 0, 100));
            Elements(d, new EnumParameterArray(NameStringTrace.YRefPosEnum, traces, typeof(YReferencePos), YReferencePos.Top));
            Elements(d, new BooleanParameterArray(NameStringTrace.YRefTrackRange, traces, true));
            Elements(d, new BooleanParameterArray(NameStringTrace.YRefVisible, traces, false));
            Elements(d, new DoubleParameterArray(NameStringTrace.ObwPower, traces, 99, 10, 99.99));
            Elements(d, new DoubleParameterArray(NameStringTrace.Aperture, traces, 0.03, 0.0001, 0.5));
            Elements(d, new DoubleParameterArray(NameStringTrace.PhsOffset, traces, 0, -360, 360));
            Elements(d, new DoubleParameterArray(NameStringTrace.UnwrapRef, traces, 0, -1e12, 1e12));
            Elements(d, new EnumParameterArray(NameStringTrace.DemodFreqUnit, traces, typeof(FrequencyUnit), FrequencyUnit.Hertz));
            Elements(d, new EnumParameterArray(NameStringTrace.DemodTimeUnit, traces, typeof(TimeUnit), TimeUnit.Seconds));
            Elements(d, new EnumParameterArray(NameStringTrace.DemodSymbolShape, traces, typeof(SymbolShape), SymbolShape.Center));
            Elements(d, new EnumParameterArray(NameStringTrace.DemodStateShape, traces, typeof(StateShape), StateShape.Center));
            Elements(d, new DoubleParameterArray(NameStringTrace.DemodStateSize, traces, 15, 1, 100));
            Elements(d, new EnumParameterArray(NameStringTrace.DemodTblFormat, traces, typeof(TableFormat), TableFormat.Binary));
            Elements(d, new BooleanParameterArray(NameStringTrace.DemodShow2DAvgLine, traces, false));
            for (int i = 0; i < 6; i++) {
                Bool(d, NameStringMeas.ObwVisibleArray[i], false);
                Double(d, NameStringMeas.ObwThresholdArray[i], 10e6, 0, 1e12);
                Bool(d, NameStringMeas.ObwThresholdOnArray[i], false);
                Bool(d, NameStringMeas.LimVisibleArray[i], false);
                Bool(d, NameStringAcp.AcpVisibleArray[i], false);
                d[NameStringAcp.AcpOnArray[i]] = new BooleanParameterArray(NameStringAcp.AcpOnArray[i], 5, false);
                d[NameStringAcp.AcpLimitsOnArray[i]] = new BooleanParameterArray(NameStringAcp.AcpLimitsOnArray[i], 5, false);
                d[NameStringAcp.AcpOffsetArray[i]] = new FrequencyParameterArray(NameStringAcp.AcpOffsetArray[i], 5, 5e6, 0, 1e9);
                d[NameStringAcp.AcpBwArray[i]] = new FrequencyParameterArray(NameStringAcp.AcpBwArray[i], 5, 3.84e6, 1, 1e9);
                d[NameStringAcp.AcpAlphaArray[i]] = new DoubleParameterArray(NameStringAcp.AcpAlphaArray[i], 5, 0.22, 0, 1);
                d[NameStringAcp.AcpOffsetRrcArray[i]] = new BooleanParameterArray(NameStringAcp.AcpOffsetRrcArray[i], 5, false);
                d[NameStringAcp.AcpLimitsArray[i]] = new DoubleParameterArray(NameStringAcp.AcpLimitsArray[i], 5, -45, -200, 50);
                Freq(d, NameStringAcp.AcpRefOffsetArray[i], 0, -1e9, 1e9);
                Freq(d, NameStringAcp.AcpRefBwArray[i], 3.84e6, 1, 1e9);
                Double(d, NameStringAcp.AcpRefAlphaArray[i], 0.22, 0, 1);
                Bool(d, NameStringAcp.AcpRefRrcArray[i], false);
            }

            // markers
            Int(d, NameStringMarker.SelectedMarker, 1, 1, markers);
            Bool(d, NameStringMarker.MarkerTable, false);
            Bool(d, NameStringMarker.MarkerCouple, false);
            Elements(d, new EnumParameterArray(NameStringMarker.MarkerMode, markers, typeof(MarkerMode), MarkerMode.Off));
            Elements(d, new IntParameterArray(NameStringMarker.MarkerTraceNum, markers, 1, 1, traces));
            Elements(d, new IntParameterArray(NameStringMarker.MarkerRef, markers, 1, 1, markers));
            Elements(d, new DoubleParameterArray(NameStringMarker.MarkerX, markers, 1e9, -1e12, 1e12));
            Elements(d, new DoubleParameterArray(NameStringMarker.MarkerXScpi, markers, 1e9, -1e12, 1e12));
            Elements(d, new DoubleParameterArray(NameStringMarker.MarkerZScpi, markers, 0, -1e12, 1e12));
            Elements(d, new DoubleParameterArray(NameStringMarker.MarkerY, markers, 0, -1e12, 1e12));
            Elements(d, new DoubleParameterArray(NameStringMarker.MarkerYImag, markers, 0, -1e12, 1e12));
            Elements(d, new EnumParameterArray(NameStringMarker.MarkerBandType, markers, typeof(MarkerBandType), MarkerBandType.Off));
            Elements(d, new DoubleParameterArray(NameStringMarker.MarkerBandSpan, markers, 1e6, 0, 1e12));
            Elements(d, new DoubleParameterArray(NameStringMarker.MarkerBandLeft, markers, -5e5, -1e12, 0));
            Elements(d, new DoubleParameterArray(NameStringMarker.MarkerBandRight, markers, 5e5, 0, 1e12));
            Elements(d, new EnumParameterArray(NameStringMarker.MarkerBandPowerCalc, markers, typeof(MarkerBandCalc), MarkerBandCalc.RMS));
            Elements(d, new EnumParameterArray(NameStringMarker.MarkerBandDensityCalc, markers, typeof(MarkerBandCalc), MarkerBandCalc.RMS));
            Elements(d, new BooleanParameterArray(NameStringMarker.MarkerTrackPeak, markers, false));
            Elements(d, new BooleanParameterArray(NameStringMarker.MarkerCount, markers, false));
            Elements(d, new EnumParameterArray(NameStringMarker.MarkerPolar, markers, typeof(MarkerPolar), MarkerPolar.Log));
            Act(d, new VsaImmediateAction(NameStringMarker.AllOffMarker)).OnAction += () => SetAll((IParameterArray)d[NameStringMarker.MarkerMode], MarkerMode.Off);
            MarkerAction(meas, d, NameStringMarker.MarkerMovePeak, (y, x) => IndexOfMax(y));
            MarkerAction(meas, d, NameStringMarker.MarkerMoveMin, (y, x) => IndexOfMin(y));
            MarkerAction(meas, d, NameStringMarker.MarkerMoveLeft, (y, x) => Math.Max(0, x - 1));
            MarkerAction(meas, d, NameStringMarker.MarkerMoveRight, (y, x) => Math.Min(y.Length - 1, x + 1));
            MarkerAction(meas, d, NameStringMarker.MarkerMoveHigher, (y, x) => NextByLevel(y, x, true));
            MarkerAction(meas, d, NameStringMarker.MarkerMoveLower, (y, x) => NextByLevel(y, x, false));
            ToSetting(meas, d, NameStringMarker.MarkerToCF, NameStringMeas.InputCenter, false);
            ToSetting(meas, d, NameStringMarker.MarkerToCFStep, NameStringMeas.InputCenterStep, false);
            ToSetting(meas, d, NameStringMarker.MarkerToStart, NameStringNewMeas.StartFrequency, false);
            ToSetting(meas, d, NameStringMarker.MarkerToStop, NameStringNewMeas.StopFrequency, false);
            ToSetting(meas, d, NameStringMarker.MarkerDeltaToCF, NameStringMeas.InputCenter, true);
            ToSetting(meas, d, NameStringMarker.MarkerDeltaToSpan, NameStringMeas.InputSpan, true);
            Act(d, new VsaImmediateActionInt(NameStringMarker.MarkerToRef, m => {
                MarkerView mk = (MarkerView)meas.Markers[m - 1];
                ((IDoubleParameter)d[MeasUtil.KeyArray(NameStringTrace.YRefLevel, mk.TraceNumValue - 1)]).Value = mk.Y;
            }));
        }

        // Puts the array under its name and each element under MeasUtil.KeyArray(name, i).
        private static T Act<T>(IDataDictionary d, T action) where T : StateObject {
            d[action.Name] = action;
            return action;
        }

        private static void Elements<T>(IDataDictionary d, ParameterArray<T> array) where T : class, IParameter {
            d[array.Name] = array;
            for (int i = 0; i < array.Size; i++) d[MeasUtil.KeyArray(array.Name, i)] = array[i];
        }

        // A marker action (1-based marker) that moves the marker to the point the rule picks on its trace's data.
        private static void MarkerAction(VsaMeasurementBase meas, IDataDictionary d, string name, Func<double[], int, int> pick) {
            Act(d, new VsaImmediateActionInt(name, m => {
                MarkerView mk = (MarkerView)meas.Markers[m - 1];
                double[] y = mk.Trace.Compute();
                if (y.Length == 0) return;
                double center = ((IDoubleParameter)d[NameStringMeas.InputCenter]).Value;
                double span = ((IDoubleParameter)d[NameStringMeas.InputSpan]).Value;
                int now = (int)Math.Max(0, Math.Min(y.Length - 1, Math.Round((mk.X - (center - span / 2)) / Math.Max(1, span) * (y.Length - 1))));
                IParameterArray mode = (IParameterArray)d[NameStringMarker.MarkerMode];
                if ((MarkerMode)Convert.ToInt32(mode[m - 1].Value) == MarkerMode.Off) mode[m - 1].Value = MarkerMode.Normal;
                int at = pick(y, now);
                ((IParameterArray)d[NameStringMarker.MarkerX])[m - 1].Value = center - span / 2 + span * at / (y.Length - 1);
                mk.Update(true);
            }));
        }

        // A marker-to action: the setting takes the marker's X (a delta marker's X relative to its reference).
        private static void ToSetting(VsaMeasurementBase meas, IDataDictionary d, string name, string setting, bool delta) {
            Act(d, new VsaImmediateActionInt(name, m => {
                MarkerView mk = (MarkerView)meas.Markers[m - 1];
                double x = delta ? Math.Abs(mk.XRelative) : mk.X;
                IDoubleParameter p = (IDoubleParameter)d[setting];
                p.Value = Math.Max(p.MinValue, Math.Min(p.MaxValue, x));
            }));
        }

        private static int IndexOfMax(double[] y) {
            int at = 0;
            for (int i = 1; i < y.Length; i++) if (y[i] > y[at]) at = i;
            return at;
        }

        private static int IndexOfMin(double[] y) {
            int at = 0;
            for (int i = 1; i < y.Length; i++) if (y[i] < y[at]) at = i;
            return at;
        }

        // The point with the next higher (or lower) level than the marker's; the marker stays when there is none.
        private static int NextByLevel(double[] y, int x, bool higher) {
            int at = x;
            for (int i = 0; i < y.Length; i++) {
                bool beyond = higher ? y[i] > y[x] : y[i] < y[x];
                bool closer = at == x || (higher ? y[i] < y[at] : y[i] > y[at]);
                if (beyond && closer) at = i;
            }
            return at;
        }
    }
}
