/*
 * Shows a four-quadrant table of modulation-quality figures for an ISDB-T EVM measurement: MER,
 * EVM, magnitude error and phase error, each as RMS and peak. The figures can be chosen for the
 * whole signal, a layer, a segment or a super segment. The constructor keeps the measurement's
 * data dictionary, and every method reads its parameters and result lists from it by string key.
 * ControlActivate subscribes to the selection, segment-count and dirty-marker parameters, and
 * ControlInactivate removes the same handlers, so the two are meant to be called in pairs.
 * DrawResults and every selection change both end in ConfigureSegMap, which picks result lists by
 * radio standard and selection and writes formatted text or dashes into the child display.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Utility;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Measurements.ISDBTCommon;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Wraps one DTVEvmQuadNumeric child that is built in InitializeComponent and also handed to
    /// the base class as DefaultMetrics; this class only fills that child's labels and visibility.
    /// </summary>
    [DesignerCategory("")]
    public class QuadNumericControl : ResultControl
    {
        private IContainer components;
        /// <summary>
        /// Child control that owns every label written here (MERrms, EVMpeak, SegLayerIndex,
        /// DirtyMarker and the rest); it is null until InitializeComponent has run in the
        /// constructor.
        /// </summary>
        private Agilent.SA.Graph.DTVEvmQuadNumeric m_PeakMetrics;
        IMeasurement m_ParentMeas;
        ISDBTEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// Data dictionary of the parent measurement and the only source of parameters and results;
        /// every key string used below has to match the name the measurement stores the value
        /// under.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Initialize a peak metrics control.
        /// </summary>
        /// <param name="parent">Parent measurment.</param>
        /// <param name="display">Data view window</param>
        public QuadNumericControl(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Parent objects and support
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // The parent must also implement IDataContainer, otherwise this cast throws and the
            // control is never built; DefaultMetrics is set after InitializeComponent so it
            // receives a non-null child.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            // Assign control metrics
            DefaultMetrics = m_PeakMetrics;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on a managed disposal, while base.Dispose
            // runs in both cases so ResultControl can clean up its own state.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated

        /// <summary>
        /// Creates the metrics child at 840 by 616 pixels with the dark theme and black metrics
        /// background, then adds it to Controls. It sets the child index of _border and then of the
        /// metrics control to 0, and because the last call wins, the metrics child ends up in
        /// front. Layout is suspended around the setup so the property changes apply together at
        /// ResumeLayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PeakMetrics = new Agilent.SA.Graph.DTVEvmQuadNumeric();
            this.SuspendLayout();
            // 
            // m_PeakMetrics
            // 
            this.m_PeakMetrics.AnnotationOn = true;
            this.m_PeakMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_PeakMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PeakMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_PeakMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_PeakMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_PeakMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_PeakMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_PeakMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_PeakMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_PeakMetrics.Name = "m_PeakMetrics";
            this.m_PeakMetrics.Size = new System.Drawing.Size(840, 616);
            this.m_PeakMetrics.TabIndex = 1;
            this.m_PeakMetrics.Theme = Agilent.SA.Types.Themes.Dark;
            this.Controls.Add(this.m_PeakMetrics);
            this.Name = "PeakMetrics";

            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_PeakMetrics, 0);
            this.ResumeLayout(false);
        }


        #endregion

        /// <summary>
        /// Activates this instance.
        /// </summary>
        public void ControlActivate()
        {
            // These four parameters decide which slice of the results is shown, so any change to
            // them has to redraw the figures.
            IEnumParameter LayerSegSelect = m_data.SafeGet<IEnumParameter>("LayerSegSelect");
            IIntParameter SuperSegIdx = m_data.SafeGet<IIntParameter>("SuperSegIndex");
            IEnumParameter LayerIdx = m_data.SafeGet<IEnumParameter>("LayerIndex");
            IIntParameter SegIdx = m_data.SafeGet<IIntParameter>("SegIndex");

            // Segment counts only feed the caption text, but a count change still triggers a
            // redraw so the printed segment ranges stay current.
            IIntParameter LayerAsegCount = m_data.SafeGet<IIntParameter>("Layer A Segment Count");
            IIntParameter LayerBsegCount = m_data.SafeGet<IIntParameter>("Layer B Segment Count");

            // Under the TSBTV standard the Tsb-suffixed counts replace the default ones;
            // ControlInactivate repeats this same choice so it detaches from the same parameter
            // objects.
            if (m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.TSBTV))
            {
                LayerAsegCount = m_data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                LayerBsegCount = m_data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
            }

            // All six subscriptions share LayerSeg_Changed, which recomputes the whole display
            // whichever parameter fired.
            LayerSegSelect.AfterValueChanged += LayerSeg_Changed;
            SuperSegIdx.AfterValueChanged += LayerSeg_Changed;
            LayerIdx.AfterValueChanged += LayerSeg_Changed;
            SegIdx.AfterValueChanged += LayerSeg_Changed;

            LayerAsegCount.AfterValueChanged += LayerSeg_Changed;
            LayerBsegCount.AfterValueChanged += LayerSeg_Changed;

            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += dirtyMarker_ValueChanged;

            // Called once directly so the dirty marker matches the parameter's current value at
            // activation instead of waiting for its next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Inactivates this instance.
        /// </summary>
        public void ControlInactivate()
        {
            // Looks up parameters by exactly the same keys and rules as ControlActivate, because
            // -= only removes a handler from the object it was added to.
            IEnumParameter LayerSegSelect = m_data.SafeGet<IEnumParameter>("LayerSegSelect");
            IIntParameter SuperSegIdx = m_data.SafeGet<IIntParameter>("SuperSegIndex");
            IEnumParameter LayerIdx = m_data.SafeGet<IEnumParameter>("LayerIndex");
            IIntParameter SegIdx = m_data.SafeGet<IIntParameter>("SegIndex");

            IIntParameter LayerAsegCount = m_data.SafeGet<IIntParameter>("Layer A Segment Count");
            IIntParameter LayerBsegCount = m_data.SafeGet<IIntParameter>("Layer B Segment Count");

            if (m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.TSBTV))
            {
                LayerAsegCount = m_data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                LayerBsegCount = m_data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
            }

            LayerSegSelect.AfterValueChanged -= LayerSeg_Changed;
            SuperSegIdx.AfterValueChanged -= LayerSeg_Changed;
            LayerIdx.AfterValueChanged -= LayerSeg_Changed;
            SegIdx.AfterValueChanged -= LayerSeg_Changed;

            LayerAsegCount.AfterValueChanged -= LayerSeg_Changed;
            LayerBsegCount.AfterValueChanged -= LayerSeg_Changed;

            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        /// <summary>
        /// Fills the eight metric labels and the SegLayerIndex caption from the current radio
        /// standard and selection. Each result group is fetched only when its RMS MER list exists
        /// in the dictionary. A missing group leaves its six locals null, and the branch that needs
        /// it then shows dashes instead of reading.
        /// </summary>
        private void ConfigureSegMap()
        {
            SAListParameter<float> SuperSegMERRms = null;
            SAListParameter<float> SuperSegMERPeak = null;
            SAListParameter<float> SuperSegMagErms = null;
            SAListParameter<float> SuperSegMagEpk = null;
            SAListParameter<float> SuperSegPhaseErms = null;
            SAListParameter<float> SuperSegPhaseEpk = null;

            SAListParameter<float> LayerMERRms = null;
            SAListParameter<float> LayerMERPeak = null;
            SAListParameter<float> LayerMagErms = null;
            SAListParameter<float> LayerMagEpk = null;
            SAListParameter<float> LayerPhaseErms = null;
            SAListParameter<float> LayerPhaseEpk = null;

            SAListParameter<float> SegMERRms = null;
            SAListParameter<float> SegMERPeak = null;
            SAListParameter<float> SegMagErms = null;
            SAListParameter<float> SegMagEpk = null;
            SAListParameter<float> SegPhaseErms = null;
            SAListParameter<float> SegPhaseEpk = null;

            // Presence of the RMS MER list is taken to mean that the whole six-list layer group is
            // present.
            if (m_data.Contains("MERvsLayer"))
            {
                LayerMERRms = m_data.SafeGet<SAListParameter<float>>("MERvsLayer");
                LayerMERPeak = m_data.SafeGet<SAListParameter<float>>("PkMERvsLayer");
                LayerMagErms = m_data.SafeGet<SAListParameter<float>>("MagEvsLayer");
                LayerMagEpk = m_data.SafeGet<SAListParameter<float>>("PkMagEvsLayer");
                LayerPhaseErms = m_data.SafeGet<SAListParameter<float>>("PEvsLayer");
                LayerPhaseEpk = m_data.SafeGet<SAListParameter<float>>("PkPEvsLayer");
            }

            if (m_data.Contains("MERvsSegment"))
            {
                SegMERRms = m_data.SafeGet<SAListParameter<float>>("MERvsSegment");
                SegMERPeak = m_data.SafeGet<SAListParameter<float>>("PkMERvsSegment");
                SegMagErms = m_data.SafeGet<SAListParameter<float>>("MagEvsSegment");
                SegMagEpk = m_data.SafeGet<SAListParameter<float>>("PkMagEvsSegment");
                SegPhaseErms = m_data.SafeGet<SAListParameter<float>>("PEvsSegment");
                SegPhaseEpk = m_data.SafeGet<SAListParameter<float>>("PkPEvsSegment");
            }

            if (m_data.Contains("MERvsSuperSegment"))
            {
                SuperSegMERRms = m_data.SafeGet<SAListParameter<float>>("MERvsSuperSegment");
                SuperSegMERPeak = m_data.SafeGet<SAListParameter<float>>("PkMERvsSuperSegment");
                SuperSegMagErms = m_data.SafeGet<SAListParameter<float>>("MagEvsSuperSegment");
                SuperSegMagEpk = m_data.SafeGet<SAListParameter<float>>("PkMagEvsSuperSegment");
                SuperSegPhaseErms = m_data.SafeGet<SAListParameter<float>>("PEvsSuperSegment");
                SuperSegPhaseEpk = m_data.SafeGet<SAListParameter<float>>("PkPEvsSuperSegment");
            }

            // Configuration lists and index parameters are read unconditionally, unlike the
            // optional result groups above.
            var SegConfigV = m_data.SafeGet<SAListParameter<float>>("SegConfigV");
            var LayerSegSelect = m_data.SafeGet<IEnumParameter>("LayerSegSelect");
            var SuperSegType = m_data.SafeGet<SAListParameter<int>>("SuperSeg Type");
            var SuperSegIdx = m_data.SafeGet<IIntParameter>("SuperSegIndex");
            var LayerIdx = m_data.SafeGet<IEnumParameter>("LayerIndex");
            var SegIdx = m_data.SafeGet<IIntParameter>("SegIndex");

            IIntParameter LayerAsegCount;
            IIntParameter LayerBsegCount;
            IIntParameter LayerCsegCount;

            // Any standard other than DTV comes here and offers Layer and Seg views; DTV takes the
            // else branch, which adds a SuperSeg view.
            if (!m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.DTV))
            {
                LayerAsegCount = m_data.SafeGet<IIntParameter>("Layer A Segment Count");
                LayerBsegCount = m_data.SafeGet<IIntParameter>("Layer B Segment Count");
                LayerCsegCount = m_data.SafeGet<IIntParameter>("Layer C Segment Count");

                // TSBTV swaps in its own three counts; they change only the caption ranges, not
                // which result values are read.
                if (m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.TSBTV))
                {
                    LayerAsegCount = m_data.SafeGet<IIntParameter>("Layer A Segment Count Tsb");
                    LayerBsegCount = m_data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
                    LayerCsegCount = m_data.SafeGet<IIntParameter>("Layer C Segment Count Tsb");
                }

                if (LayerSegSelect.Value.Equals(LayerSegEnum.Layer))
                {
                    if (LayerMERRms != null)
                    {
                        // The ALL layer shows the whole-signal scalar results through
                        // Utilities.GetFormattedValue rather than an element of the per-layer
                        // lists.
                        if (((LayerEnum)LayerIdx.Value).Equals(LayerEnum.ALL))
                        {
                            m_PeakMetrics.MERrms.Text = Utilities.GetFormattedValue(m_data, "MER");
                            m_PeakMetrics.MERpeak.Text = Utilities.GetFormattedValue(m_data, "MERpk");
                            m_PeakMetrics.EVMrms.Text = Utilities.GetFormattedValue(m_data, "EVM");
                            m_PeakMetrics.EVMpeak.Text = Utilities.GetFormattedValue(m_data, "EVMpk");
                            m_PeakMetrics.MErms.Text = Utilities.GetFormattedValue(m_data, "MagErms");
                            m_PeakMetrics.MEpk.Text = Utilities.GetFormattedValue(m_data, "MagEpk");
                            m_PeakMetrics.PErms.Text = Utilities.GetFormattedValue(m_data, "PErms");
                            m_PeakMetrics.PEpk.Text = Utilities.GetFormattedValue(m_data, "PEpk");
                        }
                        else if (LayerMERRms.Value.Length > (int)(LayerEnum)LayerIdx.Value - 1 && !float.IsNaN(LayerMERRms.Value[(int)(LayerEnum)LayerIdx.Value - 1]) && LayerMERPeak.Value.Length > (int)LayerIdx.Value - 1 && !float.IsNaN(LayerMagErms.Value[(int)(LayerEnum)LayerIdx.Value - 1]) && LayerMagEpk.Value.Length > (int)LayerIdx.Value - 1 && !float.IsNaN(LayerPhaseErms.Value[(int)(LayerEnum)LayerIdx.Value - 1]) && LayerPhaseEpk.Value.Length > (int)LayerIdx.Value - 1)
                        {
                            // A layer's list position is its enum value minus one, so a LayerIndex
                            // value of 1 reads element 0. EVM percent comes from MER in dB as 100
                            // * 10^(-MER/20): a MER of 30 dB gives 100 * 10^-1.5 ≈ 3.16, and 20 dB
                            // gives exactly 10.00.
                            double EVM = Math.Pow(10, -LayerMERRms.Value[(int)(LayerEnum)LayerIdx.Value - 1] / 20.0) * 100;
                            double EVMPEAK = Math.Pow(10, -LayerMERPeak.Value[(int)(LayerEnum)LayerIdx.Value - 1] / 20.0) * 100;

                            // F2 formats with two decimals in the current culture, so 27.5 is
                            // shown as 27.50.
                            m_PeakMetrics.MERrms.Text = LayerMERRms.Value[(int)(LayerEnum)LayerIdx.Value - 1].ToString("F2");
                            m_PeakMetrics.MERpeak.Text = LayerMERPeak.Value[(int)(LayerEnum)LayerIdx.Value - 1].ToString("F2");
                            m_PeakMetrics.EVMrms.Text = EVM.ToString("F2");
                            m_PeakMetrics.EVMpeak.Text = EVMPEAK.ToString("F2");
                            m_PeakMetrics.MErms.Text = LayerMagErms.Value[(int)(LayerEnum)LayerIdx.Value - 1].ToString("F2");
                            m_PeakMetrics.MEpk.Text = LayerMagEpk.Value[(int)(LayerEnum)LayerIdx.Value - 1].ToString("F2");
                            m_PeakMetrics.PErms.Text = LayerPhaseErms.Value[(int)(LayerEnum)LayerIdx.Value - 1].ToString("F2");
                            m_PeakMetrics.PEpk.Text = LayerPhaseEpk.Value[(int)(LayerEnum)LayerIdx.Value - 1].ToString("F2");
                        }
                        else
                        {
                            // Dashes appear when a chosen layer's entries fail the range and NaN
                            // tests above.
                            m_PeakMetrics.MERrms.Text = "---";
                            m_PeakMetrics.MERpeak.Text = "---";
                            m_PeakMetrics.EVMrms.Text = "---";
                            m_PeakMetrics.EVMpeak.Text = "---";
                            m_PeakMetrics.MErms.Text = "---";
                            m_PeakMetrics.MEpk.Text = "---";
                            m_PeakMetrics.PErms.Text = "---";
                            m_PeakMetrics.PEpk.Text = "---";
                        }
                    }
                    else
                    {
                        // Without the layer group every figure shows dashes, but the caption below
                        // is still written from the counts.
                        m_PeakMetrics.MERrms.Text = "---";
                        m_PeakMetrics.MERpeak.Text = "---";
                        m_PeakMetrics.EVMrms.Text = "---";
                        m_PeakMetrics.EVMpeak.Text = "---";
                        m_PeakMetrics.MErms.Text = "---";
                        m_PeakMetrics.MEpk.Text = "---";
                        m_PeakMetrics.PErms.Text = "---";
                        m_PeakMetrics.PEpk.Text = "---";
                    }

                    // Caption ranges number segments from 0 with layer A first: with A = 1 and B =
                    // 7, A reads "Segment 0 - 0" and B reads "Segment 1 - 7". Any value not
                    // listed, layer A included, falls to the default A text.
                    switch ((LayerEnum)LayerIdx.Value)
                    {
                        default:
                            this.m_PeakMetrics.SegLayerIndex.Text = "Layer: A (Segment 0 - " + (LayerAsegCount.Value - 1) + ")";
                            break;
                        case LayerEnum.ALL:
                            this.m_PeakMetrics.SegLayerIndex.Text = "All: " + m_data.SafeGet<IIntParameter>("Segment Num").Value + " Segments";
                            break;
                        case LayerEnum.B:
                            // A zero count is shown as "Not used" instead of an empty range such
                            // as "1 - 0".
                            if (LayerBsegCount.Value.Equals(0))
                            {
                                this.m_PeakMetrics.SegLayerIndex.Text = "Layer: B (Not used)";
                            }
                            else
                            {
                                this.m_PeakMetrics.SegLayerIndex.Text = "Layer: B (Segment " + LayerAsegCount.Value + " - " + (LayerAsegCount.Value + LayerBsegCount.Value - 1) + ")";
                            }
                            break;
                        case LayerEnum.C:
                            if (LayerCsegCount.Value.Equals(0))
                            {
                                this.m_PeakMetrics.SegLayerIndex.Text = "Layer: C (Not used)";
                            }
                            else
                            {
                                // Layer C starts right after A and B; its end is fixed at 12, and
                                // LayerCsegCount is only tested for zero.
                                this.m_PeakMetrics.SegLayerIndex.Text = "Layer: C (Segment " + (LayerAsegCount.Value + LayerBsegCount.Value) + " - 12)";
                            }
                            break;
                    }

                }
                else if (LayerSegSelect.Value.Equals(LayerSegEnum.Seg))
                {
                    // SegConfigV is read with a stride of four per segment, and the first value of
                    // each group selects the layer as 1, 2 or 3; segment 5 reads element 20. Any
                    // other value is labelled Layer A.
                    switch ((int)SegConfigV.Value[(SegIdx.Value) * 4])
                    {

                        default:
                        case 1:
                            this.m_PeakMetrics.SegLayerIndex.Text = "Segment: " + SegIdx.Value + " (Layer A)";
                            break;
                        case 2:
                            this.m_PeakMetrics.SegLayerIndex.Text = "Segment: " + SegIdx.Value + " (Layer B)";
                            break;
                        case 3:
                            this.m_PeakMetrics.SegLayerIndex.Text = "Segment: " + SegIdx.Value + " (Layer C)";
                            break;
                    }

                    // Values are read at SegIdx from all six segment lists once the RMS MER list
                    // is present, long enough and not NaN there, and the peak MER list is long
                    // enough.
                    if (SegMERRms != null && SegMERRms.Value.Length > SegIdx.Value && !float.IsNaN(SegMERRms.Value[SegIdx.Value]) && SegMERPeak.Value.Length > SegIdx.Value)
                    {
                        double EVM = Math.Pow(10, -SegMERRms.Value[SegIdx.Value] / 20.0) * 100;
                        double EVMPEAK = Math.Pow(10, -SegMERPeak.Value[SegIdx.Value] / 20.0) * 100;

                        m_PeakMetrics.MERrms.Text = SegMERRms.Value[SegIdx.Value].ToString("F2");
                        m_PeakMetrics.MERpeak.Text = SegMERPeak.Value[SegIdx.Value].ToString("F2");
                        m_PeakMetrics.EVMrms.Text = EVM.ToString("F2");
                        m_PeakMetrics.EVMpeak.Text = EVMPEAK.ToString("F2");
                        m_PeakMetrics.MErms.Text = SegMagErms.Value[SegIdx.Value].ToString("F2");
                        m_PeakMetrics.MEpk.Text = SegMagEpk.Value[SegIdx.Value].ToString("F2");
                        m_PeakMetrics.PErms.Text = SegPhaseErms.Value[SegIdx.Value].ToString("F2");
                        m_PeakMetrics.PEpk.Text = SegPhaseEpk.Value[SegIdx.Value].ToString("F2");
                    }
                    else
                    {
                        m_PeakMetrics.MERrms.Text = "---";
                        m_PeakMetrics.MERpeak.Text = "---";
                        m_PeakMetrics.EVMrms.Text = "---";
                        m_PeakMetrics.EVMpeak.Text = "---";
                        m_PeakMetrics.MErms.Text = "---";
                        m_PeakMetrics.MEpk.Text = "---";
                        m_PeakMetrics.PErms.Text = "---";
                        m_PeakMetrics.PEpk.Text = "---";
                    }

                }
                else
                {
                    // Any selection other than Layer or Seg shows the scalar results stored under
                    // the Data-named keys and the total segment count.
                    this.m_PeakMetrics.SegLayerIndex.Text = "All: " + m_data.SafeGet<IIntParameter>("Segment Num").Value + " Segments";
                    m_PeakMetrics.MERrms.Text = Utilities.GetFormattedValue(m_data, "MERvsData");
                    m_PeakMetrics.MERpeak.Text = Utilities.GetFormattedValue(m_data, "DataMERpk");
                    m_PeakMetrics.EVMrms.Text = Utilities.GetFormattedValue(m_data, "EVMvsData");
                    m_PeakMetrics.EVMpeak.Text = Utilities.GetFormattedValue(m_data, "DataEVMpk");
                    m_PeakMetrics.MErms.Text = Utilities.GetFormattedValue(m_data, "DataMagE");
                    m_PeakMetrics.MEpk.Text = Utilities.GetFormattedValue(m_data, "DataMagEpk");
                    m_PeakMetrics.PErms.Text = Utilities.GetFormattedValue(m_data, "DataPhaseE");
                    m_PeakMetrics.PEpk.Text = Utilities.GetFormattedValue(m_data, "DataPhaseEpk");
                }
            }
            else
            {
                // Under DTV the Seg caption carries no layer name, and this guard also requires
                // the RMS magnitude-error list to be present, long enough and not NaN.
                if (LayerSegSelect.Value.Equals(LayerSegEnum.Seg))
                {
                    m_PeakMetrics.SegLayerIndex.Text = "Segment: " + SegIdx.Value;

                    if (SegMERRms != null && SegMERRms.Value.Length > SegIdx.Value && !float.IsNaN(SegMERRms.Value[SegIdx.Value]) && SegMagErms != null && SegMagErms.Value.Length > SegIdx.Value && !float.IsNaN(SegMagErms.Value[SegIdx.Value]))
                    {
                        m_PeakMetrics.MERrms.Text = SegMERRms.Value[SegIdx.Value].ToString("F2");
                        m_PeakMetrics.MERpeak.Text = SegMERPeak.Value[SegIdx.Value].ToString("F2");
                        double EVM = Math.Pow(10, -SegMERRms.Value[SegIdx.Value] / 20.0) * 100;
                        m_PeakMetrics.EVMrms.Text = EVM.ToString("F2");
                        double EVMPEAK = Math.Pow(10, -SegMERPeak.Value[SegIdx.Value] / 20.0) * 100;
                        m_PeakMetrics.EVMpeak.Text = EVMPEAK.ToString("F2");
                        m_PeakMetrics.MErms.Text = SegMagErms.Value[SegIdx.Value].ToString("F2");
                        m_PeakMetrics.MEpk.Text = SegMagEpk.Value[SegIdx.Value].ToString("F2");
                        m_PeakMetrics.PErms.Text = SegPhaseErms.Value[SegIdx.Value].ToString("F2");
                        m_PeakMetrics.PEpk.Text = SegPhaseEpk.Value[SegIdx.Value].ToString("F2");
                    }
                    else
                    {
                        m_PeakMetrics.MERrms.Text = "---";
                        m_PeakMetrics.MERpeak.Text = "---";
                        m_PeakMetrics.EVMrms.Text = "---";
                        m_PeakMetrics.EVMpeak.Text = "---";
                        m_PeakMetrics.MErms.Text = "---";
                        m_PeakMetrics.MEpk.Text = "---";
                        m_PeakMetrics.PErms.Text = "---";
                        m_PeakMetrics.PEpk.Text = "---";
                    }
                }
                else if (LayerSegSelect.Value.Equals(LayerSegEnum.SuperSeg))
                {
                    // The caption starts with the super-segment number; a layer suffix is added
                    // only for type 0 super segments, and the text is assigned once after all
                    // paths.
                    string segLayerText = "Super Segment: " + SuperSegIdx.Value;

                    // Both groups must exist because type 0 super segments read their per-layer
                    // figures from the layer lists rather than the super-segment lists.
                    if (SuperSegMERRms != null && LayerMERRms != null && SuperSegMERRms.Value.Length > SuperSegIdx.Value && !float.IsNaN(SuperSegMERRms.Value[SuperSegIdx.Value]))
                    {
                        // Type 0 super segments have per-layer results; any other type shows the
                        // super segment's own totals whatever LayerIndex holds, and gets no layer
                        // suffix.
                        if (SuperSegType.Value[SuperSegIdx.Value] == 0)
                        {
                            // "All Layers" on a type 0 super segment uses the super-segment
                            // totals, the same source as the other types.
                            if ((int)LayerIdx.Value == (int)LayerEnum.ALL)
                            {
                                m_PeakMetrics.MERrms.Text = SuperSegMERRms.Value[SuperSegIdx.Value].ToString("F2");
                                m_PeakMetrics.MERpeak.Text = SuperSegMERPeak.Value[SuperSegIdx.Value].ToString("F2");
                                double EVM = Math.Pow(10, -SuperSegMERRms.Value[SuperSegIdx.Value] / 20.0) * 100;
                                m_PeakMetrics.EVMrms.Text = EVM.ToString("F2");
                                double EVMPEAK = Math.Pow(10, -SuperSegMERPeak.Value[SuperSegIdx.Value] / 20.0) * 100;
                                m_PeakMetrics.EVMpeak.Text = EVMPEAK.ToString("F2");
                                m_PeakMetrics.MErms.Text = SuperSegMagErms.Value[SuperSegIdx.Value].ToString("F2");
                                m_PeakMetrics.MEpk.Text = SuperSegMagEpk.Value[SuperSegIdx.Value].ToString("F2");
                                m_PeakMetrics.PErms.Text = SuperSegPhaseErms.Value[SuperSegIdx.Value].ToString("F2");
                                m_PeakMetrics.PEpk.Text = SuperSegPhaseEpk.Value[SuperSegIdx.Value].ToString("F2");
                            }
                            else if (SuperSegType.Value.Length > SuperSegIdx.Value)
                            {
                                // The per-layer lists hold three entries for each type 0 super
                                // segment and none for other types, so the offset adds 3 for each
                                // type 0 super segment before the chosen one.
                                int SegOffset = 0;

                                for (int i = 0; i < SuperSegIdx.Value; i++)
                                {
                                    if (SuperSegType.Value[i] == 0)
                                    {
                                        SegOffset += 3;
                                    }
                                }

                                // Example: with types [0, 1, 0] and SuperSegIdx 2 the offset is 3,
                                // and a layer value of 2 then gives SegIndex 3 + 2 - 1 = 4.
                                int SegIndex = SegOffset + (int)LayerIdx.Value - 1;

                                // The display falls back to dashes when a list is too short for
                                // SegIndex, or when the RMS MER, RMS magnitude error or RMS phase
                                // error truncates to an integer of -999.
                                if (LayerMERRms.Value.Length > SegIndex && (int)LayerMERRms.Value[SegIndex] != -999 && LayerMERPeak.Value.Length > SegIndex && LayerMagErms.Value.Length > SegIndex && (int)LayerMagErms.Value[SegIndex] != -999 && LayerMagEpk.Value.Length > SegIndex && LayerPhaseErms.Value.Length > SegIndex && (int)LayerPhaseErms.Value[SegIndex] != -999 && LayerPhaseEpk.Value.Length > SegIndex)
                                {
                                    m_PeakMetrics.MERrms.Text = LayerMERRms.Value[SegIndex].ToString("F2");
                                    m_PeakMetrics.MERpeak.Text = LayerMERPeak.Value[SegIndex].ToString("F2");
                                    double EVM = Math.Pow(10, -LayerMERRms.Value[SegIndex] / 20.0) * 100;
                                    m_PeakMetrics.EVMrms.Text = EVM.ToString("F2");
                                    double EVMPEAK = Math.Pow(10, -LayerMERPeak.Value[SegIndex] / 20.0) * 100;
                                    m_PeakMetrics.EVMpeak.Text = EVMPEAK.ToString("F2");
                                    m_PeakMetrics.MErms.Text = LayerMagErms.Value[SegIndex].ToString("F2");
                                    m_PeakMetrics.MEpk.Text = LayerMagEpk.Value[SegIndex].ToString("F2");
                                    m_PeakMetrics.PErms.Text = LayerPhaseErms.Value[SegIndex].ToString("F2");
                                    m_PeakMetrics.PEpk.Text = LayerPhaseEpk.Value[SegIndex].ToString("F2");
                                }
                                else
                                {
                                    m_PeakMetrics.MERrms.Text = "---";
                                    m_PeakMetrics.MERpeak.Text = "---";
                                    m_PeakMetrics.EVMrms.Text = "---";
                                    m_PeakMetrics.EVMpeak.Text = "---";
                                    m_PeakMetrics.MErms.Text = "---";
                                    m_PeakMetrics.MEpk.Text = "---";
                                    m_PeakMetrics.PErms.Text = "---";
                                    m_PeakMetrics.PEpk.Text = "---";
                                }
                            }

                            // Values other than ALL, B and C are labelled Layer A, matching the
                            // default in the non-DTV caption.
                            switch ((int)LayerIdx.Value)
                            {
                                default:
                                    segLayerText += " (Layer: A)";
                                    break;
                                case (int)LayerEnum.ALL:
                                    segLayerText += " (All Layers)";
                                    break;
                                case (int)LayerEnum.B:
                                    segLayerText += " (Layer: B)";
                                    break;
                                case (int)LayerEnum.C:
                                    segLayerText += " (Layer: C)";
                                    break;
                            }

                        }
                        else
                        {
                            m_PeakMetrics.MERrms.Text = SuperSegMERRms.Value[SuperSegIdx.Value].ToString("F2");
                            m_PeakMetrics.MERpeak.Text = SuperSegMERPeak.Value[SuperSegIdx.Value].ToString("F2");
                            double EVM = Math.Pow(10, -SuperSegMERRms.Value[SuperSegIdx.Value] / 20.0) * 100;
                            m_PeakMetrics.EVMrms.Text = EVM.ToString("F2");
                            double EVMPEAK = Math.Pow(10, -SuperSegMERPeak.Value[SuperSegIdx.Value] / 20.0) * 100;
                            m_PeakMetrics.EVMpeak.Text = EVMPEAK.ToString("F2");
                            m_PeakMetrics.MErms.Text = SuperSegMagErms.Value[SuperSegIdx.Value].ToString("F2");
                            m_PeakMetrics.MEpk.Text = ((double)SuperSegMagEpk.Value[SuperSegIdx.Value]).ToString("F2");
                            m_PeakMetrics.PErms.Text = ((double)SuperSegPhaseErms.Value[SuperSegIdx.Value]).ToString("F2");
                            m_PeakMetrics.PEpk.Text = ((double)SuperSegPhaseEpk.Value[SuperSegIdx.Value]).ToString("F2");
                        }
                    }
                    else
                    {
                        // Dashes appear when either group is absent, SuperSegIdx is beyond the RMS
                        // MER list, or that value is NaN; the caption is still assigned after
                        // this.
                        m_PeakMetrics.MERrms.Text = "---";
                        m_PeakMetrics.MERpeak.Text = "---";
                        m_PeakMetrics.EVMrms.Text = "---";
                        m_PeakMetrics.EVMpeak.Text = "---";
                        m_PeakMetrics.MErms.Text = "---";
                        m_PeakMetrics.MEpk.Text = "---";
                        m_PeakMetrics.PErms.Text = "---";
                        m_PeakMetrics.PEpk.Text = "---";
                    }

                    this.m_PeakMetrics.SegLayerIndex.Text = segLayerText;
                }
                else
                {
                    // A DTV selection that is neither Seg nor SuperSeg gets the same whole-signal
                    // view as the non-DTV fallback.
                    this.m_PeakMetrics.SegLayerIndex.Text = "All: " + m_data.SafeGet<IIntParameter>("Segment Num").Value + " Segments";
                    m_PeakMetrics.MERrms.Text = Utilities.GetFormattedValue(m_data, "MERvsData");
                    m_PeakMetrics.MERpeak.Text = Utilities.GetFormattedValue(m_data, "DataMERpk");
                    m_PeakMetrics.EVMrms.Text = Utilities.GetFormattedValue(m_data, "EVMvsData");
                    m_PeakMetrics.EVMpeak.Text = Utilities.GetFormattedValue(m_data, "DataEVMpk");
                    m_PeakMetrics.MErms.Text = Utilities.GetFormattedValue(m_data, "DataMagE");
                    m_PeakMetrics.MEpk.Text = Utilities.GetFormattedValue(m_data, "DataMagEpk");
                    m_PeakMetrics.PErms.Text = Utilities.GetFormattedValue(m_data, "DataPhaseE");
                    m_PeakMetrics.PEpk.Text = Utilities.GetFormattedValue(m_data, "DataPhaseEpk");
                }
            }
        }

        /// <summary>
        /// Refreshes the data results sometime after a complete measurement.
        /// </summary>
        public void DrawResults()
        {
            // The MER test and timing-skew fields are hidden on every draw.
            m_PeakMetrics.MERTest.Visible = false;

            m_PeakMetrics.TimingSkew_label.Visible = false;
            m_PeakMetrics.TimingSkew.Visible = false;

            // Show / Hide the GUI Metrics Segment and Layer Text
            if (!(m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value && m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value))
            {
                // Annotation needs both the screen and the system switches on; when either is off
                // only the border is hidden, and SegLayerIndex keeps whatever visibility it had
                // before.
                m_PeakMetrics.m_Border.Visible = false;
            }
            else
            {
                m_PeakMetrics.SegLayerIndex.Visible = true;
                m_PeakMetrics.m_Border.Visible = true;
            }

            // Colours are applied before the labels are refilled, so the repaint requested at the
            // end uses them.
            UpdateColors();

            // QE Data Elements
            m_PeakMetrics.QErms.Text = Utilities.GetFormattedValue(m_data, "QE");
            // The QE and AI figures are whole-signal results and do not follow the layer or
            // segment selection.
            m_PeakMetrics.AIrmsdB.Text = Utilities.GetFormattedValue(m_data, "AIdB");

            // Selection-dependent fields are filled last, through the same method the parameter
            // handlers call.
            ConfigureSegMap();

            // Requests one repaint of this control after every label has been replaced.
            Invalidate();
        }

        /// <summary>
        /// Handle the control's metrics dirty marker presentation state.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The work goes through ControlsHelper.SafeBeginInvoke against this control instead of
            // running inside the parameter event. The value is read again inside the callback so
            // the marker shows the state current when the callback runs.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PeakMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                // Invalidate(false) repaints the metrics control without also invalidating its
                // child controls.
                m_PeakMetrics.Invalidate(false);
            });
        }

        /// <summary>
        /// Public, with the standard event signature, so it can be attached to any parameter's
        /// AfterValueChanged; sender and arguments are ignored and the whole display is recomputed.
        /// </summary>
        public void LayerSeg_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ConfigureSegMap();
            });
        }

        private void UpdateColors()
        {
            // Copies the metrics background onto this control so the area around the child matches
            // it.
            BackColor = m_PeakMetrics.MetricsBackColor;
            // The caption colour is fixed to DeepSkyBlue whatever the Theme set in
            // InitializeComponent.
            m_PeakMetrics.SegLayerIndex.ForeColor = Color.DeepSkyBlue;
        }
    }
}
