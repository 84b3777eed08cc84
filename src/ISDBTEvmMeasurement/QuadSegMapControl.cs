/*
 * Shows an ISDB-T segment map: a top strip of band blocks, a bottom strip with one cell per
 * transmitted segment, and two text labels that describe the current selection and its modulation.
 * Every value comes by string name from the parameter dictionary passed to the constructor.
 * ControlActivate subscribes handlers to selection and segment-count changes, and
 * ControlInactivate removes them. Each handler posts to the UI thread and calls UpdateGraph, which
 * rebuilds both strips and both labels through ConfigureSegMap and then repaints. ConfigureSegMap
 * builds the map from a per-segment configuration vector for most radio standards, and from
 * super-segment lists for the ISDBT_3Seg standard, while holding the DataObject.SyncRoot lock.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ISDBTUtilities;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;
using MetricsDisplayBase = Agilent.SA.Graph.MetricsDisplayBase;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using IDataObject = Keysight.SA.Data.IDataObject;
using Agilent.SA.Measurements.ISDBTEvmMeasurement;
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    #region MIN MAX MAP Graph
    /// <summary>
    /// Result control that hosts one TmmSegMap graph and four docked labels. The segment map
    /// doubles as the control's DefaultMetrics, so its metric colors drive the label colors in
    /// UpdateColors.
    /// </summary>
    [DesignerCategory("")]
    public class QuadSegMapControl : ResultControl
    {
        /// <summary>
        /// Top-strip frame. The same instance is reassigned to the map and emptied on every
        /// rebuild, never replaced, so the map always draws this object.
        /// </summary>
        Frame m_Frame = new Frame();
        /// <summary>
        /// Bottom-strip frame, reused in the same way. It holds one Segment per transmitted
        /// segment, and "Segment Num" sets how many.
        /// </summary>
        Frame m_Frame_Bottom = new Frame();

        #region Fields
        /// <summary>
        /// Five-pixel spacer docked at the top. It gets colors in UpdateColors but DrawResults
        /// never hides it.
        /// </summary>
        Label m_Blank1Label;
        /// <summary>
        /// The map graph itself. ConfigureSegMap fills its Frame and Frame_Bottom, and event
        /// handlers refresh it.
        /// </summary>
        Agilent.SA.Graph.TmmSegMap m_SegMap;
        private System.ComponentModel.IContainer components;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private MeasurementViewContainer m_ParentDisplay;
        private IResultsView m_ParentView;
        /// <summary>
        /// Shared parameter dictionary. Every read in this class goes through SafeGet with a
        /// literal parameter name, so a renamed parameter must be changed at each lookup.
        /// </summary>
        private IDataDictionary m_Data;
        /// <summary>
        /// Upper text line, for example "Layer: B (Segment 1 - 7)" or "Super Segment: 1 (Segment 13
        /// - 15)", rewritten on each rebuild.
        /// </summary>
        private Label m_LayerSegLabel;
        /// <summary>
        /// Subscription guard for the data-parameter handlers. It is 0 when they are detached and 1
        /// after ControlActivate, and it returns to 0 after ControlInactivate. Repeated activations
        /// therefore do not attach the handlers twice.
        /// </summary>
        private int m_eventCount = 0;
        /// <summary>
        /// Lower text line that lists the modulation type or types of the current selection.
        /// </summary>
        private Label m_ModulationLabel;
        private Label m_Blank2Label; 
        /// <summary>
        /// Layer A count parameter that was actually subscribed at activation, either the plain or
        /// the Tsb variant, kept so that detaching targets the same object.
        /// </summary>
        private IIntParameter m_LASegCountParam;
        /// <summary>
        /// Layer B counterpart of m_LASegCountParam, chosen and stored at the same time.
        /// </summary>
        private IIntParameter m_LBSegCountParam;
        #endregion
        /// <summary>
        /// Stores the collaborators, builds the child controls, and only then points DefaultMetrics
        /// at m_SegMap. m_SegMap is still null before InitializeComponent runs, so these two steps
        /// cannot be swapped.
        /// </summary>
        public QuadSegMapControl(Agilent.SA.Application.IMeasurement meas, IMeasurementViewContainer display, IResultsView view, IDataDictionary dic)
        {
           
            m_ParentMeas = meas;
            // Direct cast: a container that is not a MeasurementViewContainer throws
            // InvalidCastException here, during construction.
            m_ParentDisplay = (MeasurementViewContainer)display;
            m_ParentView = view;
            m_Data = dic;
            InitializeComponent();


            // UpdateColors reads every color from DefaultMetrics, so after this line the map's
            // metric colors become the label colors.
            this.DefaultMetrics = this.m_SegMap;

        }


        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed children are released only on an explicit Dispose, not when called from a
            // finalizer, which is the standard disposing pattern.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class still gets its own cleanup in both cases.
            base.Dispose(disposing);
        }


        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Blank1Label = new System.Windows.Forms.Label();
            this.m_SegMap = new TmmSegMap();
            this.m_LayerSegLabel = new System.Windows.Forms.Label();
            this.m_ModulationLabel = new System.Windows.Forms.Label();
            this.m_Blank2Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(456, 420);
            // 
            // blank1Label
            // 
            this.m_Blank1Label.BackColor = System.Drawing.Color.Transparent;
            this.m_Blank1Label.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_Blank1Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Blank1Label.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_Blank1Label.Location = new System.Drawing.Point(0, 0);
            this.m_Blank1Label.Name = "m_Blank1Label";
            this.m_Blank1Label.Size = new System.Drawing.Size(456, 5);
            this.m_Blank1Label.TabIndex = 2;
            // 
            // m_SegMap
            // 
            this.m_SegMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SegMap.AnnotationOn = true;
            this.m_SegMap.BackColor = System.Drawing.Color.Black;
            this.m_SegMap.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_SegMap.Frame = null;
            this.m_SegMap.Frame_Bottom = null;
            this.m_SegMap.Location = new System.Drawing.Point(0, 80);
            this.m_SegMap.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_SegMap.MetricsBackColor = System.Drawing.Color.Black;
            this.m_SegMap.MetricsRedColor = System.Drawing.Color.Red;
            this.m_SegMap.MetricsTextColor = System.Drawing.Color.White;
            this.m_SegMap.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_SegMap.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_SegMap.Name = "m_SegMap";
            this.m_SegMap.Padding = new System.Windows.Forms.Padding(2);
            this.m_SegMap.Size = new System.Drawing.Size(456, 364);
            this.m_SegMap.TabIndex = 5;
            this.m_SegMap.Theme = Agilent.SA.Types.Themes.Default;
            // 
            // m_LayerSegLabel
            // 
            this.m_LayerSegLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_LayerSegLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_LayerSegLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LayerSegLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_LayerSegLabel.Location = new System.Drawing.Point(0, 5);
            this.m_LayerSegLabel.Name = "m_LayerSegLabel";
            this.m_LayerSegLabel.Size = new System.Drawing.Size(456, 30);
            this.m_LayerSegLabel.TabIndex = 6;
            this.m_LayerSegLabel.Text = "Layer: A";
            // 
            // m_ModulationLabel
            // 
            this.m_ModulationLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_ModulationLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_ModulationLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ModulationLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_ModulationLabel.Location = new System.Drawing.Point(0, 35);
            this.m_ModulationLabel.Name = "m_ModulationLabel";
            this.m_ModulationLabel.Size = new System.Drawing.Size(456, 30);
            this.m_ModulationLabel.TabIndex = 7;
            this.m_ModulationLabel.Text = "Modulation: QPSK";
            // 
            // m_Blank2Label
            // 
            this.m_Blank2Label.BackColor = System.Drawing.Color.Transparent;
            this.m_Blank2Label.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_Blank2Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Blank2Label.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_Blank2Label.Location = new System.Drawing.Point(0, 65);
            this.m_Blank2Label.Name = "m_Blank2Label";
            this.m_Blank2Label.Size = new System.Drawing.Size(456, 5);
            this.m_Blank2Label.TabIndex = 8;
            // 
            // QuadSegMapControl
            // 
            this.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.Controls.Add(this.m_Blank2Label);
            this.Controls.Add(this.m_ModulationLabel);
            this.Controls.Add(this.m_LayerSegLabel);
            this.Controls.Add(this.m_SegMap);
            this.Controls.Add(this.m_Blank1Label);
            this.Name = "QuadSegMapControl";
            this.Size = new System.Drawing.Size(456, 420);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_Blank1Label, 0);
            this.Controls.SetChildIndex(this.m_SegMap, 0);
            this.Controls.SetChildIndex(this.m_LayerSegLabel, 0);
            this.Controls.SetChildIndex(this.m_ModulationLabel, 0);
            this.Controls.SetChildIndex(this.m_Blank2Label, 0);
            this.ResumeLayout(false);
        }

        #endregion
        #region ControlActivate and ControlInactivate
        /// <summary>
        /// Subscribes the selection and count handlers, once per guard cycle, then syncs the dirty
        /// marker. The dirty-marker handler is attached on every call, outside the guard, so each
        /// activation should be paired with exactly one ControlInactivate.
        /// </summary>
        public void ControlActivate()
        {

            //Data Param Register
            if (m_eventCount == 0)
            {
                // The counter is raised before subscribing, so a second activation without an
                // inactivation skips this whole block.
                m_eventCount++;
                // SuperSegIndex, LayerSegSelect, LayerIndex and SegIndex each get their own
                // handler. Each parameter is cast to IDataObject to reach its AfterValueChanged
                // event.
                IIntParameter SuperSegIndexParam = this.m_Data.SafeGet<IIntParameter>("SuperSegIndex");
                ((IDataObject)SuperSegIndexParam).AfterValueChanged += new EventHandler(SuperSeg_Changed);
                IEnumParameter LayerSegParam = this.m_Data.SafeGet<IEnumParameter>("LayerSegSelect");
                ((IDataObject)LayerSegParam).AfterValueChanged += new EventHandler(LayerSeg_Changed);
                IEnumParameter LayerIndexParam = this.m_Data.SafeGet<IEnumParameter>("LayerIndex");
                ((IDataObject)LayerIndexParam).AfterValueChanged += new EventHandler(LayerIndex_Changed);
                IIntParameter SegIndexParam = this.m_Data.SafeGet<IIntParameter>("SegIndex");
                ((IDataObject)SegIndexParam).AfterValueChanged += new EventHandler(SegIndex_Changed);

                // Plain Layer A and B counts are the default. Which count is subscribed decides
                // which edits trigger a redraw.
                IIntParameter LASegCountParam = this.m_Data.SafeGet<IIntParameter>("Layer A Segment Count");
                IIntParameter LBSegCountParam = this.m_Data.SafeGet<IIntParameter>("Layer B Segment Count");
                // Under the TSB radio standard the layer counts live in separate "Tsb" parameters,
                // so the handlers must watch those instead.
                if (this.m_Data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.TSB))
                {
                    LASegCountParam = this.m_Data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                    LBSegCountParam = this.m_Data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
                }
                ((IDataObject)LASegCountParam).AfterValueChanged += new EventHandler(LASegCount_Changed);
                ((IDataObject)LBSegCountParam).AfterValueChanged += new EventHandler(LBSegCount_Changed);
                // Remembered for ControlInactivate, because "Radio Std" may have changed before
                // deactivation.
                m_LASegCountParam = LASegCountParam;
                m_LBSegCountParam = LBSegCountParam;
            }
           

            //Dirty Marker
            IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Attached on every activation, not only the first.
            dirtyMarker.AfterValueChanged += dirtyMarker_ValueChanged;
            // Called once directly so that the marker's visibility matches the current value
            // without waiting for a change event. The work is posted to the UI thread like any
            // other change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Detaches what ControlActivate attached. The data-parameter handlers are removed only
        /// while the guard is nonzero, and the dirty-marker handler is removed on every call.
        /// </summary>
        public void ControlInactivate()
        {
            //Data Param Unregister
            if (m_eventCount != 0)
            {
                // The counter is lowered first, so a second inactivation in a row leaves the
                // handlers alone.
                m_eventCount--;
                IIntParameter SuperSegIndexParam = this.m_Data.SafeGet<IIntParameter>("SuperSegIndex");
                ((IDataObject)SuperSegIndexParam).AfterValueChanged -= new EventHandler(SuperSeg_Changed);
                IEnumParameter LayerSegParam = this.m_Data.SafeGet<IEnumParameter>("LayerSegSelect");
                ((IDataObject)LayerSegParam).AfterValueChanged -= new EventHandler(LayerSeg_Changed);
                IEnumParameter LayerIndexParam = this.m_Data.SafeGet<IEnumParameter>("LayerIndex");
                ((IDataObject)LayerIndexParam).AfterValueChanged -= new EventHandler(LayerIndex_Changed);
                IIntParameter SegIndexParam = this.m_Data.SafeGet<IIntParameter>("SegIndex");
                ((IDataObject)SegIndexParam).AfterValueChanged -= new EventHandler(SegIndex_Changed);
                IIntParameter LASegCountParam = this.m_Data.SafeGet<IIntParameter>("Layer A Segment Count");
                IIntParameter LBSegCountParam = this.m_Data.SafeGet<IIntParameter>("Layer B Segment Count");
                // The handlers are detached from the same objects they were attached to at
                // activation, whatever the current Radio Std.
                if (this.m_Data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.TSB))
                {
                    LASegCountParam = this.m_Data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                    LBSegCountParam = this.m_Data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
                }
                ((IDataObject)m_LASegCountParam).AfterValueChanged -= new EventHandler(LASegCount_Changed);
                ((IDataObject)m_LBSegCountParam).AfterValueChanged -= new EventHandler(LBSegCount_Changed);
            }
            

            //Dirty Marker
            IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removes one attachment of the dirty-marker handler, matching one ControlActivate
            // call.
            dirtyMarker.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        #endregion
        #region Private Functions
        /// <summary>
        /// Rebuilds both map strips and both labels from the current parameters. It writes label
        /// text, so it must run on the UI thread; the handlers reach it through SafeBeginInvoke and
        /// DrawResults calls it directly. The first branch handles every standard except ISDBT_3Seg
        /// using a flat configuration vector. The second branch walks super-segment lists. Both
        /// branches finish by sizing the bottom cells.
        /// </summary>
        private void ConfigureSegMap()
        {
            
                // ISDBT_3Seg is the only standard that takes the super-segment branch.
                if (!m_Data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT_3Seg))
                {
                    // Flat float vector with four entries per segment. For segment k, [k*4] is a
                    // layer code (the label switch below treats 1, 2 and 3 as layers A, B and C),
                    // and [k*4+1] is a modulation code decoded by GetModType. The other two
                    // entries are not read here.
                    SAListParameter<float> segConfigV = m_Data.SafeGet<SAListParameter<float>>("SegConfigV");

                    IEnumParameter layerSegParam = m_Data.SafeGet<IEnumParameter>("LayerSegSelect");
                    IEnumParameter layerParam = m_Data.SafeGet<IEnumParameter>("LayerIndex");
                    IIntParameter indexParam = m_Data.SafeGet<IIntParameter>("SegIndex");

                    // Number of bottom cells, and the width of the first top block.
                    IIntParameter segNum = m_Data.SafeGet<IIntParameter>("Segment Num");
                    // Layer counts and modulation parameters. The count-based label ranges below
                    // assume the layers are contiguous in A, B, C order.
                    IIntParameter numParam = m_Data.SafeGet<IIntParameter>("Layer A Segment Count");
                    IEnumParameter typeParam = m_Data.SafeGet<IEnumParameter>("Layer A Mod Type");
                    IIntParameter num2Param = m_Data.SafeGet<IIntParameter>("Layer B Segment Count");
                    IEnumParameter type2Param = m_Data.SafeGet<IEnumParameter>("Layer B Mod Type");
                    IIntParameter num3Param = m_Data.SafeGet<IIntParameter>("Layer C Segment Count");
                    IEnumParameter type3Param = m_Data.SafeGet<IEnumParameter>("Layer C Mod Type");

                    // Under TSB, the Tsb variants replace the counts and the A and B modulation
                    // parameters before any label is built.
                    if (m_Data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.TSB))
                    {
                        numParam = m_Data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                        typeParam = m_Data.SafeGet<IEnumParameter>("Layer A Mod Type Tsb");
                        num2Param = m_Data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
                        type2Param = m_Data.SafeGet<IEnumParameter>("Layer B Mod Type Tsb");
                        num3Param = m_Data.SafeGet<IIntParameter>("Layer C Segment Count Tsb");
                    }


                    // All frame edits and the remaining parameter reads happen while holding the
                    // shared DataObject.SyncRoot lock.
                    lock (DataObject.SyncRoot)
                    {
                        // Clean SegMap
                        m_SegMap.PictureInvis.Visible = false;
                        // The reused frame is reattached, then emptied one element at a time from
                        // the front until nothing is left.
                        m_SegMap.Frame = m_Frame;
                        while (m_SegMap.Frame.Segs.Count > 0)
                        {
                            m_SegMap.Frame.Segs.RemoveAt(0);
                        }

                        // Allocate Layer
                        m_SegMap.Frame.SegNum = 2;
                        // Identity table, so TotalSeg[i] equals i. It has 13 entries, so the
                        // bottom loop needs "Segment Num" to be at most 13; a larger count throws
                        // IndexOutOfRangeException.
                        int[] TotalSeg = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
                        // Two top blocks split a 33-unit strip: the used segments, then the
                        // remainder. For example, 13 segments gives widths 13 and 20.
                        int[] SegNumInLayer = { (segNum.Value), (33 - segNum.Value) };

                        // Each block's Position is the sum of the widths before it, so with 13
                        // segments the blocks start at 0 and 13.
                        for (int i = 0; i < m_SegMap.Frame.SegNum; i++)
                        {
                            m_SegMap.Frame.Segs.Add(new Segment());
                            Segment seg = ((Segment)(m_SegMap.Frame.Segs[i]));
                            seg.Index = i;
                            seg.Num = SegNumInLayer[i];
                            seg.Position = 0;

                            for (int j = 0; j < i; j++)
                            { seg.Position += SegNumInLayer[j]; }

                            // Only the first block, the used segments, is active; the remainder
                            // block is drawn inactive.
                            if (i < 1) //Controls initially shown band
                                seg.Active = true;

                            // Both top blocks are selected and share color 0, so the top strip
                            // never highlights a layer in this branch.
                            seg.Selected = true;
                            seg.ColorIndex = 0;
                        }


                        // The bottom strip is rebuilt the same way, with one cell per segment.
                        m_SegMap.Frame_Bottom = m_Frame_Bottom;
                        while (m_SegMap.Frame_Bottom.Segs.Count > 0)
                        {
                            m_SegMap.Frame_Bottom.Segs.RemoveAt(0);
                        }

                        m_SegMap.Frame_Bottom.SegNum = segNum.Value;

                        for (int i = 0; i < m_SegMap.Frame_Bottom.SegNum; i++)
                        {
                            m_SegMap.Frame_Bottom.Segs.Add(new Segment());
                            Segment seg2 = ((Segment)(m_SegMap.Frame_Bottom.Segs[i]));
                            // Index and Position both equal the cell number because TotalSeg is
                            // the identity.
                            seg2.Index = TotalSeg[i];
                            seg2.Position = i;

                            // Always true inside this loop, so every bottom cell is active.
                            if (TotalSeg[i] < segNum.Value)
                                seg2.Active = true;

                            // The LayerSegSelect mode decides how each cell is highlighted and
                            // colored. Layer mode colors by the cell's layer code.
                            if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_LAYER))
                            {
                                // Layer code of this segment, from the first of its four vector
                                // entries.
                                int type = (int)segConfigV.Value[TotalSeg[i] * 4];

                                //All Layer (Color to Fix & Selected)
                                if ((LayerEnum)layerParam.Value == LayerEnum.LAYER_ALL)
                                {
                                    // With all layers shown, cells with codes 1 to 3 are selected.
                                    // Any other code leaves Selected as the new Segment created
                                    // it.
                                    if (type > 0 && type < 4)
                                        seg2.Selected = true;
                                }
                                else
                                {
                                    // With one layer shown, the cell is selected when the
                                    // LayerEnum's integer value equals the cell's code.
                                    seg2.Selected = (int)(LayerEnum)layerParam.Value == type;
                                }

                                // Color is the code shifted by two. For example, code 1 gives
                                // ColorIndex 3, the same index that off mode uses.
                                seg2.ColorIndex = type + 2;
                            }
                            else if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_SEGMENT))
                            {
                                // Segment mode highlights only the cell whose number equals
                                // SegIndex and gives every cell a distinct color by position.
                                seg2.Selected = indexParam.Value == TotalSeg[i];
                                seg2.ColorIndex = i;
                            }
                            else if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_OFF))
                            {
                                // Off mode selects every cell with one shared color.
                                seg2.Selected = true;
                                seg2.ColorIndex = 3;
                            }
                        }



                        //Display Layer Label
                        if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_LAYER))
                        {
                            // Label text follows the same mode split. In layer mode each case also
                            // fills in the segment range and the modulation.
                            switch ((LayerEnum)layerParam.Value)
                            {
                                case LayerEnum.LAYER_ALL:
                                    // The "All" modulation list reads the last segment of each
                                    // non-empty layer. With A=1, B=7 and C=5, it reads vector
                                    // entries 1, 29 and 49, which are segments 0, 7 and 12.
                                    m_LayerSegLabel.Text = "Layer: All (Segment 0 - 12)";
                                    String modType3 = "";
                                    if (numParam.Value != 0)
                                    {
                                        modType3 += GetModType((int)segConfigV.Value[(numParam.Value - 1) * 4 + 1]);
                                    }
                                    if (num2Param.Value != 0)
                                    {
                                        modType3 += " " + GetModType((int)segConfigV.Value[(numParam.Value + num2Param.Value - 1) * 4 + 1]);
                                    }
                                    if (num3Param.Value != 0)
                                    {
                                        modType3 += " " + GetModType((int)segConfigV.Value[(numParam.Value + num2Param.Value + num3Param.Value - 1) * 4 + 1]);
                                    }
                                    m_ModulationLabel.Text = "Modulation: " + modType3;
                                    break;
                                // The default label shares the Layer A case, so any unrecognized
                                // layer value is shown as Layer A.
                                case LayerEnum.LAYER_A:
                                default:
                                    // With A=13 this reads "Segment 0 - 12". The modulation text
                                    // is the parameter object converted by string concatenation,
                                    // so it is whatever that object's ToString returns.
                                    m_LayerSegLabel.Text = "Layer: A (Segment 0 - " + (numParam.Value - 1) + ")";
                                    m_ModulationLabel.Text = "Modulation: " + typeParam;
                                    break;
                                case LayerEnum.LAYER_B:
                                    // A zero-count layer is reported as not used instead of
                                    // showing an empty range.
                                    if (num2Param.Value.Equals(0))
                                    {
                                        m_LayerSegLabel.Text = "Layer: B (Not used)";
                                        m_ModulationLabel.Text = "Modulation: ---";
                                    }
                                    else
                                    {
                                        // Layer B starts right after A. With A=1 and B=7 this
                                        // reads "Segment 1 - 7".
                                        m_LayerSegLabel.Text = "Layer: B (Segment " + numParam.Value + " - " + (numParam.Value + num2Param.Value - 1) + ")";
                                        m_ModulationLabel.Text = "Modulation: " + type2Param;
                                    }
                                    break;
                                case LayerEnum.LAYER_C:
                                    if (num3Param.Value.Equals(0))
                                    {
                                        m_LayerSegLabel.Text = "Layer: C (Not used)";
                                        m_ModulationLabel.Text = "Modulation: ---";
                                    }
                                    else
                                    {
                                        // Layer C starts after A and B and always ends at segment
                                        // 12. With A=1 and B=7 it reads "Segment 8 - 12".
                                        m_LayerSegLabel.Text = "Layer: C (Segment " + (numParam.Value + num2Param.Value) + " - 12)";
                                        m_ModulationLabel.Text = "Modulation: " + type3Param;
                                    }
                                    break;
                            }
                        }
                        else if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_SEGMENT))
                        {
                            // Segment mode names the layer of the selected segment from its layer
                            // code. The default shares case 1, so an unexpected code reads as
                            // Layer A.
                            switch ((int)segConfigV.Value[indexParam.Value * 4])
                            {
                                case 1:
                                default:
                                    m_LayerSegLabel.Text = "Segment: " + indexParam.Value + " (Layer A)";
                                    break;
                                case 2:
                                    m_LayerSegLabel.Text = "Segment: " + indexParam.Value + " (Layer B)";
                                    break;
                                case 3:
                                    m_LayerSegLabel.Text = "Segment: " + indexParam.Value + " (Layer C)";
                                    break;
                            }
                            // Modulation comes from the second vector entry of the selected
                            // segment.
                            m_ModulationLabel.Text = "Modulation: " + GetModType((int)segConfigV.Value[indexParam.Value * 4 + 1]);
                        }
                        else
                        {
                            // Off mode reports the sum of the three layer counts and lists the
                            // modulation of each non-empty layer, using the same last-segment
                            // lookup as the "All" case.
                            m_LayerSegLabel.Text = "All: " + (numParam.Value + num2Param.Value + num3Param.Value) + " Segments";
                            String modType4 = "";
                            if (numParam.Value != 0)
                            {
                                modType4 += GetModType((int)segConfigV.Value[(numParam.Value - 1) * 4 + 1]);
                            }
                            if (num2Param.Value != 0)
                            {
                                modType4 += " " + GetModType((int)segConfigV.Value[(numParam.Value + num2Param.Value - 1) * 4 + 1]);
                            }
                            if (num3Param.Value != 0)
                            {
                                modType4 += " " + GetModType((int)segConfigV.Value[(numParam.Value + num2Param.Value + num3Param.Value - 1) * 4 + 1]);
                            }
                            m_ModulationLabel.Text = "Modulation: " + modType4;
                        }
                    }
                }
                else
                {
                    // ISDBT_3Seg branch. The top strip shows super segments and the bottom strip
                    // shows segments, highlighted by super segment, by layer inside a super
                    // segment, or by single segment.
                    IEnumParameter layerSegParam = m_Data.SafeGet<IEnumParameter>("LayerSegSelect");
                    IEnumParameter layerParam = m_Data.SafeGet<IEnumParameter>("LayerIndex");
                    IIntParameter indexParam = m_Data.SafeGet<IIntParameter>("SegIndex");
                    IIntParameter segNum = m_Data.SafeGet<IIntParameter>("Segment Num");

                    // Number of super segments, the top-strip block count before the optional
                    // remainder block.
                    int SuperSegNumTotal = m_Data.SafeGet<IIntParameter>("SuperSeg Num").Value;
                    // Width in segments of each super segment, in order. The block positions and
                    // the bottom-strip walk both need its length to equal SuperSegNumTotal.
                    SAListParameter<int> vectorSegNumPerSuperSeg = m_Data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg");

                    // Per-super-segment type. Type 0 has three entries (layers A, B and C) in the
                    // per-layer width list; other types have none there.
                    SAListParameter<int> superSegType = m_Data.SafeGet<SAListParameter<int>>("SuperSeg Type");
                    // Per-layer widths, three consecutive entries for each type-0 super segment,
                    // in super-segment order.
                    SAListParameter<int> vectorSegNumPerLayer = m_Data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer");

                    // Currently selected super segment, used to find offsets in the lists and to
                    // pick the highlighted block.
                    int superSegIndexPerIndex = m_Data.SafeGet<IIntParameter>("SuperSegIndex").Value;
                    // Scratch counters for the walks below. They are reset before the bottom strip
                    // is built.
                    int sumOf = 0, segOffset = 0, SeqNum = 0, SeqId = 0, segPerLayerOfSuper = 0;

                    lock (DataObject.SyncRoot)
                    {
                        // Clean SegMap
                        m_SegMap.PictureInvis.Visible = true;
                        // The shared top frame is reattached and emptied exactly as in the other
                        // branch.
                        m_SegMap.Frame = m_Frame;
                        while (m_SegMap.Frame.Segs.Count > 0)
                        {
                            m_SegMap.Frame.Segs.RemoveAt(0);
                        }

                        // A full 33-segment signal needs no remainder block. Otherwise one extra
                        // slot is reserved for the unused tail.
                        if (segNum.Value == 33)
                        {
                            m_SegMap.Frame.SegNum = SuperSegNumTotal;
                        }
                        else
                        {
                            m_SegMap.Frame.SegNum = SuperSegNumTotal + 1;
                        }
                        // Allocate SuperSegment
                        for (int i = 0; (i < SuperSegNumTotal) && (vectorSegNumPerSuperSeg.Value.Length == SuperSegNumTotal); i++)
                        {
                            // The loop guard also requires the width list length to equal
                            // SuperSegNumTotal. If they differ, no super-segment blocks are added
                            // and the remainder block below is skipped too.
                            m_SegMap.Frame.Segs.Add(new Segment());
                            Segment seg = ((Segment)(m_SegMap.Frame.Segs[i]));
                            seg.Index = i;
                            seg.Num = (int)vectorSegNumPerSuperSeg.Value[i];
                            seg.Position = 0;

                            // Position is the running sum of earlier widths. For example, widths
                            // [13,3,3] start at 0, 13 and 16.
                            for (int j = 0; j < i; j++) { seg.Position += (int)vectorSegNumPerSuperSeg.Value[j]; }

                            // Always true inside this loop, so every super-segment block is active
                            // and gets its own color, equal to its index.
                            if (i < SuperSegNumTotal) //Controls initially shown band
                            {
                                seg.Active = true;
                            }

                            seg.Selected = true;
                            seg.ColorIndex = SeqId;
                            SeqId += 1;
                        }

                        //Not Used Segment
                        if ((segNum.Value < 33) && (m_SegMap.Frame.Segs.Count == SuperSegNumTotal))
                        {
                            // The remainder block covers segments segNum..32. For example, 19 used
                            // segments gives a width of 14 at position 19. It is inactive and
                            // takes the next color index.
                            m_SegMap.Frame.Segs.Add(new Segment());
                            Segment seg = ((Segment)(m_SegMap.Frame.Segs[SuperSegNumTotal]));
                            seg.Index = SuperSegNumTotal;
                            seg.Num = 33 - segNum.Value;
                            seg.Position = segNum.Value;
                            seg.Active = false;
                            seg.Selected = true;
                            seg.ColorIndex = SuperSegNumTotal;

                        }


                        /////
                        segOffset = 0;
                        // SeqId and the other counters are reused for the bottom-strip walk, so
                        // they must start from zero here.
                        SeqId = 0;
                        SeqNum = 0;
                        sumOf = 0;
                        segPerLayerOfSuper = 0;

                        // Prefix sums up to the selected super segment: sumOf becomes its first
                        // segment number, and segPerLayerOfSuper becomes its first entry in the
                        // per-layer list. With widths [13,3,13], types [0,1,0] and index 2, this
                        // gives 16 and 3. The lists must hold at least that many entries.
                        for (int i = 0; i < superSegIndexPerIndex; i++)
                        {
                            sumOf += (int)vectorSegNumPerSuperSeg.Value[i];
                            if ((int)superSegType.Value[i] == 0)
                            {
                                segPerLayerOfSuper += 3;
                            }
                        }

                        m_SegMap.Frame_Bottom = m_Frame_Bottom;
                        while (m_SegMap.Frame_Bottom.Segs.Count > 0)
                        {
                            m_SegMap.Frame_Bottom.Segs.RemoveAt(0);
                        }

                        // One bottom cell per used segment, each numbered and positioned by i and
                        // always active.
                        m_SegMap.Frame_Bottom.SegNum = segNum.Value;

                        for (int i = 0; i < m_SegMap.Frame_Bottom.SegNum; i++)
                        {
                            m_SegMap.Frame_Bottom.Segs.Add(new Segment());
                            Segment seg2 = ((Segment)(m_SegMap.Frame_Bottom.Segs[i]));
                            seg2.Index = i;
                            seg2.Position = i;

                            if (i < segNum.Value)
                                seg2.Active = true;

                            // Off mode selects every cell with one shared color, as in the other
                            // branch.
                            if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_OFF)) // off
                            {
                                seg2.Selected = true;
                                seg2.ColorIndex = 3;

                            }
                            else if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_SUPERSEG) && (superSegType.Value.Length > superSegIndexPerIndex))     // layer
                            {
                                // The per-cell rules depend on whether the selected super segment
                                // is type 0, with three layers, or another type.
                                if ((int)superSegType.Value[superSegIndexPerIndex] == 0)
                                {
                                    // The walk runs only while the width list matches the
                                    // super-segment count. Otherwise every cell falls back to
                                    // selected with color 0.
                                    if (((int)vectorSegNumPerSuperSeg.Value.Length == SuperSegNumTotal) && (segOffset < segNum.Value))
                                    {

                                        // segOffset is the first segment of super segment SeqId.
                                        // When i reaches the end of that super segment, the walk
                                        // moves on. With widths [13,3,3], at i=13 segOffset
                                        // becomes 13 and SeqId becomes 1.
                                        if (((int)vectorSegNumPerSuperSeg.Value.Length > SeqId) && (i - segOffset == (int)vectorSegNumPerSuperSeg.Value[SeqId]))
                                        {
                                            //vectorSeg counter
                                            segOffset += (int)vectorSegNumPerSuperSeg.Value[SeqId];
                                            SeqId += 1;
                                        }
                                        // The cell lies inside super segment SeqId.
                                        if (((int)vectorSegNumPerSuperSeg.Value.Length > SeqId) && ((i - segOffset) < (int)vectorSegNumPerSuperSeg.Value[SeqId]))
                                        {
                                            //superSeg Selected
                                            if (superSegIndexPerIndex == SeqId)
                                            {
                                                // Inside the selected super segment, sumOf tracks
                                                // the start of the current layer. When i passes a
                                                // layer's width, the walk moves to the next layer
                                                // entry and bumps SeqNum. With layer widths [1,7,5]
                                                // from segment 0, the layer changes at i=1 and again
                                                // at i=8.
                                                if ((i - sumOf) == ((int)vectorSegNumPerLayer.Value[segPerLayerOfSuper]))
                                                {
                                                    sumOf += (int)vectorSegNumPerLayer.Value[segPerLayerOfSuper];
                                                    segPerLayerOfSuper += 1;
                                                    SeqNum += 1;
                                                }

                                                // Cells inside the current layer get colored and
                                                // possibly selected. SeqNum shifts the color for
                                                // each layer boundary crossed.
                                                if ((i - sumOf) < (int)vectorSegNumPerLayer.Value[segPerLayerOfSuper])
                                                {

                                                    // The color grows with both super-segment number and
                                                    // layer count, so adjacent layers and super segments
                                                    // get different indices.
                                                    seg2.ColorIndex = SeqId + SeqNum;

                                                    // Layer selection by integer: 0 selects the whole
                                                    // super segment, and 1 to 3 select cells whose layer
                                                    // entry index mod 3 matches that layer. This depends
                                                    // on the per-layer list being grouped strictly in
                                                    // threes.
                                                    switch ((int)layerParam.Value)
                                                    {
                                                        case 0: //All Layer
                                                            seg2.Selected = true;
                                                            break;
                                                        case 1: //layer A
                                                            seg2.Selected = ((segPerLayerOfSuper % 3 == ((int)LayerEnum.LAYER_A - 1)) && ((i - sumOf) < (int)vectorSegNumPerLayer.Value[segPerLayerOfSuper]));
                                                            break;
                                                        case 2: //layer B
                                                            seg2.Selected = ((segPerLayerOfSuper % 3 == ((int)LayerEnum.LAYER_B - 1)) && ((i - sumOf) < (int)vectorSegNumPerLayer.Value[segPerLayerOfSuper]));
                                                            break;
                                                        case 3: //layer C
                                                            seg2.Selected = ((segPerLayerOfSuper % 3 == ((int)LayerEnum.LAYER_C - 1)) && ((i - sumOf) < (int)vectorSegNumPerLayer.Value[segPerLayerOfSuper]));
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Cells of other super segments stay colored by
                                                // super segment but unselected.
                                                seg2.Selected = false;
                                                seg2.ColorIndex = SeqId + SeqNum;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Fallback when the widths do not match or the walk has
                                        // passed the used segments: selected, color 0.
                                        seg2.Selected = true;
                                        seg2.ColorIndex = 0;
                                    }


                                }
                                else //SuperSeg having double vector segment
                                {
                                    // For other super-segment types the same boundary walk
                                    // applies, but selection is by whole super segment only, with
                                    // no layer split.
                                    if (((int)vectorSegNumPerSuperSeg.Value.Length == SuperSegNumTotal) && (segOffset < segNum.Value))
                                    {
                                        if (((int)vectorSegNumPerSuperSeg.Value.Length > SeqId) && (i - segOffset == (int)vectorSegNumPerSuperSeg.Value[SeqId]))
                                        {
                                            //vectorSeg counter
                                            segOffset += (int)vectorSegNumPerSuperSeg.Value[SeqId];
                                            SeqId += 1;
                                        }

                                        if (((int)vectorSegNumPerSuperSeg.Value.Length > SeqId) && ((i - segOffset) < (int)vectorSegNumPerSuperSeg.Value[SeqId]))
                                        {
                                            // Selected exactly when the cell belongs to the chosen
                                            // super segment.
                                            seg2.Selected = superSegIndexPerIndex == SeqId;
                                            seg2.ColorIndex = SeqId + SeqNum;
                                        }
                                    }
                                    else
                                    {
                                        seg2.Selected = true;
                                        seg2.ColorIndex = 0;
                                    }

                                }

                            }
                            else if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_SEGMENT))  // segment
                            {
                                // Segment mode highlights the one cell numbered SegIndex and
                                // colors every cell by position.
                                seg2.Selected = indexParam.Value == i;
                                seg2.ColorIndex = i;
                            }

                        }

                        // The same per-layer width list is read again under another name for the
                        // modulation pass.
                        SAListParameter<int> vectorSegNumPerLayer_modulation = m_Data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer");
                        SAListParameter<int> modTypePerLayer = m_Data.SafeGet<SAListParameter<int>>("Modulation Per Layer");
                        SAListParameter<int> modTypePerSeg = m_Data.SafeGet<SAListParameter<int>>("Modulation Per Seg");
                        // Flags for each modulation type found in the selection. DQPSK and any
                        // other code are not collected, so such a selection shows "---".
                        bool hasQpsk = false, has16Qam = false, has64Qam = false;

                        //Layer : all 
                        if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_OFF)) // off
                        {
                            // Off mode scans per-layer modulations until the first zero-width
                            // layer entry or until all three flags are set. The width list must be
                            // at least as long as the modulation list for this indexing.
                            for (int i = 0; (i < modTypePerLayer.Value.Length && vectorSegNumPerLayer_modulation.Value[i] != 0); i++)
                            {
                                switch ((int)modTypePerLayer.Value[i])
                                {
                                    case (int)ISDBTModeParamStateFactory.enumModType.QPSK:
                                        hasQpsk = true;
                                        break;
                                    case (int)ISDBTModeParamStateFactory.enumModType.QAM16:
                                        has16Qam = true;
                                        break;
                                    case (int)ISDBTModeParamStateFactory.enumModType.QAM64:
                                        has64Qam = true;
                                        break;
                                }
                                if (hasQpsk && has16Qam && has64Qam)
                                    break;
                            }

                            // The per-segment modulation list is scanned in full as well, so off
                            // mode reports the union of both lists.
                            for (int i = 0; i < modTypePerSeg.Value.Length; i++)
                            {
                                switch ((int)modTypePerSeg.Value[i])
                                {
                                    case (int)ISDBTModeParamStateFactory.enumModType.QPSK:
                                        hasQpsk = true;
                                        break;
                                    case (int)ISDBTModeParamStateFactory.enumModType.QAM16:
                                        has16Qam = true;
                                        break;
                                    case (int)ISDBTModeParamStateFactory.enumModType.QAM64:
                                        has64Qam = true;
                                        break;
                                }
                                if (hasQpsk && has16Qam && has64Qam)
                                    break;
                            }

                            // Layer : SuperSegment
                        }
                        else if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_SUPERSEG) && (superSegType.Value.Length > superSegIndexPerIndex))
                        {
                            // vectorSegNum becomes the offset of the selected super segment in the
                            // per-segment modulation list. Each earlier super segment adds its
                            // width, and type 0 subtracts 13 back out. With widths [13,3,3], types
                            // [0,1,1] and index 2, the offset is 3.
                            int vectorSegNum = 0;
                            segPerLayerOfSuper = 0;
                            if (vectorSegNumPerSuperSeg.Value.Length > superSegIndexPerIndex)
                            {
                                for (int i = 0; i < superSegIndexPerIndex; i++)
                                {
                                    vectorSegNum += (int)vectorSegNumPerSuperSeg.Value[i];
                                    if ((int)superSegType.Value[i] == 0)
                                    {
                                        segPerLayerOfSuper += 3;
                                        vectorSegNum -= 13;
                                    }
                                }
                            }

                            // For a type-0 super segment the modulation comes from its layer
                            // entries.
                            if ((int)superSegType.Value[superSegIndexPerIndex] == 0)
                            {
                                // engage is the first layer entry to read and end is how many to
                                // read: all layers reads 3 from offset 0, and A, B and C read 1 at
                                // offset 0, 1 and 2. The default behaves like Layer A.
                                int engage = 0, end = 0;
                                switch ((int)layerParam.Value)
                                {
                                    case 0: //All Layer 
                                        engage = 0;
                                        end = 3;
                                        break;
                                    case 1: //layer A
                                    default:
                                        engage = 0;
                                        end = 1;
                                        break;
                                    case 2: //layer B
                                        engage = 1;
                                        end = 1;
                                        break;
                                    case 3: //layer C
                                        engage = 2;
                                        end = 1;
                                        break;
                                }

                                // Zero-width layers are skipped, so an unused layer adds no
                                // modulation.
                                for (int i = (segPerLayerOfSuper + engage); (i < (segPerLayerOfSuper + engage + end)) && (i < modTypePerLayer.Value.Length); i++)
                                {
                                    // CheckSelected or None;
                                    if ((int)vectorSegNumPerLayer_modulation.Value[i] != 0)
                                    {
                                        switch ((int)modTypePerLayer.Value[i])
                                        {
                                            case (int)ISDBTModeParamStateFactory.enumModType.QPSK:
                                                hasQpsk = true;
                                                break;
                                            case (int)ISDBTModeParamStateFactory.enumModType.QAM16:
                                                has16Qam = true;
                                                break;
                                            case (int)ISDBTModeParamStateFactory.enumModType.QAM64:
                                                has64Qam = true;
                                                break;

                                        }
                                    }

                                    if (hasQpsk && has16Qam && has64Qam)
                                        break;

                                }

                            }
                            else //SuperSeg having double vector segment
                            {
                                // For other types, all entries of this super segment in the
                                // per-segment list are scanned, but only if the whole range lies
                                // inside that list.
                                if (vectorSegNum >= 0 && modTypePerSeg.Value.Length > vectorSegNum + (int)vectorSegNumPerSuperSeg.Value[superSegIndexPerIndex] - 1)
                                {
                                    for (int i = vectorSegNum; i < (vectorSegNum + (int)vectorSegNumPerSuperSeg.Value[superSegIndexPerIndex]); i++)
                                    {
                                        switch ((int)modTypePerSeg.Value[i])
                                        {
                                            case (int)ISDBTModeParamStateFactory.enumModType.QPSK:
                                                hasQpsk = true;
                                                break;
                                            case (int)ISDBTModeParamStateFactory.enumModType.QAM16:
                                                has16Qam = true;
                                                break;
                                            case (int)ISDBTModeParamStateFactory.enumModType.QAM64:
                                                has64Qam = true;
                                                break;
                                        }

                                        if (hasQpsk && has16Qam && has64Qam)
                                            break;
                                    }
                                }
                            }

                            ///////////////////////////////////////////////////////////////////////////////
                            // Layer : Segment
                        }
                        else if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_SEGMENT))
                        {
                            // Segment mode finds the super segment that contains SegIndex, then
                            // reads either its layer modulation or the segment's own entry.
                            int vectorSegNum = 0;
                            segPerLayerOfSuper = 0;
                            int segPerLayerOfSupersegment = 0;
                            int segStartOfSuper = 0;
                            // Before the search this is -(SegIndex+1), and it keeps that value if
                            // no super segment reaches the index.
                            int segmentNumInSupersegment = segStartOfSuper - (indexParam.Value + 1 /*zero start*/);

                            if (vectorSegNumPerSuperSeg.Value.Length > superSegIndexPerIndex)
                            {
                                // Running ends of the super segments. The first one whose end
                                // reaches SegIndex+1 contains the segment, and the distance from
                                // the segment to that end is recorded. With widths [13,3,3] and
                                // SegIndex 14, super segment 1 (end 16) matches with distance 1.
                                for (int i = 0; i < (int)superSegType.Value.Length; i++)
                                {
                                    segStartOfSuper += (int)vectorSegNumPerSuperSeg.Value[i];
                                    vectorSegNum += (int)vectorSegNumPerSuperSeg.Value[i];

                                    if ((int)superSegType.Value[i] == 0)
                                    {
                                        segPerLayerOfSuper += 3;
                                        vectorSegNum -= 13;
                                    }
                                    if (segStartOfSuper >= (indexParam.Value + 1))
                                    {
                                        segPerLayerOfSupersegment = i;
                                        segmentNumInSupersegment = segStartOfSuper - (indexParam.Value + 1 /*zero start*/);
                                        break;
                                    }
                                }
                            }

                            // For a type-0 container, the end minus 13 is treated as its start.
                            // The walk then adds the three layer widths in turn, and the first
                            // non-empty layer whose end passes SegIndex gives the modulation. With
                            // layers [1,7,5] and SegIndex 4, layer B matches.
                            if ((int)superSegType.Value.Length > segPerLayerOfSupersegment && (int)superSegType.Value[segPerLayerOfSupersegment] == 0)
                            {
                                segStartOfSuper -= 13;
                                // segPerLayerOfSuper already includes this super segment's three
                                // entries, so subtracting 3 points at its Layer A entry.
                                for (int i = (segPerLayerOfSuper - 3 /*layerA, layerB, layerC*/); (i < (segPerLayerOfSuper - 3 /*layerA, layerB, layerC*/ + 3 /*layerA, layerB, layerC*/)) && (i < modTypePerLayer.Value.Length); i++)
                                {
                                    segStartOfSuper += (int)vectorSegNumPerLayer_modulation.Value[i];
                                    if ((segStartOfSuper >= (indexParam.Value + 1)) && ((int)vectorSegNumPerLayer_modulation.Value[i] != 0))
                                    {
                                        switch ((int)modTypePerLayer.Value[i])
                                        {
                                            case (int)ISDBTModeParamStateFactory.enumModType.QPSK:
                                                hasQpsk = true;
                                                break;
                                            case (int)ISDBTModeParamStateFactory.enumModType.QAM16:
                                                has16Qam = true;
                                                break;
                                            case (int)ISDBTModeParamStateFactory.enumModType.QAM64:
                                                has64Qam = true;
                                                break;
                                        }

                                        break;
                                    }
                                }

                            }
                            else
                            {
                                // For other types the segment's entry is counted back from the
                                // container's end in the per-segment list. In the [13,3,3] example
                                // with SegIndex 14, vectorSegNum is 3 and the entry read is 3 - 1
                                // - 1 = 1.
                                if ((int)modTypePerSeg.Value.Length > vectorSegNum - 1 - segmentNumInSupersegment)
                                {
                                    switch ((int)modTypePerSeg.Value[vectorSegNum - 1 - segmentNumInSupersegment])
                                    {
                                        case (int)ISDBTModeParamStateFactory.enumModType.QPSK:
                                            hasQpsk = true;
                                            break;
                                        case (int)ISDBTModeParamStateFactory.enumModType.QAM16:
                                            has16Qam = true;
                                            break;
                                        case (int)ISDBTModeParamStateFactory.enumModType.QAM64:
                                            has64Qam = true;
                                            break;
                                    }
                                }
                            }

                        }

                        // Found types are listed in a fixed order, QPSK then 16QAM then 64QAM,
                        // each with a leading space. QPSK plus 64QAM gives "Modulation: QPSK
                        // 64QAM", and nothing found gives "Modulation:---".
                        string modStr = "";
                        if (!hasQpsk && !has16Qam && !has64Qam)
                        {
                            modStr = "---";
                        }
                        else
                        {
                            if (hasQpsk)
                            {
                                modStr += " QPSK";
                            }
                            if (has16Qam)
                            {
                                modStr += " 16QAM";
                            }
                            if (has64Qam)
                            {
                                modStr += " 64QAM";
                            }
                        }
                        m_ModulationLabel.Text = "Modulation:" + modStr;

                        //Display Layer Label
                        if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_OFF))
                        {
                            // Off mode reports "Segment Num" itself, not a sum of layer counts.
                            m_LayerSegLabel.Text = "All: " + segNum.Value + " Segments";
                        }
                        else if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_SUPERSEG) && (superSegType.Value.Length > superSegIndexPerIndex))
                        {
                            // This vectorSegNum does not subtract 13, so it is the first physical
                            // segment of the selected super segment. With widths [13,3,3] and
                            // index 2, it is 16.
                            int vectorSegNum = 0;
                            segPerLayerOfSuper = 0;
                            for (int i = 0; i < superSegIndexPerIndex; i++)
                            {
                                vectorSegNum += (int)vectorSegNumPerSuperSeg.Value[i];
                                if ((int)superSegType.Value[i] == 0)
                                {
                                    segPerLayerOfSuper += 3;
                                }
                            }

                            if ((int)superSegType.Value[superSegIndexPerIndex] == 0)
                            {

                                // Layer ranges are shown only when all three layer entries exist.
                                // Otherwise the label keeps the text from the previous rebuild.
                                if (vectorSegNumPerLayer.Value.Length > (segPerLayerOfSuper + 2))
                                {
                                    switch ((int)layerParam.Value)
                                    {
                                        case (int)LayerEnum.LAYER_ALL:
                                            // Whole range: the start through the start plus width
                                            // minus 1. With start 13 and width 3 this reads
                                            // "Segment 13 - 15".
                                            m_LayerSegLabel.Text = "Super Segment: " + superSegIndexPerIndex + " (Segment " + vectorSegNum + " - " + (vectorSegNum + vectorSegNumPerSuperSeg.Value[superSegIndexPerIndex] - 1) + ")";
                                            break;
                                        case (int)LayerEnum.LAYER_A:
                                            // Layers follow one another inside the super segment.
                                            // Starting at 0 with layer widths [1,7,5], A is 0 - 0,
                                            // B is 1 - 7 and C is 8 - 12.
                                            m_LayerSegLabel.Text = "Super Segment: " + superSegIndexPerIndex + " (Layer A, Segment " + vectorSegNum + " - " + (vectorSegNum + vectorSegNumPerLayer.Value[segPerLayerOfSuper] - 1) + ")";
                                            break;
                                        case (int)LayerEnum.LAYER_B:
                                            m_LayerSegLabel.Text = "Super Segment: " + superSegIndexPerIndex + " (Layer B, Segment " + (vectorSegNum + vectorSegNumPerLayer.Value[segPerLayerOfSuper]) + " - " + (vectorSegNum + vectorSegNumPerLayer.Value[segPerLayerOfSuper] + vectorSegNumPerLayer.Value[segPerLayerOfSuper + 1] - 1) + ")";
                                            break;
                                        case (int)LayerEnum.LAYER_C:
                                            m_LayerSegLabel.Text = "Super Segment: " + superSegIndexPerIndex + " (Layer C, Segment " + (vectorSegNum + vectorSegNumPerLayer.Value[segPerLayerOfSuper] + vectorSegNumPerLayer.Value[segPerLayerOfSuper + 1]) + " - " + (vectorSegNum + vectorSegNumPerLayer.Value[segPerLayerOfSuper] + vectorSegNumPerLayer.Value[segPerLayerOfSuper + 1] + vectorSegNumPerLayer.Value[segPerLayerOfSuper + 2] - 1) + ")";
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // Super segments that are not type 0 always show their whole
                                // range, whatever layer is selected.
                                m_LayerSegLabel.Text = "Super Segment: " + superSegIndexPerIndex + " (Segment " + vectorSegNum + " - " + (vectorSegNum + vectorSegNumPerSuperSeg.Value[superSegIndexPerIndex] - 1) + ")";
                            }

                        }
                        else if (layerSegParam.Value.Equals(LayerSegEnum.LAYERSEG_SEGMENT))
                        {
                            // Segment mode shows only the index, without a layer name.
                            m_LayerSegLabel.Text = "Segment: " + indexParam.Value;
                        }

                    }

                }
            // Applies to both branches. There is one column per segment, and CellWidth splits the
            // bottom picture evenly, so a 390-pixel picture with 13 segments gives 30. Zero
            // segments makes this float division yield infinity, or NaN for a zero width, rather
            // than throw.
            m_SegMap.WidthDiv = m_Data.SafeGet<IIntParameter>("Segment Num").Value;
            m_SegMap.CellWidth = (float)m_SegMap.PictureInvis_Bottom.Width / (float)m_SegMap.WidthDiv;
        }

        /// <summary>
        /// Turns a modulation code into label text. Unrecognized codes fall to the default and read
        /// as "DQPSK", the same as a real DQPSK code. These names ("QAM16") differ from the
        /// ISDBT_3Seg branch's "16QAM".
        /// </summary>
        private String GetModType(int ModType)
        {
            String str;
            switch (ModType)
            {
                case (int)Agilent.SA.Measurements.ISDBTModeParamStateFactory.enumModType.DQPSK:
                    str = "DQPSK";
                    break;
                case (int)Agilent.SA.Measurements.ISDBTModeParamStateFactory.enumModType.QPSK:
                    str = "QPSK";
                    break;
                case (int)Agilent.SA.Measurements.ISDBTModeParamStateFactory.enumModType.QAM16:
                    str = "QAM16";
                    break;
                case (int)Agilent.SA.Measurements.ISDBTModeParamStateFactory.enumModType.QAM64:
                    str = "QAM64";
                    break;
                default:
                    str = "DQPSK";
                    break;
            }
            return str;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Entry point for a normal redraw. The map and both text labels are shown only when both
        /// annotation flags are on; the spacer labels are unaffected. Colors are then reapplied,
        /// and the map is rebuilt even while hidden.
        /// </summary>
        public void DrawResults()
        {
            if (!m_Data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value
            || !m_Data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_SegMap.Visible = false;
                m_LayerSegLabel.Visible = false;
                m_ModulationLabel.Visible = false;
            }
            else
            {
                m_SegMap.Visible = true;
                m_LayerSegLabel.Visible = true;
                m_ModulationLabel.Visible = true;
            }
            UpdateColors();
            ConfigureSegMap();
        }

        /// <summary>
        /// Copies the text and background colors from DefaultMetrics to every label and to the
        /// map's symbol title. Since DefaultMetrics is m_SegMap, the map's own colors are also
        /// written back to itself.
        /// </summary>
        private void UpdateColors()
        {
            m_Blank1Label.ForeColor = DefaultMetrics.MetricsTextColor;
            m_Blank1Label.BackColor = DefaultMetrics.MetricsBackColor;
            m_LayerSegLabel.ForeColor = DefaultMetrics.MetricsTextColor;
            m_LayerSegLabel.BackColor = DefaultMetrics.MetricsBackColor;
            m_ModulationLabel.ForeColor = DefaultMetrics.MetricsTextColor;
            m_ModulationLabel.BackColor = DefaultMetrics.MetricsBackColor;
            m_Blank2Label.ForeColor = DefaultMetrics.MetricsTextColor;
            m_Blank2Label.BackColor = DefaultMetrics.MetricsBackColor;
    
            m_SegMap.ForeColor = DefaultMetrics.MetricsTextColor;
            m_SegMap.BackColor = DefaultMetrics.MetricsBackColor;
            m_SegMap.SymbolTitle.ForeColor = DefaultMetrics.MetricsTextColor;
        }

        #endregion
        #region Events
        /// <summary>
        /// Posts to the UI thread and reads the parameter's current value instead of the event
        /// arguments. The same handler therefore also works for the direct call in ControlActivate.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_SegMap.DirtyMarker.Visible = dirtyMarker.Value;
                m_SegMap.Invalidate(false);
                UpdateGraph();
            });
        }
        /// <summary>
        /// Every data-parameter handler posts the same work: an immediate repaint, then a full
        /// rebuild, which repaints again. Because events can come from any thread, nothing here
        /// touches controls outside SafeBeginInvoke.
        /// </summary>
        public void SuperSeg_Changed(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.m_SegMap.Refresh();
                UpdateGraph();
            });
        }
        /// <summary>
        /// Attached to LayerSegSelect, the mode switch between off, layer, segment and super
        /// segment.
        /// </summary>
        public void LayerSeg_Changed(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.m_SegMap.Refresh();
                UpdateGraph();
            });
        }

        /// <summary>
        /// Attached to LayerIndex, the layer choice that layer and super-segment highlighting read.
        /// </summary>
        public void LayerIndex_Changed(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.m_SegMap.Refresh();
                UpdateGraph();
            });
        }
        /// <summary>
        /// Attached to SegIndex, the segment that segment mode highlights.
        /// </summary>
        public void SegIndex_Changed(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.m_SegMap.Refresh();
                UpdateGraph();
            });
        }
        /// <summary>
        /// Attached to whichever Layer A count was chosen at activation, plain or Tsb.
        /// </summary>
        public void LASegCount_Changed(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.m_SegMap.Refresh();
                UpdateGraph();
            });
        }
        /// <summary>
        /// Attached to whichever Layer B count was chosen at activation.
        /// </summary>
        public void LBSegCount_Changed(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.m_SegMap.Refresh();
                UpdateGraph();
            });
        }

        #endregion

        /// <summary>
        /// Rebuild followed by repaint. Callers must already be on the UI thread, as the handlers
        /// ensure through SafeBeginInvoke.
        /// </summary>
        private void UpdateGraph()
        {
            ConfigureSegMap();
            m_SegMap.Refresh();
        }

        /// <summary>
        /// Copy info from listParam to dest if the respective sample index of listParam matches preset burstIndexInZone.
        /// </summary>
        /// <param name="listParam">The zone burst map result to be retrieved.</param>
        /// <param name="indexListParam">The sample index list of burst map result.</param>
        /// <param name="dest">The destination to accept the copy from listParam.</param>
        /// <param name="burstIndexInZone">The zone burst index of the result wanted.</param>
        private void CopyBurstMapInfo(SAListParameter<float> listParam, SAListParameter<float> indexListParam, int[] dest, int burstIndexInZone)
        {
            // count is the next free slot in dest. Matches fill dest from index 0 in list order,
            // and slots past the last match keep their old values. For example, values [5,6,7],
            // burst indexes [0,1,1], burst 1 and a one-slot dest give dest [6].
            int count = 0;
            // The index list must be at least as long as the value list, because both are read at
            // the same position.
            for (int i = 0; i < listParam.Value.Length; i++)
            {
                // The casts truncate toward zero, so a float 2.9 becomes 2 for both the value and
                // the burst index.
                int listValue = (int)listParam.Value[i];
                int curBurstIndex = (int)indexListParam.Value[i];
                if (curBurstIndex == burstIndexInZone)
                {
                    // A zero-length dest never receives anything.
                    if (dest.Length > count)
                    {
                        dest[count] = listValue;
                        count++;
                        // Stops scanning once dest is full, ignoring any later matches.
                        if (count >= dest.Length)
                            break;
                    }
                }
            }
        }

    }

    #endregion
}
