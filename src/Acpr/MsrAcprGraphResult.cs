/*
 * Extends the ACPR graph result so the graph's frequency axis centres on the MSR RF bandwidth
 * centre frequency. SubscribeEvents adds a handler for the "MsrRFBWCenterFrequency" parameter when
 * it exists; the handler sets start and stop frequency to that centre minus and plus half the
 * span, on the control's thread. CenterFrequencyForGraph exposes the same parameter to the base
 * class.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Keysight.SA.Data;

using Agilent.SA.Application.Controls;
using Agilent.SA.Hardware;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Hardware.InfiniiVision;

using Keysight.Ccl.Api.UI;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.Acpr;
using Agilent.SA.Measurements.Spectrum;
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Measurements.Acpr
{
    public class MsrAcprGraphResult : AcprGraphResult
    {
        public MsrAcprGraphResult(IDataDictionary data, AcprMeasurement acprMeasurement) :
            base(data, acprMeasurement)
        {
        }

        protected override void SubscribeEvents()
        {
            base.SubscribeEvents();

            IFrequencyParameter msrRfbwParam = m_data.SafeGet("MsrRFBWCenterFrequency") as IFrequencyParameter;
            // When the parameter is absent nothing is subscribed, and this class never moves the
            // axis.
            if (msrRfbwParam != null)
            {
                this.EventConnectionManager.Add(msrRfbwParam, RFBWCenterFrequencyChanged);
            }
        }

        private void RFBWCenterFrequencyChanged(object sender, EventArgs e)
        {
            MethodInvoker method = () =>
                {
                    IFrequencyParameter rftemp = new FrequencyParameter();
                    // The centre comes from MsrEntireCarrierInfo rather than from the sender
                    // parameter.
                    rftemp.Value = MsrEntireCarrierInfo.RFBWCenterFrequency;
                    IFrequencyParameter span = DataDictionary.SafeGet("Span") as IFrequencyParameter;
                    if (span == null)
                    {
                        // Without a Span parameter the axis is left unchanged.
                        return;
                    }
                    // For example a 2.14 GHz centre with a 20 MHz span gives 2.13 GHz to 2.15 GHz.
                    this.m_acprGraph.StartStopFreq = new double[] 
                    {rftemp.Value -span.Value/2,
                      rftemp.Value + span.Value/2};
                };
            ControlsHelper.SafeBeginInvoke(this, method);      
        }

        protected override IFrequencyParameter CenterFrequencyForGraph
        {
            // Returns null when the dictionary has no such frequency parameter.
            get { return DataDictionary.SafeGet("MsrRFBWCenterFrequency") as IFrequencyParameter; }
        }
    }
}
