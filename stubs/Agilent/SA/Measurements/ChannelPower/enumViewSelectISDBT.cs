// Stand-in for the host's view choices of the ISDB-T channel power screen (its View Selection): RF spectrum, shoulder attenuation.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum enumViewSelectISDBT {
        Rf_Spectrum,
        Shoulder_Attenuation,
        Spectrum = Rf_Spectrum,
        Shoulder = Shoulder_Attenuation,
        View1 = Rf_Spectrum,
        View2 = Shoulder_Attenuation,
    }
}
