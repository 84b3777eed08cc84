// Stand-in for the host's LTE-Advanced parameter set serializer: the user mapping of each component carrier, and the recall of a component carrier setup file.
using System.IO;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.LteAdvCommon {
    public class LteAdvParameterSetSerializer {
        private readonly LteCevmUserMapping[] _mappings;

        public LteAdvParameterSetSerializer(int carriers) {
            _mappings = new LteCevmUserMapping[carriers];
            for (int i = 0; i < carriers; i++) _mappings[i] = new LteCevmUserMapping();
        }

        public LteCevmUserMapping[] LteUserMappings { get { return _mappings; } }

        /// <summary>True once the serializer has taken the measurement's configuration.</summary>
        public bool Configured { get; private set; }

        /// <summary>The setup file the last recall read from.</summary>
        public string LastFilePath { get; private set; }

        public void SetConfiguration() { Configured = true; }

        /// <summary>Recalls carrier <paramref name="carrier"/> (-1: all of <paramref name="carriers"/>) from the file
        /// given, or else from the file the save/recall service selected; fails where there is no such file.</summary>
        public bool RecallComponentCarriersSetupFile(int carriers, int carrier, string filePath, bool canRecallProfile) {
            if (filePath == null) {
                ISaveRecallService service = InstrumentServiceProvider.GetService<ISaveRecallService>();
                filePath = service != null ? service.GetSelectedFileName : null;
            }
            if (!Configured || carrier >= carriers || string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return false;
            LastFilePath = filePath;
            return true;
        }
    }
}
