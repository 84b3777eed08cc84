// Stand-in for the host's bandwidth parameter group: RBW, VBW, their auto modes and ratio, filter shape and type.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class BandGroup {
        public BandGroup(IDataDictionary data) {
            Rbw = DictionaryRegistration.Add(data, new FrequencyParameter("Resolution Band Width", 3e6, 1, 8e6));
            RbwMode = DictionaryRegistration.Add(data, new BooleanParameter("RbwMode", true));
            Vbw = DictionaryRegistration.Add(data, new FrequencyParameter("Video Band Width", 3e6, 1, 50e6));
            VbwMode = DictionaryRegistration.Add(data, new BooleanParameter("VbwMode", true));
            VbwRbwRatio = DictionaryRegistration.Add(data, new DoubleParameter("VbwRbwRatio", 1, 1e-5, 3e6));
            VbwRbwMode = DictionaryRegistration.Add(data, new BooleanParameter("VbwRbwMode", true));
            RbwShape = DictionaryRegistration.Add(data, new EnumParameter<RbwShape>("RbwShape", Application.RbwShape.Gaussian));
            RbwFilterBw = DictionaryRegistration.Add(data, new EnumParameter<RbwFilterBw>("Resolution Bandwidth Filter Bandwidth", Application.RbwFilterBw.ThreeDB));
            WideBandwidth = DictionaryRegistration.Add(data, new BooleanParameter("WideBandwidth", false));
            // In auto, VBW follows RBW through the VBW:RBW ratio.
            Rbw.AfterValueChanged += (s, e) => CoupleVbw();
            VbwRbwRatio.AfterValueChanged += (s, e) => CoupleVbw();
            VbwMode.AfterValueChanged += (s, e) => CoupleVbw();
            Vbw.AfterValueChanged += (s, e) => { if (!VbwMode.Value && Rbw.Value > 0) VbwRbwRatio.Value = Vbw.Value / Rbw.Value; };
        }

        public IFrequencyParameter Rbw { get; private set; }
        public IBooleanParameter RbwMode { get; private set; }
        public IFrequencyParameter Vbw { get; private set; }
        public IBooleanParameter VbwMode { get; private set; }
        public IDoubleParameter VbwRbwRatio { get; private set; }
        public IBooleanParameter VbwRbwMode { get; private set; }
        public EnumParameter<RbwShape> RbwShape { get; private set; }
        public EnumParameter<RbwFilterBw> RbwFilterBw { get; private set; }
        public IBooleanParameter WideBandwidth { get; private set; }

        /// <summary>The RBW for a span in auto: span / ratio, in a 1-3-10 sequence.</summary>
        public void UpdateAutoRbw(double span, double spanRbwRatio) {
            if (!RbwMode.Value || span <= 0 || spanRbwRatio <= 0) return;
            double target = span / spanRbwRatio;
            double decade = System.Math.Pow(10, System.Math.Floor(System.Math.Log10(target)));
            double step = target / decade >= 3 ? 3 : 1;
            Rbw.Value = System.Math.Min(System.Math.Max(decade * step, 1), 8e6);
        }

        private void CoupleVbw() {
            if (VbwMode.Value) Vbw.Value = Rbw.Value * VbwRbwRatio.Value;
        }
    }
}
