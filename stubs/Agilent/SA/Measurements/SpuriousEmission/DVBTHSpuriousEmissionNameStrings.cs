// Stand-in for the host's digital video (DVB-T/H) spurious emission dictionary names.
namespace Agilent.SA.Measurements.SpuriousEmission {
    public static class DVBTHSpuriousEmissionNameStrings {
        public const string CHMeanPowerForDVBTH = SpuriousEmissionNameStrings.CHMeanPowerForDVBTH;
    }
}
