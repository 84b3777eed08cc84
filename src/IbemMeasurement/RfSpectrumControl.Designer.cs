using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.IbemMeasurement
{
    using ScaleType = Agilent.SA.Graph.ScaleType;
    partial class RfSpectrumControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private BaseGraph m_RfSpectrumGraph;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            UnitConversion unitConversion1 = new UnitConversion();
            this.m_RfSpectrumGraph = new BaseGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(793, 264);
            // 
            // m_RfSpectrumGraph
            // 
            this.m_RfSpectrumGraph.AllowDrop = true;
            this.m_RfSpectrumGraph.AnnIsLinesTopAuto = true;
            this.m_RfSpectrumGraph.AnnotationOn = true;
            this.m_RfSpectrumGraph.AnnXColor = System.Drawing.Color.White;
            this.m_RfSpectrumGraph.AnnXNumberType = NumberType.Normal;
            this.m_RfSpectrumGraph.AnnXTitle = "";
            this.m_RfSpectrumGraph.AnnXVisible = false;
            this.m_RfSpectrumGraph.AnnXYIsForeColor = true;
            this.m_RfSpectrumGraph.AnnYColor = System.Drawing.Color.White;
            this.m_RfSpectrumGraph.AnnYNumberType = NumberType.Normal;
            this.m_RfSpectrumGraph.AnnYTitle = "";
            this.m_RfSpectrumGraph.AnnYVisible = false;
            this.m_RfSpectrumGraph.Attenuation = 0D;
            this.m_RfSpectrumGraph.BackColor = System.Drawing.Color.Black;
            this.m_RfSpectrumGraph.BorderStyle = BorderType.None;
            this.m_RfSpectrumGraph.DataAsStrings = new string[] { IbemResources.MeasTitle_PDPSK };
            this.m_RfSpectrumGraph.DataCount = 18;
            this.m_RfSpectrumGraph.DataXUnit = "";
            this.m_RfSpectrumGraph.DataYUnit = "";
            this.m_RfSpectrumGraph.DebugMask = 0;
            this.m_RfSpectrumGraph.DebugName = "";
            this.m_RfSpectrumGraph.DirtyFlag = true;
            this.m_RfSpectrumGraph.DirtyMarkerFont = null;
            this.m_RfSpectrumGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfSpectrumGraph.DrawAltColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_RfSpectrumGraph.DrawBarType = BarDrawType.Bar;
            this.m_RfSpectrumGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfSpectrumGraph.DrawGraphType = GraphDrawType.Line;
            this.m_RfSpectrumGraph.DrawLimit = DrawLimitType.None;
            this.m_RfSpectrumGraph.DrawLineWidth = 0F;
            this.m_RfSpectrumGraph.DrawPointType = PointDrawType.Line;
            this.m_RfSpectrumGraph.DrawShapeSize = 180;
            this.m_RfSpectrumGraph.DrawShapeType = ShapeDrawType.Rectangle;
            this.m_RfSpectrumGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_RfSpectrumGraph.DrawSymPilotShape = StateType.None;
            this.m_RfSpectrumGraph.DrawSymPilotSize = 15F;
            this.m_RfSpectrumGraph.DrawSymStateShape = StateType.None;
            this.m_RfSpectrumGraph.DrawSymStateSize = 15F;
            this.m_RfSpectrumGraph.DrawSymType = SymbolDrawType.Dot;
            this.m_RfSpectrumGraph.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RfSpectrumGraph.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_RfSpectrumGraph.GraticuleOn = true;
            this.m_RfSpectrumGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_RfSpectrumGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_RfSpectrumGraph.GridBorderLineWidth = 2F;
            this.m_RfSpectrumGraph.GridBorderStyle = BorderType.None;
            this.m_RfSpectrumGraph.GridColor = System.Drawing.Color.Gray;
            this.m_RfSpectrumGraph.GridLineWidth = 1F;
            this.m_RfSpectrumGraph.GridText = new string[] { "" };
            this.m_RfSpectrumGraph.GridVisible = true;
            this.m_RfSpectrumGraph.GridXLineType = GridDrawType.Solid;
            this.m_RfSpectrumGraph.GridXMaxDecades = 10D;
            this.m_RfSpectrumGraph.GridXTicks = ((short)(10));
            this.m_RfSpectrumGraph.GridYLineType = GridDrawType.Solid;
            this.m_RfSpectrumGraph.GridYTicks = ((short)(10));
            this.m_RfSpectrumGraph.IsChanged = false;
            this.m_RfSpectrumGraph.IsCustomerMarker = false;
            this.m_RfSpectrumGraph.IsKeyTranslateEnable = false;
            this.m_RfSpectrumGraph.IsRefreshOnChanged = true;
            this.m_RfSpectrumGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfSpectrumGraph.MkrColor = System.Drawing.Color.Red;
            this.m_RfSpectrumGraph.MkrIsOnDataPoint = true;
            this.m_RfSpectrumGraph.MkrsCount = 0;
            this.m_RfSpectrumGraph.MkrShape = MkrShapeType.Diamond;
            this.m_RfSpectrumGraph.MkrsIsCustom = true;
            this.m_RfSpectrumGraph.MkrVisible = false;
            this.m_RfSpectrumGraph.Name = "m_RfSpectrumGraph";
            this.m_RfSpectrumGraph.NumHDisplayLines = 2;
            this.m_RfSpectrumGraph.NumOfTraces = 18;
            this.m_RfSpectrumGraph.NumPoints = 0;
            this.m_RfSpectrumGraph.Rbw = 0D;
            this.m_RfSpectrumGraph.SclXCoordinate = XCoordType.Linear;
            this.m_RfSpectrumGraph.SclXDataMax = 10000000D;
            this.m_RfSpectrumGraph.SclXDataMin = 1000000D;
            this.m_RfSpectrumGraph.SclXStyle = XAxisType.Linear;
            this.m_RfSpectrumGraph.SclYCoordinate = YCoordType.Linear;
            this.m_RfSpectrumGraph.SclYMax = 0D;
            this.m_RfSpectrumGraph.SclYMin = -120D;
            this.m_RfSpectrumGraph.SclYStyle = YAxisType.Linear;
            this.m_RfSpectrumGraph.SelectedMarker = 1;
            this.m_RfSpectrumGraph.SelectedTrace = 1;
            this.m_RfSpectrumGraph.Size = new System.Drawing.Size(793, 264);
            this.m_RfSpectrumGraph.StartFreq = 0D;
            this.m_RfSpectrumGraph.StopFreq = 0D;
            this.m_RfSpectrumGraph.SweepTime = 0D;
            this.m_RfSpectrumGraph.TabIndex = 0;
            this.m_RfSpectrumGraph.Text = "spectralGraph1";
            this.m_RfSpectrumGraph.Title = "RF Spectrum";
            this.m_RfSpectrumGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_RfSpectrumGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_RfSpectrumGraph.Vbw = 0D;
            this.m_RfSpectrumGraph.XScale = ScaleType.Linear;
            this.m_RfSpectrumGraph.YScale = ScaleType.Log;
            unitConversion1.CurrentUnit = YUnitType.dBm;
            this.m_RfSpectrumGraph.YUnitConversion = unitConversion1;
            // 
            // RfSpectrumControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_RfSpectrumGraph);
            this.Name = "RfSpectrumControl";
            this.Size = new System.Drawing.Size(793, 264);
            this.Controls.SetChildIndex(this.m_RfSpectrumGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
