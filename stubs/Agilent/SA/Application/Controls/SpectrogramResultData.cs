// Stand-in for the host's spectrogram result data: keeps the last sweeps of trace 1 as rows, newest first, for the spectrogram control (the GpsaSpectCtl and the synchronized display it was given).
using System;
using System.Collections.Generic;
using Agilent.SA.GPSA;
using Agilent.SA.Measurements;
using Agilent.SA.Types;

namespace Agilent.SA.Application.Controls {
    public class SpectrogramResultData : IDisposable {
        public const int MaxRows = 300;

        private readonly GPSAMeasurement _meas;
        private readonly List<double[]> _rows = new List<double[]>();
        private int _lastSweep = -1;

        public SpectrogramResultData(IMeasurement meas, object control, object display, StoredGramType gramType) {
            _meas = meas as GPSAMeasurement;
            Control = control;
            Display = display;
            GramType = gramType;
        }

        public object Control { get; private set; }
        public object Display { get; private set; }
        public StoredGramType GramType { get; private set; }
        public bool DoPlayback { get; set; }
        public bool Active { get; private set; }
        public int LeftMargin { get; private set; }
        public int RightMargin { get; private set; }

        public void Activate() { Active = true; }

        /// <summary>A sweep the engine made since the last draw becomes the newest row (not while playing back).</summary>
        public void DrawResults() {
            if (_meas == null || DoPlayback) return;
            GPSA.GpsaEngine engine = _meas.Engine;
            lock (engine) {
                if (engine.SweepCount == _lastSweep || !engine.Traces[0].HasData) return;
                _lastSweep = engine.SweepCount;
                _rows.Insert(0, (double[])engine.Traces[0].Data.Clone());
                if (_rows.Count > MaxRows) _rows.RemoveAt(_rows.Count - 1);
            }
            Agilent.SA.Graph.GpsaSpectCtl spectrogram = Control as Agilent.SA.Graph.GpsaSpectCtl;
            if (spectrogram != null) spectrogram.AddRow(_rows[0]);
        }

        public void UpdateColors() { }

        public void SetXMarginDefault(int left, int right) {
            LeftMargin = left;
            RightMargin = right;
        }

        public void ReleaseResources() {
            _rows.Clear();
            Active = false;
        }

        public void Dispose() { ReleaseResources(); }
    }
}
