// Stand-in for the host's IVsaMeasurementBase: a vector signal analysis measurement as its panels see it (traces, markers, data registers, run state).
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.VSA {
    public interface IVsaMeasurementBase : IMeasurement {
        ITraceViewList Traces { get; }
        IMarkerViewList Markers { get; }
        DataRegisters DataRegisters { get; }
        /// <summary>The acquisition engine (run state).</summary>
        Agilent.SA.UI.VSA.Common.Measurement Measurement { get; }
        bool IsDigitalDemod { get; }
        /// <summary>Whether the demodulation format set is a frequency shift keying one.</summary>
        bool IsFskMod { get; }
        bool UWPathControlEnabled { get; }
        void Preset();
        /// <summary>Copies trace trace0's data (0-based) into data register register0 (0-based).</summary>
        void CopyTraceToRegister(int trace0, int register0);
    }
}
