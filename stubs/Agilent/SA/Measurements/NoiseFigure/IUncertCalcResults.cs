// Stand-in for the engine's results of the noise figure uncertainty calculator: the uncertainty
// (dB) with a user calibration, the internal calibration and no calibration, and each swept.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public interface IUncertCalcResults {
        IDoubleParameter UserCalUncertainty { get; }
        IDoubleParameter IntCalUncertainty { get; }
        IDoubleParameter UnCalUncertainty { get; }
        SAListParameter<float> UserCalUncertaintyTrace { get; }
        SAListParameter<float> IntCalUncertaintyTrace { get; }
        SAListParameter<float> UnCalUncertaintyTrace { get; }
        bool IntCalValid { get; }
        event EventHandler TracesUpdated;
    }
}
