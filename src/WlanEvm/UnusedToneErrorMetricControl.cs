/*
 * Fills a per-RU unused-tone-error table and a set of summary labels on a hosted metric graph,
 * using parameters read from the measurement's data dictionary. InitParameters resolves every
 * parameter once at construction. DrawResults copies the graph's back color, rebuilds the grid
 * rows when the RU count changes, writes seven cells per row plus five summary labels, and
 * invalidates. ControlActivate and ControlInactivate attach and detach a dirty-marker handler,
 * which toggles the marker's visibility on the UI thread. The sentinel value -999 makes a number
 * display as "---", and the table uses it to blank the active RU's row.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.WaveformData;
using Keysight.SA.Data;
using Agilent.SA.MeasDataDictionary;
using System;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Summary description for UnusedToneErrorMetricControl.
    /// </summary>
    [DesignerCategory("")]
    public class UnusedToneErrorMetricControl : ResultControl
    {
        private IContainer components;

        /// <summary>
        /// Gets the UnusedToneErrorMetricGraph
        /// </summary>
        public WlanAXUnusedToneErrorMetricGraph UnusedToneErrorMetricGraph  {
            get { return m_MetricGraph; }
        }

        #region Variables
        private WlanAXUnusedToneErrorMetricGraph m_MetricGraph;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        private IEnumParameter _radioStd;
        private SAListParameter<float> _unusedToneErrorVsRuV;
        private SAListParameter<float> _unusedToneErrorLimitMaskV;
        private SAListParameter<float> _userInfoV;
        private IIntParameter _activeRuIndex;
        private SAListParameter<Boolean> _unusedToneErrorFailIndicatorV;
        private SAListParameter<float> _unusedToneErrorMarginV;
        private SAListParameter<float> _unusedToneErrorDistanceV;
        private BooleanParameter m_dirtyMarker;
        private IAmplitudeParameter _maxPowerOfMcs7;
        private IIntParameter _triggerBasedMcs;
        private IIntParameter _r;
        private IDoubleParameter _UsedToneErrorRms;
        private IDoubleParameter _busrtPower;
        /// <summary>
        /// Row count currently in the grid; it starts at 0, so the first valid data set creates the
        /// rows.
        /// </summary>
        private int m_RowNumber=0;

     


        #endregion


        #region Constructor
        /// <summary>
        /// InitializeComponent must run before DefaultMetrics is assigned, because it creates
        /// m_MetricGraph.
        /// </summary>
        public UnusedToneErrorMetricControl(IDataDictionary data, IMeasurement parent)
        {
            // Require Call for Win Forms Designer
            InitializeComponent();

            // Custom constructor code
            m_ParentMeas = parent;
            // Get the current data dictionary
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            InitParameters();

            // expose the metrics for linking purposes
            DefaultMetrics = this.m_MetricGraph;
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Initialize

        /// <summary>
        /// Setting the graph to child index 0 and then the border to index 0 pushes the graph to
        /// index 1, so the border sits above the graph in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_MetricGraph = new WlanAXUnusedToneErrorMetricGraph();
            this.SuspendLayout();

            this.m_MetricGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Controls.Add(m_MetricGraph);
            this.Controls.SetChildIndex(this.m_MetricGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);

            this.ResumeLayout(false);
        }

        #endregion

        #region Integration
        /// <summary>
        /// The fields are read again on every DrawResults; UpdateMetrics null-checks only
        /// _unusedToneErrorVsRuV and _userInfoV before use.
        /// </summary>
        private void InitParameters()
        {
            _radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            _activeRuIndex = m_data.SafeGet<IIntParameter>("Ofdm11axActiveRuIndex");
            _unusedToneErrorVsRuV = m_data.SafeGet<SAListParameter<float>>("Ofdm11axUnusedToneErrorVsRuV");
            _unusedToneErrorLimitMaskV = m_data.SafeGet<SAListParameter<float>>("UnusedToneErrorLimitMask");
            _userInfoV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11acUserInfoV);
            _unusedToneErrorMarginV = m_data.SafeGet<SAListParameter<float>>("UnusedToneErrorMargin");
            _unusedToneErrorFailIndicatorV = m_data.SafeGet<SAListParameter<Boolean>>("UnusedToneErrorFailIndicator");
            _unusedToneErrorDistanceV = m_data.SafeGet<SAListParameter<float>>("UnusedToneErrorDistanceV");
            _maxPowerOfMcs7 = m_data.SafeGet<IAmplitudeParameter>(NameStrings.MaxPowerofMcs7);
            _triggerBasedMcs = m_data.SafeGet<IIntParameter>(NameStrings.AxTriggerBasedMcs);
            _r = m_data.SafeGet<IIntParameter>("UnusedToneError_R");
            _UsedToneErrorRms = m_data.SafeGet<IDoubleParameter>("UsedToneErrorRms");
            _busrtPower = m_data.SafeGet<IDoubleParameter>(NameStrings.AvgBurstPowerAvg);
            
            // This reference is used only for event registration; the handler looks the parameter
            // up again by name.
            m_dirtyMarker = m_data.SafeGet<BooleanParameter>("DirtyMarker");
        }

        /// <summary>
        /// Implementation of ControlActivate
        /// </summary>
        public void ControlActivate()
        {
            // register for events on the parameters we are interested in
            EventConnectionManager.Add(m_dirtyMarker, this.DirtyMarkerValueChanged);
            
            // get the initial value of the parameter
            DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the registration that ControlActivate made for the same parameter.
        /// </summary>
        public void ControlInactivate()
        {
            // unregister for events on the parameters we are interested in
            EventConnectionManager.Remove(m_dirtyMarker);
        }


        /// <summary>
        /// It is time to fill the data
        /// </summary>
        public void DrawResults()
        {
            // first update the colors
            UpdateColors();

            // Back color is set before the cells are written, so both show up in the same
            // invalidate.
            UpdateMetrics();

            // force an invalidate so we will redraw
            Invalidate();
        }
        #endregion

        /// <summary>
        /// The distance, limit, margin and fail arrays are indexed up to the RU count minus one, so
        /// each must hold at least that many entries or indexing throws IndexOutOfRangeException.
        /// For example, 3 RUs need at least 60 user-info floats, and row 2 reads user-info entries
        /// 48 and 49.
        /// </summary>
        private void UpdateMetrics()
        {


            string ru26 = "---";
            string m = "---";
            string subCarrierRange = "---";
            string unusedToneError = "---";
            string passfail = "---";
            string limits = "---";
            string margin = "---";
            string mcs = "---";
            string maxPower = "---";
            string r = "---";
            string error = "---";
            string power = "---";

            int i = 0;

            // The table only fills when there are at least two RU entries and one 20-float
            // user-info block per RU entry; otherwise every cell and summary label keeps its previous
            // text.
            if (_unusedToneErrorVsRuV!=null&&
                _unusedToneErrorVsRuV.Value.Length > 1 &&
                _userInfoV!=null &&
                _userInfoV.Value.Length >= 20 * _unusedToneErrorVsRuV.Value.Length)
            {
                int rows = _unusedToneErrorVsRuV.Value.Length;

                // Rows are rebuilt only when the RU count changes; otherwise the existing cells
                // are reused and only differing values are written.
                if (m_RowNumber != rows)
                {
                    m_RowNumber = rows;
                    NewListViewItems(m_RowNumber);
                }

                for (i = 0; i < m_RowNumber; i++)
                {
                    int j = i;

                    // The user column is one-based, so row 0 shows "1".
                    ru26 = (j + 1).ToString();

                    subCarrierRange = _unusedToneErrorDistanceV.Value[i].ToString();

                    // The float-to-int casts truncate toward zero, so 8.9 shows as 8 and the cell
                    // reads, for example, "3 : 8".
                    int dataCarrierStart = (int)_userInfoV.Value[i * 20 + 8];
                    int dataCarrierEnd = (int)_userInfoV.Value[i * 20 + 9];

                    m = dataCarrierStart.ToString()+ " : "+ dataCarrierEnd.ToString();

                    DoubleParameter UnusedToneError = new DoubleParameter();
                    
                    UnusedToneError.FormatString = "{0:F2}";
                    UnusedToneError.Value = _unusedToneErrorVsRuV.Value[i];

                    // The active RU's row gets the -999 sentinel, which displays as "---";
                    // pass/fail, limit and margin are blanked the same way, and an active index
                    // outside 0 to rows-1 blanks no row.
                    if (_activeRuIndex.Value == i) {
                        UnusedToneError.Value = -999;
                    }
                   unusedToneError =  GetDoubleParamterDisplay(UnusedToneError);

                    BooleanParameter Fail = new BooleanParameter();
                    Fail.Value = _unusedToneErrorFailIndicatorV.Value[i];
                    // A false fail flag shows "P" and a true flag shows "F".
                    if (Fail.Value == false)
                    {
                        passfail = "P";
                    }
                    else
                    {
                        passfail = "F";

                    }
                    if (_activeRuIndex.Value == i)
                    {
                        passfail = "---";
                    }
               

                    DoubleParameter Limit = new DoubleParameter();
                    Limit.FormatString = "{0:F2}";
                    Limit.Value = _unusedToneErrorLimitMaskV.Value[i];

                    if (_activeRuIndex.Value == i)
                    {
                        Limit.Value = -999;
                    }
                   limits = GetDoubleParamterDisplay(Limit);

                    DoubleParameter Margin = new DoubleParameter();
                    Margin.FormatString = "{0:F2}";
                    Margin.Value = _unusedToneErrorMarginV.Value[i];


                    if (_activeRuIndex.Value == i)
                    {
                        Margin.Value = -999;
                    }
                    margin = GetDoubleParamterDisplay(Margin);


                    // now add the data to the grid

                    AddMetrics(i, ru26, m, subCarrierRange, unusedToneError, passfail,
                        limits, margin
                        );

                }

            

                //mcs
                mcs = ((IParameter<int>)_triggerBasedMcs).Value.ToString();
                // MCS is shown as a bare integer with no unit.
                m_MetricGraph.Mcs_Value.Text = mcs;

                // max power
                DoubleParameter MaxPower = new DoubleParameter();
                MaxPower.FormatString = "{0:F2}";
                MaxPower.Value = _maxPowerOfMcs7.Value;
                maxPower = GetDoubleParamterDisplay(MaxPower);
                // The unit is appended after formatting, so a sentinel value shows as "--- dBm".
                m_MetricGraph.Mcs7_maxPower_Value.Text = maxPower + " dBm";

                //R
                r = ((IParameter<int>)_r).Value.ToString();
                m_MetricGraph.R_Value.Text = r;

                //error
                DoubleParameter ErrorRms = new DoubleParameter();
                ErrorRms.FormatString = "{0:F2}";
                ErrorRms.Value = _UsedToneErrorRms.Value;
                error = GetDoubleParamterDisplay(ErrorRms);
                // The UsedToneErrorRms value is written into the AllowedRelError label with a dB
                // suffix.
                m_MetricGraph.AllowedRelError_Value.Text = error + " dB";

                // power
                DoubleParameter Power = new DoubleParameter();
                Power.FormatString = "{0:F2}";
                Power.Value = _busrtPower.Value;
                power = GetDoubleParamterDisplay(Power);
                m_MetricGraph.BurstPower_Value.Text = power + " dBm";

              


            }


        }

        /// <summary>
        /// Any value below -998, not just exactly -999, shows "---"; otherwise the F2 format string
        /// applies, so 3.14159 shows as "3.14".
        /// </summary>
        private static string GetDoubleParamterDisplay(DoubleParameter doubleParamter)
        {

            string result;
            if (doubleParamter.Value < -998)
            {
                result = "---";
            }
            else
            {
                result = doubleParamter.FormattedValue;
            }

            return result;
        }


        /// <summary>
        /// Cells are addressed by column name within the given row, and rowIndex must be below the
        /// grid's row count.
        /// </summary>
        private  void AddMetrics(int rowIndex, 
            string ru26,
            string m,
           string subCarrierRange,
            string unusedToneError,
            string passfail,
            string limits,
            string margin
            )
        {

            CheckAndSetNewValuesIntoCellAndInvalidate(m_MetricGraph.UnusedToneErrorMetricView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.User"],
               ru26);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_MetricGraph.UnusedToneErrorMetricView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.M"],
               m);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_MetricGraph.UnusedToneErrorMetricView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.SubCarrierRange"],
                subCarrierRange);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_MetricGraph.UnusedToneErrorMetricView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.UnusedToneError"],
                unusedToneError);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_MetricGraph.UnusedToneErrorMetricView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.PassFail"],
              passfail);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_MetricGraph.UnusedToneErrorMetricView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.Limits"],
             limits);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_MetricGraph.UnusedToneErrorMetricView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.Margin"],
              margin);
        }


        /// <summary>
        /// Rows are cleared first, so stale rows never remain; after the clear, the difference from
        /// the current count is the number of blank rows to add.
        /// </summary>
        private void NewListViewItems(int lines)
        {
            //clear the grid
            m_MetricGraph.UnusedToneErrorMetricView.Rows.Clear();
            // add more rows to the grid until we have enough
            if ((lines - m_MetricGraph.UnusedToneErrorMetricView.Rows.Count) > 0)
            {
                m_MetricGraph.UnusedToneErrorMetricView.Rows.Add(lines - m_MetricGraph.UnusedToneErrorMetricView.Rows.Count);
            }
       
        }


        private  bool CheckAndSetNewValuesIntoCell(DataGridViewCell target, object value)
        {
            // A null cell reports no change. Equals compares strings by value, so identical text
            // is not rewritten, and a cell that is still empty always takes the value.
            bool changed = target != null && (target.Value == null || !target.Value.Equals(value));
            if (changed)
            {
                target.Value = value;
            }

            return changed;
        }

        private void CheckAndSetNewValuesIntoCellAndInvalidate(DataGridViewCell target, object value)
        {
            if (CheckAndSetNewValuesIntoCell(target, value))
            {
                // Only cells whose value actually changed are repainted.
                m_MetricGraph.UnusedToneErrorMetricView.InvalidateCell(target);
            }
        }




        /// <summary>
        /// The change event may arrive off the UI thread, so the update is posted to the control's
        /// thread. There the parameter is read again by name, and Invalidate(false) repaints the
        /// graph without its child controls.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                BooleanParameter DirtyMarker = m_data.SafeGet<BooleanParameter>("DirtyMarker");
                this.m_MetricGraph.DirtyMarker.Visible = DirtyMarker.Value;
                this.m_MetricGraph.Invalidate(false);
            });
        }


        /// <summary>
        /// Update the colors in the graph
        /// </summary>
        private void UpdateColors()
        {
            // The host control takes the graph's metrics background so both surfaces match.
            this.BackColor = m_MetricGraph.MetricsBackColor;
        }


  



    }
}
