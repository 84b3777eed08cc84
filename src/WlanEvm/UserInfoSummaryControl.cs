/*
 * Fills a per-user results table from one flat float list in which each user takes a record of 20
 * entries. DrawResults sizes the grid to the number of whole records and decodes fixed offsets in
 * each record into text columns such as RU, subcarrier range, MCS, modulation, power, EVM,
 * pass/fail, data rate and IQ impairments. Sentinel values become dashes. Each cell is written
 * only when its text changes, and only that cell is repainted. If no whole record exists, one row
 * of dashes is shown. A dirty-marker parameter, subscribed between ControlActivate and
 * ControlInactivate, toggles the graph's marker overlay.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Summary description for UserInfoSummaryControl.
    /// </summary>
    [DesignerCategory("")]
    public class UserInfoSummaryControl : ResultControl
    {
        private System.ComponentModel.IContainer components;
        private Agilent.SA.Graph.WlanAXUserInfoSummaryGraph m_UserInfoSummaryGraph;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        /// <summary>
        /// A flat list with 20 floats per user. Offset 3 is MCS, 4 the modulation code, 7 the RU
        /// size, 8 and 9 the subcarrier bounds, 10 power, 11 EVM, 12 pass/fail, 13 data rate, 14
        /// the RU index, 15 to 17 the IQ values.
        /// </summary>
        private SAListParameter<float> m_OFDM11acUserInfoV;
        private BooleanParameter m_dirtyMarker;
        private EnumParameter m_radio;
        /// <summary>
        /// The number of grid rows currently built. The grid is rebuilt only when the record count
        /// differs from it.
        /// </summary>
        private int m_RowNumber;

       public WlanAXUserInfoSummaryGraph UserInfoSummaryGraph
            {
                get
                {
                    return m_UserInfoSummaryGraph;
                }
            }

        public UserInfoSummaryControl(IMeasurement parent)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            InitParameters();
            // The graph comes from InitializeComponent, so it already exists here.
            this.DefaultMetrics = m_UserInfoSummaryGraph;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_UserInfoSummaryGraph = new Agilent.SA.Graph.WlanAXUserInfoSummaryGraph();
            this.SuspendLayout();
            // 
            // m_UserInfoSummaryGraph
            // 
            this.m_UserInfoSummaryGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Controls.Add(this.m_UserInfoSummaryGraph);
            this.Controls.SetChildIndex(this.m_UserInfoSummaryGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
           this.ResumeLayout(false);
        }
        #endregion Component Designer generated code

        private void InitParameters()
        {
            m_OFDM11acUserInfoV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11acUserInfoV);
            m_dirtyMarker = m_data.SafeGet<BooleanParameter>("DirtyMarker");
            m_radio = m_data.SafeGet<EnumParameter>("WLANRadioStd");
        }

        public void ControlActivate()
        {
            // Subscribes, then runs the handler once so that the marker reflects the current value
            // immediately.
            EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
            DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            EventConnectionManager.Remove(m_dirtyMarker);
        }

        public void DrawResults()
        {
            // The background is set first, then the cells, then the whole control is repainted.
            UpdateColors();
            UpdateUserInfo();
            Invalidate();
        }

        /// <summary>
        /// Update table data with OFDM11acUserInfoV data
        /// </summary> 
        private void UpdateUserInfo()
        {
            // At least one complete 20-entry record is needed; anything shorter shows the
            // placeholder row.
            if (m_OFDM11acUserInfoV.Value.Length >= 20)
            {
                // Integer division drops a partial record. For example, a length of 45 gives 2
                // rows, and the last 5 entries are ignored.
                int rowNumber = (int)m_OFDM11acUserInfoV.Value.Length / 20;
                if (m_RowNumber != rowNumber)
                {
                    m_RowNumber = rowNumber;
                    // Rebuilding clears every row, so the loop below refills them all.
                    NewListViewItems(m_RowNumber);
                }

                for (int i = 0; i < m_RowNumber; i++)
                {
                    // Row labels are zero-based: User0, User1 and so on.
                    string userIndex = "User" + i.ToString();
                    // The stored RU index is zero-based and is shown one-based: 0 displays "1",
                    // and any negative value displays dashes.
                    int ruIndex = (int)m_OFDM11acUserInfoV.Value[i * 20 + 14];
                    string ruIndexVar;
                    if (ruIndex < 0)
                    {
                        ruIndexVar = "---";
                    }
                    else
                    {
                        ruIndexVar = (ruIndex + 1).ToString();
                    }
                    // The RU size is shown as is. The subcarrier bounds are joined as "start :
                    // end", for example 3 and 28 give "3 : 28".
                    int ruSize = (int)m_OFDM11acUserInfoV.Value[i * 20 + 7];
                    string ruSizeVar = ruSize.ToString();
                    int subCarrierStart = (int)m_OFDM11acUserInfoV.Value[i * 20 + 8];
                    int subCarrierEnd = (int)m_OFDM11acUserInfoV.Value[i * 20 + 9];
                    string subCarrierRange = subCarrierStart.ToString() + " : " + subCarrierEnd.ToString();
                    // A negative MCS is shown as dashes.
                    int mcs = (int)m_OFDM11acUserInfoV.Value[i * 20 + 3];
                    string mcsVar;
                    if(mcs<0)
                    {
                        mcsVar = "---";
                    }
                    else
                    {
                        mcsVar = mcs.ToString();
                    }
                    // The modulation code is converted to text by Utilities.GetModType.
                    int modType = (int)m_OFDM11acUserInfoV.Value[i * 20 + 4];
                    string mod = Utilities.GetModType(modType);
                    // Power and EVM get a two-decimal format string; the display helpers replace
                    // values below -998 with dashes.
                    DoubleParameter powerValue = new DoubleParameter();
                    powerValue.FormatString = "{0:F2}";
                    powerValue.Value = m_OFDM11acUserInfoV.Value[i * 20 + 10];
                    string pow = GetPowerDisplay(powerValue);
                    DoubleParameter evmValue = new DoubleParameter();
                    evmValue.FormatString = "{0:F2}";
                    evmValue.Value = m_OFDM11acUserInfoV.Value[i * 20 + 11];
                    string evm = GetEvmDisplay(evmValue);
                    DoubleParameter passFailValue = new DoubleParameter();
                    passFailValue.Value = m_OFDM11acUserInfoV.Value[i * 20 + 12];
                    string passfail;
                    // Values below 1 leave the cell blank, and 1 or more shows "F". For example, 0
                    // gives " " and 1 gives "F".
                    if (passFailValue.Value < 1)
                    {
                        passfail = " ";
                    }
                    else
                    {
                        passfail = "F";
                    }
                    DoubleParameter dataRateValue = new DoubleParameter();
                    dataRateValue.Value = m_OFDM11acUserInfoV.Value[i * 20 + 13];
                    string dataRate;
                    // A negative data rate is shown as dashes. The two-decimal format is set only
                    // for non-negative values.
                    if (dataRateValue.Value < 0)
                    {
                        dataRate = "---";
                    }
                    else
                    {
                        dataRateValue.FormatString = "{0:F2}";
                        dataRate = dataRateValue.FormattedValue;
                    }
                    DoubleParameter iqGainImbalanceValue = new DoubleParameter();
                    iqGainImbalanceValue.Value = m_OFDM11acUserInfoV.Value[i * 20 + 15];
                    string iqGainImbalance;
                    // Gain imbalance uses "less than or equal", so exactly -998 shows dashes.
                    if (iqGainImbalanceValue.Value <= -998)
                    {
                        iqGainImbalance = "---";
                    }
                    else
                    {
                        iqGainImbalanceValue.FormatString = "{0:F2}";
                        iqGainImbalance = iqGainImbalanceValue.FormattedValue;
                    }
                    DoubleParameter iqQuadratureErrorValue = new DoubleParameter();
                    iqQuadratureErrorValue.Value = m_OFDM11acUserInfoV.Value[i * 20 + 16];
                    string iqQuadratureError;
                    // Quadrature error uses "strictly less", so exactly -998 is shown as a number.
                    if (iqQuadratureErrorValue.Value < -998)
                    {
                        iqQuadratureError = "---";
                    }
                    else
                    {
                        iqQuadratureErrorValue.FormatString = "{0:F2}";
                        iqQuadratureError = iqQuadratureErrorValue.FormattedValue;
                    }
                    DoubleParameter iqTimeSkewValue = new DoubleParameter();
                    float floatVal=(float)m_OFDM11acUserInfoV.Value[i * 20 + 17];
                    string iqTimeSkew;
                    // Time skew has no numeric sentinel; only NaN is replaced with dashes.
                    if (float.IsNaN(floatVal))
                    {
                        iqTimeSkew = "---";
                    }
                    else
                    {
                        iqTimeSkewValue.Value = m_OFDM11acUserInfoV.Value[i * 20 + 17];
                        iqTimeSkewValue.FormatString = "{0:F2}";
                        iqTimeSkew = iqTimeSkewValue.FormattedValue;
                    }
                    // A single call writes all 13 columns of row i.
                    AddUserInfo(i, userIndex, ruIndexVar, ruSizeVar, subCarrierRange, mcsVar, mod, pow, evm, passfail,
                        dataRate, iqGainImbalance, iqQuadratureError, iqTimeSkew);

                }
            }
            else
            {
                // The fallback shrinks the grid to one row and fills every column with dashes.
                int rowNumber = 1;
                if (m_RowNumber != rowNumber)
                {
                    m_RowNumber = rowNumber;
                    NewListViewItems(m_RowNumber);
                }
                string userIndex = "---";
                string ruIndex = "---";
                string ruSize = "---";
                string subCarrierRange ="---";
                string mcs = "---";
                string modType = "---";
                string pow = "---";
                string evm = "---";
                string passfail = "---";
                string dataRate = "---";
                string iqGainImbalance = "---";
                string iqQuadratureError = "---";
                string iqTimeSkew = "---";
                AddUserInfo(0, userIndex, ruIndex, ruSize, subCarrierRange, mcs, modType, pow, evm, passfail,
                    dataRate, iqGainImbalance, iqQuadratureError, iqTimeSkew);
            }
        }

        /// <summary>
        /// Values below -998 count as "no result". For example, -999 gives "---", while -20.5 goes
        /// through the parameter's format string.
        /// </summary>
        private static string GetPowerDisplay(DoubleParameter power)
        {
            string buf;
            if (power.Value < -998) buf = "---";
            else buf = power.FormattedValue;
            return buf;
        }

        /// <summary>
        /// Uses the same below -998 threshold as power, applied to the EVM value.
        /// </summary>
        private static string GetEvmDisplay(DoubleParameter evm)
        {
            string buf;
            if (evm.Value < -998) buf = "---";
            else buf = evm.FormattedValue;
            return buf;
        }

        /// <summary>
        /// Replace user info in the corresponding row position in the table
        /// </summary>
        private void AddUserInfo(int rowIndex, string userIndex, string ruIndex, string ruSize,
                                 string subCarrierRange, string mcs, string modFormat,
                                 string Power, string Evm, string passfail,
            string DataRate, string iqGainImbalance, string iqQuadratureError, string iqTimeSkew)
        {
            // rowIndex must be below the row count last set by NewListViewItems. Each column is
            // found by name, and each cell is written only if its text changed.
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.User"], userIndex);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.RUIndex"], ruIndex);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.RUSize"], ruSize);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.SubCarrierRange"], subCarrierRange);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.MCS"], mcs);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.ModFormat"], modFormat);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.Power"], Power);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.Evm"], Evm);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.PassFail"], passfail);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.DataRate"], DataRate);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.IQGainImbalance"], iqGainImbalance);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.IQQuadratureError"], iqQuadratureError);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_UserInfoSummaryGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.IQTimeSkew"], iqTimeSkew);
        }

        private void NewListViewItems(int lines)
        {
            // After Clear the count is 0, so exactly `lines` rows are added; a lines value of 0 or
            // less leaves the grid empty.
            m_UserInfoSummaryGraph.UserInfoGridView.Rows.Clear();
            if (lines - m_UserInfoSummaryGraph.UserInfoGridView.Rows.Count > 0)
            {
                m_UserInfoSummaryGraph.UserInfoGridView.Rows.Add(lines - m_UserInfoSummaryGraph.UserInfoGridView.Rows.Count);
            }
        }

        private bool CheckAndSetNewValuesIntoCell(DataGridViewCell target, object value)
        {
            // A null cell gives false with no write. Otherwise the value is written when the cell
            // is empty or holds a value not equal to the new one.
            bool result = (target != null) && ((target.Value == null) || (!target.Value.Equals(value)));

            if (result == true)
            {
                target.Value = value;
            }

            return result;
        }

        private void CheckAndSetNewValuesIntoCellAndInvalidate(DataGridViewCell target, object value)
        {
            // Only cells whose value actually changed are repainted, which avoids redrawing
            // unchanged rows on every update.
            if (CheckAndSetNewValuesIntoCell(target, value))
                m_UserInfoSummaryGraph.UserInfoGridView.InvalidateCell(target);
        }

        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            // The update runs inside a delegate given to ControlsHelper.SafeBeginInvoke and
            // re-reads DirtyMarker from the dictionary rather than using the cached field.
            ControlsHelper.SafeBeginInvoke(this, delegate {
                BooleanParameter dirty;
                dirty = m_data.SafeGet<BooleanParameter>("DirtyMarker");
                UserInfoSummaryGraph.DirtyMarker.Visible = dirty.Value;
                UserInfoSummaryGraph.Invalidate(false);
            });
        }

        private void UpdateColors()
        {
            // The control background follows the graph's metrics color on every draw.
            BackColor = m_UserInfoSummaryGraph.MetricsBackColor;
        }
    }
}
