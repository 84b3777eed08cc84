// Stand-in for the host's ACP state factory of miscellaneous settings: the offset types (from the carrier's center or edge).
namespace Agilent.SA.Measurements.Acpr {
    public static class AcprMiscParamStateFactory {
        public enum OffsetType {
            Center,
            Edge,
            Fixed = Center,
            Offset = Center,
            OffsetToEdge = Edge,
        }
    }
}
