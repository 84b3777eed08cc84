// Stand-in for the host's W-CDMA code domain calculation helpers: the capture interval length (in frames) as its named choice,
// the I/Q axis rotation nearest an angle, and the names of the modulation schemes.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public static class CalculateUtil {
        // Each choice's length in frames; a slot is a fifteenth of a frame.
        private static readonly double[] Frames = { 1.0 / 15, 3.0 / 15, 1, 2, 3, 4, 8, 16 };

        /// <summary>The choice whose length is nearest the given length in frames.</summary>
        public static CaptureIntervalType GetCaptureIntervalType(double frames) {
            int best = 0;
            for (int i = 1; i < Frames.Length; i++)
                if (System.Math.Abs(Frames[i] - frames) < System.Math.Abs(Frames[best] - frames)) best = i;
            return (CaptureIntervalType)best;
        }
    
        /// <summary>The rotation nearest the angle in degrees (a multiple of 45 between -135 and +180).</summary>
        public static IqAxisRotationType GetIqRotationType(double degrees) {
            int steps = (int)System.Math.Round(degrees / 45.0) % 8;
            if (steps < 0) steps += 8;
            return (IqAxisRotationType)steps;
        }

        /// <summary>The downlink modulation scheme (DemodModSchemeType) as shown.</summary>
        public static string GetModSchemeInString(int scheme) {
            switch ((DemodModSchemeType)scheme) {
                case DemodModSchemeType.Qpsk: return "QPSK";
                case DemodModSchemeType.Qam16: return "16QAM";
                case DemodModSchemeType.Qam64: return "64QAM";
                default: return "Auto";
            }
        }

        /// <summary>The uplink modulation scheme as shown: the I/Q branch's BPSK, or 4PAM for the 16QAM branches.</summary>
        public static string GetModSchemeIQInString(int scheme) {
            return (DemodModSchemeType)scheme == DemodModSchemeType.Qam16 ? "4PAM" : "BPSK";
        }
    }
}
