// Stand-in for the host's IDataObject: a named value that tells when it changes.
using System;

namespace Keysight.SA.Data {
    public interface IDataObject {
        string Name { get; }
        object Value { get; set; }
        bool Enabled { get; set; }
        event EventHandler BeforeValueChanged;
        event EventHandler AfterValueChanged;
        event EventHandler EnabledChanged;
    }
}
