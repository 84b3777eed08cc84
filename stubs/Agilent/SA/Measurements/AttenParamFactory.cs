// Stand-in for the host's attenuation parameter factory: sets the mechanical attenuation so that a signal at the reference level meets the max mixer level.
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class AttenParamFactory {
        /// <summary>Attenuation = reference level - max mixer level, rounded up to the step and kept within the attenuator's range; nothing without a measurement.</summary>
        public static void DoAdjustAttenForMinClip(IMeasurement meas) {
            if (meas == null) return;
            IDoubleParameter atten = meas.DataDictionary["Mechanical Atten"] as IDoubleParameter;
            IDoubleParameter refLevel = meas.DataDictionary["YRefValue"] as IDoubleParameter;
            IDoubleParameter mixer = meas.DataDictionary["Max Mixer Level"] as IDoubleParameter;
            IDoubleParameter step = meas.DataDictionary["Mechanical Atten Step Size"] as IDoubleParameter;
            if (atten == null || refLevel == null || mixer == null) return;
            double size = step != null && step.Value > 0 ? step.Value : 1;
            double value = Math.Ceiling((refLevel.Value - mixer.Value) / size) * size;
            atten.Value = Math.Max(atten.MinValue, Math.Min(atten.MaxValue, value));
        }
    }
}
