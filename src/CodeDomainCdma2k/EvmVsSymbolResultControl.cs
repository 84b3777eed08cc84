/*
 * Displays EVM against symbol in one IQ-error-versus-symbol graph that fills this result control.
 * The constructor builds the graph first, then attaches an IqErrorGraphHandler to it and makes it
 * the default graph. InitializeParameters passes the measurement data and event connections to
 * that handler. ReleaseResources frees the graph's traces and then the handler's resources.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// UserControl which displays the EVM vs Symbol graph
    /// </summary>
    [DesignerCategory("")]
    public class EvmVsSymbolResultControl : ResultControl
    {
        public EvmVsSymbolResultControl()
        {
            InitializeComponent();
            // This must follow InitializeComponent, since the handler is given the graph instance
            // created there, along with the "EVM" label and dB as the y unit.
            m_iqErrorGraphHandler = new IqErrorGraphHandler(this, this.m_iqErrorVsSymbolGraph, "EVM", YUnitType.dB);
            this.DefaultGraph = m_iqErrorVsSymbolGraph;
        }

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Drives the graph's data and events; created in the constructor.
        /// </summary>
        IqErrorGraphHandler m_iqErrorGraphHandler; 

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_iqErrorVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);
            // 
            // m_iqErrorVsSymbolGraph
            // 
            this.m_iqErrorVsSymbolGraph.AllowDrop = true;
            this.m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
            this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
            this.m_iqErrorVsSymbolGraph.AnnXColor = System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.None;
            this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
            this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.None;
            this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
            this.m_iqErrorVsSymbolGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.DataCount = 6;
            this.m_iqErrorVsSymbolGraph.DataXUnit = "";
            this.m_iqErrorVsSymbolGraph.DataYUnit = "";
            this.m_iqErrorVsSymbolGraph.DebugMask = 0;
            this.m_iqErrorVsSymbolGraph.DebugName = "";
            this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsSymbolGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.None;
            this.m_iqErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines;
            this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Line;
            this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Triangle;
            this.m_iqErrorVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.State8PSK;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.State8PSK;
            this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Triangle;
            this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
            this.m_iqErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
            this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_iqErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
            this.m_iqErrorVsSymbolGraph.GridText = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.GridVisible = true;
            this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Log;
            this.m_iqErrorVsSymbolGraph.GridXMaxDecades = 10;
            this.m_iqErrorVsSymbolGraph.GridXTicks = ((short)(10));
            this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Log;
            this.m_iqErrorVsSymbolGraph.GridYTicks = ((short)(10));
            this.m_iqErrorVsSymbolGraph.IsChanged = false;
            this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
            this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
            this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
            this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
            this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
            this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
            this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Line;
            this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.MkrVisible = false;
            this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
            this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Cartesian;
            this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000;
            this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000;
            this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Minimum_Maximum;
            this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Cartesian;
            this.m_iqErrorVsSymbolGraph.SclYMax = 0;
            this.m_iqErrorVsSymbolGraph.SclYMin = -120;
            this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Minimum_Maximum;
            this.m_iqErrorVsSymbolGraph.SelectedMarker = 1;
            this.m_iqErrorVsSymbolGraph.SelectedTrace = 1;
            this.m_iqErrorVsSymbolGraph.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorVsSymbolGraph.TabIndex = 1;
            this.m_iqErrorVsSymbolGraph.Text = "iqErrorVsSymbolGraph1";
            this.m_iqErrorVsSymbolGraph.Title = "";
            this.m_iqErrorVsSymbolGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqErrorVsSymbolGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_iqErrorVsSymbolGraph.YCenter = null;
            // 
            // EvmVsSymbolGraph
            // 
            this.Controls.Add(this.m_iqErrorVsSymbolGraph);
            this.Name = "EvmVsSymbolGraph";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;

        /// <summary>
        /// Gets the Evm Vs Symbol graph.
        /// </summary>
        public IqErrorVsSymbolGraph IqErrorVsSymbolGraph
        {
            get { return this.m_iqErrorVsSymbolGraph; }
        }
        
        /// <summary>
        /// Gets the IqError handler.
        /// </summary>
        public IqErrorGraphHandler IqErrorGraphHandler
        {
            get { return this.m_iqErrorGraphHandler; }
        }


        /// <summary>
        /// Forwards to the handler, adding the EVM-in-symbol display name; traceIndex is passed
        /// through unchanged to select the trace.
        /// </summary>
        public void InitializeParameters(IDataDictionary data,
            EventConnectionManager eventConnectionMgr, int traceIndex)
        {
            m_iqErrorGraphHandler.InitializeParameters(data, eventConnectionMgr, traceIndex, DisplayNameStrings.EvmInSymbol);
        }

        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            // Clears the graph's trace resources first, then the handler's resources.
            m_iqErrorVsSymbolGraph.Traces.ReleaseResources(); 
            m_iqErrorGraphHandler.ReleaseResources();
        }
    }
}
