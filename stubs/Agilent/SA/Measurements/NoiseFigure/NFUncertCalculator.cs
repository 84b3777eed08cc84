// Stand-in for the engine's noise figure uncertainty calculator. An update works out, at the
// chosen frequency, the uncertainty (dB) of the DUT's noise figure from its inputs: the ENR, the
// instrument's noise figure and gain uncertainties weighed by their Friis sensitivities, and the
// mismatch of the noise source, DUT and instrument ports, summed root-sum-square; with the internal
// calibration the instrument noise figure term is added, without calibration its full noise figure
// uncertainty. The sweep repeats the user calibration figure across the range of the swept input.
using System;
using Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public class NFUncertCalculator : INFUncertCalculator, IUncertCalcSweepParameters, IUncertCalcResults {
        private readonly UncertCalcParameters m_Parameters = new UncertCalcParameters();

        public IBooleanParameter AutomateSettings { get; } = new BooleanParameter("Automate Settings", true);
        public IEnumParameter DUT { get; } = new EnumParameter<UncertaintyCalcDut>("DUT", UncertaintyCalcDut.Amplifier);
        public IEnumParameter NoiseSource { get; } = new EnumParameter<UncertaintyCalcNoiseSource>("Noise Source", UncertaintyCalcNoiseSource.Auto);
        public IEnumParameter Instrument { get; } = new EnumParameter<UncertaintyCalcInstrument>("Instrument", UncertaintyCalcInstrument.Auto);
        public IEnumParameter ExtPreamp { get; } = new EnumParameter<UncertaintyCalcExtPreamp>("External Preamp", UncertaintyCalcExtPreamp.Auto);
        public IFrequencyParameter NoiseSourceFreq { get; } = new FrequencyParameter("Noise Source Freq", 1e9, 0, 1e12);
        public IFrequencyParameter InstrumentFreq { get; } = new FrequencyParameter("Instrument Freq", 1e9, 0, 1e12);
        public bool AutomationValid { get { return AutomateSettings.Value; } }
        public event EventHandler AutomationValidChangedEvent;

        public NFUncertCalculator() {
            AutomateSettings.AfterValueChanged += (s, e) => AutomationValidChangedEvent?.Invoke(this, EventArgs.Empty);
        }
        public IUncertCalcFrequency CenterFreq { get; } = new UncertCalcFrequencyParameter("Center Freq", 1e9);
        public IUncertCalcFrequency SelectedFreq { get; } = new UncertCalcFrequencyParameter("Selected Freq", 1e9);
        public IUncertCalcParameters Parameters { get { return m_Parameters; } }
        public IUncertCalcSweepParameters SweepParameters { get { return this; } }
        public IUncertCalcResults Results { get { return this; } }

        public IEnumParameter SweepParamType { get; } = new EnumParameter<UncertaintyCalcSweepParamType>("Sweep Parameter", UncertaintyCalcSweepParamType.DutNF);
        public IDoubleParameter Lower { get; } = new DoubleParameter("Lower", 0, -100, 100);
        public IDoubleParameter Upper { get; } = new DoubleParameter("Upper", 10, -100, 100);
        public IIntParameter Points { get; } = new IntParameter("Points", 11, 2, 1001);

        public IDoubleParameter UserCalUncertainty { get; } = new DoubleParameter("User Cal Uncertainty", double.NaN, double.MinValue, double.MaxValue);
        public IDoubleParameter IntCalUncertainty { get; } = new DoubleParameter("Int Cal Uncertainty", double.NaN, double.MinValue, double.MaxValue);
        public IDoubleParameter UnCalUncertainty { get; } = new DoubleParameter("Uncal Uncertainty", double.NaN, double.MinValue, double.MaxValue);
        public SAListParameter<float> UserCalUncertaintyTrace { get; } = new SAListParameter<float>("User Cal Uncertainty Trace");
        public SAListParameter<float> IntCalUncertaintyTrace { get; } = new SAListParameter<float>("Int Cal Uncertainty Trace");
        public SAListParameter<float> UnCalUncertaintyTrace { get; } = new SAListParameter<float>("Uncal Uncertainty Trace");
        public bool IntCalValid { get; private set; }
        public event EventHandler TracesUpdated;

        public void UpdateAtCenterFreq() {
            Update(CenterFreq.Value);
        }

        public void UpdateAtSelectedFreq() {
            Update(SelectedFreq.Value);
        }

        /// <summary>The internal calibration reaches up to 3.6 GHz.</summary>
        private void Update(double frequency) {
            IntCalValid = frequency <= 3.6e9;
            double[] u = Uncertainties(m_Parameters.DUT.NF.Value, m_Parameters.DUT.Gain.Value, m_Parameters.DUT.InputMatch.Value);
            UserCalUncertainty.Value = u[0];
            IntCalUncertainty.Value = IntCalValid ? u[1] : double.NaN;
            UnCalUncertainty.Value = u[2];

            int points = Points.Value;
            float[] user = new float[points], intCal = new float[points], unCal = new float[points];
            for (int i = 0; i < points; i++) {
                double x = Lower.Value + (Upper.Value - Lower.Value) * i / (points - 1);
                UncertaintyCalcSweepParamType type = (UncertaintyCalcSweepParamType)SweepParamType.Value;
                double[] s = Uncertainties(
                    type == UncertaintyCalcSweepParamType.DutNF || type == UncertaintyCalcSweepParamType.DutNf ? x : m_Parameters.DUT.NF.Value,
                    type == UncertaintyCalcSweepParamType.DutGain ? x : m_Parameters.DUT.Gain.Value,
                    type == UncertaintyCalcSweepParamType.DutInputMatch ? x : m_Parameters.DUT.InputMatch.Value);
                user[i] = (float)s[0];
                intCal[i] = IntCalValid ? (float)s[1] : float.NaN;
                unCal[i] = (float)s[2];
            }
            UserCalUncertaintyTrace.Value = new SAListValue<float>(user);
            IntCalUncertaintyTrace.Value = new SAListValue<float>(intCal);
            UnCalUncertaintyTrace.Value = new SAListValue<float>(unCal);
            TracesUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The user calibration, internal calibration and uncalibrated uncertainties (dB).</summary>
        private double[] Uncertainties(double dutNf, double dutGain, double dutInputMatch) {
            double f1 = Math.Pow(10, dutNf / 10), g1 = Math.Pow(10, dutGain / 10);
            double f2 = Math.Pow(10, m_Parameters.Instrument.InstNF.Value / 10);
            double fSys = f1 + (f2 - 1) / g1;
            double enr = fSys / f1 * m_Parameters.NoiseSource.EnrUncertainty.Value;
            double gain = (f2 - 1) / (f1 * g1) * m_Parameters.Instrument.InstGainUncertainty.Value;
            double mismatch = MismatchDb(m_Parameters.NoiseSource.Match.Value, dutInputMatch)
                + (f2 - 1) / (f1 * g1) * MismatchDb(m_Parameters.DUT.OutputMatch.Value, m_Parameters.Instrument.InstMatch.Value);
            double user = Math.Sqrt(enr * enr + gain * gain + mismatch * mismatch);
            double inst = f2 / (f1 * g1) * m_Parameters.Instrument.InstNFUncertainty.Value;
            double intCal = Math.Sqrt(user * user + inst * inst);
            double unCal = Math.Sqrt(intCal * intCal + m_Parameters.Instrument.InstNFUncertainty.Value * m_Parameters.Instrument.InstNFUncertainty.Value);
            return new[] { user, intCal, unCal };
        }

        /// <summary>The largest mismatch error (dB) between two ports of the given VSWRs.</summary>
        private static double MismatchDb(double vswr1, double vswr2) {
            double g1 = (vswr1 - 1) / (vswr1 + 1), g2 = (vswr2 - 1) / (vswr2 + 1);
            return 20 * Math.Log10(1 + g1 * g2);
        }

        private class UncertCalcParameters : IUncertCalcParameters {
            public IUncertCalcDutParameterGroup DUT { get; } = new UncertCalcDutParameters();
            public IUncertCalcNSParameterGroup NoiseSource { get; } = new UncertCalcNoiseSourceParameters();
            public IUncertCalcInstParameterGroup Instrument { get; } = new UncertCalcInstrumentParameters();
            public IUncertCalcExtPreampParameterGroup ExtPreamp { get; } = new UncertCalcExtPreampParameters();
        }
    }
}
