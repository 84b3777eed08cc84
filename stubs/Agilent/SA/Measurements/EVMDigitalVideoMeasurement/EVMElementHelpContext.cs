// Stand-in for the host's DVB-T/H EVM help topics of the views and the View/Display menu.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum EVMElementHelpContext {
        EVMDig_ViewDisplayMenuHelpContext = 41000, EVMDig_Display_Context, EVMDig_IQPolarView_Context, EVMDig_IQErrorView_Context, EVMDig_FreqResponseView_Context,
        EVMDig_ImpulseResponseView_Context, EVMDig_TPSDecoding_Context, EVMDig_BERView_Context, EVMDig_DVBNumericResult_Context, EVMDig_MERvsTimeView_Context,
    }
}
