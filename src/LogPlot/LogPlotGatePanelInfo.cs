namespace Agilent.SA.Measurements.LogPlot
{
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;

    /// <summary>
    /// The gate panel of the log plot measurement, with all gate entries hidden
    /// (gate view, view setup, delay, length, method, control, holdoff and delay compensation).
    /// </summary>
    internal class LogPlotGatePanelInfo : GatePanelInfo
    {
        public LogPlotGatePanelInfo(IDataDictionary data)
            : this(data, null)
        {
        }

        /// <summary>
        /// The args parameter is not used. The base is built with false, and every gate key is
        /// hidden right after.
        /// </summary>
        public LogPlotGatePanelInfo(IDataDictionary data, object[] args)
            : base(data, false)
        {
            m_gateView.Visible = false;
            m_gateViewSetup.Visible = false;
            m_gateDelay.Visible = false;
            m_gateLength.Visible = false;
            m_method.Visible = false;
            m_gateControl.Visible = false;
            m_gateHoldoff.Visible = false;
            m_gateDelayCompensation.Visible = false;
        }        
    }
}
