using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// The preset handlers of the TD-SCDMA Range Preset menu: each fills the range table with the
    /// spurious emission ranges of its category (base station category A or B, or mobile), each range
    /// with its measurement bandwidth as RBW and its limit, and turns the other ranges off.
    /// </summary>
    internal partial class RangePresetPanelInfo
    {
        private static readonly double[] PresetStart = { 9e3, 150e3, 30e6, 1e9 };
        private static readonly double[] PresetStop = { 150e3, 30e6, 1e9, 12.75e9 };
        private static readonly double[] PresetRbw = { 1e3, 10e3, 100e3, 1e6 };

        private void OnCategoryAClick(object sender, EventArgs e)
        {
            PresetRanges(-13, -13);
        }

        private void OnCategoryBClick(object sender, EventArgs e)
        {
            PresetRanges(-36, -30);
        }

        private void OnMobileClick(object sender, EventArgs e)
        {
            PresetRanges(-36, -30);
        }

        /// <summary>Below 1 GHz the ranges take the first limit, above it the second.</summary>
        private void PresetRanges(double limitBelow1GHz, double limitAbove1GHz)
        {
            if (_theMeas == null)
            {
                return;
            }
            IDataDictionary dic = _theMeas.DataDictionary;
            IBooleanParameterArray state = dic[SpuriousEmissionNameStrings.RangeStateArray] as IBooleanParameterArray;
            IFrequencyParameterArray start = dic[SpuriousEmissionNameStrings.RangeStartFrequencyArray] as IFrequencyParameterArray;
            IFrequencyParameterArray stop = dic[SpuriousEmissionNameStrings.RangeStopFrequencyArray] as IFrequencyParameterArray;
            IFrequencyParameterArray rbw = dic[SpuriousEmissionNameStrings.RangeResBwArray] as IFrequencyParameterArray;
            IBooleanParameterArray rbwAuto = dic[SpuriousEmissionNameStrings.RangeResBwModeArray] as IBooleanParameterArray;
            IDoubleParameterArray startLimit = dic[SpuriousEmissionNameStrings.RangeStartLimitArray] as IDoubleParameterArray;
            IDoubleParameterArray stopLimit = dic[SpuriousEmissionNameStrings.RangeStopLimitArray] as IDoubleParameterArray;
            for (int i = 0; i < state.Size; i++)
            {
                state[i].Value = i < PresetStart.Length;
                if (i >= PresetStart.Length)
                {
                    continue;
                }
                start[i].Value = PresetStart[i];
                stop[i].Value = PresetStop[i];
                rbwAuto[i].Value = false;
                rbw[i].Value = PresetRbw[i];
                startLimit[i].Value = PresetStart[i] < 1e9 ? limitBelow1GHz : limitAbove1GHz;
                stopLimit[i].Value = startLimit[i].Value;
            }
        }
    }
}
