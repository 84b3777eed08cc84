// Stand-in for the host's save/recall service: the owner of each kind of data registers how it is written and read; the file is
// "<type>_<index>.txt" in Folder, and the outcome goes to the message line.
using System;
using System.Collections.Generic;
using System.IO;
using Agilent.SA.Serialize;

namespace Agilent.SA.InstInterfaces {
    public class SaveRecallService : ISaveRecallService {
        private readonly Dictionary<DataContainerType, KeyValuePair<Func<int, string>, Action<int, string>>> _handlers =
            new Dictionary<DataContainerType, KeyValuePair<Func<int, string>, Action<int, string>>>();

        public string GetSelectedFileName { get; private set; }

        public string Folder { get; set; } = Path.Combine(Path.GetTempPath(), "SaveRecall");

        /// <summary>Registers how the owner of a kind of data writes the item of an index as a file's text, and reads it back.</summary>
        public void Register(DataContainerType type, Func<int, string> export, Action<int, string> import) {
            Register(type, export, import, 0);
        }

        /// <summary>As Register, for an owner whose export numbers its items from exportFrom (the EMI limit lines from 1) and its import from 0.</summary>
        public void Register(DataContainerType type, Func<int, string> export, Action<int, string> import, int exportFrom) {
            _handlers[type] = new KeyValuePair<Func<int, string>, Action<int, string>>(export, import);
            _exportFrom[type] = exportFrom;
        }

        private readonly Dictionary<DataContainerType, int> _exportFrom = new Dictionary<DataContainerType, int>();

        public string FileName(DataContainerType type, int index) {
            // The export panel's capture buffer kind and the import panel's are one file.
            if (type == DataContainerType.IQCaptureBufferCorrections) type = DataContainerType.IqCaptureBuffer;
            return Path.Combine(Folder, type + "_" + index + ".txt");
        }

        public bool ExportAsDataToFile(DataContainerType type, int index) {
            KeyValuePair<Func<int, string>, Action<int, string>> h;
            if (!_handlers.TryGetValue(type, out h) || h.Key == null) {
                Post("No " + type + " data to export");
                return false;
            }
            index -= _exportFrom[type];
            string text;
            try {
                text = h.Key(index);
            } catch (Exception e) when (e is ArgumentOutOfRangeException || e is IndexOutOfRangeException) {
                // An index the owner does not hold (a trace or line number outside its range).
                Post("No " + type + " " + index + " to export");
                return false;
            }
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FileName(type, index), text);
            GetSelectedFileName = FileName(type, index);
            Post("Exported " + FileName(type, index));
            return true;
        }

        public void RecallPresetMaskFile(string folder) {
            RecallFile(folder);
        }

        public void RecallEVMSetupFile(string folder) {
            RecallFile(folder);
        }

        // A recall of a setup file: the file is the newest one in the named folder below Folder.
        private void RecallFile(string folder) {
            string dir = Path.Combine(Folder, folder);
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
            if (files.Length == 0) {
                Post("No file in " + dir);
                return;
            }
            Array.Sort(files, (a, b) => File.GetLastWriteTime(b).CompareTo(File.GetLastWriteTime(a)));
            Post("Recalled " + files[0]);
        }

        public bool ImportDataFromFile(DataContainerType type, int index) {
            KeyValuePair<Func<int, string>, Action<int, string>> h;
            string file = FileName(type, index);
            if (!_handlers.TryGetValue(type, out h) || h.Value == null) {
                Post("No " + type + " data can be imported");
                return false;
            }
            if (!File.Exists(file)) {
                Post("File not found: " + file);
                return false;
            }
            try {
                h.Value(index, File.ReadAllText(file));
            } catch (Exception e) when (e is ArgumentOutOfRangeException || e is IndexOutOfRangeException) {
                Post("No " + type + " " + index + " to import into");
                return false;
            }
            GetSelectedFileName = file;
            Post("Imported " + file);
            return true;
        }

        // The stand-in instrument has no list sequencer: there is no sequence to export or import.
        public bool ExportSequenceToFile(bool analyzerSequence, bool sourceSequence) {
            Post("No sequence to export");
            return false;
        }

        public bool ImportSequenceFromFile(bool analyzerSequence, bool sourceSequence) {
            Post("No sequence can be imported");
            return false;
        }

        private static void Post(string message) {
            IMessageService m = InstrumentServiceProvider.GetService<IMessageService>();
            if (m != null)
                m.PostAdvisoryMsg(message);
        }
    }
}
