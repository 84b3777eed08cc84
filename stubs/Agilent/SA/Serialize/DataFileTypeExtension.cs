// Stand-in for the host's file extensions of the save/recall data kinds, handed to the save/recall service as the index.
namespace Agilent.SA.Serialize {
    public enum DataFileTypeExtension {
        ISDBTSAMSetupExtension,
    }
}
