// Stand-in for the host's MeasCommonGsmHelpIds: the help topics of the GSM radio and modulation menus (kept only).
namespace Agilent.SA.Measurements {
    public enum MeasCommonGsmHelpIds {
        GsmAqpskAutoDet = 41100,
        GsmAqpskSCPIR = 41101,
        GsmConfigManualSync = 41102,
        GsmModScheme = 41103,
        GsmModSchemeEdge = 41104,
        GsmModSchemeHsr = 41105,
        GsmRadio = 41106,
        GsmRadioBand = 41107,
        GsmRadioBtsType = 41108,
        GsmRadioCarrier = 41109,
        GsmRadioDevice = 41110,
        GsmRadioFreqHopping = 41111,
        GsmRadioPwrControlLvl = 41112,
    }
}
