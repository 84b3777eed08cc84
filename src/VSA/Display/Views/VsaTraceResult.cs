/*
 * Wraps one vector trace drawing control in a result window, docked to fill it, and ties the
 * window to a 1-based trace number. Initialize looks up that trace's YAutoScale action in the
 * measurement's data dictionary and forwards each firing to the matching entry of the
 * measurement's Traces list. Two flags let a host switch off the window's resize handling and its
 * outline drawing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.VSA.Display.Views
{
    /// <summary>
    /// Result control that displays a single vector trace.
    /// </summary>
    [DesignerCategory("")]
    public class VsaTraceResult : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary>
        /// inx1 is 1-based: the auto-scale handler reads Traces[inx1 - 1], so 1 means the first
        /// trace.
        /// </summary>
        public VsaTraceResult(int inx1)
        {
            _inx1 = inx1;
            InitializeComponent();

            this.DefaultMetrics = new MetricsDisplayBase();
        }

        public int Index1
        {
            get
            {
                return _inx1;
            }
        }

        public bool EnableResize
        {
            get
            {
                return _enableResize;
            }
            set
            {
                _enableResize = value;
            }
        }

        public bool EnableOutline
        {
            get
            {
                return _enableOutline;
            }
            set
            {
                _enableOutline = value;
            }
        }

        public void Initialize(IMeasurement theMeas)
        {
            // This cast gives null for a measurement that is not a VSA measurement, and the
            // auto-scale handler checks for that; the IDataContainer cast below throws instead.
            _vsaMeas = theMeas as IVsaMeasurementBase;

            IDataDictionary data = ((IDataContainer)theMeas).DataDictionary;
            // The action is looked up with this window's 1-based index, so each window reacts only
            // to its own trace's auto-scale action.
            _yAutoScale = MeasUtil.StateActionIndex1(data, NameStringTrace.YAutoScale, _inx1);
            _yAutoScale.OnAction += new VsaImmediateAction.ActionEventHandler(_yAutoScale_OnAction);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support. Only the contents of this method should be
        /// modified using the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _vectorTrace = new VsaTrace();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(256, 232);
            // 
            // _vectorTrace
            // 
            this._vectorTrace.AnnIsLinesTopAuto = true;
            this._vectorTrace.AnnXColor = System.Drawing.Color.White;
            this._vectorTrace.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Number;
            this._vectorTrace.AnnXTitle = "";
            this._vectorTrace.AnnXVisible = true;
            this._vectorTrace.AnnXYIsForeColor = true;
            this._vectorTrace.AnnYColor = System.Drawing.Color.White;
            this._vectorTrace.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Number;
            this._vectorTrace.AnnYTitle = "";
            this._vectorTrace.AnnYVisible = true;
            this._vectorTrace.BackColor = System.Drawing.Color.Black;
            this._vectorTrace.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this._vectorTrace.DataAsStrings = new string[] {
        ""};
            this._vectorTrace.DataXUnit = "";
            this._vectorTrace.DataYUnit = "";
            this._vectorTrace.DebugMask = 0;
            this._vectorTrace.DebugName = "";
            this._vectorTrace.Dock = System.Windows.Forms.DockStyle.Fill;
            this._vectorTrace.DrawAltColor = System.Drawing.Color.Yellow;
            this._vectorTrace.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.None;
            this._vectorTrace.DrawColor = System.Drawing.Color.Yellow;
            this._vectorTrace.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this._vectorTrace.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.All;
            this._vectorTrace.DrawLineWidth = 0.5F;
            this._vectorTrace.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.None;
            this._vectorTrace.DrawShapeSize = 180;
            this._vectorTrace.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.None;
            this._vectorTrace.DrawSymColor = System.Drawing.Color.Lime;
            this._vectorTrace.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this._vectorTrace.DrawSymPilotSize = 15F;
            this._vectorTrace.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this._vectorTrace.DrawSymStateSize = 15F;
            this._vectorTrace.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            this._vectorTrace.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._vectorTrace.ForeColor = System.Drawing.Color.White;
            this._vectorTrace.GridBackColor = System.Drawing.Color.Black;
            this._vectorTrace.GridBorderColor = System.Drawing.Color.Gray;
            this._vectorTrace.GridBorderLineWidth = 2F;
            this._vectorTrace.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this._vectorTrace.GridColor = System.Drawing.Color.Gray;
            this._vectorTrace.GridLineWidth = 0F;
            this._vectorTrace.GridText = new string[] {
        ""};
            this._vectorTrace.GridVisible = true;
            this._vectorTrace.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Minor;
            this._vectorTrace.GridXMaxDecades = 5D;
            this._vectorTrace.GridXTicks = ((short)(10));
            this._vectorTrace.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Minor;
            this._vectorTrace.GridYTicks = ((short)(10));
            this._vectorTrace.IsChanged = false;
            this._vectorTrace.IsKeyTranslateEnable = false;
            this._vectorTrace.IsRefreshOnChanged = true;
            this._vectorTrace.Location = new System.Drawing.Point(0, 0);
            this._vectorTrace.MkrColor = System.Drawing.Color.Red;
            this._vectorTrace.MkrIsOnDataPoint = true;
            this._vectorTrace.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.TriangleUp;
            this._vectorTrace.MkrVisible = false;
            this._vectorTrace.Name = "_vectorTrace";
            this._vectorTrace.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this._vectorTrace.SclXDataMax = 1D;
            this._vectorTrace.SclXDataMin = 0D;
            this._vectorTrace.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Auto;
            this._vectorTrace.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this._vectorTrace.SclYMax = 1D;
            this._vectorTrace.SclYMin = 0D;
            this._vectorTrace.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Auto;
            this._vectorTrace.Size = new System.Drawing.Size(256, 232);
            this._vectorTrace.TabIndex = 1;
            this.Controls.Add(this._vectorTrace);
            // 
            // VsaTraceResult
            // 
            this.Name = "VsaTraceResult";
            this.Size = new System.Drawing.Size(256, 232);
            this.Controls.SetChildIndex(this._vectorTrace, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        private void _yAutoScale_OnAction()
        {
            if (_vsaMeas == null)
            {
                return;
            }

            // Converts the 1-based index to a 0-based Traces position; for example, Index1 3
            // scales Traces[2].
            _vsaMeas.Traces[_inx1 - 1].YScaleAuto();
        }

        protected override void OnResize(EventArgs e)
        {
            // When disabled, base.OnResize is skipped, so the base class's resize handling,
            // including raising the Resize event, does not happen.
            if (_enableResize)
            {
                base.OnResize(e);
            }
        }

        public override void ShowOutline()
        {
            // When disabled, the outline request is dropped; HideOutline is not affected by this
            // flag.
            if (_enableOutline)
            {
                base.ShowOutline();
            }
        }
        /// <summary>
        /// The host reads this field directly to collect each window's drawing control.
        /// </summary>
        public VsaTrace _vectorTrace;
        private IVsaMeasurementBase _vsaMeas;

        #region Properties

        bool _enableResize = true;
        bool _enableOutline = true;
        #endregion

        #region private and protected member variables
        private IContainer components;

        private int _inx1;
        VsaImmediateAction _yAutoScale;

        #endregion
    }
}
