// Stand-in for the host's marker type info: the marker types the marker panels name.
namespace Agilent.SA.Measurements {
    namespace MarkerDepInfos {
        public enum MarkerType {
            Normal,
            Delta,
            Off,
            normal = Normal,
            delta = Delta,
            off = Off,
            Fixed,
            Absolute,
            Relative,
            Span,
            NORMAL,
            REF,
            FIX,
        }
    }
}
