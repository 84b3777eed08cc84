// Stand-in for the host framework's Agilent.SA.InstInterfaces.SweepTypeGroup (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public class SweepTypeGroup {
    }
}
