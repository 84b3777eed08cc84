using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.MeasInterface;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TdCdp {
  public partial class TdCdpPolarResultControl : ResultControl
  {
    #region Designer generated code
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    private Agilent.SA.Graph.ConstellationGraph m_tdCdpPolarGraph;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (m_view != null) {
          m_view.TraceUpdateEvent -= OnResultsUpdated;
        }

        m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged);
        m_parentDisplay.EventConnectionManager.Remove(m_ScreenAnnoOn, OnScreenAnnoUpdated);
        m_parentDisplay.EventConnectionManager.Remove(m_TraceAnnoOn, OnTraceAnnoUpdated);
        m_parentDisplay.EventConnectionManager.Remove(m_GraticuleOn, OnGraticuleUpdated);
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.m_tdCdpPolarGraph = new Agilent.SA.Graph.ConstellationGraph();
      this.SuspendLayout();
      // 
      // _border
      // 
      this._border.Name = "_border";
      this._border.Size = new System.Drawing.Size(840, 616);
      // 
      // m_tdCdpPolarGraph
      // 
      this.m_tdCdpPolarGraph.AllowDrop = true;
      this.m_tdCdpPolarGraph.AnnIsLinesTopAuto = true;
      this.m_tdCdpPolarGraph.AnnotationOn = true;
      this.m_tdCdpPolarGraph.AnnXColor = System.Drawing.Color.White;
      this.m_tdCdpPolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Default;
      this.m_tdCdpPolarGraph.AnnXTitle = "";
      this.m_tdCdpPolarGraph.AnnXVisible = false;
      this.m_tdCdpPolarGraph.AnnXYIsForeColor = true;
      this.m_tdCdpPolarGraph.AnnYColor = System.Drawing.Color.White;
      this.m_tdCdpPolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Default;
      this.m_tdCdpPolarGraph.AnnYTitle = "";
      this.m_tdCdpPolarGraph.AnnYVisible = false;
      this.m_tdCdpPolarGraph.BackColor = System.Drawing.Color.Black;
      this.m_tdCdpPolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
      this.m_tdCdpPolarGraph.DataAsStrings = new string[] {
        ""};
      this.m_tdCdpPolarGraph.DataCount = 6;
      this.m_tdCdpPolarGraph.DataXUnit = "";
      this.m_tdCdpPolarGraph.DataYUnit = "";
      this.m_tdCdpPolarGraph.DebugMask = 0;
      this.m_tdCdpPolarGraph.DebugName = "";
      this.m_tdCdpPolarGraph.DirtyFlag = true;
      this.m_tdCdpPolarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
      this.m_tdCdpPolarGraph.DirtyMarkerXAdjust = 10;
      this.m_tdCdpPolarGraph.DirtyMarkerYAdjust = 0;
      this.m_tdCdpPolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_tdCdpPolarGraph.DrawAltColor = System.Drawing.Color.Red;
      this.m_tdCdpPolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Bar;
      this.m_tdCdpPolarGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
      this.m_tdCdpPolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Symbol;
      this.m_tdCdpPolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LineAndFlagged;
      this.m_tdCdpPolarGraph.DrawLineWidth = 0F;
      this.m_tdCdpPolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Pixel;
      this.m_tdCdpPolarGraph.DrawShapeSize = 180;
      this.m_tdCdpPolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Default;
      this.m_tdCdpPolarGraph.DrawSymColor = System.Drawing.Color.Lime;
      this.m_tdCdpPolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Diamond;
      this.m_tdCdpPolarGraph.DrawSymPilotSize = 15F;
      this.m_tdCdpPolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
      this.m_tdCdpPolarGraph.DrawSymStateSize = 15F;
      this.m_tdCdpPolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Default;
      this.m_tdCdpPolarGraph.GraticuleOn = true;
      this.m_tdCdpPolarGraph.GridBackColor = System.Drawing.Color.Black;
      this.m_tdCdpPolarGraph.GridBorderColor = System.Drawing.Color.Gray;
      this.m_tdCdpPolarGraph.GridBorderLineWidth = 2F;
      this.m_tdCdpPolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
      this.m_tdCdpPolarGraph.GridColor = System.Drawing.Color.Gray;
      this.m_tdCdpPolarGraph.GridLineWidth = 1F;
      this.m_tdCdpPolarGraph.GridText = new string[] {
        ""};
      this.m_tdCdpPolarGraph.GridVisible = true;
      this.m_tdCdpPolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Both;
      this.m_tdCdpPolarGraph.GridXMaxDecades = 10;
      this.m_tdCdpPolarGraph.GridXTicks = ((short)(2));
      this.m_tdCdpPolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Both;
      this.m_tdCdpPolarGraph.GridYTicks = ((short)(2));
      this.m_tdCdpPolarGraph.IsChanged = false;
      this.m_tdCdpPolarGraph.IsCustomerMarker = false;
      this.m_tdCdpPolarGraph.IsKeyTranslateEnable = false;
      this.m_tdCdpPolarGraph.IsLineOn = true;
      this.m_tdCdpPolarGraph.IsRefreshOnChanged = true;
      this.m_tdCdpPolarGraph.IsSymbolOn = false;
      this.m_tdCdpPolarGraph.Location = new System.Drawing.Point(0, 0);
      this.m_tdCdpPolarGraph.MkrColor = System.Drawing.Color.Red;
      this.m_tdCdpPolarGraph.MkrIsOnDataPoint = true;
      this.m_tdCdpPolarGraph.MkrsCount = 0;
      this.m_tdCdpPolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Default;
      this.m_tdCdpPolarGraph.MkrsIsAnnotVisible = true;
      this.m_tdCdpPolarGraph.MkrsIsCustom = true;
      this.m_tdCdpPolarGraph.MkrsIsKeyEnable = true;
      this.m_tdCdpPolarGraph.MkrsIsMouseEnable = true;
      this.m_tdCdpPolarGraph.MkrsLineWidth = 0F;
      this.m_tdCdpPolarGraph.MkrVisible = false;
      this.m_tdCdpPolarGraph.Name = "m_tdCdpPolarGraph";
      this.m_tdCdpPolarGraph.NumHDisplayLines = 2;
      this.m_tdCdpPolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.User;
      this.m_tdCdpPolarGraph.SclXDataMax = 255.75D;
      this.m_tdCdpPolarGraph.SclXDataMin = 0D;
      this.m_tdCdpPolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
      this.m_tdCdpPolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Default;
      this.m_tdCdpPolarGraph.SclYMax = 1.5D;
      this.m_tdCdpPolarGraph.SclYMin = -1.5D;
      this.m_tdCdpPolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
      this.m_tdCdpPolarGraph.SelectedMarker = 1;
      this.m_tdCdpPolarGraph.SelectedTrace = 1;
      this.m_tdCdpPolarGraph.Size = new System.Drawing.Size(840, 616);
      this.m_tdCdpPolarGraph.TabIndex = 1;
      this.m_tdCdpPolarGraph.Text = "";
      this.m_tdCdpPolarGraph.Title = "";
      this.m_tdCdpPolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
      this.m_tdCdpPolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
      this.m_tdCdpPolarGraph.YCenter = null;
      // 
      // TdCdpPolarResultControl
      // 
      this.AllowDrop = true;
      this.BackColor = System.Drawing.Color.Black;
      this.Controls.Add(this.m_tdCdpPolarGraph);
      this.Name = "TdCdpPolarResultControl";
      this.Size = new System.Drawing.Size(840, 616);
      this.Controls.SetChildIndex(this.m_tdCdpPolarGraph, 0);
      this.Controls.SetChildIndex(this._border, 0);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
