// Stand-in for the host framework's Agilent.SA.Application.Controls.LayoutType (not part of this product's source).
namespace Agilent.SA.Application.Controls {
    public class LayoutType {
    }
}
