// Stand-in for the host's EnumParameterArray: enum settings by index.
using System;

namespace Keysight.SA.Data {
    public class EnumParameterArray : ParameterArray<EnumParameter>, IEnumParameterArray {
        public EnumParameterArray(string name, int count, Type enumType, object value) : base(name, count, n => new EnumParameter(n, enumType, value)) {
        }

        protected EnumParameterArray(string name, int count, Func<string, EnumParameter> create) : base(name, count, create) {
        }

        IEnumParameter IEnumParameterArray.this[int index] { get { return this[index]; } }

        public Type EnumType { get { return Size > 0 ? this[0].EnumType : null; } }

        private bool _enabled = true;

        public event EventHandler EnabledChanged;

        /// <summary>Whether the setting as a whole may be changed now; EnabledChanged tells when that changes.</summary>
        public bool Enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) return;
                _enabled = value;
                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>What a press on a key of a disabled array posts.</summary>
        public string DisabledErrorMessage { get; set; }
    }
}
