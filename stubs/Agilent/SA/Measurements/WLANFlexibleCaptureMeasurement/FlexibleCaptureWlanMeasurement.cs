// Stand-in for the host's WLAN flexible capture measurement: the summary (SAM) measurement of a channel, with the
// common input settings, the switches of its transmit power, spectrum mask and EVM steps, the list sequence's mechanical attenuation (set, or
// chosen by the RF level rule: the input level rounded up to 2 dB steps above 10 dB), and its view choice.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WLANSA;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WLANFlexibleCaptureMeasurement {
    public class FlexibleCaptureWlanMeasurement : SAMMeasurement {
        public FlexibleCaptureWlanMeasurement() {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            Bool(d, "Average State", false);
            Int(d, "Average Number", 10, 1, 20001);
            Enum(d, SAMParameterNameString.ViewSelect, WLSViewSelect.ResultView);
            Bool(d, "TXP Enable", true);
            Bool(d, "SEM Enable", false);
            Bool(d, "EVM Enable", false);
            Rel(d, "List Seq Mech Atten", 10, 0, 70);
            Enum(d, "Auto Set Rf Level Rules", ListSequencerAutoRfLevelRules.AutoMechAtten);
            RelativeAmplitudeParameter actual = Rel(d, "List Seq Actual Mech Atten", 10, 0, 70);
            IAmplitudeParameter level = (IAmplitudeParameter)d["Input Level"];
            Action follow = () => actual.Value = Math.Min(70, 10 + 2 * Math.Ceiling(Math.Max(0, level.Value + 10) / 2));
            level.AfterValueChanged += (s, e) => follow();
            follow();
            RememberPresets();
        }
    }
}
