// Stand-in for the host's 1xEV-DO reverse link code domain views as the reverse link interface numbers them (the order of the view choice).
namespace Agilent.SA.Measurements.Cdma1xEvdoRLAPI {
    public enum ViewSelect {
        CDPAndMetricsView_1,
        CDPView_2,
        IQErrorQuadView_3,
        CodeDomainQuadView_4,
        DemodBitsView_5,
    }
}
