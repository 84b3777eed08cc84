/*
 * Shows a measurement's magnitude-error trace on a time-domain graph and keeps the graph's X and Y
 * ranges in step with scale parameters held in the parent measurement's data dictionary. The
 * constructor builds the graph, reads its first ranges from those parameters and looks up the
 * trace parameter. ControlActivate subscribes to the dirty-marker and scale parameters, and
 * ControlInactivate removes those subscriptions. OnResultsUpdated copies the trace, draws it, then
 * rescales Y and X, fitting the axes when the auto flags are set. The handlers for scale changes
 * pass their range updates and redraws to ControlsHelper.SafeBeginInvoke on this control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
	[global::System.ComponentModel.DesignerCategory("")]
	public class MagErrorResultControl : ResultControl
	{
		private IContainer components = null;

		/// <summary>
		/// Measurement whose DataDictionary supplies every parameter this control reads or writes.
		/// </summary>
		private DigitalCATVEvmMeasurement m_ParentMeas = null;

		private IDataDictionary m_data;

		/// <summary>
		/// List parameter "ResMagErrV" that holds the trace values copied in OnResultsUpdated.
		/// </summary>
		private SAListParameter<float> m_trace = null;

		private EvmTimeDomainGraph m_MagErrorGraph = null;

		/// <summary>
		/// The handler delegates are kept in fields so that subscribing, unsubscribing and the
		/// short detaches in the scale methods all use the same delegate instance.
		/// </summary>
		private EventHandler m_XScale_ChangedHandler = null;

		private EventHandler m_YScale_ChangedHandler = null;

		private EventHandler m_XAutoScale_ChangedHandler = null;

		private EventHandler m_YAutoScale_ChangedHandler = null;

		private EventHandler m_dirtyMarkerHandler;

		/// <summary>
		/// Stays 0 or 1, so the scale handlers are attached at most once per activate/inactivate
		/// pair.
		/// </summary>
		private int m_eventCount = 0;

		/// <summary>
		/// Reused copy of the trace, filled by reference in OnResultsUpdated. It is null before the
		/// first result and after ReleaseResources, and ScaleY reads it for auto-fitting.
		/// </summary>
		private SpannedArray<float> m_traceArray = null;

		public EvmTimeDomainGraph MagErrorGraph
		{
			get
			{
				return this.m_MagErrorGraph;
			}
			set
			{
				this.m_MagErrorGraph = value;
			}
		}

		/// <summary>
		/// Sets up nothing beyond the field initializers, so m_data and the graph stay null and
		/// only the other constructor gives a working control.
		/// </summary>
		public MagErrorResultControl()
		{
			{
			}
		}

		/// <summary>
		/// The order matters: InitializeComponent creates the graph and m_data must be set before
		/// InitializeTimeDomainGraph reads both. The handler fields must be filled before
		/// ControlActivate can attach them.
		/// </summary>
		public MagErrorResultControl(DigitalCATVEvmMeasurement parent)
		{
			{
				this.InitializeComponent();
				this.m_ParentMeas = parent;
				this.m_data = this.m_ParentMeas.DataDictionary;
				this.m_data.Presetted += this.m_data_Presetted;
				base.Name = "Mag Error Result Control";
				this.m_XScale_ChangedHandler = this.XScale_ValueChanged;
				this.m_YScale_ChangedHandler = this.YScale_ValueChanged;
				this.m_XAutoScale_ChangedHandler = this.XAutoScale_ValueChanged;
				this.m_YAutoScale_ChangedHandler = this.YAutoScale_ValueChanged;
				this.m_dirtyMarkerHandler = this.OnDirtyMarkerFlag_ValueChanged;
				this.InitializeTimeDomainGraph("Mag Error", YUnitType.Percent);
				this.m_trace = m_data.SafeGet<SAListParameter<float>>("ResMagErrV");
				base.DefaultGraph = this.m_MagErrorGraph;
			}
		}

		/// <summary>
		/// Creates the graph with fixed defaults. The X and Y ranges set here are replaced by
		/// InitializeTimeDomainGraph, which runs next. The two SetChildIndex calls leave _border at
		/// index 0, in front of the graph.
		/// </summary>
		private void InitializeComponent()
		{
			this.MagErrorGraph = new EvmTimeDomainGraph();
			base.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(840, 616);

			// 
			// MagErrorGraph
			// 
			this.MagErrorGraph.AllowDrop = true;
			this.MagErrorGraph.AnnIsLinesTopAuto = true;
			this.MagErrorGraph.AnnotationOn = true;
			this.MagErrorGraph.AnnXColor = Color.White;
			this.MagErrorGraph.AnnXNumberType = NumberType.Decimal;
			this.MagErrorGraph.AnnXTitle = "";
			this.MagErrorGraph.AnnXVisible = false;
			this.MagErrorGraph.AnnXYIsForeColor = true;
			this.MagErrorGraph.AnnYColor = Color.White;
			this.MagErrorGraph.AnnYNumberType = NumberType.Decimal;
			this.MagErrorGraph.AnnYTitle = "";
			this.MagErrorGraph.AnnYVisible = false;
			this.MagErrorGraph.BackColor = Color.Black;
			this.MagErrorGraph.BorderStyle = BorderType.BorderNone;
			this.MagErrorGraph.DataAsStrings = new string[] { "[i]((i * GridXRange/GridXTicks) + SclXDataMin)" };
			this.MagErrorGraph.DataCount = 18;
			this.MagErrorGraph.DataXUnit = "";
			this.MagErrorGraph.DataYUnit = "";
			this.MagErrorGraph.DebugMask = 0;
			this.MagErrorGraph.DebugName = "";
			this.MagErrorGraph.Dock = DockStyle.Fill;
			this.MagErrorGraph.DrawAltColor = Color.Yellow;
			this.MagErrorGraph.DrawBarType = BarDrawType.Single;
			this.MagErrorGraph.DrawColor = Color.FromArgb(255, 255, 0);
			this.MagErrorGraph.DrawGraphType = GraphDrawType.Line;
			this.MagErrorGraph.DrawLimit = DrawLimitType.None;
			this.MagErrorGraph.DrawLineWidth = 0F;
			this.MagErrorGraph.DrawPointType = PointDrawType.Disc;
			this.MagErrorGraph.DrawShapeSize = 180;
			this.MagErrorGraph.DrawShapeType = ShapeDrawType.Round;
			this.MagErrorGraph.DrawSymColor = Color.Lime;
			this.MagErrorGraph.DrawSymPilotShape = StateType.Round;
			this.MagErrorGraph.DrawSymPilotSize = 15F;
			this.MagErrorGraph.DrawSymStateShape = StateType.Round;
			this.MagErrorGraph.DrawSymStateSize = 15F;
			this.MagErrorGraph.DrawSymType = SymbolDrawType.QdParticle;
			this.MagErrorGraph.GraticuleOn = true;
			this.MagErrorGraph.GridBackColor = Color.Black;
			this.MagErrorGraph.GridBorderColor = Color.Gray;
			this.MagErrorGraph.GridBorderLineWidth = 2F;
			this.MagErrorGraph.GridBorderStyle = BorderType.BorderNone;
			this.MagErrorGraph.GridColor = Color.Gray;
			this.MagErrorGraph.GridLineWidth = 1F;
			this.MagErrorGraph.GridText = new string[] { "" };
			this.MagErrorGraph.GridVisible = true;
			this.MagErrorGraph.GridXLineType = GridDrawType.Solid;
			this.MagErrorGraph.GridXMaxDecades = 10D;
			this.MagErrorGraph.GridXTicks = (short)(10);
			this.MagErrorGraph.GridYLineType = GridDrawType.Solid;
			this.MagErrorGraph.GridYTicks = (short)(10);
			this.MagErrorGraph.IsChanged = true;
			this.MagErrorGraph.IsCustomerMarker = false;
			this.MagErrorGraph.IsRefreshOnChanged = true;
			this.MagErrorGraph.Location = new System.Drawing.Point(0, 0);
			this.MagErrorGraph.MkrColor = Color.Red;
			this.MagErrorGraph.MkrIsOnDataPoint = true;
			this.MagErrorGraph.MkrsCount = 0;
			this.MagErrorGraph.MkrShape = MkrShapeType.Downward;
			this.MagErrorGraph.MkrsIsAnnotVisible = true;
			this.MagErrorGraph.MkrsIsCustom = true;
			this.MagErrorGraph.MkrVisible = false;
			this.MagErrorGraph.Name = "m_MagErrorGraph";
			this.MagErrorGraph.NumHDisplayLines = 2;
			this.MagErrorGraph.SclXCoordinate = XCoordType.LinearX;
			this.MagErrorGraph.SclXDataMax = 10000000D;
			this.MagErrorGraph.SclXDataMin = 1000000D;
			this.MagErrorGraph.SclXStyle = XAxisType.On;
			this.MagErrorGraph.SclYCoordinate = YCoordType.LogM;
			this.MagErrorGraph.SclYMax = 0D;
			this.MagErrorGraph.SclYMin = -120D;
			this.MagErrorGraph.SclYStyle = YAxisType.On;
			this.MagErrorGraph.SelectedMarker = 1;
			this.MagErrorGraph.SelectedTrace = 1;
			this.MagErrorGraph.Size = new System.Drawing.Size(840, 616);
			this.MagErrorGraph.StartStopTimeUnit = "symbol";
			this.MagErrorGraph.TabIndex = 2;
			this.MagErrorGraph.Text = "m_MagErrorGraph";
			this.MagErrorGraph.Title = "";
			this.MagErrorGraph.TitleFont = new Font("Arial", 10F, FontStyle.Bold);
			this.MagErrorGraph.ValueFont = new Font("Arial", 10F);
			// 
			// MagErrorResultControl
			// 
			this.BackColor = Color.Black;
			this.Controls.Add(this.MagErrorGraph);
			this.Name = "MagErrorResultControl";
			this.Size = new System.Drawing.Size(840, 616);
			this.Controls.SetChildIndex(this.MagErrorGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			base.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			{
				if (disposing && this.components != null)
				{
					this.components.Dispose();
				}
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// The dirty-marker handler is added on every call and is run once right away, so the
		/// marker's visibility matches the current flag. The scale handlers are added only while
		/// m_eventCount is 0.
		/// </summary>
		public void ControlActivate()
		{
			{
				var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
				dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
				OnDirtyMarkerFlag_ValueChanged(this, EventArgs.Empty);

				if (this.m_eventCount == 0)
				{
					this.m_eventCount++;
					var summaryXData = this.m_data.SafeGet<IIntParameter>("XScaleDivMag");
					var summaryXref = this.m_data.SafeGet<IIntParameter>("XScaleRefMag");
					var summaryXNumber = this.m_data.SafeGet<IEnumParameter>("XScaleRefPosMag");
					var summaryAuto = this.m_data.SafeGet<IBooleanParameter>("XScaleAutoMag");
					summaryXref.AfterValueChanged += this.m_XScale_ChangedHandler;
					summaryXData.AfterValueChanged += this.m_XScale_ChangedHandler;
					summaryXNumber.AfterValueChanged += this.m_XScale_ChangedHandler;
					summaryAuto.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
					var summaryYData = this.m_data.SafeGet<IDoubleParameter>("YScaleDivMag");
					var summaryYref = this.m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
					var summaryYNumber = this.m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");
					var summaryYAuto = this.m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");
					summaryYref.AfterValueChanged += this.m_YScale_ChangedHandler;
					summaryYData.AfterValueChanged += this.m_YScale_ChangedHandler;
					summaryYNumber.AfterValueChanged += this.m_YScale_ChangedHandler;
					summaryYAuto.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
				}
			}
		}


		/// <summary>
		/// Mirrors ControlActivate: it removes the dirty-marker handler, and it removes the scale
		/// handlers only if they were added.
		/// </summary>
		public void ControlInactivate()
		{
			{
				var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
				dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

				if (this.m_eventCount != 0)
				{
					this.m_eventCount--;
					var summaryXData = this.m_data.SafeGet<IIntParameter>("XScaleDivMag");
					var summaryXref = this.m_data.SafeGet<IIntParameter>("XScaleRefMag");
					var summaryXNumber = this.m_data.SafeGet<IEnumParameter>("XScaleRefPosMag");
					var summaryAuto = this.m_data.SafeGet<IBooleanParameter>("XScaleAutoMag");
					summaryXref.AfterValueChanged -= this.m_XScale_ChangedHandler;
					summaryXData.AfterValueChanged -= this.m_XScale_ChangedHandler;
					summaryXNumber.AfterValueChanged -= this.m_XScale_ChangedHandler;
					summaryAuto.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
					var summaryYData = this.m_data.SafeGet<IDoubleParameter>("YScaleDivMag");
					var summaryYref = this.m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
					var summaryYNumber = this.m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");
					var summaryYAuto = this.m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");
					summaryYref.AfterValueChanged -= this.m_YScale_ChangedHandler;
					summaryYData.AfterValueChanged -= this.m_YScale_ChangedHandler;
					summaryYNumber.AfterValueChanged -= this.m_YScale_ChangedHandler;
					summaryYAuto.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
				}
			}
		} // end of ControlInactivate

		#region " Scalar Plot graph methods "

		/// <summary>
		/// Spans 10 divisions around the reference according to its position. Example: X Left with
		/// ref 0 and div 10 gives 0..100, and Center with ref 50 gives the same range. On Y, Top
		/// with ref 10 and div 1 gives top 0 and bottom 10. A position not matched leaves both ends
		/// at 0.
		/// </summary>
		public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
		{
			{
				m_MagErrorGraph.Text = graphTitle;
				m_MagErrorGraph.Title = graphTitle;
				m_MagErrorGraph.Name = graphTitle;

				double s = 0, e = 0, top = 0, bottom = 0;
				var timeDiv = m_data.SafeGet<IIntParameter>("XScaleDivMag");
				var timeRef = m_data.SafeGet<IIntParameter>("XScaleRefMag");
				var timeRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosMag");
				var xScaleRefPos = (XRefPosition)timeRefPos.Value;

				double refValue = timeRef.Value;
				double scaleValue = timeDiv.Value;
				switch (xScaleRefPos)
				{
					case XRefPosition.Left: //refpos is left
						s = refValue;
						e = refValue + (scaleValue * 10);
						break;
					case XRefPosition.Center:
						s = refValue - (scaleValue * 5);
						e = refValue + (scaleValue * 5);
						break;
					case XRefPosition.Right: //refpos is Right
						s = refValue - (scaleValue * 10);
						e = refValue;
						break;
				}

				var y = m_data.SafeGet<IDoubleParameter>("YScaleDivMag");
				var refY = m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
				var refPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");
				var refPosPhase = (YRefPosition)refPos.Value;
				double refPhaseValue = refY.Value;
				double yScaleValue = y.Value;
				switch (refPosPhase)
				{
					case YRefPosition.Center:
						top = refPhaseValue - (yScaleValue * 5);
						bottom = refPhaseValue + (yScaleValue * 5);
						break;
					case YRefPosition.Top: //refpos is Top
						{
							top = refPhaseValue - (yScaleValue * 10);
							bottom = refPhaseValue;
							break;
						}
					case YRefPosition.Bottom: //refpos is bottom
						top = refPhaseValue;
						bottom = refPhaseValue + (yScaleValue * 10);
						break;
				}

				m_MagErrorGraph.SetUpXRange(s, e);
				m_MagErrorGraph.SetUpYRange(top, bottom);
				m_MagErrorGraph.StartTime = s;
				m_MagErrorGraph.StopTime = e;
				m_MagErrorGraph.YRef.UnitType = yUnit;
				m_MagErrorGraph.YRef.Value = refPhaseValue;
			}
		}

		/// <summary>
		/// After a preset, puts both auto-scale flags back to their default values.
		/// </summary>
		private void m_data_Presetted(object sender, EventArgs e)
		{
			{
				var summaryYAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");
				summaryYAuto.Value = summaryYAuto.DefaultValue;
				var summaryAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoMag");
				summaryAuto.Value = summaryAuto.DefaultValue;
			}
		}
		#endregion

		/// <summary>
		/// The copy must come first because ScaleY auto-fits against m_traceArray.
		/// </summary>
		public virtual void OnResultsUpdated()
		{
			ListValueUtil.Copy(this.m_trace.Value, ref this.m_traceArray);

			this.DoUpdateTrace(this.m_traceArray);
			this.ScaleY();
			this.ScaleX();
		}

		#region " Implementation of trace update function"

		private void DoUpdateTrace(SpannedArray<float> trace)
		{
			{
				// A null buffer leaves the previous trace on screen.
				if (trace != null)
				{
					m_MagErrorGraph.Traces[0].Update(0, 1, trace, trace.Length, trace.Length);
					m_MagErrorGraph.Traces[0].On = true;
				}
			}
		}

		/// <summary>
		/// Calls the prepare refresh before the plain refresh.
		/// </summary>
		private void RefreshGraphs()
		{
			{
				this.m_MagErrorGraph.Refresh(RefreshType.Refresh_Prepare);
				this.m_MagErrorGraph.Refresh();
			}
		}

		#endregion

		#region " Y Scale handling methods"

		/// <summary>
		/// Auto mode takes the integer value of the reference-position enum as a division count.
		/// Example: ref 0, div 1 and position value 5 give a starting window of top 5 and bottom
		/// -5. CalcYMaxMin then fits this window to the trace.
		/// </summary>
		private void ScaleY()
		{
			{
				var summaryYAuto = this.m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");

				if (summaryYAuto.Value)
				{
					var yScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivMag");
					var yScaleRef = this.m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
					var yScaleRefPos = this.m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");
					if (m_traceArray == null)
						return;

					int refPosPhase = (int)yScaleRefPos.Value;
					double top = yScaleRef.Value + (yScaleDiv.Value * refPosPhase);
					double bottom = yScaleRef.Value - (yScaleDiv.Value * (10 - refPosPhase));

					// calculate the range with 2 decimal places
					GraphScale.CalcYMaxMin(m_traceArray, ref top, ref bottom, 2);

					// recalculate yrange
					m_MagErrorGraph.SetUpYRange(bottom, top);

					// The handlers are detached while div and ref are written back, so the write
					// does not queue YScale_ValueChanged. Example: top 8 and bottom -2 give div 1,
					// and with position 5 the reference becomes 3.
					yScaleRef.AfterValueChanged -= this.m_YScale_ChangedHandler;
					yScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;
					yScaleDiv.Value = ((top - bottom) / 10);
					yScaleRef.Value = top - (yScaleDiv.Value * refPosPhase);
					yScaleRef.AfterValueChanged += this.m_YScale_ChangedHandler;
					yScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;
					this.UpdateYrefAnnot();
				}
				else
				{
					this.m_MagErrorGraph.CScale.YStyle = YAxisType.On;
				}
				// Runs in both modes, so switching auto off also redraws.
				this.RefreshGraphs();

			}
		}

		/// <summary>
		/// Takes 10 minus the enum value as the count of divisions above the reference. Example:
		/// enum value 5, ref 0 and div 2 give top -10 and bottom 10.
		/// </summary>
		private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, EvmTimeDomainGraph evmGraph)
		{
			{
				int refPosPhase = 10 - (int)yScaleRefPos.Value;
				double top = yScaleRef.Value - (refPosPhase * yScaleDiv.Value);
				double bottom = yScaleRef.Value + ((10 - refPosPhase) * yScaleDiv.Value);
				evmGraph.SetUpYRange(top, bottom);
				evmGraph.YRef.Value = (double)yScaleRef.Value;
			}
		}

		private void YScale_ValueChanged(object sender, EventArgs e)
		{
			{
				var summaryYAuto = this.m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");
				// When the sender's text contains "%" while auto is on, auto is turned off so the
				// user's value holds. Its own handler is detached first, so this does not queue
				// ScaleY.
				if (sender.ToString().Contains("%") && summaryYAuto.Value)
				{
					summaryYAuto.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
					summaryYAuto.Value = false;
					summaryYAuto.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
				}
				var yScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivMag");
				var yScaleRef = this.m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
				var yScaleRefPos = this.m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");
				// The parameters are fetched before the lambda and captured by it, and the range
				// is rebuilt from their values when the delegate runs.
				ControlsHelper.SafeBeginInvoke(this, () =>
				{
					AdjustYRange(yScaleRefPos, yScaleRef, yScaleDiv, this.m_MagErrorGraph);
					this.RefreshGraphs();
				}
				);
			}
		}


		private void YAutoScale_ValueChanged(object sender, EventArgs e)
		{
			{
				ControlsHelper.SafeBeginInvoke(this, () => { this.ScaleY(); });
			}
		}

		private void UpdateYrefAnnot()
		{
			{
				var magRef = m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
				this.m_MagErrorGraph.YRef.Value = magRef.Value;
			}
		}

		#endregion


		#region "X Scale handling methods"

		/// <summary>
		/// Auto mode spans symbols 0 through NumSymbols. The division uses integer division: 105
		/// symbols give div 10, and with position value 5 the reference becomes 50. The graph range
		/// itself stays 0..105.
		/// </summary>
		private void ScaleX()
		{
			{
				var numOfsymols = m_data.SafeGet<IIntParameter>("NumSymbols");
				var xAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoMag");
				var xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivMag");
				var xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefMag");
				var xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosMag");

				if (xAuto.Value)
				{
					var s = 0;
					var e = numOfsymols.Value;
					var refPosition = (int)xScaleRefPos.Value;
					xScaleRef.AfterValueChanged -= this.m_XScale_ChangedHandler;
					xScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;
					xScaleDiv.Value = (int)((e - s) / 10);
					xScaleRef.Value = s + (xScaleDiv.Value * refPosition);
					xScaleRef.AfterValueChanged += this.m_XScale_ChangedHandler;
					xScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;
					m_MagErrorGraph.SetUpXRange(s, e);
					m_MagErrorGraph.StartTime = s;
					m_MagErrorGraph.StopTime = e;
				}
				else
					AdjustXRange(xScaleRefPos, xScaleRef, xScaleDiv, this.m_MagErrorGraph);
				this.RefreshGraphs();
			}
		}

		/// <summary>
		/// Places the reference at enum-value divisions from the left edge. Example: position 0,
		/// ref 0 and div 10 give 0..100, and position 5 with ref 50 gives 0..100.
		/// </summary>
		private static void AdjustXRange(IEnumParameter xScaleRefPos, IIntParameter xScaleRef, IIntParameter xScaleDiv, EvmTimeDomainGraph evmGraph)
		{
			{
				int refPosition = (int)xScaleRefPos.Value;

				double s = xScaleRef.Value - (refPosition * xScaleDiv.Value);
				double e = xScaleRef.Value + ((10 - refPosition) * xScaleDiv.Value);
				evmGraph.SetUpXRange(s, e);
				evmGraph.StartTime = s;
				evmGraph.StopTime = e;
			}
		}


		private void XScale_ValueChanged(object sender, EventArgs e)
		{
			{
				var xScaleDiv = this.m_data.SafeGet<IIntParameter>("XScaleDivMag");
				var xScaleRef = this.m_data.SafeGet<IIntParameter>("XScaleRefMag");
				var xScaleRefPos = this.m_data.SafeGet<IEnumParameter>("XScaleRefPosMag");
				var xAuto = this.m_data.SafeGet<IBooleanParameter>("XScaleAutoMag");
				// Same guard as on the Y side, but the sender's text must contain "symbols".
				if (sender.ToString().Contains("symbols") && xAuto.Value)
				{
					xAuto.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
					xAuto.Value = false;
					xAuto.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
				}
				ControlsHelper.SafeBeginInvoke(this, () =>
				{
					AdjustXRange(xScaleRefPos, xScaleRef, xScaleDiv, this.m_MagErrorGraph);
					this.RefreshGraphs();
				}
				);
			}
		}

		private void XAutoScale_ValueChanged(object sender, EventArgs e)
		{
			{
				ControlsHelper.SafeBeginInvoke(this, () => { this.ScaleX(); });
			}
		}
		#endregion

		/// <summary>
		/// Shows or hides the graph's dirty marker to match the "DirtyMarker" flag and invalidates
		/// without child controls.
		/// </summary>
		private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
		{
			{
				ControlsHelper.SafeBeginInvoke(this, () =>
				{
					var dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
					m_MagErrorGraph.DirtyMarker.Visible = dirtyMarker.Value;
					m_MagErrorGraph.Invalidate(false);
				}
				);
			}
		}


		#region " IResource Implementation "

		public virtual void PrepareResources()
		{
		}

		/// <summary>
		/// Drops the copy buffer, so the next OnResultsUpdated passes null to ListValueUtil.Copy,
		/// then releases the graph's trace resources.
		/// </summary>
		public virtual void ReleaseResources()
		{
			this.m_traceArray = null;
			m_MagErrorGraph.Traces.ReleaseResources();
		}

		#endregion

		public delegate void AdjustScale();
	}	// end of class MagErrorResultControl
}   // end of namespace
