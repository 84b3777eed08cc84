// Stand-in for the host's marker search requests of the TD-SCDMA measurements: the events a peak search key raises.
namespace Agilent.SA.Measurements.TdEvm {
    public class MarkerParameters {
        public event PeakSearchDel MarkerMaxCalled, MarkerMinCalled, NextLowerCalled, NextHigherCalled, NextLeftCalled, NextRightCalled;
        public event MarkerAllOffDel MarkerAllOffCalled;

        /// <summary>Asks for a peak search of this kind on the marker of this (1-based) number.</summary>
        public void PeakSearch(TypeOfPeak type, int marker) {
            PeakSearchDel handler;
            switch (type) {
                case TypeOfPeak.Min: handler = MarkerMinCalled; break;
                case TypeOfPeak.NextLower: handler = NextLowerCalled; break;
                case TypeOfPeak.NextHigher: handler = NextHigherCalled; break;
                case TypeOfPeak.NextLeft: handler = NextLeftCalled; break;
                case TypeOfPeak.NextRight: handler = NextRightCalled; break;
                default: handler = MarkerMaxCalled; break;
            }
            if (handler != null) handler(marker);
        }

        public void AllOff() {
            if (MarkerAllOffCalled != null) MarkerAllOffCalled();
        }
    }
}
