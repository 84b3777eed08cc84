// Stand-in for the noise figure engine's message and label catalog: the strings the noise figure views and panels read, from NoiseFigureResources.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Agilent.SA.Measurements.NoiseFigure {
    public class NoiseFigureResources {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager {
            get { return resourceMan ?? (resourceMan = new ResourceManager(typeof(NoiseFigureResources))); }
        }

        public static CultureInfo Culture { get; set; }

        public static string BW { get { return ResourceManager.GetString("BW", Culture); } }
        public static string CalFailed { get { return ResourceManager.GetString("CalFailed", Culture); } }
        public static string CalMessage { get { return ResourceManager.GetString("CalMessage", Culture); } }
        public static string CalMessageWhenInternalCalIsOn { get { return ResourceManager.GetString("CalMessageWhenInternalCalIsOn", Culture); } }
        public static string CalibrationMessageBoxTitle { get { return ResourceManager.GetString("CalibrationMessageBoxTitle", Culture); } }
        public static string Default { get { return ResourceManager.GetString("Default", Culture); } }
        public static string DefaultTcold { get { return ResourceManager.GetString("DefaultTcold", Culture); } }
        public static string DeleteUserCalMessage { get { return ResourceManager.GetString("DeleteUserCalMessage", Culture); } }
        public static string DeleteUserCalMessageBoxTitle { get { return ResourceManager.GetString("DeleteUserCalMessageBoxTitle", Culture); } }
        public static string ManualCalColdText { get { return ResourceManager.GetString("ManualCalColdText", Culture); } }
        public static string ManualCalComplete { get { return ResourceManager.GetString("ManualCalComplete", Culture); } }
        public static string ManualCalCompleteMsgBoxTitle { get { return ResourceManager.GetString("ManualCalCompleteMsgBoxTitle", Culture); } }
        public static string ManualCalHotText { get { return ResourceManager.GetString("ManualCalHotText", Culture); } }
        public static string ManualCalMessage { get { return ResourceManager.GetString("ManualCalMessage", Culture); } }
        public static string ManualMeasColdText { get { return ResourceManager.GetString("ManualMeasColdText", Culture); } }
        public static string ManualMeasComplete { get { return ResourceManager.GetString("ManualMeasComplete", Culture); } }
        public static string ManualMeasCompleteMsgBoxTitle { get { return ResourceManager.GetString("ManualMeasCompleteMsgBoxTitle", Culture); } }
        public static string ManualMeasHotText { get { return ResourceManager.GetString("ManualMeasHotText", Culture); } }
        public static string ManualModeMessage_ColdSourceCal { get { return ResourceManager.GetString("ManualModeMessage_ColdSourceCal", Culture); } }
        public static string ManualModeMessage_ColdSourceMeas { get { return ResourceManager.GetString("ManualModeMessage_ColdSourceMeas", Culture); } }
        public static string ManualModeMessage_HotSourceCal { get { return ResourceManager.GetString("ManualModeMessage_HotSourceCal", Culture); } }
        public static string ManualModeMessage_HotSourceMeas { get { return ResourceManager.GetString("ManualModeMessage_HotSourceMeas", Culture); } }
        public static string NoiseSourceLabel { get { return ResourceManager.GetString("NoiseSourceLabel", Culture); } }
        public static string NoiseSourceNorm { get { return ResourceManager.GetString("NoiseSourceNorm", Culture); } }
        public static string NoiseSourceSNS { get { return ResourceManager.GetString("NoiseSourceSNS", Culture); } }
        public static string Off { get { return ResourceManager.GetString("Off", Culture); } }
        public static string On { get { return ResourceManager.GetString("On", Culture); } }
        public static string OptimizePreselMessageBoxTitle { get { return ResourceManager.GetString("OptimizePreselMessageBoxTitle", Culture); } }
        public static string Points { get { return ResourceManager.GetString("Points", Culture); } }
        public static string PreselMessage { get { return ResourceManager.GetString("PreselMessage", Culture); } }
        public static string SNS { get { return ResourceManager.GetString("SNS", Culture); } }
        public static string StartFrequency { get { return ResourceManager.GetString("StartFrequency", Culture); } }
        public static string StopFrequency { get { return ResourceManager.GetString("StopFrequency", Culture); } }
        public static string Tcold { get { return ResourceManager.GetString("Tcold", Culture); } }
        public static string TextApplyCalOff { get { return ResourceManager.GetString("TextApplyCalOff", Culture); } }
        public static string TextApplyCalOn { get { return ResourceManager.GetString("TextApplyCalOn", Culture); } }
        public static string User { get { return ResourceManager.GetString("User", Culture); } }
    }
}
