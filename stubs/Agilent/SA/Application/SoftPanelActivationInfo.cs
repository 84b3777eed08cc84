// Stand-in for the host framework's Agilent.SA.Application.SoftPanelActivationInfo (not part of this product's source).
namespace Agilent.SA.Application {
    public class SoftPanelActivationInfo {
    }
}
