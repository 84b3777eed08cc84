// Stand-in for the host's DVB-T2 EVM measurement: its data dictionary holds the settings and results the presentation
// reads, its help numbers by menu and key, the frame synchronization and the copy of the channel response into the
// normalize reference.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public class T2EVMMeasurement : DTMBEvmMeasurement.DTMBEvmMeasurement {
        /// <summary>The help numbers of the DVB-T2 menus and their keys.</summary>
        public enum helpContext {
            AdvancedPanelInfo_Control_9 = 33000,
            EVMMeasSetupAdvancedPanelInfo,
            EVMMeasSetupAdvancedPanelInfo_Control_1,
            EVMMeasSetupAdvancedPanelInfo_Control_2,
            EVMMeasSetupAdvancedPanelInfo_Control_3,
            EVMMeasSetupAdvancedPanelInfo_Control_4,
            EVMMeasSetupAdvancedPanelInfo_Control_6,
            EVMMeasSetupAdvancedPanelInfo_Control_7,
            EVMMeasSetupDemodPanelInfo,
            EVMMeasSetupDemodPanelInfo_Control_1,
            EVMMeasSetupDemodPanelInfo_Control_2,
            EVMMeasSetupDemodPanelInfo_Control_3,
            EVMMeasSetupDemodPanelInfo_Control_4,
            EVMMeasSetupDemodPanelInfo_Control_5,
            EVMMeasSetupDemodPanelInfo_Control_6,
            EVMMeasSetupDemodPanelInfo_Control_7,
            EVMMeasSetupDemodPanelInfo_Control_8,
            EVMMeasSetupPanelInfo_Control_10,
            EVMMeasSetupPanelInfo_Control_11,
            EVMMeasSetupPanelInfo_Control_8,
            T2FFTStartPosPanelInfo,
        }

        public T2EVMMeasurement() : base("DVB-T2 EVM") {
            DataDictionary d = (DataDictionary)DataDictionary;
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerDataHandler.MARKER_NUM, typeof(MarkerTrace), MarkerTrace.PolarTrace);
            RememberPresets();
            MarkerDataHandler = new MarkerDataHandler(d);
        }

        public new MarkerDataHandler MarkerDataHandler { get; private set; }

        /// <summary>Whether the last L1 signalling decoded was not valid (no frame was synchronized since the last restart).</summary>
        public bool L1ResultsInvalid { get; private set; }

        /// <summary>Synchronizes to the next frame now: the measurement restarts, and the L1 results wait for it.</summary>
        public void SyncTrig() {
            L1ResultsInvalid = true;
            AbortAndRestart();
            L1ResultsInvalid = false;
        }

        /// <summary>Copies the measured channel amplitude response into the normalize reference trace.</summary>
        public void DoCopyTrace() {
            SAListParameter<float> reference = DataDictionary.SafeGet<SAListParameter<float>>("RefCFRTraceStore"), response = DataDictionary.SafeGet<SAListParameter<float>>("AmpvsCarrier");
            if (reference != null && response != null)
                reference.Value = response.Value;
        }
    }
}
