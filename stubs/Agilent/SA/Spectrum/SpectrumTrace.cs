// Stand-in for the host's spectrum trace: the points of one trace, with x axis start and stop, as the engine last wrote them.
using System;

namespace Agilent.SA.Spectrum {
    public class SpectrumTrace : ISpectrum {
        public SpectrumTrace(int number) {
            Number = number;
            Data = new double[0];
        }

        public int Number { get; private set; }
        public bool IsFreqDomain { get; set; } = true;
        public double StartX { get; set; }
        public double StopX { get; set; }
        public double[] Data { get; set; }
        /// <summary>False until a sweep wrote the trace (or after clear).</summary>
        public bool HasData { get { return Data.Length > 0; } }

        public double XAt(int index) {
            if (Data.Length < 2) return StartX;
            return StartX + (StopX - StartX) * index / (Data.Length - 1);
        }

        public int IndexOf(double x) {
            if (Data.Length < 2 || StopX == StartX) return 0;
            int i = (int)System.Math.Round((x - StartX) / (StopX - StartX) * (Data.Length - 1));
            return System.Math.Max(0, System.Math.Min(Data.Length - 1, i));
        }

        public double YAt(double x) {
            return Data.Length == 0 ? double.NaN : Data[IndexOf(x)];
        }
    }
}
