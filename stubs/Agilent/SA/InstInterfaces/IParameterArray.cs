// Stand-in for the host's IParameterArray: a fixed number of parameters of one kind (per trace, per marker, ...).
using System;
using System.Collections;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public interface IParameterArray : IEnumerable {
        string Name { get; }
        int Size { get; }
        int Count { get; }
        Type ElementType { get; }
        IParameter this[int index] { get; }
        // Raised after any element's value changes; the sender is the element.
        event EventHandler AfterValueChanged;
    }
}
