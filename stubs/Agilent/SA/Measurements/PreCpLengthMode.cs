// Stand-in for the host's PreCpLengthMode enum: the LTE cyclic prefix lengths.
namespace Agilent.SA.Measurements {
    public enum PreCpLengthMode {
        Normal,
        Extended
    }
}
