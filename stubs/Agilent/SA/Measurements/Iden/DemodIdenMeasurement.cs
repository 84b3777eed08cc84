// Stand-in for the host's iDEN demodulation measurement: a VSA measurement whose dictionary adds the iDEN slot
// format and the demodulation settings (slot, sub-channel, search and result length, filter, pilot tracking,
// normalize), the EVM, PvT and BER tests with their limits, Preset to Standard (the settings back to the standard's)
// and the display presets.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Model.VSA;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.Iden {
    public class DemodIdenMeasurement : VsaMeasurementBase {
        public DemodIdenMeasurement() : base("iDEN Demod") {
            IDataDictionary d = DataDictionary;
            Enum(d, NameStringSharedIden.SlotFormat, IdenSlotFormat.InputTimeslot);
            Int(d, NameStringDemodIden.Slot, 1, 1, 6);
            Enum(d, NameStringDemodIden.Subchan, IdenSubchan.LO);
            Int(d, NameStringDemodIden.UIWCarrier, 1, 1, 4);
            Time(d, NameStringDemodIden.SearchLen, 90e-3, 1e-3, 1);
            Int(d, NameStringDemodIden.ResLen, 216, 1, 10000);
            Double(d, NameStringDemodIden.FilterAlpha, 0.2, 0.05, 1);
            Double(d, NameStringDemodIden.TimeScaleFactor, 1, 0.5, 2);
            foreach (string b in new[] { NameStringDemodIden.PilotTrk, NameStringDemodIden.Normalize, NameStringDemodIden.InclDroop,
                NameStringDemodIden.InclSyncPilotSyms, NameStringDemodIden.ExtFreqLockRange })
                Bool(d, b, b != NameStringDemodIden.ExtFreqLockRange);
            Bool(d, NameStringDemodIden.TestEvm, true);
            Bool(d, NameStringDemodIden.TestPvt, true);
            Bool(d, NameStringDemodIden.TestBer, false);
            Double(d, NameStringDemodIden.MqualLimit, 20, 0, 100);
            Double(d, NameStringDemodIden.BERLimit, 1, 0, 100);
            d[NameStringDemodIden.PresetView] = new VsaImmediateActionEnum<IdenDemodPresetViewEnum>(NameStringDemodIden.PresetView);
            VsaImmediateAction preset = new VsaImmediateAction(NameStringDemodIden.PresetToStd);
            preset.OnAction += Preset;
            d[NameStringDemodIden.PresetToStd] = preset;
            RememberPresets();
        }

        public bool EvmTestOn { get { return Test(NameStringDemodIden.TestEvm); } }
        public bool PvtTestOn { get { return Test(NameStringDemodIden.TestPvt); } }
        public bool BerTestOn { get { return Test(NameStringDemodIden.TestBer); } }

        private bool Test(string name) { return ((IBooleanParameter)DataDictionary[name]).Value; }
    }
}
