/*
 * Fills a grid of per-user fields (station ID, Nsts, beamforming, MCS, DCM, coding) from a flat
 * float vector in which each user takes 20 consecutive values. The constructor builds the graph
 * and looks up the vector, the dirty marker and a standard-mode enum once. Activation subscribes
 * only to the dirty marker. DrawResults syncs the back color and then calls UpdateUserInfo. That
 * method shows one row per complete 20-value record when the mode is UserInfo_80p80_160, and a
 * single row of "---" otherwise. Grid rows are rebuilt only when the row count changes, and a cell
 * is written and repainted only when its text differs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.Ccl.Api.Ccltaskcodeservices;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.IO;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.PASCompat;
using Agilent.SA.Framework;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.MeasDisplayDirector;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Physics.Wlan;
using Agilent.SA.Physics.Wlan.OFDM;
using Agilent.SA.Presentation.Wlan;
using Agilent.SA.Spectrum;
using Agilent.SA.Utils;
using Agilent.SA.Utils.UnitConverter.Units;
using Agilent.TM.FrameworkInternal;


namespace Agilent.SA.Measurements.WlanEvm
{
    [DesignerCategory("")]
    public class SigBUserInfoControl : ResultControl
    {
        #region Members
        private System.ComponentModel.IContainer components;
        private WlanAXSigBUserInfoGraph m_SigBUserInfoGraph;

        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;

        /// <summary>
        /// The flat per-user vector: user i's record starts at index i * 20.
        /// </summary>
        private SAListParameter<float> m_OFDM11acUserInfoV;
        private BooleanParameter m_dirtyMarker;
        private IEnumParameter m_stdMode;

        /// <summary>
        /// The row count the grid was last built for. It starts at 0, so the first draw always
        /// builds rows.
        /// </summary>
        private int m_RowNumber = 0;
        #endregion

        #region Properties
        public WlanAXSigBUserInfoGraph SigBUserInfoGraph
        {
            get 
            {
                return m_SigBUserInfoGraph; 
            }
        }
        #endregion

        #region Public Methods
        public SigBUserInfoControl(IMeasurement parent)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            
            InitParameters();

            DefaultMetrics = (MetricsDisplayBase)m_SigBUserInfoGraph;
        }
        #endregion

        #region Private Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_SigBUserInfoGraph = new Agilent.SA.Graph.WlanAXSigBUserInfoGraph();
            this.SuspendLayout();

            //---------------------------------------
            // Fix the DirtyMarker size on result window
            //---------------------------------------
            ((Agilent.SA.Graph.MetricsDisplayBase)this.m_SigBUserInfoGraph).DirtyMarkerFont = new System.Drawing.Font("Arial",
            30F);
            this.Controls.Add(this.m_SigBUserInfoGraph);
            this.Controls.SetChildIndex(m_SigBUserInfoGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }


        private void InitParameters()
        {
            m_OFDM11acUserInfoV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11acUserInfoV);
            m_dirtyMarker = m_data.SafeGet<BooleanParameter>("DirtyMarker");
            m_stdMode = m_data.SafeGet<IEnumParameter>("ofdm11acStdMode");
        }

        public void ControlActivate()
        {
            this.EventConnectionManager.Add(m_dirtyMarker, new EventHandler(this.DirtyMarkerValueChanged));
            this.DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            this.EventConnectionManager.Remove(m_dirtyMarker);
        }

        public void DrawResults()
        {
            UpdateColors();
            UpdateUserInfo();

            this.Invalidate();
        }

        private void UpdateUserInfo()
        {
             StdModeEnum mode = (StdModeEnum)m_stdMode.Value;
             // Length >= 20 ensures at least one complete record before any index is read.
             if (mode==StdModeEnum.UserInfo_80p80_160 && m_OFDM11acUserInfoV.Value.Length >= 20)
             {
                 // Integer division drops a partial trailing record. For example, a length of 50
                 // gives 2 rows, and values 40 to 49 are ignored.
                 int rows = m_OFDM11acUserInfoV.Value.Length / 20;

                 // The grid is rebuilt only on a count change, because NewListViewItems clears
                 // every row and its cell values.
                 if (m_RowNumber != rows)
                 {
                     m_RowNumber = rows;
                     NewListViewItems(m_RowNumber);
                 }

                 for (int i = 0; i < m_RowNumber; i++)
                 {
                     string user = "User" + i.ToString();

                     // Each record is read at offsets 0, 1, 2, 3, 5 and 6. For user 2, the station
                     // ID is at index 40 and the coding value at 46. Casting float to int
                     // truncates toward zero.
                     int staidD = (int)m_OFDM11acUserInfoV.Value[i * 20 + 0];   // Station ID (AID)
                     string staid = staidD.ToString();

                     int nsts = (int)m_OFDM11acUserInfoV.Value[i * 20 + 1];     // # of Space Time Streams (Nsts)
                     string nsts_String = nsts.ToString();

                     int beamformingD = (int)m_OFDM11acUserInfoV.Value[i * 20 + 2];	// Subester where Beamforming Steering Matrix is HTLTF
                     // Only exactly -999 becomes "---". Any other value, including other
                     // negatives, is shown as a number.
                     string beamforming = (beamformingD==-999)?"---":beamformingD.ToString();

                     int mcsD = (int)m_OFDM11acUserInfoV.Value[i * 20 + 3];
                     // Any negative MCS is shown as "---".
                     string mcs = (mcsD<0)?"---":mcsD.ToString();

                     int dcmD = (int)m_OFDM11acUserInfoV.Value[i * 20 + 5];			// Dual Carrier Modulationt
                     string dcm = dcmD.ToString();

                     int codingD = (int)m_OFDM11acUserInfoV.Value[i * 20 + 6];
                     // A value of 0 means BCC, and every other value, including negatives, is
                     // shown as LDPC.
                     string coding = codingD==0?"BCC":"LDPC";

                     AddUserInfo(i, user, staid, nsts_String, beamforming, mcs, dcm, coding);
                 }
             }
             else
             {
                 // Outside UserInfo_80p80_160 mode, or with fewer than 20 values, one placeholder
                 // row is kept and filled with "---".
                 int rows = 1;

                 if (m_RowNumber != rows)
                 {
                     m_RowNumber = rows;
                     NewListViewItems(m_RowNumber);
                 }

                 string user = "---";
                 string staid = "---";
                 string nsts = "---";
                 string beamforming ="---";
                 string mcs = "---";
                 string dcm = "---";
                 string coding = "---";
                 AddUserInfo(0, user, staid, nsts, beamforming, mcs, dcm, coding);                 
             }
        }

        /// <summary>
        /// A value below -998 is treated as no result; for example, -999 gives "---", while -998
        /// shows the formatted value.
        /// </summary>
        private static string GetPowerDisplay(DoubleParameter power)
        {
            string powerDisplay;
            if (power.Value < -998d)
                powerDisplay = "---";
            else
            {
                powerDisplay = power.FormattedValue;
            }
            return powerDisplay;
        }

        /// <summary>
        /// This uses the same -998 cutoff as GetPowerDisplay, with a placeholder below it and the
        /// parameter's formatted text otherwise.
        /// </summary>
        private static string GetEvmDisplay(DoubleParameter evm)
        {
            string evmDisplay;
            if (evm.Value < -998d)
                evmDisplay = "---";
            else
            {
                evmDisplay = evm.FormattedValue;
            }
            return evmDisplay;
        }

        /// <summary>
        /// Cells are found by column name. rowIndex must be below the grid's row count, so
        /// NewListViewItems must already have run for the current row count.
        /// </summary>
        private void AddUserInfo(int rowIndex, string user, string staid, string nsts, string beamforming, string mcs, string dcm, string coding)
        {
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBUserInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.User"], user);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBUserInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.StaID"], staid);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBUserInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.Nsts"], nsts);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBUserInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.TxBeamforming"], beamforming);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBUserInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.MCS"], mcs);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBUserInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.DCM"], dcm);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBUserInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.Coding"], coding);      
        }

        private void NewListViewItems(int lines)
        {
            // After Clear the count is 0, so exactly `lines` rows are added. A value of zero or
            // less leaves the grid empty.
            m_SigBUserInfoGraph.UserInfoGridView.Rows.Clear();

            if (lines - m_SigBUserInfoGraph.UserInfoGridView.Rows.Count > 0)
            {
                m_SigBUserInfoGraph.UserInfoGridView.Rows.Add(lines - m_SigBUserInfoGraph.UserInfoGridView.Rows.Count);
            }        
        }

        private bool CheckAndSetNewValuesIntoCell(DataGridViewCell target, Object value)
        {
            // A null cell is never written and reports no change. An empty cell counts as changed.
            // String Equals compares text, so the same text is not rewritten.
            bool valueChanged = (target != null && (target.Value == null || !target.Value.Equals(value)));

            if (valueChanged)
            {
                target.Value = value;
            }

            return valueChanged;
        }

        private void CheckAndSetNewValuesIntoCellAndInvalidate(DataGridViewCell target, Object value)
        {
            if( CheckAndSetNewValuesIntoCell(target, value) )
            {
                // Only cells whose value changed are invalidated, which avoids repainting the
                // whole grid on every draw.
                m_SigBUserInfoGraph.UserInfoGridView.InvalidateCell(target);
            }
        }

        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // The marker is read again from the dictionary when the posted delegate runs,
                // rather than from the cached field.
                BooleanParameter dirtyMarker = m_data.SafeGet<BooleanParameter>("DirtyMarker");
                m_SigBUserInfoGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_SigBUserInfoGraph.Invalidate(false);
            }));
        }

        private void UpdateColors()
        {
            // The control's back color follows the graph's metrics color.
            BackColor = m_SigBUserInfoGraph.MetricsBackColor;
        }
        #endregion
    }
}
