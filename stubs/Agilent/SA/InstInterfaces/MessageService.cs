// Stand-in for the host's status line: keeps the last message posted and tells listeners.
using System;

namespace Agilent.SA.InstInterfaces {
    public class MessageService : IMessageService {
        public event EventHandler MessageChanged;

        public string CurrentMessage { get; private set; }

        public void PostAdvisoryMsg(string message) {
            Set(message);
        }

        public void PostAdvisoryMsg(System.Resources.ResourceManager res, string key, params object[] args) {
            string text = res == null ? null : res.GetString(key);
            Set(string.Format(text ?? key, args));
        }

        public void PostErrorMsg(int errorNumber, string message) {
            Set(errorNumber + ", " + message);
        }

        // Clears the line only while it still shows this advisory.
        public void ClearAdvisoryMsg(string message) {
            if (CurrentMessage == message)
                Set(null);
        }

        public void ClearMsgLine() {
            Set(null);
        }

        private void Set(string message) {
            CurrentMessage = message;
            if (MessageChanged != null)
                MessageChanged(this, EventArgs.Empty);
        }
    }
}
