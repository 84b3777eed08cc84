/*
 * A Windows Forms result control that shows RF envelope power figures as text. Initialize must be
 * called with a WaveformMeas. It fetches the power parameters, the dirty flag and the direct-ADC
 * switch from the measurement's data dictionary, then subscribes to changes of the flag and the
 * switch. DrawResults copies the current values into the text graph and invalidates it. The graph
 * shows dBFS figures while direct ADC is on, and mean and peak-to-mean figures otherwise. The two
 * change handlers queue their graph updates through ControlsHelper.SafeBeginInvoke against the
 * graph control.
 */
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Waveform
{
    using Keysight.SA.Data;
    using Agilent.SA.Utils;
    using Agilent.SA.FrameworkPresentation;
    using Agilent.SA.Utils.Attributes;
	using Agilent.SA.Application;
	using Agilent.SA.Application.Acquisition;

	[System.ComponentModel.DesignerCategory("")]
	public class RfEnvelopeTextResult : Agilent.SA.Application.Controls.ResultControl
	{
		#region designer_generated_code (required)
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		#region local variables

		private Agilent.SA.InstInterfaces.IDataDictionary m_data;
		private Keysight.SA.Data.IBooleanParameter m_IsDirty;
		public Agilent.SA.Graph.IQWaveformTextGraph m_RfEnvelopeTextGraph;


		/// <summary>
		/// Mean Power = total acquisition power
		/// </summary>
		private IAmplitudeParameter m_MeanPower;//total power
		private IRelativeAmplitudeParameter m_PkToMean;
		private IAmplitudeParameter m_MaxPt;
		private IAmplitudeParameter m_MinPt;

		//ADC direct parameters
		private IAmplitudeParameter m_dBFS;
		private IAmplitudeParameter m_MaxCurrentIQPwr;
		private IAmplitudeParameter m_MinCurrentIQPwr;
		private IBooleanParameter m_DirectAdcState;

		#endregion local variables
		#region member functions
		/// <summary>
		/// InitializeComponent must run first because it creates m_RfEnvelopeTextGraph; otherwise
		/// the base class would receive null as its DefaultMetrics.
		/// </summary>
		public RfEnvelopeTextResult() : base()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			 InitializeComponent();

             // set up base class object
             base.DefaultMetrics = this.m_RfEnvelopeTextGraph;
		}


        /// <summary>
        /// theMeas must be a WaveformMeas, because the `as` cast yields null for any other type and
        /// the next line then throws when it reads DataDictionary.
        /// </summary>
        public void Initialize(IMeasurement theMeas)
        {
            WaveformMeas meas = theMeas as WaveformMeas;
            // initialize local variables
            m_data = meas.DataDictionary;
            // The parameters must be fetched before the event connections, because the connections
            // subscribe to m_IsDirty and m_DirectAdcState.
            this.InitializeDataObject();
            this.InitializeEventConnectionMgr();
        }



		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_RfEnvelopeTextGraph = new Agilent.SA.Graph.IQWaveformTextGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(680, 240);
			// 
			// m_RfEnvelopeTextGraph
			// 
			this.m_RfEnvelopeTextGraph.BackColor = System.Drawing.Color.Black;
			this.m_RfEnvelopeTextGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_RfEnvelopeTextGraph.Location = new System.Drawing.Point(0, 0);
			this.m_RfEnvelopeTextGraph.MeanPower = 0D;
			this.m_RfEnvelopeTextGraph.Name = "m_RfEnvelopeTextGraph";
			this.m_RfEnvelopeTextGraph.PeakToMean = 0D;
			this.m_RfEnvelopeTextGraph.Size = new System.Drawing.Size(680, 240);
			this.m_RfEnvelopeTextGraph.TabIndex = 0;
			// 
			// RfEnvelopeTextResult
			// 
			this.Controls.Add(this.m_RfEnvelopeTextGraph);
			this.Name = "RfEnvelopeTextResult";
			this.Size = new System.Drawing.Size(680, 240);
			this.Controls.SetChildIndex(this.m_RfEnvelopeTextGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion   // end of designer generated code

        /// <summary>
        /// Each field is looked up by its exact string key. DrawResults and both change handlers
        /// read these fields, so this lookup has to happen before any of them runs.
        /// </summary>
        private void InitializeDataObject()
        {
            m_MeanPower = m_data.SafeGet<IAmplitudeParameter>("WAV_MeanPwr");
            m_PkToMean = m_data.SafeGet<IRelativeAmplitudeParameter>("WAV_PeakToMean");
            m_MaxPt = m_data.SafeGet<IAmplitudeParameter>("WAV_MaxCurPwr");
            m_MinPt = m_data.SafeGet<IAmplitudeParameter>("WAV_MinCUrPwr");
            m_IsDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_DirectAdcState = m_data.SafeGet<IBooleanParameter>("DirectADC");
            m_dBFS = m_data.SafeGet<IAmplitudeParameter>("dBFs");
            m_MaxCurrentIQPwr = m_data.SafeGet<IAmplitudeParameter>("WAV_MaxCurrentIQPwr");
            m_MinCurrentIQPwr = m_data.SafeGet<IAmplitudeParameter>("WAV_MinCurrentIQPwr");

        }

        private void InitializeEventConnectionMgr()
        {
            this.EventConnectionManager.Add(m_IsDirty, DirtyMarker_ValueChanged);
            this.EventConnectionManager.Add(m_DirectAdcState, OnAdcDirectOnOff_AfterValueChanged);
        }

        protected override void Activate()
        {
            this.InitializeGraph();
        }

        private void InitializeGraph()
        {
        }

        public void DrawResults()
        {
            // In direct-ADC mode only the dBFS, ADC full-scale and IQ max and min values are
            // pushed. MeanPower and PeakToMean keep whatever the graph last held.
            if (m_DirectAdcState.Value)
            {
                // DbFSMode is written only when it differs from the wanted state, so a redraw does
                // not set the property again needlessly.
                if (!m_RfEnvelopeTextGraph.DbFSMode)
                {
                    m_RfEnvelopeTextGraph.DbFSMode = true;
                }

                // The active IF database is fetched on every draw, so the graph gets the current
                // positive and negative ADC full-scale values.
                ActiveIFDatabase activeDB = m_data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

                m_RfEnvelopeTextGraph.dBFSVal = m_dBFS.Value;
                m_RfEnvelopeTextGraph.AdcFullScalePos = activeDB.CurrentPosFullScale;
                m_RfEnvelopeTextGraph.AdcFullScaleNeg = activeDB.CurrentNegFullScale;
                m_RfEnvelopeTextGraph.MaxPower = m_MaxCurrentIQPwr.Value;
                m_RfEnvelopeTextGraph.MinPower = m_MinCurrentIQPwr.Value;
            }
            else
            { 
                if (m_RfEnvelopeTextGraph.DbFSMode)
                {
                    m_RfEnvelopeTextGraph.DbFSMode = false;
                }
                m_RfEnvelopeTextGraph.MeanPower = m_MeanPower.Value;
                m_RfEnvelopeTextGraph.PeakToMean = m_PkToMean.Value;
                m_RfEnvelopeTextGraph.MaxPower = m_MaxPt.Value;
                m_RfEnvelopeTextGraph.MinPower = m_MinPt.Value;
            }
            // Invalidate requests a repaint so that the graph shows the values just assigned.
            this.m_RfEnvelopeTextGraph.Invalidate();
        }

        private void DirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            // m_IsDirty is read when the delegate runs, not when the event fires, so the marker
            // follows the latest value even if that value changed again in between.
            MethodInvoker invoker = delegate
            {
                if (this.m_IsDirty.Value)
                {
                    this.m_RfEnvelopeTextGraph.DirtyMarker.Visible = true;
                }
                else
                {
                    this.m_RfEnvelopeTextGraph.DirtyMarker.Visible = false;
                }
                this.m_RfEnvelopeTextGraph.Invalidate();
            };
            ControlsHelper.SafeBeginInvoke(this.m_RfEnvelopeTextGraph, invoker);
        }

        private void OnAdcDirectOnOff_AfterValueChanged(object sender, System.EventArgs e)
        {
            // Only the display mode is switched here; the shown numbers stay as they are until the
            // next DrawResults call pushes values for the new mode.
            MethodInvoker invoker = delegate
            {
                if (this.m_DirectAdcState.Value)
                {                 
                    this.m_RfEnvelopeTextGraph.DbFSMode = true;
                }
                else
                {
                    this.m_RfEnvelopeTextGraph.DbFSMode = false;
                }
            };
            ControlsHelper.SafeBeginInvoke(this.m_RfEnvelopeTextGraph, invoker);
        }

		#endregion  // end of member functions
    }
}
