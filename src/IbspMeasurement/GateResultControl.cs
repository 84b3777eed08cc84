/*
 * A Windows Forms graph control that plots the measurement's gate view: a time-axis trace with
 * vertical lines for the gate reference, gate start, gate stop and a second reference line fed by
 * GateMinFast, scaled in Y from the reference level settings. Every displayed value comes from
 * named parameters in the data dictionary passed to the constructor. ActivateControl subscribes to
 * those parameters' AfterValueChanged events and then runs every handler once to draw the current
 * state; InActivateControl removes the same subscriptions. The vertical lines form a chain held in
 * the graph itself: start is the reference plus the delay, stop is the start plus the length, and
 * the min-fast line is the reference plus GateMinFast. Because of this chain, a line must be
 * refreshed after the line it is measured from.
 */
namespace Agilent.SA.Measurements.IbspMeasurement
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Agilent.SA.Graph;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.Measurements;
	using Agilent.SA.InstInterfaces;
	using Agilent.SA.PlatformDatabase;

	using Keysight.SA.Data;
	using Agilent.SA.Types;
	using Agilent.SA.Measurements.IbspMeasurement;

    using Xsa.Presentation.DrawEngineBase;
    using IGTCBaseColor = Xsa.Presentation.BaseColor.IColor;
    using GTCBaseColor = Xsa.Presentation.BaseColor.Color;
    using YRefPosition = Agilent.SA.Types.YRefPosition;

	/// <summary>
	/// Graph control showing the gate view of the measurement.
	/// </summary>
	[DesignerCategory("")]
	public class GateResultControl : BaseGraphControl
	{
		/// <summary>
		/// Disposed together with the control, but only when it is non-null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Makes a second Dispose call return early, so the graph and the components are not
		/// released twice.
		/// </summary>
		private bool m_isDisposed;

		/// <summary>
		/// Created in InitializeComponent and filled by every handler. Its RefLine and StartLine
		/// values are also read back as the base for the lines after them in the chain.
		/// </summary>
		public BaseGraph m_gateGraph;
		/// <summary>
		/// The handlers look up their parameter here by name each time they run and ignore the
		/// sender, so a handler called directly with null arguments behaves the same as one raised
		/// by an event.
		/// </summary>
		IDataDictionary m_data;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <remarks>None.</remarks>
		/// <returns>None.</returns>
		public GateResultControl( IDataDictionary data )
		{
			// Stored before InitializeComponent because the constructor reads GateViewSweepTime
			// from it further down.
			m_data = data;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            ((SimpleTextDisplay)((DisplayBase)m_gateGraph).YRef).Visible = false;
			((SimpleTextDisplay)m_gateGraph.RefOffset).Visible = false;
			((SimpleTextDisplay)m_gateGraph.Annotation.XAxis.X1).Visible = false;
			// With UseExternalFormat set, X2 shows FormatedString as given. This text is a
			// placeholder until OnSweepTimeChanged writes the real sweep time on activation.
			m_gateGraph.Annotation.XAxis.X2.UseExternalFormat = true;
			m_gateGraph.Annotation.XAxis.X2.FormatedString = "Gate View Sweep Time 2 ms";
			((SimpleTextDisplay)m_gateGraph.Annotation.XAxis.Rbw).Visible = false;
			((SimpleTextDisplay)m_gateGraph.Annotation.XAxis.Vbw).Visible = false;
			((SimpleTextDisplay)m_gateGraph.Annotation.XAxis.FreqOffset).Visible = false;
			((SimpleTextDisplay)m_gateGraph.Annotation.XAxis.SweepTime).Visible = false;

            ((SimpleTextDisplay)((DisplayBase)m_gateGraph).YCenter).Visible = false;
			((DisplayBase)m_gateGraph).Graticule.YMarginTop = 25;
			((DisplayBase)m_gateGraph).Graticule.YMarginBottom = 25;

			((DisplayBase)m_gateGraph).Graticule.ScalePDivYPos = 9;
			((DisplayBase)m_gateGraph).Graticule.LogLinYPos = 25;
			((DisplayBase)m_gateGraph).DirtyMarker.TextColor = System.Drawing.Color.Yellow;
			((DisplayLine)m_gateGraph.StartLine).Visible = true;
			((DisplayLine)m_gateGraph.StopLine).Visible = true;
			((DisplayLine)m_gateGraph.RefLine).Visible = true;
			((DisplayLine)m_gateGraph.Ref2Line).Visible = true;

			// Registers the gate graph as the base control's default graph.
			base.DefaultGraph = (DisplayBase)m_gateGraph;

            // data
            ITimeParameter sweeptime = (ITimeParameter)m_data.SafeGet("GateViewSweepTime");
            // Sets the format before any handler runs, so the FormattedValue that
            // OnSweepTimeChanged puts into the X2 annotation ends in "s". If the parameter is
            // missing, its formatting is left unchanged.
            if (sweeptime != null)
                sweeptime.FormatString = "{0:A3}s";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Makes Dispose safe to call more than once.
			if ( m_isDisposed == true )
				return;
			// Child objects are disposed only on the explicit dispose path. On the finalizer path
			// the graph reference is just dropped.
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (m_gateGraph != null)
					m_gateGraph.Dispose();
			}
			// Cleared on both paths, so no handler can draw into a graph that has already been
			// disposed through this field.
			m_gateGraph = null;
			base.Dispose( disposing );
			// Set only after base.Dispose returns.
			m_isDisposed = true;
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            // gateGraph
            this.m_gateGraph = new BaseGraph();
            this.SuspendLayout();

            // _border
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(528, 408);
            // gateGraph
            this.m_gateGraph.AllowDrop = true;
            this.m_gateGraph.AnnIsLinesTopAuto = true;
            this.m_gateGraph.AnnotationOn = true;
            this.m_gateGraph.AnnXColor = ((GTCBaseColor)(System.Drawing.Color.White));
            this.m_gateGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Engineering));
            this.m_gateGraph.AnnXTitle = "";
            this.m_gateGraph.AnnXVisible = false;
            this.m_gateGraph.AnnXYIsForeColor = true;
            this.m_gateGraph.AnnYColor = ((GTCBaseColor)(System.Drawing.Color.White));
            this.m_gateGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Engineering));
            this.m_gateGraph.AnnYTitle = "";
            this.m_gateGraph.AnnYVisible = false;
            this.m_gateGraph.Attenuation = 0D;
            this.m_gateGraph.BackColor = ((GTCBaseColor)(System.Drawing.Color.Black));
            this.m_gateGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_gateGraph.DataAsStrings = new string[] {
        ""};
            this.m_gateGraph.DataCount = 6;
            this.m_gateGraph.DataXUnit = "";
            this.m_gateGraph.DataYUnit = "";
            this.m_gateGraph.DebugMask = 0;
            this.m_gateGraph.DebugName = "";
            this.m_gateGraph.DirtyMarkerFont = null;
            this.m_gateGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gateGraph.DrawAltColor = ((GTCBaseColor)(System.Drawing.Color.Red));
            this.m_gateGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Vertical));
            this.m_gateGraph.DrawColor = ((GTCBaseColor)(System.Drawing.Color.FromArgb(255, 255, 0)));
            this.m_gateGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Line));
            this.m_gateGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.Vertical));
            this.m_gateGraph.DrawLineWidth = 0F;
            this.m_gateGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.Filled));
            this.m_gateGraph.DrawShapeSize = 180;
            this.m_gateGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Ellipse));
            this.m_gateGraph.DrawSymColor = ((GTCBaseColor)(System.Drawing.Color.Lime));
            this.m_gateGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Plus));
            this.m_gateGraph.DrawSymPilotSize = 15F;
            this.m_gateGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Plus));
            this.m_gateGraph.DrawSymStateSize = 15F;
            this.m_gateGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.Square));
            this.m_gateGraph.GraticuleOn = true;
            this.m_gateGraph.GridBackColor = ((GTCBaseColor)(System.Drawing.Color.Black));
            this.m_gateGraph.GridBorderColor = ((GTCBaseColor)(System.Drawing.Color.Gray));
            this.m_gateGraph.GridBorderLineWidth = 2F;
            this.m_gateGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_gateGraph.GridColor = ((GTCBaseColor)(System.Drawing.Color.Gray));
            this.m_gateGraph.GridLineWidth = 1F;
            this.m_gateGraph.GridText = new string[] {
        ""};
            this.m_gateGraph.GridVisible = true;
            this.m_gateGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Dashed));
            this.m_gateGraph.GridXMaxDecades = 10D;
            this.m_gateGraph.GridXTicks = ((short)(10));
            this.m_gateGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Dashed));
            this.m_gateGraph.GridYTicks = ((short)(10));
            this.m_gateGraph.IsChanged = false;
            this.m_gateGraph.IsCustomerMarker = false;
            this.m_gateGraph.IsKeyTranslateEnable = false;
            this.m_gateGraph.IsRefreshOnChanged = true;
            this.m_gateGraph.Location = new System.Drawing.Point(0, 0);
            this.m_gateGraph.MkrColor = ((GTCBaseColor)(System.Drawing.Color.Red));
            this.m_gateGraph.MkrIsOnDataPoint = true;
            this.m_gateGraph.MkrsCount = 0;
            this.m_gateGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Bowtie));
            this.m_gateGraph.MkrsIsAnnotVisible = true;
            this.m_gateGraph.MkrsIsCustom = true;
            this.m_gateGraph.MkrsIsKeyEnable = true;
            this.m_gateGraph.MkrsIsMouseEnable = true;
            this.m_gateGraph.MkrsLineWidth = 0F;
            this.m_gateGraph.MkrVisible = false;
            this.m_gateGraph.Name = "m_gateGraph";
            this.m_gateGraph.NumHDisplayLines = 2;
            this.m_gateGraph.NumPoints = 0;
            this.m_gateGraph.Rbw = 0D;
            this.m_gateGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            this.m_gateGraph.SclXDataMax = 10000000D;
            this.m_gateGraph.SclXDataMin = 1000000D;
            this.m_gateGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Scaled));
            this.m_gateGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Log));
            this.m_gateGraph.SclYMax = 0D;
            this.m_gateGraph.SclYMin = -120D;
            this.m_gateGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Fixed));
            this.m_gateGraph.SelectedMarker = 1;
            this.m_gateGraph.SelectedTrace = 1;
            this.m_gateGraph.Size = new System.Drawing.Size(528, 408);
            this.m_gateGraph.StartFreq = 0D;
            this.m_gateGraph.StopFreq = 0D;
            this.m_gateGraph.SweepTime = 0D;
            this.m_gateGraph.TabIndex = 1;
            this.m_gateGraph.Title = "";
            this.m_gateGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_gateGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_gateGraph.Vbw = 0D;
            this.m_gateGraph.XScale = Agilent.SA.Graph.ScaleType.Linear;
            this.m_gateGraph.YScale = Agilent.SA.Graph.ScaleType.Log;
            
            // controls
            this.Controls.Add(this.m_gateGraph);

            // GateResultControl
            this.Name = "CommonGateResultControl";
            this.Size = new System.Drawing.Size(528, 408);
            this.Controls.SetChildIndex(this.m_gateGraph, 0);

            // Border
            this.Controls.SetChildIndex(this._border, 0);

            this.ResumeLayout(false);
		}

		#endregion

        #region event registration

		/// <summary>
		/// Registers the event listeners and refreshes the display.
		/// </summary>
		/// <remarks>None.</remarks>
		/// <returns>None.</returns>
        public void ActivateControl()
		{
            // Forwards to a virtual method so that subclasses can add their own parameters.
            ActivateGateResult();
		}

        /// <summary>
        /// A parameter is subscribed only if it exists and implements the expected interface. The
        /// three Y-scale parameters share a single handler. Each call adds one more subscription
        /// per parameter, so calls must be paired with InActivateControl, or every change will run
        /// its handler several times.
        /// </summary>
        protected virtual void ActivateGateResult()
		{
            // register event listenners
            Keysight.SA.Data.IDataObject obj = null;

            obj = m_data.SafeGet("Center Frequency");
            if (obj is IFrequencyParameter)
                obj.AfterValueChanged += new EventHandler(OnCenterFrequencyChanged);

            obj = m_data.SafeGet("YRefValue");
            if (obj is IAmplitudeParameter)
                obj.AfterValueChanged += new EventHandler(OnYScaleChanged);

            obj = m_data.SafeGet("YScalePerDiv");
            if (obj is IRelativeAmplitudeParameter)
                obj.AfterValueChanged += new EventHandler(OnYScaleChanged);

            obj = m_data.SafeGet("YRefPosition");
            if (obj is IEnumParameter)
                obj.AfterValueChanged += new EventHandler(OnYScaleChanged);

            obj = m_data.SafeGet("GateViewSweepTime");
            if (obj is ITimeParameter)
                obj.AfterValueChanged += new EventHandler(OnSweepTimeChanged);

            obj = m_data.SafeGet("GateReference");
            if (obj is ITimeParameter)
                obj.AfterValueChanged += new EventHandler(OnGateRefChanged);

            obj = m_data.SafeGet("CompensatedGateDelay");
            if (obj is ITimeParameter)
                obj.AfterValueChanged += new EventHandler(OnGateStartChanged);

            obj = m_data.SafeGet("CompensatedGateLength");
            if (obj is ITimeParameter)
                obj.AfterValueChanged += new EventHandler(OnGateStopChanged);

            obj = m_data.SafeGet("GateControl");
            if (obj is IEnumParameter)
                obj.AfterValueChanged += new EventHandler(OnGateControlChanged);

			obj = m_data.SafeGet("GateMinFast");
			if (obj is ITimeParameter)
				obj.AfterValueChanged += new EventHandler(OnGateMinFastChanged);

            obj = m_data.SafeGet("DirtyMarker");
            if (obj is IBooleanParameter)
                obj.AfterValueChanged += new EventHandler(OnDirtyMarkerFlagValueChanged);

            // set display
            OnCenterFrequencyChanged(this, null);
            // After subscribing, each handler is invoked once with null arguments so that the
            // display matches the current values without waiting for a change.
            OnYScaleChanged(this, null);
            OnSweepTimeChanged(this, null);
            OnGateControlChanged(this, null);
            // OnGateRefChanged refreshes start and stop only while the reference line is visible.
            // The start and stop calls after it set those lines even when it is hidden.
            OnGateRefChanged(this, null);
            OnGateStartChanged(this, null);
            OnGateStopChanged(this, null);
			OnGateMinFastChanged(this, null);
            OnDirtyMarkerFlagValueChanged(this, null);
		}

		/// <summary>
		/// Unregisters the event listeners.
		/// </summary>
		/// <remarks>None.</remarks>
		/// <returns>None.</returns>
        public void InActivateControl()
		{
            InActivateGateResult();
		}

        /// <summary>
        /// Removes handlers using new delegate instances. This works because delegate removal
        /// matches on target and method, not on instance. The type checks mirror the registration
        /// checks.
        /// </summary>
        protected virtual void InActivateGateResult()
		{
            // unregister event listenners
            Keysight.SA.Data.IDataObject obj = null;

            obj = m_data.SafeGet("Center Frequency");
            if (obj is IFrequencyParameter)
                obj.AfterValueChanged -= new EventHandler(OnCenterFrequencyChanged);

            obj = m_data.SafeGet("YRefValue");
            if (obj is IAmplitudeParameter)
                obj.AfterValueChanged -= new EventHandler(OnYScaleChanged);

            obj = m_data.SafeGet("YScalePerDiv");
            if (obj is IRelativeAmplitudeParameter)
                obj.AfterValueChanged -= new EventHandler(OnYScaleChanged);

            obj = m_data.SafeGet("YRefPosition");
            if (obj is IEnumParameter)
                obj.AfterValueChanged -= new EventHandler(OnYScaleChanged);

            obj = m_data.SafeGet("GateViewSweepTime");
            if (obj is ITimeParameter)
                obj.AfterValueChanged -= new EventHandler(OnSweepTimeChanged);

            obj = m_data.SafeGet("GateReference");
            if (obj is ITimeParameter)
                obj.AfterValueChanged -= new EventHandler(OnGateRefChanged);

            obj = m_data.SafeGet("CompensatedGateDelay");
            if (obj is ITimeParameter)
                obj.AfterValueChanged -= new EventHandler(OnGateStartChanged);

            obj = m_data.SafeGet("CompensatedGateLength");
            if (obj is ITimeParameter)
                obj.AfterValueChanged -= new EventHandler(OnGateStopChanged);

            obj = m_data.SafeGet("GateControl");
            if (obj is IEnumParameter)
                obj.AfterValueChanged -= new EventHandler(OnGateControlChanged);

			obj = m_data.SafeGet("GateMinFast");
			if (obj is ITimeParameter)
				obj.AfterValueChanged -= new EventHandler(OnGateMinFastChanged);

            obj = m_data.SafeGet("DirtyMarker");
            if (obj is IBooleanParameter)
                obj.AfterValueChanged -= new EventHandler(OnDirtyMarkerFlagValueChanged);
		}

        #endregion

        #region event listenner
        protected virtual void OnCenterFrequencyChanged(object sender, EventArgs e)
        {
            IFrequencyParameter center = m_data.SafeGet("Center Frequency") as IFrequencyParameter;
            if (center != null)
            {
                // Setting start and stop to the same centre value gives a zero span: the gate view
                // shows a single frequency over time.
                m_gateGraph.StartStopFreq = new double[] { center.Value, center.Value };
                m_gateGraph.Invalidate(false);
            }
        }

        protected virtual void OnYScaleChanged(object sender, EventArgs e)
        {
            // Used only if any of the three Y parameters is missing, which gives a range of -100
            // to 0.
            double min = -100D;
            double max = 0D;

            IAmplitudeParameter yRefValue = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
            IRelativeAmplitudeParameter yScalePerDiv = m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
            IEnumParameter yRefPosition = m_data.SafeGet("YRefPosition") as IEnumParameter;

            if (yRefValue != null && yScalePerDiv != null && yRefPosition != null)
            {
                // The range always spans ten divisions. Example with a reference of -10 and 10 per
                // division: AtTop gives -110 to -10, AtMiddle gives -60 to 40, and AtBottom gives
                // -10 to 90.
                switch ((YRefPosition)yRefPosition.Value)
                {
                    case YRefPosition.AtTop:
                    {
                        max = yRefValue.Value;
                        min = yRefValue.Value - yScalePerDiv.Value * 10;
                    }
                    break;

                    case YRefPosition.AtMiddle:
                    {
                        max = yRefValue.Value + yScalePerDiv.Value * 5;
                        min = yRefValue.Value - yScalePerDiv.Value * 5;
                    }
                    break;

                    case YRefPosition.AtBottom:
                    {
                        max = yRefValue.Value + yScalePerDiv.Value * 10;
                        min = yRefValue.Value;
                    }
                    break;

                    // Any other position value is treated the same as AtTop.
                    default:
                    {
                        max = yRefValue.Value;
                        min = yRefValue.Value - yScalePerDiv.Value * 10;
                    }
                    break;
                }
            }

            m_gateGraph.SetUpYRange(min, max);
            m_gateGraph.Invalidate(false);
        }

        protected virtual void OnSweepTimeChanged(object sender, EventArgs e)
        {
            ITimeParameter sweeptime = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
            if (sweeptime != null)
            {
                // The annotation text comes from FormattedValue, so it follows the format string
                // set in the constructor. SweepTime receives the raw numeric value.
                m_gateGraph.Annotation.XAxis.X2.FormatedString = string.Format("Gate View Sweep Time {0}", sweeptime.FormattedValue);
                m_gateGraph.SweepTime = sweeptime.Value;
                m_gateGraph.Invalidate(false);
            }
        }

        protected virtual void OnGateControlChanged(object sender, EventArgs e)
        {
            IEnumParameter control = m_data.SafeGet("GateControl") as IEnumParameter;
            if (control != null)
            {
                // Length shows the stop line and End hides it. Any other value leaves its
                // visibility as it was but still triggers a redraw.
                switch ((GateControl)control.Value)
                {
                    case GateControl.Length:
                        m_gateGraph.StopLine.Visible = true;
                        break;
                    
                    case GateControl.End:
                        m_gateGraph.StopLine.Visible = false;
                        break;

                    default:
                        break;
                }

                m_gateGraph.Invalidate(false);
            }
        }

        protected virtual void OnGateRefChanged(object sender, EventArgs e)
        {
            UpdateRefLine();
        }

        protected virtual void OnGateStartChanged(object sender, EventArgs e)
        {
            // Updating the start line also updates the stop line, because the stop line is
            // measured from it.
            UpdateGateStartLine();
        }

        protected virtual void OnGateStopChanged(object sender, EventArgs e)
        {
            UpdateGateStopLine();
        }

		protected virtual void OnGateMinFastChanged(object sender, EventArgs e)
		{
			UpdateMinFastLine();
		}

        protected virtual void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter flag = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
            if (flag != null)
            {
                // Shows or hides the dirty marker, whose text is set to yellow in the constructor.
                m_gateGraph.DirtyMarker.Visible = flag.Value;
                m_gateGraph.Invalidate(false);
            }
        }

        #endregion

        #region private methods

        protected virtual void UpdateRefLine()
        {
            // Expects GateMethod to exist as an enum parameter, because its value is read without
            // a null check.
            GateMethod  method = (GateMethod)(m_data.SafeGet("GateMethod") as IEnumParameter).Value;

            // The reference line is shown only for the FFT and Real methods. While it is hidden
            // its Value is not updated, so start, stop and min-fast keep adding whatever reference
            // value the graph last held.
            m_gateGraph.RefLine.Visible = (method == GateMethod.FFT || method == GateMethod.Real);

            if (m_gateGraph.RefLine.Visible)
            {
                ITimeParameter gateRef = m_data.SafeGet("GateReference") as ITimeParameter;
                if (gateRef != null)
                {
                    m_gateGraph.RefLine.Value = gateRef.Value;
                    m_gateGraph.Invalidate(false);
                    
                    // Moving the reference shifts start and stop, because both are offsets from
                    // it. The chain runs reference, then start, then stop. The min-fast line also
                    // reads the reference value, so it is refreshed after them.
                    UpdateGateStartLine();
                    UpdateMinFastLine();
                }
            }
        }

        protected virtual void UpdateMinFastLine()
        {
            GateMethod method = (GateMethod)(m_data.SafeGet("GateMethod") as IEnumParameter).Value;

            // The second reference line is shown only for the FFT method.
            m_gateGraph.Ref2Line.Visible = (method == GateMethod.FFT);

            if (m_gateGraph.Ref2Line.Visible)
            {
                ITimeParameter gateMinFast = m_data.SafeGet("GateMinFast") as ITimeParameter;
                if (gateMinFast != null)
                {
                    double actualMinFast = gateMinFast.Value;
                    // Measured from the current reference line value. Example: a reference of 1 ms
                    // and GateMinFast of 0.2 ms place the line at 1.2 ms.
                    m_gateGraph.Ref2Line.Value = actualMinFast + m_gateGraph.RefLine.Value;
                    m_gateGraph.Invalidate(false);
                }
            }
        }
        protected virtual void UpdateGateStartLine()
        {
            ITimeParameter gateStartTime = m_data.SafeGet("CompensatedGateDelay") as ITimeParameter;
            if (gateStartTime != null)
            {
                // The gate delay is an offset from the reference line. Example: a reference of 1
                // ms and a delay of 0.5 ms place the start at 1.5 ms.
                m_gateGraph.StartLine.Value = m_gateGraph.RefLine.Value + gateStartTime.Value;
                m_gateGraph.Invalidate(false);

                // The stop line depends on the start value just written, so it is recomputed here.
                UpdateGateStopLine();
            }
        }

        protected virtual void UpdateGateStopLine()
        {
            ITimeParameter gateLength = m_data.SafeGet("CompensatedGateLength") as ITimeParameter;
            if (gateLength != null)
            {
                // Built from StartLine.Value as it currently stands, so the start must already be
                // current. Continuing the example, a length of 2 ms places the stop at 3.5 ms. If
                // CompensatedGateLength is missing, the stop line keeps its old value.
                m_gateGraph.StopLine.Value = m_gateGraph.StartLine.Value + gateLength.Value;
                m_gateGraph.Invalidate(false);
            }
        }
        #endregion
    }
}
