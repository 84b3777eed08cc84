using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ChannelPower;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public delegate void TraceVisibilityUpdater(int traceIndex, bool visible);
    public delegate void TraceUpdater(int traceIndex);

    /// <summary>
    /// Hands each result trace to the view: its visibility from TraceVisibleArray, then, for a
    /// trace that is updating, a one-point update when the holder has a single point, else a full one.
    /// </summary>
    public static class MonitorSpectrumTraceUpdateUtil
    {
        public static void UpdateResult(TraceVisibilityUpdater updateVisibility, TraceUpdater updateOnePoint, TraceUpdater update,
            TraceHolder[] holders, IDataDictionary data)
        {
            IBooleanParameterArray visible = data.SafeGet<IBooleanParameterArray>("TraceVisibleArray");
            IBooleanParameterArray updating = data.SafeGet<IBooleanParameterArray>("TraceUpdateArray");
            for (int i = 0; i < holders.Length; i++)
            {
                bool shown = visible == null || visible[i].Value;
                updateVisibility(i, shown);
                if (!shown || (updating != null && !updating[i].Value) || holders[i].NumberOfPoints == 0)
                    continue;
                if (holders[i].NumberOfPoints == 1)
                    updateOnePoint(i);
                else
                    update(i);
            }
        }
    }
}
