// Stand-in for the host's disturbance analyzer measurement: the swept measurement's settings plus the
// disturbance analyzer's own. A start measures one interval a detector: the receiver noise in the RBW at
// the set attenuation, as each detector's current and max power.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public class DanMeasurement : GPSAMeasurement {
        public const int TRACE_NUM = 3;
        public const int MARKER_NUM = 12;

        private readonly System.Collections.Generic.Stack<double[]> _zooms = new System.Collections.Generic.Stack<double[]>();

        public DanMeasurement() {
            IDataDictionary d = DataDictionary;
            Time(d, NameStrings.MeasTime, 0.1, 0.001, 10);
            Time(d, NameStrings.XRefLevel, 0, 0, 7200);
            Time(d, NameStrings.XScalePerDiv, 1, 0.01, 360);
            Int(d, NameStrings.AcqPoints, 1, 1, 1000);
            Bool(d, NameStrings.m_isStart, false);
            Bool(d, NameStrings.DisturbanceAnalyzerCont, false);
            Bool(d, "DirtyMarker", false);
            Bool(d, "ScreenAnnotState", true);
            Bool(d, NameStrings.DistIndicatorLine, true);
            Enum(d, NameStrings.View, View.Normal);
            Int(d, NameStrings.NumberOfDists, 0, 0, 10000);
            Enum(d, NameStrings.DANImportDataType, DisturbanceAnalyzerImportExportDataType.Trace);
            Enum(d, NameStrings.DANImportSelectedTrace, DANTraceWOAll.DANPEAK);
            Enum(d, NameStrings.DANImportSelectedAmptdCorr, DANAmptdCorr.DANAmptCorr1);
            Enum(d, "Emi Import Amptd Corr Def Directory", Agilent.SA.AppCommon.DefaultDirectory.User);
            d[NameStrings.TraceState] = new BooleanParameterArray(NameStrings.TraceState, TRACE_NUM, true);
            d[Names.CurrDetectorPower] = new AmplitudeParameterArray(Names.CurrDetectorPower, TRACE_NUM, -200, -400, 400);
            d[Names.MaxDetectorPower] = new AmplitudeParameterArray(Names.MaxDetectorPower, TRACE_NUM, -200, -400, 400);
            // The markers: state, type, position in time, level, trace and reference; a delta marker (Ref) reads from its reference.
            BooleanParameterArray states = new BooleanParameterArray("MarkerState", MARKER_NUM, false);
            d["MarkerState"] = states;
            EnumParameterArray types = new EnumParameterArray("MarkerTypeEnum", MARKER_NUM, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d["MarkerTypeEnum"] = types;
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => states[m].Value = !MarkerDepInfos.MarkerType.Off.Equals(types[m].Value);
            }
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", MARKER_NUM, 0, -7200, 7200);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MARKER_NUM, 0, -7200, 7200);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", MARKER_NUM, -200, -400, 400);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MARKER_NUM, typeof(MarkerTraceEnum), MarkerTraceEnum.Peak);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", MARKER_NUM, 1, 1, MARKER_NUM);
            Int(d, "SelectedMarker", 1, 1, MARKER_NUM);
            d["Mkr\u2206\u2192Span"] = new ImmediateAction("Mkr\u2206\u2192Span", new Action<int>(DeltaToSpan));
            Bool(d, NameStrings.Stop, false);
            Int(d, NameStrings.MarkerZoomNum, 0, 0, 100);
            d[NameStrings.MarkerZoom] = new ImmediateAction(NameStrings.MarkerZoom, new Action<int>(ZoomTo));
            d[NameStrings.PrevMarkerZoom] = new ImmediateAction(NameStrings.PrevMarkerZoom, new Action<int>(ZoomOut));
            d[NameStrings.MarkerZoomOff] = new ImmediateAction(NameStrings.MarkerZoomOff, new Action<int>(ZoomOff));
            MarkerDataHandler = new MarkerDataHandlerBase(MARKER_NUM, d);
            MarkerToStateFactory = new DanMarkerTo();
            ((IBooleanParameter)d[NameStrings.m_isStart]).AfterValueChanged += (s, e) => { if (((IBooleanParameter)d[NameStrings.m_isStart]).Value) Measure(); };
            GpsaParameters.RememberPresets(d);
        }

        public MarkerDataHandlerBase MarkerDataHandler { get; private set; }
        public DanMarkerTo MarkerToStateFactory { get; private set; }

        /// <summary>Marker Delta to Span: the time axis spans from the delta marker to its reference (ten divisions).</summary>
        private void DeltaToSpan(int marker) {
            IDataDictionary d = DataDictionary;
            var x = (IDoubleParameterArray)d["MarkerXValue"];
            int reference = ((IIntParameterArray)d["ReferenceTo"])[marker - 1].Value;
            double a = x[marker - 1].Value, b = x[reference - 1].Value;
            if (a == b)
                return;
            ((ITimeParameter)d[NameStrings.XRefLevel]).Value = Math.Min(a, b);
            ((ITimeParameter)d[NameStrings.XScalePerDiv]).Value = Math.Abs(a - b) / 10;
        }

        /// <summary>Ends the run (the traces stay).</summary>
        public void DoStop() {
            ((IBooleanParameter)DataDictionary[NameStrings.m_isStart]).Value = false;
        }

        /// <summary>Marker Zoom: a tenth of the time scale, centred on the marker; each zoom is remembered.</summary>
        private void ZoomTo(int marker) {
            ITimeParameter reference = (ITimeParameter)DataDictionary[NameStrings.XRefLevel];
            ITimeParameter scale = (ITimeParameter)DataDictionary[NameStrings.XScalePerDiv];
            _zooms.Push(new[] { reference.Value, scale.Value });
            scale.Value = scale.Value / 10;
            reference.Value = Math.Max(0, ((IDoubleParameterArray)DataDictionary["MarkerXValue"])[marker - 1].Value - 5 * scale.Value);
            ((IIntParameter)DataDictionary[NameStrings.MarkerZoomNum]).Value = _zooms.Count;
        }

        private void ZoomOut(int marker) {
            if (_zooms.Count == 0)
                return;
            double[] previous = _zooms.Pop();
            ((ITimeParameter)DataDictionary[NameStrings.XScalePerDiv]).Value = previous[1];
            ((ITimeParameter)DataDictionary[NameStrings.XRefLevel]).Value = previous[0];
            ((IIntParameter)DataDictionary[NameStrings.MarkerZoomNum]).Value = _zooms.Count;
        }

        private void ZoomOff(int marker) {
            while (_zooms.Count > 0)
                ZoomOut(marker);
        }

        public static Agilent.SA.Serialize.DataContainerType TraceDataContainerType { get { return Agilent.SA.Serialize.DataContainerType.Trace; } }
        public static Agilent.SA.Serialize.DataContainerType AmptdCorrDataContainerType { get { return Agilent.SA.Serialize.DataContainerType.AmptdCorr; } }
        public static Agilent.SA.Serialize.DataContainerType DisturbanceListDataContainerType { get { return Agilent.SA.Serialize.DataContainerType.DisturbanceList; } }

        /// <summary>One interval: the noise level in the RBW at the set attenuation (noise figure 10 dB) into each detector that is on.</summary>
        public void Measure() {
            IDataDictionary d = DataDictionary;
            double rbw = ((IFrequencyParameter)d["Resolution Band Width"]).Value;
            double atten = d["Mechanical Atten"] is IRelativeAmplitudeParameter a ? a.Value : 10;
            double noise = -174 + 10 * Math.Log10(Math.Max(1, rbw)) + 10 + atten;
            var states = (IBooleanParameterArray)d[NameStrings.TraceState];
            var curr = (IAmplitudeParameterArray)d[Names.CurrDetectorPower];
            var max = (IAmplitudeParameterArray)d[Names.MaxDetectorPower];
            for (int i = 0; i < TRACE_NUM; i++) {
                if (!states[i].Value)
                    continue;
                curr[i].Value = noise;
                max[i].Value = Math.Max(max[i].Value, noise);
            }
        }
    }
}
