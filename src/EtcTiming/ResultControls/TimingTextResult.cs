/*
 * Hosts an EtcTimingTextGraph that fills the control and feeds it the timing measurement's
 * results. Initialize must run first: it takes the measurement's data dictionary, caches nine
 * named parameters and subscribes to the dirty-marker parameter through EventConnectionManager.
 * UpdateResults then copies eight numeric values into the graph and repaints it once. Changes to
 * the dirty marker toggle the graph's DirtyMarker visibility on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EtcTiming.ResultControls
{
	[DesignerCategory("")]
    public class TimingTextResult : ResultControl
    {
        // ---------------
		#region Delegates
		private delegate void UpdateScalerBoolDel(bool val);
        private delegate void UpdateScalarDoubleDel(double val);
		private delegate void UpdateScalarDouble2Del(double val, double val2);
		private delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);
		private delegate void UpdateScalarStringDel(string val);
        private delegate void DrawTraceDel(double[] trace);
        #endregion //Delegates
        private System.ComponentModel.Container components = null;

        IDataDictionary _Data;
        EtcTimingMeas _ParentMeas;

        public EtcTimingTextGraph _TimingTextGraph;

        /// <summary>
        /// InitializeDataObject fills these references; UpdateResults reads their Value on each
        /// call instead of looking the names up again.
        /// </summary>
        private IDoubleParameter _TimeRatio;
        private IDoubleParameter _AmplitudeRatio;
        private IDoubleParameter _ModulationIndexInner;
        private IDoubleParameter _ModulationIndexOuter;
        private IDoubleParameter _OnOffRatioInnerDB;
        private IDoubleParameter _OnOffRatioOuterDB;
        private IDoubleParameter _Threshold;
        private IDoubleParameter _PeakPower_dBm;
        private IBooleanParameter _IsDirty;

        /// <summary>
        /// The graph is created inside InitializeComponent, so DefaultMetrics can only be assigned
        /// after that call.
        /// </summary>
        public TimingTextResult()
        {
            // Designer setup stuff
            InitializeComponent();

            // Default metrics
            this.DefaultMetrics = this._TimingTextGraph;
        }

        /// <summary>
        /// The graph docks to fill the control. The two SetChildIndex calls leave _border at index
        /// 0, which puts it in front of the graph in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            _TimingTextGraph = new EtcTimingTextGraph();

            this.SuspendLayout();
            // 
            // m_Border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(680, 240);
            // 
            // m_TimingTextGraph
            // 
            this._TimingTextGraph.BackColor = System.Drawing.Color.Black;
            this._TimingTextGraph.Dock = DockStyle.Fill;
            this._TimingTextGraph.Location = new Point(0, 0);
            this._TimingTextGraph.Name = "m_TimingTextGraph";
            this._TimingTextGraph.Size = new System.Drawing.Size(680, 240);
            this._TimingTextGraph.TabIndex = 0;
            // 
            // TimingTextResult
            // 
            this.Controls.Add(this._TimingTextGraph);
            this.Name = "TimingTextResult";
            this.Size = new System.Drawing.Size(680, 240);
            this.Controls.SetChildIndex(this._TimingTextGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        //----------------------------------------------------------------------
        public void Initialize(IMeasurement theMeas)
        {
            // Only an EtcTimingMeas is accepted here: any other type yields null, and
            // InitializeDataObject then throws a NullReferenceException when it reads
            // DataDictionary.
            _ParentMeas = (object)theMeas as EtcTimingMeas;
            this.InitializeDataObject();

            this.InitializeGraph();

            this.InitializeOthers();
        }

        //----------------------------------------------------------------------
        private void InitializeDataObject()
        {
            _Data = ((IDataContainer)_ParentMeas).DataDictionary;

            // A parameter that is not an IDoubleParameter comes back null and fails only later, in
            // UpdateResults. The dirty marker below uses a direct cast, so a wrong type there
            // throws at once.
            _AmplitudeRatio = _Data["TIM_AmplitudeRatio"] as IDoubleParameter;
            _TimeRatio = _Data["TIM_TimeRatio"] as IDoubleParameter;
            _Threshold = _Data["TIM_Threshold"] as IDoubleParameter;
            _ModulationIndexInner = _Data["TIM_ModulationIndexInner"] as IDoubleParameter;
            _ModulationIndexOuter = _Data["TIM_ModulationIndexOuter"] as IDoubleParameter;
            _OnOffRatioInnerDB = _Data["TIM_OnOffRatioInnerDB"] as IDoubleParameter;
            _OnOffRatioOuterDB = _Data["TIM_OnOffRatioOuterDB"] as IDoubleParameter;
            _PeakPower_dBm = _Data["TIM_PeakPower_dBm"] as IDoubleParameter;
            _IsDirty = (IBooleanParameter)_Data["TIM_DirtyMarker"];
        }

        //----------------------------------------------------------------------
        private void InitializeGraph()
        {
        }

        //----------------------------------------------------------------------
        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The change event may arrive on a worker thread. The current value is read here and
            // then either queued to the UI thread or applied directly.
            if (InvokeRequired)
                BeginInvoke(new UpdateScalerBoolDel(SetDirtyFlag), _IsDirty.Value);
            else
                SetDirtyFlag(_IsDirty.Value);			
        }
		
		#region Winform Generated

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		#endregion // Winform Generated

		//----------------------------------------------------------------------
		private void InitializeOthers()
        {
			// Hook up for dirty marker
			this.EventConnectionManager.Add(this._IsDirty, this.DirtyMarker_ValueChanged);
		}

		//----------------------------------------------------------------------
		private void SetDirtyFlag(bool isDirty)
		{
			// The marker's visibility mirrors the parameter: true shows it and false hides it.
			if ( isDirty )
			{ _TimingTextGraph.DirtyMarker.Visible = true;}
			else
			{ _TimingTextGraph.DirtyMarker.Visible = false;}
		}
		
        //----------------------------------------------------------------------
		public void UpdateResults()
        {
            // The On-Off ratio properties take the parameters stored in dB. Setting the properties
            // does not repaint, so the single Invalidate at the end redraws all eight values
            // together.
            _TimingTextGraph.AmplitudeRatio = _AmplitudeRatio.Value;
            _TimingTextGraph.TimeRatio = _TimeRatio.Value;
            _TimingTextGraph.Threshold = _Threshold.Value;
            _TimingTextGraph.ModulationIndexOuter = _ModulationIndexOuter.Value;
            _TimingTextGraph.ModulationIndexInner = _ModulationIndexInner.Value;
            _TimingTextGraph.OnOffRatioOuter = _OnOffRatioOuterDB.Value;
            _TimingTextGraph.OnOffRatioInner = _OnOffRatioInnerDB.Value;
            _TimingTextGraph.PeakPower_dBm = _PeakPower_dBm.Value;
			_TimingTextGraph.Invalidate();
        }
    }
}
