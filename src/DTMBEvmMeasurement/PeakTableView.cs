/*
 * Shows a peak table on the left and an amplitude-versus-time control on the right, both driven by
 * the parent measurement's data dictionary. Changes to single peak elements arrive on worker
 * threads, are marshalled to the UI thread, and only set per-row dirty flags. RefreshPaintHandler
 * later queues RepaintPeakTableDisplay, which checks shutdown, the active-view flag and the
 * table's on state, then rewrites the headers and reformats only the dirty rows. AddDataDisplay
 * must run before any repaint does anything, because it is the only place that sets the
 * active-view flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Licence;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.WaveDataService;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine.CoreTypes;
using Agilent.SA.Graph.DrawEngine.SpecExp;
using Agilent.SA.PlatformDatabase.ObjectModel;
using Keysight.SA.Graph.DrawEngine;
using Keysight.SA.Graph;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;

using Agilent.SA.Device;
using Agilent.SA.Instrument;
using Agilent.SA.DeviceFramework;
using Agilent.SA.IC;
using Agilent.SA.Common;
using Agilent.SA.Visa;
using Agilent.SA.GpsaTypes;
using System.Runtime.CompilerServices;

using Agilent.SA.Measurements.DemodLib;
using Agilent.SA.Measurements.Enumerations;
using Agilent.SA.Common.ModuleCommon;
using Agilent.SA.Common.ModuleCommon.ModuleResources;
using BandPassFilter;
using Agilent.SA.Types;
using Agilent.SA.Licence.IQA;
using Agilent.SA.Measurements.DTMBEvmMeasurement;
using Agilent.SA.Measurements.STT;
using Agilent.SA.Measurements.UI;
using Agilent.SA.Measurements.VsaMarkMeasurement;
using Agilent.SA.Measurements.VsaTrace.UI;
using Agilent.SA.Measurements.VsaTrace;
using Agilent.SA.UISupport;  
using Agilent.SA.Vsa; 



namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
   /// <summary>
   /// Dual-pane results view: the peak table takes the left 30% and the amplitude-versus-time graph
   /// fills the right pane.
   /// </summary>
   [DesignerCategory( "" )]
    public class PeakTableView : DualVerticalResultsView
    {
		private delegate void PeakElementDelegate( object sender, EventArgs e );

		private IContainer components = null;

		// Local members
		private IDataDictionary m_data;

		private PeakTableResult m_peakTableResult;
		private IBooleanParameter m_peakTableState;
		private PeakSortEnumParam m_peakSort;
		private PeakReadoutEnumParam m_peakReadout;
		private IRelativeAmplitudeParameter m_dspLineVal;
		private ITimeFreqParameterArray m_peakListX;
		private IRelativeAmplitudeParameterArray m_peakListY;

		private IMeasurement m_ParentMeas = null;
		private AmpvsTimeControl m_AmpvsTimeControl;
		private DTMBEvmViewContainer m_ParentDisplay = null;
		private ResultControl m_measGraphHost;


		private bool m_shutdown;

		/// <summary>
		/// Per-row dirty flags for the X (time) and Y (amplitude) columns; a row is reformatted
		/// only while its flag is true, then the flag is cleared.
		/// </summary>
		private bool[] m_peakXUpdate;
		private bool[] m_peakYUpdate;
        private bool m_activeView;

        /// <summary>
        /// Occurs when the measurement view is changed and we need to switch display objects.
        /// </summary>
        public EventHandler ViewSwitched;

		/// <summary>
		/// Constructor for the peak table view
		/// </summary>
		/// <param name="parent"></param>
		/// <remarks></remarks>
		public PeakTableView(IMeasurement parent, DTMBEvmViewContainer display)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			m_ParentMeas = parent;
			m_ParentDisplay = display;

			// Every parameter below is read from this dictionary, so the parent measurement must
			// also implement IDataContainer.
			m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

			m_measGraphHost = new ResultControl();

			m_peakTableResult = new PeakTableResult( m_ParentMeas );
			LeftResult = m_peakTableResult;
			Proportion = DualVerticalResultsView.WindowProportion._30_70;
            
			// Initialize parameters
            m_peakTableState = m_data.SafeGet<IBooleanParameter>("PeakTableOn");
            m_peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");
            m_peakReadout = m_data.SafeGet<PeakReadoutEnumParam>("PeakReadout");
            m_dspLineVal = m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue");
            m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");
			
			m_peakTableState.AfterValueChanged += OnPeakTableStateChanged;

			// PeakListY is indexed with PeakListX's size, so it must have at least as many
			// elements as PeakListX.
			for ( int i = 0; i < m_peakListX.Size; i++ )
			{
				m_peakListX[i].FormattedValueChanged += PeakXElementHandler;
				m_peakListY[i].FormattedValueChanged += PeakYElementHandler;
			}

			m_peakXUpdate = new bool[m_peakListX.Size];
			m_peakYUpdate = new bool[m_peakListX.Size];

			// All rows start dirty so the first table update formats every row.
			for ( int i = 0; i < m_peakXUpdate.Length; i++ )
			{
				m_peakXUpdate[i] = true;
				m_peakYUpdate[i] = true;
			}

			AssignResultControls();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Set before the base dispose so that UI-thread work already queued by BeginInvoke
			// sees it and returns early.
			m_shutdown = true;
			if ( disposing )
			{
				if ( components != null )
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion


		/// <summary>
		/// Activation and deactivation are forwarded to the right-hand graph control, which
		/// AssignResultControls created in the constructor.
		/// </summary>
		protected override void Activate()
		{
			base.Activate();
			m_AmpvsTimeControl.ControlActivate();
		}

		protected override void InActivate()
		{
			base.InActivate();
			m_AmpvsTimeControl.ControlInactivate();
		}

		/// <summary>
		/// Builds the right-hand graph, docks it to fill, and makes it both the right result and
		/// the current window; the begin/end init and suspend/resume pairs batch the layout work
		/// into one pass.
		/// </summary>
		private void AssignResultControls()
		{
			m_AmpvsTimeControl = new AmpvsTimeControl( m_ParentMeas, m_ParentDisplay );
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this.SuspendLayout();
			// 
			// m_AmpvsTimeControl
			// 
			this.m_AmpvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.m_AmpvsTimeControl.Location = new System.Drawing.Point(-3, -3);
			this.m_AmpvsTimeControl.Name = "m_DigitalVideoDecodingResultsMetrics";
			this.m_AmpvsTimeControl.TabIndex = 0;
			this.m_AmpvsTimeControl.Dock = System.Windows.Forms.DockStyle.Fill;

			this.Controls.Add( this.m_AmpvsTimeControl );

			this.Name = "AmpvsTimeControl";
			this.Size = new System.Drawing.Size(407, 541);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
			this.ResumeLayout(false);

			RightResult = m_AmpvsTimeControl;
			CurrentWindow = m_AmpvsTimeControl;
		}

		public AmpvsTimeControl AmpvsTimeControl
		{
			get { return m_AmpvsTimeControl; }
		}

		public void DrawResults()
		{
			DrawResults( true );

		}

		/// <summary>
		/// With refresh false nothing is drawn; the peak table is not redrawn here in either case.
		/// </summary>
		public void DrawResults( bool refresh )
		{
			if ( refresh )
			{
				m_AmpvsTimeControl.DrawResults();
			}

		}

		public void PrepareResources()
		{

		}

		public void ReleaseResources()
		{
			m_AmpvsTimeControl.ReleaseResources();
		}

		private delegate void PeakTableStateChangedDelegate();
		/// <summary>
		/// While the table is on, sort, readout and display-line changes each queue a table
		/// refresh. Turning the table off removes those handlers, so they only fire while the table
		/// is shown.
		/// </summary>
		private void OnPeakTableStateChanged( object sender, EventArgs e )
		{
			if ( m_peakTableState.Value )
			{
				m_peakSort.AfterValueChanged += RefreshPeakData;
				m_peakReadout.AfterValueChanged += RefreshPeakData;
				m_dspLineVal.AfterValueChanged += RefreshPeakData;

				ControlsHelper.SafeBeginInvoke( this, new MethodInvoker( () => RefreshPeakTable() ) );
			}
			else
			{
				m_peakSort.AfterValueChanged -= RefreshPeakData;
				m_peakReadout.AfterValueChanged -= RefreshPeakData;
				m_dspLineVal.AfterValueChanged -= RefreshPeakData;
			}
		}

		delegate void ProcessResultsDelegate();

		private void RefreshPeakData( object sender, EventArgs e )
		{
			if ( m_peakTableState.Value == true )
			{
				ControlsHelper.SafeBeginInvoke( this, new MethodInvoker( () => RefreshPeakTable() ) );
			}
		}

		private void RefreshPeakTable()
		{
			if ( m_shutdown )
				return;
		}
		/// <summary>
		/// Can be raised from any thread; the repaint is queued onto the control's UI thread.
		/// </summary>
		public void RefreshPaintHandler( object sender, EventArgs e )
		{
			ControlsHelper.SafeBeginInvoke( this, new MethodInvoker( () => RepaintPeakTableDisplay() ) );
		}

		private void RepaintPeakTableDisplay()
		{
			// Skips the repaint after disposal, before AddDataDisplay has run, or while the peak
			// table is switched off.
			if ( m_shutdown || !m_activeView)
				return;

			if ( !m_peakTableState.Value )
				return;

			// just update table. No view to update.
			lock ( m_peakTableResult )
			{
				UpdatePeakTable();
			}


		}

		/// <summary>
		/// Refreshes the table in three steps: chooses a time unit from the first peak, rewrites
		/// the headers, then formats each dirty row with two decimals in both columns.
		/// </summary>
		private void UpdatePeakTable()
		{
			double scalar;
			string xSuffix;
			bool isFreqDomain = false;

			// retrieve suffix and scaling factor
			GetXSuffix( m_data, out scalar, out xSuffix, isFreqDomain );

			UpdateColumnHeaders( xSuffix, isFreqDomain );

			string xFormat = "F2";

			for ( int row = 0; row < m_peakXUpdate.Length; row++ )
			{
				FormatXResult( row, scalar, xFormat, isFreqDomain );
				FormatYResult( row );
			}
		}

        /// <summary>
        /// Picks the unit from the first peak only. For example, 2.5e-4 s is below 1e-3, so it
        /// gives "(us)" and scalar 1e6, and the row shows 250.00. A NaN first peak fails every
        /// comparison and falls through to "(ks)" with scalar 1e-3.
        /// </summary>
        public static void GetXSuffix( IDataDictionary data, out double scalar, out string xSuffix, bool isFreqDomain )
        {
            ITimeFreqParameterArray m_peakListX = data.SafeGet< ITimeFreqParameterArray >( "PeakListX" );
            if ( Math.Abs( m_peakListX[0].Value ) < 1e-3 )
            {
                xSuffix = "(us)";
                scalar = 1e+6;
            }
            else if ( Math.Abs( m_peakListX[0].Value ) < 1.0 )
            {
                xSuffix = "(ms)";
                scalar = 1e+3;
            }
		   else if ( Math.Abs( m_peakListX[0].Value ) < 1000.0 )
            {
                xSuffix = "(s)";
                scalar = 1.0;
            }
		   else
            {
                xSuffix = "(ks)";
                scalar = 1e-3;
            }
        }

        /// <summary>
        /// Derives the decimal count from the power of ten of span/1000 times the scalar; the int
        /// cast truncates toward zero. For example, span 1000 with scalar 1 gives scaled 1 and
        /// log10(1) = 0, so "F0". A span of zero or less falls back to "F2".
        /// </summary>
        public static string GetXFormatString( IDataDictionary data, double scalar, double span )
        {
            string formatString;
            double digits;

            if ( span > 0.0 )
            {
                double scaled = Math.Pow( 10.0, Math.Floor( Math.Log10( span / 1000.0 ) ) );
                digits = ( int )Math.Log10( 1.0 / ( scalar * scaled ) );
                formatString = "F" + digits;
            }
            else
                formatString = "F2";

            return formatString;
        }

		/// <summary>
		/// The X header reads "Time " plus the unit suffix, e.g. "Time (ms)". When the header text
		/// changes, every X row is marked dirty because the scale of all values changed. The Y
		/// header is fixed at "dB", so it only differs the first time. Both header texts must be
		/// non-null for CompareTo.
		/// </summary>
		private void UpdateColumnHeaders( string xSuffix, bool isFreqDomain )
		{
			StringBuilder sb = new StringBuilder();

            sb.Append( "Time " );

			sb.Append( xSuffix );
			string newXText = sb.ToString();

			string newYText = "dB";

			if ( m_peakTableResult.XColHeaderText.CompareTo( newXText ) != 0 )
			{
				m_peakTableResult.XColHeaderText = newXText;
                m_peakTableResult.Invalidate(true);
				// Invalidate(true) also repaints the child column controls.
				for ( int x = 0; x < m_peakXUpdate.Length; x++ )
					m_peakXUpdate[x] = true;
			}


			if ( m_peakTableResult.YColHeaderText.CompareTo( newYText ) != 0 )
			{
				m_peakTableResult.YColHeaderText = newYText;
                m_peakTableResult.Invalidate(true);

				for ( int y = 0; y < m_peakYUpdate.Length; y++ )
					m_peakYUpdate[y] = true;
			}

		}

		/// <summary>
		/// Column 1 of the backing DataTable holds X and column 2 holds Y. An empty string is
		/// stored as DBNull, while the column control still receives the empty text.
		/// </summary>
		private void FormatXResult( int row, double scalar, string formatString, bool isFreqDomain )
		{
			if ( m_peakXUpdate[row] )
			{
				string xtr = GetFinalXString( m_data, row, scalar, formatString, isFreqDomain );

				if ( xtr == "" )
				{
					m_peakTableResult.Data.PeakTable.Rows[row][1] = DBNull.Value;
				}
				else
				{
					m_peakTableResult.Data.PeakTable.Rows[row][1] = xtr;
				}

                m_peakTableResult.PkTableXCol.SetText(xtr, row);

				m_peakXUpdate[row] = false;

			}
		}

		private void FormatYResult( int row )
		{
			if ( m_peakYUpdate[row] )
			{
				string xtr = GetFormattedYString( m_data, row, m_peakTableResult.YColHeaderText );

				if ( xtr == "" )
				{
					m_peakTableResult.Data.PeakTable.Rows[row][2] = DBNull.Value;
				}
				else
				{
					m_peakTableResult.Data.PeakTable.Rows[row][2] = xtr;
				}

                m_peakTableResult.PkTableYCol.SetText(xtr, row);

				m_peakYUpdate[row] = false;
			}
		}

        /// <summary>
        /// A NaN peak yields an empty string, which the caller turns into DBNull. Otherwise the
        /// value in seconds is multiplied by the scalar from GetXSuffix, so 0.0042 s with scalar
        /// 1e3 and "F2" gives "4.20".
        /// </summary>
        public static string GetFinalXString(IDataDictionary data, int row, double scalar, string formatString, bool isFreqDomain)
        {
            string rowString = "";

            ITimeFreqParameterArray m_peakListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");

                if (double.IsNaN(m_peakListX[row].Value))
                    rowString = "";
                else
                    rowString = (m_peakListX[row].Value * scalar).ToString(formatString);

            return rowString;
        }

        /// <summary>
        /// Keeps only the number from the parameter's formatted text by cutting it at the first
        /// space, so "-12.34 dB" becomes "-12.34". A NaN value gives an empty string.
        /// </summary>
        public static string GetFormattedYString(IDataDictionary data, int row, string pkTableHeaderText)
        {
            string rowString = "";

            IRelativeAmplitudeParameterArray m_peakListY = data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");

            if (double.IsNaN(m_peakListY[row].Value))
            {
                rowString = "";
            }
            else
            {
                int index = m_peakListY[row].FormattedValue.IndexOf(" ");
                string tempString = m_peakListY[row].FormattedValue;
                string subString = tempString.Substring(index + 1, tempString.Length - index - 1);
                rowString = m_peakListY[row].FormattedValue.Remove(index, m_peakListY[row].FormattedValue.Length - index);
            }
            return rowString;
        }

		/// <summary>
		/// Element change events are marshalled to the UI thread. The handlers only mark the row
		/// dirty; the cell is reformatted on the next repaint.
		/// </summary>
		private void PeakXElementHandler( object sender, EventArgs e )
		{
			ControlsHelper.SafeBeginInvoke( this, new MethodInvoker( () => PeakXChanged( sender, e ) ) );
		}

		private void PeakYElementHandler( object sender, EventArgs e )
		{
			ControlsHelper.SafeBeginInvoke( this, new MethodInvoker( () => PeakYChanged( sender, e ) ) );
		}

		private void PeakXChanged( object sender, EventArgs e )
		{
			lock ( m_peakXUpdate )
			{
				// FindIndex maps the changed parameter element back to its table row.
				int i = m_peakListX.FindIndex( sender );
				m_peakXUpdate[i] = true;
			}
		}

		private void PeakYChanged( object sender, EventArgs e )
		{
			lock ( m_peakYUpdate )
			{
				int i = m_peakListY.FindIndex( sender );
				m_peakYUpdate[i] = true;
			}
		}


		public void RemoveDataDisplay()
		{
		}

		/// <summary>
		/// Multiplies before dividing to keep integer precision; an 800-pixel client width gives a
		/// 240-pixel left pane, matching the 30/70 proportion.
		/// </summary>
		private void SetProportion()
		{
			int width = ClientRectangle.Width;

			LeftWidth = width * 300 / 1000;
		}

		/// <summary>
		/// Sets the active flag even when there is no graph control. It returns early if the graph
		/// is already hosted, so repeated calls do not re-add it. Adding the control to
		/// m_measGraphHost moves it there, because a WinForms control can have only one parent.
		/// </summary>
		public void AddDataDisplay() 
		{
			m_activeView = true;
			if ( m_AmpvsTimeControl != null )
			{
				if ( m_measGraphHost.Controls.Contains( m_AmpvsTimeControl ) )
					return;

				m_AmpvsTimeControl.Dock = System.Windows.Forms.DockStyle.Fill;
				m_measGraphHost.Controls.Add( m_AmpvsTimeControl );

				RightResult = m_AmpvsTimeControl;
				CurrentWindow = m_AmpvsTimeControl;
			}

		}

		/// <summary>
		/// Tells the container that this view is active, recomputes the left pane width, then
		/// raises ViewSwitched with null event arguments.
		/// </summary>
		private void SetActive( IMeasurementViewContainer parent )
		{
			parent.ActiveView( this );
			SetProportion();

			if ( ViewSwitched != null )
				ViewSwitched( this, null );
		}

		private delegate void SetActiveDelegate( IMeasurementViewContainer parent );
		/// <summary>
		/// Can be called from any thread; the activation runs later on the UI thread, not before
		/// this returns.
		/// </summary>
		public void SetActiveView( IMeasurementViewContainer parent )
		{
			ControlsHelper.SafeBeginInvoke( this, new MethodInvoker( () => SetActive( parent ) ) );
		}
    }
}
