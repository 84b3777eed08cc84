// Stand-in for the engine's inputs of the noise figure uncertainty calculator: the DUT, noise
// source, instrument and external preamplifier figures.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public interface IUncertCalcParameters {
        IUncertCalcDutParameterGroup DUT { get; }
        IUncertCalcNSParameterGroup NoiseSource { get; }
        IUncertCalcInstParameterGroup Instrument { get; }
        IUncertCalcExtPreampParameterGroup ExtPreamp { get; }
    }

    public interface IUncertCalcDutParameterGroup {
        IDoubleParameter NF { get; }
        IDoubleParameter Gain { get; }
        IDoubleParameter InputMatch { get; }
        IDoubleParameter OutputMatch { get; }
        IEnumParameter InputMatchSpecStyle { get; }
        IEnumParameter OutputMatchSpecStyle { get; }
        IEnumParameter InputMatchDist { get; }
        IEnumParameter OutputMatchDist { get; }
    }

    public interface IUncertCalcNSParameterGroup {
        IEnumParameter NoiseSourceType { get; }
        IDoubleParameter EnrUncertainty { get; }
        IDoubleParameter Match { get; }
        IEnumParameter MatchSpecStyle { get; }
        IEnumParameter MatchDist { get; }
    }

    public interface IUncertCalcInstParameterGroup {
        IEnumParameter InstrumentType { get; }
        IDoubleParameter InstNF { get; }
        IDoubleParameter InstNFUncertainty { get; }
        IDoubleParameter InstGainUncertainty { get; }
        IDoubleParameter InstMatch { get; }
        IEnumParameter InstMatchSpecStyle { get; }
        IEnumParameter InstMatchDist { get; }
        IDoubleParameter InstNfeImprv { get; }
    }

    public interface IUncertCalcExtPreampParameterGroup {
        IEnumParameter ExtPreampType { get; }
        IDoubleParameter NF { get; }
        IDoubleParameter Gain { get; }
        IDoubleParameter InputMatch { get; }
        IEnumParameter InputMatchSpecStyle { get; }
        IEnumParameter InputMatchDist { get; }
        IDoubleParameter NfeImprv { get; }
    }

    public class UncertCalcDutParameters : IUncertCalcDutParameterGroup {
        public IDoubleParameter NF { get; } = new DoubleParameter("DUT NF", 3, 0, 100);
        public IDoubleParameter Gain { get; } = new DoubleParameter("DUT Gain", 20, -100, 100);
        public IDoubleParameter InputMatch { get; } = new DoubleParameter("DUT Input Match", 1.5, 1, 100);
        public IDoubleParameter OutputMatch { get; } = new DoubleParameter("DUT Output Match", 1.5, 1, 100);
        public IEnumParameter InputMatchSpecStyle { get; } = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>("DUT Input Match Spec Style", NoiseFigureEnums.UncertCalcSpecStyle.Maximum);
        public IEnumParameter OutputMatchSpecStyle { get; } = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>("DUT Output Match Spec Style", NoiseFigureEnums.UncertCalcSpecStyle.Maximum);
        public IEnumParameter InputMatchDist { get; } = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>("DUT Input Match Distribution", default(NoiseFigureEnums.UncertCalcDistribution));
        public IEnumParameter OutputMatchDist { get; } = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>("DUT Output Match Distribution", default(NoiseFigureEnums.UncertCalcDistribution));
    }

    public class UncertCalcNoiseSourceParameters : IUncertCalcNSParameterGroup {
        public IEnumParameter NoiseSourceType { get; } = new EnumParameter<NoiseFigureEnums.UncertaintyCalcNoiseSource>("Noise Source", NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto);
        public IDoubleParameter EnrUncertainty { get; } = new DoubleParameter("ENR Uncertainty", 0.1, 0, 10);
        public IDoubleParameter Match { get; } = new DoubleParameter("Noise Source Match", 1.15, 1, 100);
        public IEnumParameter MatchSpecStyle { get; } = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>("Noise Source Match Spec Style", NoiseFigureEnums.UncertCalcSpecStyle.Maximum);
        public IEnumParameter MatchDist { get; } = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>("Noise Source Match Distribution", default(NoiseFigureEnums.UncertCalcDistribution));
    }

    public class UncertCalcInstrumentParameters : IUncertCalcInstParameterGroup {
        public IEnumParameter InstrumentType { get; } = new EnumParameter<NoiseFigureEnums.UncertaintyCalcInstrument>("Instrument", default(NoiseFigureEnums.UncertaintyCalcInstrument));
        public IDoubleParameter InstNF { get; } = new DoubleParameter("Instrument NF", 15, 0, 100);
        public IDoubleParameter InstNFUncertainty { get; } = new DoubleParameter("Instrument NF Uncertainty", 0.05, 0, 10);
        public IDoubleParameter InstGainUncertainty { get; } = new DoubleParameter("Instrument Gain Uncertainty", 0.17, 0, 10);
        public IDoubleParameter InstMatch { get; } = new DoubleParameter("Instrument Match", 1.5, 1, 100);
        public IEnumParameter InstMatchSpecStyle { get; } = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>("Instrument Match Spec Style", NoiseFigureEnums.UncertCalcSpecStyle.Maximum);
        public IEnumParameter InstMatchDist { get; } = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>("Instrument Match Distribution", default(NoiseFigureEnums.UncertCalcDistribution));
        public IDoubleParameter InstNfeImprv { get; } = new DoubleParameter("Instrument NFE Improvement", 0, 0, 100);
    }

    public class UncertCalcExtPreampParameters : IUncertCalcExtPreampParameterGroup {
        public IEnumParameter ExtPreampType { get; } = new EnumParameter<NoiseFigureEnums.UncertaintyCalcExtPreamp>("External Preamp", default(NoiseFigureEnums.UncertaintyCalcExtPreamp));
        public IDoubleParameter NF { get; } = new DoubleParameter("Preamp NF", 5, 0, 100);
        public IDoubleParameter Gain { get; } = new DoubleParameter("Preamp Gain", 20, -100, 100);
        public IDoubleParameter InputMatch { get; } = new DoubleParameter("Preamp Input Match", 1.5, 1, 100);
        public IEnumParameter InputMatchSpecStyle { get; } = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>("Preamp Input Match Spec Style", NoiseFigureEnums.UncertCalcSpecStyle.Maximum);
        public IEnumParameter InputMatchDist { get; } = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>("Preamp Input Match Distribution", default(NoiseFigureEnums.UncertCalcDistribution));
        public IDoubleParameter NfeImprv { get; } = new DoubleParameter("Preamp NFE Improvement", 0, 0, 100);
    }
}
