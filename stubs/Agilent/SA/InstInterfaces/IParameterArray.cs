// Stand-in for the host's IParameterArray: a resizable row of parameters of one kind (per trace, per marker, ...).
using System;
using System.Collections;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public interface IParameterArray : IEnumerable {
        string Key { get; set; }
        int Size { get; set; }
        IParameter this[int index] { get; }
        // The index of the element (a sender of an element's change event), or -1.
        int FindIndex(object element);
        // Raised after any element's value changes.
        event EventHandler AfterValueChanged;
    }
}
