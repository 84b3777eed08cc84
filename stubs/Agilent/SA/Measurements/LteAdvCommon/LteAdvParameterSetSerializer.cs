// Stand-in for the host's LTE-Advanced parameter set serializer: the user mapping of each component carrier.
namespace Agilent.SA.Measurements.LteAdvCommon {
    public class LteAdvParameterSetSerializer {
        private readonly LteCevmUserMapping[] _mappings;

        public LteAdvParameterSetSerializer(int carriers) {
            _mappings = new LteCevmUserMapping[carriers];
            for (int i = 0; i < carriers; i++) _mappings[i] = new LteCevmUserMapping();
        }

        public LteCevmUserMapping[] LteUserMappings { get { return _mappings; } }
    }
}
