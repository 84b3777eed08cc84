// Stand-in for the host's W-CDMA code domain WcdmaChannelType choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum WcdmaChannelType {
        CpichDlQpsk,
        DpcchUlBpsk,
        DpchDlQpsk,
        DpdchUlHpsk,
        EDpcchUlBpsk,
        EDpdchUlHpsk,
        HHsDpcchUlHpsk,
        HsDpcchUlHpsk,
        HsPdsch,
        HsPdsch16Qam,
        HsPdsch64Qam,
        HsPdschQpsk,
        HsScchQpsk,
        ScCcpchQpsk,
    }
}
