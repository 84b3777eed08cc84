/*
 * Hosts a single CCDF waveform graph inside a result control. The constructor builds the graph
 * through the designer routine, which first applies waveform mode and percent Y units and then
 * sets display properties such as colors, grid, fonts and Y scale. The graph is docked to fill the
 * control, and the inherited `_border` is then moved to the front. The same graph instance is
 * exposed both as the default graph and through a read-only property.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.DataObjects;


namespace Agilent.SA.Measurements.Ccdf
{
    public class CcdfWaveResultControlTddlte : ResultControl
    {

        #region GraphImage definition
        public CcdfWaveGraph m_CcdfWaveWindow;
        #endregion

        #region Windows controls definition

        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor & Dispose
        public CcdfWaveResultControlTddlte()
        {
            InitializeComponent();
            // The graph field is only created inside InitializeComponent, so this assignment has
            // to come after that call or DefaultGraph would be set to null.
            DefaultGraph = m_CcdfWaveWindow;
        }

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
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CcdfWaveWindow = new CcdfWaveGraph();
            this.InitializeGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(152, 152);
            // 
            // CcdfWaveGraph
            // 
            this.m_CcdfWaveWindow.AllowDrop = true;
            this.m_CcdfWaveWindow.AnnIsLinesTopAuto = true;
            this.m_CcdfWaveWindow.AnnotationOn = true;
            this.m_CcdfWaveWindow.AnnXColor = System.Drawing.Color.White;
            this.m_CcdfWaveWindow.AnnXNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(0));
            this.m_CcdfWaveWindow.AnnXTitle = "";
            this.m_CcdfWaveWindow.AnnXVisible = false;
            this.m_CcdfWaveWindow.AnnXYIsForeColor = true;
            this.m_CcdfWaveWindow.AnnYColor = System.Drawing.Color.White;
            this.m_CcdfWaveWindow.AnnYNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(0));
            this.m_CcdfWaveWindow.AnnYTitle = "";
            this.m_CcdfWaveWindow.AnnYVisible = false;
            this.m_CcdfWaveWindow.BackColor = System.Drawing.Color.Black;
            this.m_CcdfWaveWindow.BorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(0));
            this.m_CcdfWaveWindow.CaptureTimeValueText = "0.0 Sec";
            this.m_CcdfWaveWindow.DataAsStrings = new string[] {
        ""};
            this.m_CcdfWaveWindow.DataCount = 6;
            this.m_CcdfWaveWindow.DataXUnit = "";
            this.m_CcdfWaveWindow.DataYUnit = "";
            this.m_CcdfWaveWindow.DebugMask = 0;
            this.m_CcdfWaveWindow.DebugName = "";
            this.m_CcdfWaveWindow.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_CcdfWaveWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CcdfWaveWindow.DrawAltColor = System.Drawing.Color.Red;
            this.m_CcdfWaveWindow.DrawBarType = ((Agilent.SA.Graph.DrawEngine.BarDrawType)(0));
            this.m_CcdfWaveWindow.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_CcdfWaveWindow.DrawGraphType = ((Agilent.SA.Graph.DrawEngine.GraphDrawType)(2));
            this.m_CcdfWaveWindow.DrawLimit = ((Agilent.SA.Graph.DrawEngine.DrawLimitType)(0));
            this.m_CcdfWaveWindow.DrawLineWidth = 0F;
            this.m_CcdfWaveWindow.DrawPointType = ((Agilent.SA.Graph.DrawEngine.PointDrawType)(0));
            this.m_CcdfWaveWindow.DrawShapeSize = 180;
            this.m_CcdfWaveWindow.DrawShapeType = ((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(0));
            this.m_CcdfWaveWindow.DrawSymColor = System.Drawing.Color.Lime;
            this.m_CcdfWaveWindow.DrawSymPilotShape = ((Agilent.SA.Graph.DrawEngine.StateType)(0));
            this.m_CcdfWaveWindow.DrawSymPilotSize = 15F;
            this.m_CcdfWaveWindow.DrawSymStateShape = ((Agilent.SA.Graph.DrawEngine.StateType)(0));
            this.m_CcdfWaveWindow.DrawSymStateSize = 15F;
            this.m_CcdfWaveWindow.DrawSymType = ((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(0));
            this.m_CcdfWaveWindow.GraticuleOn = true;
            this.m_CcdfWaveWindow.GridBackColor = System.Drawing.Color.Black;
            this.m_CcdfWaveWindow.GridBorderColor = System.Drawing.Color.Gray;
            this.m_CcdfWaveWindow.GridBorderLineWidth = 2F;
            this.m_CcdfWaveWindow.GridBorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(0));
            this.m_CcdfWaveWindow.GridColor = System.Drawing.Color.Gray;
            this.m_CcdfWaveWindow.GridLineWidth = 1F;
            this.m_CcdfWaveWindow.GridText = new string[] {
        ""};
            this.m_CcdfWaveWindow.GridVisible = true;
            this.m_CcdfWaveWindow.GridXLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
            this.m_CcdfWaveWindow.GridXMaxDecades = 10;
            this.m_CcdfWaveWindow.GridXTicks = ((short)(10));
            this.m_CcdfWaveWindow.GridYLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
            this.m_CcdfWaveWindow.GridYTicks = ((short)(10));
            this.m_CcdfWaveWindow.IFBWValueText = "0.0 GHz";
            this.m_CcdfWaveWindow.IFFilterTypeText = "Gaussian";
            this.m_CcdfWaveWindow.IsChanged = false;
            this.m_CcdfWaveWindow.IsCustomerMarker = false;
            this.m_CcdfWaveWindow.IsIQMarker = true;
            this.m_CcdfWaveWindow.IsKeyTranslateEnable = false;
            this.m_CcdfWaveWindow.IsRefreshOnChanged = true;
            this.m_CcdfWaveWindow.Location = new System.Drawing.Point(0, 0);
            this.m_CcdfWaveWindow.MkrColor = System.Drawing.Color.Red;
            this.m_CcdfWaveWindow.MkrIsOnDataPoint = true;
            this.m_CcdfWaveWindow.MkrsCount = 0;
            this.m_CcdfWaveWindow.MkrShape = ((Agilent.SA.Graph.DrawEngine.MkrShapeType)(0));
            this.m_CcdfWaveWindow.MkrsIsAnnotVisible = true;
            this.m_CcdfWaveWindow.MkrsIsCustom = true;
            this.m_CcdfWaveWindow.MkrsIsKeyEnable = true;
            this.m_CcdfWaveWindow.MkrsIsMouseEnable = true;
            this.m_CcdfWaveWindow.MkrsLineWidth = 0F;
            this.m_CcdfWaveWindow.MkrVisible = false;
            this.m_CcdfWaveWindow.Name = "m_CcdfWaveWindow";
            this.m_CcdfWaveWindow.NumHDisplayLines = 2;
            this.m_CcdfWaveWindow.NumOfSamplesText = "";
            this.m_CcdfWaveWindow.PreFFTBWValueText = "0.0 GHz";
            this.m_CcdfWaveWindow.SclXCoordinate = ((Agilent.SA.Graph.DrawEngine.XCoordType)(0));
            this.m_CcdfWaveWindow.SclXDataMax = 10000000;
            this.m_CcdfWaveWindow.SclXDataMin = 1000000;
            this.m_CcdfWaveWindow.SclXStyle = ((Agilent.SA.Graph.DrawEngine.XAxisType)(0));
            this.m_CcdfWaveWindow.SclYCoordinate = ((Agilent.SA.Graph.DrawEngine.YCoordType)(0));
            this.m_CcdfWaveWindow.SclYMax = 0;
            this.m_CcdfWaveWindow.SclYMin = -120;
            this.m_CcdfWaveWindow.SclYStyle = ((Agilent.SA.Graph.DrawEngine.YAxisType)(0));
            this.m_CcdfWaveWindow.SelectedMarker = 1;
            this.m_CcdfWaveWindow.SelectedTrace = 1;
            this.m_CcdfWaveWindow.Size = new System.Drawing.Size(152, 152);
            this.m_CcdfWaveWindow.StartX = 0;
            this.m_CcdfWaveWindow.StopX = 0;
            this.m_CcdfWaveWindow.TabIndex = 1;
            this.m_CcdfWaveWindow.TimePerSampleText = 0;
            this.m_CcdfWaveWindow.Title = "";
            this.m_CcdfWaveWindow.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_CcdfWaveWindow.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // CcdfWaveResultControlTddlte
            // 
            this.Controls.Add(this.m_CcdfWaveWindow);
            this.Name = "CcdfWaveResultControlTddlte";
            this.Size = new System.Drawing.Size(152, 152);
            this.Controls.SetChildIndex(this.m_CcdfWaveWindow, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Runs right after the graph is constructed and before the designer property block, so a
        /// setting made here that the block also sets, such as the empty Title, ends up with the
        /// block's value.
        /// </summary>
        private void InitializeGraph()
        {
            m_CcdfWaveWindow.ConfigForWaveform();

            m_CcdfWaveWindow.Title = "";

            m_CcdfWaveWindow.YCenter.Unit = Agilent.SA.Types.YUnitType.percent.ToString();
            m_CcdfWaveWindow.YRef.Unit = Agilent.SA.Types.YUnitType.percent.ToString();
            m_CcdfWaveWindow.YUnitConversion.CurrentUnit = Agilent.SA.Types.YUnitType.percent;
        }
        #endregion

        #region Measurement-Specific Methods

        /// <summary>
        /// Returns the same object as the public field and DefaultGraph.
        /// </summary>
        public CcdfWaveGraph CcdfWaveWindow
        {
            get
            {
                return m_CcdfWaveWindow;
            }
        }
        #endregion
    }
}
