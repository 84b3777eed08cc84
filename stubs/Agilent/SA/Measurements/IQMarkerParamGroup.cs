// Stand-in for the engine's marker parameter group of the I/Q measurements: tells when the markers were resolved.
namespace Agilent.SA.Measurements {
    public class IQMarkerParamGroup {
        public IQMarkerParamGroup() {
            ConfigResolvedDepInfo = new MarkerConfigResolvedDepInfo();
        }

        public MarkerConfigResolvedDepInfo ConfigResolvedDepInfo { get; private set; }
    }
}
