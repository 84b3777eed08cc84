// Stand-in for the engine's digital demodulation (VSA) measurement: a VSA measurement whose dictionary
// also holds the demodulation settings the digital demod screen and panels read (format, symbol rate,
// filters, sync, equalizer). Preset to Standard sets the format and symbol rate of the chosen standard.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.DemodDig {
    public class DemodDigMeasurement : VsaMeasurementBase {
        /// <summary>The display presets, numbered as the screen's view presets.</summary>
        public enum PresetViewType { Standard }

        public DemodDigMeasurement() : base("Digital Demod") {
            IDataDictionary d = DataDictionary;
            Enum(d, NameStringDemod.PresetView, PresetViewType.Standard);
            Bool(d, NameStringApp.VxaAFPEnabled, false);
            EnumParameter format = Enum(d, NameStringDemod.Type, Format.QPSK);
            FrequencyParameter rate = Freq(d, NameStringDemod.SymbolRate, 3.84e6, 1, 100e6);
            Double(d, NameStringDemod.FilterAlpha, 0.22, 0.05, 1);
            Enum(d, NameStringDemod.MeasFilterType, MeasFilterType.RootRaisedCosine);
            Enum(d, NameStringDemod.RefFilterType, RefFilterType.RaisedCosine);
            Enum(d, NameStringDemod.MeasFilterReg, RegisterNum.Register1);
            Enum(d, NameStringDemod.RefFilterReg, RegisterNum.Register1);
            Int(d, NameStringDemod.NumSymbols, 500, 10, 4096);
            Int(d, NameStringDemod.OutputPtsPerSymbol, 5, 1, 20);
            Bool(d, NameStringDemod.PPSCoupled, true);
            Double(d, NameStringDemod.ClockDelayAdjust, 0, -1, 1);
            Double(d, NameStringDemod.UserRotate, 0, -360, 360);
            Bool(d, NameStringDemod.Normalize, true);
            Bool(d, NameStringDemod.LowSNR, false);
            Bool(d, NameStringDemod.PulseSearch, false);
            Time(d, NameStringDemod.SearchLength, 1e-3, 1e-6, 1);
            Bool(d, NameStringDemod.SyncSearch, false);
            Str(d, NameStringDemod.SyncPattern, "0");
            Int(d, NameStringDemod.SyncOffset, 0, -100000, 100000);
            Bool(d, NameStringDemod.EqualizerState, false);
            Bool(d, NameStringDemod.EqualizerRunHold, true);
            Int(d, NameStringDemod.EqualizerFilterLength, 21, 3, 99);
            Double(d, NameStringDemod.NormEqConvergence, 1e-8, 1e-12, 1);
            d[NameStringDemod.EqualizerResetStrobe] = new VsaImmediateAction(NameStringDemod.EqualizerResetStrobe);
            Freq(d, NameStringDemod.DemodFSKDevRef, 1e3, 0, 100e6);
            Bool(d, NameStringDemod.DemodFSKDevRefAuto, true);
            Enum(d, NameStringDemod.CpmIndexUI, CpmIndexUI.Auto);
            Enum(d, NameStringDemod.EvmNormalizeRef, NormalizationReference.ConstellationMaximum);
            Double(d, NameStringDemod.ApskRing2Ratio, 2.57, 1, 10);
            Double(d, NameStringDemod.ApskRing3Ratio, 4.2, 1, 10);
            EnumParameter standard = Enum(d, NameStringDemod.PresetToStandard, Standards.GSM);
            standard.AfterValueChanged += (s, e) => {
                Standards std = (Standards)standard.Value;
                switch (std) {
                    case Standards.GSM: format.Value = Format.MSK; rate.Value = 270.833e3; break;
                    case Standards.Wcdma: format.Value = Format.QPSK; rate.Value = 3.84e6; break;
                    case Standards.BLUETOOTH: format.Value = Format.FSK2; rate.Value = 1e6; break;
                    case Standards.DVBT_16_QAM: format.Value = Format.QAM16; rate.Value = 6.9e6; break;
                    case Standards.DVBT_64_QAM: format.Value = Format.QAM64; rate.Value = 6.9e6; break;
                }
            };
            RememberPresets();
        }

        public override bool IsDigitalDemod { get { return true; } }

        /// <summary>The bits one symbol of the format carries.</summary>
        public static int BitsPerSymbol(Format format) {
            switch (format) {
                case Format.QPSK: case Format.SOQPSK: case Format.FSK4: case Format.FSKC4FM: case Format.HCPM:
                case Format.OffsetQPSK: case Format.Pi4DQPSK: case Format.DQPSK: return 2;
                case Format.PSK8: case Format.FSK8: case Format.Pi8D8PSK: case Format.D8PSK: case Format.PSKEDGE:
                case Format.VSB8: return 3;
                case Format.QAM16: case Format.FSK16: case Format.DVBQAM16: case Format.APSK16: case Format.APSK16DVB:
                case Format.VSB16: return 4;
                case Format.QAM32: case Format.DVBQAM32: case Format.APSK32: case Format.APSK32DVB: return 5;
                case Format.QAM64: case Format.DVBQAM64: return 6;
                case Format.QAM128: case Format.DVBQAM128: return 7;
                case Format.QAM256: case Format.DVBQAM256: return 8;
                case Format.QAM512: return 9;
                case Format.QAM1024: return 10;
                default: return 1;
            }
        }

        /// <summary>The 2-, 4-, 8- and 16-level FSK formats.</summary>
        public override bool IsFskMod {
            get {
                Format format = (Format)((IEnumParameter)DataDictionary[NameStringDemod.Type]).Value;
                return format == Format.FSK2 || format == Format.FSK4 || format == Format.FSK8 || format == Format.FSK16;
            }
        }
    }
}
