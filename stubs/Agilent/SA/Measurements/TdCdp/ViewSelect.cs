// Stand-in for the host's TD-SCDMA code domain view choice: the result views of the screen.
namespace Agilent.SA.Measurements.TdCdp {
    public enum ViewSelect {
        ActiveOnly,
        CDE,
        CDEQualityView,
        CDP,
        CDPErrorVec,
        CDPPras,
        CODEDOMAIN,
        CTSP,
        CdQuadView,
        CdeView,
        CdmResultGraph,
        CdpView,
        CodeDomain,
        CodeDomainPowerView,
        DEMODBITS,
        ERROR,
        ErrorQuadView,
        METRICS,
        Quad,
        SlotConstellationView,
        SymbolPowerView,
        SymbolPowerView2,
        View1,
        View4,
    }
}
