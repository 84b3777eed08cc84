/*
 * Shows a noise-figure marker table: a read-only grid of four rows, one per marker, with columns
 * for the marker's mode, its trace, its X value and a value from each of two traces. The
 * per-marker settings come from data-dictionary parameter arrays, and the trace values come from a
 * NoiseFigureMarkerDataHandler. The constructor builds the grid, looks up the parameters and
 * subscribes UpdateMarkerTable to each marker's parameters. InitializeEvents and
 * UnInitializeEvents attach and detach those subscriptions, together with the selected-marker,
 * trace-type and color-theme handlers. Each handler passes its grid work as a lambda to
 * ControlsHelper.SafeBeginInvoke.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Measurements.NoiseFigure;
using Agilent.SA.Measurements.MarkerDepInfos;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Agilent.SA.Dsp;
using Agilent.SA.Graph.Base;
using Agilent.SA.Dsp.Filter8.InterpolatedFilter;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.Measurement;
using Agilent.SA.Types;
using Agilent.SA.Instrument.Shared;

namespace Agilent.SA.Measurements.NoiseFigure
{
    #region class MarkerComplexTableControl
    /// <summary>
    /// The grid has six columns whose indices 0 to 5 follow the AddRange order in
    /// InitializeComponent: marker number, mode, trace, X, trace 1 value and trace 2 value. All
    /// cell access below uses these indices.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]    // Prevent visibility in Add User Control wizard
    public class MarkerComplexTableControl : ResultControl
	{
        /// <summary>
        /// Sets the row count and bounds every per-marker loop, so each parameter array read here
        /// must hold at least this many entries (indices 0 to 3).
        /// </summary>
        const int MARKER_NUM = 4;

        /// <summary>
        /// Per-marker parameters indexed from 0 to MARKER_NUM - 1. Grid row i shows index i, and
        /// the marker number shown in that row is i + 1.
        /// </summary>
        IFrequencyParameterArray m_markerXArray;
        /// <summary>
        /// A 1-based marker number. SelectedMarkerChanged uses it minus 1 as the row to highlight,
        /// so it is expected to lie between 1 and MARKER_NUM.
        /// </summary>
        IIntParameter m_selectedMarker;
        IEnumParameterArray m_markerTypeArray;
        IEnumParameterArray m_markerTraceArray;
        IIntParameterArray m_relativeToArray;
        IBooleanParameterArray m_markerStateArray;
        /// <summary>
        /// Read by UpdateMarkerTable. When Off, a row shows both trace values; otherwise it shows
        /// only the value of the marker's own trace and " --- " for the other.
        /// </summary>
        IOnOffParameter m_markerType;

        /// <summary>
        /// The data types of the two traces. They decide the header text of value columns 4 and 5.
        /// </summary>
        IEnumParameter m_trace1DataType;
        IEnumParameter m_trace2DataType;

        /// <summary>
        /// Gives each marker's value through GetTraceValues(marker number from 1, trace index from
        /// 0).
        /// </summary>
        NoiseFigureMarkerDataHandler m_dataHandler;

        private DataGridViewTextBoxColumn m_MarkerColumn;
        private DataGridViewTextBoxColumn m_ModeColumn;
        private DataGridViewTextBoxColumn m_TraceColumn;
        private DataGridViewTextBoxColumn m_XValueColumn;
        private DataGridViewTextBoxColumn m_YValueColumn;
        private DataGridViewTextBoxColumn m_YValue2Column;
        private DataGridView m_MarkerTable;

        /// <summary>
        /// The trace 1 value column (index 4). Its header is rewritten from the trace 1 data type.
        /// </summary>
        public DataGridViewTextBoxColumn ValueColumn1
        {
            get { return m_YValueColumn; }
        }

        /// <summary>
        /// The trace 2 value column (index 5). Its header is rewritten from the trace 2 data type.
        /// </summary>
        public DataGridViewTextBoxColumn ValueColumn2
        {
            get { return m_YValue2Column; }
        }

        /// <summary>
        /// Supplies every theme color applied to the cells. Its ColorThemeChanged event causes all
        /// styles to be reapplied.
        /// </summary>
        private MarkerTableColorManager m_ColorManager;
        #region constructor
        public MarkerComplexTableControl(IDataDictionary dd, NoiseFigureMarkerDataHandler dataHandler) : base(dd)
        {
            // Must run first, because it creates the grid and the columns that the lines below
            // index.
            InitializeComponent();
            m_ColorManager = new MarkerTableColorManager();

            m_dataHandler = dataHandler;

            // The rows must exist before any cell is indexed by [column, row].
            m_MarkerTable.RowCount = MARKER_NUM;
            m_MarkerTable.SelectionMode = DataGridViewSelectionMode.CellSelect;
            // Every selection is cleared at once, so the grid acts as display only. The selected
            // marker is shown by cell colors instead.
            m_MarkerTable.SelectionChanged += new EventHandler(MarkerTableSelectionChanged);

            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Column 0 holds the 1-based marker number: row 0 shows 1 and row 3 shows 4. This
                // starting gray is replaced by theme colors once SelectedMarkerChanged runs.
                m_MarkerTable[0, i].Value = (1 + i);
                m_MarkerTable[0, i].Style.ForeColor = System.Drawing.Color.Black;
                m_MarkerTable[0, i].Style.BackColor = System.Drawing.Color.FromArgb(221, 221, 221);
                m_MarkerTable.Rows[i].Height = 16;
            }

            // The lookups are by name, so these keys must match the names the dictionary
            // registers.
            m_markerXArray = DataDictionary.SafeGet<IFrequencyParameterArray>("MarkerXValue");
            m_selectedMarker = DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = DataDictionary.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerType = DataDictionary.SafeGet<IOnOffParameter>(NameStrings.MarkerYType);
            m_trace1DataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
            m_trace2DataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);

            for (int i = 0; i < MARKER_NUM; i++)
            {
                // These per-marker subscriptions are made here, not through
                // EventConnectionManager. UnInitializeEvents removes them and InitializeEvents
                // restores them.
                m_markerXArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerTypeArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerTraceArray[i].AfterValueChanged += UpdateMarkerTable;
                m_relativeToArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerStateArray[i].AfterValueChanged += UpdateMarkerTable;
            }

            // Sets the headers synchronously from the current trace types. Later changes arrive
            // through TraceTypeValueChanged.
            InitValueColumnHeader();
        }

        #endregion constructor

        /// <summary>
        /// Runs the highlight and header handlers once with a null argument, so that they match the
        /// current values on activation. These handlers ignore both arguments.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            SelectedMarkerChanged(m_selectedMarker, null);
            TraceTypeValueChanged(m_trace1DataType, null);
            TraceTypeValueChanged(m_trace2DataType, null);
            
        }

        #region event handlers

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // EventConnectionManager holds these three subscriptions. UnInitializeEvents removes
            // them with Remove.
            EventConnectionManager.Add(m_selectedMarker, SelectedMarkerChanged);
            EventConnectionManager.Add(m_trace1DataType, TraceTypeValueChanged);
            EventConnectionManager.Add(m_trace2DataType, TraceTypeValueChanged);
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Each handler is removed before it is added back so that it is attached once,
                // even though the constructor already attached it. Removing a delegate that is not
                // attached leaves a standard event unchanged. Without the removal, every
                // InitializeEvents would add another copy, and each value change would rebuild the
                // table again for each copy.
                m_markerXArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerTypeArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerTraceArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_relativeToArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerStateArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerXArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerTypeArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerTraceArray[i].AfterValueChanged += UpdateMarkerTable;
                m_relativeToArray[i].AfterValueChanged += UpdateMarkerTable;
                m_markerStateArray[i].AfterValueChanged += UpdateMarkerTable;
            }
            // The theme subscription and the color manager's own wiring are undone, in the same
            // pairing, by UnInitializeEvents.
            m_ColorManager.ColorThemeChanged += new EventHandler(ColorThemeChanged);
            m_ColorManager.ConnectEvents();
        }

        /// <summary>
        /// Reapplies every color-bearing part of the grid after a theme change: the marker-column
        /// highlight, all table cells and the headers. The handlers do not read the null sender.
        /// </summary>
        private void ColorThemeChanged(object sender, EventArgs e)
        {
            SelectedMarkerChanged(null, e);
            UpdateMarkerTable(null, e);
            TraceTypeValueChanged(null, e);
        }

        /// <summary>
        /// Mirrors InitializeEvents. It detaches the manager-held handlers, the per-marker
        /// subscriptions and the theme handler, so that no parameter change reaches the control
        /// while it is inactive.
        /// </summary>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_selectedMarker);
            EventConnectionManager.Remove(m_trace1DataType);
            EventConnectionManager.Remove(m_trace2DataType);
            for (int i = 0; i < MARKER_NUM; i++)
            {
                m_markerXArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerTypeArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerTraceArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_relativeToArray[i].AfterValueChanged -= UpdateMarkerTable;
                m_markerStateArray[i].AfterValueChanged -= UpdateMarkerTable;
            }

            m_ColorManager.ColorThemeChanged -= (ColorThemeChanged);
            m_ColorManager.DisconnectEvents();
        }


        #endregion
        /// <summary>
        /// Clears a selection the moment it happens, which keeps the grid's own selection colors
        /// from hiding the theme colors.
        /// </summary>
        void MarkerTableSelectionChanged(object sender, EventArgs e)
        {
            m_MarkerTable.ClearSelection();
        }

        /// <summary>
        /// Maps each trace data type to a header for the two value columns, and any value not
        /// listed falls back to "Noise Figure". TraceTypeValueChanged repeats the same mapping on
        /// the UI path, so a change to one mapping must also be made in the other.
        /// </summary>
        void InitValueColumnHeader()
        {
            NFTraceDataType trace1Type = (NFTraceDataType)m_trace1DataType.Value;
            NFTraceDataType trace2Type = (NFTraceDataType)m_trace2DataType.Value;

            switch (trace1Type)
            {
                case NFTraceDataType.NoiseFigure:
                    ValueColumn1.HeaderText = "Noise Figure";
                    break;
                case NFTraceDataType.NoiseFactor:
                    ValueColumn1.HeaderText = "Noise Factor";
                    break;
                case NFTraceDataType.Gain:
                    ValueColumn1.HeaderText = "Gain";
                    break;
                case NFTraceDataType.YFactor:
                    ValueColumn1.HeaderText = "Y Factor";
                    break;
                case NFTraceDataType.TEffective:
                    ValueColumn1.HeaderText = "T Effective";
                    break;
                case NFTraceDataType.PHot:
                    ValueColumn1.HeaderText = "PHot";
                    break;
                case NFTraceDataType.PCold:
                    ValueColumn1.HeaderText = "PCold";
                    break;
                default:
                    ValueColumn1.HeaderText = "Noise Figure";
                    break;
            }

            switch (trace2Type)
            {
                case NFTraceDataType.NoiseFigure:
                    ValueColumn2.HeaderText = "Noise Figure";
                    break;
                case NFTraceDataType.NoiseFactor:
                    ValueColumn2.HeaderText = "Noise Factor";
                    break;
                case NFTraceDataType.Gain:
                    ValueColumn2.HeaderText = "Gain";
                    break;
                case NFTraceDataType.YFactor:
                    ValueColumn2.HeaderText = "Y Factor";
                    break;
                case NFTraceDataType.TEffective:
                    ValueColumn2.HeaderText = "T Effective";
                    break;
                case NFTraceDataType.PHot:
                    ValueColumn2.HeaderText = "PHot";
                    break;
                case NFTraceDataType.PCold:
                    ValueColumn2.HeaderText = "PCold";
                    break;
                default:
                    ValueColumn2.HeaderText = "Noise Figure";
                    break;
            }

        }

        /// <summary>
        /// Rebuilds rows 0 to 3 only when the MarkerTable parameter is true; otherwise the cells
        /// keep whatever they last showed. A row whose marker is on fills columns 1 to 5. A row
        /// whose marker is off has every column except the number column blanked.
        /// </summary>
        public void UpdateMarkerTable(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The flag is read inside the lambda, so its value is taken when the queued work
                // runs and not when the event fires.
                IBooleanParameter MarkerTableParam = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.MarkerTable);
                if (MarkerTableParam.Value == true)
                {
                    for (int i = 0; i < MARKER_NUM; i++)
                    {
                        if (m_markerStateArray[i].Value == true)
                        {
                            bool isDeltaMrk = false;
                            // Mode column: a Delta marker shows the delta sign followed by its
                            // reference from m_relativeToArray[i], Normal shows "N" and None shows
                            // nothing. Because there is no default case, any other value leaves
                            // the previous text.
                            MarkerType markerType = (MarkerType)m_markerTypeArray[i].Value;
                            switch (markerType)
                            {
                                case MarkerType.Delta:
                                    isDeltaMrk = true;
                                    m_MarkerTable[1, i].Value = "(" + NFUnicode.Delta + ")" + m_relativeToArray[i];
                                    break;
                                case MarkerType.Normal:
                                    m_MarkerTable[1, i].Value = "N";
                                    break;
                                case MarkerType.None:
                                    m_MarkerTable[1, i].Value = "";
                                    break;
                            }

                            m_MarkerTable[1, i].Style.ForeColor = m_ColorManager.CellForeColor;
                            m_MarkerTable[1, i].Style.BackColor = m_ColorManager.CellBackColor;


                            // Trace column: shows 1 or 2 in that trace's theme color. Any other
                            // value keeps the previous number and color.
                            NoiseFigureEnums.MarkerTraceEnum markTrace = (NoiseFigureEnums.MarkerTraceEnum)m_markerTraceArray[i].Value;
                            switch (markTrace)
                            {
                                case NoiseFigureEnums.MarkerTraceEnum.Trace1:
                                    m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace1ForeColor;
                                    m_MarkerTable[2, i].Value = 1;
                                    break;

                                case NoiseFigureEnums.MarkerTraceEnum.Trace2:
                                    m_MarkerTable[2, i].Style.ForeColor = m_ColorManager.Trace2ForeColor;
                                    m_MarkerTable[2, i].Value = 2;
                                    break;
                            }

                            m_MarkerTable[2, i].Style.BackColor = m_ColorManager.CellBackColor;

                            // A delta row prefixes its X value and its trace values with the
                            // NFUnicode.Delta sign in parentheses. Otherwise it shows the same
                            // data as a normal row.
                            if (isDeltaMrk)
                            {
                                m_MarkerTable[3, i].Value = "(" + NFUnicode.Delta + ")" + m_markerXArray[i];
                                // Both traces are shown. The value for trace 1 comes from
                                // GetTraceValues(i + 1, 0) and the value for trace 2 from
                                // GetTraceValues(i + 1, 1), each followed by the units of its
                                // 1-based trace. For example, row 2 is marker 3, and its trace 2
                                // cell reads GetTraceValues(3, 1) plus the units for trace 2.
                                if (m_markerType.Value == OnOffValue.Off)
                                {
                                    m_MarkerTable[4, i].Value = "(" + NFUnicode.Delta + ") " + FormatText(m_dataHandler.GetTraceValues(i + 1, 0)) + NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 1);
                                    m_MarkerTable[5, i].Value = "(" + NFUnicode.Delta + ") " + FormatText(m_dataHandler.GetTraceValues(i + 1, 1)) + NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 2);
                                }
                                else
                                {
                                    // Only the marker's own trace gets a value. A marker on Trace2
                                    // shows " --- " in column 4 and its value in column 5, and a
                                    // trace value that matches neither case leaves both cells
                                    // unchanged.
                                    switch (markTrace)
                                    {
                                        case NoiseFigureEnums.MarkerTraceEnum.Trace1:
                                            m_MarkerTable[4, i].Value = "(" + NFUnicode.Delta + ") " + FormatText(m_dataHandler.GetTraceValues(i + 1, 0)) + NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 1);
                                            m_MarkerTable[5, i].Value = " --- ";
                                            break;
                                        case NoiseFigureEnums.MarkerTraceEnum.Trace2:
                                            m_MarkerTable[4, i].Value = " --- ";
                                            m_MarkerTable[5, i].Value = "(" + NFUnicode.Delta + ") " + FormatText(m_dataHandler.GetTraceValues(i + 1, 1)) + NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 2);
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // The X column receives the parameter element itself, and the grid
                                // renders it as text.
                                m_MarkerTable[3, i].Value = m_markerXArray[i];
                                if (m_markerType.Value == OnOffValue.Off)
                                {
                                    m_MarkerTable[4, i].Value = FormatText(m_dataHandler.GetTraceValues(i + 1, 0)) + NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 1);
                                    m_MarkerTable[5, i].Value = FormatText(m_dataHandler.GetTraceValues(i + 1, 1)) + NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 2);
                                }
                                else
                                {
                                    switch (markTrace)
                                    {
                                        case NoiseFigureEnums.MarkerTraceEnum.Trace1:
                                            m_MarkerTable[4, i].Value = FormatText(m_dataHandler.GetTraceValues(i + 1, 0)) + NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 1);
                                            m_MarkerTable[5, i].Value = " --- ";
                                            break;
                                        case NoiseFigureEnums.MarkerTraceEnum.Trace2:
                                            m_MarkerTable[4, i].Value = " --- ";
                                            m_MarkerTable[5, i].Value = FormatText(m_dataHandler.GetTraceValues(i + 1, 1)) + NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 2);
                                            break;
                                    }
                                }

                            }

                            // The styles are reapplied on every rebuild so that a theme change
                            // reaches each cell, not only cells whose value changed.
                            m_MarkerTable[3, i].Style.ForeColor = m_ColorManager.CellForeColor;
                            m_MarkerTable[3, i].Style.BackColor = m_ColorManager.CellBackColor;
                            m_MarkerTable[4, i].Style.ForeColor = m_ColorManager.CellForeColor;
                            m_MarkerTable[4, i].Style.BackColor = m_ColorManager.CellBackColor;

                            m_MarkerTable[5, i].Style.ForeColor = m_ColorManager.CellForeColor;
                            m_MarkerTable[5, i].Style.BackColor = m_ColorManager.CellBackColor;

                        }
                        else
                        {
                            // Starts at column 1 so that the marker number in column 0 stays
                            // visible while the rest of the row is blanked in theme colors.
                            for (int j = 1; j < m_MarkerTable.ColumnCount; j++)
                            {
                                m_MarkerTable[j, i].Value = "";
                                m_MarkerTable[j, i].Style.ForeColor = m_ColorManager.CellForeColor;
                                m_MarkerTable[j, i].Style.BackColor = m_ColorManager.CellBackColor;
                            }
                        }
                    }
                    // Repaints the grid once after all the rows have been written.
                    m_MarkerTable.Refresh();
                }
            });
        }
   
        /// <summary>
        /// Resets column 0 of every row to the normal marker-column colors, then highlights row
        /// nSel - 1. For example, a selected marker of 2 highlights row 1, and a value outside 1 to
        /// 4 would index a row that does not exist.
        /// </summary>
        void SelectedMarkerChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
                {
                    int nSel = m_selectedMarker.Value;

                    for (int i = 0; i < MARKER_NUM; i++)
                    {
                        m_MarkerTable[0, i].Style.BackColor = m_ColorManager.MrkColumnBackColor;
                        m_MarkerTable[0, i].Style.ForeColor = m_ColorManager.MrkColumnForeColor;
                    }
                    m_MarkerTable[0, nSel - 1].Style.BackColor = m_ColorManager.MrkColumnSelectionBackColor;
                    m_MarkerTable[0, nSel - 1].Style.ForeColor = m_ColorManager.MrkColumnSelectionForeColor;


                });
        }

        /// <summary>
        /// Both trace-type parameters share this handler, so a change to either one rewrites both
        /// headers. The mapping matches InitValueColumnHeader, with unlisted types shown as "Noise
        /// Figure".
        /// </summary>
        void TraceTypeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                NFTraceDataType trace1Type = (NFTraceDataType)m_trace1DataType.Value;
                NFTraceDataType trace2Type = (NFTraceDataType)m_trace2DataType.Value;

                switch (trace1Type)
                {
                    case NFTraceDataType.NoiseFigure:
                        ValueColumn1.HeaderText = "Noise Figure";
                        break;
                    case NFTraceDataType.NoiseFactor:
                        ValueColumn1.HeaderText = "Noise Factor";
                        break;
                    case NFTraceDataType.Gain:
                        ValueColumn1.HeaderText = "Gain";
                        break;
                    case NFTraceDataType.YFactor:
                        ValueColumn1.HeaderText = "Y Factor";
                        break;
                    case NFTraceDataType.TEffective:
                        ValueColumn1.HeaderText = "T Effective";
                        break;
                    case NFTraceDataType.PHot:
                        ValueColumn1.HeaderText = "PHot";
                        break;
                    case NFTraceDataType.PCold:
                        ValueColumn1.HeaderText = "PCold";
                        break;
                    default:
                        ValueColumn1.HeaderText = "Noise Figure";
                        break;
                }

                switch (trace2Type)
                {
                    case NFTraceDataType.NoiseFigure:
                        ValueColumn2.HeaderText = "Noise Figure";
                        break;
                    case NFTraceDataType.NoiseFactor:
                        ValueColumn2.HeaderText = "Noise Factor";
                        break;
                    case NFTraceDataType.Gain:
                        ValueColumn2.HeaderText = "Gain";
                        break;
                    case NFTraceDataType.YFactor:
                        ValueColumn2.HeaderText = "Y Factor";
                        break;
                    case NFTraceDataType.TEffective:
                        ValueColumn2.HeaderText = "T Effective";
                        break;
                    case NFTraceDataType.PHot:
                        ValueColumn2.HeaderText = "PHot";
                        break;
                    case NFTraceDataType.PCold:
                        ValueColumn2.HeaderText = "PCold";
                        break;
                    default:
                        ValueColumn2.HeaderText = "Noise Figure";
                        break;
                }
            });
        }
        /// <summary>
        /// Returns " --- " for NaN or either infinity; otherwise returns two decimals in the
        /// current culture, so 3.14159 gives "3.14". Callers still append the units string to the
        /// result, including to the placeholder.
        /// </summary>
        string FormatText(double result)
        {
            if (double.IsNaN(result) || double.IsNegativeInfinity(result) || double.IsPositiveInfinity(result))
                return " --- ";
            else
                return result.ToString("F2");            
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout for the grid and its six columns. The AddRange order sets the column
        /// indices used throughout, and the "Trace1" and "Trace2" headers here are replaced by
        /// InitValueColumnHeader during construction.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_MarkerTable = new System.Windows.Forms.DataGridView();
            this.m_MarkerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_ModeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_TraceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_XValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_YValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_YValue2Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_MarkerTable)).BeginInit();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(890, 109);
            // 
            // m_MarkerTable
            // 
            this.m_MarkerTable.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_MarkerTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_MarkerTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_MarkerTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_MarkerColumn,
            this.m_ModeColumn,
            this.m_TraceColumn,
            this.m_XValueColumn,
            this.m_YValueColumn,
            this.m_YValue2Column});
            this.m_MarkerTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MarkerTable.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.m_MarkerTable.Location = new System.Drawing.Point(0, 0);
            this.m_MarkerTable.Name = "m_MarkerTable";
            this.m_MarkerTable.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_MarkerTable.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_MarkerTable.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Black;
            this.m_MarkerTable.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.m_MarkerTable.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.Black;
            this.m_MarkerTable.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_MarkerTable.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.White;
            this.m_MarkerTable.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Black;
            this.m_MarkerTable.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.m_MarkerTable.RowTemplate.Height = 16;
            this.m_MarkerTable.RowTemplate.ReadOnly = true;
            this.m_MarkerTable.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_MarkerTable.Size = new System.Drawing.Size(890, 109);
            this.m_MarkerTable.TabIndex = 1;
            // 
            // m_MarkerColumn
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.m_MarkerColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.m_MarkerColumn.HeaderText = "MKR";
            this.m_MarkerColumn.Name = "MarkerColumn";
            this.m_MarkerColumn.ReadOnly = true;
            this.m_MarkerColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_MarkerColumn.Width = 35;
            // 
            // m_ModeColumn
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.White;
            this.m_ModeColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.m_ModeColumn.HeaderText = "MODE";
            this.m_ModeColumn.Name = "ModeColumn";
            this.m_ModeColumn.ReadOnly = true;
            this.m_ModeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_ModeColumn.Width = 50;
            // 
            // m_TraceColumn
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Yellow;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Yellow;
            this.m_TraceColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.m_TraceColumn.HeaderText = "TRC";
            this.m_TraceColumn.Name = "TraceColumn";
            this.m_TraceColumn.ReadOnly = true;
            this.m_TraceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_TraceColumn.Width = 35;
            // 
            // m_XValueColumn
            // 
            this.m_XValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.White;
            this.m_XValueColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.m_XValueColumn.HeaderText = "X";
            this.m_XValueColumn.Name = "XValueColumn";
            this.m_XValueColumn.ReadOnly = true;
            this.m_XValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_YValueColumn
            // 
            this.m_YValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.White;
            this.m_YValueColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.m_YValueColumn.HeaderText = "Trace1";
            this.m_YValueColumn.Name = "YValueColumn";
            this.m_YValueColumn.ReadOnly = true;
            this.m_YValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_YValue2Column
            // 
            this.m_YValue2Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.White;
            this.m_YValue2Column.DefaultCellStyle = dataGridViewCellStyle9;
            this.m_YValue2Column.HeaderText = "Trace2";
            this.m_YValue2Column.Name = "YValue2Column";
            this.m_YValue2Column.ReadOnly = true;
            this.m_YValue2Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MarkerComplexTableControl
            // 
            this.Controls.Add(this.m_MarkerTable);
            this.Name = "MarkerTableControl";
            this.Size = new System.Drawing.Size(890, 109);
            this.Controls.SetChildIndex(this.m_MarkerTable, 0);
            this.Controls.SetChildIndex(this._border, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_MarkerTable)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
    #endregion class MarkerComplexTableControl
}
