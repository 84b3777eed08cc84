using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// Updates the channel power screen's traces: the spectrum trace always, and the limit (mask)
    /// line when the mask line is on and the result trace array holds it.
    /// </summary>
    public static class ChpTraceUpdateUtil
    {
        public static void UpdateTraceUtil(Action updateSpectrumTrace, Action updateLimitLine, IDataDictionary data)
        {
            updateSpectrumTrace();
            IBooleanParameter maskLineState = data.SafeGet("MaskLineState") as IBooleanParameter;
            SAListParameterArray<float> traces = data.SafeGet("ResultTraceArray") as SAListParameterArray<float>;
            if (maskLineState != null && maskLineState.Value && traces != null && traces.Count > 1 && traces[1].Value != null)
            {
                updateLimitLine();
            }
        }
    }
}
