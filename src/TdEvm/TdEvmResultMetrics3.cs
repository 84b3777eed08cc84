using System;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Graph;

using Agilent.SA.Graph.DrawEngine;
using System.Drawing;

using Xsa.Presentation.DrawEngineBase;

using Agilent.SA.Utils;
using Agilent.SA.Measurements.DemodMeasUtil;

namespace Agilent.SA.Measurements.TdEvm
{
	/// <summary>
	/// Results summary
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class TdEvmResultMetrics3 : Agilent.SA.Application.Controls.ResultControl
	{
		#region Member data
		private System.ComponentModel.IContainer components; 

		// result display
		private TdEvmResultDisplay3 m_tdEvmResultDisplay;

		// parent view
		private CapTimeSumView m_parentView;

		// parent meas
		private IEvmMeasurement m_parentMeas;

		// parent display
		private IEvmViewContainer m_parentDisplay;

		// data dict
		private Agilent.SA.InstInterfaces.IDataDictionary m_data;

		// analysis time slot
		private IEnumParameter m_timeSlot;

		//result validity for calc time and actual LO freq
		private IBooleanParameter m_dirtyMarkerFlag;

		//result 
		private double[] m_soaTotalPwrArray,
			m_soaMidPwrArray,
			m_soaDataLPwrArray,
			m_soaDataRPwrArray,
			m_soaTimingArray;

		// Screen annotation state.
		private IBooleanParameter m_screenAnnoOn;
		#endregion

		#region Constructor
		/// <summary>
		/// constructor
		/// </summary>
		public TdEvmResultMetrics3(CapTimeSumView view)
		{
			// The parent view is stored before Initialize, which subscribes to its
			// TraceUpdateEvent.
			m_parentView = view;

			// init components
			InitializeComponent();

			//Make sure the default metrics get set properly
			base.DefaultMetrics = m_tdEvmResultDisplay;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// This unsubscribe needs m_parentView to be non-null, which the constructor
				// assumes.
				m_parentView.TraceUpdateEvent -= new System.EventHandler(this.OnResultsUpdated);

				//We need this if to make sure things shutdown correctly when SA is shutting down.
				if (m_parentDisplay != null)
				{
					// The parameter handlers are removed only when Initialize has set a display;
					// otherwise nothing was registered.
					m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, new EventHandler(this.OnDirtyMarkerFlagValueChanged), "ValueChanged");
					m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, new EventHandler(this.OnScreenAnnoUpdated), "ValueChanged");
				}

