// Stand-in for the host's MarkerTrace of GMSK phase and frequency error: the traces a marker can sit on (each the index of its result trace); I, Q and Measured name the polar, phase and envelope traces.
namespace Agilent.SA.Measurements.GmskPfer {
    public enum MarkerTrace {
        Phase = 0,
        PhaseFreq = 1,
        RFEnv = 4,
        IqPolar = 5,
        I = IqPolar,
        Q = Phase,
        Measured = RFEnv,
        Result_I_Ref = RFEnv,
        IQPolarGraph = IqPolar,
        StandardTrajectory = IqPolar,
        PhaseError = Phase,
        PhaseErrorTrajectory = Phase,
        PhaseErrorWithFreq = PhaseFreq,
        PhaseErrorWithFreqErrTraject = PhaseFreq,
        RFEnvelope = RFEnv,
        RfEnvelope = RFEnv,
    }
}
