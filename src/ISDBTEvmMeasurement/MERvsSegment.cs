/*
 * Shows a per-segment results table: for each of 33 columns it fills a super-segment number, a
 * layer letter and a MER value, taking all of them from the measurement's data dictionary. The
 * constructor builds the child ISDBTMERvsSegment control and caches the dictionary.
 * ControlActivate and ControlInactivate attach and detach a handler on the "DirtyMarker"
 * parameter, so the two must be called in pairs. DrawResults picks one of three layouts from the
 * "Radio Std" value and the segment count parameters, then formats the "MERvsSegment" float list
 * into text. It also sets the border from the two annotation flags.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Common;
using Agilent.SA.Application.Controls;

using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Provides the User Interface for viewing Numeric results
    /// </summary>
    [DesignerCategory("")]
    public class MERvsSegment : ResultControl
    {
        /// <summary>
        /// Child display created in InitializeComponent; it owns every text cell this class writes:
        /// SuperSeg0..32, Layer0..32, MER0..32, plus the DirtyMarker and m_Border elements. It
        /// stays null until InitializeComponent has run.
        /// </summary>
        private ISDBTMERvsSegment m_MERvsSegResult;

        /// <summary>
        /// The main Measurement class
        /// </summary>
        private Agilent.SA.Application.IMeasurement m_parentMeas;
        private ISDBTEvmViewContainer m_parentDisplay;

        /// <summary>
        /// The main data dictionary
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Constructor. Initializes the GUI controls and hook up data update callbacks
        /// </summary>
        /// <param name="parent">The measurement that this control is display for</param>
        public MERvsSegment(Agilent.SA.Application.IMeasurement parent, ISDBTEvmViewContainer display)
        {
            InitializeComponent();
            m_parentMeas = parent;
            m_parentDisplay = display;
            m_data = m_parentMeas.DataDictionary;
            base.DefaultMetrics = m_MERvsSegResult;
        }

        /// <summary>
        /// Builds the child display and sets its size to 840x640, the same as the border and this
        /// control, so the child covers the whole client area. _border is inherited from
        /// ResultControl and only resized here.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_MERvsSegResult = new Agilent.SA.Graph.ISDBTMERvsSegment();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(840, 640);
            // 
            // m_MERvsSegResult
            // 
            this.m_MERvsSegResult.AnnotationOn = true;
            this.m_MERvsSegResult.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_MERvsSegResult.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_MERvsSegResult.Location = new System.Drawing.Point(0, 0);
            this.m_MERvsSegResult.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_MERvsSegResult.MetricsBackColor = System.Drawing.Color.Black;
            this.m_MERvsSegResult.MetricsRedColor = System.Drawing.Color.Red;
            this.m_MERvsSegResult.MetricsTextColor = System.Drawing.Color.White;
            this.m_MERvsSegResult.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_MERvsSegResult.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_MERvsSegResult.Name = "m_MERvsSegResult";
            this.m_MERvsSegResult.Size = new System.Drawing.Size(840, 640);
            this.m_MERvsSegResult.TabIndex = 1;
            this.m_MERvsSegResult.Theme = Agilent.SA.Types.Themes.Dark;
            // 
            // MERvsSegment
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_MERvsSegResult);
            this.Name = "MERvsSegment";
            this.Size = new System.Drawing.Size(840, 640);
            this.Controls.SetChildIndex(this.m_MERvsSegResult, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Implements IResultControl
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyparam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyparam.AfterValueChanged += dirtyMarker_ValueChanged;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Implements IResultControl
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyparam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyparam.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        /// <summary>
        /// Implements IResultControl
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();

            SAListParameter<float> merParam;

            // The TSB standard is the only one with super-segments, so only this branch can fill
            // the super-segment row with numbers. Every other standard goes to the else branch,
            // where that row is all "---".
            if (((Keysight.SA.Data.IEnumParameter)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Radio Std")).Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.TSB))
            {

                // 33 entries, one per column of the display; index i feeds SuperSeg{i} and
                // Layer{i}.
                string[] superSegStr = new string[33];
                string[] layerStr = new string[33];


                // Pre-filled with "---", so any index the layout loops never reach still shows the
                // placeholder.
                for (int i = 0; i < 33; i++ )
                {
                    superSegStr[i] = "---";
                    layerStr[i] = "---";
                }

                // Three parallel lists. "SuperSeg Type" gives one type per super-segment.
                // "Vector-Seg Num Per SuperSeg" gives the width of each super-segment in columns.
                // "Vector-Seg Num Per Layer" holds three counts (layers A, B, C) for each MIX
                // super-segment, in order.
                SAListParameter<int> superSegType = m_data.SafeGet<SAListParameter<int>>("SuperSeg Type");
                SAListParameter<int> numSegPersuperSeg = m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg");
                SAListParameter<int> numSegPerLayer = m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer");

                // Only the type list is null-checked. The loop expects the per-super-segment count
                // list to hold at least as many entries as the type list, and the running column
                // total to stay within 33, or the indexing below throws.
                if (superSegType != null)
                {
                    // currSeg is the first column of the current super-segment. currLayer is the
                    // index into the per-layer count list and advances by three for each MIX
                    // super-segment only.
                    int currSeg = 0;
                    int currLayer = 0;
                               
                    for (int superSeg = 0; superSeg < superSegType.Value.Length; superSeg++)
                    {
                        // Marks every column of this super-segment with its two-digit index; for
                        // example, super-segment 1 spanning 3 columns from column 13 writes "01"
                        // into 13, 14 and 15.
                        for (int seg = currSeg; seg < (currSeg + numSegPersuperSeg.Value[superSeg]); seg++)
                        {
                            superSegStr[seg] = superSeg.ToString("D2");
                        }

                        // Column offset inside the current super-segment, so layer columns are
                        // placed relative to currSeg rather than from column 0.
                        int currSegInLayer = 0;

                        // Only MIX super-segments get layer letters. Worked example: widths [13,
                        // 1], types [MIX, other], per-layer counts [1, 4, 8]. Columns 0..12 get
                        // "00". Layer A fills column 0, B fills 1..4 and C fills 5..12. Column 13
                        // gets "01" with layer "---", and columns 14..32 stay "---".
                        if (superSegType.Value[superSeg] == (int)ISDBTModeParamStateFactory.enumTSBSuperSegType.MIX)
                        {
                            for (int layer = 0; layer < 3; layer++)
                            {
                                for (int seg = currSegInLayer; seg < (currSegInLayer + numSegPerLayer.Value[currLayer + layer]); seg++)
                                {
                                    // Because currLayer is always a multiple of three, (currLayer
                                    // + layer) % 3 equals layer, so the letter depends only on the
                                    // position within the triple.
                                    switch ((currLayer + layer) % 3)
                                    { 
                                       case 0:                                        
                                            layerStr[currSeg + seg] = "A";                                           
                                            break;
                                       case 1:
                                           layerStr[currSeg + seg] = "B";
                                            break;
                                       case 2:
                                           layerStr[currSeg + seg] = "C";
                                            break;
                                    }
                                }
                                // Moves the offset past the columns just lettered, so the next
                                // layer starts where this one ended, giving the contiguous A, then
                                // B, then C runs.
                                currSegInLayer = currSegInLayer + numSegPerLayer.Value[currLayer + layer];
                            }                            
                            // Skips the three per-layer counts this MIX super-segment used, so the
                            // next MIX super-segment reads its own triple.
                            currLayer = currLayer + 3;
                        }
                        else
                        {
                            // Non-MIX super-segments show no layer letter; their columns keep
                            // "---" even though they carry a super-segment number.
                            for (int seg = currSeg; seg < (currSeg + numSegPersuperSeg.Value[superSeg]); seg++)
                            {
                                layerStr[seg] = "---";
                            }
                        }

                        // Advances to the first column after this super-segment; after the loop it
                        // equals the total number of columns used.
                        currSeg = currSeg + numSegPersuperSeg.Value[superSeg];
                    }

                    // Columns past the last super-segment are set back to "---" in both rows.
                    for(int i = currSeg; i < 33; i++)
                    {
                        superSegStr[i] = "---";
                        layerStr[i] = "---";
                    }

                    // Copies the arrays into the display one cell at a time; column i of the array
                    // goes to the label whose name ends in i.
                    m_MERvsSegResult.SuperSeg0.Text = superSegStr[0];
                    m_MERvsSegResult.SuperSeg1.Text = superSegStr[1];
                    m_MERvsSegResult.SuperSeg2.Text = superSegStr[2];
                    m_MERvsSegResult.SuperSeg3.Text = superSegStr[3];
                    m_MERvsSegResult.SuperSeg4.Text = superSegStr[4];
                    m_MERvsSegResult.SuperSeg5.Text = superSegStr[5];
                    m_MERvsSegResult.SuperSeg6.Text = superSegStr[6];
                    m_MERvsSegResult.SuperSeg7.Text = superSegStr[7];
                    m_MERvsSegResult.SuperSeg8.Text = superSegStr[8];
                    m_MERvsSegResult.SuperSeg9.Text = superSegStr[9];
                    m_MERvsSegResult.SuperSeg10.Text = superSegStr[10];
                    m_MERvsSegResult.SuperSeg11.Text = superSegStr[11];
                    m_MERvsSegResult.SuperSeg12.Text = superSegStr[12];
                    m_MERvsSegResult.SuperSeg13.Text = superSegStr[13];
                    m_MERvsSegResult.SuperSeg14.Text = superSegStr[14];
                    m_MERvsSegResult.SuperSeg15.Text = superSegStr[15];
                    m_MERvsSegResult.SuperSeg16.Text = superSegStr[16];
                    m_MERvsSegResult.SuperSeg17.Text = superSegStr[17];
                    m_MERvsSegResult.SuperSeg18.Text = superSegStr[18];
                    m_MERvsSegResult.SuperSeg19.Text = superSegStr[19];
                    m_MERvsSegResult.SuperSeg20.Text = superSegStr[20];
                    m_MERvsSegResult.SuperSeg21.Text = superSegStr[21];
                    m_MERvsSegResult.SuperSeg22.Text = superSegStr[22];
                    m_MERvsSegResult.SuperSeg23.Text = superSegStr[23];
                    m_MERvsSegResult.SuperSeg24.Text = superSegStr[24];
                    m_MERvsSegResult.SuperSeg25.Text = superSegStr[25];
                    m_MERvsSegResult.SuperSeg26.Text = superSegStr[26];
                    m_MERvsSegResult.SuperSeg27.Text = superSegStr[27];
                    m_MERvsSegResult.SuperSeg28.Text = superSegStr[28];
                    m_MERvsSegResult.SuperSeg29.Text = superSegStr[29];
                    m_MERvsSegResult.SuperSeg30.Text = superSegStr[30];
                    m_MERvsSegResult.SuperSeg31.Text = superSegStr[31];
                    m_MERvsSegResult.SuperSeg32.Text = superSegStr[32];

                    m_MERvsSegResult.Layer0.Text = layerStr[0];
                    m_MERvsSegResult.Layer1.Text = layerStr[1];
                    m_MERvsSegResult.Layer2.Text = layerStr[2];
                    m_MERvsSegResult.Layer3.Text = layerStr[3];
                    m_MERvsSegResult.Layer4.Text = layerStr[4];
                    m_MERvsSegResult.Layer5.Text = layerStr[5];
                    m_MERvsSegResult.Layer6.Text = layerStr[6];
                    m_MERvsSegResult.Layer7.Text = layerStr[7];
                    m_MERvsSegResult.Layer8.Text = layerStr[8];
                    m_MERvsSegResult.Layer9.Text = layerStr[9];
                    m_MERvsSegResult.Layer10.Text = layerStr[10];
                    m_MERvsSegResult.Layer11.Text = layerStr[11];
                    m_MERvsSegResult.Layer12.Text = layerStr[12];
                    m_MERvsSegResult.Layer13.Text = layerStr[13];
                    m_MERvsSegResult.Layer14.Text = layerStr[14];
                    m_MERvsSegResult.Layer15.Text = layerStr[15];
                    m_MERvsSegResult.Layer16.Text = layerStr[16];
                    m_MERvsSegResult.Layer17.Text = layerStr[17];
                    m_MERvsSegResult.Layer18.Text = layerStr[18];
                    m_MERvsSegResult.Layer19.Text = layerStr[19];
                    m_MERvsSegResult.Layer20.Text = layerStr[20];
                    m_MERvsSegResult.Layer21.Text = layerStr[21];
                    m_MERvsSegResult.Layer22.Text = layerStr[22];
                    m_MERvsSegResult.Layer23.Text = layerStr[23];
                    m_MERvsSegResult.Layer24.Text = layerStr[24];
                    m_MERvsSegResult.Layer25.Text = layerStr[25];
                    m_MERvsSegResult.Layer26.Text = layerStr[26];
                    m_MERvsSegResult.Layer27.Text = layerStr[27];
                    m_MERvsSegResult.Layer28.Text = layerStr[28];
                    m_MERvsSegResult.Layer29.Text = layerStr[29];
                    m_MERvsSegResult.Layer30.Text = layerStr[30];
                    m_MERvsSegResult.Layer31.Text = layerStr[31];
                    m_MERvsSegResult.Layer32.Text = layerStr[32];

                }
                else
                {
                    // TSB without a super-segment type list: there is no layout to show, so both
                    // rows are cleared to "---".
                    m_MERvsSegResult.SuperSeg0.Text = "---";
                    m_MERvsSegResult.SuperSeg1.Text = "---";
                    m_MERvsSegResult.SuperSeg2.Text = "---";
                    m_MERvsSegResult.SuperSeg3.Text = "---";
                    m_MERvsSegResult.SuperSeg4.Text = "---";
                    m_MERvsSegResult.SuperSeg5.Text = "---";
                    m_MERvsSegResult.SuperSeg6.Text = "---";
                    m_MERvsSegResult.SuperSeg7.Text = "---";
                    m_MERvsSegResult.SuperSeg8.Text = "---";
                    m_MERvsSegResult.SuperSeg9.Text = "---";
                    m_MERvsSegResult.SuperSeg10.Text = "---";
                    m_MERvsSegResult.SuperSeg11.Text = "---";
                    m_MERvsSegResult.SuperSeg12.Text = "---";
                    m_MERvsSegResult.SuperSeg13.Text = "---";
                    m_MERvsSegResult.SuperSeg14.Text = "---";
                    m_MERvsSegResult.SuperSeg15.Text = "---";
                    m_MERvsSegResult.SuperSeg16.Text = "---";
                    m_MERvsSegResult.SuperSeg17.Text = "---";
                    m_MERvsSegResult.SuperSeg18.Text = "---";
                    m_MERvsSegResult.SuperSeg19.Text = "---";
                    m_MERvsSegResult.SuperSeg20.Text = "---";
                    m_MERvsSegResult.SuperSeg21.Text = "---";
                    m_MERvsSegResult.SuperSeg22.Text = "---";
                    m_MERvsSegResult.SuperSeg23.Text = "---";
                    m_MERvsSegResult.SuperSeg24.Text = "---";
                    m_MERvsSegResult.SuperSeg25.Text = "---";
                    m_MERvsSegResult.SuperSeg26.Text = "---";
                    m_MERvsSegResult.SuperSeg27.Text = "---";
                    m_MERvsSegResult.SuperSeg28.Text = "---";
                    m_MERvsSegResult.SuperSeg29.Text = "---";
                    m_MERvsSegResult.SuperSeg30.Text = "---";
                    m_MERvsSegResult.SuperSeg31.Text = "---";
                    m_MERvsSegResult.SuperSeg32.Text = "---";

                    m_MERvsSegResult.Layer0.Text = "---";
                    m_MERvsSegResult.Layer1.Text = "---";
                    m_MERvsSegResult.Layer2.Text = "---";
                    m_MERvsSegResult.Layer3.Text = "---";
                    m_MERvsSegResult.Layer4.Text = "---";
                    m_MERvsSegResult.Layer5.Text = "---";
                    m_MERvsSegResult.Layer6.Text = "---";
                    m_MERvsSegResult.Layer7.Text = "---";
                    m_MERvsSegResult.Layer8.Text = "---";
                    m_MERvsSegResult.Layer9.Text = "---";
                    m_MERvsSegResult.Layer10.Text = "---";
                    m_MERvsSegResult.Layer11.Text = "---";
                    m_MERvsSegResult.Layer12.Text = "---";
                    m_MERvsSegResult.Layer13.Text = "---";
                    m_MERvsSegResult.Layer14.Text = "---";
                    m_MERvsSegResult.Layer15.Text = "---";
                    m_MERvsSegResult.Layer16.Text = "---";
                    m_MERvsSegResult.Layer17.Text = "---";
                    m_MERvsSegResult.Layer18.Text = "---";
                    m_MERvsSegResult.Layer19.Text = "---";
                    m_MERvsSegResult.Layer20.Text = "---";
                    m_MERvsSegResult.Layer21.Text = "---";
                    m_MERvsSegResult.Layer22.Text = "---";
                    m_MERvsSegResult.Layer23.Text = "---";
                    m_MERvsSegResult.Layer24.Text = "---";
                    m_MERvsSegResult.Layer25.Text = "---";
                    m_MERvsSegResult.Layer26.Text = "---";
                    m_MERvsSegResult.Layer27.Text = "---";
                    m_MERvsSegResult.Layer28.Text = "---";
                    m_MERvsSegResult.Layer29.Text = "---";
                    m_MERvsSegResult.Layer30.Text = "---";
                    m_MERvsSegResult.Layer31.Text = "---";
                    m_MERvsSegResult.Layer32.Text = "---";
                }
            }
            else
            {
                // Non-TSB standards have no super-segments, so this row is always placeholders
                // here.
                m_MERvsSegResult.SuperSeg0.Text = "---";
                m_MERvsSegResult.SuperSeg1.Text = "---";
                m_MERvsSegResult.SuperSeg2.Text = "---";
                m_MERvsSegResult.SuperSeg3.Text = "---";
                m_MERvsSegResult.SuperSeg4.Text = "---";
                m_MERvsSegResult.SuperSeg5.Text = "---";
                m_MERvsSegResult.SuperSeg6.Text = "---";
                m_MERvsSegResult.SuperSeg7.Text = "---";
                m_MERvsSegResult.SuperSeg8.Text = "---";
                m_MERvsSegResult.SuperSeg9.Text = "---";
                m_MERvsSegResult.SuperSeg10.Text = "---";
                m_MERvsSegResult.SuperSeg11.Text = "---";
                m_MERvsSegResult.SuperSeg12.Text = "---";
                m_MERvsSegResult.SuperSeg13.Text = "---";
                m_MERvsSegResult.SuperSeg14.Text = "---";
                m_MERvsSegResult.SuperSeg15.Text = "---";
                m_MERvsSegResult.SuperSeg16.Text = "---";
                m_MERvsSegResult.SuperSeg17.Text = "---";
                m_MERvsSegResult.SuperSeg18.Text = "---";
                m_MERvsSegResult.SuperSeg19.Text = "---";
                m_MERvsSegResult.SuperSeg20.Text = "---";
                m_MERvsSegResult.SuperSeg21.Text = "---";
                m_MERvsSegResult.SuperSeg22.Text = "---";
                m_MERvsSegResult.SuperSeg23.Text = "---";
                m_MERvsSegResult.SuperSeg24.Text = "---";
                m_MERvsSegResult.SuperSeg25.Text = "---";
                m_MERvsSegResult.SuperSeg26.Text = "---";
                m_MERvsSegResult.SuperSeg27.Text = "---";
                m_MERvsSegResult.SuperSeg28.Text = "---";
                m_MERvsSegResult.SuperSeg29.Text = "---";
                m_MERvsSegResult.SuperSeg30.Text = "---";
                m_MERvsSegResult.SuperSeg31.Text = "---";
                m_MERvsSegResult.SuperSeg32.Text = "---";

                // segNum is the total number of columns in use; layer C fills whatever is left
                // between the end of layer B and segNum.
                int segNum = ((Keysight.SA.Data.IParameter<int>)m_data.SafeGet<Keysight.SA.Data.IIntParameter>("Segment Num")).Value;
                Keysight.SA.Data.IIntParameter layerASegNum = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("Layer A Segment Count");
                Keysight.SA.Data.IIntParameter layerBSegNum = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("Layer B Segment Count");
                Keysight.SA.Data.IIntParameter layerCSegNum = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("Layer C Segment Count");

                // For LBAND, the layer widths come from the "... Tsb" count parameters instead of
                // the plain ones; segNum is still read from "Segment Num".
                if (((Keysight.SA.Data.IEnumParameter)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Radio Std")).Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.LBAND))
                {
                    layerASegNum = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("Layer A Segment Count Tsb");
                    layerBSegNum = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("Layer B Segment Count Tsb");
                    layerCSegNum = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("Layer C Segment Count Tsb");
                }

                // Unlike the TSB branch, this array is not pre-filled; the four loops below
                // together set indices 0..32 only when layer A plus layer B does not exceed
                // segNum, and segNum does not exceed 33.
                string[] layerStr = new string[33];

                // Worked example: A = 1, B = 5, segNum = 13. Column 0 gets "A", columns 1..5 get
                // "B", columns 6..12 get "C", and columns 13..32 get "---".
                for (int i = 0; i < layerASegNum.Value; i++)
                {
                    layerStr[i] = "A";
                }
                for (int i = layerASegNum.Value; i < (layerASegNum.Value + layerBSegNum.Value); i++)
                {
                    layerStr[i] = "B";
                }
                // Layer C starts right after A and B and runs up to segNum. If A + B already
                // reaches segNum, this loop does nothing and no column gets "C".
                for (int i = (layerASegNum.Value + layerBSegNum.Value); i < segNum; i++)
                {
                    layerStr[i] = "C";
                }
                // Columns beyond the configured segment count show "---".
                for (int i = segNum; i < 33; i++)
                {
                    layerStr[i] = "---";
                }

                // Pushes the layer letters to the display; the super-segment row was already
                // cleared above.
                m_MERvsSegResult.Layer0.Text = layerStr[0];
                m_MERvsSegResult.Layer1.Text = layerStr[1];
                m_MERvsSegResult.Layer2.Text = layerStr[2];
                m_MERvsSegResult.Layer3.Text = layerStr[3];
                m_MERvsSegResult.Layer4.Text = layerStr[4];
                m_MERvsSegResult.Layer5.Text = layerStr[5];
                m_MERvsSegResult.Layer6.Text = layerStr[6];
                m_MERvsSegResult.Layer7.Text = layerStr[7];
                m_MERvsSegResult.Layer8.Text = layerStr[8];
                m_MERvsSegResult.Layer9.Text = layerStr[9];
                m_MERvsSegResult.Layer10.Text = layerStr[10];
                m_MERvsSegResult.Layer11.Text = layerStr[11];
                m_MERvsSegResult.Layer12.Text = layerStr[12];
                m_MERvsSegResult.Layer13.Text = layerStr[13];
                m_MERvsSegResult.Layer14.Text = layerStr[14];
                m_MERvsSegResult.Layer15.Text = layerStr[15];
                m_MERvsSegResult.Layer16.Text = layerStr[16];
                m_MERvsSegResult.Layer17.Text = layerStr[17];
                m_MERvsSegResult.Layer18.Text = layerStr[18];
                m_MERvsSegResult.Layer19.Text = layerStr[19];
                m_MERvsSegResult.Layer20.Text = layerStr[20];
                m_MERvsSegResult.Layer21.Text = layerStr[21];
                m_MERvsSegResult.Layer22.Text = layerStr[22];
                m_MERvsSegResult.Layer23.Text = layerStr[23];
                m_MERvsSegResult.Layer24.Text = layerStr[24];
                m_MERvsSegResult.Layer25.Text = layerStr[25];
                m_MERvsSegResult.Layer26.Text = layerStr[26];
                m_MERvsSegResult.Layer27.Text = layerStr[27];
                m_MERvsSegResult.Layer28.Text = layerStr[28];
                m_MERvsSegResult.Layer29.Text = layerStr[29];
                m_MERvsSegResult.Layer30.Text = layerStr[30];
                m_MERvsSegResult.Layer31.Text = layerStr[31];
                m_MERvsSegResult.Layer32.Text = layerStr[32];

            }
            // The MER list is read the same way for every radio standard. Its position i lines up
            // with column i of the layer and super-segment rows filled above.
            merParam = m_data.SafeGet<SAListParameter<float>>("MERvsSegment");

            if (merParam != null)
            {
                // Fixed at 33 so each MER cell below can be read by a constant index, whatever the
                // list length is. The list is expected to hold no more than 33 values.
                SpannedArray<float> m_MERvsSegment = new SpannedArray<float>(33);
                for (int i = 0; i < merParam.Value.Length; i++)
                {
                    m_MERvsSegment[i] = merParam.Value[i];
                }

                // Positions with no measured value are padded with -999, which the checks below
                // turn into "---". For example, a 13-value list leaves indices 13..32 at -999.
                for (int i = merParam.Value.Length; i < 33; i++)
                {
                    m_MERvsSegment[i] = -999f;
                }

                // A value is shown as "---" when it is the -999 padding or NaN; any other value is
                // printed with two decimals, so 27.5 becomes "27.50".
                if (m_MERvsSegment[0].Equals(-999f) || (double.IsNaN(m_MERvsSegment[0])))
                {
                    m_MERvsSegResult.MER0.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER0.Text = String.Format("{0:F2}", m_MERvsSegment[0]);
                }

                if (m_MERvsSegment[1].Equals(-999f) || (double.IsNaN(m_MERvsSegment[1])))
                {
                    m_MERvsSegResult.MER1.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER1.Text = String.Format("{0:F2}", m_MERvsSegment[1]);
                }
                
                if (m_MERvsSegment[2].Equals(-999f) || (double.IsNaN(m_MERvsSegment[2])))
                {
                    m_MERvsSegResult.MER2.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER2.Text = String.Format("{0:F2}", m_MERvsSegment[2]);
                }
                
                if (m_MERvsSegment[3].Equals(-999f) ||(double.IsNaN(m_MERvsSegment[3])))
                {
                    m_MERvsSegResult.MER3.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER3.Text = String.Format("{0:F2}", m_MERvsSegment[3]);
                }

                if (m_MERvsSegment[4].Equals(-999f) || (double.IsNaN(m_MERvsSegment[4])))
                {
                    m_MERvsSegResult.MER4.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER4.Text = String.Format("{0:F2}", m_MERvsSegment[4]);
                }

                if (m_MERvsSegment[5].Equals(-999f) || (double.IsNaN(m_MERvsSegment[5])))
                {
                    m_MERvsSegResult.MER5.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER5.Text = String.Format("{0:F2}", m_MERvsSegment[5]);
                }

                if (m_MERvsSegment[6].Equals(-999f) || (double.IsNaN(m_MERvsSegment[6])))
                {
                    m_MERvsSegResult.MER6.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER6.Text = String.Format("{0:F2}", m_MERvsSegment[6]);
                }

                if (m_MERvsSegment[7].Equals(-999f) || (double.IsNaN(m_MERvsSegment[7])))
                {
                    m_MERvsSegResult.MER7.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER7.Text = String.Format("{0:F2}", m_MERvsSegment[7]);
                }

                if (m_MERvsSegment[8].Equals(-999f) || (double.IsNaN(m_MERvsSegment[8])))
                {
                    m_MERvsSegResult.MER8.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER8.Text = String.Format("{0:F2}", m_MERvsSegment[8]);
                }

                if (m_MERvsSegment[9].Equals(-999f) || (double.IsNaN(m_MERvsSegment[9])))
                {
                    m_MERvsSegResult.MER9.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER9.Text = String.Format("{0:F2}", m_MERvsSegment[9]);
                }

                if (m_MERvsSegment[10].Equals(-999f) || (double.IsNaN(m_MERvsSegment[10])))
                {
                    m_MERvsSegResult.MER10.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER10.Text = String.Format("{0:F2}", m_MERvsSegment[10]);
                }

                if (m_MERvsSegment[11].Equals(-999f) || (double.IsNaN(m_MERvsSegment[11])))
                {
                    m_MERvsSegResult.MER11.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER11.Text = String.Format("{0:F2}", m_MERvsSegment[11]);
                }

                if (m_MERvsSegment[12].Equals(-999f) || (double.IsNaN(m_MERvsSegment[12])))
                {
                    m_MERvsSegResult.MER12.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER12.Text = String.Format("{0:F2}", m_MERvsSegment[12]);
                }

                // From this cell to the end, only the -999 padding selects the placeholder; there
                // is no NaN test, so any other float is passed straight to the two-decimal format.
                if (m_MERvsSegment[13].Equals(-999f))
                {
                    m_MERvsSegResult.MER13.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER13.Text = String.Format("{0:F2}", m_MERvsSegment[13]);
                }

                if (m_MERvsSegment[14].Equals(-999f))
                {
                    m_MERvsSegResult.MER14.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER14.Text = String.Format("{0:F2}", m_MERvsSegment[14]);
                }

                if (m_MERvsSegment[15].Equals(-999f))
                {
                    m_MERvsSegResult.MER15.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER15.Text = String.Format("{0:F2}", m_MERvsSegment[15]);
                }

                if (m_MERvsSegment[16].Equals(-999f))
                {
                    m_MERvsSegResult.MER16.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER16.Text = String.Format("{0:F2}", m_MERvsSegment[16]);
                }

                if (m_MERvsSegment[17].Equals(-999f))
                {
                    m_MERvsSegResult.MER17.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER17.Text = String.Format("{0:F2}", m_MERvsSegment[17]);
                }

                if (m_MERvsSegment[18].Equals(-999f))
                {
                    m_MERvsSegResult.MER18.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER18.Text = String.Format("{0:F2}", m_MERvsSegment[18]);
                }

                if (m_MERvsSegment[19].Equals(-999f))
                {
                    m_MERvsSegResult.MER19.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER19.Text = String.Format("{0:F2}", m_MERvsSegment[19]);
                }

                if (m_MERvsSegment[20].Equals(-999f))
                {
                    m_MERvsSegResult.MER20.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER20.Text = String.Format("{0:F2}", m_MERvsSegment[20]);
                }

                if (m_MERvsSegment[21].Equals(-999f))
                {
                    m_MERvsSegResult.MER21.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER21.Text = String.Format("{0:F2}", m_MERvsSegment[21]);
                }

                if (m_MERvsSegment[22].Equals(-999f))
                {
                    m_MERvsSegResult.MER22.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER22.Text = String.Format("{0:F2}", m_MERvsSegment[22]);
                }

                if (m_MERvsSegment[23].Equals(-999f))
                {
                    m_MERvsSegResult.MER23.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER23.Text = String.Format("{0:F2}", m_MERvsSegment[23]);
                }

                if (m_MERvsSegment[24].Equals(-999f))
                {
                    m_MERvsSegResult.MER24.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER24.Text = String.Format("{0:F2}", m_MERvsSegment[24]);
                }

                if (m_MERvsSegment[25].Equals(-999f))
                {
                    m_MERvsSegResult.MER25.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER25.Text = String.Format("{0:F2}", m_MERvsSegment[25]);
                }

                if (m_MERvsSegment[26].Equals(-999f))
                {
                    m_MERvsSegResult.MER26.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER26.Text = String.Format("{0:F2}", m_MERvsSegment[26]);
                }

                if (m_MERvsSegment[27].Equals(-999f))
                {
                    m_MERvsSegResult.MER27.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER27.Text = String.Format("{0:F2}", m_MERvsSegment[27]);
                }

                if (m_MERvsSegment[28].Equals(-999f))
                {
                    m_MERvsSegResult.MER28.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER28.Text = String.Format("{0:F2}", m_MERvsSegment[28]);
                }

                if (m_MERvsSegment[29].Equals(-999f))
                {
                    m_MERvsSegResult.MER29.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER29.Text = String.Format("{0:F2}", m_MERvsSegment[29]);
                }

                if (m_MERvsSegment[30].Equals(-999f))
                {
                    m_MERvsSegResult.MER30.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER30.Text = String.Format("{0:F2}", m_MERvsSegment[30]);
                }

                if (m_MERvsSegment[31].Equals(-999f))
                {
                    m_MERvsSegResult.MER31.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER31.Text = String.Format("{0:F2}", m_MERvsSegment[31]);
                }

                if (m_MERvsSegment[32].Equals(-999f))
                {
                    m_MERvsSegResult.MER32.Text = "---";
                }
                else
                {
                    m_MERvsSegResult.MER32.Text = String.Format("{0:F2}", m_MERvsSegment[32]);
                }
            }
            else
            {
                // With no MER list in the dictionary, all 33 MER cells show the placeholder.
                m_MERvsSegResult.MER0.Text = "---";
                m_MERvsSegResult.MER1.Text = "---";
                m_MERvsSegResult.MER2.Text = "---";
                m_MERvsSegResult.MER3.Text = "---";
                m_MERvsSegResult.MER4.Text = "---";
                m_MERvsSegResult.MER5.Text = "---";
                m_MERvsSegResult.MER6.Text = "---";
                m_MERvsSegResult.MER7.Text = "---";
                m_MERvsSegResult.MER8.Text = "---";
                m_MERvsSegResult.MER9.Text = "---";
                m_MERvsSegResult.MER10.Text = "---";
                m_MERvsSegResult.MER11.Text = "---";
                m_MERvsSegResult.MER12.Text = "---";
                m_MERvsSegResult.MER13.Text = "---";
                m_MERvsSegResult.MER14.Text = "---";
                m_MERvsSegResult.MER15.Text = "---";
                m_MERvsSegResult.MER16.Text = "---";
                m_MERvsSegResult.MER17.Text = "---";
                m_MERvsSegResult.MER18.Text = "---";
                m_MERvsSegResult.MER19.Text = "---";
                m_MERvsSegResult.MER20.Text = "---";
                m_MERvsSegResult.MER21.Text = "---";
                m_MERvsSegResult.MER22.Text = "---";
                m_MERvsSegResult.MER23.Text = "---";
                m_MERvsSegResult.MER24.Text = "---";
                m_MERvsSegResult.MER25.Text = "---";
                m_MERvsSegResult.MER26.Text = "---";
                m_MERvsSegResult.MER27.Text = "---";
                m_MERvsSegResult.MER28.Text = "---";
                m_MERvsSegResult.MER29.Text = "---";
                m_MERvsSegResult.MER30.Text = "---";
                m_MERvsSegResult.MER31.Text = "---";
                m_MERvsSegResult.MER32.Text = "---";
            }

            // The border is shown only when both screen annotation and system annotations are on;
            // if either flag is off, it is hidden.
            if (m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value && m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_MERvsSegResult.m_Border.Visible = true;
            }
            else
            {
                m_MERvsSegResult.m_Border.Visible = false;
            }

        }

        /// <summary>
        /// Copies the child's metrics background (set to black in InitializeComponent) onto this
        /// control, replacing the ControlText colour set there. Any gap around the child then
        /// matches its background.
        /// </summary>
        private void UpdateColors()
        {
            BackColor = m_MERvsSegResult.MetricsBackColor;
        }

        /// <summary>
        /// Queues the update through ControlsHelper.SafeBeginInvoke on this control instead of
        /// changing the child display directly in the parameter event. The parameter is re-read
        /// inside the delegate, so the marker shows the value at the time the delegate runs, not
        /// the time of the event.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {               
                IBooleanParameter dirtyparam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_MERvsSegResult.DirtyMarker.Visible = dirtyparam.Value;
                // Invalidate(false) repaints the child display itself without forcing its own
                // child controls to repaint, so the marker's new visibility is drawn.
                m_MERvsSegResult.Invalidate(false);
            }));
        }
    }

}
