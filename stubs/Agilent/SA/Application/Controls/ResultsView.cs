// Stand-in for the host framework's Agilent.SA.Application.Controls.ResultsView (not part of this product's source).
namespace Agilent.SA.Application.Controls {
    public class ResultsView {
    }
}
