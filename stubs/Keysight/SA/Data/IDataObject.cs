// Stand-in for the host's IDataObject: a named value that tells when it changes.
using System;

namespace Keysight.SA.Data {
    public interface IDataObject : ISetting {
        string Name { get; }
        // The label shown for it.
        string DisplayName { get; }
        // The name the data dictionary holds it under.
        new string Key { get; set; }
        object Value { get; set; }
        bool Enabled { get; set; }
        // How the shown text writes the value ("{0:F4}s": 4 decimals, then the unit).
        string FormatString { get; set; }
        // Raised on every write of the value, changed or not.
        event EventHandler DataTouched;
        event EventHandler BeforeValueChanged;
        event EventHandler AfterValueChanged;
        event EventHandler EnabledChanged;
        // Raised when the value's shown text changes.
        event EventHandler FormattedValueChanged;
    }
}
