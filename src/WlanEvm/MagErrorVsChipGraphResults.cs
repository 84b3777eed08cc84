/*
 * Shows magnitude error against chip index on an IQ error-versus-symbol graph. The constructor
 * builds and styles the graph, titles its X axis "Chips", and wraps it in an IqErrorGraphHandler
 * set up for magnitude units. InitializeParameters connects the handler to a data dictionary and
 * trace name. ReleaseResources frees the graph's traces and then the handler.
 */
using Agilent.SA.GpsaEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.WlanEvm
{
    [DesignerCategory("")]
    public class MagErrorVsChipGraphResults : Agilent.SA.Application.Controls.ResultControl
    {
        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;

        private IContainer components;

        private IqErrorGraphHandler m_iqErrorGraphHandler;

        public MagErrorVsChipGraphResults()
        {
            // This must run first because it creates the graph that the next lines use. Without
            // it, they would hit a null field.
            InitializeComponent();
            m_iqErrorVsSymbolGraph.XAxisTitle.Text = "Chips";
            m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph, "Mag Error", YUnitType.Magnitude);
            DefaultGraph = m_iqErrorVsSymbolGraph;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_iqErrorVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            SuspendLayout();
            // _border
            // 
            _border.Name = "_border";
            _border.Size = new Size(440, 280);
            // 
            // m_iqErrorVsSymbolGraph
            // 
            m_iqErrorVsSymbolGraph.AllowDrop = true;
            m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
            m_iqErrorVsSymbolGraph.AnnotationOn = true;
            m_iqErrorVsSymbolGraph.AnnXColor = (Xsa.Presentation.BaseColor.Color)Color.White;
            m_iqErrorVsSymbolGraph.AnnXNumberType = default(NumberType);
            m_iqErrorVsSymbolGraph.AnnXTitle = "";
            m_iqErrorVsSymbolGraph.AnnXVisible = false;
            m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            m_iqErrorVsSymbolGraph.AnnYColor = (Xsa.Presentation.BaseColor.Color)Color.White;
            m_iqErrorVsSymbolGraph.AnnYNumberType = default(NumberType);
            m_iqErrorVsSymbolGraph.AnnYTitle = "";
            m_iqErrorVsSymbolGraph.AnnYVisible = false;
            m_iqErrorVsSymbolGraph.BackColor = (Xsa.Presentation.BaseColor.Color)Color.Black;
            m_iqErrorVsSymbolGraph.BorderStyle = default(Xsa.Presentation.DrawEngineBase.BorderType);
            m_iqErrorVsSymbolGraph.DataAsStrings = new string[1] { "" };
            m_iqErrorVsSymbolGraph.DataCount = 6;
            m_iqErrorVsSymbolGraph.DataXUnit = "";
            m_iqErrorVsSymbolGraph.DataYUnit = "";
            m_iqErrorVsSymbolGraph.DebugMask = 0;
            m_iqErrorVsSymbolGraph.DebugName = "";
            m_iqErrorVsSymbolGraph.DrawAltColor = (Xsa.Presentation.BaseColor.Color)Color.Yellow;
            m_iqErrorVsSymbolGraph.DrawBarType = default(BarDrawType);
            m_iqErrorVsSymbolGraph.DrawColor = (Xsa.Presentation.BaseColor.Color)Color.FromArgb(255, 255, 0);
            m_iqErrorVsSymbolGraph.DrawGraphType = GraphDrawType.Line;
            m_iqErrorVsSymbolGraph.DrawLimit = default(DrawLimitType);
            m_iqErrorVsSymbolGraph.DrawLineWidth = 0f;
            m_iqErrorVsSymbolGraph.DrawPointType = default(PointDrawType);
            m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            m_iqErrorVsSymbolGraph.DrawShapeType = default(ShapeDrawType);
            m_iqErrorVsSymbolGraph.DrawSymColor = (Xsa.Presentation.BaseColor.Color)Color.Lime;
            m_iqErrorVsSymbolGraph.DrawSymPilotShape = default(StateType);
            m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15f;
            m_iqErrorVsSymbolGraph.DrawSymStateShape = default(StateType);
            m_iqErrorVsSymbolGraph.DrawSymStateSize = 15f;
            m_iqErrorVsSymbolGraph.DrawSymType = default(SymbolDrawType);
            m_iqErrorVsSymbolGraph.Dock = DockStyle.Fill;
            m_iqErrorVsSymbolGraph.GraticuleOn = true;
            m_iqErrorVsSymbolGraph.GridBackColor = (Xsa.Presentation.BaseColor.Color)Color.Black;
            m_iqErrorVsSymbolGraph.GridBorderColor = (Xsa.Presentation.BaseColor.Color)Color.Gray;
            m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2f;
            m_iqErrorVsSymbolGraph.GridBorderStyle = default(Xsa.Presentation.DrawEngineBase.BorderType);
            m_iqErrorVsSymbolGraph.GridColor = (Xsa.Presentation.BaseColor.Color)Color.Gray;
            m_iqErrorVsSymbolGraph.GridLineWidth = 1f;
            m_iqErrorVsSymbolGraph.GridText = new string[1] { "" };
            m_iqErrorVsSymbolGraph.GridVisible = true;
            m_iqErrorVsSymbolGraph.GridXLineType = GridDrawType.Solid;
            m_iqErrorVsSymbolGraph.GridXMaxDecades = 10.0;
            m_iqErrorVsSymbolGraph.GridXTicks = 10;
            m_iqErrorVsSymbolGraph.GridYLineType = GridDrawType.Solid;
            m_iqErrorVsSymbolGraph.GridYTicks = 10;
            m_iqErrorVsSymbolGraph.IsChanged = false;
            m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
            m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
            m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
            m_iqErrorVsSymbolGraph.Location = new Point(0, 0);
            m_iqErrorVsSymbolGraph.MkrColor = (Xsa.Presentation.BaseColor.Color)Color.Red;
            m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
            m_iqErrorVsSymbolGraph.MkrsCount = 0;
            m_iqErrorVsSymbolGraph.MkrShape = default(MkrShapeType);
            m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            m_iqErrorVsSymbolGraph.MkrsLineWidth = 0f;
            m_iqErrorVsSymbolGraph.MkrVisible = false;
            m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsChipsGraph";
            m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            m_iqErrorVsSymbolGraph.SclXCoordinate = default(XCoordType);
            m_iqErrorVsSymbolGraph.SclXDataMax = 1E+07;
            m_iqErrorVsSymbolGraph.SclXDataMin = 1E+06;
            m_iqErrorVsSymbolGraph.SclXStyle = default(XAxisType);
            m_iqErrorVsSymbolGraph.SclYCoordinate = default(YCoordType);
            m_iqErrorVsSymbolGraph.SclYMax = 0.0;
            m_iqErrorVsSymbolGraph.SclYMin = -120.0;
            m_iqErrorVsSymbolGraph.SclYStyle = default(YAxisType);
            m_iqErrorVsSymbolGraph.SelectedMarker = 1;
            m_iqErrorVsSymbolGraph.SelectedTrace = 1;
            m_iqErrorVsSymbolGraph.Size = new Size(440, 280);
            m_iqErrorVsSymbolGraph.TabIndex = 1;
            m_iqErrorVsSymbolGraph.Text = "iqErrorVsChipsGraph1";
            m_iqErrorVsSymbolGraph.Title = "";
            m_iqErrorVsSymbolGraph.TitleFont = new Font("Arial", 10f, FontStyle.Bold);
            m_iqErrorVsSymbolGraph.ValueFont = new Font("Arial", 10f);
            m_iqErrorVsSymbolGraph.YCenter = null;
            // 
            // MagErrorVsChipsGraph
            // 
            Controls.Add(m_iqErrorVsSymbolGraph);
            Name = "MagErrorVsChipsGraph";
            Size = new Size(440, 280);
            Controls.SetChildIndex(m_iqErrorVsSymbolGraph, 0);
            Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);

        }

        public Agilent.SA.Graph.IqErrorVsSymbolGraph IqErrorVsSymbolGraph
        {
            get
            {
                return m_iqErrorVsSymbolGraph;
            }
        }

        public IqErrorGraphHandler IqErrorGraphHandler { get { return m_iqErrorGraphHandler; } }

        public void InitializeParameters(IDataDictionary data, string traceName)
        {
            // The handler receives this control's EventConnectionManager and the
            // magnitude-error-in-symbol name along with the caller's trace name.
            m_iqErrorGraphHandler.InitializeParameters(data, EventConnectionManager, traceName, NameStrings.MagErrorInSymbol);
        }

        public void PrepareResources()
        {
            // There is nothing to allocate here; the method returns at once.
            return;
        }

        public void ReleaseResources()
        {
            m_iqErrorVsSymbolGraph.Traces.ReleaseResources();
            m_iqErrorGraphHandler.ReleaseResources();
        }

    }
}
