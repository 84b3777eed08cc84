/*
 * Fills a table with the fields of the SIG-B common part, one row per resource unit (RU). The
 * constructor builds the grid and caches parameter handles from the measurement's data dictionary.
 * DrawResults reads the RU count and two float lists of bits, V1 and V2. It resizes the grid only
 * when the row count changes, then writes each cell only if its text differs. V1 fills the even
 * rows and V2 the odd rows at the same bit offsets. A dirty-marker parameter, subscribed while the
 * control is active, toggles the graph's marker overlay.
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
    /// Summary description for SigBCommonInfoControl.
    /// </summary>
    [DesignerCategory("")]
    public class SigBCommonInfoControl : ResultControl
    {
        /// <summary>
        /// Each RU allocation field takes eight consecutive list entries, one bit per float; the
        /// CRC and tail offsets are multiples of this width.
        /// </summary>
        private const int RUALLOCATION_BITS = 8;

        private System.ComponentModel.IContainer components;
        private Agilent.SA.Graph.WlanAXSigBCommonInfoGraph m_SigBCommonInfoGraph;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        /// <summary>
        /// V1 supplies the allocation fields of rows RU1, RU3, RU5 and so on, and V2 those of RU2,
        /// RU4 and so on, at the same offsets.
        /// </summary>
        private SAListParameter<float> m_ofdm11axSigBCommonBitV1;
        private SAListParameter<float> m_ofdm11axSigBCommonBitV2;
        private BooleanParameter m_dirtyMarker;
        private IIntParameter m_RuCountFromSIGBCommonPart;
        /// <summary>
        /// The number of grid rows currently built. It starts at 0, and the grid is rebuilt only
        /// when the required count differs from it.
        /// </summary>
        private int m_RowNumber;
        private IEnumParameter m_stdMode;

       public WlanAXSigBCommonInfoGraph SigBCommonInfoGraph
            {
                get
                {
                    return m_SigBCommonInfoGraph;
                }
            }

        public SigBCommonInfoControl(IMeasurement parent)
        {
            // The graph must exist before DefaultMetrics is pointed at it below.
            InitializeComponent();
            m_ParentMeas = parent;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            InitParameters();
            this.DefaultMetrics = m_SigBCommonInfoGraph;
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
            this.m_SigBCommonInfoGraph = new Agilent.SA.Graph.WlanAXSigBCommonInfoGraph();
            this.SuspendLayout();
            // 
            // m_SigBCommonInfoGraph
            // 
            this.m_SigBCommonInfoGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Controls.Add(this.m_SigBCommonInfoGraph);
            this.Controls.SetChildIndex(this.m_SigBCommonInfoGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
           this.ResumeLayout(false);
        }
        #endregion Component Designer generated code

        private void InitParameters()
        {
            m_ofdm11axSigBCommonBitV1 = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11axSigBCommonBitV1);
            m_ofdm11axSigBCommonBitV2 = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11axSigBCommonBitV2);
            m_dirtyMarker = m_data.SafeGet<BooleanParameter>("DirtyMarker");
            m_RuCountFromSIGBCommonPart = m_data.SafeGet<IntParameter>("RuCountFromSIGBCommonPart");
            m_stdMode = m_data.SafeGet<IEnumParameter>("ofdm11acStdMode");
        }

        public void ControlActivate()
        {
            // Subscribes, then calls the handler once so that the marker matches the current value
            // without waiting for a change.
            EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
            DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            EventConnectionManager.Remove(m_dirtyMarker);
        }

        public void DrawResults()
        {
            // The background is updated first, then the cells; Invalidate repaints the whole
            // control afterwards.
            UpdateColors();
            UpdateUserInfo();
            Invalidate();
        }

        /// <summary>
        /// Update table data with SIG-B common field bits
        /// </summary>
        private void UpdateUserInfo()
        {
            int result = 0;
            string ruIndex = "---";
            string ruAllocation = "---";
            string ru26 = "---";
            string crc = "---";
            string tailing = "---";
            // Data is decoded only in the Ax standard mode and when V1 holds at least one full
            // allocation field. Otherwise the table falls through to a single placeholder row.
            if ((StdModeEnum)m_stdMode.Value == StdModeEnum.Ax && m_ofdm11axSigBCommonBitV1.Value.Length >=RUALLOCATION_BITS)
            {
                int ruCount = m_RuCountFromSIGBCommonPart.Value;
                // Rebuilding clears every row, so all rows are refilled below.
                if (m_RowNumber != ruCount)
                {
                    m_RowNumber = ruCount;
                    NewListViewItems(m_RowNumber);
                }
                // Counts RU pairs by integer division, for example ruCount 4 gives 2, 3 gives 1,
                // and 1 or 0 gives 0.
                int UserNUm = ruCount/2;
                if (UserNUm < 1) //1 ru
                {
                  
                    // Single-RU layout: V1[0..7] is the allocation, V1[8..11] the CRC and
                    // V1[12..17] the tail, with no center 26-tone bit.
                    int key = 1;
                    ruIndex = "RU" + key.ToString();
                    ruAllocation = arrayElementsToBin(m_ofdm11axSigBCommonBitV1.Value, 0 , 7);
                    ru26 = "---";
                    crc = arrayElementsToBin(m_ofdm11axSigBCommonBitV1.Value, 8, 11);
                    tailing = arrayElementsToBin(m_ofdm11axSigBCommonBitV1.Value, 12, 17);                   
                    
                    AddUserInfo(0, ruIndex, ruAllocation, ru26, crc, tailing);
                  
                }
                else
                {
                    for (var i = 0; i < UserNUm; i++)
                    {
                        // Row labels run in pairs: for i = 0 they are RU1 (V1) and RU2 (V2), and
                        // for i = 1 they are RU3 and RU4.
                        int key = i * 2 + 1;
                        ruIndex = "RU" + key.ToString();
                        ruAllocation = arrayElementsToBin(m_ofdm11axSigBCommonBitV1.Value, i*RUALLOCATION_BITS, i*RUALLOCATION_BITS+7);
                        // With exactly one pair (ruCount 2 or 3), the CRC follows the allocation
                        // directly: bits 8..11 are the CRC and bits 12..17 the tail.
                        if (UserNUm == 1)
                        {
                            ru26 = "---";
                            crc = arrayElementsToBin(m_ofdm11axSigBCommonBitV1.Value, UserNUm * RUALLOCATION_BITS,
                                UserNUm * RUALLOCATION_BITS + 3);
                            tailing = arrayElementsToBin(m_ofdm11axSigBCommonBitV1.Value, UserNUm * RUALLOCATION_BITS + 4,
                                UserNUm * RUALLOCATION_BITS + 9);
                        }
                        else
                        {
                            
                            // With two or more pairs, the center 26-tone bit comes right after all
                            // allocation fields. For UserNUm 2 it is index 16, the CRC is 17..20
                            // and the tail is 21..26.
                            int k = (int) m_ofdm11axSigBCommonBitV1.Value[UserNUm * RUALLOCATION_BITS];
                            ru26 = k.ToString();
                            crc = arrayElementsToBin(m_ofdm11axSigBCommonBitV1.Value, UserNUm * RUALLOCATION_BITS+1,
                                UserNUm * RUALLOCATION_BITS + 4);
                            tailing = arrayElementsToBin(m_ofdm11axSigBCommonBitV1.Value, UserNUm * RUALLOCATION_BITS + 5,
                                UserNUm * RUALLOCATION_BITS + 10);
                        }
                        // V1 results go to the even rows 0, 2, 4 and so on.
                        AddUserInfo(i*2, ruIndex, ruAllocation, ru26, crc, tailing);
                        
                        //process next row ru
                        if (UserNUm >= 1 && m_ofdm11axSigBCommonBitV1.Value.Length >= RUALLOCATION_BITS)
                        {
                            key++;
                            ruIndex = "RU" + key.ToString();
                            // The second RU of the pair uses V2 at the same offsets, so both lists
                            // must hold the full field layout.
                            ruAllocation = arrayElementsToBin(m_ofdm11axSigBCommonBitV2.Value, i*RUALLOCATION_BITS, i*RUALLOCATION_BITS+7);
                            if (UserNUm == 1)
                            {
                                ru26 = "---";
                                crc = arrayElementsToBin(m_ofdm11axSigBCommonBitV2.Value, UserNUm * RUALLOCATION_BITS, UserNUm * RUALLOCATION_BITS + 3);
                                tailing = arrayElementsToBin(m_ofdm11axSigBCommonBitV2.Value, UserNUm * RUALLOCATION_BITS + 4,
                                    UserNUm * RUALLOCATION_BITS + 9);
                            }
                            else
                            {
                                ru26 = ((int)m_ofdm11axSigBCommonBitV2.Value[UserNUm * RUALLOCATION_BITS]).ToString();
                                crc = arrayElementsToBin(m_ofdm11axSigBCommonBitV2.Value, UserNUm * RUALLOCATION_BITS + 1,
                                    UserNUm * RUALLOCATION_BITS + 4);
                                tailing = arrayElementsToBin(m_ofdm11axSigBCommonBitV2.Value, UserNUm * RUALLOCATION_BITS + 5,
                                    UserNUm * RUALLOCATION_BITS + 10);
                            }
                            // V2 results go to the odd rows 1, 3, 5 and so on. Together with the
                            // even rows, this fills 2 × UserNUm rows.
                            AddUserInfo(i*2+1, ruIndex, ruAllocation, ru26, crc, tailing); 
                        }
                        else
                        {
                            result = 1;
                        }
                    }
                    
                }
            }
            else
            {
                result = 1;
            }
            // The placeholder case shrinks the grid to one row and fills every column with dashes.
            if(result>0)
            {
                int rowNumber = 1;
                if (m_RowNumber != rowNumber)
                {
                    m_RowNumber = rowNumber;
                    NewListViewItems(m_RowNumber);
                }
               ruIndex = "---";
               ruAllocation = "---";
               ru26 = "---";
               crc = "---";
               tailing = "---";
                AddUserInfo(0, ruIndex, ruAllocation, ru26, crc, tailing);
            }
        }

        /// <summary>
        /// Joins the integer parts of elements startIndex..stopIndex inclusive into one digit
        /// string. For example, [1, 0, 1, 1] over 0..3 gives "1011".
        /// </summary>
        private string arrayElementsToBin(Keysight.SA.Data.SAListValue<float> elementsArray, int startIndex, int stopIndex)
        {
            string bin=string.Empty;
            // An out-of-range or reversed range returns an empty string, so a list that is too
            // short gives a blank cell rather than an index exception.
            if (startIndex < 0 || stopIndex >= elementsArray.Length || stopIndex < startIndex)
            {
                return bin;
            }
            for (int k = startIndex; k <= stopIndex; k++)
            {
                // The cast truncates toward zero, so 1.0f becomes "1" and 0.0f becomes "0".
                bin= bin + ((int) elementsArray[k]).ToString();
            }
            return bin;
        }

        /// <summary>
        /// Replace user info in the corresponding row position in the table
        /// </summary>
        private void AddUserInfo(int rowIndex, string ruIndex, string ruAllocation, string ru26, string crc, string tailing)
        {
            // rowIndex must be below the row count last set by NewListViewItems. Cells are found
            // by column name, and each one is written only if its value changed.
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBCommonInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanAXSigBCommonInfoGraph.User"], ruIndex);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBCommonInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.WlanAXSigBCommonInfoGraph.RuAllocationSignaling"], ruAllocation);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBCommonInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.WlanAXSigBCommonInfoGraph.Center26toneRU"], ru26);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBCommonInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.WlanAXSigBCommonInfoGraph.CRC"], crc);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_SigBCommonInfoGraph.UserInfoGridView.Rows[rowIndex].Cells["Agilent.SA.WlanAXSigBCommonInfoGraph.Tailing"], tailing);
        }

        private void NewListViewItems(int lines)
        {
            // After Clear the count is 0, so exactly `lines` rows are added; a lines value of 0 or
            // less leaves the grid empty.
            m_SigBCommonInfoGraph.UserInfoGridView.Rows.Clear();
            if (lines - m_SigBCommonInfoGraph.UserInfoGridView.Rows.Count > 0)
            {
                m_SigBCommonInfoGraph.UserInfoGridView.Rows.Add(lines - m_SigBCommonInfoGraph.UserInfoGridView.Rows.Count);
            }
        }

        private bool CheckAndSetNewValuesIntoCell(DataGridViewCell target, object value)
        {
            // A null cell gives false with no write. Otherwise the value is written when the cell
            // is empty or its current value is not equal to the new one.
            bool result = (target != null) && ((target.Value == null) || (!target.Value.Equals(value)));

            if (result == true)
            {
                target.Value = value;
            }

            return result;
        }

        private void CheckAndSetNewValuesIntoCellAndInvalidate(DataGridViewCell target, object value)
        {
            // Only a cell whose value actually changed is repainted.
            if (CheckAndSetNewValuesIntoCell(target, value))
                m_SigBCommonInfoGraph.UserInfoGridView.InvalidateCell(target);
        }

        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            // The update runs in a delegate handed to ControlsHelper.SafeBeginInvoke, and it
            // re-reads DirtyMarker from the dictionary rather than using the cached field.
            ControlsHelper.SafeBeginInvoke(this, delegate {
                BooleanParameter dirty;
                dirty = m_data.SafeGet<BooleanParameter>("DirtyMarker");
                m_SigBCommonInfoGraph.DirtyMarker.Visible = dirty.Value;
                m_SigBCommonInfoGraph.Invalidate(false);
            });
        }

        private void UpdateColors()
        {
            // The control background follows the graph's metrics color on every draw.
            BackColor = m_SigBCommonInfoGraph.MetricsBackColor;
        }
    }
}
