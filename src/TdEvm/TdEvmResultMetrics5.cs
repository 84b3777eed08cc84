/*
 * Wraps a TdEvmResultDisplay5 panel that shows the per-channel list and scalar metrics for the CDP
 * view. The constructor only builds the panel. Initialize must follow: it looks up the data
 * dictionary parameters, subscribes to dirty-marker and screen-annotation changes, and subscribes
 * to the CDPView's TraceUpdateEvent. Each trace update is queued onto the control's thread. It
 * copies seven list parameters into array fields and hands them to the panel with the code channel
 * detection flag, then applies the scalar results and the analysis time slot.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.TdEvm
{
	
	[DesignerCategory("")]
	public class TdEvmResultMetrics5 : ResultControl
	{
		#region Delegate
		private delegate void PagingUpdateDel(object sender, EventArgs e);
		private delegate void TraceUpdateDel(object sender, EventArgs e);
		#endregion 

		TdEvmResultDisplay5 m_tdEvmResultDisplay51;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// These are filled by Initialize rather than the constructor, so they are not readonly and
		/// stay null until it runs.
		/// </summary>
		IEvmMeasurement m_parentMeas = null;		// We need a reference to our parent measurement
		IEvmViewContainer m_parentDisplay;

		IDataDictionary m_data = null;

		//parent view CDP
		readonly CDPView m_parentView;

		IBooleanParameter m_dirtyMarkerFlag;
		SAListParameter<double> m_scalarResult;
		IEnumParameter          m_timeSlot;
		IBooleanParameter		m_codeChanDet;
		// the list value, in MTA is a DoubleListVal
		SAListParameter<double> m_channelListCodeLevelVector;
		SAListParameter<double> m_channelListCodeIndexVector;
		SAListParameter<double> m_channelListCdpInDbmVector;
		SAListParameter<double> m_channelListCdpInDbVector;
		SAListParameter<double> m_channelListCdeInDbVector;
		SAListParameter<double> m_cdpMidambleShiftVector;
		SAListParameter<double> m_channelPhaseShiftVector;

		/// <summary>
		/// Each array is refilled from its matching list parameter on every results update and then
		/// passed to the panel. All of them stay null until the first update.
		/// </summary>
		double[] m_channelListCodeLevelArray;
		double[] m_channelListCodeIndexArray;
		double[] m_channelListCdpInDbmArray;
		double[] m_channelListCdpInDbArray;
		double[] m_channelListCdeInDbArray;
		double[] m_midambleShiftArray;
		double[] m_phaseShiftArray;
		IBooleanParameter m_screenAnnoOn;

		/// <summary>
		/// m_parentView is stored before InitializeComponent. Subscribing to the view's
		/// TraceUpdateEvent is left to Initialize, so a panel that is constructed but never
		/// initialized receives no updates.
		/// </summary>
		public TdEvmResultMetrics5(CDPView view)
		{
			// This call is required by the Windows.Forms Designer.
			m_parentView = view;
			InitializeComponent();
			// set default metrics
			this.DefaultMetrics = m_tdEvmResultDisplay51;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// If Initialize never ran, this removes a handler that was never attached, which
				// is a no-op for events. m_parentDisplay is then null, so the parameter removals
				// below are skipped.
				m_parentView.TraceUpdateEvent -= OnResultsUpdated;

				if ( m_parentDisplay != null)
				{
					m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged, "ValueChanged");
					m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, OnScreenAnnoUpdated, "ValueChanged");
				}

				if ( m_tdEvmResultDisplay51 != null)
				{
					m_tdEvmResultDisplay51.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// parent and display are dereferenced immediately, so neither may be null. Each call adds
		/// another handler to TraceUpdateEvent and another pair of parameter subscriptions. Calling
		/// it twice would therefore refresh the panel twice per update.
		/// </summary>
		public void Initialize(IEvmMeasurement parent, IEvmViewContainer display)
		{
			m_parentMeas = parent;
			m_parentDisplay = display;

			// get a handle to the measurement's internal parameters
			m_data = m_parentMeas.DataDictionary;
			m_scalarResult = m_data.SafeGet<SAListParameter<double>>("Scalar Results");
			m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
			m_codeChanDet = m_data.SafeGet<IBooleanParameter>("Code Channel Detection");
			m_channelListCodeLevelVector = m_data.SafeGet<SAListParameter<double>>("Channel List Code Level Vector");
			m_channelListCodeIndexVector = m_data.SafeGet<SAListParameter<double>>("Channel List Code Index Vector");
			m_channelListCdpInDbmVector  = m_data.SafeGet<SAListParameter<double>>("Channel List Cdp In Dbm Vector");
			m_channelListCdpInDbVector   = m_data.SafeGet<SAListParameter<double>>("Channel List Cdp In Db Vector");
			m_channelListCdeInDbVector   = m_data.SafeGet<SAListParameter<double>>("Channel List Cde In Db Vector");
			m_cdpMidambleShiftVector     = m_data.SafeGet<SAListParameter<double>>("Cdp Midamble Shift Vector");
			m_channelPhaseShiftVector    = m_data.SafeGet<SAListParameter<double>>("PhaseShiftForChannel");

			m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged);

			//for CDP results
			m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
			m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);

			//CDP View 
			m_parentView.TraceUpdateEvent += OnResultsUpdated;
		}
        #region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.m_tdEvmResultDisplay51 = new TdEvmResultDisplay5();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(800, 328);
            // 
            // m_tdEvmResultDisplay51
            // 
            this.m_tdEvmResultDisplay51.AnnotationOn = true;
            this.m_tdEvmResultDisplay51.BackColor = System.Drawing.Color.Black;
            this.m_tdEvmResultDisplay51.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_tdEvmResultDisplay51.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tdEvmResultDisplay51.Location = new System.Drawing.Point(0, 0);
            this.m_tdEvmResultDisplay51.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_tdEvmResultDisplay51.MetricsBackColor = System.Drawing.Color.Black;
            this.m_tdEvmResultDisplay51.MetricsRedColor = System.Drawing.Color.Red;
            this.m_tdEvmResultDisplay51.MetricsTextColor = System.Drawing.Color.White;
            this.m_tdEvmResultDisplay51.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_tdEvmResultDisplay51.Name = "m_tdEvmResultDisplay51";
            this.m_tdEvmResultDisplay51.Size = new System.Drawing.Size(800, 328);
            this.m_tdEvmResultDisplay51.TabIndex = 1;
            // 
            // TdEvmResultMetrics5
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_tdEvmResultDisplay51);
            this.Name = "TdEvmResultMetrics5";
            this.Size = new System.Drawing.Size(800, 328);
            this.Controls.SetChildIndex(this.m_tdEvmResultDisplay51, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

		}
		#endregion

		#region event handlers

		/// <summary>
		/// Attached to the view's TraceUpdateEvent by Initialize. It only queues the private
		/// overload onto the control's thread.
		/// </summary>
		public void OnResultsUpdated(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate { OnResultsUpdated(); });
		}
		
		public void OnPagingUpdate(object sender, EventArgs e)
		{
			// Event args of any other type are ignored. The paging type is read inside the queued
			// delegate and passed to the panel.
			TdscdmaPagingEventArgs tde = e as TdscdmaPagingEventArgs;
			if (tde != null)
			{
				ControlsHelper.SafeBeginInvoke(this, delegate
				{
					TdscdmaPagingEventArgs.PagingType pgtype = tde.PagingTypeValue;
					m_tdEvmResultDisplay51.PagingUpdate(pgtype);
				});
			}
		}
		private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
		{
			// handle dirty marker - ( for Next/Previous slot key's)
			ControlsHelper.SafeBeginInvoke(this, delegate()
			{
				m_tdEvmResultDisplay51.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
				m_tdEvmResultDisplay51.Invalidate(false); // when paging the dirty marker is changes without invalidating the control.
			});
		}
		public void OnScreenAnnoUpdated(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate()
			{
				// The annotation flag is copied onto the panel when the queued delegate runs.
				m_tdEvmResultDisplay51.AnnotationOn = m_screenAnnoOn.Value;
			});
		}
		#endregion

		#region Update Metrics

		/// <summary>
		/// The panel's data is rebuilt from the data dictionary on the control's thread. All copies
		/// must finish before SetChannelList and MidShift, which take the freshly filled arrays.
		/// </summary>
		private void OnResultsUpdated()
		{
			// get the results from the MTA
			WcdmaCommonUtil.CopyToArray(m_channelListCodeLevelVector.Value, ref m_channelListCodeLevelArray);
			WcdmaCommonUtil.CopyToArray(m_channelListCodeIndexVector.Value, ref m_channelListCodeIndexArray);
			WcdmaCommonUtil.CopyToArray(m_channelListCdpInDbmVector.Value, ref m_channelListCdpInDbmArray);
			WcdmaCommonUtil.CopyToArray(m_channelListCdpInDbVector.Value, ref m_channelListCdpInDbArray);
			WcdmaCommonUtil.CopyToArray(m_channelListCdeInDbVector.Value, ref m_channelListCdeInDbArray);
			WcdmaCommonUtil.CopyToArray(m_cdpMidambleShiftVector.Value, ref m_midambleShiftArray);
			WcdmaCommonUtil.CopyToArray(m_channelPhaseShiftVector.Value, ref m_phaseShiftArray);

			// The code level, code index, power in dBm and dB, error in dB, and phase shift arrays
			// go in as one call together with the current code channel detection value. The
			// midamble shift array is not part of this call.
			m_tdEvmResultDisplay51.SetChannelList(m_channelListCodeLevelArray,
												m_channelListCodeIndexArray,
												m_channelListCdpInDbmArray,
												m_channelListCdpInDbArray,
												m_channelListCdeInDbArray,
												m_phaseShiftArray,
												m_codeChanDet.Value);

			// The panel receives the array reference itself, which the next update replaces
			// through CopyToArray.
			m_tdEvmResultDisplay51.MidShift = m_midambleShiftArray;

			// The time slot reaches the utility as the text from m_timeSlot.ToString(), together
			// with the current scalar result list.
			TdEvmResultMetricsUtility.DoUpdateResultMetrics(m_tdEvmResultDisplay51, m_scalarResult.Value, m_timeSlot.ToString());
		}

		#endregion
	}
}
