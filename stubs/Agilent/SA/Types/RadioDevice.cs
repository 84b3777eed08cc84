// Stand-in for the host framework's Agilent.SA.Types.RadioDevice (not part of this product's source).
namespace Agilent.SA.Types {
    public class RadioDevice {
    }
}
