/*
 * Wraps a TdEvmResultDisplay4 numeric panel in a result window and keeps it in step with the
 * measurement's data dictionary. The constructor looks up the scalar results, the dirty-marker
 * flag and the screen-annotation flag. It subscribes to changes on both flags through the
 * display's event connection manager, and to the parent view's TraceUpdateEvent. Each handler
 * queues its work onto the control's thread with SafeBeginInvoke, and a trace update pushes the
 * scalar result list into the panel through TdEvmResultMetricsUtility. Dispose removes every
 * subscription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.TdEvm
{
	/// <summary>
	/// Summary description for TdEvmResultMetrics.
	/// </summary>
	[DesignerCategory("")]
	public class TdEvmResultMetrics4 : ResultControl
	{
		private System.ComponentModel.Container components = null;

		TdEvmResultDisplay4 m_tdEvmResultDisplay;

		readonly IEvmMeasurement m_parentMeas = null;		// We need a reference to our parent measurement
		readonly IEvmViewContainer m_parentDisplay = null;
		//handle to MTA bus data dictionary
		readonly IDataDictionary m_data = null;

		readonly TdEvmNumericResultView m_parentView;

		IBooleanParameter   m_dirtyMarkerFlag;
		readonly SAListParameter<double>  m_scalarResult;
		readonly IBooleanParameter m_screenAnnoOn;

        #region Initialize/Release Resource,Dispose and event-handlers

        /// <summary>
        /// InitializeComponent runs first so that m_tdEvmResultDisplay exists before it becomes
        /// DefaultMetrics and before any subscribed handler can reach it. parent, display and view
        /// are all dereferenced here, so none of them may be null.
        /// </summary>
        public TdEvmResultMetrics4(IEvmMeasurement parent, IEvmViewContainer display,
			TdEvmNumericResultView view)
		{
			InitializeComponent();
			m_parentView = view;
			m_parentMeas = parent;
			m_parentDisplay = display;

			// get a handle to the measurement's internal parameters
			m_data = m_parentMeas.DataDictionary;
			m_scalarResult = m_data.SafeGet<SAListParameter<double>>("Scalar Results");

			m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged);

			//for Numeric Result UI
			m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
			m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);

			//for numeric result display - from numeric result window 
			m_parentView.TraceUpdateEvent += OnResultsUpdated;

			// set default metrics
			this.DefaultMetrics = m_tdEvmResultDisplay;
		}

		/// <summary>
		/// An event keeps a reference to each subscriber. Removing the view and parameter
		/// subscriptions stops them from holding this control alive and from queuing work onto it
		/// after disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// for Numeric Result UI
				m_parentView.TraceUpdateEvent -= OnResultsUpdated;

				if ( m_parentDisplay != null)
				{
					m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged, "ValueChanged");
					m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, OnScreenAnnoUpdated, "ValueChanged");
				}

				if ( m_tdEvmResultDisplay != null)
				{
					m_tdEvmResultDisplay.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new Container();
			this.m_tdEvmResultDisplay = new TdEvmResultDisplay4();

			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(840, 616);
			// 
			// m_tdEvmResultDisplay
			// 
			this.m_tdEvmResultDisplay.AnnotationOn = true;
			this.m_tdEvmResultDisplay.BackColor = System.Drawing.Color.Black;
			this.m_tdEvmResultDisplay.CausesValidation = false;
			this.m_tdEvmResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tdEvmResultDisplay.Name = "m_tdEvmResultDisplay";
			this.m_tdEvmResultDisplay.Size = new System.Drawing.Size(840, 616);
			this.m_tdEvmResultDisplay.TabIndex = 1;
			// 
			// TdEvmResultMetrics1
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.CausesValidation = false;
			this.Controls.Add(this.m_tdEvmResultDisplay);
			this.Name = "TdEvmResultMetrics1";
			this.Size = new System.Drawing.Size(840, 616);
			this.Controls.SetChildIndex(this.m_tdEvmResultDisplay, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region event handlers and Delegates
        #region Delegates
		private delegate void TraceUpdateDel(object sender, EventArgs e);
        #endregion
        /// <summary>
        /// This public handler is attached to TraceUpdateEvent. It does no work itself and queues
        /// the private overload onto the control's thread.
        /// </summary>
        public void OnResultsUpdated(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate { OnResultsUpdated(); });
		}

		private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate()
			{
				// The flag is read when the queued delegate runs, so the marker shows the value
				// current at that moment. Invalidate(false) repaints the panel but not its child
				// controls.
				m_tdEvmResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
				m_tdEvmResultDisplay.Invalidate(false); 
			});
		}

		public void OnScreenAnnoUpdated(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate()
			{
				// The annotation flag is copied straight onto the panel with no repaint call here.
				m_tdEvmResultDisplay.AnnotationOn = m_screenAnnoOn.Value;
			});
		}
		#endregion

		#region Update Metrics
		/// <summary>
		/// m_scalarResult.Value is read when the queued call runs, not when the event was raised.
		/// </summary>
		private void OnResultsUpdated()
		{
			// get the results from the MTA
			TdEvmResultMetricsUtility.DoUpdateResultMetrics(m_tdEvmResultDisplay, m_scalarResult.Value);
		}

		#endregion
    }
}
