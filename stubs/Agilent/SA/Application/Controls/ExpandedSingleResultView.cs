// Stand-in for the host's results view of one main result with an optional sub result above it (a gate view over a spectrum).
namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class ExpandedSingleResultView : ResultsView {
        /// <summary>The result the view is about, and the one shown with it.</summary>
        public ResultControl MainResult { get; set; }
        public ResultControl SubResult { get; set; }
    }
}
