/*
 * Hosts a harmonics graph inside a result control and keeps it in step with measurement parameters
 * taken from a data dictionary. The constructor builds the graph, looks up the results and
 * parameter objects, subscribes handlers to their change events, and then primes the fundamental
 * label and Y range by calling those handlers directly. Most handlers wrap their graph update in a
 * delegate passed to the graph's SafeBeginInvoke instead of touching the graph in the event's own
 * call. Dispose detaches the handlers subscribed with +=.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Harmonics;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Harmonics
{
    [System.ComponentModel.DesignerCategory("")]
    public class GraphControl : ResultControl
    {
        #region Member Fields

        /// <summary>
        /// Dictionary passed to the constructor; every parameter below is read from it once and
        /// kept for the life of the control.
        /// </summary>
        private IDataDictionary m_data = null;
        private HarmonicsResults m_results = null;
        private IFrequencyParameter m_fundamental = null;
        private IAmplitudeParameter m_rl = null;
        private IRelativeAmplitudeParameter m_scalePDiv = null;
        private IDoubleParameter m_trigLevelLine = null;
        private IEnumParameter m_trigSource = null;
        private IEnumParameter m_rlPos = null;
        /// <summary>
        /// Set by the trace, scale and dirty-marker handlers; the shown code never reads it back.
        /// </summary>
        private bool m_graphDirty = false;
        private IBooleanParameter m_dirty = null;
        private IBooleanParameter m_graticule = null;
        private IBooleanParameter m_annotationState = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent. The constructor calls that first because every handler,
        /// including the ones it calls directly, dereferences this graph.
        /// </summary>
        private HarmonicsGraph m_harmonicsGraph;

        #endregion

        #region Constructor

        public GraphControl(IDataDictionary dictionary)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            m_data = dictionary;

            // Each entry looked up here must exist and have the cast type, because the result is
            // dereferenced on the next line.
            m_results = m_data["Metrics"] as HarmonicsResults;
            m_results.ResultsComplete += new System.EventHandler(ResultsComplete);
            m_results.TraceUpdated += new System.EventHandler(TraceUpdated);

            m_fundamental = m_data["Fundamental"] as IFrequencyParameter;
            m_fundamental.AfterValueChanged += new System.EventHandler(Fundamental_ValueChanged);

            m_rl = m_data["YRefValue"] as IAmplitudeParameter;
            m_rl.AfterValueChanged += new System.EventHandler(RlScale_ValueChanged);
            m_rlPos = m_data["YReferencePosition"] as IEnumParameter;
            m_rlPos.AfterValueChanged += new System.EventHandler(RlScale_ValueChanged);
            m_scalePDiv = m_data["YScalePerDiv"] as IRelativeAmplitudeParameter;
            m_scalePDiv.AfterValueChanged += new System.EventHandler(RlScale_ValueChanged);

            // The trigger level and trigger source share one handler, so a change to either
            // re-evaluates whether the level line applies.
            m_trigLevelLine = m_data.SafeGet<IDoubleParameter>("Video Trigger Level");
            m_trigSource = m_data.SafeGet<IEnumParameter>("TriggerSource");
            m_trigSource.AfterValueChanged += new EventHandler(TriggerLevelChanged);
            m_trigLevelLine.AfterValueChanged += new System.EventHandler(TriggerLevelChanged);

            m_dirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_dirty.AfterValueChanged += new EventHandler(DirtyMarkerChanged);

            m_graticule = m_data.SafeGet<IBooleanParameter>("GraticuleState");
            // Graticule and annotation handlers are registered through EventConnectionManager
            // rather than +=, so DisconnectEvent does not detach them.
            EventConnectionManager.Add(m_graticule, GraticuleStateChanged);

            m_annotationState = m_data.SafeGet<IBooleanParameter>("ScreenAnnotState");
            EventConnectionManager.Add(m_annotationState, AnnotationStateChanged);

            // Direct calls with null arguments copy the current fundamental and reference level
            // settings into the graph before any change event fires.
            Fundamental_ValueChanged(null, null);
            RlScale_ValueChanged(null, null);
            ResultsComplete(null, null);
        }

        /// <summary>
        /// Mirrors the += subscriptions in the constructor; the null checks let it run even if the
        /// constructor stopped before a field was assigned.
        /// </summary>
        private void DisconnectEvent()
        {
            if (m_results != null)
            {
                m_results.ResultsComplete -= new System.EventHandler(ResultsComplete);
                m_results.TraceUpdated -= new System.EventHandler(TraceUpdated);
            }
            if (m_fundamental != null)
                m_fundamental.AfterValueChanged -= new System.EventHandler(Fundamental_ValueChanged);
            if (m_rl != null)
                m_rl.AfterValueChanged -= RlScale_ValueChanged;
            if (m_rlPos != null)
                m_rlPos.AfterValueChanged -= RlScale_ValueChanged;
            if (m_scalePDiv != null)
                m_scalePDiv.AfterValueChanged -= RlScale_ValueChanged;
            if (m_trigSource != null)
                m_trigSource.AfterValueChanged -= new EventHandler(TriggerLevelChanged);
            if (m_trigLevelLine != null)
                m_trigLevelLine.AfterValueChanged -= new System.EventHandler(TriggerLevelChanged);
            if (m_dirty != null)
                m_dirty.AfterValueChanged -= DirtyMarkerChanged;
        }

        public HarmonicsGraph HarmonicsGraph
        {
            get
            {
                return m_harmonicsGraph;
            }
        }
        #endregion

        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            // Unlike the other handlers, this sets the marker visibility straight away instead of
            // going through SafeBeginInvoke.
            m_harmonicsGraph.DirtyMarker.Visible = m_dirty.Value;
            m_graphDirty = true;
        }

        #region Themes

        /// <summary>
        /// Maps the application theme to a graph color type. A theme not listed keeps the graph's
        /// current type, and the graph is only updated when the mapped type differs from the
        /// current one.
        /// </summary>
        public void ThemeChanged(Themes theme)
        {
            Agilent.SA.Graph.ColorThemes.Type colorType = m_harmonicsGraph.Themes.CurrentValue;

            switch (theme)
            {
                case Themes.App_Themes_ModernDay:
                case Themes.instrument:
                    colorType = Agilent.SA.Graph.ColorThemes.Type.Light;
                    break;
                case Themes.App_Themes_ModernNight:
                case Themes.App_Themes_Custom:
                    colorType = Agilent.SA.Graph.ColorThemes.Type.Dark;
                    break;
                case Themes.App_Themes_ClassicDay:
                    colorType = Agilent.SA.Graph.ColorThemes.Type.Classic;
                    break;
                case Themes.App_Themes_ClassicNight:
                    colorType = Agilent.SA.Graph.ColorThemes.Type.OldDark;
                    break;
            }
            if (colorType != m_harmonicsGraph.Themes.CurrentValue)
            {
                MethodInvoker invoker = delegate
                {
                    m_harmonicsGraph.Themes.CurrentValue = colorType;
                };
                m_harmonicsGraph.SafeBeginInvoke(invoker);
            }
        }

        #endregion Themes

        private void ResultsComplete(object sender, EventArgs e)
        {
            //called when results complete

        }

        private void TraceUpdated(object sender, EventArgs e)
        {
            MethodInvoker invoker = delegate
            {
                double[] yWork;
                int numPoints;

                // Each valid segment contributes 400 points to the 4000-point buffer. For example,
                // 3 valid segments give 1200 points, and 10 segments fill the X range 0 to 3999
                // set in InitializeComponent.
                numPoints = m_results.NumValidSegments * 400;
                yWork = m_results.Y;
                m_harmonicsGraph.Traces[0].Update(0, 1, yWork, 4000, numPoints);

                m_graphDirty = true;
            };
            m_harmonicsGraph.SafeBeginInvoke(invoker);
        }

        private void AnnotationStateChanged(object sendewr, EventArgs e)
        {
            MethodInvoker invoker = delegate
            {
                m_harmonicsGraph.AnnotationOn = m_annotationState.Value;
            };
            m_harmonicsGraph.SafeBeginInvoke(invoker);
        }

        /// <summary>
        /// Builds the label from the parameter's display name, two spaces, and its formatted value.
        /// </summary>
        private void Fundamental_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = delegate
            {
                m_harmonicsGraph.Fundamental = m_fundamental.DisplayName + "  " + (m_fundamental as IParameter).FormattedValue;
            };
            m_harmonicsGraph.SafeBeginInvoke(invoker);
        }

        private void TriggerLevelChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = delegate
            {
                // NaN is passed in place of a level whenever the trigger source is not Video.
                TriggerSource src = (TriggerSource)m_trigSource.Value;
                bool isVideoTrigger = src == TriggerSource.Video;
                if (isVideoTrigger)
                {
                    m_harmonicsGraph.SetVideoTriggerLevel(m_trigLevelLine.Value);
                }
                else
                {
                    m_harmonicsGraph.SetVideoTriggerLevel(Double.NaN);
                }
            };
            m_harmonicsGraph.SafeBeginInvoke(invoker);
        }

        /// <summary>
        /// Derives the visible Y span as ten divisions placed around the reference level according
        /// to its position. With rl = 0 and 10 per division, Top gives -100 to 0, Center gives -50
        /// to 50, and Bottom gives 0 to 100. Any other position leaves the range unchanged, but the
        /// reference label is still updated.
        /// </summary>
        private void RlScale_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = delegate  
            {
                double rl = m_rl.Value;
                double div = m_scalePDiv.Value;
                // The label uses the parameter's own formatted text, so it shows the reference
                // level the way the parameter formats it, not a value recomputed here.
                m_harmonicsGraph.YRef.FormatedString = m_rl.FormattedValue;
                switch ((YRefPosition)m_rlPos.Value)
                {
                    case YRefPosition.Top:
                        m_harmonicsGraph.SetUpYRange(rl - (div * 10), rl);
                        break;
                    case YRefPosition.Center:
                        m_harmonicsGraph.SetUpYRange(rl - (div * 5), rl + (div * 5));
                        break;
                    case YRefPosition.Bottom:
                        m_harmonicsGraph.SetUpYRange(rl, rl + (div * 10));
                        break;
                }
                m_graphDirty = true;
            };
            m_harmonicsGraph.SafeBeginInvoke(invoker);
        }

        private void GraticuleStateChanged(object sender, EventArgs e)
        {
            MethodInvoker graphUpdater = delegate
            {
                this.m_harmonicsGraph.GraticuleOn = m_graticule.Value;
            };

            m_harmonicsGraph.SafeBeginInvoke(graphUpdater);
        }

        #region Dispose/components

        /// <summary>
        /// Managed cleanup (child components, then event handlers) runs only when disposing is
        /// true. The base class is disposed in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {

                if (components != null)
                {
                    components.Dispose();
                }
                DisconnectEvent();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. It creates the graph docked to fill the control with 18 traces, a
        /// linear X scale of 0 to 3999 and a default Y scale of -120 to 0. It then adds the graph
        /// to the controls and orders it against the inherited border.
        /// </summary>
        private void InitializeComponent()
        {
            m_harmonicsGraph = new HarmonicsGraph();
            this.SuspendLayout();
            // 
            // m_harmonicsGraph
            // 
            this.m_harmonicsGraph.AllowDrop = true;
            this.m_harmonicsGraph.AnnIsLinesTopAuto = false;
            this.m_harmonicsGraph.AnnotationOn = true;
            this.m_harmonicsGraph.AnnXColor = Color.White;
            this.m_harmonicsGraph.AnnXNumberType = (Agilent.SA.Graph.DrawEngine.NumberType)(NumberType.E123);
            this.m_harmonicsGraph.AnnXTitle = "";
            this.m_harmonicsGraph.AnnXVisible = false;
            this.m_harmonicsGraph.AnnXYIsForeColor = true;
            this.m_harmonicsGraph.AnnYColor = Color.White;
            this.m_harmonicsGraph.AnnYNumberType = (Agilent.SA.Graph.DrawEngine.NumberType)(NumberType.E123);
            this.m_harmonicsGraph.AnnYTitle = "";
            this.m_harmonicsGraph.AnnYVisible = false;
            this.m_harmonicsGraph.BackColor = Color.Black;
            this.m_harmonicsGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.LeftBottom;
            this.m_harmonicsGraph.DataAsStrings = new string[] {
        ""};
            this.m_harmonicsGraph.DataCount = 18;
            this.m_harmonicsGraph.DataXUnit = "";
            this.m_harmonicsGraph.DataYUnit = "";
            this.m_harmonicsGraph.DebugMask = 0;
            this.m_harmonicsGraph.DebugName = "";
            this.m_harmonicsGraph.DirtyFlag = true;
            this.m_harmonicsGraph.DirtyMarkerFont = null;
            this.m_harmonicsGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_harmonicsGraph.DrawAltColor = Color.FromArgb(255, 0, 0);
            this.m_harmonicsGraph.DrawBarType = (Agilent.SA.Graph.DrawEngine.BarDrawType)(BarDrawType.LineOrigin);
            this.m_harmonicsGraph.DrawColor = Color.FromArgb(255, 255, 0);
            this.m_harmonicsGraph.DrawGraphType = (Agilent.SA.Graph.DrawEngine.GraphDrawType)(GraphDrawType.Connectpoints);
            this.m_harmonicsGraph.DrawLimit = (Agilent.SA.Graph.DrawEngine.DrawLimitType)(DrawLimitType.Smart);
            this.m_harmonicsGraph.DrawLineWidth = ((float)(0F));
            this.m_harmonicsGraph.DrawPointType = (Agilent.SA.Graph.DrawEngine.PointDrawType)(PointDrawType.None);
            this.m_harmonicsGraph.DrawShapeSize = 180;
            this.m_harmonicsGraph.DrawShapeType = (Agilent.SA.Graph.DrawEngine.ShapeDrawType)(ShapeDrawType.Discrete);
            this.m_harmonicsGraph.DrawSymColor = Color.Lime;
            this.m_harmonicsGraph.DrawSymPilotShape = (Agilent.SA.Graph.DrawEngine.StateType)(StateType.Connected);
            this.m_harmonicsGraph.DrawSymPilotSize = 15;
            this.m_harmonicsGraph.DrawSymStateShape = (Agilent.SA.Graph.DrawEngine.StateType)(StateType.Connected);
            this.m_harmonicsGraph.DrawSymStateSize = 15;
            this.m_harmonicsGraph.DrawSymType = (Agilent.SA.Graph.DrawEngine.SymbolDrawType)(SymbolDrawType.Connectlines);
            this.m_harmonicsGraph.GraticuleOn = true;
            this.m_harmonicsGraph.GridBackColor = Color.Black;
            this.m_harmonicsGraph.GridBorderColor = Color.Gray;
            this.m_harmonicsGraph.GridBorderLineWidth = ((float)(2F));
            this.m_harmonicsGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.LeftBottom;
            this.m_harmonicsGraph.GridColor = Color.Gray;
            this.m_harmonicsGraph.GridLineWidth = ((float)(1F));
            this.m_harmonicsGraph.GridText = new string[] {
        ""};
            this.m_harmonicsGraph.GridVisible = true;
            this.m_harmonicsGraph.GridXLineType = (Agilent.SA.Graph.DrawEngine.GridDrawType)(GridDrawType.Grid50);
            this.m_harmonicsGraph.GridXMaxDecades = 10D;
            this.m_harmonicsGraph.GridXTicks = ((short)(10));
            this.m_harmonicsGraph.GridYLineType = (Agilent.SA.Graph.DrawEngine.GridDrawType)(GridDrawType.Grid50);
            this.m_harmonicsGraph.GridYTicks = ((short)(10));
            this.m_harmonicsGraph.IsChanged = false;
            this.m_harmonicsGraph.IsCustomerMarker = false;
            this.m_harmonicsGraph.IsKeyTranslateEnable = false;
            this.m_harmonicsGraph.IsRefreshOnChanged = true;
            this.m_harmonicsGraph.Location = new System.Drawing.Point(0, 0);
            this.m_harmonicsGraph.MkrColor = Color.Red;
            this.m_harmonicsGraph.MkrIsOnDataPoint = true;
            this.m_harmonicsGraph.MkrsCount = 0;
            this.m_harmonicsGraph.MkrShape = (Agilent.SA.Graph.DrawEngine.MkrShapeType)(MkrShapeType.ShapeType2);
            this.m_harmonicsGraph.MkrsIsCustom = true;
            this.m_harmonicsGraph.MkrVisible = false;
            this.m_harmonicsGraph.Name = "m_harmonicsGraph";
            this.m_harmonicsGraph.NumHDisplayLines = 2;
            this.m_harmonicsGraph.NumOfTraces = 18;
            this.m_harmonicsGraph.SclXCoordinate = (Agilent.SA.Graph.DrawEngine.XCoordType)(XCoordType.Normal);
            this.m_harmonicsGraph.SclXDataMax = 3999D;
            this.m_harmonicsGraph.SclXDataMin = 0D;
            this.m_harmonicsGraph.SclXStyle = (Agilent.SA.Graph.DrawEngine.XAxisType)(XAxisType.Linear);
            this.m_harmonicsGraph.SclYCoordinate = (Agilent.SA.Graph.DrawEngine.YCoordType)(YCoordType.Normal);
            this.m_harmonicsGraph.SclYMax = 0D;
            this.m_harmonicsGraph.SclYMin = -120D;
            this.m_harmonicsGraph.SclYStyle = (Agilent.SA.Graph.DrawEngine.YAxisType)(YAxisType.Linear);
            this.m_harmonicsGraph.SelectedMarker = 1;
            this.m_harmonicsGraph.SelectedTrace = 1;
            this.m_harmonicsGraph.Size = new System.Drawing.Size(150, 150);
            this.m_harmonicsGraph.TabIndex = 1;
            this.m_harmonicsGraph.Title = "";
            this.m_harmonicsGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_harmonicsGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // GraphControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_harmonicsGraph);
            this.Name = "GraphControl";
            this.Controls.SetChildIndex(this.m_harmonicsGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
