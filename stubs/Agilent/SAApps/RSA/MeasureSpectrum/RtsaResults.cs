// Stand-in for the host's real-time spectrum results: the density (hits per frequency column and level row) and its edition.
namespace Agilent.SAApps.RSA.MeasureSpectrum {
    public class RtsaResults {
        public float[,] Density { get; set; }

        /// <summary>Counts up each time the density is updated, and is not reset by a clear.</summary>
        public long EditionUncleared { get; set; }
    }
}
