// Stand-in for the host's ISaveRecallService: imports and exports a kind of data (by container type and index) from and to a file.
using Agilent.SA.Serialize;

namespace Agilent.SA.InstInterfaces {
    public interface ISaveRecallService {
        /// <summary>Imports (exports) the data; true when the file was read (written).</summary>
        bool ImportDataFromFile(DataContainerType type, int index);
        bool ExportAsDataToFile(DataContainerType type, int index = 0);
        /// <summary>Recalls a preset mask file, or an EVM setup file, from the folder of that name.</summary>
        void RecallPresetMaskFile(string folder);
        void RecallEVMSetupFile(string folder);
        /// <summary>The file last exported to or imported from.</summary>
        string GetSelectedFileName { get; }
        /// <summary>Exports or imports the analyzer's and the source's list sequences; true when done.</summary>
        bool ExportSequenceToFile(bool analyzerSequence, bool sourceSequence);
        bool ImportSequenceFromFile(bool analyzerSequence, bool sourceSequence);
    }
}
