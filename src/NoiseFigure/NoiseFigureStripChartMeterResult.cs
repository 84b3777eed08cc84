/*
 * Shows a live noise-figure strip chart: a scrolling point graph of recent results, a vertical bar
 * meter on the right, a one-row table giving the frequency and two data values at the current
 * table position, and Max/Avg/Max-to-Min/Min statistics drawn above the graph. The parameters
 * fetched from the data dictionary drive the view. Their change events reach UI-thread handlers
 * through SafeBeginInvoke, and Activate replays every handler once so the view starts from current
 * values. Each new trace arrives through DrawResults, which feeds the bar, the table, the
 * statistics and the graph in that order. OnResize and ScreenAnnotationVisible re-run the layout
 * helpers that place the graph, meter, table and labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.InstrumentWideParameters;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Windows.Base;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.NoiseParametersComponentID;
using Agilent.SA.Graph;
using Agilent.SA.Data.ListData;
using Agilent.SA.SystemSettings;
using Agilent.SA.Vsa.Container.Interop;
using Agilent.SA.Measurements.NoiseFigure.Properties;
using Agilent.SA.Scpi;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.Resources;


namespace Agilent.SA.Measurements.NoiseFigure
{
    [System.ComponentModel.DesignerCategory("")]
    class NoiseFigureStripChartMeterResult : ResultControl
    {
        #region constants

        /// <summary>
        /// X positions 0..N-1 shared by every instance; each constructor rewrites the same values,
        /// so sharing it does not change the result.
        /// </summary>
        static readonly double[] XTrace = new double[NoiseFigureMeasurement.POINTS_IN_METER_VIEW_TRACE];

        #endregion

        #region controls
        StripChartGraph m_Graph;
        StripChartMeterGraph m_Meter;
        DataGridView m_DataGridView;
        DataGridViewTextBoxColumn m_FrequencyColumn;
        DataGridViewTextBoxColumn m_Data1Column;
        DataGridViewTextBoxColumn m_Data2Column;
        #endregion

        #region data members

        #region data
        /// <summary>
        /// Enum parameters whose selected member's DisplayName becomes the header of table columns
        /// 1 and 2.
        /// </summary>
        private IEnumParameter m_Data1Type;
        private IEnumParameter m_Data2Type;

        /// <summary>
        /// The graph's bottom reference; the top of the Y range is derived from it plus ten
        /// divisions.
        /// </summary>
        private IDoubleParameter m_YRefValue;
        private IDoubleParameter m_YScalePerDiv;

        /// <summary>
        /// One-based index into the frequency list that UpdateMeterResults shows in the table; zero
        /// or negative selects the last frequency.
        /// </summary>
        private IIntParameter m_TablePosition;

        /// <summary>
        /// Element 0 feeds table column 1 and element 1 feeds table column 2.
        /// </summary>
        private SAListParameterArray<double> m_TraceArray;
        private IListParameter m_FreqList;

        /// <summary>
        /// Per trace: when true, the value at the table position is shown; when false, element 0 of
        /// that trace is shown.
        /// </summary>
        private IBooleanParameterArray m_TraceUpdateStateArray;
        private IBooleanParameterArray m_TraceDisplayStateArray;

        private IBooleanParameter m_DirtyMarker;

        /// <summary>
        /// Copied from m_TablePosition on every DrawResults so the displayed position matches the
        /// data just drawn.
        /// </summary>
        private IIntParameter m_DisplayTablePosition;
        private IEnumParameter m_Themes;
        #endregion

        #region anno
        Label m_MinNFLabel;
        Label m_MaxNFLabel;
        Label m_MaxToMinLabel;
        Label m_AvgNFLabel;
        TextDisplay m_MinDisplay;
        TextDisplay m_MaxDisplay;
        TextDisplay m_MaxToMinDisplay;
        TextDisplay m_AvgDisplay;
        /// <summary>
        /// Last computed statistics; NaN means no valid value, and the matching display then shows
        /// "---".
        /// </summary>
        double m_MinValue;
        double m_MaxValue;
        double m_MaxToMinValue;
        double m_AvgValue;
        /// <summary>
        /// Set by ScreenAnnotationVisible; controls the labels, the statistic text and the table's
        /// size on the next layout or paint.
        /// </summary>
        private bool m_ShowAnnot = true;
        #endregion

        #endregion

        #region constructors / initialization / destruction
        /// <summary>
        /// The text displays must exist before InitializeComponent, and InitializeGraph needs the
        /// m_Graph created there, so the call order below is required.
        /// </summary>
        public NoiseFigureStripChartMeterResult(IDataDictionary data) : base(data)
        {
            for (int i = 0; i < NoiseFigureMeasurement.POINTS_IN_METER_VIEW_TRACE; ++i)
            {
                XTrace[i] = i;
            }

            m_MinValue = double.NaN;
            m_MaxValue = double.NaN;
            m_MaxToMinValue = double.NaN;
            m_AvgValue = double.NaN;

            InitializeTextDisplays();
            InitializeComponent();
            InitializeDataObjects();
            InitializeGraph();
            //set size of the datarow table

            m_DataGridView.RowCount = 1;
            // The table has one fixed row, filled with "--" until UpdateMeterResults has a
            // frequency and both traces to show.
            m_DataGridView.Rows[0].Height = 43;
            m_DataGridView[0, 0].Value = "--";
            m_DataGridView[1, 0].Value = "--";
            m_DataGridView[2, 0].Value = "--";
        }

        /// <summary>
        /// Creates the four statistic readouts with "---" placeholders in external-format mode;
        /// ResizeTexts later moves them beside their labels, so these starting X positions only
        /// hold until the first resize.
        /// </summary>
        private void InitializeTextDisplays()
        {
            m_MaxDisplay = new TextDisplay("", "dB", 225, 14, 100, 25);
            m_MaxDisplay.TextAlign = StringAlignment.Near;
            m_MaxDisplay.UseExternalFormat = true;
            m_MaxDisplay.FormatedString = "---";
            m_MaxDisplay.FormatType = "F3";
            m_AvgDisplay = new TextDisplay("", "dB", 400, 14, 100, 25);
            m_AvgDisplay.TextAlign = StringAlignment.Near;
            m_AvgDisplay.UseExternalFormat = true;
            m_AvgDisplay.FormatedString = "---";
            m_AvgDisplay.FormatType = "F3";
            m_MaxToMinDisplay = new TextDisplay("", "dB", 590, 14, 100, 25);
            m_MaxToMinDisplay.TextAlign = StringAlignment.Near;
            m_MaxToMinDisplay.UseExternalFormat = true;
            m_MaxToMinDisplay.FormatedString = "---";
            m_MaxToMinDisplay.FormatType = "F3";
            m_MinDisplay = new TextDisplay("", "dB", 750, 14, 100, 25);
            m_MinDisplay.TextAlign = StringAlignment.Near;
            m_MinDisplay.UseExternalFormat = true;
            m_MinDisplay.FormatedString = "---";
            m_MinDisplay.FormatType = "F3";
        }

        /// <summary>
        /// The X range runs from 1-N to 0, so the newest point sits at the right edge and older
        /// points have negative positions.
        /// </summary>
        private void InitializeGraph()
        {
            //set x range
            m_Graph.SetUpXRange(1 - NoiseFigureMeasurement.POINTS_IN_METER_VIEW_TRACE, 0);

            //Set TOP Right text label to external format so FormatedString can be used
            m_Graph.YRef.UseExternalFormat = true;
            m_Graph.YRef.Visible = true; // the value will change later

            // set colors of traces
            m_Graph.Traces[0].NormalColor = Color.Yellow;
            m_Graph.Traces[0].ViewColor = Color.Olive;

            m_Graph.Traces[0].DrawMode = TraceDrawMode.IndividualPoints;
            m_Graph.Traces[0].NumValidPoints = NoiseFigureMeasurement.POINTS_IN_METER_VIEW_TRACE;
            m_Graph.Traces[0].OnePointLine = false;
        }

        /// <summary>
        /// Fetches every parameter this view reads or watches; InitializeEvents subscribes to
        /// several of them and UnInitializeEvents removes the same ones.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_Data1Type = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
            m_Data2Type = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);

            m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.meterViewYRefValue);
            m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.meterViewYScalePerDiv);

            m_TablePosition = DataDictionary.SafeGet<IIntParameter>(NameStrings.TablePosition);

            m_TraceArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_FreqList = DataDictionary.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
            m_TraceUpdateStateArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);
            m_TraceDisplayStateArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayState);
            m_DirtyMarker = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");

            m_DisplayTablePosition = DataDictionary.SafeGet<IIntParameter>(NameStrings.DisplayTablePosition);
            m_Themes = DataDictionary.SafeGet<IEnumParameter>("Themes");
        }

        /// <summary>
        /// Builds the graph, meter, table and label controls. The final SetChildIndex(…, 0) calls
        /// bring each control to the front in turn, so the labels end up above the grid, graph,
        /// meter and border. OnResize recomputes the sizes set here.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();

            this.m_Graph = new StripChartGraph();
            this.m_Meter = new StripChartMeterGraph();

            this.m_DataGridView = new DataGridView();
            this.m_FrequencyColumn = new DataGridViewTextBoxColumn();
            this.m_Data1Column = new DataGridViewTextBoxColumn();
            this.m_Data2Column = new DataGridViewTextBoxColumn();

            this.m_MaxNFLabel = new Label();
            this.m_AvgNFLabel = new Label();
            this.m_MaxToMinLabel = new Label();
            this.m_MinNFLabel = new Label();

            ((System.ComponentModel.ISupportInitialize)this.m_DataGridView).BeginInit();
            this.SuspendLayout();

            this._border.Size = new System.Drawing.Size(852, 533);
            this.m_Graph.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_Graph.Dock = DockStyle.None;
            this.m_Graph.Location = new Point(3, 3);
            this.m_Graph.Size = new Size(this.Width - (int)(this.m_Meter.Width * 1.25), this.Height - 105);

            this.m_Meter.Size = new Size(80, 400);
            this.m_Meter.Location = new Point(this.Width - this.m_Meter.Width, 3);

            this.m_DataGridView.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.m_DataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.m_DataGridView.BackgroundColor = Color.FromKnownColor(KnownColor.WindowFrame);
            this.m_DataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;

            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = Color.FromKnownColor(KnownColor.ControlText);
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 28, FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = Color.FromKnownColor(KnownColor.Window);
            dataGridViewCellStyle1.SelectionBackColor = Color.FromKnownColor(KnownColor.Highlight);
            dataGridViewCellStyle1.SelectionForeColor = Color.FromKnownColor(KnownColor.HighlightText);
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.m_DataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_DataGridView.ColumnHeadersHeight = 50;
            this.m_DataGridView.Columns.AddRange(new DataGridViewColumn[]
            {
                this.m_FrequencyColumn,
                this.m_Data1Column,
                this.m_Data2Column
            });
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = Color.FromKnownColor(KnownColor.Desktop);
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 22, FontStyle.Regular);
            dataGridViewCellStyle2.ForeColor = Color.FromKnownColor(KnownColor.Window);
            dataGridViewCellStyle2.SelectionBackColor = Color.FromKnownColor(KnownColor.Desktop);
            dataGridViewCellStyle2.SelectionForeColor = Color.FromKnownColor(KnownColor.HighlightText);
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.m_DataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_DataGridView.GridColor = Color.FromKnownColor(KnownColor.WindowText);
            this.m_DataGridView.Enabled = false;
            this.m_DataGridView.Location = new Point(0, 430);
            this.m_DataGridView.Name = "m_DataGridView";
            this.m_DataGridView.ReadOnly = true;
            this.m_DataGridView.RowHeadersVisible = false;
            this.m_DataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.m_DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.m_DataGridView.Size = new Size(746, 95);
            this.m_DataGridView.TabIndex = 1;

            this.m_FrequencyColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_FrequencyColumn.HeaderText = "Frequency";
            this.m_FrequencyColumn.Name = "m_FrequencyColumn";
            this.m_FrequencyColumn.ReadOnly = true;
            this.m_FrequencyColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            this.m_Data1Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_Data1Column.HeaderText = "Data1";
            this.m_Data1Column.Name = "m_Data1Column";
            this.m_Data1Column.ReadOnly = true;
            this.m_Data1Column.SortMode = DataGridViewColumnSortMode.NotSortable;

            this.m_Data2Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_Data2Column.HeaderText = "Data2";
            this.m_Data2Column.Name = "m_Data2Column";
            this.m_Data2Column.ReadOnly = true;
            this.m_Data2Column.SortMode = DataGridViewColumnSortMode.NotSortable;

            this.m_MaxNFLabel.BackColor = Color.Transparent;
            this.m_MaxNFLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.m_MaxNFLabel.ForeColor = System.Drawing.Color.Red;
            this.m_MaxNFLabel.Location = new System.Drawing.Point(97, 12);
            this.m_MaxNFLabel.Name = "m_MaxNFLabel";
            this.m_MaxNFLabel.Size = new System.Drawing.Size(188, 25);
            this.m_MaxNFLabel.TabIndex = 1;
            this.m_MaxNFLabel.Text = "Max NF:";
            this.m_MaxNFLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.m_AvgNFLabel.BackColor = Color.Transparent;
            this.m_AvgNFLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.m_AvgNFLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(255)))), ((int)(((byte)(102)))));
            this.m_AvgNFLabel.Location = new System.Drawing.Point(285, 12);
            this.m_AvgNFLabel.Name = "m_AvgNFLabel";
            this.m_AvgNFLabel.Size = new System.Drawing.Size(188, 25);
            this.m_AvgNFLabel.TabIndex = 0;
            this.m_AvgNFLabel.Text = "Avg NF:";
            this.m_AvgNFLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.m_MaxToMinLabel.BackColor = Color.Transparent;
            this.m_MaxToMinLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.m_MaxToMinLabel.ForeColor = System.Drawing.Color.Yellow;
            this.m_MaxToMinLabel.Location = new System.Drawing.Point(473, 12);
            this.m_MaxToMinLabel.Name = "m_MaxToMinLabel";
            this.m_MaxToMinLabel.Size = new System.Drawing.Size(188, 25);
            this.m_MaxToMinLabel.TabIndex = 2;
            this.m_MaxToMinLabel.Text = "Max-to-Min:";
            this.m_MaxToMinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.m_MinNFLabel.BackColor = Color.Transparent;
            this.m_MinNFLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.m_MinNFLabel.ForeColor = System.Drawing.Color.Yellow;
            this.m_MinNFLabel.Location = new System.Drawing.Point(661, 12);
            this.m_MinNFLabel.Name = "m_MinNFLabel";
            this.m_MinNFLabel.Size = new System.Drawing.Size(188, 25);
            this.m_MinNFLabel.TabIndex = 3;
            this.m_MinNFLabel.Text = "Min NF:";
            this.m_MinNFLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;


            BackColor = Color.FromKnownColor(KnownColor.ControlText);

            Controls.Add(this.m_AvgNFLabel);
            Controls.Add(this.m_MaxNFLabel);
            Controls.Add(this.m_MaxToMinLabel);
            Controls.Add(this.m_MinNFLabel);
            Controls.Add(this.m_DataGridView);
            Controls.Add(this.m_Graph);
            Controls.Add(this.m_Meter);

            DefaultGraph = m_Graph;
            this.Name = "NoiseFigureStripChartMeterResult";
            this.Size = new Size(752, 533);

            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_Graph, 0);
            this.Controls.SetChildIndex(this.m_Meter, 0);
            this.Controls.SetChildIndex(this.m_DataGridView, 0);
            this.Controls.SetChildIndex(this.m_MaxNFLabel, 0);
            this.Controls.SetChildIndex(this.m_MaxToMinLabel, 0);
            this.Controls.SetChildIndex(this.m_AvgNFLabel, 0);
            this.Controls.SetChildIndex(this.m_MinNFLabel, 0);
            ((System.ComponentModel.ISupportInitialize)this.m_DataGridView).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Subscribes to six parameters; any parameter added here must also be removed in
        /// UnInitializeEvents.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            EventConnectionManager.Add(m_Data1Type, DataTypeChanged);
            EventConnectionManager.Add(m_Data2Type, DataTypeChanged);

            EventConnectionManager.Add(m_YRefValue, AmplitudeParamValueChanged);
            EventConnectionManager.Add(m_YScalePerDiv, AmplitudeParamValueChanged);
            EventConnectionManager.Add(m_DirtyMarker, DirtyMarkerValueChanged);
            EventConnectionManager.Add(m_Themes, OnThemeChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_Data1Type);
            EventConnectionManager.Remove(m_Data2Type);
            EventConnectionManager.Remove(m_YRefValue);
            EventConnectionManager.Remove(m_YScalePerDiv);
            EventConnectionManager.Remove(m_DirtyMarker);
            EventConnectionManager.Remove(m_Themes);
            
        }

        #endregion

        #region methods

        #region event driven methods
        /// <summary>
        /// The handlers ignore sender and args, so calling them with nulls pushes the current Y
        /// range, column headers, table row, dirty marker and theme into the view on activation.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            AmplitudeParamValueChanged(null, null);
            DataTypeChanged(null, null);
            DirtyMarkerValueChanged(null, null);
            OnThemeChanged(null, null);
        }

        /// <summary>
        /// Shows or hides the graph's dirty-marker indicator to match the boolean parameter, on the
        /// UI thread.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(((MethodInvoker)delegate
            {
                m_Graph.DirtyMarker.Visible = m_DirtyMarker.Value;
                m_Graph.Invalidate(false);
            }));
            
        }

        /// <summary>
        /// Retitles the two data columns from the selected enum members and refreshes the table row
        /// at the current table position.
        /// </summary>
        private void DataTypeChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(((MethodInvoker)delegate
            {
                m_DataGridView.Columns[1].HeaderText = m_Data1Type.Members[m_Data1Type.Value].DisplayName;
                m_DataGridView.Columns[2].HeaderText = m_Data2Type.Members[m_Data2Type.Value].DisplayName;

                UpdateMeterResults(m_TablePosition.Value);
            }));
        }

        /// <summary>
        /// The Y range spans ten divisions upward from the reference: ref 0 dB at 2 dB/div gives 0
        /// to 20 dB. The graph and the bar meter get the same range so their scales agree.
        /// </summary>
        private void AmplitudeParamValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(((MethodInvoker)delegate
            {
                double yScalePerDiv = m_YScalePerDiv.Value;
                double yRef = m_YRefValue.Value;
                double yMax;
                double yMin;
                yMax = yRef + yScalePerDiv * 10;
                yMin = yRef;


                m_Graph.SetUpYRange(yMin, yMax);
                m_Meter.SetUpYRange(yMin, yMax);
                m_Graph.YRef.FormatedString = m_YRefValue.FormattedValue;
            }));
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(((MethodInvoker)delegate
            {
                // OnBlack shares the GTCOnBlack branch and OnWhite shares the GTCOnWhite branch.
                // Any other theme value leaves the colors unchanged. Data cell fore colors are not
                // set here because UpdateMeterResults sets them per cell.
                switch ((Themes)m_Themes.Value)
                {
                    case Themes.GTCOnBlack:
                    case Themes.OnBlack:
                        m_MinNFLabel.ForeColor = Color.Yellow;
                        m_MaxNFLabel.ForeColor = Color.Red;
                        m_MaxToMinLabel.ForeColor = Color.Yellow;
                        m_AvgNFLabel.ForeColor = Color.FromArgb(102, 255, 102);
                        m_MinDisplay.TextColor = Color.White;
                        m_MaxDisplay.TextColor = Color.White;
                        m_MaxToMinDisplay.TextColor = Color.White;
                        m_AvgDisplay.TextColor = Color.White;
                        m_FrequencyColumn.DefaultCellStyle.ForeColor = Color.White;
                        m_FrequencyColumn.DefaultCellStyle.BackColor = Color.Black;
                        m_Data1Column.DefaultCellStyle.BackColor = Color.Black;
                        m_Data2Column.DefaultCellStyle.BackColor = Color.Black;
                        m_DataGridView.BackgroundColor = Color.Black;
                        this.BackColor = Color.Black;
                        m_Meter.UpdateThemes(ColorThemes.Type.GTCOnBlack);
                        break;
                    case Themes.HighContrast:
                        m_MinNFLabel.ForeColor = Color.White;
                        m_MaxNFLabel.ForeColor = Color.White;
                        m_MaxToMinLabel.ForeColor = Color.White;
                        m_AvgNFLabel.ForeColor = Color.White;
                        m_MinDisplay.TextColor = Color.White;
                        m_MaxDisplay.TextColor = Color.White;
                        m_MaxToMinDisplay.TextColor = Color.White;
                        m_AvgDisplay.TextColor = Color.White;
                        m_FrequencyColumn.DefaultCellStyle.ForeColor = Color.White;
                        m_FrequencyColumn.DefaultCellStyle.BackColor = Color.Black;
                        m_Data1Column.DefaultCellStyle.BackColor = Color.Black;
                        m_Data2Column.DefaultCellStyle.BackColor = Color.Black;
                        m_DataGridView.BackgroundColor = Color.Black;
                        this.BackColor = Color.Black;
                        m_Meter.UpdateThemes(ColorThemes.Type.HighContrast);
                        break;
                    case Themes.GTCOnWhite:
                    case Themes.OnWhite:
                        m_MinNFLabel.ForeColor = Color.Yellow;
                        m_MaxNFLabel.ForeColor = Color.Red;
                        m_MaxToMinLabel.ForeColor = Color.Yellow;
                        m_AvgNFLabel.ForeColor = Color.FromArgb(102, 255, 102);
                        m_MinDisplay.TextColor = Color.Black;
                        m_MaxDisplay.TextColor = Color.Black;
                        m_MaxToMinDisplay.TextColor = Color.Black;
                        m_AvgDisplay.TextColor = Color.Black;
                        m_FrequencyColumn.DefaultCellStyle.ForeColor = Color.Black;
                        m_FrequencyColumn.DefaultCellStyle.BackColor = Color.White;
                        m_Data1Column.DefaultCellStyle.BackColor = Color.White;
                        m_Data2Column.DefaultCellStyle.BackColor = Color.White;
                        m_DataGridView.BackgroundColor = Color.White;
                        this.BackColor = Color.White;
                        m_Meter.UpdateThemes(ColorThemes.Type.GTCOnWhite);
                        break;
                     case Themes.ColorOnWhite:
                        m_MinNFLabel.ForeColor = Color.Black;
                        m_MaxNFLabel.ForeColor = Color.Black;
                        m_MaxToMinLabel.ForeColor = Color.Black;
                        m_AvgNFLabel.ForeColor = Color.Black;
                        m_MinDisplay.TextColor = Color.Black;
                        m_MaxDisplay.TextColor = Color.Black;
                        m_MaxToMinDisplay.TextColor = Color.Black;
                        m_AvgDisplay.TextColor = Color.Black;
                        m_FrequencyColumn.DefaultCellStyle.ForeColor = Color.Black;
                        m_FrequencyColumn.DefaultCellStyle.BackColor = Color.White;
                        m_Data1Column.DefaultCellStyle.BackColor = Color.White;
                        m_Data2Column.DefaultCellStyle.BackColor = Color.White;
                        m_DataGridView.BackgroundColor = Color.White;
                        this.BackColor = Color.White;
                        m_Meter.UpdateThemes(ColorThemes.Type.ColorOnWhite);
                        break;
                }
            }));
        }

        #endregion

        #region other methods

        /// <summary>
        /// Runs the updates in this order for each new trace. DrawGraphResults overwrites NaN
        /// entries of the caller's array with double.MaxValue, so the statistics are taken before
        /// that happens.
        /// </summary>
        public void DrawResults(double[] trace)
        {
            UpdateDisplayTablePosition();
            UpdateBarResult(trace);
            UpdateMeterResults(m_TablePosition.Value);
            UpdateAnnotationResults(trace);
            DrawGraphResults(trace);
        }

        /// <summary>
        /// Keeps the displayed table position in step with the position used for the data just
        /// drawn.
        /// </summary>
        private void UpdateDisplayTablePosition()
        {
            //display data is updated at the end of a corr - display positions need to be the same
            m_DisplayTablePosition.Value = m_TablePosition.Value;
        }

        private void UpdateBarResult(double[] trace)
        {
            m_Meter.UpdateBarResult(trace);
            m_Meter.Refresh();
        }

        /// <summary>
        /// Entries up to the first negative infinity are plotted. That value marks the end of valid
        /// data, and everything after it is dropped. NaN entries become double.MaxValue. The kept
        /// points are reversed so yPos[0] lands at the right edge. For example, [5, 4, 3, -Inf]
        /// keeps three points and plots y = [3, 4, 5] over x from -2 to 1.
        /// </summary>
        private void DrawGraphResults(double[] yPos)
        {
            this.SafeBeginInvoke(((MethodInvoker)delegate
            {
                int nonInfCount = 0;
                for (int i = 0; i < yPos.Length; ++i)
                {
                    if (double.IsNegativeInfinity(yPos[i]))
                    {
                        break;
                    }
                    if (double.IsNaN(yPos[i]))
                    {
                        yPos[i] = double.MaxValue;
                    }
                    nonInfCount++;
                }

                double[] y = new double[nonInfCount];
                double[] x = new double[nonInfCount];



                for (int i = 0; i < y.Length; ++i)
                {
                    y[i] = yPos[y.Length - i - 1];
                    x[i] = XTrace[i] - 60;
                }

                m_Graph.Traces[0].NumValidPoints = nonInfCount;
                m_Graph.Traces[0].DrawMode = TraceDrawMode.IndividualPoints;
                m_Graph.Traces[0].OnePointLine = false;
                // With n points the trace spans 1-n to 1, so the chart's left end follows the
                // number of valid points.
                double xMin = 1 - nonInfCount;
                double xMax = 1;
                m_Graph.Traces[0].Update(xMin, xMax, y, nonInfCount, nonInfCount);

                m_Graph.Refresh();
                m_Graph.Invalidate();
            }));
        }

        /// <summary>
        /// Fills the table row for a one-based position. Position 0 or below wraps to the last
        /// frequency: with five frequencies, 0 gives index 4 and 3 gives index 2. An index past the
        /// list, an empty list or an empty trace returns early and leaves the row as it was.
        /// </summary>
        private void UpdateMeterResults(int position)
        {
            this.SafeBeginInvoke(((MethodInvoker)delegate
            {
                var dgView = m_FrequencyColumn.DataGridView;

                var traceData1 = m_TraceArray[0].Value.ToArray();
                var traceData2 = m_TraceArray[1].Value.ToArray();
                var freqList = m_FreqList.Value.ToArray();
                double data1Value;
                double data2Value;

                var frequencyPosition = position - 1;

                if (freqList.Length == 0)
                    return;
                if (freqList.Length <= frequencyPosition)
                    return;
                if (frequencyPosition < 0)
                    frequencyPosition = freqList.Length - 1;
                if (traceData1.Length == 0 ||
                    traceData2.Length == 0)
                {
                    return;
                }

                // When this trace's update state is true, the value at the position is used, or
                // NaN if the trace is shorter than the list. When it is false, element 0 is shown
                // whatever the position.
                if (m_TraceUpdateStateArray[0].Value)
                {
                    if (frequencyPosition < traceData1.Length)
                    {
                        data1Value = traceData1[frequencyPosition];
                    }
                    else
                    {
                        data1Value = Double.NaN;
                    }
                }
                else
                {
                    data1Value = traceData1[0];
                }

                if (m_TraceUpdateStateArray[1].Value)
                {
                    if (frequencyPosition < traceData2.Length)
                    {
                        data2Value = traceData2[frequencyPosition];
                    }
                    else
                    {
                        data2Value = Double.NaN;
                    }
                }
                else
                {
                    data2Value = traceData2[0];
                }
                if (freqList.Length != 0)
                {
                    // Shows the frequency as a formatted number followed by its unit string.
                    double freqval = freqList[frequencyPosition];
                    var text = NumericStringFormatter.DoubleToFrequencyString(freqval);
                    text = text + " " + NumericStringFormatter.FreqUnitString(freqval);
                    dgView[0, 0].Value = text;
                }
                else
                {
                    dgView[0, 0].Value = "";
                }
                // Positive infinity and NaN show "==" in the error color, negative infinity shows
                // "---", and any finite value shows three decimals; column 2 below follows the
                // same rules.
                if (Double.IsPositiveInfinity(data1Value) || Double.IsNaN(data1Value))
                {
                    dgView[1, 0].Value = "==";
                    dgView[1, 0].Style.ForeColor = NFNumericResultsColorUtil.GetErrorColor(DataDictionary, 1);
                }
                else if (Double.IsNegativeInfinity(data1Value))
                {
                    dgView[1, 0].Value = "---";
                    dgView[1, 0].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 1);
                }
                else
                {
                    dgView[1, 0].Value = String.Format("{0:F3}", data1Value);
                    dgView[1, 0].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 1);
                }
                if (Double.IsPositiveInfinity(data2Value) || Double.IsNaN(data2Value))
                {
                    dgView[2, 0].Value = "==";
                    dgView[2, 0].Style.ForeColor = NFNumericResultsColorUtil.GetErrorColor(DataDictionary, 2);
                }
                else if (Double.IsNegativeInfinity(data2Value))
                {
                    dgView[2, 0].Value = "---";
                    dgView[2, 0].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 2);
                }
                else
                {
                    dgView[2, 0].Value = String.Format("{0:F3}", data2Value);
                    dgView[2, 0].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 2);
                }
                // Recomputes the row height after the text changes, then repaints the grid.
                m_DataGridView.AutoResizeRow(0);
                m_DataGridView.Invalidate();
            }));
        }

        /// <summary>
        /// Min and max skip NaN; min also skips negative infinity, and max also skips
        /// double.MaxValue. The average sums every entry that is neither NaN nor negative infinity
        /// and becomes NaN if any NaN appears. For [2, 3, -Inf, 1] this gives max 3, min 1,
        /// max-to-min 2 and average 2.
        /// </summary>
        private void UpdateAnnotationResults(double[] trace)
        {
            if (trace == null || trace.Length == 0)
            {
                return;
            }
            double maxValue = double.MinValue;
            double minValue = double.MaxValue;
            bool foundNaN = false;
            double sum = 0;
            int count = 0;
            for (int i = 0; i < trace.Length; ++i)
            {
                if (!foundNaN)
                {
                    if (!(double.IsNegativeInfinity(trace[i]) || double.IsNaN(trace[i])))
                    {
                        sum += trace[i];
                        count++;
                    }
                    else if (double.IsNaN(trace[i]))
                    {
                        foundNaN = true;
                    }
                }
                if ((trace[i] < minValue && !(double.IsNegativeInfinity(trace[i]))) || double.IsNaN(minValue))
                {
                    minValue = trace[i];
                }
                if ((trace[i] > maxValue && trace[i] != double.MaxValue) || double.IsNaN(maxValue))
                {
                    maxValue = trace[i];
                }
            }

            // If the sentinels were never replaced, no usable value was found, so all four
            // statistics become NaN and show "---".
            if (maxValue == double.MinValue || minValue == double.MaxValue)
            {
                m_MaxValue = double.NaN;
                m_MinValue = double.NaN;
                m_AvgValue = double.NaN;
                m_MaxToMinValue = double.NaN;
            }
            else
            {
                m_MaxValue = maxValue;
                m_MinValue = minValue;
                m_MaxToMinValue = m_MaxValue - m_MinValue;
                // A NaN anywhere makes the average NaN, though min and max still come from the
                // other entries.
                if (!foundNaN)
                {
                    m_AvgValue = sum / count;
                }
                else
                {
                    m_AvgValue = double.NaN;
                }
            }

            SetTextDisplayValue(m_MinDisplay, m_MinValue, !double.IsNaN(m_MinValue));
            SetTextDisplayValue(m_MaxDisplay, m_MaxValue, !double.IsNaN(m_MaxValue));
            SetTextDisplayValue(m_MaxToMinDisplay, m_MaxToMinValue, !double.IsNaN(m_MaxToMinValue));
            SetTextDisplayValue(m_AvgDisplay, m_AvgValue, !double.IsNaN(m_AvgValue));
        }

        /// <summary>
        /// Called on each paint; the readouts are drawn directly onto the control using their
        /// label's font, and the labels follow the annotation flag.
        /// </summary>
        private void UpdateTexts(Graphics g)
        {
            if (m_MinDisplay != null)
                m_MinDisplay.DrawString(g, m_MinNFLabel.Font, m_MinNFLabel.Font, m_ShowAnnot);
            if (m_MaxDisplay != null)
                m_MaxDisplay.DrawString(g, m_MaxNFLabel.Font, m_MaxNFLabel.Font, m_ShowAnnot);
            if (m_MaxToMinDisplay != null)
                m_MaxToMinDisplay.DrawString(g, m_MaxToMinLabel.Font, m_MaxToMinLabel.Font, m_ShowAnnot);
            if (m_AvgDisplay != null)
                m_AvgDisplay.DrawString(g, m_AvgNFLabel.Font, m_AvgNFLabel.Font, m_ShowAnnot);
            m_MaxNFLabel.Visible = m_ShowAnnot;
            m_AvgNFLabel.Visible = m_ShowAnnot;
            m_MinNFLabel.Visible = m_ShowAnnot;
            m_MaxToMinLabel.Visible = m_ShowAnnot;
        }

        /// <summary>
        /// Splits the width right of x = 97 into four equal label slots. At width 752 each slot is
        /// 163 pixels, giving Avg at 260, Max-to-Min at 423 and Min at 586. Each readout starts a
        /// fixed offset past its label text.
        /// </summary>
        private void ResizeTexts()
        {
            var totalWidth = this.Width - 97;
            var startPos = 97;
            var width = totalWidth / 4;
            m_MaxNFLabel.Width = width;
            m_AvgNFLabel.Width = width;
            m_MaxToMinLabel.Width = width;
            m_MinNFLabel.Width = width - 3;
            m_AvgNFLabel.Location = new Point(startPos + width, 12);
            m_MaxToMinLabel.Location = new Point(startPos + 2 * width, 12);
            m_MinNFLabel.Location = new Point(startPos + 3 * width, 12);

            m_MaxDisplay.DrawArea = new Rectangle(m_MaxNFLabel.Location.X + 62, 14, 100, m_AvgDisplay.Height);
            m_AvgDisplay.DrawArea = new Rectangle(m_AvgNFLabel.Location.X + 61, 14, 100, m_AvgDisplay.Height);
            m_MaxToMinDisplay.DrawArea = new Rectangle(m_MaxToMinLabel.Location.X + 91, 14, 100, m_AvgDisplay.Height);
            m_MinDisplay.DrawArea = new Rectangle(m_MinNFLabel.Location.X + 60, 14, 100, m_AvgDisplay.Height);

        }

        /// <summary>
        /// UseExternalFormat true means the display is showing the "---" placeholder. The display
        /// is rewritten and the control repainted only when the valid/placeholder state or the
        /// value changes. NaN never equals the stored value, so an invalid value always repaints.
        /// </summary>
        private void SetTextDisplayValue(TextDisplay t, double d, bool valid)
        {
            this.SafeBeginInvoke(((MethodInvoker)delegate
            {
                // Only update the display if the value differs from the current content
                if (((valid != !t.UseExternalFormat) || d != t.Value) )
                {

                    if (valid)
                    {
                        t.UseExternalFormat = false;
                        t.Value = d;
                    }
                    else
                    {
                        t.UseExternalFormat = true;
                        t.FormatedString = "---";

                    }
                    Invalidate(false);
                }
            }));
        }

        #endregion

        #region layout

        /// <summary>
        /// The meter sits 90 pixels from the right edge and the graph is 1.25 meter widths narrower
        /// than the control: at width 752 the meter starts at 662 and the graph is 652 wide.
        /// Copying the graph's bottom margin to the meter keeps their Y scales level.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_Meter.Location = new Point(this.Width - 90, 3);
            m_Meter.Size = new Size(80, this.Height - 65);
            m_Graph.Size = new Size(this.Width - (int)(this.m_Meter.Width * 1.25), this.Height - 65);
            m_Meter.Graticule.YMarginBottom = m_Graph.Graticule.YMarginBottom;
            ResizeAndLocateDataGrid();
            ResizeTexts();
        }

        /// <summary>
        /// The statistic readouts are not child controls, so they are redrawn over the base
        /// painting each time.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            UpdateTexts(e.Graphics);
        }

        /// <summary>
        /// Hiding annotation also hides the frequency column and the headers and shrinks the table
        /// from 95 to 45 pixels high; the labels and readouts follow on the next paint.
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            set
            {
                m_ShowAnnot = value;
                base.ScreenAnnotationVisible = value;
                m_Meter.AnnotationOn = value;
                m_DataGridView.Columns[0].Visible = value;
                m_DataGridView.ColumnHeadersVisible = value;
                ResizeAndLocateDataGrid();
            }
        }
        /// <summary>
        /// Keeps the table the full width less a 3-pixel margin and pins it 3 pixels above the
        /// bottom edge.
        /// </summary>
        private void ResizeAndLocateDataGrid()
        {
            m_DataGridView.Size = m_ShowAnnot ? new Size(Width - 6, 95) : new Size(Width - 6, 45);
            m_DataGridView.Location = new Point(3, Height - m_DataGridView.Height - 3);
        }

        #endregion

        /// <summary>
        /// Releases the graph's trace resources; the graph itself stays usable only as far as its
        /// own code allows.
        /// </summary>
        public void ReleaseResources()
        {
            m_Graph.Traces.ReleaseResources();
        }

        #endregion
    }

}
