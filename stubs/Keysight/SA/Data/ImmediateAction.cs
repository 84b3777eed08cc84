// Stand-in for the host's ImmediateAction: a named action of the measurement that a key runs through its callback.
using System;

namespace Keysight.SA.Data {
    public class ImmediateAction : IParameter {
        public ImmediateAction(string name, Delegate callback) {
            Name = name;
            CallbackDelegate = callback;
        }

        public string Name { get; private set; }
        public Delegate CallbackDelegate { get; private set; }
        public bool Enabled { get; set; } = true;
        public string DisabledErrorMessage { get; set; }
        public string FormatString { get; set; }

        // As a setting of the dictionary: known by its name, with no value of its own.
        public string Key { get; set; }
        public string DisplayName { get; set; }
        public object Value { get { return null; } set { } }
        public string FormattedValue { get { return string.Empty; } }
        public Agilent.SA.Serialize.SaveRecallTypeValue SaveRecallType { get; set; }
        public Agilent.SA.InstInterfaces.IParameterArray ParameterArray { get; set; }
#pragma warning disable 67
        public event EventHandler DataTouched, BeforeValueChanged, AfterValueChanged, EnabledChanged;
        public event EventHandler FormattedValueChanged { add { } remove { } }
#pragma warning restore 67
    }
}
