// Stand-in for the host's EMI display helpers: the short label of a trace's detector.
using Agilent.SA.Types;

namespace Xsa.Presentation.Emi.FrequencyScan {
    public static class EmiDisplayUtils {
        public static string GetDetectorAnnot(Detector detector) {
            switch (detector) {
                case Detector.Peak: case Detector.PosPeak: case Detector.Positive: return "Pk";
                case Detector.QuasiPeak: case Detector.QPeak: return "QPk";
                case Detector.EmiAverage: case Detector.EMIAverage: return "EAvg";
                case Detector.RMSAverage: case Detector.RmsAverage: return "RAvg";
                case Detector.NegativePeak: case Detector.NegPeak: return "NPk";
                case Detector.Average: return "Avg";
                case Detector.Sample: return "Smp";
                case Detector.Rms: return "RMS";
                default: return detector.ToString();
            }
        }
    }
}
