// Stand-in for the host's power spectral density unit: the bandwidth a density result is given in, per Hz or per MHz.
namespace Agilent.SA.Types {
    public enum PowerSpectralDensityUnit {
        PerHz,
        PerMHz,
        // The names the screens and panels give the two units.
        MHz = PerMHz,
        DbmPerHz = PerHz,
        DbmPerMHz = PerMHz,
        dBmHz = PerHz,
        WPerHz = PerHz,
        Milliwatt = PerHz,
        DBM_PER_HZ = PerHz,
        DBm_Over_Hertz = PerHz,
        dBmMHz = PerMHz,
        dBm_MHz = PerMHz,
        dBm_Hz = PerHz,
        Dbm_MHz = PerMHz,
        DbmInMhz = PerMHz,
        MHzHighFreq = PerMHz,
        Per_Hz = PerHz,
        DBmPerHz = PerHz,
        PerMhz = PerMHz,
        DbmPerHertz = PerHz,
        dBm_per_Hz = PerHz,
        dBm_per_MHz = PerMHz,
        DBMHZ = PerHz,
        DBMMHZ = PerMHz,
    }
}
