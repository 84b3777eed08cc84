// Stand-in for the host's IdenFormat enum: the modulation stages of an iDEN signal.
namespace Agilent.SA.Measurements.Model.VSA {
    public enum IdenFormat {
        FirstStageModQ4,
        FinalStageModQ4,
        FinalStageModQ16,
    }
}
