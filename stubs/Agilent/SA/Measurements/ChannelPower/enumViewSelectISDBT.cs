// Stand-in for the host's view choices of the ISDB-T channel power screen (its View Selection): RF spectrum, shoulder attenuation.
// The marker handler names them by what a marker stands on: Shoulder the RF spectrum (the carrier with its shoulders),
// Spectrum the shoulder attenuation view's side-band spectra (left or right window).
namespace Agilent.SA.Measurements.ChannelPower {
    public enum enumViewSelectISDBT {
        Rf_Spectrum,
        Shoulder_Attenuation,
        Spectrum = Shoulder_Attenuation,
        Shoulder = Rf_Spectrum,
        View1 = Rf_Spectrum,
        View2 = Shoulder_Attenuation,
    }
}
