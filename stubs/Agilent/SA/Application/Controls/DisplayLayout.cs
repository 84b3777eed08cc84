// Stand-in for the host's display layout: how the screen passes from one layout to another (here the new layout always shows at once).
namespace Agilent.SA.Application.Controls {
    public static class DisplayLayout {
        public enum Transition {
            ImmediateCut,
        }
    }
}
