/*
 * Hosts an OrfsRfEnvelopeGraph that fills a ResultControl and gives it to the base class as
 * DefaultGraph. The designer code sets a linear Y scale from -120 to 0.
 */
using Agilent.SA.Application.Controls;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Agilent.SA.Graph;


namespace Agilent.SA.Measurements.Orfs
{
    [DesignerCategory("")]
    public class RfEnvelopeGraphControl : ResultControl
    {
        /// <summary>
        /// This is a public field with no property wrapper, so callers reach the graph directly.
        /// </summary>
        public OrfsRfEnvelopeGraph m_rfEnvelopeGraphWindow;

        private Container components = null;

        public RfEnvelopeGraphControl()
        {
            InitializeComponent();
            DefaultGraph = m_rfEnvelopeGraphWindow;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_rfEnvelopeGraphWindow = new OrfsRfEnvelopeGraph();
            this.SuspendLayout();
            //
            // _border
            //
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(760, 488);
            //
            // m_rfEnvelopeGraphWindow
            //
            this.m_rfEnvelopeGraphWindow.AllowDrop = true;
            this.m_rfEnvelopeGraphWindow.AnnIsLinesTopAuto = true;
            this.m_rfEnvelopeGraphWindow.AnnotationOn = true;
            this.m_rfEnvelopeGraphWindow.AnnXColor = System.Drawing.Color.White;
            this.m_rfEnvelopeGraphWindow.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Real;
            this.m_rfEnvelopeGraphWindow.AnnXTitle = "";
            this.m_rfEnvelopeGraphWindow.AnnXVisible = false;
            this.m_rfEnvelopeGraphWindow.AnnXYIsForeColor = true;
            this.m_rfEnvelopeGraphWindow.AnnYColor = System.Drawing.Color.White;
            this.m_rfEnvelopeGraphWindow.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Real;
            this.m_rfEnvelopeGraphWindow.AnnYTitle = "";
            this.m_rfEnvelopeGraphWindow.AnnYVisible = false;
            this.m_rfEnvelopeGraphWindow.BackColor = System.Drawing.Color.Black;
            this.m_rfEnvelopeGraphWindow.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_rfEnvelopeGraphWindow.DataAsStrings = new string[] {
        ""};
            this.m_rfEnvelopeGraphWindow.DataCount = 6;
            this.m_rfEnvelopeGraphWindow.DataXUnit = "";
            this.m_rfEnvelopeGraphWindow.DataYUnit = "";
            this.m_rfEnvelopeGraphWindow.DebugMask = 0;
            this.m_rfEnvelopeGraphWindow.DebugName = "";
            this.m_rfEnvelopeGraphWindow.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_rfEnvelopeGraphWindow.Dock = DockStyle.Fill;
            this.m_rfEnvelopeGraphWindow.DrawAltColor = System.Drawing.Color.Red;
            this.m_rfEnvelopeGraphWindow.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Filled;
            this.m_rfEnvelopeGraphWindow.DrawColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(0)));
            this.m_rfEnvelopeGraphWindow.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.NotDrawn;
            this.m_rfEnvelopeGraphWindow.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_rfEnvelopeGraphWindow.DrawLineWidth = 0F;
            this.m_rfEnvelopeGraphWindow.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Star;
            this.m_rfEnvelopeGraphWindow.DrawShapeSize = 180;
            this.m_rfEnvelopeGraphWindow.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Circle;
            this.m_rfEnvelopeGraphWindow.DrawSymColor = System.Drawing.Color.Lime;
            this.m_rfEnvelopeGraphWindow.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_rfEnvelopeGraphWindow.DrawSymPilotSize = 15F;
            this.m_rfEnvelopeGraphWindow.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_rfEnvelopeGraphWindow.DrawSymStateSize = 15F;
            this.m_rfEnvelopeGraphWindow.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Both;
            this.m_rfEnvelopeGraphWindow.GraticuleOn = true;
            this.m_rfEnvelopeGraphWindow.GridBackColor = System.Drawing.Color.Black;
            this.m_rfEnvelopeGraphWindow.GridBorderColor = System.Drawing.Color.Gray;
            this.m_rfEnvelopeGraphWindow.GridBorderLineWidth = 2F;
            this.m_rfEnvelopeGraphWindow.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_rfEnvelopeGraphWindow.GridColor = System.Drawing.Color.Gray;
            this.m_rfEnvelopeGraphWindow.GridLineWidth = 1F;
            this.m_rfEnvelopeGraphWindow.GridText = new string[] {
        ""};
            this.m_rfEnvelopeGraphWindow.GridVisible = true;
            this.m_rfEnvelopeGraphWindow.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.OnMajor;
            this.m_rfEnvelopeGraphWindow.GridXMaxDecades = 10D;
            this.m_rfEnvelopeGraphWindow.GridXTicks = ((short)(10));
            this.m_rfEnvelopeGraphWindow.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.OnMajor;
            this.m_rfEnvelopeGraphWindow.GridYTicks = ((short)(10));
            this.m_rfEnvelopeGraphWindow.IsChanged = false;
            this.m_rfEnvelopeGraphWindow.IsCustomerMarker = false;
            this.m_rfEnvelopeGraphWindow.IsKeyTranslateEnable = false;
            this.m_rfEnvelopeGraphWindow.IsRefreshOnChanged = true;
            this.m_rfEnvelopeGraphWindow.Location = new System.Drawing.Point(0, 0);
            this.m_rfEnvelopeGraphWindow.MkrColor = System.Drawing.Color.Red;
            this.m_rfEnvelopeGraphWindow.MkrIsOnDataPoint = true;
            this.m_rfEnvelopeGraphWindow.MkrsCount = 0;
            this.m_rfEnvelopeGraphWindow.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Circle;
            this.m_rfEnvelopeGraphWindow.MkrsIsAnnotVisible = true;
            this.m_rfEnvelopeGraphWindow.MkrsIsCustom = true;
            this.m_rfEnvelopeGraphWindow.MkrsIsKeyEnable = true;
            this.m_rfEnvelopeGraphWindow.MkrsIsMouseEnable = true;
            this.m_rfEnvelopeGraphWindow.MkrsLineWidth = 0F;
            this.m_rfEnvelopeGraphWindow.MkrVisible = false;
            this.m_rfEnvelopeGraphWindow.Name = "m_rfEnvelopeGraphWindow";
            this.m_rfEnvelopeGraphWindow.NumHDisplayLines = 2;
            this.m_rfEnvelopeGraphWindow.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.OneZero;
            this.m_rfEnvelopeGraphWindow.SclXDataMax = 10000000D;
            this.m_rfEnvelopeGraphWindow.SclXDataMin = 1000000D;
            this.m_rfEnvelopeGraphWindow.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_rfEnvelopeGraphWindow.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Normal;
            this.m_rfEnvelopeGraphWindow.SclYMax = 0D;
            this.m_rfEnvelopeGraphWindow.SclYMin = -120D;
            this.m_rfEnvelopeGraphWindow.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_rfEnvelopeGraphWindow.SelectedMarker = 1;
            this.m_rfEnvelopeGraphWindow.SelectedTrace = 1;
            this.m_rfEnvelopeGraphWindow.Size = new System.Drawing.Size(760, 488);
            this.m_rfEnvelopeGraphWindow.StartX = 0;
            this.m_rfEnvelopeGraphWindow.StopX = 0;
            this.m_rfEnvelopeGraphWindow.TabIndex = 0;
            this.m_rfEnvelopeGraphWindow.Text = "spectralWindow1";
            this.m_rfEnvelopeGraphWindow.Title = "";
            this.m_rfEnvelopeGraphWindow.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_rfEnvelopeGraphWindow.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_rfEnvelopeGraphWindow.YRef.UnitType = Agilent.SA.Types.YUnitType.PowerdB;
            //
            // RfEnvelopeGraphControl
            //
            this.Controls.Add(this.m_rfEnvelopeGraphWindow);
            this.Name = "RfEnvelopeGraphControl";
            this.Size = new System.Drawing.Size(760, 488);
            this.Controls.SetChildIndex(this.m_rfEnvelopeGraphWindow, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
    }
}
