/*
 * Shows TD-SCDMA code-channel metrics by feeding data-dictionary results into a child
 * TdCdpResultDisplay5. Initialize binds the measurement's parameters, registers dirty-marker and
 * screen-annotation handlers with the display's event connection manager, and subscribes to the
 * view's TraceUpdateEvent. Each handler wraps its work in a MethodInvoker passed to
 * SafeBeginInvoke. A trace update copies the channel-list parameters into arrays and pushes them,
 * then the scalar results, into the child display. Initialize must run before any of these events
 * fire, because the handlers read fields that only Initialize sets, and Dispose removes what
 * Initialize added.
 */
using System;
using System.Windows.Forms;
using Agilent.Ccl.Gui.Automation;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.SpecFramework;
using Keysight.SA.Data;
using Agilent.SA.DataInterfaces;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.Resources.TdCdp;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.VXA;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.Measurements.TdCdp
{
	/// <summary>
	/// Control that display cdp results in numeric format
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class TdCdpResultMetrics5 : ResultControl
	{
		#region Fields

		/// <summary>
		/// Child control that draws the metrics; it is also handed to the base class as
		/// DefaultMetrics.
		/// </summary>
		private TdCdpResultDisplay5 m_tdCdpResultDisplay51;

		private System.ComponentModel.Container components = null;
		private ICdpMeasurement m_parentMeas;
		private ICdpViewContainer m_parentDisplay;
		private IDataDictionary m_data;		
		private ITdscdmaCdpResultUpdateView m_view;

		private IBooleanParameter m_dirtyMarkerFlag;
		private SAListParameter<double> m_scalarResult;
		private IEnumParameter m_timeSlot;
		private IBooleanParameter m_codeChanDet;
		private SAListParameter<double> m_channelListCodeLevelVector;
		private SAListParameter<double> m_channelListCodeIndexVector;
		private SAListParameter<double> m_channelListCdpInDbmVector;
		private SAListParameter<double> m_channelListCdpInDbVector;
		private SAListParameter<double> m_channelListCdeInDbVector;	
		private SAListParameter<double> m_cdpMidambleShiftVector;
		private SAListParameter<double> m_channelPhaseShiftVector;

		/// <summary>
		/// Working arrays are null until the first update and are passed by ref to CopyToArray, so
		/// each update refills them from the matching list parameter.
		/// </summary>
		private double[] m_channelListCodeLevelArray;
		private double[] m_channelListCodeIndexArray;
		private double[] m_channelListCdpInDbmArray;
		private double[] m_channelListCdpInDbArray;
		private double[] m_channelListCdeInDbArray;
		private double[] m_midambleShiftArray;
		private double[] m_phaseShiftArray;

		protected IBooleanParameter m_screenAnnoOn;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public TdCdpResultMetrics5()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Must follow InitializeComponent, which creates the child display; setting it earlier
            // would store null.
            DefaultMetrics = m_tdCdpResultDisplay51;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Both fields stay null when Initialize was never called, so these guards let a
				// control that was never initialized be disposed without a NullReferenceException.
				if (m_view != null)
				{
					m_view.TraceUpdateEvent -= OnResultsUpdated;
				}
				if (m_parentDisplay != null)
				{
					// Mirrors the two Add calls in Initialize so the display stops calling into
					// this disposed control.
					m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged, "ValueChanged");
					m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, OnScreenAnnoUpdated, "ValueChanged");
				}

				m_tdCdpResultDisplay51.Dispose();

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Initialize control and parameters
		/// </summary>
		/// <param name="parent">Parent measurement</param>
		/// <param name="display">Parent displayer</param>
		/// <param name="view">Parent view</param>
		public void Initialize(ICdpMeasurement parent, ICdpViewContainer display, ITdscdmaCdpResultUpdateView view)
		{
			m_parentMeas = parent;
			m_parentDisplay = display;
			m_view = view;

			// No null check: a null parent measurement or dictionary throws here, before any
			// subscription is made.
			m_data = m_parentMeas.DataDictionary;		
			m_scalarResult = m_data.SafeGet<SAListParameter<double>>("Scalar Results");
            m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_codeChanDet = m_data.SafeGet<IBooleanParameter>("Code Channel Detection");
            m_channelListCodeLevelVector = m_data.SafeGet<SAListParameter<double>>("Channel List Code Level Vector");
            m_channelListCodeIndexVector = m_data.SafeGet<SAListParameter<double>>("Channel List Code Index Vector");
            m_channelListCdpInDbmVector = m_data.SafeGet<SAListParameter<double>>("Channel List Cdp In Dbm Vector");
            m_channelListCdpInDbVector = m_data.SafeGet<SAListParameter<double>>("Channel List Cdp In Db Vector");
            m_channelListCdeInDbVector = m_data.SafeGet<SAListParameter<double>>("Channel List Cde In Db Vector");
            m_cdpMidambleShiftVector = m_data.SafeGet<SAListParameter<double>>("Midamble Shift Vector");
            m_channelPhaseShiftVector = m_data.SafeGet<SAListParameter<double>>("PhaseShiftForChannel");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");         
			// Registered handler runs whenever the dirty-marker flag changes; Dispose removes it
			// by the "ValueChanged" event name.
			m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
          
            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");          
			m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);
      
			// Subscribed after every parameter above is fetched, so OnResultsUpdated finds all
			// fields set when it runs.
			m_view.TraceUpdateEvent += OnResultsUpdated;

		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_tdCdpResultDisplay51 = new TdCdpResultDisplay5();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(800, 328);
            // 
            // m_tdCdpResultDisplay51
            // 
            this.m_tdCdpResultDisplay51.AnnotationOn = true;
            this.m_tdCdpResultDisplay51.BackColor = System.Drawing.Color.Black;            
            this.m_tdCdpResultDisplay51.DirtyMarkerFont = new System.Drawing.Font("Arial",30F);
            this.m_tdCdpResultDisplay51.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tdCdpResultDisplay51.Location = new System.Drawing.Point(0, 0);
            this.m_tdCdpResultDisplay51.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_tdCdpResultDisplay51.MetricsBackColor = System.Drawing.Color.Black;
            this.m_tdCdpResultDisplay51.MetricsRedColor = System.Drawing.Color.Red;
            this.m_tdCdpResultDisplay51.MetricsTextColor = System.Drawing.Color.White;
            this.m_tdCdpResultDisplay51.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_tdCdpResultDisplay51.Name = "m_tdCdpResultDisplay51";
            this.m_tdCdpResultDisplay51.Size = new System.Drawing.Size(800, 328);
            this.m_tdCdpResultDisplay51.TabIndex = 1;

            // 
            // TdCdpResultMetrics5
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_tdCdpResultDisplay51);
            this.Name = "TdCdpResultMetrics5";
            this.Size = new System.Drawing.Size(800, 328);
            this.Controls.SetChildIndex(this.m_tdCdpResultDisplay51, 0);
            this.Controls.SetChildIndex(_border, 0);
            this.ResumeLayout(false);

		}
        #endregion
		
		#region Private Methods		
		/// <summary>
		/// Runs the update body: seven list parameters are copied to arrays, the channel list and
		/// midamble shifts are set on the display, and then the scalar results are applied.
		/// </summary>
		private void OnResultsUpdated()
		{
            // change from SAList to arr						
            DemodMeasUtil.WcdmaCommonUtil.CopyToArray((ListValue)m_channelListCodeLevelVector.Value, ref m_channelListCodeLevelArray);
            DemodMeasUtil.WcdmaCommonUtil.CopyToArray((ListValue)m_channelListCodeIndexVector.Value, ref m_channelListCodeIndexArray);
            DemodMeasUtil.WcdmaCommonUtil.CopyToArray((ListValue)m_channelListCdpInDbmVector.Value, ref m_channelListCdpInDbmArray);
            DemodMeasUtil.WcdmaCommonUtil.CopyToArray((ListValue)m_channelListCdpInDbVector.Value, ref m_channelListCdpInDbArray);
            DemodMeasUtil.WcdmaCommonUtil.CopyToArray((ListValue)m_channelListCdeInDbVector.Value, ref m_channelListCdeInDbArray);
            DemodMeasUtil.WcdmaCommonUtil.CopyToArray((ListValue)m_cdpMidambleShiftVector.Value, ref m_midambleShiftArray);
            DemodMeasUtil.WcdmaCommonUtil.CopyToArray((ListValue)m_channelPhaseShiftVector.Value, ref m_phaseShiftArray);

            // Arrays go in as code level, code index, CDP in dBm, CDP in dB, CDE in dB and phase
            // shift, followed by the current code channel detection flag.
            m_tdCdpResultDisplay51.SetChannelList(m_channelListCodeLevelArray, m_channelListCodeIndexArray,
                m_channelListCdpInDbmArray, m_channelListCdpInDbArray,
                m_channelListCdeInDbArray, m_phaseShiftArray, m_codeChanDet.Value);                       
            // mid shift needs to be added before DoUpdate so that result template has all columns
            m_tdCdpResultDisplay51.MidShift = m_midambleShiftArray;
			// Time slot is passed as the string form of the enum parameter object, together with
			// the scalar result list.
			TdCdpResultMetricsUtility.DoUpdateResultMetrics(m_tdCdpResultDisplay51, (ListValue)m_scalarResult.Value, m_timeSlot.ToString());			
		}

		private delegate void PagingUpdateDel(object sender, System.EventArgs e);
		private delegate void TraceUpdateDel(object sender, System.EventArgs e);	

		#endregion

		#region Event Handlers
		/// <summary>
		/// Handles results update event dispatch from parent measurement object.
		/// </summary>
		public void OnResultsUpdated(object sender, System.EventArgs e)
		{					
			// Handler for the view's TraceUpdateEvent; sender and e are ignored, and the private
			// overload is wrapped in a MethodInvoker passed to SafeBeginInvoke.
			this.SafeBeginInvoke(new MethodInvoker(delegate()
					{
						OnResultsUpdated();
					}));			
		}

		public void OnPagingUpdate(object sender, System.EventArgs e)
		{
            // Events whose arguments are not TdscdmaPagingEventArgs are ignored, so no paging
            // happens for them.
            TdscdmaPagingEventArgs tdeArg = e as TdscdmaPagingEventArgs;
            if (tdeArg != null)
            {
                this.SafeBeginInvoke(new MethodInvoker(delegate ()
                {
                    // The paging type is read from the captured arguments when the delegate runs.
                    TdscdmaPagingEventArgs.PagingType pagingType = tdeArg.PagingTypeValue;
                    m_tdCdpResultDisplay51.PagingUpdate(pagingType);
                }));
            }
		}

		/// <summary>
		/// handles dirty marker flag events
		/// </summary>
		private void OnDirtyMarkerFlag_ValueChanged(object sender, System.EventArgs e)
		{
			// The flag's value is read when the delegate runs, not when the event was raised, so
			// the latest state is shown.
			this.SafeBeginInvoke(new MethodInvoker(delegate()
				{
                    m_tdCdpResultDisplay51.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    // Passing false repaints only the display itself, not its child controls.
                    m_tdCdpResultDisplay51.Invalidate(false);
				}));
		}

		/// <summary>
		/// handles Screen Anno events
		/// </summary>
		public void OnScreenAnnoUpdated(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(new MethodInvoker(delegate()
				{					
                    // Copies the annotation flag to the child display, whose designer default is
                    // on.
                    m_tdCdpResultDisplay51.AnnotationOn = m_screenAnnoOn.Value;
				}));
		}
		#endregion
	}
}
