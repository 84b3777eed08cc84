/*
 * Draws a TMM configuration panel from values in the measurement's data dictionary. The top map
 * has one block per super segment, and the bottom map has one block per band segment, coloured by
 * super segment and by layer. Below them, text fields or a table describe the selected super
 * segment. The owning view calls ControlActivate and ControlInactivate to hook and unhook handlers
 * for the selected super-segment index and the dirty marker, and calls DrawResults for new
 * results. Both paths end in ConfigureSegMap, which rebuilds both frames under the data object's
 * lock, and only when the radio standard is ISDBT.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.Vsa.DataLib.Interop;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaEngine;
using Agilent.Vsa.Steps.Interop;
using Agilent.SA.Utils;
using System.Reflection;
using Agilent.SA.Graph.ISDBTUtilities;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
	{
	///<summary>
    ///This class implements the TmmSuperSegMetrics dispaly
    ///</summary>
    [DesignerCategory("")]
	public class TmmConfigMetrics : ResultControl
		{
        /// <summary>
        /// The graph control that does the drawing; it is created in InitializeComponent and then
        /// set as DefaultMetrics, so its own designer colours are what UpdateColors reads back.
        /// </summary>
        private Agilent.SA.Graph.ISDBTmmConfig m_TmmConfig;

        private System.ComponentModel.IContainer components;

        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private MeasurementViewContainer m_ParentDisplay;
        private IResultsView m_ParentView;                  
        private IDataDictionary m_data;
        
        /// <summary>
        /// Both frames live as long as this control and are reused by every ConfigureSegMap call,
        /// which empties and refills their segment lists instead of replacing them.
        /// </summary>
        private Frame m_Frame = new Frame();
        private Frame m_Frame_Bottom = new Frame();

        /// <summary>
        /// Rows of the type B table with the header in row 0; null until a type B super segment is
        /// first shown, then kept between calls and reallocated only when the row count changes.
        /// </summary>
        private TypeBTableMember[] m_TypeBTableElements;

        #region Public Functions
        //-----------------------------------------------------------------
        // Public Functions
        //-----------------------------------------------------------------
		public TmmConfigMetrics()
			{
			InitializeComponent();
			}
        ///<summary>
        ///Constructor with arguments
        ///</summary>
        public TmmConfigMetrics(Agilent.SA.Application.IMeasurement meas,
                                IMeasurementViewContainer display, IResultsView view, IDataDictionary dic) : this()
            {
            m_ParentMeas = meas;
            m_ParentDisplay = (MeasurementViewContainer)display;
            m_ParentView = view;
            m_data = dic;
            // Relies on the chained default constructor having already run InitializeComponent;
            // before that m_TmmConfig is null.
            DefaultMetrics = m_TmmConfig;
            }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.m_TmmConfig = new Agilent.SA.Graph.ISDBTmmConfig();
            this.SuspendLayout();


            // 
            // m_border
            // 
            this._border.Size = new System.Drawing.Size(860, 640);
            // 
            // m_TmmConfig
            // 
            this.m_TmmConfig.AnnotationOn = true;
            this.m_TmmConfig.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_TmmConfig.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_TmmConfig.Frame = null;
            this.m_TmmConfig.Frame_Bottom = null;
            this.m_TmmConfig.Location = new System.Drawing.Point(0, 0);
            this.m_TmmConfig.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_TmmConfig.MetricsBackColor = System.Drawing.Color.Black;
            this.m_TmmConfig.MetricsRedColor = System.Drawing.Color.Red;
            this.m_TmmConfig.MetricsTextColor = System.Drawing.Color.White;
            this.m_TmmConfig.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_TmmConfig.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_TmmConfig.Name = "m_TmmConfig";
            this.m_TmmConfig.Size = new System.Drawing.Size(860, 640);
            this.m_TmmConfig.TabIndex = 1;
            this.m_TmmConfig.Theme = Agilent.SA.Types.Themes.TFT;
            // 
            // TmmConfigMetrics
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_TmmConfig);
            this.Name = "TmmConfigMetrics";
            this.Size = new System.Drawing.Size(860, 640);
            this.Controls.SetChildIndex(this.m_TmmConfig, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// this method is from the designer properties
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        ///<summary>
        ///Called when a this measurement is activated. 
        ///When the user selects this measurement, this method will be called.
        ///</summary>
        public void ControlActivate()
        {
            // Rebuilds the maps whenever the selected super-segment index changes;
            // ControlInactivate must remove the same handler, or changes keep triggering rebuilds
            // while the view is inactive.
            IIntParameter tdSuperSegPara = m_data.SafeGet<IIntParameter>("TmmConfigSuperSegIndex");
            tdSuperSegPara.AfterValueChanged += new EventHandler(SuperSeg_Changed);

            IBooleanParameter dirtyMarkerPara = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerPara.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
            // Called once directly so the marker visibility and maps match the current parameter
            // values without waiting for the first change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        ///<summary>
        ///Called when the measurement is deactivated.
        ///When the user selects another measurement or display this 
        ///method will be called.  
        ///</summary>
        public void ControlInactivate()
        {
            IIntParameter tdSuperSegPara = m_data.SafeGet<IIntParameter>("TmmConfigSuperSegIndex");
            // A newly built delegate still unsubscribes the earlier one, because delegate equality
            // compares target and method.
            tdSuperSegPara.AfterValueChanged -= new EventHandler(SuperSeg_Changed);

            IBooleanParameter dirtyMarkerPara = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerPara.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

        private void ConfigureSegMap()
        {
            IIntParameter bandSegNum = m_data.SafeGet<IIntParameter>("Segment Num");
            int superSegmentNum = m_data.SafeGet<IIntParameter>("SuperSeg Num").Value;
            SAListParameter<int> vectorSegNumPerSuperSeg = m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg");
            SAListParameter<int> superSegType = m_data.SafeGet<SAListParameter<int>>("SuperSeg Type");
            SAListParameter<int> vectorSegNumPerLayer = m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer");

            int currSuperSegIndex = m_data.SafeGet<IIntParameter>("TmmConfigSuperSegIndex").Value;
            
            // Walk state for the bottom map: j is the super segment holding the current band
            // segment, j_B its first band segment, offset_B the first band segment of the current
            // layer, k_B the index into the per-layer list, and colorIndex_B the layer colour
            // step.
            int offset_B = 0, j = 0, j_B = 0, k_B = 0;
            int colorIndex_A = 0, colorIndex_B = 0;

            // Add segments
            lock (DataObject.SyncRoot)
            {
                // Initialization
                m_TmmConfig.Frame = m_Frame;
                // Emptied in place because the same Frame object is handed back to the graph on
                // every rebuild.
                while (m_TmmConfig.Frame.Segs.Count > 0)
                {
                    m_TmmConfig.Frame.Segs.RemoveAt(0);
                }
                // With 33 band segments the map is full and only super segments are drawn; with
                // fewer, one extra filler block is counted.
                if (bandSegNum.Value == 33)
                {
                    m_TmmConfig.Frame.SegNum = superSegmentNum;
                }
                else
                {
                    m_TmmConfig.Frame.SegNum = superSegmentNum + 1;
                }

                int i;
                // The length check makes the loop add nothing when the per-super-segment list and
                // the count disagree, which also skips the filler block below.
                for (i = 0; i < superSegmentNum && vectorSegNumPerSuperSeg.Value.Length == superSegmentNum; i++)
                {
                    m_TmmConfig.Frame.Segs.Add(new Segment());
                    Segment segment = (Segment)m_TmmConfig.Frame.Segs[i];
                    segment.Index = i;

                    // Num is the super segment's size in band segments.
                    segment.Num = vectorSegNumPerSuperSeg.Value[i];
                    segment.Position = 0;
                    // Position is the sum of all earlier super-segment sizes; sizes 13, 3, 1 give
                    // positions 0, 13 and 16.
                    for (int k = 0; k < i; k++)
                    {
                        segment.Position = segment.Position + vectorSegNumPerSuperSeg.Value[k];
                    }
                   
                    // The loop bound already keeps i below superSegmentNum, so every super-segment
                    // block is marked Active.
                    if (i < superSegmentNum)
                    {
                        segment.Active = true;         //Band "A" color.
                    }
                    segment.Selected = true;
                    segment.ColorIndex = colorIndex_A;
                    colorIndex_A++;
                }
                // The filler for unused band segments is added only when every super segment was
                // added. With 17 band segments it gets Num 16 at Position 17, and Active false
                // gives it the other colour.
                if (bandSegNum.Value < 33 && m_TmmConfig.Frame.Segs.Count == superSegmentNum)
                {
                    m_TmmConfig.Frame.Segs.Add(new Segment());
                    Segment segment = (Segment)m_TmmConfig.Frame.Segs[superSegmentNum];
                    segment.Index = superSegmentNum;
                    segment.Num = 33 - bandSegNum.Value;
                    segment.Position = bandSegNum.Value;
                    segment.Active = false;       //Band "B" color.
                    segment.Selected = true;
                    segment.ColorIndex = superSegmentNum;
                }
                // Segment Map B.
                j_B = 0; colorIndex_B = 0; offset_B = 0; j = 0; k_B = 0;

                // Starts the layer walk at the selected super segment: offset_B becomes its first
                // band segment, and k_B skips three per-layer entries for each earlier type A
                // super segment, because the per-layer list is only advanced for type A.
                for (int tmpJ_B = 0; tmpJ_B < currSuperSegIndex; tmpJ_B++)
                {
                    offset_B += vectorSegNumPerSuperSeg.Value[tmpJ_B];
                    if (superSegType.Value[tmpJ_B] == 0)
                    {
                        // Type A
                        k_B += 3;
                    }
                }


                
                m_TmmConfig.Frame_Bottom = m_Frame_Bottom;
                while (m_TmmConfig.Frame_Bottom.Segs.Count > 0)
                {
                    m_TmmConfig.Frame_Bottom.Segs.RemoveAt(0);
                }
                // One block per band segment, each at its own index as position.
                m_TmmConfig.Frame_Bottom.SegNum = bandSegNum.Value;
                
                for (int i_B = 0; i_B < m_TmmConfig.Frame_Bottom.SegNum; i_B++)
                {
                    m_TmmConfig.Frame_Bottom.Segs.Add(new Segment());
                    Segment segment = (Segment)m_TmmConfig.Frame_Bottom.Segs[i_B];
                    segment.Index = i_B;
                    segment.Position = i_B;
                    if (i_B < bandSegNum.Value) //Band "A" color.
                    {
                        segment.Active = true;
                    }
                    // When the type list has no entry for the selected index, no colour or
                    // selection is set and the blocks keep the defaults of a new Segment.
                    if (superSegType.Value.Length > currSuperSegIndex)
                    {
                        if (superSegType.Value[currSuperSegIndex] == 0)    //band"A"
                        {
                            // When the super-segment list length disagrees with the count, or the
                            // walk is past the band, the block is drawn selected with colour 0
                            // instead.
                            if (vectorSegNumPerSuperSeg.Value.Length == superSegmentNum && j_B < bandSegNum.Value)
                            {
                                // Steps into the next super segment when the block lies just past
                                // the end of super segment j; with sizes 13 and 4, block 13 moves
                                // j to 1 and j_B to 13.
                                if (i_B - j_B == vectorSegNumPerSuperSeg.Value[j])
                                {
                                    // update because of "B" color.
                                    j_B += vectorSegNumPerSuperSeg.Value[j];
                                    j = j + 1;
                                }
                                if (i_B - j_B < vectorSegNumPerSuperSeg.Value[j])
                                {
                                    // update "B" color.
                                    if (currSuperSegIndex == j)
                                    {
                                        // Inside the selected type A super segment, this steps to
                                        // the next layer when the block passes the end of layer
                                        // k_B. With layers 5, 8 and 0 starting at block 0, block 5
                                        // moves offset_B to 5 and colorIndex_B to 1, so blocks 0-4
                                        // get colour 0 and blocks 5-12 get colour 1.
                                        if (i_B - offset_B == vectorSegNumPerLayer.Value[k_B])
                                        {
                                            offset_B += vectorSegNumPerLayer.Value[k_B];                                            
                                            k_B++;
                                            colorIndex_B++;
                                        }
                                        if (i_B - offset_B < vectorSegNumPerLayer.Value[k_B])
                                        {
                                            segment.ColorIndex = j + colorIndex_B;  //"B" color
                                            segment.Selected = true;			//Always true.
                                        }
                                    }
                                    else
                                    {
                                        // Other super segments are drawn unselected. After the
                                        // selected type A one, their colour is shifted by the
                                        // layers stepped through, so in the example above block 13
                                        // gets colour 2.
                                        segment.Selected = false;
                                        segment.ColorIndex = j + colorIndex_B;  //"B" color
                                    }
                                }
                            }
                            else
                            {
                                segment.Selected = true;
                                segment.ColorIndex = 0;                             //Always selected "A".
                            }
                        }
                        else                                                    //band"B"
                        {
                            if (vectorSegNumPerSuperSeg.Value.Length == superSegmentNum && j_B < bandSegNum.Value)
                            {
                                if (i_B - j_B == vectorSegNumPerSuperSeg.Value[j])
                                {
                                    j_B += vectorSegNumPerSuperSeg.Value[j];
                                    j = j + 1;
                                }
                                if (i_B - j_B < vectorSegNumPerSuperSeg.Value[j])
                                {
                                    // update "B" color.
                                    segment.Selected = (currSuperSegIndex == j) ? true : false;
                                    // For a type B selection colorIndex_B stays 0, so each super
                                    // segment takes its own index as colour and only the selected
                                    // one is highlighted.
                                    segment.ColorIndex = j + colorIndex_B;  // update "B" color.
                                }
                                
                            }
                            else
                            {
                                segment.Selected = true;
                                segment.ColorIndex = 0;                         //Band "B" color.
                            }
                        }
                    }
                }

            //**********************
            //********* Annotations
            //**********************
            // Mode
            m_TmmConfig.Mode.Text = Convert.ToInt32(m_data.SafeGet<IEnumParameter>("Mode").Value).ToString();
            // Guard Interval
            m_TmmConfig.GI.Text = Utilities.GetFormattedValue(m_data, "Guard Interval"); 
            
            // Total Segment
            m_TmmConfig.TotalSegNum.Text = Utilities.GetFormattedValue(m_data, "SegNumTmm");
            // Super Segment Number
            m_TmmConfig.SuperSegNum.Text = Utilities.GetFormattedValue(m_data, "SuperSeg Num");
            // Current Super Segment Index
            m_TmmConfig.SuperSegIndex.Text = Utilities.GetFormattedValue(m_data, "TmmConfigSuperSegIndex");
            
            // Current Super Segment Info
            var partialRecepPara = m_data.SafeGet<SAListParameter<bool>>("Vector-Partial Reception");
            // The offsets below index these lists as follows: the per-layer lists take three
            // entries per type A super segment, and the per-segment lists take one entry per
            // segment of type B super segments. The difference list takes one entry per type A
            // super segment and one per type B segment.
            var modulationPara = m_data.SafeGet<SAListParameter<int>>("Modulation Per Layer");
            var modPara = m_data.SafeGet<SAListParameter<int>>("Modulation Per Seg");
            var segOffsetPara = m_data.SafeGet<SAListParameter<int>>("Vector-Center SubChannel");
            var difPara = m_data.SafeGet<SAListParameter<float>>("Vector-Center Frequency Difference");            

            // offset2_TypeA counts band segments in earlier type B super segments; offset3_TypeA
            // is three times the number of earlier type A super segments, so offset3_TypeA / 3 is
            // that number.
            int offset2_TypeA = 0;// New offset,
            int offset3_TypeA = 0; //Offset for the case of Type B.

            //Suppose the Super seg 0 is of type A.
            for (int index = 0; index < currSuperSegIndex; index++)
            {
                // With earlier super segments of types A, B (4 segments) and A, offset3_TypeA ends
                // at 6 and offset2_TypeA at 4.
                if (superSegType.Value[index] == 0)
                {
                    offset3_TypeA += 3;
                }
                else
                {
                    offset2_TypeA += vectorSegNumPerSuperSeg.Value[index];
                }
            }
            //superSegmentTypeA
            if (superSegType.Value.Length > currSuperSegIndex)
            {
                if (superSegType.Value[currSuperSegIndex] == 0)
                {
                    // A type A super segment is always reported as 13 segments with three layers,
                    // and the type B table is hidden.
                    m_TmmConfig.SuperSegType.Text = "A";// Type A
                    m_TmmConfig.SegNum.Text = "13";
                    //Annotation 2nd column.
                    m_TmmConfig.PartialRecep_Label.Visible = true;
                    m_TmmConfig.PartialReception.Visible = true;
                    m_TmmConfig.CenterFreq_Label.Visible = true;
                    m_TmmConfig.CenterFreq.Visible = true;
                    m_TmmConfig.LA_Label.Visible = true;
                    m_TmmConfig.LASegs_Label.Visible = true;
                    m_TmmConfig.LASegs.Visible = true;
                    m_TmmConfig.LAModFormat_Label.Visible = true;
                    m_TmmConfig.LAModFormat.Visible = true;
                    m_TmmConfig.LB_Label.Visible = true;
                    m_TmmConfig.LBSegs_Label.Visible = true;
                    m_TmmConfig.LBSegs.Visible = true;
                    m_TmmConfig.LBModFormat_Label.Visible = true;
                    m_TmmConfig.LBModFormat.Visible = true;
                    m_TmmConfig.LC_Label.Visible = true;
                    m_TmmConfig.LCSegs_Label.Visible = true;
                    m_TmmConfig.LCSegs.Visible = true;
                    m_TmmConfig.LCModFormat_Label.Visible = true;
                    m_TmmConfig.LCModFormat.Visible = true;
                    //Annotation 3nd column.                    
                    m_TmmConfig.TmmConfig_TypeBTable.Visible = false;

                    // Partial Reception
                    if (partialRecepPara.Value[offset3_TypeA / 3])
                    {
                        // The partial reception flag is indexed by the count of earlier type A
                        // super segments, one entry each.
                        m_TmmConfig.PartialReception.Text = "true";
                    }
                    else
                    {
                        m_TmmConfig.PartialReception.Text = "false";
                    }
                    // Center Frequency
                    double currCF = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value * 1e-6;
                    // Centre frequency in MHz is the Hz parameter times 1e-6 plus the difference
                    // entry times 3/7, shown with six decimals; 500 MHz with difference 7 gives
                    // 503.000000.
                    m_TmmConfig.CenterFreq.Text = (currCF + difPara.Value[offset2_TypeA + offset3_TypeA / 3] * 3f / 7f).ToString("F6");
                    // La Segments
                    m_TmmConfig.LASegs.Text = vectorSegNumPerLayer.Value[offset3_TypeA].ToString();
                    // La Modulation Format
                    switch (modulationPara.Value[offset3_TypeA])
                    {
                        // Codes 1, 2 and 3 map to QPSK, 16QAM and 64QAM; any other code leaves the
                        // previous text in place.
                        case 1: m_TmmConfig.LAModFormat.Text = "QPSK";
                            break;
                        case 2: m_TmmConfig.LAModFormat.Text = "16QAM";
                            break;
                        case 3: m_TmmConfig.LAModFormat.Text = "64QAM";
                            break;
                    }

                    m_TmmConfig.LBSegs.Text = vectorSegNumPerLayer.Value[offset3_TypeA + 1].ToString();
                    // A layer with no segments shows --- instead of a modulation format.
                    if (vectorSegNumPerLayer.Value[offset3_TypeA + 1] == 0)
                    {
                        m_TmmConfig.LBModFormat.Text = "---";
                    }
                    else
                    {
                        switch (modulationPara.Value[offset3_TypeA + 1])
                        {
                            case 1: m_TmmConfig.LBModFormat.Text = "QPSK";
                                break;
                            case 2: m_TmmConfig.LBModFormat.Text = "16QAM";
                                break;
                            case 3: m_TmmConfig.LBModFormat.Text = "64QAM";
                                break;
                        }
                    }
                    m_TmmConfig.LCSegs.Text = vectorSegNumPerLayer.Value[offset3_TypeA + 2].ToString();
                    if (vectorSegNumPerLayer.Value[offset3_TypeA + 2] == 0)
                    {
                        m_TmmConfig.LCModFormat.Text = "---";
                    }
                    else
                    {
                        switch (modulationPara.Value[offset3_TypeA + 2])
                        {
                            case 1: m_TmmConfig.LCModFormat.Text = "QPSK";
                                break;
                            case 2: m_TmmConfig.LCModFormat.Text = "16QAM";
                                break;
                            case 3: m_TmmConfig.LCModFormat.Text = "64QAM";
                                break;
                        }
                    }
                }

            else //superSegmentTypeB
                {
                    // A type B super segment hides every layer field and lists its segments in the
                    // table instead.
                    m_TmmConfig.SuperSegType.Text = "B";
                    //Annotation 1st column.
                    m_TmmConfig.SegNum.Text = vectorSegNumPerSuperSeg.Value[currSuperSegIndex].ToString();
                    //Annotation 2nd column.
                    m_TmmConfig.PartialRecep_Label.Visible = false;
                    m_TmmConfig.PartialReception.Visible = false;
                    m_TmmConfig.CenterFreq_Label.Visible = false;
                    m_TmmConfig.CenterFreq.Visible = false;
                    m_TmmConfig.LA_Label.Visible = false;
                    m_TmmConfig.LASegs_Label.Visible = false;
                    m_TmmConfig.LASegs.Visible = false;
                    m_TmmConfig.LAModFormat_Label.Visible = false;
                    m_TmmConfig.LAModFormat.Visible = false;
                    m_TmmConfig.LB_Label.Visible = false;
                    m_TmmConfig.LBSegs_Label.Visible = false;
                    m_TmmConfig.LBSegs.Visible = false;
                    m_TmmConfig.LBModFormat_Label.Visible = false;
                    m_TmmConfig.LBModFormat.Visible = false;
                    m_TmmConfig.LC_Label.Visible = false;
                    m_TmmConfig.LCSegs_Label.Visible = false;
                    m_TmmConfig.LCSegs.Visible = false;
                    m_TmmConfig.LCModFormat_Label.Visible = false;
                    m_TmmConfig.LCModFormat.Visible = false;
                    //Annotation 3nd column.
                    m_TmmConfig.TmmConfig_TypeBTable.Visible = true;
                    
                    // Segment Offset. 
                    int segOffset = offset2_TypeA + offset3_TypeA / 3 * 13;

                    // segOffset is the band segment number of this super segment's first segment,
                    // counting 13 per earlier type A super segment; one type A and a 3-segment
                    // type B before it give 16.
                    string[] sCentreSubChannel = new string[vectorSegNumPerSuperSeg.Value[currSuperSegIndex]];
                    string[] sModulation = new string[vectorSegNumPerSuperSeg.Value[currSuperSegIndex]];	// Added for supporting 64-Qam
                    // Sub-channel and modulation come from per-segment lists that skip type A
                    // super segments, so reading starts at offset2_TypeA.
                    for (int index = offset2_TypeA; index < offset2_TypeA + vectorSegNumPerSuperSeg.Value[currSuperSegIndex]; index++)
                    {
                        sCentreSubChannel[index - offset2_TypeA] = segOffsetPara.Value[index].ToString();
                        switch (modPara.Value[index])
                        {
                            case 1:
                                sModulation[index - offset2_TypeA] = "QPSK";
                                break;
                            case 2:
                                sModulation[index - offset2_TypeA] = "16QAM";
                                break;
                            case 3:
                                sModulation[index - offset2_TypeA] = "64QAM";
                                break;
                        }
                    }

                    string[] sPartialRecpMode = new string[vectorSegNumPerSuperSeg.Value[currSuperSegIndex]];
                    string[] sCentreFreq = new string[vectorSegNumPerSuperSeg.Value[currSuperSegIndex]];
                    // The difference list also holds one entry per earlier type A super segment,
                    // so its start adds offset3_TypeA / 3.
                    for (int index = offset2_TypeA + offset3_TypeA / 3; index < offset2_TypeA + offset3_TypeA / 3 + vectorSegNumPerSuperSeg.Value[currSuperSegIndex]; index++)
                    {
                        // sPartialRecpMode holds the frequency difference with no decimals; it
                        // fills the Center Freq Diff column through UpdateTableElement.
                        sPartialRecpMode[index - (offset2_TypeA + offset3_TypeA / 3)] = difPara.Value[index].ToString("F0");
                        double currCF = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value * 1e-6;
                        sCentreFreq[index - offset2_TypeA - offset3_TypeA / 3] = (currCF + difPara.Value[index] * 3f / 7f).ToString("F6");
                    }
                    int numSegNum = vectorSegNumPerSuperSeg.Value[currSuperSegIndex];
                    // Row 0 is the header, so the table needs one row more than there are
                    // segments; it is reallocated only when that size changes and otherwise
                    // overwritten in place.
                    if (m_TypeBTableElements == null || m_TypeBTableElements.Length != numSegNum + 1)
                    {
                        m_TypeBTableElements = new TypeBTableMember[numSegNum + 1];
                    }
                    m_TypeBTableElements[0].SegIndex = "Seg #";
                    m_TypeBTableElements[0].CtrSubChan = "Center Sub-Channel";
                    m_TypeBTableElements[0].CFDiff = "Center Freq Diff";
                    m_TypeBTableElements[0].CF = "Center Freq (MHz)";
                    m_TypeBTableElements[0].ModFormat = "Modulation";

                    for (int index = 0; index < numSegNum; index++)
                    {
                        // Fills rows 1 to numSegNum, numbered from segOffset.
                        UpdateTableElement(ref m_TypeBTableElements, index, segOffset, (string)sCentreSubChannel[index], (string)sPartialRecpMode[index], (string)sCentreFreq[index], (string)sModulation[index]);
                    }
                }
            }
            // Once a type B super segment has been shown, the table persists and is still passed
            // on when a type A one is selected; its visibility was already set in the branch
            // above.
            if (m_TypeBTableElements != null)
            {
                m_TmmConfig.SetTypeBTableValue(m_TypeBTableElements);
            }
            else
            {
                // No type B super segment has been shown yet, so there are no rows and the table
                // stays hidden.
                m_TmmConfig.TmmConfig_TypeBTable.Visible = false;
            }

            // Requests a repaint of this control after both frames and all annotations are
            // updated.
            Invalidate();
            } // Lock
        }

        ///<summary>
        ///This function does what is necessary to draw the results.
        ///Display refreshes are usually cached so therefore this method needs to be
        ///called to show new results.
        ///</summary>
        public void DrawResults()
            {
            bool is_tmmConfigOn;
            bool is_sysAnnotOn;
            is_tmmConfigOn = m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value;
            is_sysAnnotOn = m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value;

            // The panel is visible only when both the screen annotation and system annotation
            // switches are on; the maps below are still rebuilt while it is hidden.
            if (!(is_tmmConfigOn == true && is_sysAnnotOn == true))
            {
                m_TmmConfig.Visible = false;
            }
            else
            {
                m_TmmConfig.Visible = true;
            }

            UpdateColors();

            // The maps are rebuilt only for the ISDBT radio standard; otherwise the frames keep
            // their last contents.
            if (m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                ConfigureSegMap();
            }
            }

        #region Private Methods

		private void UpdateColors()
			{
			// Use the gpsa color scheme by default
			m_TmmConfig.ForeColor = DefaultMetrics.MetricsTextColor;
            // DefaultMetrics was set to m_TmmConfig in the constructor, so these lines reapply the
            // graph's own designer colours, white text on black.
            m_TmmConfig.BackColor = DefaultMetrics.MetricsBackColor;
            m_TmmConfig.CurrSuperSegInfo_Title.ForeColor = Color.Aqua;
         
            // Gives the hosting control the same background colour as the graph.
            BackColor = m_TmmConfig.MetricsBackColor;
			}

        /// <summary>
        /// Handle dirty marker show/hide.
        /// </summary>
        /// <param name="sender">The object who trigger this event.</param>
        /// <param name="e">The event argument.</param>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The work is posted with ControlsHelper.SafeBeginInvoke, so it runs on this control's
            // thread after the handler returns rather than during the parameter event.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                IBooleanParameter showMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_TmmConfig.DirtyMarker.Visible = showMarker.Value;
                m_TmmConfig.Invalidate(false);
                // UpdateGraph rebuilds the maps for ISDBT and then refreshes the graph.
                UpdateGraph();
            }));
        }

        #endregion                    

        #region Event handler
        /// <summary>
        /// Hooked to TmmConfigSuperSegIndex in ControlActivate and unhooked in ControlInactivate.
        /// </summary>
        public void SuperSeg_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // One refresh happens before the rebuild and UpdateGraph refreshes again after it,
                // so the new selection appears in both maps and the annotations.
                m_TmmConfig.Refresh();
                UpdateGraph();
            }));
        }

        /// <summary>
        /// Shared by both change handlers; it does the same rebuild as DrawResults, but repaints
        /// immediately with Refresh instead of only invalidating.
        /// </summary>
        private void UpdateGraph()
        {
            if (m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                ConfigureSegMap();
            }
            m_TmmConfig.Refresh();
        }
        #endregion

        private void UpdateTableElement(ref TypeBTableMember[] tableElements, int index, int indexOffset, string ctrSubChan, string CFDiff_B,
                               string CF_B, string mod)
        {
            // Writes row index + 1 because row 0 is the header; the segment number is index plus
            // the offset in two digits, so index 2 with offset 16 gives "  18".
            tableElements[index + 1].SegIndex = "  " + (index + indexOffset).ToString("D2");
            tableElements[index + 1].CtrSubChan = ctrSubChan;
            tableElements[index + 1].CFDiff = CFDiff_B;
            tableElements[index + 1].CF = CF_B;
            tableElements[index + 1].ModFormat = mod;
        }
    }
}
