// Stand-in for the host's WimaxOfdmaPredefWibro: the predefined WiBro channel bandwidths.
namespace Agilent.SA.Measurements {
    public enum WimaxOfdmaPredefWibro {
        Predef_10MHz, Predef_20MHz, Predef_38MHz,
        Wibro17_5MHz,
        Wibro4_375MHz,
        Wibro8_75MHz,
    }
}
