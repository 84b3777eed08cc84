// Stand-in for the host's TD-SCDMA code domain views: the container's six layouts; the View/Display panel's, the
// marker handler's and the graphs' names for each layout (a graph kind is the layout it is made for) after them.
namespace Agilent.SA.Measurements.TdCdp {
    public enum ViewSelect {
        CdpView,
        CdeView,
        Quad,
        CdQuadView,
        CodeDomainPowerView,
        SlotConstellationView,
        CDP = CdpView,
        View1 = CdpView,
        CodeDomain = CdpView,
        CDE = CdeView,
        CDPErrorVec = CdeView,
        CdmResultGraph = CdeView,
        CDEQualityView = CdeView,
        ERROR = Quad,
        ErrorQuadView = Quad,
        CODEDOMAIN = CdQuadView,
        CTSP = CdQuadView,
        View4 = CdQuadView,
        SymbolPowerView = CdQuadView,
        DEMODBITS = CodeDomainPowerView,
        CDPPras = CodeDomainPowerView,
        ActiveOnly = CodeDomainPowerView,
        SymbolPowerView2 = CodeDomainPowerView,
        METRICS = SlotConstellationView,
    }
}
