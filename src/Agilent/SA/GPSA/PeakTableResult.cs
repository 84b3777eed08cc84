/*
 * Shows a table of detected peaks, where each row holds a peak's x position, its amplitude and its
 * delta to a limit line. The values come from parameter arrays in the measurement's data
 * dictionary. Change events on each array element only mark that row as dirty. The actual
 * formatting happens when DrawResults calls UpdatePeakTable, which rewrites dirty rows in both the
 * grid's data table and the custom column objects. A changed header or x format marks a whole
 * column dirty, and a cached table-state flag decides whether OnResize stretches the columns to
 * fill the parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DrawEngine = Agilent.SAPhysics.DrawEngine;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.FrameworkCore;
using Agilent.SA.Graph;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Presentation;
using Agilent.SA.Shared;
using Agilent.SA.Tm.Shared;
using Agilent.SA.Types;

namespace Agilent.SA.GPSA
{
	#region PeakTableResult Class

	[System.ComponentModel.DesignerCategory( "" )]
	public class PeakTableResult : ResultControl, Agilent.SA.GPSA.ICommonResultsControl, ITableControl
	{
		#region Data Members

		private System.ComponentModel.Container components;
		private PkTableDataGrid m_peakTableGrid;
		private GPSAMeasurement m_gpsaMeas = null;
		private IDataDictionary m_data = null;
		private System.Windows.Forms.DataGridTableStyle m_dataGridTableStyle1;
		private PkTablePkNumColumn m_pkTablePkNumColumn1;
		private PkTableFreqColumn m_pkTableFreqColumn;
		private PkTableAmplColumn m_pkTableAmplColumn;
		private PkTableAmplColumn m_pkTableDeltaLimitColumn;

		private ITimeFreqParameterArray m_peakListX;
		private IAmplitudeParameterArray m_peakListY;
		private IDoubleParameterArray m_peakListDelta;

		/// <summary>
		/// Per-row dirty flags indexed by peak number. The element handlers and column-wide header
		/// or format changes set them, and the Format methods clear them once the row is rewritten.
		/// All three are sized from PeakListX.
		/// </summary>
		private bool[] m_peakXUpdate;
		private bool[] m_peakYUpdate;
		private bool[] m_peakDeltaUpdate;
		/// <summary>
		/// Holds the last x format string. When GetXFormatString returns a different one, every x
		/// cell is re-marked and rewritten.
		/// </summary>
		private string m_currentXFormatString;
		/// <summary>
		/// Used only to derive the amplitude column header through GetYUnit. It carries the y-axis
		/// unit, the impedance and a fixed accuracy of 2.
		/// </summary>
		private IAmplitudeParameter m_maxY;

		private IBooleanParameter m_peakTableState;
		/// <summary>
		/// Mirrors PeakTableState through OnPeakTableStateValueChanged. OnResize does nothing while
		/// this is false.
		/// </summary>
		private bool m_peakTableStateCache;

		protected TableColorHandler m_colorHandler;

		#endregion

		#region Constructor, Destructor

		// Constructor
		public PeakTableResult( IMeasurement theMeas )
		{
			InitializeComponent();
			m_gpsaMeas = (GPSAMeasurement)theMeas;
			m_data = m_gpsaMeas.DataDictionary;
			// Must run before SetupEvents and before the flag arrays are sized, because both read
			// m_peakListX.
			InitializeDataObjects();

			SetupEvents();

			// Every row starts dirty, so the first DrawResults fills the whole table.
			m_peakXUpdate = new bool[m_peakListX.Size];
			m_peakYUpdate = new bool[m_peakListX.Size];
			m_peakDeltaUpdate = new bool[m_peakListX.Size];
			for( int i = 0; i < m_peakXUpdate.Length; i++ )
			{
				m_peakXUpdate[i] = true;
				m_peakYUpdate[i] = true;
				m_peakDeltaUpdate[i] = true;
			}

			// default value starts out being "F3"
			m_currentXFormatString = "F3";

			// Clears columns 1 to 3 (x, amplitude, delta) to DBNull and leaves column 0, the peak
			// number, as it is.
			for( int i = 0; i < m_peakTableGrid.PeakTable.Rows.Count; i++ )
			{
				m_peakTableGrid.PeakTable.Rows[i][1] = DBNull.Value;
				m_peakTableGrid.PeakTable.Rows[i][2] = DBNull.Value;
				m_peakTableGrid.PeakTable.Rows[i][3] = DBNull.Value;
			}

			m_pkTableFreqColumn.Init( m_peakTableGrid.PeakTable.Rows.Count );
			m_pkTableAmplColumn.Init( m_peakTableGrid.PeakTable.Rows.Count );
			m_pkTableDeltaLimitColumn.Init( m_peakTableGrid.PeakTable.Rows.Count );
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			m_dataGridTableStyle1.AllowSorting = false;
		}

		private void InitializeDataObjects()
		{
			m_colorHandler = new TableColorHandler( this, m_dataGridTableStyle1, m_peakTableGrid, m_data );
			// Applies the current theme at once rather than waiting for a theme change.
			m_colorHandler.ThemeChangedHandler();
			m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>( "PeakListX" );
			m_peakListY = m_data.SafeGet<IAmplitudeParameterArray>( "PeakListY" );
			m_peakListDelta = m_data.SafeGet<IDoubleParameterArray>( "PeakListDeltaLimit" );
			m_peakTableState = m_data.SafeGet<IBooleanParameter>( "PeakTableState" );
			m_peakTableStateCache = m_peakTableState.Value;
			m_maxY = new AmplitudeParameter();
			m_maxY.AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>( "Y Axis Unit" );
			m_maxY.Impedance = m_data.SafeGet<IImpedanceParameter>( "Impedance" );
			m_maxY.Accuracy = AccuracyFactory.Fixed( 2 );
		}

		private void SetupEvents()
		{
			// The loop is bounded by the X array's size and uses the same index into the Y and
			// delta arrays, so each row gets one handler per array.
			for( int i = 0; i < m_peakListX.Size; i++ )
			{
				EventConnectionManager.Add( ( (IParameter)m_peakListX[i] ), PeakXElementHandler);
				EventConnectionManager.Add( ( (IParameter)m_peakListY[i] ), PeakYElementHandler);
				EventConnectionManager.Add( ( (IParameter)m_peakListDelta[i] ), PeakDeltaElementHandler);
			}
			// Add the handlers for the registered parameters
			EventConnectionManager.Add( ( (IParameter)m_peakTableState ), OnPeakTableStateValueChanged );
		}

		public void DrawResults()
		{
			UpdatePeakTable();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.m_peakTableGrid = new PkTableDataGrid();
			this.m_pkTablePkNumColumn1 = new PkTablePkNumColumn();
			this.m_pkTableFreqColumn = new PkTableFreqColumn();
			this.m_pkTableAmplColumn = new PkTableAmplColumn();
			this.m_pkTableDeltaLimitColumn = new PkTableAmplColumn();
			((System.ComponentModel.ISupportInitialize)(this.m_peakTableGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			// 
			// m_pkTableDeltaLimitColumn
			// 
			this.m_pkTableDeltaLimitColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_pkTableDeltaLimitColumn.Format = "A";
			this.m_pkTableDeltaLimitColumn.FormatInfo = null;
			this.m_pkTableDeltaLimitColumn.HeaderText = String.Format( "ΔLimit", new object[0] );
			this.m_pkTableDeltaLimitColumn.MappingName = "Delta_Value";
			this.m_pkTableDeltaLimitColumn.NullText = "";
			this.m_pkTableDeltaLimitColumn.Width = 70;
			// 
			// m_dataGridTableStyle1
			// 
			this.m_dataGridTableStyle1.AlternatingBackColor = SystemColors.WindowFrame;
			this.m_dataGridTableStyle1.BackColor = SystemColors.WindowFrame;
			this.m_dataGridTableStyle1.ColumnHeadersVisible = false;
			this.m_dataGridTableStyle1.DataGrid = m_peakTableGrid;
			this.m_dataGridTableStyle1.ForeColor = SystemColors.Menu;
			this.m_dataGridTableStyle1.GridColumnStyles.AddRange(
				new System.Windows.Forms.DataGridColumnStyle[] {
				this.m_pkTablePkNumColumn1,
				this.m_pkTableFreqColumn,
				this.m_pkTableAmplColumn,
				this.m_pkTableDeltaLimitColumn});
			this.m_dataGridTableStyle1.HeaderBackColor = SystemColors.ControlLightLight;
			this.m_dataGridTableStyle1.HeaderFont = new System.Drawing.Font( "Microsoft Sans Serif", 8F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold )) ), System.Drawing.GraphicsUnit.Point,
				( (byte)( 0 )) );
			this.m_dataGridTableStyle1.HeaderForeColor = SystemColors.ControlText;
			this.m_dataGridTableStyle1.MappingName = "PeakTable";
			this.m_dataGridTableStyle1.PreferredRowHeight = 28;
			this.m_dataGridTableStyle1.ReadOnly = true;
			this.m_dataGridTableStyle1.RowHeadersVisible = false;
			this.m_dataGridTableStyle1.SelectionBackColor = SystemColors.ControlDark;
			// 
			// m_peakTableGrid
			// 
			this.m_peakTableGrid.AllowNavigation = true;
			this.m_peakTableGrid.CaptionBackColor = SystemColors.InactiveBorder;
			this.m_peakTableGrid.CaptionFont = new System.Drawing.Font( "Microsoft Sans Serif", 12F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold )) ), System.Drawing.GraphicsUnit.Point,
				( (byte)( 0 )) );
			this.m_peakTableGrid.CaptionForeColor = SystemColors.ControlText;
			this.m_peakTableGrid.CaptionText = "Peak Table";
			this.m_peakTableGrid.DataMember = "";
			this.m_peakTableGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_peakTableGrid.Enabled = true;
			this.m_peakTableGrid.Font = new System.Drawing.Font( "Microsoft Sans Serif", 10F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold )) ), System.Drawing.GraphicsUnit.Point,
				( (byte)( 0 )) );
			this.m_peakTableGrid.HeaderBackColor = SystemColors.ScrollBar;
			this.m_peakTableGrid.HeaderForeColor = SystemColors.ControlText;
			this.m_peakTableGrid.Location = new System.Drawing.Point( 0, 0 );
			this.m_peakTableGrid.Name = "m_peakTableGrid";
			this.m_peakTableGrid.ReadOnly = true;
			this.m_peakTableGrid.RowHeadersVisible = false;
			this.m_peakTableGrid.SelectionBackColor = SystemColors.Control;
			this.m_peakTableGrid.SelectionForeColor = SystemColors.ControlText;
			this.m_peakTableGrid.Size = new System.Drawing.Size( 150, 150 );
			this.m_peakTableGrid.TabIndex = 1;
			this.m_peakTableGrid.TableStyles.AddRange(
				new System.Windows.Forms.DataGridTableStyle[] {
				this.m_dataGridTableStyle1});
			// 
			// m_pkTablePkNumColumn1
			// 
			this.m_pkTablePkNumColumn1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_pkTablePkNumColumn1.Format = "";
			this.m_pkTablePkNumColumn1.FormatInfo = null;
			this.m_pkTablePkNumColumn1.MappingName = "PkNum";
			this.m_pkTablePkNumColumn1.ReadOnly = true;
			this.m_pkTablePkNumColumn1.Width = 29;
			// 
			// m_pkTableFreqColumn
			// 
			this.m_pkTableFreqColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_pkTableFreqColumn.Format = "A";
			this.m_pkTableFreqColumn.FormatInfo = null;
			this.m_pkTableFreqColumn.HeaderText = "Frequency (GHz)";
			this.m_pkTableFreqColumn.MappingName = "X_Value";
			this.m_pkTableFreqColumn.NullText = "";
			this.m_pkTableFreqColumn.Width = 113;
			// 
			// m_pkTableAmplColumn
			// 
			this.m_pkTableAmplColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_pkTableAmplColumn.Format = "A";
			this.m_pkTableAmplColumn.FormatInfo = null;
			this.m_pkTableAmplColumn.HeaderText = "dBm";
			this.m_pkTableAmplColumn.MappingName = "Y_Value";
			this.m_pkTableAmplColumn.NullText = "";
			this.m_pkTableAmplColumn.Width = 63;
			// 
			// PeakTableResult
			// 
			this.Controls.Add( this.m_peakTableGrid );
			this.Name = "PeakTableResult";
			this.Controls.SetChildIndex( this.m_peakTableGrid, 0 );
			this.Controls.SetChildIndex( this._border, 0 );
			( (System.ComponentModel.ISupportInitialize)( this.m_peakTableGrid ) ).EndInit();
			this.ResumeLayout( false );

		}

		#endregion

		#region Event Methods

		/// <summary>
		/// FindIndex maps the changed element back to its row, and a negative result (not in the
		/// list) is ignored. The handler only sets a flag, and the cell is redrawn on the next
		/// DrawResults.
		/// </summary>
		private void PeakXElementHandler( object sender, EventArgs e )
		{
			int pkNum;
			if( ( pkNum = m_peakListX.FindIndex( sender )) < 0 )
				return;

			m_peakXUpdate[pkNum] = true;
		}

		private void PeakYElementHandler( object sender, EventArgs e )
		{
			int pkNum;
			if( ( pkNum = m_peakListY.FindIndex( sender )) < 0 )
				return;

			m_peakYUpdate[pkNum] = true;
		}

		private void PeakDeltaElementHandler( object sender, EventArgs e )
		{
			int pkNum;
			if( ( pkNum = m_peakListDelta.FindIndex( sender )) < 0 )
				return;

			m_peakDeltaUpdate[pkNum] = true;
		}

		private void UpdatePeakTable()
		{
			double scaler;
			string xSuffix;
			IIntParameter selectedTrace = m_data.SafeGet<IIntParameter>( "SelectedTrace" );
			IDoubleParameterArray traceSpans = m_data.SafeGet<IDoubleParameterArray>( "TraceSpan" );
			// SelectedTrace is 1-based, hence the minus one. A positive span counts as the
			// frequency domain, and a span of zero or less selects the non-frequency x formatting.
			double traceSpan = traceSpans[selectedTrace.Value - 1].Value;
			bool isFreqDomain = traceSpan > 0;

			PeakTableStateHelpers.GetXSuffix( m_data, out scaler, out xSuffix, isFreqDomain );
			// Headers are updated before the row loop because UpdateColumnHeaders can mark
			// amplitude and delta rows dirty, and FormatYResult reads the amplitude header text.
			UpdateColumnHeaders( PeakTableStateHelpers.GetXHeader( xSuffix, isFreqDomain ) );

			string xFormat = PeakTableStateHelpers.GetXFormatString( m_data, scaler, traceSpan );
			if( xFormat.CompareTo( m_currentXFormatString ) != 0 )
			{
				for( int i = 0; i < m_peakXUpdate.Length; i++ )
				{
					m_peakXUpdate[i] = true;
				}
				m_currentXFormatString = xFormat;
			}

			// check to see if we need to update any elements of the table
			for( int i = 0; i < m_peakXUpdate.Length; i++ )
			{
				FormatXResult( i, scaler, xFormat, isFreqDomain );
				FormatYResult( i);
				FormatDeltaResult( i );
			}
		}

		private void UpdateColumnHeaders( string xHeader )
		{

			string yHeader = PeakTableStateHelpers.GetYUnit( m_data, m_maxY );

			string deltaUnit = PeakTableStateHelpers.GetDeltaUnitString( m_data );

			// A changed x header only triggers a repaint and does not mark x rows dirty. The x
			// cells are refreshed only by a format change or element events.
			if( m_dataGridTableStyle1.GridColumnStyles[1].HeaderText.CompareTo( xHeader ) != 0 )
			{
				m_dataGridTableStyle1.GridColumnStyles[1].HeaderText = xHeader;
				base.Invalidate( true );
			}

			if( m_dataGridTableStyle1.GridColumnStyles[2].HeaderText.CompareTo( yHeader ) != 0 )
			{
				m_dataGridTableStyle1.GridColumnStyles[2].HeaderText = yHeader;
				base.Invalidate( true );
				for( int i = 0; i < m_peakYUpdate.Length; i++ )
				{
					m_peakYUpdate[i] = true;
				}
			}

			IBooleanParameter deltaOn = m_data.SafeGet<IBooleanParameter>( "DeltaToLimitOn" );
			IEnumParameter deltaLine = m_data.SafeGet<IEnumParameter>( "DeltaLimitLine" );
			if( !m_dataGridTableStyle1.GridColumnStyles[3].HeaderText.Contains( deltaUnit ) ||
				deltaOn.Value != deltaOn.PreviousValue )
			{
				m_dataGridTableStyle1.GridColumnStyles[3].HeaderText = string.Format( "ΔLimit {0} {1}", (int)deltaLine.Value, deltaUnit );
				base.Invalidate( true );
				for( int i = 0; i < m_peakDeltaUpdate.Length; i++ )
				{
					m_peakDeltaUpdate[i] = true;
				}
			}
		}



		private void FormatXResult( int row, double scaler, string formatString, bool isFreqDomain )
		{
			// update the result string if necessary
			if( m_peakXUpdate[row] )
			{
				string xString = PeakTableStateHelpers.GetFinalXString( m_data, row, scaler, formatString, isFreqDomain );

				// An empty string is stored as DBNull in the data table, but it is still passed to
				// the column's SetText.
				if( xString == "" )
				{
					m_peakTableGrid.PeakTable.Rows[row][1] = DBNull.Value;
				}
				else
				{
					m_peakTableGrid.PeakTable.Rows[row][1] = xString;
				}
				m_pkTableFreqColumn.SetText( xString, row );
				m_peakXUpdate[row] = false;
			}
		}

		private void FormatYResult( int row )
		{
			// update the result string if necessary
			if( m_peakYUpdate[row] )
			{

				// The unit shown in the amplitude header is passed in, so the header must already
				// be current when this runs.
				string yString = PeakTableStateHelpers.GetFormattedYString( m_data, row, m_dataGridTableStyle1.GridColumnStyles[2].HeaderText );

				if( yString == "" )
				{
					m_peakTableGrid.PeakTable.Rows[row][2] = DBNull.Value;
				}
				else
				{
					m_peakTableGrid.PeakTable.Rows[row][2] = yString;
				}
				m_pkTableAmplColumn.SetText( yString, row );
				m_peakYUpdate[row] = false;
			}
		}

		private void FormatDeltaResult( int row )
		{
			// update the result string if necessary
			if( m_peakDeltaUpdate[row] )
			{
				string deltaString = PeakTableStateHelpers.GetFormattedDeltaString( m_data, row, "" );
				ITimeFreqParameterArray peakListX = m_data.SafeGet<ITimeFreqParameterArray>( "PeakListX" );

				string tempString = deltaString;

				// An empty delta for a row whose x is not NaN (a peak exists) shows "---" in the
				// column. A NaN x shows blank. In both cases the data table holds DBNull.
				if( deltaString == String.Empty )
				{
					m_peakTableGrid.PeakTable.Rows[row][3] = DBNull.Value;
					if( !double.IsNaN( peakListX[row].Value ) )
					{
						tempString = "---";
					}
				}
				else
				{
					m_peakTableGrid.PeakTable.Rows[row][3] = deltaString;
					tempString = deltaString;
				}
				m_pkTableDeltaLimitColumn.SetText( tempString, row );
				m_peakDeltaUpdate[row] = false;
			}
		}

		private void OnPeakTableStateValueChanged( object sender, EventArgs e )
		{
			m_peakTableStateCache = m_peakTableState.Value;
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			if( m_data == null ) return;
			if( this.m_peakTableStateCache == false ) return;
			if( m_peakTableGrid != null )
			{
				// Get the location of the delta column's right edge
				Rectangle rect = m_peakTableGrid.GetCellBounds( 1, 3 );
				int deltaColRightLoc = rect.X + rect.Width;
				const int minMeasBarSize = 246;
				// Below a parent width of 246 the column widths are left unchanged.
				if( Parent != null && Parent.Width >= minMeasBarSize)
				{
					//gives us a minimun of 1 pixel spacing between the last row and the edge
					int desiredLocation = Parent.Width - 3;

					// The gap is split as one sixth to x, one sixth to amplitude and two thirds to
					// delta, using integer division. For example, a gap of 60 gives +10, +10 and
					// +40, and a negative gap shrinks the columns.
					int dist = desiredLocation - deltaColRightLoc;
					if( dist != 0 )
					{
						// Keep the delta limit column right edge on the right of the display
						this.m_dataGridTableStyle1.GridColumnStyles[1].Width += dist / 6;
						this.m_dataGridTableStyle1.GridColumnStyles[2].Width += dist / 6;
						this.m_dataGridTableStyle1.GridColumnStyles[3].Width += dist * 2 / 3;
					}
				}
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Exposes the peak-number column as the table's first column.
		/// </summary>
		public Agilent.SA.GPSA.IFirstColumn FirstCol
		{
			get
			{
				return m_pkTablePkNumColumn1;
			}
		}

		#endregion
	}

	#endregion PeakTableResult Class

}
