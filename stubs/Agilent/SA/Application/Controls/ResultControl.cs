// Stand-in for the host framework's Agilent.SA.Application.Controls.ResultControl (not part of this product's source).
namespace Agilent.SA.Application.Controls {
    public class ResultControl {
    }
}
