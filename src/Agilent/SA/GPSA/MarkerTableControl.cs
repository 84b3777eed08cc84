/*
 * Shows the GPSA marker table as a read-only WinForms grid with one row per marker and columns for
 * number, mode, trace, X scale, X, Y, band function, function width and function value. The
 * constructor binds the control to marker parameter arrays from the measurement's data dictionary
 * and subscribes to their change events. Each handler marks dirty flags on a row, choosing the
 * columns its change affects, and does no drawing itself. DrawResults later walks every row,
 * rewrites only the flagged cells from the current parameter values and clears those flags, so the
 * handlers and the drawing share only the flag arrays. InitTable marks everything dirty so the
 * next draw is a full one.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Common;
using Agilent.Vsa.DataLib.Interop;
using Agilent.TM.FrameworkInternal;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.Shared;
using Agilent.SA.Spectrum;
using Agilent.SA.Data;
using Agilent.SA.Measurement.Core;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstConfInterfaces;
using MarkerMode = Agilent.SA.InstInterfaces.MarkerMode;
using TimeFrequencyUnit = Agilent.SA.Types.TimeFrequencyUnit;


namespace Agilent.SA.GPSA
{
	///Description:
	///		This class implement the GPSA MarkerTable display control.
	///
	[DesignerCategory("")]
	public class MarkerTableControl : Agilent.SA.Application.Controls.ResultControl, ITableControl, ICommonResultsControl
	{
		/// <summary>
		/// Data dictionary of the bound measurement; it stays null under the parameterless
		/// constructor, which makes OnResize return early.
		/// </summary>
		IDataDictionary            m_data;
		GPSAMeasurement            m_gpsaMeas;
		GPSADisplay                m_display;
				
        IIntParameter              m_selectMkrNum; 
        /// <summary>
        /// Dirty flag for the MKR column; selection and theme changes set it and UpdateSelectCol
        /// clears it.
        /// </summary>
        bool                       m_selectUpdate;
        /// <summary>
        /// Per-row dirty flags, one array per column, each sized to the marker-mode array in the
        /// constructor; handlers set an entry by row and the matching Update method clears it after
        /// rewriting that cell.
        /// </summary>
        bool[]                     m_modeUpdate;
        IEnumParameterArray        m_markerMode;
        IIntParameterArray         m_refMarkerNum;
        IIntParameterArray         m_traceNum;
        bool[]                     m_traceNumUpdate;
        /// <summary>
        /// One entry per trace rather than per marker; TraceActiveChanged maps its index to trace
        /// number index + 1.
        /// </summary>
        IBooleanParameterArray     m_traceActive;
        IEnumParameterArray        m_scaleType;
        bool[]                     m_scaleTypeUpdate;
        ITimeFreqParameterArray    m_x;
        bool[]                     m_xUpdate;
        IMarkerYParameterArray     m_y;
        bool[]                     m_yUpdate;
        /// <summary>
        /// Local band-function array built in InitializeDataObjects with every entry set to Off and
        /// no event attached; UpdateYCell passes it where UpdateResCell passes the markers' real
        /// function array.
        /// </summary>
        IEnumParameterArray        m_funcTableY;
        ISwitchableParameterArray  m_yContainer;
        /// <summary>
        /// Value 1 or 2 switches row 0 of the Y column to the container's active parameter, with 2
        /// adding a percent sign; 0 keeps the normal Y text.
        /// </summary>
        IIntParameter              m_yType;
        IEnumParameter             m_yUnits;
        IEnumParameterArray        m_func;
        bool[]                     m_funcUpdate;
        ITimeFreqParameterArray    m_width;
        bool[]                     m_widthUpdate;
        IMarkerYParameterArray     m_yRes;
        bool[]                     m_yResUpdate;
        
        protected MarkerTableDataGrid m_markerTableDataGrid1;
        protected DataGridTableStyle  m_dataGridTableStyle1;
        protected MrkTableNumColumn       m_colMrkNum;
        protected MkrBaseColumn           m_colMode;
        protected MrkTableTraceColumn     m_colTrace;
        protected MkrBaseColumn           m_colScale;
        protected MrkTableNumericColumn   m_colX;
        protected MrkTableNumericColumn   m_colY;
        protected MrkTableFuncColumn      m_colFunc;
        protected MrkTableNumericColumn   m_colWidth;
        protected MrkTableNumericColumn   m_colFuncVal;
        protected TableColorHandler	m_colorHandler;
        
		private Keysight.SA.Data.ITimeFreqParameter m_widthParam;
        /// <summary>
        /// Scratch result shared by UpdateFuncCell and FormatY; MarkerYFormat.Update refills it for
        /// a row before its name, unit or value is read, so every read must come after that call
        /// for the same row.
        /// </summary>
        private Agilent.SA.Spectrum.ResultDisplay m_mkrResDisplay;
		
		private System.ComponentModel.Container components = null;

		public MarkerTableControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Order matters: InitializeComponent creates the grid and table style that
		/// InitializeDataObjects passes to the color handler, and SetupEvents subscribes to the
		/// parameters InitializeDataObjects fetched. The flag arrays are sized from
		/// m_markerMode.Size, while the column stores use the NumMarkers dictionary value.
		/// </summary>
		public MarkerTableControl(Agilent.SA.Application.IMeasurement theMeas,GPSADisplay display)
		{
			InitializeComponent();

			m_gpsaMeas = (GPSAMeasurement)theMeas;
			m_data = m_gpsaMeas.DataDictionary;
			m_display = display;

			InitializeDataObjects();
			SetupEvents();

            // flicker free drawing, and buffer the drawing on paint.
            SetStyle(ControlStyles.UserPaint
                            | ControlStyles.AllPaintingInWmPaint
                            | ControlStyles.DoubleBuffer,
                            true);
            
            //Initialize column data
            int numMarkers = (int)m_data["NumMarkers"];
            // These six columns are sized to the marker count for their per-row stores, such as
            // text, trace numbers, colors and prefix flags; the MKR, MODE and SCL columns are not.
            m_colTrace.Init(numMarkers);
            m_colX.Init(numMarkers);
            m_colY.Init(numMarkers);
            m_colWidth.Init(numMarkers);
            m_colFuncVal.Init(numMarkers);
            m_colFunc.Init(numMarkers);
            
            // Selection colors are set to Black, the same back color the style gets in
            // InitializeComponent, and sorting is turned off so the displayed row order stays the
            // marker order.
            m_dataGridTableStyle1.AllowSorting = false;
            m_dataGridTableStyle1.SelectionBackColor = Color.Black;
            m_dataGridTableStyle1.SelectionForeColor = Color.Black;
            
            m_modeUpdate = new bool[m_markerMode.Size];
            m_traceNumUpdate = new bool[m_markerMode.Size];
            m_scaleTypeUpdate = new bool[m_markerMode.Size];
            m_xUpdate = new bool[m_markerMode.Size];
            m_yUpdate = new bool[m_markerMode.Size];
            m_funcUpdate = new bool[m_markerMode.Size];
            m_widthUpdate = new bool[m_markerMode.Size];
            m_yResUpdate = new bool[m_markerMode.Size];
            
            // New bool arrays already start false; nothing is drawn for a row until a handler or
            // InitTable sets one of its flags.
            for (int i = 0; i < m_markerMode.Size; i++)
            {
                m_modeUpdate[i] = false;
                m_traceNumUpdate[i] = false;
                m_scaleTypeUpdate[i] = false;
                m_xUpdate[i] = false;
                m_yUpdate[i] = false;
                m_funcUpdate[i] = false;
                m_widthUpdate[i] = false;
                m_yResUpdate[i] = false;
            }
        }

        /// <summary>
        /// Fetches each marker parameter by its dictionary key with SafeGet and builds the local
        /// function array. The arrays are indexed by marker row, and every handler maps its sender
        /// back to a row with FindIndex on the same array.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_colorHandler = new TableColorHandler(this, m_dataGridTableStyle1, m_markerTableDataGrid1, m_data);

            m_selectMkrNum = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerMode = m_data.SafeGet<IEnumParameterArray>("MarkerMode");
            m_refMarkerNum = m_data.SafeGet<IIntParameterArray>("MarkerRef");
            m_traceNum = m_data.SafeGet<IIntParameterArray>("MarkerTraceNum");
            m_scaleType = m_data.SafeGet<IEnumParameterArray>("MarkerXReadOut");
            m_x = m_data.SafeGet<ITimeFreqParameterArray>("MarkerXAnnot");
            m_y = m_data.SafeGet<IMarkerYParameterArray>("MarkerTableY");
            m_func = m_data.SafeGet<IEnumParameterArray>("MarkerFunction");
            m_width = m_data.SafeGet<ITimeFreqParameterArray>("MarkerWidthKey");
            m_yRes = m_data.SafeGet<IMarkerYParameterArray>("MarkerY");
            // This is the locked trace selection box, named incorrectly "Trace Update',
            // which is linked to the trace dropdown selection for the corresponding row.
            m_traceActive = m_data.SafeGet<IBooleanParameterArray>("Trace Update");
            // Y container for Y
            m_yContainer = m_data.SafeGet<ISwitchableParameterArray>("MarkerYContainer");
            // Y type
            m_yType = m_data.SafeGet<IIntParameter>("MarkerYType");
            // Y units
            m_yUnits = m_data.SafeGet<IEnumParameter>("Y Axis Unit");

            m_mkrResDisplay = new ResultDisplay();

            // The size follows m_func so there is one Off entry per marker row; each entry gets
            // its members from BandFunctionMode before its value and default are set.
            m_funcTableY = new EnumParameterArray<BandFunctionMode>((EnumMemberInfoHashtable)null, true);
            m_funcTableY.Size = m_func.Size;
            m_funcTableY.Key = "MarkerTableYFunc";
            foreach (IEnumParameter param in m_funcTableY)
            {
                param.Members = new EnumMemberInfoHashtable(typeof(BandFunctionMode), null);
            }
            // Default function to off
            for (int i = 0; i < m_funcTableY.Size; i++)
            {
                m_funcTableY[i].Value = m_funcTableY[i].DefaultValue = BandFunctionMode.Off;
            }
        }

		/// <summary>
		/// Subscribes through EventConnectionManager to three single parameters, nine per-row
		/// arrays over the marker-mode size, the per-trace active flags over their own size, and
		/// the color handler's theme event. The handlers set dirty flags, and MarkerModeChanged
		/// also sets the column prefix flags, leaving all cell writes to DrawResults.
		/// </summary>
		private void SetupEvents()
		{	
		    // Reset event handler for y type type changes
            EventConnectionManager.Add(m_yType, new EventHandler(YTypeChanged));
            // Select marker
            EventConnectionManager.Add(m_selectMkrNum, new EventHandler(SelectMkrNumChanged));
            // Y Units
            EventConnectionManager.Add(m_yUnits, new EventHandler(YUnitsChanged));
            
            // Every per-row array here is indexed up to m_markerMode.Size, so each must be at
            // least that long.
            for (int i=0; i < m_markerMode.Size; i++)
            {
	            // Marker mode
	            EventConnectionManager.Add(m_markerMode[i], new EventHandler(MarkerModeChanged));
	            // Ref marker num
                EventConnectionManager.Add(m_refMarkerNum[i], new EventHandler(RefNumChanged));
	            // Trace num
                EventConnectionManager.Add(m_traceNum[i], new EventHandler(TraceNumChanged));
                // X scale
                EventConnectionManager.Add(m_scaleType[i], new EventHandler(XScaleTypeChanged));
                // X
                EventConnectionManager.Add(m_x[i], new EventHandler(XValueChanged));
                // Y value
                EventConnectionManager.Add(m_y[i], new EventHandler(YValueChanged));
                // Marker function
                EventConnectionManager.Add(m_func[i], new EventHandler(FunctionChanged));
                // Function width
                EventConnectionManager.Add(m_width[i], new EventHandler(WidthChanged));
                // Function value
                EventConnectionManager.Add(m_yRes[i], new EventHandler(YResChanged));
            }
            
    		for (int i=0; i < m_traceActive.Size; i++)
    		{
                EventConnectionManager.Add(m_traceActive[i], new EventHandler(TraceActiveChanged));
            }
            
            m_colorHandler.ColorThemeChanged += new EventHandler(ThemeChanged);
		}

        //Update cell values based on parameter changes
        public void DrawResults()
        {
            // The engine-side Y update runs under the engine lock before any row reads its
            // parameters.
            TableYUpdate();
            UpdateSelectCol();
            
            // The flag length equals m_markerMode.Size; each Update method returns without work
            // when its flag is clear.
            for (int i = 0; i < m_modeUpdate.Length; i++)
            {
                // The mode cell is written first, and the mode and function are then read once per
                // row and passed on, so each cell decides its Off handling from the same value.
                UpdateModeCell(i);
                
                MarkerMode mode = (MarkerMode)m_markerMode[i].Value;
                
                UpdateTraceNumCell(i, mode);
                UpdateScaleTypeCell(i, mode);
                UpdateXCell(i, mode);
                UpdateYCell(i, mode);
                
                BandFunctionMode func = (BandFunctionMode)m_func[i].Value;
                
                UpdateFuncCell(i, func);
                UpdateWidthCell(i, func);
                UpdateResCell(i, func);
            }
        }

        /// <summary>
        /// Forces a complete redraw on the next DrawResults: every per-row flag is set,
        /// ThemeChanged sets the selection flag and all trace flags, and the display is told to
        /// refresh its markers.
        /// </summary>
        public void InitTable()
        {
            for (int i = 0; i < m_markerMode.Size; i++)
            {
                m_modeUpdate[i] = true;
                m_traceNumUpdate[i] = true;
                m_scaleTypeUpdate[i] = true;
                m_xUpdate[i] = true;
                m_yUpdate[i] = true;
                m_funcUpdate[i] = true;
                m_widthUpdate[i] = true;
                m_yResUpdate[i] = true;
            }
            ThemeChanged(this, null);
            m_display.RefreshMarkers = true;
        }

        /// <summary>
        /// Provides an IColumn for the first column of the table
        /// </summary>
        public IFirstColumn FirstCol
        {
            get { return m_colMrkNum; }
        }

	#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.m_markerTableDataGrid1 = new Agilent.SA.GPSA.MarkerTableDataGrid();
            this.m_dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.m_colMrkNum = new Agilent.SA.GPSA.MrkTableNumColumn();
            this.m_colMode = new Agilent.SA.GPSA.MkrBaseColumn();
            this.m_colTrace = new Agilent.SA.GPSA.MrkTableTraceColumn();
            this.m_colScale = new Agilent.SA.GPSA.MkrBaseColumn();
            this.m_colX = new Agilent.SA.GPSA.MrkTableNumericColumn();
            this.m_colY = new Agilent.SA.GPSA.MrkTableNumericColumn();
            this.m_colFunc = new Agilent.SA.GPSA.MrkTableFuncColumn();
            this.m_colWidth = new Agilent.SA.GPSA.MrkTableNumericColumn();
            this.m_colFuncVal = new Agilent.SA.GPSA.MrkTableNumericColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_markerTableDataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(872, 216);
            // 
            // m_markerTableDataGrid1
            // 
            this.m_markerTableDataGrid1.CaptionVisible = false;
            this.m_markerTableDataGrid1.DataMember = "";
            this.m_markerTableDataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_markerTableDataGrid1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_markerTableDataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_markerTableDataGrid1.Location = new System.Drawing.Point(0, 0);
            this.m_markerTableDataGrid1.Name = "markerTableDataGrid1";
            this.m_markerTableDataGrid1.ParentRowsVisible = false;
            this.m_markerTableDataGrid1.ReadOnly = true;
            this.m_markerTableDataGrid1.RowHeadersVisible = false;
            this.m_markerTableDataGrid1.RowHeaderWidth = 15;
            this.m_markerTableDataGrid1.Size = new System.Drawing.Size(872, 216);
            this.m_markerTableDataGrid1.TabIndex = 2;
            this.m_markerTableDataGrid1.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.m_dataGridTableStyle1});
            // 
            // m_dataGridTableStyle1
            // 
            this.m_dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.Black;
            this.m_dataGridTableStyle1.BackColor = System.Drawing.Color.Black;
            this.m_dataGridTableStyle1.DataGrid = this.m_markerTableDataGrid1;
            this.m_dataGridTableStyle1.ForeColor = System.Drawing.Color.White;
            this.m_dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.m_colMrkNum,
            this.m_colMode,
            this.m_colTrace,
            this.m_colScale,
            this.m_colX,
            this.m_colY,
            this.m_colFunc,
            this.m_colWidth,
            this.m_colFuncVal});
            this.m_dataGridTableStyle1.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_dataGridTableStyle1.MappingName = "MarkerTable";
            this.m_dataGridTableStyle1.ReadOnly = true;
            this.m_dataGridTableStyle1.RowHeadersVisible = false;
            this.m_dataGridTableStyle1.RowHeaderWidth = 15;
            // 
            // m_colMrkNum
            // 
            this.m_colMrkNum.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_colMrkNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.m_colMrkNum.ForeColor = System.Drawing.Color.Black;
            this.m_colMrkNum.Format = "A";
            this.m_colMrkNum.FormatInfo = null;
            this.m_colMrkNum.HeaderText = "MKR";
            this.m_colMrkNum.MappingName = "MKR";
            this.m_colMrkNum.NullText = "";
            this.m_colMrkNum.ReadOnly = true;
            this.m_colMrkNum.Width = 30;
            // 
            // m_colMode
            // 
            this.m_colMode.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_colMode.Format = "";
            this.m_colMode.FormatInfo = null;
            this.m_colMode.HeaderText = "MODE";
            this.m_colMode.MappingName = "MODE";
            this.m_colMode.NullText = "";
            this.m_colMode.Width = 40;
            // 
            // m_colTrace
            // 
            this.m_colTrace.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_colTrace.Format = "";
            this.m_colTrace.FormatInfo = null;
            this.m_colTrace.HeaderText = "TRC";
            this.m_colTrace.MappingName = "TRC";
            this.m_colTrace.NullText = "";
            this.m_colTrace.Width = 30;
            // 
            // m_colScale
            // 
            this.m_colScale.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_colScale.Format = "";
            this.m_colScale.FormatInfo = null;
            this.m_colScale.HeaderText = "SCL";
            this.m_colScale.MappingName = "SCL";
            this.m_colScale.NullText = "";
            this.m_colScale.Width = 30;
            // 
            // m_colX
            // 
            this.m_colX.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_colX.Format = "";
            this.m_colX.FormatInfo = null;
            this.m_colX.HeaderText = "X";
            this.m_colX.MappingName = "X";
            this.m_colX.NullText = "";
            this.m_colX.Width = 200;
            // 
            // m_colY
            // 
            this.m_colY.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_colY.Format = "";
            this.m_colY.FormatInfo = null;
            this.m_colY.HeaderText = "Y";
            this.m_colY.MappingName = "Y";
            this.m_colY.NullText = "";
            this.m_colY.Width = 140;
            // 
            // m_colFunc
            // 
            this.m_colFunc.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_colFunc.Format = "";
            this.m_colFunc.FormatInfo = null;
            this.m_colFunc.HeaderText = "FUNCTION";
            this.m_colFunc.MappingName = "FUNCTION";
            this.m_colFunc.NullText = "";
            this.m_colFunc.Width = 108;
            // 
            // m_colWidth
            // 
            this.m_colWidth.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_colWidth.Format = "";
            this.m_colWidth.FormatInfo = null;
            this.m_colWidth.HeaderText = "FUNCTION WIDTH";
            this.m_colWidth.MappingName = "FUNCTION WIDTH";
            this.m_colWidth.NullText = "";
            this.m_colWidth.Width = 110;
            // 
            // m_colFuncVal
            // 
            this.m_colFuncVal.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_colFuncVal.Format = "";
            this.m_colFuncVal.FormatInfo = null;
            this.m_colFuncVal.HeaderText = "FUNCTION VALUE";
            this.m_colFuncVal.MappingName = "FUNCTION VALUE";
            this.m_colFuncVal.NullText = "";
            this.m_colFuncVal.Width = 163;
            // 
            // MarkerTableControl
            // 
            this.Controls.Add(this.m_markerTableDataGrid1);
            this.Name = "MarkerTableControl";
            this.Size = new System.Drawing.Size(872, 216);
            this.Controls.SetChildIndex(this.m_markerTableDataGrid1, 0);
            this.Controls.SetChildIndex(this._border, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_markerTableDataGrid1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		
		/// <summary>
		/// Stretches the last column so the table fills the parent's width, with a floor of 161
		/// pixels. Example: a parent width of 900 with the last column starting at x 700 gives 900
		/// - 700 - 4 = 196; with the column at x 800 the result of 96 is below the floor, so 161 is
		/// used.
		/// </summary>
		protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

	    	// Layout is skipped while no data dictionary is bound or the control is hidden.
	    	if ((m_data == null) || (!this.Visible))
	    	{
	    		return;
	    	}
	    	
	    	int minWidth = 161;
            // maximum column width is the min width of the last column.
            Rectangle rect = m_markerTableDataGrid1.GetCellBounds(1, 8);
            
            int rightPad = 4; // necessary on upper displays, where a space was used on the right to account for this...
            int newWidth = Parent.Width - rect.X - rightPad;
            
            if (newWidth > minWidth)
            {
                m_colFuncVal.Width = newWidth;
            }
            else
            {
                m_colFuncVal.Width = minWidth;
            }
        }

		/// <summary>
		/// Detaches from the color handler before base disposal; a new delegate for the same method
		/// and target compares equal to the one added in SetupEvents, so the removal matches it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (m_colorHandler != null)
            {
                m_colorHandler.ColorThemeChanged -= new EventHandler(ThemeChanged);
            }
            
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


        /// <summary>
        /// Only the flag is set; UpdateSelectCol reads the selected marker when it next draws.
        /// </summary>
        private void SelectMkrNumChanged(object sender, EventArgs e)
        {
            m_selectUpdate = true;
        }

        /// <summary>
        /// Flags just the cells the transition affects. Example: Normal to Delta flags the mode, X,
        /// Y and function value cells and turns on the delta prefix for the X, Y and function value
        /// columns; Off to Normal flags mode, trace, scale, X and Y; Normal to Fixed flags only the
        /// mode cell.
        /// </summary>
        private void MarkerModeChanged(object sender, EventArgs e)
        {
            int index = m_markerMode.FindIndex(sender);
                        
            // A change in the marker mode does not require updates for all columns,
            // only update columns that don't require the same information to draw.
            m_modeUpdate[index] = true;
            
            // PreviousValue lets the handler tell switching a marker on or off, or into or out of
            // delta mode, apart from other mode changes.
            MarkerMode previousMode = (MarkerMode)m_markerMode[index].PreviousValue;
            MarkerMode newMode = (MarkerMode)m_markerMode[index].Value;
            
            //Turning marker on or off
            if (previousMode == MarkerMode.Off || newMode == MarkerMode.Off)
            {
                m_traceNumUpdate[index] = true;
                m_scaleTypeUpdate[index] = true;
                m_xUpdate[index] = true;
                m_yUpdate[index] = true;
            }
            
            //Delta Marker Changes
            if (previousMode == MarkerMode.DeltaMarker 
                || newMode == MarkerMode.DeltaMarker)
            {
                m_xUpdate[index] = true;
                m_yUpdate[index] = true;
                m_yResUpdate[index] = true;
                
                // The prefix flags are kept in the columns and stay set until the marker leaves
                // delta mode.
                if (newMode == MarkerMode.DeltaMarker)
                {
                    m_colX.ShowPrefix[index] = true;
                    m_colY.ShowPrefix[index] = true;
                    m_colFuncVal.ShowPrefix[index] = true;
                }
                else
                {
                    m_colX.ShowPrefix[index] = false;
                    m_colY.ShowPrefix[index] = false;
                    m_colFuncVal.ShowPrefix[index] = false;
                }
            }
        }
     
        /// <summary>
        /// Only a delta marker shows its reference number, as Δ plus the number in the mode cell,
        /// so for any other mode nothing is flagged.
        /// </summary>
        private void RefNumChanged(object sender, EventArgs e)
        {
            int index = m_refMarkerNum.FindIndex(sender);
            MarkerMode mode = (MarkerMode)m_markerMode[index].Value;
            
            if (mode == MarkerMode.DeltaMarker)
            {
                m_modeUpdate[index] = true;
                m_xUpdate[index] = true;
                m_yUpdate[index] = true;
                m_yResUpdate[index] = true;
            }
        }
        
        private void TraceNumChanged(object sender, EventArgs e)
        {
            int index = m_traceNum.FindIndex(sender);
            m_traceNumUpdate[index] = true;    
        }
        
        /// <summary>
        /// The index is a trace index, not a row. Trace numbers are one-based, so a change at index
        /// 2 flags every row whose marker is on trace 3 so its trace cell is recolored.
        /// </summary>
        private void TraceActiveChanged(object sender, EventArgs e)
        {
            int index = m_traceActive.FindIndex(sender);

            // Change color for Trace column
            for (int i = 0; i < m_traceNum.Size; i++)
            {
                if (m_traceNum[i].Value == index + 1)
                {
                    m_traceNumUpdate[i] = true;
                }
            }
        }

        private void XScaleTypeChanged(object sender, EventArgs e)
        {
            int index = m_scaleType.FindIndex(sender);
            m_scaleTypeUpdate[index] = true;    
        }
            
        private void XValueChanged(object sender, EventArgs e)
        {
            int index = m_x.FindIndex(sender);
            m_xUpdate[index] = true;    
        }
        
        private void YTypeChanged(object sender, EventArgs e)
        {
			// MarkerYType action, only row 0 (row 1 is reserved for the display of the limit line value).
            m_yUpdate[0] = true;
        }
        
        private void YValueChanged(object sender, EventArgs e)
        {
            int index = m_y.FindIndex(sender);
            m_yUpdate[index] = true;    
        }
        
        /// <summary>
        /// A unit change can alter every Y text, so all rows are flagged.
        /// </summary>
        private void YUnitsChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < m_yUpdate.Length; i++)
            {
                m_yUpdate[i] = true;
            }    
        }
        
        /// <summary>
        /// A new function changes the name, the width shown (blank when Off) and the function
        /// value, so all three cells of the row are flagged.
        /// </summary>
        private void FunctionChanged(object sender, EventArgs e)
        {
            int index = m_func.FindIndex(sender);
            m_funcUpdate[index] = true;
            m_widthUpdate[index] = true;
            m_yResUpdate[index] = true;
        }
        
        private void WidthChanged(object sender, EventArgs e)
        {
            int index = m_width.FindIndex(sender);
            m_widthUpdate[index] = true;
        }
        
        private void YResChanged(object sender, EventArgs e)
        {
            int index = m_yRes.FindIndex(sender);
            m_yResUpdate[index] = true;
        }

        /// <summary>
        /// Theme changes affect the selection colors and the trace text colors taken from the
        /// display's traces, so those cells are flagged on every row.
        /// </summary>
        private void ThemeChanged(object sender, EventArgs e)
        {
            m_selectUpdate = true;
            
            for (int i = 0; i < m_traceNumUpdate.Length; i++)
            {
                m_traceNumUpdate[i] = true;
            }
        }
        
        /// <summary>
        /// Returns without work under the parameterless constructor, where no measurement is bound.
        /// The engine object is locked so this dictionary update does not run alongside other code
        /// that locks the same engine.
        /// </summary>
        private void TableYUpdate()
        {
            if (m_gpsaMeas == null)
			{
				return;
			}

            lock (m_gpsaMeas.Engine)
            {
                MarkerTableUtil.TableYUpdateMarkerY(m_data, m_gpsaMeas.Engine);
            }
        }

        /// <summary>
        /// When flagged, gives the MKR column the selected marker and the theme's select color,
        /// with white selected text on the black theme, and rewrites column 0 with one-based marker
        /// numbers, so row 0 shows 1.
        /// </summary>
        private void UpdateSelectCol()
        {
            int selMkr = m_selectMkrNum.Value;
            
            if (m_selectUpdate)
            {
                m_colMrkNum.SelectNum = selMkr;
                m_colMrkNum.SelectColor = m_display.Themes.SelectColor;
                
                if (m_colorHandler.CurrentTheme == Themes.Black)
                {
                    m_colMrkNum.SelectForeColor = System.Drawing.Color.White;
                }
                else
                {
                    m_colMrkNum.SelectForeColor = m_colMrkNum.ForeColor;
                }

                for (int i = 0; i < m_modeUpdate.Length; i ++)
                {
                    m_markerTableDataGrid1.MarkerTable.Rows[i][0] = i+1;
                }
                
                m_selectUpdate = false;
            }
        }
        
        /// <summary>
        /// Writes N, F, or Δ followed by the reference number (a reference value of 2 gives Δ2);
        /// any other mode, Off included, clears the cell with DBNull.
        /// </summary>
        private void UpdateModeCell(int i)
        {
            if (m_modeUpdate[i])
            {
                MarkerMode mode = (MarkerMode)m_markerMode[i].Value;
                
                if (mode == MarkerMode.Normal)
                {
                    m_markerTableDataGrid1.MarkerTable.Rows[i][1] = "N";
                }
                else if (mode == MarkerMode.Fixed)
                {
                    m_markerTableDataGrid1.MarkerTable.Rows[i][1] = "F";
                }
                else if (mode == MarkerMode.DeltaMarker)
                {
                    int refNum = m_refMarkerNum[i].Value;
                    m_markerTableDataGrid1.MarkerTable.Rows[i][1] = "Δ" + refNum;
                }
                else
                {
                    m_markerTableDataGrid1.MarkerTable.Rows[i][1] = DBNull.Value;
                }
                
                m_modeUpdate[i] = false;
            }
        }
        
        /// <summary>
        /// Trace numbers are one-based, so trace 1 takes its color from Traces[0]. For an Off
        /// marker the stored trace number is 0 and the cell is cleared.
        /// </summary>
        private void UpdateTraceNumCell(int row, MarkerMode mode)
        {
            int traceNum = m_traceNum[row].Value;
            
            if (m_traceNumUpdate[row])
            {
                if (mode == MarkerMode.Off)
                {
                    m_colTrace.TraceNum[row] = 0;
                    m_markerTableDataGrid1.MarkerTable.Rows[row][2] = DBNull.Value;
                }
                else
                {
                    // Set text Color
                    m_colTrace.TextColors[row] = m_display.Traces[traceNum-1].CurrentColor;
                    
                    // Store trace number to use when drawing data as well.
                    m_colTrace.TraceNum[row] = traceNum;
                    
                    m_markerTableDataGrid1.MarkerTable.Rows[row][2] = traceNum;
                }

                m_traceNumUpdate[row] = false;
            }
        }
        
        /// <summary>
        /// Maps the readout type to f, 1/f, t or 1/t; a type outside these four leaves the previous
        /// text in place, yet the flag is still cleared.
        /// </summary>
        private void UpdateScaleTypeCell(int row, MarkerMode mode)
        {
            if (m_scaleTypeUpdate[row])
            {
                if (mode == MarkerMode.Off)
                {
                    m_markerTableDataGrid1.MarkerTable.Rows[row][3] = "";
                }
                else 
                {
                    switch ((MarkerReadOutType)m_scaleType[row].Value)
                    {
                        case MarkerReadOutType.Freq:
                            m_markerTableDataGrid1.MarkerTable.Rows[row][3] = "f";
                            break;
                        case MarkerReadOutType.InvTime:
                            m_markerTableDataGrid1.MarkerTable.Rows[row][3] = "1/t";
                            break;
                        case MarkerReadOutType.InvFreq:
                            m_markerTableDataGrid1.MarkerTable.Rows[row][3] = "1/f";
                            break;
                        case MarkerReadOutType.Time:
                            m_markerTableDataGrid1.MarkerTable.Rows[row][3] = "t";
                            break;
                    }
                }
                m_scaleTypeUpdate[row] = false;
            }
        }
    
        /// <summary>
        /// The X text, with spaces added by InsertWhiteSpace, is kept in the column through
        /// SetText; the grid cell itself is only reset to DBNull.
        /// </summary>
        private void UpdateXCell(int row, MarkerMode mode)
        {
            if (m_xUpdate[row])
            {
                if (mode == MarkerMode.Off)
                {
                    m_colX.SetText("", row);
                }
                else
                {
                    m_colX.SetText(InsertWhiteSpace.Format(m_x[row].FormattedValue), row);
                }
                m_markerTableDataGrid1.MarkerTable.Rows[row][4] = DBNull.Value;
                m_xUpdate[row] = false;
            }
        }
    
        /// <summary>
        /// Off rows get empty text. Row 0 with Y type 1 shows the container's active parameter, and
        /// with type 2 the same text plus a percent sign; any higher type sets no text but still
        /// clears the flag. All other rows, and row 0 with type 0, use FormatY without band units.
        /// </summary>
        private void UpdateYCell(int row, MarkerMode mode)
        {
            if (!m_yUpdate[row])
            {
				return;
            }
            
            // Marker is off
            if (mode == MarkerMode.Off)
            {
                m_colY.SetText("", row);
            }
			// Row 0 with a Marker Y Type other than Absolute
            else if ((row == 0 && m_yType.Value > 0))
            {
                if (m_yType.Value == 1)
                {
                    m_colY.SetText(m_yContainer[0].ActiveParameter.FormattedValue, row);
                }
                else if (m_yType.Value == 2)
                {
                    m_colY.SetText(m_yContainer[0].ActiveParameter.FormattedValue + " %", row);
                }
            }
			// Absolute
            else
            {
                m_colY.SetText(FormatY(row, m_y, m_funcTableY, false), row);
            }

            m_markerTableDataGrid1.MarkerTable.Rows[row][5] = DBNull.Value;
            m_yUpdate[row] = false;
        }
        
        /// <summary>
        /// Sets the frequency-domain flag from the engine marker's trace, cast to ISpectrum, before
        /// MarkerYFormat.Update fills the shared result whose name becomes the cell text.
        /// </summary>
        private void UpdateFuncCell(int row, BandFunctionMode func)
        {
            if (!m_funcUpdate[row])
            {
                return;
            }
            
            if (func == BandFunctionMode.Off)
            {
                m_colFunc.SetText("", row);
            }
            else
            {
                m_mkrResDisplay.IsFreqDomain = ((ISpectrum)m_gpsaMeas.Engine.Markers[row].Trace).IsFreqDomain;
                MarkerYFormat.Update(m_mkrResDisplay, m_display, m_data, row, false);
                m_colFunc.SetText(m_mkrResDisplay.Result.Name, row);
            }

            m_markerTableDataGrid1.MarkerTable.Rows[row][6] = DBNull.Value;
            m_funcUpdate[row] = false;
        }
        
        private void UpdateWidthCell(int row, BandFunctionMode func)
        {
            if (!m_widthUpdate[row])
            {
                return;
            }
            
            if (func == BandFunctionMode.Off)
            {
                m_colWidth.SetText("", row);
            }
            else
            {
                // Built once and then shared by all rows; it starts in frequency units with the Hz
                // format string.
                if (m_widthParam == null)
                {
                    m_widthParam = new TimeFreqParameter();
                    m_widthParam.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                    m_widthParam.FrequencyPrecision = new Precision(15,3);
                    m_widthParam.TimeAccuracy = AccuracyFactory.Relative(6);
                    m_widthParam.InternalUnit = TimeFrequencyUnit.Frequency;
                    m_widthParam.FormatString = "{0:A4}Hz";
                }
            
                // Only update the format string if the unit changes.
                if (m_widthParam.InternalUnit != m_width[row].InternalUnit)
                {
                    m_widthParam.InternalUnit = m_width[row].InternalUnit;
                    m_widthParam.FormatString = (m_widthParam.InternalUnit == TimeFrequencyUnit.Frequency) ? "{0:A4}Hz" : "{0:A4}s";
                }
                
                m_widthParam.Value = m_width[row].Value;
                m_colWidth.SetText(InsertWhiteSpace.Format(m_widthParam.FormattedValue), row);
            }

            m_markerTableDataGrid1.MarkerTable.Rows[row][7] = DBNull.Value;
            m_widthUpdate[row] = false;
        }
        
        /// <summary>
        /// Function values are formatted from the markers' real function array and show band units,
        /// unlike the Y column.
        /// </summary>
        private void UpdateResCell(int row, BandFunctionMode func)
        {
            if (!m_yResUpdate[row])
            {
                return;
            }
            
            if (func == BandFunctionMode.Off)
            {
                m_colFuncVal.SetText("", row);
            }
            else
            {
                m_colFuncVal.SetText(FormatY(row, m_yRes, m_func, true), row);
            }
            m_markerTableDataGrid1.MarkerTable.Rows[row][8] = DBNull.Value;
            m_yResUpdate[row] = false;
        }

        /// <summary>
        /// Refills the shared result for the marker and chooses its text: the result's own
        /// formatted string when it asks for external formatting, as for the limit line marker;
        /// three dashes, a space and the unit when the Y value is NaN; otherwise the formatted
        /// value, a space and the unit.
        /// </summary>
        private string FormatY(int mkrIndex, IMarkerYParameterArray mkrYParam, IEnumParameterArray func, bool showBandUnits)
        {
			MarkerYFormat.Update(m_mkrResDisplay, m_display, m_data, mkrIndex, false, mkrYParam, showBandUnits);
        	string value;

			// Show results of limit line marker
			if (m_mkrResDisplay.Result.UseExternalFormat)
			{
				value = m_mkrResDisplay.Result.FormatedString;
			}
			else if (double.IsNaN(mkrYParam[mkrIndex].Value))
			{
				value = "--- " + m_mkrResDisplay.Result.Unit;
			}
			else
			{
				value = m_mkrResDisplay.Result.FormatValue() + " " + m_mkrResDisplay.Result.Unit;
			}				
			
			return value;
		}
	}
}
