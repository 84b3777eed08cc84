// Stand-in for the host's EnumMemberInfo: one choice of an enum parameter, with its label and enabled state.
using System;

namespace Keysight.SA.Data {
    public class EnumMemberInfo {
        private bool _enabled = true;

        public EnumMemberInfo(object member) {
            Member = member;
            DisplayName = member == null ? "" : member.ToString();
        }

        /// <summary>A member with its label, remote name, value and enabled state (the last flag, whether it is shown, is always so here).</summary>
        public EnumMemberInfo(object member, string displayName, string scpiString, int value, bool enabled, bool visible) : this(member) {
            DisplayName = displayName;
            SCPIString = scpiString;
            Order = value;
            Enabled = enabled;
        }

        public object Member { get; private set; }
        public Enum EnumValue { get { return Member as Enum; } }
        public string DisplayName { get; set; }
        /// <summary>The member's name in remote commands (its enum name here).</summary>
        public string SCPIString { get { return _scpi ?? DisplayName; } set { _scpi = value; } }
        private string _scpi;
        /// <summary>The member's place (from 1) among the parameter's members.</summary>
        public int Order { get; set; }
        public string DisabledErrorMessage { get; set; }

        public event EventHandler EnabledChanged;

        public bool Enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) return;
                _enabled = value;
                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public override string ToString() { return DisplayName; }
    }
}
