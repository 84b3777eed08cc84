// Stand-in for the host's IDataDictionary: the measurement's named parameters and data, looked up by name.
namespace Agilent.SA.InstInterfaces {
    public interface IDataDictionary {
        // The dictionary's name (a measurement's dictionary is named after it, the swept SA's "GPSA").
        string Name { get; }
        // The dictionary this one belongs to (a measurement's dictionary belongs to its mode's); null when none.
        IDataDictionary Parent { get; }
        object this[string name] { get; set; }
        bool Contains(string name);
        // Adds the named item.
        void Add(string name, object item);
        // The lock the dictionary's readers and writers share.
        object SyncRoot { get; }
        // As Contains; reportMissing only tells whether a missing entry is unexpected.
        bool Contains(string name, bool reportMissing);
        // The entry, or null when there is none.
        /// <summary>The named item, typed as the caller takes it (the host hands it out dynamically).</summary>
        dynamic SafeGet(string name);
        dynamic SafeGet(string name, bool reportMissing);
        T SafeGet<T>(string name);
        T SafeGetIfExists<T>(string name);
        // The entry as the given type, or null when it is missing or of another type.
        object SafeBind(string name, System.Type type);
        T SafeGetValue<T>(string name);
        // The entry, which must be there (else an error naming it).
        object NullCheck(string name);
        // Raised after the measurement's settings went back to their presets.
        event System.EventHandler Presetted;
        // Raised before the measurement's settings go back to their presets.
        event System.EventHandler Presetting;
    }
}
