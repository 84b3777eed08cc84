// Stand-in for the host's registry key paths.
namespace Agilent.SA.Utils {
    public static class RegistryKeys {
        public const string Simulation = @"Software\Instrument\Simulation";
        public const string DevUi = @"Software\Instrument\DevUi";
    }
}
