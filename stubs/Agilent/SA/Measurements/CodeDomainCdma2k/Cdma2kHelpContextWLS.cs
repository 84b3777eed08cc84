// Stand-in for the host's cdma2000 code domain help topic numbers: one a key the panels name, each its own number.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum Cdma2kHelpContextWLS {
        HelpIdCDPView = 27301,
        HelpIdCdpAmpYScale_AutoScaling = 27302,
        HelpIdCdpAmpYScale_RefPosition = 27303,
        HelpIdCdpAmpYScale_RefValue = 27304,
        HelpIdCdpAmpYScale_ScalePerDiv = 27305,
        HelpIdCdpAmplitudeYScale = 27306,
        HelpIdCdpViewSelect_CDPAndCDE = 27307,
        HelpIdCdpViewSelect_CDPAndMetrics = 27308,
        HelpIdCdpViewSelect_CodeDomain = 27309,
        HelpIdCdpViewSelect_DemodBits = 27310,
        HelpIdCdpViewSelect_IQError = 27311,
    }
}
