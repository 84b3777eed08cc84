namespace Agilent.SA.Measurements.IdenPower
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Graph.Drawing;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.UI.VSA.Common;
    using Keysight.SA.Data;
    using System.Resources;

    /// <summary>
    /// Trace Detector soft panel for Idenpower channel application
    /// </summary>
    class TraceDetectorPanel : Agilent.SA.UI.VSA.Common.TraceDetectorPanel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Data dictionary</param>
        public TraceDetectorPanel(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// Adds the demodmeas properties to the given OneOfN menu item.
        /// In IdenPower, we show all channel measurements.
        /// So this override is needed to accomodate per-channel values.
        /// </summary>
        /// <param name="data">The menu item</param>
        protected override void AddDataNames(IOneOfNMenuSoftKeyInfo data)
        {
            // Per-channel entries are added before the common ones, so channel data appears first
            // in the menu.
            AddDataNamesChannel(ActiveTrc, data);
            base.AddDataNames(data);    // add common values
        }
    }
}