				if( components != null )
				{	components.Dispose(); }
			}

			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			m_tdEvmResultDisplay = new Agilent.SA.Measurements.TdEvm.TdEvmResultDisplay3();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(840, 256);
			// 
			// m_tdEvmResultDisplay
			// 
			this.m_tdEvmResultDisplay.AnnotationOn = true;
			this.m_tdEvmResultDisplay.BackColor = System.Drawing.Color.Black;
			this.m_tdEvmResultDisplay.CausesValidation = false;
			this.m_tdEvmResultDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_tdEvmResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tdEvmResultDisplay.Location = new System.Drawing.Point(0, 0);
			this.m_tdEvmResultDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
			this.m_tdEvmResultDisplay.MetricsBackColor = System.Drawing.Color.Black;
			this.m_tdEvmResultDisplay.MetricsRedColor = System.Drawing.Color.Red;
			this.m_tdEvmResultDisplay.MetricsTextColor = System.Drawing.Color.White;
			this.m_tdEvmResultDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
			this.m_tdEvmResultDisplay.Name = "m_tdEvmResultDisplay";
			this.m_tdEvmResultDisplay.Size = new System.Drawing.Size(840, 256);
			this.m_tdEvmResultDisplay.TabIndex = 1;
			// 
			// TdEvmResultMetrics3
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.CausesValidation = false;
			this.Controls.Add(this.m_tdEvmResultDisplay);
			this.Name = "TdEvmResultMetrics3";
			this.Size = new System.Drawing.Size(840, 256);
			this.Controls.SetChildIndex(this.m_tdEvmResultDisplay, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Initialize / Properties / Events
		/// <summary>
		/// initialize
		/// </summary>
		/// <param name="parent">handle to the measurement</param>
		/// <param name="display">handle to the parent display</param>
		public void Initialize(IEvmMeasurement parent, IEvmViewContainer display)
		{
			// store the parent obj
			m_parentMeas = parent;
			// Initialize must run before any update, because the handlers read m_data and the
			// parameters cached here.
			m_parentDisplay = display;

			// get and store data dict
			m_data = m_parentMeas.DataDictionary;
			// Current analysis TimeSlot
			m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
			// The slot label is set at once so the table shows it before the first result arrives.
			m_tdEvmResultDisplay.TimeSlot = m_timeSlot.ToString();

			// Hook up the event handler for results updates.
			this.m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			// Flag changes toggle the stale-result marker on the table.
			m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlagValueChanged));

			// hook up getting the screen annotation updates
			this.m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
			m_parentDisplay.EventConnectionManager.Add( m_screenAnnoOn, new EventHandler( OnScreenAnnoUpdated ) );

			// The table refreshes whenever the parent view raises TraceUpdateEvent through
			// DrawResults.
			m_parentView.TraceUpdateEvent += new System.EventHandler(OnResultsUpdated);
		}

		/// <summary>
		/// delegate for trace updates
		/// </summary>
		delegate void TraceUpdateDel(object sender, EventArgs e);

		/// <summary>
		/// Handle results update for a meas
		/// </summary>
		private void OnResultsUpdated(object sender, System.EventArgs e)
		{
			// black art to get things to happen at the right time -> see defn.
			this.SafeBeginInvoke(new MethodInvoker(
				delegate()
				{
					// The refresh is marshalled through SafeBeginInvoke, so it runs later on the
					// control's thread rather than on the caller's thread.
					OnResultsUpdated();
				}));
		}

		/// <summary>
		/// dirty marker flag changed event
		/// </summary>
		private void OnDirtyMarkerFlagValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(new MethodInvoker(
				delegate()
				{
					// The marker shows while the flag is true and is repainted without
					// invalidating child controls.
					m_tdEvmResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
					m_tdEvmResultDisplay.Invalidate(false);
				}
				));
		}

		/// <summary>
		/// screen annotation On/Off
		/// </summary>
		public void OnScreenAnnoUpdated( object sender, EventArgs e )
		{
			// Annotation changes are also applied on the control's thread.
			this.SafeBeginInvoke( new MethodInvoker( 
				delegate()
				{
					m_tdEvmResultDisplay.AnnotationOn = m_screenAnnoOn.Value;
				} ) );
		}

		/// <summary>
		/// perform result update on the display once data are available
		/// </summary>
		private void OnResultsUpdated()
		{
			// get data from meas
			// use SAListParameter for performance reason
			//Total Power Vector 
			SAListParameter<double> totalsoaPwrList = m_data.SafeGet<SAListParameter<double>>("Total Power Vector");
			//Midamble Power Vector
			SAListParameter<double> mideablesoaPwrList = m_data.SafeGet<SAListParameter<double>>("Midamble Power Vector");
			//Data Power1 Vector
			SAListParameter<double> dataLsoaPwrList = m_data.SafeGet<SAListParameter<double>>("Data Power1 Vector");
			//Data Power2 Vector
			SAListParameter<double> dataRsoaPwrList = m_data.SafeGet<SAListParameter<double>>("Data Power2 Vector");
			//Time Offset Vector
			SAListParameter<double> timingsoaPwrList = m_data.SafeGet<SAListParameter<double>>("Time Offset Vector");

			//populate the result metrics

			// copy double array
			WcdmaCommonUtil.CopyToArray(totalsoaPwrList.Value, ref m_soaTotalPwrArray);
			// All five vectors are copied into fields kept between updates, and the display
			// receives those fields.
			WcdmaCommonUtil.CopyToArray(mideablesoaPwrList.Value, ref m_soaMidPwrArray);
			WcdmaCommonUtil.CopyToArray(dataLsoaPwrList.Value, ref m_soaDataLPwrArray);
			WcdmaCommonUtil.CopyToArray(dataRsoaPwrList.Value, ref m_soaDataRPwrArray);
			WcdmaCommonUtil.CopyToArray(timingsoaPwrList.Value, ref m_soaTimingArray);

			// pass to metric display
			m_tdEvmResultDisplay.TotalPwr = m_soaTotalPwrArray;
			// The five arrays are assigned as read, with no check that their lengths agree.
			m_tdEvmResultDisplay.MidamblePwr = m_soaMidPwrArray;
			m_tdEvmResultDisplay.DataPwrL = m_soaDataLPwrArray;
			m_tdEvmResultDisplay.DataPwrR = m_soaDataRPwrArray;
			m_tdEvmResultDisplay.TimeOffset = m_soaTimingArray;
			// add the Analysis TimeSlot value string
			m_tdEvmResultDisplay.TimeSlot = m_timeSlot.ToString();
			
			// Refresh repaints straight away; the dirty-marker handler only invalidates instead.
			m_tdEvmResultDisplay.Refresh();
		}
		#endregion

	}
}
