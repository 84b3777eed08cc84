// Stand-in for the host framework's Agilent.SA.Application.ViewDisplayPanelInfo (not part of this product's source).
namespace Agilent.SA.Application {
    public class ViewDisplayPanelInfo {
    }
}
