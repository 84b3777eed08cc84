// Stand-in for the host's IMeasurement: a measurement as the views see it (name, data dictionary, average counter event).
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public interface IMeasurement : IDataContainer {
        string Name { get; }
        /// <summary>The name the remote commands give the measurement.</summary>
        string ScpiName { get; }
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
        /// <summary>Averaging on or off, its counter and its number (the measurement bar's Buffer cell).</summary>
        Keysight.SA.Data.IBooleanParameter AverageState { get; }
        Keysight.SA.Data.IIntParameter AverageCounter { get; }
        Keysight.SA.Data.IIntParameter AverageNumber { get; }
        /// <summary>True once the average counter has reached the average number.</summary>
        bool IsCounterSurpassed { get; }
    }
}
