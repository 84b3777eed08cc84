// Stand-in for the host's VSA marker: marker index0 of a measurement, read from the dictionary's
// marker settings (mode, trace, X, reference, band function), its Y the value of its trace at X.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.VSA {
    public class MarkerView : IMarkerView {
        private readonly VsaMeasurementBase _meas;
        private readonly int _index0;

        public MarkerView(VsaMeasurementBase meas, int index0) {
            _meas = meas;
            _index0 = index0;
        }

        private IDataDictionary Data { get { return _meas.DataDictionary; } }

        public event MarkerUpdateHandler OnUpdateMarker;
        public event MarkerUpdateHandler OnUpdateMarkerPosition;

        /// <summary>Tells the listeners the marker's readout (and, if moved, its position) changed.</summary>
        public void Update(bool moved) {
            OnUpdateMarker?.Invoke(_index0);
            if (moved) OnUpdateMarkerPosition?.Invoke(_index0);
        }

        private object Element(string name) {
            IParameterArray array = Data[name] as IParameterArray;
            return array == null ? null : array[_index0].Value;
        }

        public MarkerMode ModeValue {
            get {
                object v = Element(NameStringMarker.MarkerMode);
                return v == null ? MarkerMode.Off : (MarkerMode)Convert.ToInt32(v);
            }
        }

        public bool IsVisible { get { return ModeValue != MarkerMode.Off; } }
        public bool IsRelative { get { return ModeValue == MarkerMode.Delta; } }
        public bool IsXDataUnits { get { return true; } }
        public bool IsYImag { get { return false; } }
        public bool IsZ { get { return false; } }
        public bool IsCountValid { get { return false; } }
        public bool CountValue { get { return false; } }
        public double CountResult { get { return 0; } }
        public int RefValue { get { object v = Element(NameStringMarker.MarkerRef); return v == null ? 1 : Convert.ToInt32(v); } }
        public int TraceNumValue { get { object v = Element(NameStringMarker.MarkerTraceNum); return v == null ? 1 : Convert.ToInt32(v); } }
        public TraceViewBase Trace { get { return (TraceViewBase)_meas.Traces[Math.Max(0, Math.Min(_meas.Traces.Count - 1, TraceNumValue - 1))]; } }
        public MarkerBandType CalcBandTypeValue { get { object v = Element(NameStringMarker.MarkerBandType); return v == null ? MarkerBandType.Off : (MarkerBandType)Convert.ToInt32(v); } }
        public double BandSpanValue { get { object v = Element(NameStringMarker.MarkerBandSpan); return v == null ? 0 : Convert.ToDouble(v); } }
        public double X { get { object v = Element(NameStringMarker.MarkerX); return v == null ? 0 : Convert.ToDouble(v); } }
        public double XRelative { get { return IsRelative ? X - _meas.Markers[RefValue - 1].XRelative : X; } }
        public double XDataResolution { get { return 1; } }
        public string XUnit { get { return Trace.XUnit; } }

        /// <summary>The trace's value at the marker's X (the nearest point).</summary>
        public double Y {
            get {
                double[] y = Trace.Compute();
                if (y.Length == 0) return 0;
                IParameter c = Data[NameStringMeas.InputCenter] as IParameter;
                IParameter s = Data[NameStringMeas.InputSpan] as IParameter;
                double center = c == null ? 0 : Convert.ToDouble(c.Value), span = s == null ? 1 : Convert.ToDouble(s.Value);
                double pos = (X - (center - span / 2)) / Math.Max(1, span) * (y.Length - 1);
                return y[(int)Math.Max(0, Math.Min(y.Length - 1, Math.Round(pos)))];
            }
        }

        public double YRelative { get { return IsRelative ? Y - ((MarkerView)_meas.Markers[RefValue - 1]).Y : Y; } }
        public double YImagRelative { get { return 0; } }
        public string YRelativeUnit { get { return IsRelative ? "dB" : "dBm"; } }
        public double ZRelative { get { return 0; } }
        public double ZResolution { get { return 0; } }
        public string ZUnit { get { return "s"; } }
    }
}
