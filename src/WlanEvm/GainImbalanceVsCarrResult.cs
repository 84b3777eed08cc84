/*
 * Shows the IQ gain imbalance of each OFDM subcarrier as a bar graph, using values held in the
 * parent measurement's data dictionary. The constructor builds and styles the graph, then looks up
 * the scale, marker and subcarrier-count parameters it will read later. ControlActivate subscribes
 * the scale and dirty-marker handlers and runs each one once, and ControlInactivate removes those
 * subscriptions again. Every handler hands its work to the UI thread through
 * ControlsHelper.SafeBeginInvoke. DrawResults reads the imbalance list, loads it into trace 0
 * starting at minus half the subcarrier count, and turns the trace off when there are no
 * subcarriers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Xsa.Presentation.DrawEngineBase;
using Xsa.Presentation.BaseColor;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Summary description for GainImbalanceVsCarrResult.
    /// </summary>
    [DesignerCategory("")]
    public class GainImbalanceVsCarrResult : ResultControl
    {
        /// <summary>
        /// Designer container, disposed in Dispose only when disposing is true and it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private IMeasurement m_ParentMeas = null;
        /// <summary>
        /// Created in InitializeComponent as a WlanIqSymbolBarGraph, so that type must be
        /// assignable to IqErrorVsSymbolGraph.
        /// </summary>
        private IqErrorVsSymbolGraph m_CurrentGraph = null;

        private IDataDictionary m_data = null;
        /// <summary>
        /// Subcarrier count; it sets where the trace starts on the x axis and whether trace 0 is
        /// switched on at all.
        /// </summary>
        private IIntParameter m_TotalSubCarrierNum = null;

        private Object m_lock = new object();

        private IDoubleParameter m_xRef = null;
        private IDoubleParameter m_xScaleDiv = null;
        private IEnumParameter m_xRefPos = null;
        private IBooleanParameter m_xAutoScale = null;

        /// <summary>
        /// These four Y parameters feed AdjustYScale, and m_yRefLog also supplies the value shown
        /// in the Y Ref annotation.
        /// </summary>
        private IDoubleParameter m_yRefLog = null;
        private IDoubleParameter m_yScaleDivLog = null;
        private IEnumParameter m_yRefPosLog = null;
        private IBooleanParameter m_yAutoScaleLog = null;

        private IBooleanParameter m_dirtyMarker = null;
        /// <summary>
        /// Has no handler of its own: ControlActivate attaches the Y-scale handler to it, so
        /// toggling it rescales the Y axis.
        /// </summary>
        private IBooleanParameter m_carrIQEst = null;

        /// <summary>
        /// The delegates are created once in the constructor, so the same instances are handed to
        /// EventConnectionManager on every activation.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler = null;
        private EventHandler m_YScale_ChangedHandler = null;
        private EventHandler m_dirtyMarkerHandler = null;

        /// <summary>
        /// Two-element style tables; the constructor passes the draw-type and line-width arrays
        /// whole but uses only index 1 of the symbol types (Star).
        /// </summary>
        private Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_GraphDrawType = { Agilent.SA.Graph.DrawEngine.GraphDrawType.Texture, Agilent.SA.Graph.DrawEngine.GraphDrawType.Texture };
        private Agilent.SA.Graph.DrawEngine.SymbolDrawType[] m_SymbolDrawType = { Agilent.SA.Graph.DrawEngine.SymbolDrawType.Circle, Agilent.SA.Graph.DrawEngine.SymbolDrawType.Star };
        private float[] m_LineWidth = { 1.0F, 1.0F };

        public GainImbalanceVsCarrResult( IMeasurement parent )
        {
            // Must run first, because it creates m_CurrentGraph and every later line in the
            // constructor dereferences it.
            InitializeComponent();

            m_ParentMeas = parent;
            m_data = m_ParentMeas.DataDictionary;

            // Has to come before UpdateYrefAnnot below, which reads m_yRefLog.Value.
            InitializeObjects();

            // The bottom texts which is optional.
            m_CurrentGraph.XAxisTitle.Text = "Subcarrier";
            m_CurrentGraph.XAxisTitle.Font = new Font( "Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            m_CurrentGraph.XAxisTitle.Width = 120;
            
            // Setup the graph
            m_CurrentGraph.YMin      = 0.0;
            m_CurrentGraph.YRange    = 5.0;
            m_CurrentGraph.NumOfTraces = 1;
            m_CurrentGraph.YRef      = new YDisplay( "Y Ref", 0, 20, 0, 30 );
            
            // Turn on the title of graph
            m_CurrentGraph.Title            = "IQ Gain Imbalance";
            //set the precision of y labels
            for(int i=0; i < m_CurrentGraph.Graticule.YDivision; i++)
            {
                // Applies the F2 format to each Y-side label, so the gain imbalance values show
                // two decimal places.
                m_CurrentGraph.Graticule.YSideAnnotation[i].FormatType="F2";
            }

            UpdateYrefAnnot();

            DefaultGraph = m_CurrentGraph;

            m_XScale_ChangedHandler = this.XScaleChanged;
            m_YScale_ChangedHandler = this.YScaleChanged;
            m_dirtyMarkerHandler = this.DirtyMarkerValueChanged;

            m_CurrentGraph.CDraw.SetGraphType( m_GraphDrawType );
            m_CurrentGraph.CDraw.ShapeSize = 80 ;
            m_CurrentGraph.CDraw.SymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)m_SymbolDrawType[ 1 ];
            m_CurrentGraph.CDraw.SymColor = ( Xsa.Presentation.BaseColor.Color )System.Drawing.Color.Blue;
            m_CurrentGraph.CDraw.LineWidth = m_LineWidth;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Frees only the trace buffers; the control itself stays alive and is disposed separately
        /// through Dispose.
        /// </summary>
        public void ReleaseResources()
        {
            m_CurrentGraph.Traces.ReleaseResources();
        }

        private void InitializeObjects()
        {
            // Lookups by name happen once here; OnTraceUpdated instead fetches the imbalance list
            // anew on every draw.
            m_TotalSubCarrierNum = m_data.SafeGet<IIntParameter>( NameStrings.TotalSubCarrierNum );

            m_xRef = m_data.SafeGet<IDoubleParameter>(NameStrings.XScaleRefGainImbalance);
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>(NameStrings.XScaleDivGainImbalance);
            m_xRefPos = m_data.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosGainImbalance);
            m_xAutoScale = m_data.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoGainImbalance);

            m_yRefLog = m_data.SafeGet<IDoubleParameter>( NameStrings.YScaleRefGainImbalance );
            m_yScaleDivLog = m_data.SafeGet<IDoubleParameter>( NameStrings.YScaleDivGainImbalance );
            m_yRefPosLog = m_data.SafeGet<IEnumParameter>( NameStrings.YScaleRefPosGainImbalance );
            m_yAutoScaleLog = m_data.SafeGet<IBooleanParameter>(NameStrings.YScaleAutoGainImbalance);

            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>( "DirtyMarker" );
            m_carrIQEst = m_data.SafeGet<IBooleanParameter>(NameStrings.CarrIQEstimation);
        }

        public void ControlActivate()
        {
            // The X handler is attached to reference, scale per division and reference position,
            // but not to m_xAutoScale.
            EventConnectionManager.Add( m_xRef, this.m_XScale_ChangedHandler );
            EventConnectionManager.Add( m_xScaleDiv, this.m_XScale_ChangedHandler );
            EventConnectionManager.Add( m_xRefPos, this.m_XScale_ChangedHandler );

            EventConnectionManager.Add( m_yRefLog, this.m_YScale_ChangedHandler );
            EventConnectionManager.Add( m_yScaleDivLog, this.m_YScale_ChangedHandler );
            EventConnectionManager.Add( m_yRefPosLog, this.m_YScale_ChangedHandler );

            EventConnectionManager.Add( m_dirtyMarker, this.m_dirtyMarkerHandler );

            EventConnectionManager.Add(m_carrIQEst, m_YScale_ChangedHandler);
            // After subscribing, each handler is run once by hand so the display matches the
            // current parameter values without waiting for the first change event.
            this.DirtyMarkerValueChanged(this, EventArgs.Empty);
            this.XScaleChanged(this, EventArgs.Empty);
            this.YScaleChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            // Remove is given only the parameter, which undoes the Add made for it in
            // ControlActivate.
            EventConnectionManager.Remove( m_xRef);
            EventConnectionManager.Remove( m_xScaleDiv);
            EventConnectionManager.Remove( m_xRefPos );

            EventConnectionManager.Remove( m_yRefLog );
            EventConnectionManager.Remove( m_yScaleDivLog );
            EventConnectionManager.Remove( m_yRefPosLog );

            EventConnectionManager.Remove( m_dirtyMarker );

            EventConnectionManager.Remove(m_carrIQEst);

        }

        public void XScaleChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The parameter values are read when the queued delegate runs on the UI thread,
                // not when the event fires.
                Utilities.AdjustXScale(m_CurrentGraph, m_xRef.Value, m_xScaleDiv.Value, (XRefPositionIQ)m_xRefPos.Value, true);
                m_CurrentGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.Screen);
            });
        }

        public void YScaleChanged(Object sender, EventArgs e)
        {
            MethodInvoker updateScale = () =>
            {
                // Same pattern as XScaleChanged; the annotation is also refreshed so the Y Ref
                // text follows m_yRefLog.
                Utilities.AdjustYScale(m_CurrentGraph, m_yRefLog.Value, m_yScaleDivLog.Value, (YRefPosition)m_yRefPosLog.Value);
                UpdateYrefAnnot();
                m_CurrentGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.Screen);

            };

            ControlsHelper.SafeBeginInvoke(this, updateScale);
        }

        private void OnTraceUpdated()
        {
            // A null lookup, an empty list, or a subcarrier count below one leaves the trace data
            // as it was.
            SAListParameter<float> para = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqGainImbV);

            if (para == null)
                return;

            if (para.Value.Length < 1)
                return;

            if ( (m_TotalSubCarrierNum.Value < 1) )
                return;

            int numTrace = m_TotalSubCarrierNum.Value;
            // Integer division truncates: 52 subcarriers give -26, so points sit at -26, -25 and
            // onward; 53 also gives -26, and 1 gives 0.
            int leftFreq = -(m_TotalSubCarrierNum.Value / 2);

            // With a single subcarrier the shape size goes up from 80 to 100; every other count
            // resets it to 80.
            if (numTrace == 1)
            {
                // This behaves like SYM but replicated to make vertical line. 
                m_CurrentGraph.CDraw.ShapeSize = 100; 
            }
            else
            {
                //keep the original default drawshape size
                m_CurrentGraph.CDraw.ShapeSize = 80; 
            }


            // The x start is leftFreq with a step of 1, and the point count comes from the list's
            // own length rather than from m_TotalSubCarrierNum.
            m_CurrentGraph.Traces[0].Update(leftFreq, 1, para.Value, para.Value.Length, para.Value.Length);
        }

        private void UpdateYrefAnnot()
        {
            // The unit type is set before the value is written through the TextDisplay cast.
            m_CurrentGraph.YRef.UnitType = YUnitType.Log;
            ((TextDisplay)m_CurrentGraph.YRef).Value = m_yRefLog.Value;
        }

        private void DirtyMarkerValueChanged(Object sender, EventArgs e)
        {
            MethodInvoker updateScale = () =>
            {

                // Fetches the parameter again by name inside the UI-thread delegate instead of
                // using the m_dirtyMarker field.
                IBooleanParameter para = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_CurrentGraph.DirtyMarker.Visible = para.Value;
                // Redraws only this graph and not its child controls; none of the scale handlers
                // are involved.
                m_CurrentGraph.Invalidate(false);
            };

            ControlsHelper.SafeBeginInvoke(this, updateScale);
        }

        public void DrawResults()
        {
            // Any early return inside OnTraceUpdated leaves the old samples in place, but the On
            // flag below is still set from the current subcarrier count.
            OnTraceUpdated();

            // The trace is switched off here when there are no subcarriers, and back on otherwise.
            if (m_TotalSubCarrierNum.Value < 1)
                m_CurrentGraph.Traces[0].On = false;
            else
                m_CurrentGraph.Traces[0].On = true;

            // Uses a Full refresh after new data, while the scale handlers use only a Screen
            // refresh.
            m_CurrentGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.Full);
        }

        /// <summary>
        /// Exposes the same graph instance that the constructor set as DefaultGraph.
        /// </summary>
        public IqErrorVsSymbolGraph GainImbalanceVsCarrGraph
        {
            get { return m_CurrentGraph; }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CurrentGraph = new Agilent.SA.Graph.WlanIqSymbolBarGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_CurrentGraph
            // 
            this.m_CurrentGraph.AllowDrop = true;
            this.m_CurrentGraph.AnnIsLinesTopAuto = true;
            this.m_CurrentGraph.AnnotationOn = true;
            this.m_CurrentGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_CurrentGraph.AnnXNumberType = Xsa.Presentation.DrawEngineBase.NumberType.OnOff;
            this.m_CurrentGraph.AnnXTitle = "";
            this.m_CurrentGraph.AnnXVisible = false;
            this.m_CurrentGraph.AnnXYIsForeColor = true;
            this.m_CurrentGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_CurrentGraph.AnnYNumberType = Xsa.Presentation.DrawEngineBase.NumberType.OnOff;
            this.m_CurrentGraph.AnnYTitle = "";
            this.m_CurrentGraph.AnnYVisible = false;
            this.m_CurrentGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_CurrentGraph.BorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.NoBorder;
            this.m_CurrentGraph.DataAsStrings = new string[] {
        ""};
            this.m_CurrentGraph.DataCount = 6;
            this.m_CurrentGraph.DataXUnit = "";
            this.m_CurrentGraph.DataYUnit = "";
            this.m_CurrentGraph.DebugMask = 0;
            this.m_CurrentGraph.DebugName = "";
            this.m_CurrentGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_CurrentGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CurrentGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_CurrentGraph.DrawBarType = Xsa.Presentation.DrawEngineBase.BarDrawType.LineBar;
            this.m_CurrentGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_CurrentGraph.DrawGraphType = Xsa.Presentation.DrawEngineBase.GraphDrawType.Texture;
            this.m_CurrentGraph.DrawLimit = Xsa.Presentation.DrawEngineBase.DrawLimitType.NoLimits;
            this.m_CurrentGraph.DrawLineWidth = 0F;
            this.m_CurrentGraph.DrawPointType = Xsa.Presentation.DrawEngineBase.PointDrawType.Connected;
            this.m_CurrentGraph.DrawShapeSize = 180;
            this.m_CurrentGraph.DrawShapeType = Xsa.Presentation.DrawEngineBase.ShapeDrawType.Circle;
            this.m_CurrentGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_CurrentGraph.DrawSymPilotShape = Xsa.Presentation.DrawEngineBase.StateType.Line;
            this.m_CurrentGraph.DrawSymPilotSize = 15F;
            this.m_CurrentGraph.DrawSymStateShape = Xsa.Presentation.DrawEngineBase.StateType.Line;
            this.m_CurrentGraph.DrawSymStateSize = 15F;
            this.m_CurrentGraph.DrawSymType = Xsa.Presentation.DrawEngineBase.SymbolDrawType.Integer;
            this.m_CurrentGraph.GraticuleOn = true;
            this.m_CurrentGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_CurrentGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_CurrentGraph.GridBorderLineWidth = 2F;
            this.m_CurrentGraph.GridBorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.NoBorder;
            this.m_CurrentGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_CurrentGraph.GridLineWidth = 1F;
            this.m_CurrentGraph.GridText = new string[] {
        ""};
            this.m_CurrentGraph.GridVisible = true;
            this.m_CurrentGraph.GridXLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.Normal;
            this.m_CurrentGraph.GridXMaxDecades = 10;
            this.m_CurrentGraph.GridXTicks = ((short)(10));
            this.m_CurrentGraph.GridYLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.Normal;
            this.m_CurrentGraph.GridYTicks = ((short)(10));
            this.m_CurrentGraph.IsChanged = false;
            this.m_CurrentGraph.IsCustomerMarker = false;
            this.m_CurrentGraph.IsKeyTranslateEnable = false;
            this.m_CurrentGraph.IsRefreshOnChanged = true;
            this.m_CurrentGraph.Location = new System.Drawing.Point(0, 0);
            this.m_CurrentGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_CurrentGraph.MkrIsOnDataPoint = true;
            this.m_CurrentGraph.MkrsCount = 0;
            this.m_CurrentGraph.MkrShape = Xsa.Presentation.DrawEngineBase.MkrShapeType.ShapeInvertedTriangle;
            this.m_CurrentGraph.MkrsIsAnnotVisible = true;
            this.m_CurrentGraph.MkrsIsCustom = true;
            this.m_CurrentGraph.MkrsIsKeyEnable = true;
            this.m_CurrentGraph.MkrsIsMouseEnable = true;
            this.m_CurrentGraph.MkrsLineWidth = 0F;
            this.m_CurrentGraph.MkrVisible = false;
            this.m_CurrentGraph.Name = "m_CurrentGraph";
            this.m_CurrentGraph.NumHDisplayLines = 2;
            this.m_CurrentGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.Cartesian;
            this.m_CurrentGraph.SclXDataMax = 10000000;
            this.m_CurrentGraph.SclXDataMin = 1000000;
            this.m_CurrentGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.Normal;
            this.m_CurrentGraph.SclYCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.Cartesian;
            this.m_CurrentGraph.SclYMax = 0;
            this.m_CurrentGraph.SclYMin = -120;
            this.m_CurrentGraph.SclYStyle = Xsa.Presentation.DrawEngineBase.YAxisType.Normal;
            this.m_CurrentGraph.SelectedMarker = 1;
            this.m_CurrentGraph.SelectedTrace = 1;
            this.m_CurrentGraph.Size = new System.Drawing.Size(376, 256);
            this.m_CurrentGraph.TabIndex = 1;
            this.m_CurrentGraph.Text = "iqErrorVsSymbolGraph";
            this.m_CurrentGraph.Title = "";
            this.m_CurrentGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_CurrentGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_CurrentGraph.YCenter = null;
            // 
            // GainImbalanceVsCarrControl
            // 
            this.Controls.Add(this.m_CurrentGraph);
            this.Name = "GainImbalanceVsCarrControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this.m_CurrentGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
