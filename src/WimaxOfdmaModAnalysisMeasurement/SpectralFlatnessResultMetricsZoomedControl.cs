/*
 * Fills a zoomed spectral-flatness metrics view with a mean-power and bandwidth label, an IQ
 * offset value with its pass/fail indicator, and two result tables, absolute and differential.
 * Each table has six ranges of two rows. The constructor builds the child metrics control and
 * creates the 24 table rows once; later draws overwrite those rows in place. DrawResults sets
 * colors and labels, then calls UpdateSpectralFlatnessResultTable, which picks setup lists for the
 * active mode and slices one flat float result list into cells, P/F flags and cell colors.
 * ControlActivate and ControlInactivate attach and detach a DirtyMarker listener that shows or
 * hides the dirty-marker overlay.
 */
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.GpsaEngine;
using System.Data;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class SpectralFlatnessResultMetricsZoomedControl : ResultControl
    {
        #region Variables
        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Measurement passed to the constructor; its DataDictionary is handed to the base class.
        /// </summary>
        private IMeasurement m_ParentMeas;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        /// <summary>
        /// Theme passed to PassFailIndicator each time a pass or fail color or the IQ offset
        /// indicator is chosen.
        /// </summary>
        private Themes m_DisplayTheme;
        /// <summary>
        /// Child control created in InitializeComponent that owns both data tables, both grids and
        /// the labels this class writes to.
        /// </summary>
        private SpectralFlatnessResultMetricsZoomed _spectralFlatnessResultMetricsZoomed;
        /// <summary>
        /// Built once in the constructor, so ControlActivate and ControlInactivate add and remove
        /// the same delegate.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;
        #endregion

        #region Constructor
        public SpectralFlatnessResultMetricsZoomedControl(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
            : base(parent.DataDictionary)
        {
            // Must run before the row loop, because the loop uses the tables of the child control
            // created here.
            InitializeComponent();

            // 12 rows per table, two for each of six ranges. UpdateSpectralFlatnessResultTable
            // reads Rows[i * 2 + 1] up to index 11 and never adds rows, so fewer rows here would
            // make that lookup fail.
            for (int i = 0; i < 12; i++)
            {
                _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataTable.Rows.Add(_spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataTable.NewRow());
                _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataTable.Rows.Add(_spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataTable.NewRow());
            }

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            // The child metrics control becomes the base class's default metrics view, and no
            // default graph is set.
            DefaultMetrics = _spectralFlatnessResultMetricsZoomed;
            DefaultGraph = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 

        /// <summary>
        /// Redraws the whole view from the current DataDictionary values. Colors are applied first
        /// because the table update reads MetricsTextColor for the enabled start-index cells.
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();

            // The text is the formatted average total power, then " / ", then the formatted
            // nominal bandwidth, both taken from the dictionary at draw time.
            _spectralFlatnessResultMetricsZoomed.MeanPowerBand.Text = Utilities.GetFormattedValue(DataDictionary, "ResTotalPowerAvg") + " / " +
                                                                      Utilities.GetFormattedValue(DataDictionary, "WimaxOfdmaNominalBW");
            _spectralFlatnessResultMetricsZoomed.IqOffset.Text = Utilities.GetFormattedValue(DataDictionary, "ResIqOffsetAvg");

            UpdateSpectralFlatnessResultTable(); // This statement needs to executed after changing themes as the drawing depends upon it

            // The IQ offset limit result is read fresh on every draw and cast to LimitTestResult
            // for the indicator.
            IEnumParameter enumParam = DataDictionary.SafeGet<IEnumParameter>("LimitTestIqOffset");

            PassFailIndicator.Update(_spectralFlatnessResultMetricsZoomed.IqOffsetTest, (LimitTestResult)enumParam.Value, m_DisplayTheme);

            // Requests a repaint so the new label, table and indicator values are drawn.
            Invalidate();
        }
        #region Private Methods
        /// <summary>
        /// Copies the child control's MetricsTextColor and MetricsBackColor onto both the child and
        /// this host control, so the two surfaces match. With the designer values that is white
        /// text on black.
        /// </summary>
        private void UpdateColors()
        {
            _spectralFlatnessResultMetricsZoomed.ForeColor = _spectralFlatnessResultMetricsZoomed.MetricsTextColor;
            this.ForeColor = _spectralFlatnessResultMetricsZoomed.MetricsTextColor;

            _spectralFlatnessResultMetricsZoomed.BackColor = _spectralFlatnessResultMetricsZoomed.MetricsBackColor;
            this.BackColor = _spectralFlatnessResultMetricsZoomed.MetricsBackColor;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._spectralFlatnessResultMetricsZoomed = new Agilent.SA.Graph.SpectralFlatnessResultMetricsZoomed();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(864, 392);
            // 
            // _spectralFlatnessResultMetricsZoomed
            // 
            this._spectralFlatnessResultMetricsZoomed.AnnotationOn = true;
            this._spectralFlatnessResultMetricsZoomed.BackColor = System.Drawing.Color.Transparent;
            this._spectralFlatnessResultMetricsZoomed.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F, System.Drawing.FontStyle.Regular);
            this._spectralFlatnessResultMetricsZoomed.Dock = System.Windows.Forms.DockStyle.Fill;
            this._spectralFlatnessResultMetricsZoomed.Location = new System.Drawing.Point(0, 0);
            this._spectralFlatnessResultMetricsZoomed.MetricsAquaColor = System.Drawing.Color.Aqua;
            this._spectralFlatnessResultMetricsZoomed.MetricsBackColor = System.Drawing.Color.Black;
            this._spectralFlatnessResultMetricsZoomed.MetricsRedColor = System.Drawing.Color.Red;
            this._spectralFlatnessResultMetricsZoomed.MetricsTextColor = System.Drawing.Color.White;
            this._spectralFlatnessResultMetricsZoomed.MetricsWhiteColor = System.Drawing.Color.White;
            this._spectralFlatnessResultMetricsZoomed.MetricsYellowColor = System.Drawing.Color.Yellow;
            this._spectralFlatnessResultMetricsZoomed.Name = "_spectralFlatnessResultMetricsZoomed";
            this._spectralFlatnessResultMetricsZoomed.Size = new System.Drawing.Size(864, 392);
            this._spectralFlatnessResultMetricsZoomed.TabIndex = 1;
            this._spectralFlatnessResultMetricsZoomed.Theme = Agilent.SA.Types.Themes.Colorful;
            // 
            // SpectralFlatnessResultMetricsZoomedControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this._spectralFlatnessResultMetricsZoomed);
            this.Name = "SpectralFlatnessResultMetricsZoomedControl";
            this.Size = new System.Drawing.Size(864, 392);
            this.Controls.SetChildIndex(this._spectralFlatnessResultMetricsZoomed, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion
        #region IControl members
        /// <summary>
        /// Subscribes to DirtyMarker changes, then calls the handler once so the overlay matches
        /// the parameter's current value at once instead of waiting for the next change.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter param = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            param.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Undoes ControlActivate by removing the stored handler from the same DirtyMarker
        /// parameter.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter param = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            param.AfterValueChanged -= m_dirtyMarkerHandler;
        }

        /// <summary>
        /// Raised by the parameter, or called directly from ControlActivate with this control as
        /// sender.
        /// </summary>
        void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The work runs inside the SafeBeginInvoke delegate, so the parameter is read when the
            // delegate runs, not when the event was raised.
            this.SafeBeginInvoke(delegate
            {
                IBooleanParameter param = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
                _spectralFlatnessResultMetricsZoomed.DirtyMarker.Visible = param.Value;
                // Invalidate(false) repaints the child control without asking its child controls
                // to repaint.
                _spectralFlatnessResultMetricsZoomed.Invalidate(false);
            });
        }
        #endregion

        /// <summary>
        /// Gives callers direct access to the child metrics control, including its tables and
        /// grids.
        /// </summary>
        public SpectralFlatnessResultMetricsZoomed ResultMetrics
        {
            get
            {
                return _spectralFlatnessResultMetricsZoomed;
            }
        }

        /// <summary>
        /// Rewrites both tables in place. Setup lists choose which of the six ranges are enabled
        /// and what their sub-carrier bounds are. Measured values come from one flat float list:
        /// the absolute block first, then the differential block.
        /// </summary>
        private void UpdateSpectralFlatnessResultTable()
        {
            int modID;
            // modID picks which entry of each setup list array applies: 0 when Utilities.IsBase
            // reports true, 1 otherwise. Every setup list below is indexed with it.
            if (Utilities.IsBase(DataDictionary))
            {
                modID = 0;
            }
            else
            {
                modID = 1;
            }

            // Element 21 of the MeasReadFetch array holds every value shown in both tables. The
            // absolute block uses indices 0 to 95 (6 ranges of 16). The differential block uses
            // indices 96 to 167 (6 ranges of 12).
            SAListParameter<Single> listParam = DataDictionary.SafeGet<SAListParameterArray<Single>>("MeasReadFetch")[21];
            IListParameterArray absSpecFlatnessTableState = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecState");
            IListParameterArray absSpecFlatnessTableStartIndex = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecStartSubCarrier");
            IListParameterArray absSpecFlatnessTableStopIndex = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecStopSubCarrier");
            IListParameterArray absSpecFlatnessTableSide = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecSide");
            IListParameterArray absSpecFlatnessTableUseUpperMask = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskState");
            IListParameterArray absSpecFlatnessTableUseLowerMask = DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskState");

            IListParameter absSpecFlatnessTableState_val = absSpecFlatnessTableState[modID];
            IListParameter absSpecFlatnessTableStartIndex_val = absSpecFlatnessTableStartIndex[modID];
            IListParameter absSpecFlatnessTableStopIndex_val = absSpecFlatnessTableStopIndex[modID];
            IListParameter absSpecFlatnessTableSide_val = absSpecFlatnessTableSide[modID];
            IListParameter absSpecFlatnessTableUseUpperMask_val = absSpecFlatnessTableUseUpperMask[modID];
            IListParameter absSpecFlatnessTableUseLowerMask_val = absSpecFlatnessTableUseLowerMask[modID];

            // The DataTable holds the cell values and the matching DataGridView holds per-cell
            // styles. Both are addressed by the same row index, so this relies on the grid showing
            // the table rows in table order.
            DataTable absSpecFlatnessResultTable = _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataTable;

            // Range i owns table rows 2i and 2i+1 and result values i*16 to i*16+15. For i = 2
            // that is rows 4 and 5 and values 32 to 47.
            for (int i = 0; i < 6; ++i)
            {
                DataRow absSpecror_row1 = absSpecFlatnessResultTable.Rows[i * 2];
                DataRow absSpecror_row2 = absSpecFlatnessResultTable.Rows[i * 2 + 1];
                // The enabled flag for range i comes from the state list for the active mode; a
                // disabled range takes the else branch, which clears the row.
                if (Convert.ToBoolean(absSpecFlatnessTableState_val.Value[i]))
                {
                    // Resets the start-index color to normal text, undoing the gray set when this
                    // range was disabled on an earlier draw.
                    _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataGridView.Rows[i * 2].Cells["StartIndex"].Style.ForeColor = _spectralFlatnessResultMetricsZoomed.MetricsTextColor;

                    // Only the first row of each pair gets StartIndex and StopIndex. The second
                    // row's StartIndex and StopIndex are never written in this method.
                    absSpecror_row1["StartIndex"] = Convert.ToInt32(absSpecFlatnessTableStartIndex_val.Value[i]);

                    absSpecror_row1["StopIndex"] = Convert.ToInt32(absSpecFlatnessTableStopIndex_val.Value[i]);

                    absSpecror_row1["ItemKeys"] = "Max Pt to Upper Lim";

                    // First row, lower side, takes offsets 0 to 3: dBm, dBc, distance to limit,
                    // index. For i = 2 the dBm value is value 32.
                    absSpecror_row1["LowerOffsetPowerIndBm"] = Convert.ToDouble(listParam.Value[i * 16]);

                    absSpecror_row1["LowerOffsetPowerIndBc"] = Convert.ToDouble(listParam.Value[i * 16 + 1]);

                    double lowerOffsetPowerToLimit = Convert.ToDouble(listParam.Value[i * 16 + 2]);

                    absSpecror_row1["LowerOffsetPowerToLimit"] = lowerOffsetPowerToLimit;
                    // The first row reports the maximum point against the upper limit, so it
                    // passes only when the distance is below zero. A value of exactly 0 gives "F".
                    if (lowerOffsetPowerToLimit < 0)
                    {
                        absSpecror_row1["LowerOffsetPowerPassFail"] = "P";
                        _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataGridView.Rows[i * 2].Cells["LowerOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetPassColor(m_DisplayTheme);
                    }
                    else
                    {
                        absSpecror_row1["LowerOffsetPowerPassFail"] = "F";
                        _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataGridView.Rows[i * 2].Cells["LowerOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetFailColor(m_DisplayTheme);
                    }

                    absSpecror_row1["LowerOffsetPowerIndex"] = Convert.ToInt32(listParam.Value[i * 16 + 3]);

                    // First row, upper side, takes offsets 8 to 11. For i = 2 the upper distance
                    // to limit is value 42.
                    absSpecror_row1["UpperOffsetPowerIndBm"] = Convert.ToDouble(listParam.Value[i * 16 + 8]);

                    absSpecror_row1["UpperOffsetPowerIndBc"] = Convert.ToDouble(listParam.Value[i * 16 + 9]);

                    double upperOffsetPowerToLimit = Convert.ToDouble(listParam.Value[i * 16 + 10]);
                    absSpecror_row1["UpperOffsetPowerToLimit"] = upperOffsetPowerToLimit;
                    if (upperOffsetPowerToLimit < 0)
                    {
                        absSpecror_row1["UpperOffsetPowerPassFail"] = "P";
                        _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataGridView.Rows[i * 2].Cells["UpperOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetPassColor(m_DisplayTheme);
                    }
                    else
                    {
                        absSpecror_row1["UpperOffsetPowerPassFail"] = "F";
                        _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataGridView.Rows[i * 2].Cells["UpperOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetFailColor(m_DisplayTheme);
                    }

                    absSpecror_row1["UpperOffsetPowerIndex"] = Convert.ToInt32(listParam.Value[i * 16 + 11]);

                    // Second row takes offsets 4 to 7 for the lower side and 12 to 15 for the
                    // upper side.
                    absSpecror_row2["ItemKeys"] = "Min Pt to Lower Lim";

                    absSpecror_row2["LowerOffsetPowerIndBm"] = Convert.ToDouble(listParam.Value[i * 16 + 4]);

                    absSpecror_row2["LowerOffsetPowerIndBc"] = Convert.ToDouble(listParam.Value[i * 16 + 5]);

                    lowerOffsetPowerToLimit = Convert.ToDouble(listParam.Value[i * 16 + 6]);
                    // The test is reversed from the first row. The minimum point against the lower
                    // limit passes when the distance is zero or above, so 0 gives "P" here.
                    if (lowerOffsetPowerToLimit >= 0)
                    {
                        absSpecror_row2["LowerOffsetPowerPassFail"] = "P";
                        _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataGridView.Rows[i * 2 + 1].Cells["LowerOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetPassColor(m_DisplayTheme);
                    }
                    else
                    {
                        absSpecror_row2["LowerOffsetPowerPassFail"] = "F";
                        _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataGridView.Rows[i * 2 + 1].Cells["LowerOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetFailColor(m_DisplayTheme);
                    }
                    // Writing the distance after the P/F cell gives the same result as writing it
                    // first; the order of these assignments has no effect.
                    absSpecror_row2["LowerOffsetPowerToLimit"] = lowerOffsetPowerToLimit;

                    absSpecror_row2["LowerOffsetPowerIndex"] = Convert.ToInt32(listParam.Value[i * 16 + 7]);

                    absSpecror_row2["UpperOffsetPowerIndBm"] = Convert.ToDouble(listParam.Value[i * 16 + 12]);

                    absSpecror_row2["UpperOffsetPowerIndBc"] = Convert.ToDouble(listParam.Value[i * 16 + 13]);

                    upperOffsetPowerToLimit = Convert.ToDouble(listParam.Value[i * 16 + 14]);

                    absSpecror_row2["UpperOffsetPowerToLimit"] = upperOffsetPowerToLimit;
                    // Same reversed test as the lower side: a distance of zero or above passes.
                    if (upperOffsetPowerToLimit >= 0)
                    {
                        absSpecror_row2["UpperOffsetPowerPassFail"] = "P";
                        _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataGridView.Rows[i * 2 + 1].Cells["UpperOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetPassColor(m_DisplayTheme);
                    }
                    else
                    {
                        absSpecror_row2["UpperOffsetPowerPassFail"] = "F";
                        _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataGridView.Rows[i * 2 + 1].Cells["UpperOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetFailColor(m_DisplayTheme);
                    }
                    absSpecror_row2["UpperOffsetPowerIndex"] = Convert.ToInt32(listParam.Value[i * 16 + 15]);
                }
                else
                {
                    // A disabled range shows only a gray letter label in its first row; every
                    // other cell of both rows is set to DBNull.
                    _spectralFlatnessResultMetricsZoomed.AbsSpecFlatnessDataGridView.Rows[i * 2].Cells["StartIndex"].Style.ForeColor = System.Drawing.Color.Gray;

                    // 'A' + i gives the letter for the range, so ranges 0 to 5 show "A" to "F".
                    // For example, i = 3 shows "D".
                    absSpecror_row1["StartIndex"] = Convert.ToChar('A' + i).ToString();

                    absSpecror_row1["StopIndex"] = DBNull.Value;

                    absSpecror_row1["ItemKeys"] = DBNull.Value;

                    absSpecror_row1["LowerOffsetPowerIndBm"] = DBNull.Value;

                    absSpecror_row1["LowerOffsetPowerIndBc"] = DBNull.Value;

                    absSpecror_row1["LowerOffsetPowerToLimit"] = DBNull.Value;

                    absSpecror_row1["LowerOffsetPowerPassFail"] = DBNull.Value;

                    absSpecror_row1["LowerOffsetPowerIndex"] = DBNull.Value;

                    absSpecror_row1["UpperOffsetPowerIndBm"] = DBNull.Value;

                    absSpecror_row1["UpperOffsetPowerIndBc"] = DBNull.Value;

                    absSpecror_row1["UpperOffsetPowerToLimit"] = DBNull.Value;

                    absSpecror_row1["UpperOffsetPowerPassFail"] = DBNull.Value;

                    absSpecror_row1["UpperOffsetPowerIndex"] = DBNull.Value;

                    absSpecror_row2["ItemKeys"] = DBNull.Value;

                    absSpecror_row2["LowerOffsetPowerIndBm"] = DBNull.Value;

                    absSpecror_row2["LowerOffsetPowerIndBc"] = DBNull.Value;

                    absSpecror_row2["LowerOffsetPowerToLimit"] = DBNull.Value;

                    absSpecror_row2["LowerOffsetPowerPassFail"] = DBNull.Value;

                    absSpecror_row2["LowerOffsetPowerIndex"] = DBNull.Value;

                    absSpecror_row2["UpperOffsetPowerIndBm"] = DBNull.Value;

                    absSpecror_row2["UpperOffsetPowerIndBc"] = DBNull.Value;

                    absSpecror_row2["UpperOffsetPowerToLimit"] = DBNull.Value;

                    absSpecror_row2["UpperOffsetPowerPassFail"] = DBNull.Value;

                    absSpecror_row2["UpperOffsetPowerIndex"] = DBNull.Value;
                }
            }

            // The differential setup lists are read the same way and with the same modID as the
            // absolute ones.
            IListParameterArray diffSpecFlatnessTableState = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecState");
            IListParameterArray diffSpecFlatnessTableStartIndex = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecStartSubCarrier");
            IListParameterArray diffSpecFlatnessTableStopIndex = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecStopSubCarrier");
            IListParameterArray diffSpecFlatnessTableUseUpperMask = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskState");
            IListParameterArray diffSpecFlatnessTableUseLowerMask = DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskState");

            IListParameter diffSpecFlatnessTableState_val = diffSpecFlatnessTableState[modID];
            IListParameter diffSpecFlatnessTableStartIndex_val = diffSpecFlatnessTableStartIndex[modID];
            IListParameter diffSpecFlatnessTableStopIndex_val = diffSpecFlatnessTableStopIndex[modID];
            IListParameter diffSpecFlatnessTableUseUpperMask_val = diffSpecFlatnessTableUseUpperMask[modID];
            IListParameter diffSpecFlatnessTableUseLowerMask_val = diffSpecFlatnessTableUseLowerMask[modID];

            DataTable diffSpecFlatnessResultTable = _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataTable;

            // Range i here owns the same row pair, 2i and 2i+1, and result values 96 + i*12 to 96
            // + i*12 + 11. For i = 1 that is values 108 to 119.
            for (int i = 0; i < 6; ++i)
            {
                DataRow diffSpecFlatnessrow1 = diffSpecFlatnessResultTable.Rows[i * 2];
                DataRow diffSpecFlatnessrow2 = diffSpecFlatnessResultTable.Rows[i * 2 + 1];
                if (Convert.ToBoolean(diffSpecFlatnessTableState_val.Value[i]))
                {
                    // Resets the start-index color to normal text, undoing the gray set when this
                    // range was disabled on an earlier draw.
                    _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataGridView.Rows[i * 2].Cells["StartIndex"].Style.ForeColor = _spectralFlatnessResultMetricsZoomed.MetricsTextColor;

                    diffSpecFlatnessrow1["StartIndex"] = Convert.ToInt32(diffSpecFlatnessTableStartIndex_val.Value[i]);

                    diffSpecFlatnessrow1["StopIndex"] = Convert.ToInt32(diffSpecFlatnessTableStopIndex_val.Value[i]);

                    diffSpecFlatnessrow1["ItemKeys"] = "Max Pt to Upper Lim";

                    // The differential block has no dBm values, so both dBm cells in both rows are
                    // always cleared, even for an enabled range.
                    diffSpecFlatnessrow1["LowerOffsetPowerIndBm"] = DBNull.Value;

                    // First row, lower side, takes offsets 0 to 2: dBc, distance to limit, index.
                    // For i = 1 the dBc value is value 108.
                    diffSpecFlatnessrow1["LowerOffsetPowerIndBc"] = Convert.ToDouble(listParam.Value[(6 * 16) + i * 12]);

                    double lowerOffsetPowerToLimit = Convert.ToDouble(listParam.Value[(6 * 16) + i * 12 + 1]);
                    diffSpecFlatnessrow1["LowerOffsetPowerToLimit"] = lowerOffsetPowerToLimit;
                    // As in the absolute table, the first row passes only on a negative distance;
                    // 0 gives "F".
                    if (lowerOffsetPowerToLimit < 0)
                    {
                        diffSpecFlatnessrow1["LowerOffsetPowerPassFail"] = "P";
                        _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataGridView.Rows[i * 2].Cells["LowerOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetPassColor(m_DisplayTheme);
                    }
                    else
                    {
                        diffSpecFlatnessrow1["LowerOffsetPowerPassFail"] = "F";
                        _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataGridView.Rows[i * 2].Cells["LowerOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetFailColor(m_DisplayTheme);
                    }

                    diffSpecFlatnessrow1["LowerOffsetPowerIndex"] = Convert.ToInt32(listParam.Value[(6 * 16) + i * 12 + 2]);

                    diffSpecFlatnessrow1["UpperOffsetPowerIndBm"] = DBNull.Value;

                    // First row, upper side, takes offsets 6 to 8. For i = 1 the upper distance to
                    // limit is value 115.
                    diffSpecFlatnessrow1["UpperOffsetPowerIndBc"] = Convert.ToDouble(listParam.Value[(6 * 16) + i * 12 + 6]);

                    double upperOffsetPowerToLimit = Convert.ToDouble(listParam.Value[(6 * 16) + i * 12 + 7]);
                    diffSpecFlatnessrow1["UpperOffsetPowerToLimit"] = upperOffsetPowerToLimit;
                    if (upperOffsetPowerToLimit < 0)
                    {
                        diffSpecFlatnessrow1["UpperOffsetPowerPassFail"] = "P";
                        _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataGridView.Rows[i * 2].Cells["UpperOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetPassColor(m_DisplayTheme);
                    }
                    else
                    {
                        diffSpecFlatnessrow1["UpperOffsetPowerPassFail"] = "F";
                        _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataGridView.Rows[i * 2].Cells["UpperOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetFailColor(m_DisplayTheme);
                    }

                    diffSpecFlatnessrow1["UpperOffsetPowerIndex"] = Convert.ToInt32(listParam.Value[(6 * 16) + i * 12 + 8]);


                    // Second row takes offsets 3 to 5 for the lower side and 9 to 11 for the upper
                    // side.
                    diffSpecFlatnessrow2["ItemKeys"] = "Min Pt to Lower Lim";

                    diffSpecFlatnessrow2["LowerOffsetPowerIndBm"] = DBNull.Value;

                    diffSpecFlatnessrow2["LowerOffsetPowerIndBc"] = Convert.ToDouble(listParam.Value[(6 * 16) + i * 12 + 3]);

                    lowerOffsetPowerToLimit = Convert.ToDouble(listParam.Value[(6 * 16) + i * 12 + 4]);
                    diffSpecFlatnessrow2["LowerOffsetPowerToLimit"] = lowerOffsetPowerToLimit;
                    // Second-row tests pass on a distance of zero or above, matching the absolute
                    // table's second row.
                    if (lowerOffsetPowerToLimit >= 0)
                    {
                        diffSpecFlatnessrow2["LowerOffsetPowerPassFail"] = "P";
                        _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataGridView.Rows[i * 2 + 1].Cells["LowerOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetPassColor(m_DisplayTheme);
                    }
                    else
                    {
                        diffSpecFlatnessrow2["LowerOffsetPowerPassFail"] = "F";
                        _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataGridView.Rows[i * 2 + 1].Cells["LowerOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetFailColor(m_DisplayTheme);
                    }

                    diffSpecFlatnessrow2["LowerOffsetPowerIndex"] = Convert.ToInt32(listParam.Value[(6 * 16) + i * 12 + 5]);

                    diffSpecFlatnessrow2["UpperOffsetPowerIndBm"] = DBNull.Value;

                    diffSpecFlatnessrow2["UpperOffsetPowerIndBc"] = Convert.ToDouble(listParam.Value[(6 * 16) + i * 12 + 9]);

                    upperOffsetPowerToLimit = Convert.ToDouble(listParam.Value[(6 * 16) + i * 12 + 10]);
                    diffSpecFlatnessrow2["UpperOffsetPowerToLimit"] = upperOffsetPowerToLimit;
                    if (upperOffsetPowerToLimit >= 0)
                    {
                        diffSpecFlatnessrow2["UpperOffsetPowerPassFail"] = "P";
                        _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataGridView.Rows[i * 2 + 1].Cells["UpperOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetPassColor(m_DisplayTheme);
                    }
                    else
                    {
                        diffSpecFlatnessrow2["UpperOffsetPowerPassFail"] = "F";
                        _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataGridView.Rows[i * 2 + 1].Cells["UpperOffsetPowerPassFail"].Style.ForeColor = PassFailIndicator.GetFailColor(m_DisplayTheme);
                    }

                    // For i = 5 this reads value 96 + 60 + 11 = 167, the highest index read from
                    // the result list.
                    diffSpecFlatnessrow2["UpperOffsetPowerIndex"] = Convert.ToInt32(listParam.Value[(6 * 16) + i * 12 + 11]);
                }
                else
                {
                    // Same disabled layout as the absolute table: a gray letter label "A" to "F",
                    // with every other cell set to DBNull.
                    _spectralFlatnessResultMetricsZoomed.DiffSpecFlatnessDataGridView.Rows[i * 2].Cells["StartIndex"].Style.ForeColor = System.Drawing.Color.Gray;

                    diffSpecFlatnessrow1["StartIndex"] = Convert.ToChar('A' + i).ToString();

                    diffSpecFlatnessrow1["StopIndex"] = DBNull.Value;

                    diffSpecFlatnessrow1["ItemKeys"] = DBNull.Value;

                    diffSpecFlatnessrow1["LowerOffsetPowerIndBm"] = DBNull.Value;

                    diffSpecFlatnessrow1["LowerOffsetPowerIndBc"] = DBNull.Value;

                    // As in the absolute table, the disabled branch here also clears the PassFail
                    // cells. A range that is switched off after a run shows no "P"/"F" text.
                    diffSpecFlatnessrow1["LowerOffsetPowerToLimit"] = DBNull.Value;

                    diffSpecFlatnessrow1["LowerOffsetPowerPassFail"] = DBNull.Value;

                    diffSpecFlatnessrow1["LowerOffsetPowerIndex"] = DBNull.Value;

                    diffSpecFlatnessrow1["UpperOffsetPowerIndBm"] = DBNull.Value;

                    diffSpecFlatnessrow1["UpperOffsetPowerIndBc"] = DBNull.Value;

                    diffSpecFlatnessrow1["UpperOffsetPowerToLimit"] = DBNull.Value;

                    diffSpecFlatnessrow1["UpperOffsetPowerPassFail"] = DBNull.Value;

                    diffSpecFlatnessrow1["UpperOffsetPowerIndex"] = DBNull.Value;

                    diffSpecFlatnessrow2["ItemKeys"] = DBNull.Value;

                    diffSpecFlatnessrow2["LowerOffsetPowerIndBm"] = DBNull.Value;

                    diffSpecFlatnessrow2["LowerOffsetPowerIndBc"] = DBNull.Value;

                    diffSpecFlatnessrow2["LowerOffsetPowerToLimit"] = DBNull.Value;

                    diffSpecFlatnessrow2["LowerOffsetPowerPassFail"] = DBNull.Value;

                    diffSpecFlatnessrow2["LowerOffsetPowerIndex"] = DBNull.Value;

                    diffSpecFlatnessrow2["UpperOffsetPowerIndBm"] = DBNull.Value;

                    diffSpecFlatnessrow2["UpperOffsetPowerIndBc"] = DBNull.Value;

                    diffSpecFlatnessrow2["UpperOffsetPowerToLimit"] = DBNull.Value;

                    diffSpecFlatnessrow2["UpperOffsetPowerPassFail"] = DBNull.Value;

                    diffSpecFlatnessrow2["UpperOffsetPowerIndex"] = DBNull.Value;
                }
            }
        }
    }
}
