// Stand-in for the host's marker data base: the marker state of a measurement's result traces that its marker UI handler reads.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public class MarkerDataHandlerBase {
        public MarkerDataHandlerBase(GPSAMeasurement meas) {
            Measurement = meas;
        }

        protected GPSAMeasurement Measurement { get; private set; }

        protected MarkerGroup Markers { get { return (MarkerGroup)Measurement.ParamGroups["MarkerGroup"]; } }

        /// <summary>True while any marker is on.</summary>
        public bool IsAnyMarkerOn {
            get {
                for (int i = 0; i < MarkerGroup.Count; i++)
                    if ((MarkerMode)Markers.MarkerModes[i].Value != MarkerMode.Off) return true;
                return false;
            }
        }
    }
}
