// Stand-in for the host's preference names: the input impedance.
namespace Agilent.SA.InstInterfaces {
    public static class PrefKeys {
        public const string c_Impedance = "Impedance";
    }
}
