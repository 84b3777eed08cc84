// Stand-in for the host's combined fixed WiMAX view choice: the result list, the RF envelope and the parameter list.
namespace Agilent.SA.Measurements.CombinedFixWimax {
    public enum ViewSelect {
        ResultView,
        RFSpectrumEnvelopeView,
        ParameterEditorView,
        power = ResultView,
        rfEnvelope = RFSpectrumEnvelopeView,
        parameterList = ParameterEditorView
    }
}
