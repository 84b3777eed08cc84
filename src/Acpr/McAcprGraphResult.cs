/*
 * Specializes the ACPR graph result so the graph is centered on McAcpCenterFrequency instead of
 * the base center frequency. SubscribeEvents adds a listener for that parameter. Each change
 * recomputes the graph's start and stop frequencies from it and the current Span, queued on the
 * control through SafeBeginInvoke.
 */
#region using directives

using System;
using System.Windows.Forms;
using System.Reflection;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Acpr;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

#endregion

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Result container used to display ACPR measurement data
    /// </summary>
    public class McAcprGraphResult : AcprGraphResult
    {
        public McAcprGraphResult(IDataDictionary data, AcprMeasurement acprMeasurement) : base(data, acprMeasurement)
        {
            
        }


        /// <summary>
        /// The listener is added only when the dictionary holds McAcpCenterFrequency as a frequency
        /// parameter. Otherwise only the base subscriptions apply.
        /// </summary>
        protected override void SubscribeEvents()
        {
            base.SubscribeEvents();

            IFrequencyParameter centerFrequency = m_data.SafeGet("McAcpCenterFrequency") as IFrequencyParameter;
          
            if (centerFrequency != null)
                this.EventConnectionManager.Add(centerFrequency, this.RFBWCenterFrequencyChanged);
           
        }

  

        /// <summary>
        /// Sets the start and stop frequencies of the ACPR graph around the Mc Acpr center frequency.
        /// </summary>
        private void RFBWCenterFrequencyChanged(object sender, EventArgs e)
        {
            MethodInvoker SetStartStopFreq = () =>
            {

                IFrequencyParameter mcAcprCenterFrequency = new FrequencyParameter();

                mcAcprCenterFrequency = DataDictionary.SafeGet("McAcpCenterFrequency") as IFrequencyParameter;
                IFrequencyParameter span = DataDictionary.SafeGet("Span") as IFrequencyParameter;
                // Without a Span parameter the graph range is left unchanged.
                if (span == null)
                    return;
               
                // Start and stop are the center minus and plus half the span. For example, a
                // center of 1 GHz with a 20 MHz span gives 990 MHz to 1010 MHz.
                m_acprGraph.StartStopFreq = new double[] { mcAcprCenterFrequency.Value - (span.Value / 2), mcAcprCenterFrequency.Value + (span.Value / 2)};
            };
          
           ControlsHelper.SafeBeginInvoke(this, SetStartStopFreq);
        }
      

        /// <summary>
        /// Center frequency of result, applied to graph display
        /// </summary>
        protected override IFrequencyParameter CenterFrequencyForGraph
        {
            // Overrides the base center so the graph display also uses McAcpCenterFrequency.
            get { return DataDictionary.SafeGet<IFrequencyParameter>("McAcpCenterFrequency"); }
        }
    }
}
