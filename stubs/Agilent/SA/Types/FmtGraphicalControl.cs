// Stand-in for the host's FmtGraphicalControl enum: the kind of graph beside the FMT mask table (no member is named).
namespace Agilent.SA.Types {
    public enum FmtGraphicalControl {
    }
}
