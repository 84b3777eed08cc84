/*
 * Shows noise figure results as a three-column grid: the frequency, then one column for each of
 * two result traces, read from data dictionary parameters. Because the grid hides its own column
 * headers, separate header labels sit above the grid and are moved when columns resize or the
 * vertical scroll bar appears. Handlers for the trace data type, table position, dirty marker and
 * theme parameters are attached through EventConnectionManager. Each handler runs its work on the
 * UI thread through ControlsHelper.SafeBeginInvoke. Activate replays the dirty marker, data type
 * and theme handlers so the view matches the current parameter values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Result;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.NoiseFigure;
using Agilent.SA.Utils;
using IEnumParameter = Keysight.SA.Data.IEnumParameter;
using IBooleanParameter = Keysight.SA.Data.IBooleanParameter;
using IIntParameter = Keysight.SA.Data.IIntParameter;
using IBooleanParameterArray = Keysight.SA.Data.IBooleanParameterArray;
using IListParameter = Keysight.SA.Data.IListParameter;
using ListValue = Keysight.Ccl.Api.UI.ListValue;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Numerical results for NF measurement.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class TableResults : ResultControl
    {
        #region DataObjects

        /// <summary>
        /// Data object for sweep frequency list
        /// </summary>
        private IListParameter m_FreqList;
        /// <summary>
        /// Data object for the result traces.
        /// </summary>
        private Keysight.SA.Data.SAListParameterArray<double> m_TraceArray;
        /// <summary>
        /// Data object for the current marked location in the chain of tables
        /// </summary>
        private IIntParameter m_TablePosition;
        /// <summary>
        /// Data object for current displayed location in the table
        /// </summary>
        private IIntParameter m_DisplayTablePosition;

        /// <summary>
        /// Trace 1 data type
        /// </summary>
        private IEnumParameter m_Trace1DataType;
        /// <summary>
        /// Trace 2 data type
        /// </summary>
        private IEnumParameter m_Trace2DataType;
        /// <summary>
        /// Trace update state array.
        /// </summary>
        private IBooleanParameterArray m_TraceUpdateStateArray;
		/// <summary>
		/// Trace display state array.
		/// </summary>
		private IBooleanParameterArray m_TraceDisplayStateArray;
        /// <summary>
        /// Data object to signal when the table needs to show the dirt marker
        /// </summary>
        private IBooleanParameter m_DirtyMarker;
        /// <summary>
        /// Data object to signal when the theme changes
        /// </summary>
        private IEnumParameter m_Themes;

        #endregion

        /// <summary>
        /// Units of the first data column
        /// </summary>
        private string m_Column1Units;
        /// <summary>
        /// Units of the second data column
        /// </summary>
        private string m_Column2Units;
        /// <summary>
        /// The view container holding this result
        /// </summary>
        private MeasurementViewContainer m_MeasViewContainer;

        /// <summary>
        /// Constructor
        /// </summary>
        public TableResults(IDataDictionary dd, MeasurementViewContainer measurementViewContainer) : base(dd)
        {
            // InitializeComponent has to run before the grid and labels are used below.
            // InitializeDataObjects fills the parameter fields that the event wiring and
            // UpdateResults read.
            InitializeComponent();

            InitializeDataObjects();

            m_MeasViewContainer = measurementViewContainer;

            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // The grid's child control at index 1 is used as its vertical scroll bar. Whenever it
            // shows or hides, the column 2 header label is shifted by its width.
            dataGridView1.Controls[1].VisibleChanged += VerticalScrollBarVisibleChanged;
            dataGridView1.ColumnWidthChanged += ColumnWidthChanged;
            dataGridView1.GotFocus += DataGridView1OnGotFocus;
            this.SizeChanged += TableResultsSizeChanged;

            // These unit strings are added to every formatted value in UpdateResults. They are
            // read again whenever a trace data type changes.
            m_Column1Units = NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 1);
            m_Column2Units = NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 2);

            // The marker stays hidden until the DirtyMarker parameter becomes true.
            m_DirtyMarkerLabel.Visible = false;
            m_DirtyMarkerLabel.Text = "*";
            m_DirtyMarkerLabel.Font = PenBrushFontFactory.GetFont("Arial", 30);
            m_DirtyMarkerLabel.ForeColor = Color.Yellow;
        }

        #region UserMethods

        /// <summary>
        /// Clears the active function's selected object when the grid takes focus.
        /// </summary>
        private void DataGridView1OnGotFocus(object sender, EventArgs eventArgs)
        {
            m_MeasViewContainer.ActiveFunction.SelectedObject = null;
        }

        private void TableResultsSizeChanged(object sender, EventArgs e)
        {
            // The header fonts drop to 16 pt when the three labels together are wider than the
            // control, and otherwise use 24 pt. With the designer widths 240 + 260 + 285 = 785, a
            // control 854 wide keeps 24 pt and a control 700 wide gets 16 pt.
            if (m_Column1HeaderLabel.Width + m_Column2HeaderLabel.Width + m_FrequencyColumnHeaderLabel.Width > this.Width)
            {
                m_Column1HeaderLabel.Font = new Font("Arial", 16, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                m_Column2HeaderLabel.Font = new Font("Arial", 16, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                m_FrequencyColumnHeaderLabel.Font = new Font("Arial", 16, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            }
            else
            {
                m_Column1HeaderLabel.Font = new Font("Arial", 24, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                m_Column2HeaderLabel.Font = new Font("Arial", 24, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                m_FrequencyColumnHeaderLabel.Font = new Font("Arial", 24, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            }
        }
        #endregion

        #region Inherited Overridden Methods

        /// <summary>
        /// All overridden methods put here
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only when disposing is true. The base Dispose is called
            // in both cases.
            if (disposing)
            {
                // Detaches whatever handler EventConnectionManager holds for the frequency list.
                EventConnectionManager.Remove(m_FreqList);
                
                // ReSharper disable once UseNullPropagation
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Control Methods

        /// <summary>
        /// Rebuilds every row from the current frequency list and the first two result traces. It
        /// sets the row count to the number of frequencies. It also republishes the marked table
        /// position so that DisplayLocationValueChanged can select that row.
        /// </summary>
        public void UpdateResults()
        {
            // The arrays are copied with ToArray inside the UI-thread delegate, so the loop works
            // on a single snapshot.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                DataGridView myDataGridView = FrequencyColumn.DataGridView;

                // Trace 0 fills grid column 1 and trace 1 fills grid column 2.
                double[] column1Data = m_TraceArray[0].Value.ToArray();
                double[] column2Data = m_TraceArray[1].Value.ToArray();
                double[] frequency = m_FreqList.Value.ToArray();
                
                // TablePosition is 1-based. A value of 5 gives index 4; with 10 frequencies that
                // is below the length, so DisplayTablePosition becomes 5. A TablePosition of 0
                // gives index -1, which is also below the length, so 0 is written, and
                // DisplayLocationValueChanged ignores it.
                int index = m_TablePosition.Value - 1;

                int length = frequency.Length;
                // The frequency list alone sets the row count. A trace shorter than that list is
                // padded with NaN below and shows as "==".
                dataGridView1.RowCount = length;

                if (index < length)
                {
                    m_DisplayTablePosition.Value = index + 1;
                }

                for (int i = 0; i < length; i++)
                {
                    double data1, data2;
                    if (i < column1Data.Length)
                        data1 = column1Data[i];
                    else
                        data1 = double.NaN;

                    if (i < column2Data.Length)
                        data2 = column2Data[i];
                    else
                        data2 = double.NaN;

                    // Column 0 holds the formatted frequency, a space, and the matching frequency
                    // unit.
                    myDataGridView[0, i].Value = NumericStringFormatter.DoubleToFrequencyString(frequency[i]) + " " +
                                                 NumericStringFormatter.FreqUnitString(frequency[i]);

                    // Display state 0 governs column 1. A hidden trace leaves its cell empty. For
                    // a shown trace, +infinity or NaN prints "==" in the error color, -infinity
                    // prints "---", and any other value prints with four decimals and the column 1
                    // units, so 3.2 becomes "3.2000 " plus the units.
                    if (m_TraceDisplayStateArray[0].Value)
                    {
                        if (double.IsPositiveInfinity(data1) || double.IsNaN(data1))
                        {
                            myDataGridView[1, i].Value = "==";
                            myDataGridView[1, i].Style.ForeColor = NFNumericResultsColorUtil.GetErrorColor(DataDictionary, 1);
                        }

                        else if (double.IsNegativeInfinity(data1))
                        {
                            myDataGridView[1, i].Value = "---";
                            myDataGridView[1, i].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 1);
                        }
                        else
                        {
                            myDataGridView[1, i].Value = string.Format("{0:F4} " + m_Column1Units, data1);
                            myDataGridView[1, i].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 1);
                        }                        
                    }

                    else
                        myDataGridView[1, i].Value = "";

                    // Column 2 follows the same rules with display state 1, but uses three
                    // decimals, so 1.5 becomes "1.500 " plus the column 2 units.
                    if (m_TraceDisplayStateArray[1].Value)
                    {
                        if (double.IsPositiveInfinity(data2) || double.IsNaN(data2))
                        {
                            myDataGridView[2, i].Value = "==";
                            myDataGridView[2, i].Style.ForeColor = NFNumericResultsColorUtil.GetErrorColor(DataDictionary, 2);
                        }

                        else if (double.IsNegativeInfinity(data2))
                        {
                            myDataGridView[2, i].Value = "---";
                            myDataGridView[2, i].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 2);
                        }
                        else
                        {
                            myDataGridView[2, i].Value = string.Format("{0:F3} " + m_Column2Units, data2);
                            myDataGridView[2, i].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 2);
                        }
                    }
                    else
                        myDataGridView[2, i].Value = "";

                    myDataGridView.Invalidate();
                }
            });
        }

        /// <summary>
        /// Looks up every parameter this control uses in the data dictionary. The result trace
        /// array, the dirty marker and the themes parameter are found by literal names instead of
        /// NameStrings.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Retrieve the data objects
            m_FreqList = DataDictionary.SafeGet<IListParameter>(NameStrings.DisplayFreqList);

            m_TraceArray = DataDictionary.SafeGet<Keysight.SA.Data.SAListParameterArray<double>>("ResultTraceArray");

            m_TablePosition = DataDictionary.SafeGet<IIntParameter>(NameStrings.TablePosition);
            m_DisplayTablePosition = DataDictionary.SafeGet<IIntParameter>(NameStrings.DisplayTablePosition);
            m_Trace1DataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
            m_Trace2DataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);
            m_TraceUpdateStateArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);
            m_TraceDisplayStateArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayState);
            m_DirtyMarker = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            m_Themes = DataDictionary.SafeGet<IEnumParameter>("Themes");
        }

        /// <summary>
        /// No handler here watches the frequency list or the trace array. The rows refresh when
        /// UpdateResults is called, including from TraceNDataTypeValueChanged.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            EventConnectionManager.Add(m_Trace1DataType, TraceNDataTypeValueChanged);
            EventConnectionManager.Add(m_Trace2DataType, TraceNDataTypeValueChanged);
            EventConnectionManager.Add(m_DisplayTablePosition, DisplayLocationValueChanged);
            EventConnectionManager.Add(m_DirtyMarker, DirtyMarkerValueChanged);
            EventConnectionManager.Add(m_Themes, OnThemeChanged);
        }

        /// <summary>
        /// Detaches the same five parameters that InitializeEvents attaches.
        /// </summary>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_Trace1DataType);
            EventConnectionManager.Remove(m_Trace2DataType);
            EventConnectionManager.Remove(m_DisplayTablePosition);
            EventConnectionManager.Remove(m_DirtyMarker);
            EventConnectionManager.Remove(m_Themes);
        }

        /// <summary>
        /// The handlers ignore their sender and arguments, so calling them with nulls brings the
        /// marker, headers, units, rows and colors in line with the current parameter values.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            DirtyMarkerValueChanged(null, null);
            TraceNDataTypeValueChanged(null, null);
            OnThemeChanged(null, null);
        }

        /// <summary>
        /// If the table is visible and has more than one page this code makes the table scroll using the m_DisplayTablePosition IIntParameter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayLocationValueChanged(object sender, EventArgs e)
        {
            // DisplayTablePosition is 1-based, so a value of 3 with 10 rows selects row index 2.
            // Setting CurrentCell scrolls that row into view. Values below 1 or past the last row
            // are ignored.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                //check in row is in range
                if (m_DisplayTablePosition.Value >= 1 && (m_DisplayTablePosition.Value - 1) < dataGridView1.Rows.Count)
                {
                    dataGridView1.ClearSelection();
                    dataGridView1.Rows[m_DisplayTablePosition.Value - 1].Selected = true;
                    dataGridView1.CurrentCell = dataGridView1.Rows[m_DisplayTablePosition.Value - 1].Cells[1];
                }
            });
        }

        /// <summary>
        /// Moves the column 2 header left by the scroll bar's width when the bar appears and back
        /// right when it hides, so the label stays over the visible part of the last column.
        /// </summary>
        private void VerticalScrollBarVisibleChanged(object sender, EventArgs e)
        {
            Point loc = m_Column2HeaderLabel.Location;
            if (dataGridView1.Controls[1].Visible)
            {
                loc.X -= dataGridView1.Controls[1].Width;
                m_Column2HeaderLabel.Location = loc;
            }
            else
            {
                loc.X += dataGridView1.Controls[1].Width;
                m_Column2HeaderLabel.Location = loc;
            }
        }

        /// <summary>
        /// Keep the labels on top of the columns when the columns get resized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            //Get the x location of the dividers of the columns
            int firstDivider = dataGridView1.Location.X + dataGridView1.Columns[0].Width;
            // The dividers are the running sums of the column widths from the grid's left edge.
            // With the grid at X 27 and columns 240, 260 and 285 wide, the dividers fall at 267,
            // 527 and 812. Each label is then placed so that its right edge meets the divider on
            // its right.
            int secondDivider = firstDivider + dataGridView1.Columns[1].Width;
            int thirdDivider = secondDivider + dataGridView1.Columns[2].Width;

            //Align the right edge of each label with the right divider of its column
            m_FrequencyColumnHeaderLabel.Location = new Point(firstDivider - m_FrequencyColumnHeaderLabel.Width 
                , m_FrequencyColumnHeaderLabel.Location.Y);
            m_Column1HeaderLabel.Location = new Point(secondDivider - m_Column1HeaderLabel.Width
                , m_Column1HeaderLabel.Location.Y);
            m_Column2HeaderLabel.Location = new Point(thirdDivider - m_Column2HeaderLabel.Width
                , m_Column2HeaderLabel.Location.Y);
        }

        /// <summary>
        /// Each header shows the display name of the enum member selected by its trace data type.
        /// The units are read again before the rows are rebuilt, so the new values carry the new
        /// units.
        /// </summary>
        private void TraceNDataTypeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate 
            {
                m_Column1HeaderLabel.Text = m_Trace1DataType.Members[m_Trace1DataType.Value].DisplayName;
                m_Column2HeaderLabel.Text = m_Trace2DataType.Members[m_Trace2DataType.Value].DisplayName;
				m_Column1Units = NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 1);
				m_Column2Units = NoiseFigureFunctions.GetUnitsFromDataType(DataDictionary, 2);
				UpdateResults();
            });
        }

        /// <summary>
        /// Shows or hides the "*" label to match the DirtyMarker parameter.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_DirtyMarkerLabel.Visible = m_DirtyMarker.Value;
            });
        }

        /// <summary>
        /// Adjust the foreground color of the table's elements based on the theme chosen
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Dark and ClassicColor give the same colors, and so do Light and Print; any other
                // theme value leaves the colors unchanged. Only column 0 gets a foreground color
                // here, because UpdateResults colors the data cells one by one.
                switch ((ColorThemes.Type)m_Themes.Value)
                {
                    case ColorThemes.Type.Dark:
                        m_Column2HeaderLabel.ForeColor = Color.White;
                        m_Column1HeaderLabel.ForeColor = Color.White;
                        m_FrequencyColumnHeaderLabel.ForeColor = Color.White;
                        dataGridView1.Columns[0].DefaultCellStyle.ForeColor = Color.White;
                        dataGridView1.Columns[0].DefaultCellStyle.BackColor = Color.Black;
                        dataGridView1.Columns[1].DefaultCellStyle.BackColor = Color.Black;
                        dataGridView1.Columns[2].DefaultCellStyle.BackColor = Color.Black;

                        dataGridView1.BackgroundColor = Color.Black;
                        this.BackColor = Color.Black;
                        break;

                    case ColorThemes.Type.ClassicColor:
                        m_Column2HeaderLabel.ForeColor = Color.White;
                        m_Column1HeaderLabel.ForeColor = Color.White;
                        m_FrequencyColumnHeaderLabel.ForeColor = Color.White;
                        dataGridView1.Columns[0].DefaultCellStyle.ForeColor = Color.White;
                        dataGridView1.Columns[0].DefaultCellStyle.BackColor = Color.Black;
                        dataGridView1.Columns[1].DefaultCellStyle.BackColor = Color.Black;
                        dataGridView1.Columns[2].DefaultCellStyle.BackColor = Color.Black;

                        dataGridView1.BackgroundColor = Color.Black;
                        this.BackColor = Color.Black;
                        break;

                    case ColorThemes.Type.Light:
                        m_Column2HeaderLabel.ForeColor = Color.Black;
                        m_Column1HeaderLabel.ForeColor = Color.Black;
                        m_FrequencyColumnHeaderLabel.ForeColor = Color.Black;
                        dataGridView1.Columns[0].DefaultCellStyle.ForeColor = Color.Black;
                        dataGridView1.Columns[0].DefaultCellStyle.BackColor = Color.White;
                        dataGridView1.Columns[1].DefaultCellStyle.BackColor = Color.White;
                        dataGridView1.Columns[2].DefaultCellStyle.BackColor = Color.White;

                        dataGridView1.BackgroundColor = Color.White;
                        this.BackColor = Color.White;
                        break;

                    case ColorThemes.Type.Print:
                        m_Column2HeaderLabel.ForeColor = Color.Black;
                        m_Column1HeaderLabel.ForeColor = Color.Black;
                        m_FrequencyColumnHeaderLabel.ForeColor = Color.Black;
                        dataGridView1.Columns[0].DefaultCellStyle.ForeColor = Color.Black;
                        dataGridView1.Columns[0].DefaultCellStyle.BackColor = Color.White;
                        dataGridView1.Columns[1].DefaultCellStyle.BackColor = Color.White;
                        dataGridView1.Columns[2].DefaultCellStyle.BackColor = Color.White;

                        dataGridView1.BackgroundColor = Color.White;
                        this.BackColor = Color.White;
                        break;
                }
            });
        }

        /// <summary>
        /// Hiding annotation hides the frequency column and all three header labels, but the two
        /// data columns stay visible.
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            set
            {
                base.ScreenAnnotationVisible = value;
                dataGridView1.Columns[0].Visible = value;
                m_Column2HeaderLabel.Visible = value;
                m_Column1HeaderLabel.Visible = value;
                m_FrequencyColumnHeaderLabel.Visible = value;
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer-created controls. The labels stand in for the grid's own column headers, which
        /// are turned off.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn FrequencyColumn;
        private DataGridViewTextBoxColumn Data1Column;
        private DataGridViewTextBoxColumn Data2Column;
        private Label m_Column2HeaderLabel;
        private Label m_Column1HeaderLabel;
        private Label m_FrequencyColumnHeaderLabel;
        private Label m_DirtyMarkerLabel;

        /// <summary>
        /// Designer layout: a read-only grid with full-row selection and no user row editing, plus
        /// the header labels and dirty marker placed above it. FrequencyColumn has a fixed width of
        /// 240, and the two data columns fill the rest of the grid.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.dataGridView1 = new DataGridView();
            this.FrequencyColumn = new DataGridViewTextBoxColumn();
            this.Data1Column = new DataGridViewTextBoxColumn();
            this.Data2Column = new DataGridViewTextBoxColumn();
            this.m_Column2HeaderLabel = new Label();
            this.m_Column1HeaderLabel = new Label();
            this.m_FrequencyColumnHeaderLabel = new Label();
            this.m_DirtyMarkerLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new Size(854, 501);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.dataGridView1.BackgroundColor = Color.Black;
            this.dataGridView1.BorderStyle = BorderStyle.Fixed3D;
            this.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = Color.Black;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.Window;
            dataGridViewCellStyle1.Format = "N6";
            dataGridViewCellStyle1.NullValue = "---";
            dataGridViewCellStyle1.Padding = new Padding(0, 0, 0, 10);
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.FrequencyColumn,
            this.Data1Column,
            this.Data2Column});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = Color.Black;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.Window;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(132)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.GridColor = SystemColors.WindowText;
            this.dataGridView1.Location = new Point(27, 62);
            this.dataGridView1.Margin = new Padding(3, 10, 3, 5);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.ShowRowErrors = false;
            this.dataGridView1.Size = new Size(797, 415);
            this.dataGridView1.TabIndex = 1;
            // 
            // FrequencyColumn
            // 
            this.FrequencyColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.FrequencyColumn.HeaderText = "Frequency";
            this.FrequencyColumn.Name = "FrequencyColumn";
            this.FrequencyColumn.ReadOnly = true;
            this.FrequencyColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.FrequencyColumn.Width = 240;
            // 
            // Data1Column
            // 
            this.Data1Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Data1Column.HeaderText = "Data1";
            this.Data1Column.Name = "Data1Column";
            this.Data1Column.ReadOnly = true;
            this.Data1Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Data2Column
            // 
            this.Data2Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Data2Column.HeaderText = "Data2";
            this.Data2Column.Name = "Data2Column";
            this.Data2Column.ReadOnly = true;
            this.Data2Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // m_Column2HeaderLabel
            // 
            this.m_Column2HeaderLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_Column2HeaderLabel.ForeColor = Color.White;
            this.m_Column2HeaderLabel.Location = new Point(539, 6);
            this.m_Column2HeaderLabel.Name = "m_Column2HeaderLabel";
            this.m_Column2HeaderLabel.Size = new Size(285, 54);
            this.m_Column2HeaderLabel.TabIndex = 2;
            this.m_Column2HeaderLabel.Text = "Data2";
            this.m_Column2HeaderLabel.TextAlign = ContentAlignment.BottomRight;
            // 
            // m_Column1HeaderLabel
            // 
            this.m_Column1HeaderLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_Column1HeaderLabel.ForeColor = Color.White;
            this.m_Column1HeaderLabel.Location = new Point(273, 6);
            this.m_Column1HeaderLabel.Name = "m_Column1HeaderLabel";
            this.m_Column1HeaderLabel.Size = new Size(260, 54);
            this.m_Column1HeaderLabel.TabIndex = 3;
            this.m_Column1HeaderLabel.Text = "Data1";
            this.m_Column1HeaderLabel.TextAlign = ContentAlignment.BottomRight;
            // 
            // m_FrequencyColumnHeaderLabel
            // 
            this.m_FrequencyColumnHeaderLabel.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_FrequencyColumnHeaderLabel.ForeColor = Color.White;
            this.m_FrequencyColumnHeaderLabel.Location = new Point(27, 6);
            this.m_FrequencyColumnHeaderLabel.Name = "m_FrequencyColumnHeaderLabel";
            this.m_FrequencyColumnHeaderLabel.Size = new Size(240, 54);
            this.m_FrequencyColumnHeaderLabel.TabIndex = 4;
            this.m_FrequencyColumnHeaderLabel.Text = "Frequency";
            this.m_FrequencyColumnHeaderLabel.TextAlign = ContentAlignment.BottomRight;
            // 
            // m_DirtyMarkerLabel
            // 
            this.m_DirtyMarkerLabel.AutoSize = true;
            this.m_DirtyMarkerLabel.Location = new Point(706, 9);
            this.m_DirtyMarkerLabel.Name = "m_DirtyMarkerLabel";
            this.m_DirtyMarkerLabel.Size = new Size(11, 13);
            this.m_DirtyMarkerLabel.TabIndex = 5;
            this.m_DirtyMarkerLabel.Text = "*";
            this.m_DirtyMarkerLabel.TextAlign = ContentAlignment.BottomCenter;
            // 
            // TableResults
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlText;
            this.Controls.Add(this.m_DirtyMarkerLabel);
            this.Controls.Add(this.m_FrequencyColumnHeaderLabel);
            this.Controls.Add(this.m_Column1HeaderLabel);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.m_Column2HeaderLabel);
            this.Name = "TableResults";
            this.Size = new Size(854, 501);
            this.Controls.SetChildIndex(this.m_Column2HeaderLabel, 0);
            this.Controls.SetChildIndex(this.dataGridView1, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_Column1HeaderLabel, 0);
            this.Controls.SetChildIndex(this.m_FrequencyColumnHeaderLabel, 0);
            this.Controls.SetChildIndex(this.m_DirtyMarkerLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
