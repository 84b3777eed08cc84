// Stand-in for the host's ISaveRecallService: imports and exports a kind of data (by container type and index) from and to a file.
using Agilent.SA.Serialize;

namespace Agilent.SA.InstInterfaces {
    public interface ISaveRecallService {
        void ImportDataFromFile(DataContainerType type, int index);
        void ExportAsDataToFile(DataContainerType type, int index = 0);
        /// <summary>Recalls a preset mask file, or an EVM setup file, from the folder of that name.</summary>
        void RecallPresetMaskFile(string folder);
        void RecallEVMSetupFile(string folder);
        /// <summary>The file last exported to or imported from.</summary>
        string GetSelectedFileName { get; }
    }
}
