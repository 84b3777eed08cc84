// Stand-in for the host's settings that every measurement application's measurement shares and
// its common measurement bar reads: input, attenuation, preamp, external gains, IF gain, averaging
// counters and the trigger, filled into a measurement's dictionary as GpsaParameters fills them.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements {
    internal static class CommonMeasParameters {
        internal static void Fill(IDataDictionary d) {
            FromSystem(d, "PlatformDatabase");
            FromSystem(d, "Input Port");
            FromSystem(d, "BBIQ SignalInput");
            Enum(d, "RF Signal Input", SignalInput.RF);
            Freq(d, "Span", 5e6, 0, 3.6e9);
            RelativeAmplitudeParameter mechAtten = Rel(d, "Mechanical Atten", 10, 0, 70);
            RelativeAmplitudeParameter elecAtten = Rel(d, "Electrical Atten", 0, 0, 24);
            BooleanParameter elecAttenOn = Bool(d, "Electrical Atten State", false);
            RelativeAmplitudeParameter totalAtten = Rel(d, "TotalAtten", 10, 0, 94);
            // The total attenuation is the mechanical one plus the electrical one while that is on.
            EventHandler atten = (s, e) => totalAtten.Value = mechAtten.Value + (elecAttenOn.Value ? elecAtten.Value : 0);
            mechAtten.AfterValueChanged += atten;
            elecAtten.AfterValueChanged += atten;
            elecAttenOn.AfterValueChanged += atten;
            Enum(d, "Pre-Adjust Atten", PreAdjustAttenMethod.Off);
            Enum(d, "MechanicalAttenStepEnum", MechAttenStep.Ten);
            // The attenuator's step and the preamp's mode, as the attenuation and preamp panels read them.
            if (!d.Contains("Mechanical Atten Step Size")) Rel(d, "Mechanical Atten Step Size", 10, 2, 10);
            if (!d.Contains("MechanicalAttenStepEnum")) Enum(d, "MechanicalAttenStepEnum", MechAttenStep.Ten);
            if (!d.Contains("TenDbStepOnly")) Bool(d, "TenDbStepOnly", false);
            if (!d.Contains("Internal Preamp Mode")) d["Internal Preamp Mode"] = new PreampModeEnumParam("Internal Preamp Mode", PreampMode.Off);
            if (!d.Contains("PreampMaxFreq")) Freq(d, "PreampMaxFreq", 3.6e9, 0, MaxFrequency);
            Amp(d, "RangeInDbm", 0, -170, 30);
            Bool(d, "Internal Preamp", false);
            Enum(d, "Internal Preamp Band", PreampBand.LowBand);
            Enum(d, "Microwave Path Control", MicrowavePathEnum.Standard);
            Rel(d, "ExtGainBtsDb", 0, -100, 100);
            Rel(d, "ExtGainMsDb", 0, -100, 100);
            Rel(d, "ExtGainPreampDb", 0, -100, 100);
            Enum(d, "BBIQ I Range", BbiqGainRange.Zero);
            Enum(d, "BBIQ Q Range", BbiqGainRange.Zero);
            d["BBIQ Range Auto"] = new OnOffParameter("BBIQ Range Auto", OnOffValue.On);
            Rel(d, "BBIQ ExtIGain", 0, -100, 100);
            Rel(d, "BBIQ ExtQGain", 0, -100, 100);
            if (!d.Contains("IFGain")) Bool(d, "IFGain", false);
            if (!d.Contains("IFGainAuto")) Bool(d, "IFGainAuto", true);
            Put(d, new EnumParameter<RadioDevice>("Radio Device", RadioDevice.Bts));
            Int(d, "Average Counter", 0, 0, 20001);
            Int(d, "Phase Noise Opt", 0, 0, 4);
            Bool(d, "Phase Noise Opt Auto", true);
            d["NoiseCorrections"] = new OnOffParameter("NoiseCorrections", OnOffValue.Off);
            Bool(d, "GateState", false);
            FillTrigger(d);
            // The common measurement bar names free run FreeRun.
            ((IDataObject)d["TriggerSource"]).Value = TriggerSource.FreeRun;
        }
    }
}
