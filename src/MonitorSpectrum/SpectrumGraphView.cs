/*
 * Shows a spectrum result as the main pane and a gate result as the sub pane of an expanded view,
 * and shows the extra gate window only while the measurement's GateView boolean is true. The
 * constructor builds both result controls from the measurement, subscribes to GateView and runs
 * its handler once so the layout matches at startup. UpdateView copies the zero-span trace
 * holder's data into the gate graph, refreshes the spectrum control, and then redraws the gate
 * graph only when gate view is on.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.UI.Controls;
using Xsa.Presentation.DrawEngineBase;
using TXsa.Core;
using Keysight.SA.Display;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Xsa.Presentation.Common;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class SpectrumGraphView : Agilent.SA.Application.Controls.ExpandedSingleResultView
	{
        /// <summary>
        /// Dispose disposes this container only when it is non-null, and InitializeComponent never
        /// assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        const int TRACE_NUM = 3;

        MonitorSpecMeasurement m_monitorSpecMeas;
        IBooleanParameter m_gateView;
        CommonGateResultControl m_gateResult;
        SpectrumResultControl m_spectrumResult;

        public SpectrumGraphView()
		{
			InitializeComponent();
		}

        public SpectrumGraphView(Agilent.SA.Application.IMeasurement theMeas,
                                          Agilent.SA.Application.EventConnectionManager manager)
        {
			InitializeComponent();
            // The cast throws InvalidCastException if the measurement passed in is not a
            // MonitorSpecMeasurement, because every later step reads members of that type.
            m_monitorSpecMeas = (MonitorSpecMeasurement)theMeas;

            m_gateResult = new CommonGateResultControl(m_monitorSpecMeas.DataDictionary);
            this.Controls.Add(m_gateResult);
            // The gate control is registered as the sub result, and the spectrum control becomes
            // both the main result and the current window.
            this.SubResult = m_gateResult;

            m_spectrumResult = new SpectrumResultControl(m_monitorSpecMeas);
            this.Controls.Add(m_spectrumResult);

            this.MainResult = m_spectrumResult;
            this.CurrentWindow = m_spectrumResult;

            m_gateView = m_monitorSpecMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView");
            // OnGateViewChanged now runs whenever GateView changes, so showing the gate window
            // follows the parameter without polling.
            EventConnectionManager.Add(m_gateView, new EventHandler(OnGateViewChanged));

            // Runs the handler once with null arguments, which it ignores, so
            // AdditionalWindowEnable starts out matching GateView's current value.
            OnGateViewChanged(this, null);

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SpectrumGraphView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.SetEnableDocking(this._subView, true);
            this._subView.Name = "_subView";
            this._dockingManager.SetEnableDocking(this._mainView, true);
            this._mainView.Name = "_mainView";
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._subView, "_subView");
            this._dockingManager.SetDockIcon(this._subView, -1);
            this._dockingManager.SetFloatOnly(this._subView, false);
            this._dockingManager.SetAutoHideOnLoad(this._subView, false);
            this._dockingManager.SetHiddenOnLoad(this._subView, false);
            this._dockingManager.SetDockLabel(this._mainView, "_mainView");
            this._dockingManager.SetDockIcon(this._mainView, -1);
            this._dockingManager.SetFloatOnly(this._mainView, false);
            this._dockingManager.SetAutoHideOnLoad(this._mainView, false);
            this._dockingManager.SetHiddenOnLoad(this._mainView, false);
            
            this.Name = "SpectrumGraphView";


            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
		}
		#endregion
        public SpectrumResultControl SpectrumResultControl
        {
            get { return m_spectrumResult; }
        }
 
        public CommonGateResultControl GateResultControl
        {
            get { return m_gateResult; }
        }
 
        /// <summary>
        /// Puts back both pane assignments and re-reads GateView, so a reactivated view shows the
        /// right panes and gate window state.
        /// </summary>
        protected override void Activate()
        {
            this.MainResult = m_spectrumResult;
            this.SubResult = m_gateResult;
            OnGateViewChanged(this, null);
        }

        public void ReleaseResources()
        {
            m_spectrumResult.ReleaseResources();
        }

        private void OnGateViewChanged(object sender, EventArgs e)
        {
            // The flag is set through SafeBeginInvoke rather than directly, so it is applied as a
            // queued call on the control rather than on the thread that raised the parameter
            // event.
            this.SafeBeginInvoke((MethodInvoker)delegate {
                this.AdditionalWindowEnable = (bool) m_gateView.Value;     
            });
        }

        public void UpdateView()
        {
            // New gate data is copied only when gate view is on and a zero-span trace exists;
            // otherwise the gate graph keeps whatever it last held.
            if ((bool)m_gateView.Value && m_monitorSpecMeas.ZeroSpanTraceHolder.Trace != null)
            {
                m_gateResult.m_gateGraph.SweepTime = m_monitorSpecMeas.ZeroSpanTraceHolder.SweepTime;
                // The selected trace gets NumberOfValidPoints as its valid count, while the unseen
                // trace below passes DataAmount for both counts and so treats all of its points as
                // valid.
                m_gateResult.m_gateGraph.SelectedTraceData.Update(m_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex,
                    m_monitorSpecMeas.ZeroSpanTraceHolder.Trace,
                    m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount,
                    m_monitorSpecMeas.ZeroSpanTraceHolder.NumberOfValidPoints);

                // The second gate trace is shown only when the holder enables the unseen trace;
                // otherwise it is switched off so stale data is not drawn.
                if (m_monitorSpecMeas.ZeroSpanTraceHolder.EnableUnseenTrace)
                {
                    m_gateResult.m_gateGraph.Traces[1].On = true;
                    m_gateResult.m_gateGraph.Traces[1].Update(m_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex,        
                        m_monitorSpecMeas.ZeroSpanTraceHolder.UnseenTrace,
                        m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount,
                        m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount);
                }
                else
                {
                    m_gateResult.m_gateGraph.Traces[1].On = false;
                }
            }

            // The spectrum control updates on every call, whatever the gate state.
            m_spectrumResult.UpdateView();

            // The gate graph is redrawn whenever gate view is on, even when no new trace was
            // copied above.
            if ((bool)m_gateView.Value)
            {
                // The draw-engine RefreshType value is cast to the base RefreshType enum, which
                // carries DrawData across by its numeric value.
                m_gateResult.m_gateGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.DrawData);
                m_gateResult.m_gateGraph.Invalidate(false);
            }
        }
    }
}
