// Stand-in for the host's remote analyzer list: a plain in-memory list. No network: verifying checks the entry's form, nothing is contacted.
using System.Collections.Generic;
using System.Globalization;

namespace Agilent.SA.InstInterfaces {
    public class RemoteConnectionInfoManager : IRemoteConnectionInfoManager {
        private readonly List<string> _remotes = new List<string>();
        private readonly HashSet<string> _verified = new HashSet<string>();

        /// <summary>Raised after the list or the analyzer in use changes.</summary>
        public event System.Action RemoteChangesEventHandler;

        public int Count { get { return _remotes.Count; } }

        /// <summary>The entry at <paramref name="index"/>: its channel (counted from 1), address, port and state; no *IDN? answer, as nothing is contacted.</summary>
        public IRemoteConnectionInfo this[int index] {
            get {
                string entry = _remotes[index];
                int colon = entry.LastIndexOf(':'), port;
                int.TryParse(colon < 0 ? "" : entry.Substring(colon + 1), NumberStyles.None, CultureInfo.InvariantCulture, out port);
                return new RemoteConnectionInfo(index + 1, colon < 0 ? entry : entry.Substring(0, colon), port, entry == CurrentRemote, _verified.Contains(entry));
            }
        }

        private void Changed() {
            System.Action handler = RemoteChangesEventHandler;
            if (handler != null) handler();
        }

        /// <summary>The highlighted entry's index, -1 when the list is empty.</summary>
        public int HighlightedIndex { get; set; } = -1;

        /// <summary>The analyzer in use, null when none.</summary>
        public string CurrentRemote { get; private set; }

        public void SelectRemote(string address) {
            string entry = Find(address);
            if (entry != null)
                CurrentRemote = entry;
            Changed();
        }

        public void DeleteRemote(string address) {
            string entry = Find(address);
            if (entry == null)
                return;
            _remotes.Remove(entry);
            if (CurrentRemote == entry)
                CurrentRemote = null;
            HighlightedIndex = System.Math.Min(HighlightedIndex, _remotes.Count - 1);
            Changed();
        }

        public void DeleteAllRemote() {
            _remotes.Clear();
            CurrentRemote = null;
            HighlightedIndex = -1;
            Changed();
        }

        /// <summary>True when the entry (with the port given, or its own when port is -1) has a host and a port 1-65535.</summary>
        public bool VerifyRemote(string address, int port) {
            string entry = Find(address) ?? address;
            if (string.IsNullOrEmpty(entry))
                return false;
            int colon = entry.LastIndexOf(':');
            string host = colon < 0 ? entry : entry.Substring(0, colon);
            if (port == -1 && (colon < 0 || !int.TryParse(entry.Substring(colon + 1), NumberStyles.None, CultureInfo.InvariantCulture, out port)))
                return false;
            bool verified = host.Trim().Length > 0 && port > 0 && port <= 65535;
            if (verified && Find(address) != null && _verified.Add(Find(address))) Changed();
            return verified;
        }

        public void ReleaseRemote() {
            CurrentRemote = null;
            Changed();
        }

        public void InsertRemoteIp(string entry, bool highlight) {
            if (string.IsNullOrEmpty(entry))
                return;
            int i = _remotes.IndexOf(entry);
            if (i < 0) {
                _remotes.Add(entry);
                i = _remotes.Count - 1;
            }
            if (highlight || HighlightedIndex < 0)
                HighlightedIndex = i;
            Changed();
        }

        // The entry an address names: the highlighted one for "", else the entry that is or starts with address.
        private string Find(string address) {
            if (string.IsNullOrEmpty(address))
                return HighlightedIndex >= 0 && HighlightedIndex < _remotes.Count ? _remotes[HighlightedIndex] : null;
            foreach (string r in _remotes)
                if (r == address || r.StartsWith(address + ":"))
                    return r;
            return null;
        }
    }
}
