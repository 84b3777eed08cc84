// Stand-in for the host's I/Q analyzer application (mode): a mode application with an IQ capture buffer. The buffer is
// the shown measurement's I/Q samples; its file (one "i,q" line a sample) is written from them, and read back into the
// buffer and the measurement, whose results are then computed from the samples.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Waveform;
using Agilent.SA.Serialize;

namespace Agilent.SA.Application {
    public class IQCaptureApplication : ModeApplication, IIQCaptureApplication {
        private float[] _buffer = new float[0];

        public IQCaptureApplication(IMeasurement measurement, string name) : base(measurement, name) {
        }

        public float[] CaptureBuffer { get { return _buffer; } }

        public void DoCurrentMeasToCaptureBuffer() {
            WaveformMeas meas = CurrentMeasurement as WaveformMeas;
            if (meas != null)
                _buffer = meas.IQSamples;
        }

        /// <summary>Registers the capture buffer's export and import (both file kinds the panels name) with the save/recall service.</summary>
        public void RegisterCaptureBuffer(SaveRecallService service) {
            foreach (DataContainerType type in new[] { DataContainerType.IqCaptureBuffer, DataContainerType.IQCaptureBufferCorrections })
                service.Register(type, i => ExportCaptureBuffer(), (i, text) => ImportCaptureBuffer(text));
        }

        // The current measurement's samples, copied into the buffer, as one "i,q" line a sample.
        private string ExportCaptureBuffer() {
            DoCurrentMeasToCaptureBuffer();
            StringBuilder text = new StringBuilder();
            for (int k = 0; k + 1 < _buffer.Length; k += 2)
                text.Append(_buffer[k].ToString("R", CultureInfo.InvariantCulture)).Append(',')
                    .Append(_buffer[k + 1].ToString("R", CultureInfo.InvariantCulture)).AppendLine();
            return text.ToString();
        }

        // The file's samples into the buffer and the current measurement.
        private void ImportCaptureBuffer(string text) {
            _buffer = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .SelectMany(line => line.Split(',').Take(2)).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            WaveformMeas meas = CurrentMeasurement as WaveformMeas;
            if (meas != null)
                meas.LoadIQSamples(_buffer);
        }
    }
}
