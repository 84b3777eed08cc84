// Stand-in for the host's IMeasurement: a measurement as the views see it (name, data dictionary, average counter event).
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public interface IMeasurement : IDataContainer {
        string Name { get; }
        IDataDictionary DataDictionary { get; }
        /// <summary>True once the measurement is set up to give results.</summary>
        bool IsPrepared { get; }
        event EventHandler CounterSurpassed;
        /// <summary>The application (mode) the measurement runs in.</summary>
        IApplication ParentApplication { get; }
        /// <summary>Continuous (true) or single measuring.</summary>
        Keysight.SA.Data.IBooleanParameter ContinuousMode { get; }
        /// <summary>Restore Meas Defaults: puts every setting back to its preset value.</summary>
        void Preset();
    }
}
