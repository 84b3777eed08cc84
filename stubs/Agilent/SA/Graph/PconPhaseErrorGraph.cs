// Stand-in for the host's PconPhaseErrorGraph: the power step chip phase graph (chip phase, its average, the discontinuities).
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PconPhaseErrorGraph : PconGraph {
        /// <summary>The designer writes the marker count unsigned.</summary>
        public new uint MkrsCount { get { return (uint)base.MkrsCount; } set { base.MkrsCount = (int)value; } }
    }
}
