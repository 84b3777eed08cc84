// Stand-in for the host's W-CDMA code domain calculation helpers: the capture interval length (in frames) as its named choice.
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
    }
}
