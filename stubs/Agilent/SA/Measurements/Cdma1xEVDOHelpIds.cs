// Stand-in for the host's help topic numbers of the 1xEV-DO keys the reverse link rho screen opens: one a key, each its own number.
namespace Agilent.SA.Measurements {
    public static class Cdma1xEVDOHelpIds {
        public const int AmplitudeYAutoScale = 31001;
        public const int AmplitudeYAutoScale2 = 31002;
        public const int AmplitudeYAutoScale3 = 31003;
        public const int AmplitudeYAutoScale4 = 31004;
        public const int AmplitudeYRefPos = 31005;
        public const int AmplitudeYRefPos2 = 31006;
        public const int AmplitudeYRefPos3 = 31007;
        public const int AmplitudeYRefValue = 31008;
        public const int AmplitudeYRefValue2 = 31009;
        public const int AmplitudeYRefValue3 = 31010;
        public const int AmplitudeYRefValue4 = 31011;
        public const int AmplitudeYScaleDiv = 31012;
        public const int AmplitudeYScaleDiv2 = 31013;
        public const int AmplitudeYScaleDiv3 = 31014;
        public const int BandWidthKeyIsPressed = 31015;
        public const int MeasContinuousIsPressed = 31016;
        public const int MeasSingleIsPressed = 31017;
        public const int TraceKeyIsPressed = 31018;
        public const int XScaleKeyIsPressed = 31019;
    }
}
