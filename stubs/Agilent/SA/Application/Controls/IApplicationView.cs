// Stand-in for the host framework's Agilent.SA.Application.Controls.IApplicationView (not part of this product's source).
namespace Agilent.SA.Application.Controls {
    public interface IApplicationView {
    }
}
