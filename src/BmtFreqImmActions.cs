using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// The immediate actions of the BMT Freq panel: each sets the center frequency to one of the
    /// bottom, middle and top frequencies (BmtFrequency elements 0, 1 and 2).
    /// </summary>
    internal class BmtFreqImmActions
    {
        private readonly IFrequencyParameter _centerFrequency;
        private readonly IDoubleParameterArray _bmtFrequencies;

        public BmtFreqImmActions(IFrequencyParameter centerFrequency, IDoubleParameterArray bmtFrequencies)
        {
            _centerFrequency = centerFrequency;
            _bmtFrequencies = bmtFrequencies;
        }

        public void SetBottomFrequencyToCenter() { SetToCenter(0); }

        public void SetMiddleFrequencyToCenter() { SetToCenter(1); }

        public void SetTopFrequencyToCenter() { SetToCenter(2); }

        private void SetToCenter(int index)
        {
            if (_centerFrequency != null && _bmtFrequencies != null)
                _centerFrequency.Value = _bmtFrequencies[index].Value;
        }
    }
}
