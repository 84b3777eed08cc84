/*
 * Adapts the shared IF gain panel for this measurement by giving the panel and its auto, high and
 * low gain keys their own help topics; the high and low keys share one topic.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PowerStep
{
    /// <summary>
    /// PowerStep IF Gain SoftPanel
    /// </summary>
    internal class PsIFGainPanelInfo : IfGainPanelInfo
    {
        /// <summary>
        /// PowerStep IF Gain SoftPanel
        /// </summary>
        public PsIFGainPanelInfo(IDataDictionary data)
            : base(data)
        {
            HelpContext = 16078;
            IfGainAuto.HelpContext = 16049;
            HighGain.HelpContext = 16050;
            LowGain.HelpContext = 16050;
        }
    }
}
