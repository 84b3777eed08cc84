/*
 * Shows the measured I/Q polar graph, as vector lines, constellation points or both, for the rho
 * measurement. The constructor builds the graph, then takes the parent measurement's data
 * dictionary and looks up the named parameters it will read later. On each result update,
 * OnResultsUpdated checks the four I/Q lists and copies them into member buffers. It packs them
 * with the display settings into a PolarResultSet, which DoPolarUpdate draws as trace 0 (measured
 * points) and trace 1 (full vector, in gray). OnRefresh redraws for "TraceResults" and raises
 * TraceRefreshed, and ReleaseResources drops the buffers and the graph's trace resources.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdma2kRho
{
	/// <summary>
	/// Result control showing the measured I/Q polar graph.
	/// </summary>
	[DesignerCategory("")]
	public class RhoCdma2kPolarResultControl : ResultControl
	{
		#region Delegates, Events, Structs, etc.
		static object /*LOCK*/ m_lock = new object();
		public delegate void PolarUpdated(PolarResultSet r);

		/// <summary>
		/// Snapshot of one update: measured and full-vector I/Q arrays, the chip window (Offset,
		/// Length) and the display options, built in OnResultsUpdated and consumed by
		/// DoPolarUpdate.
		/// </summary>
		public struct PolarResultSet
		{
			public PolarResultSet(SpannedArray<float> iTrace, SpannedArray<float> qTrace,
			SpannedArray<float> iFullTrace, SpannedArray<float> qFullTrace,
			int offset, int length,
			bool fullVector, bool rotated,
			VecConstlnEnum vecConstln)
			{
				ITrace = iTrace;
				QTrace = qTrace;
				IFullTrace = iFullTrace;
				QFullTrace = qFullTrace;
				Offset = offset;
				Length = length;
				FullVector = fullVector;
				Rotated = rotated;
				VecConstln = vecConstln;
			}

			public readonly SpannedArray<float> ITrace;
			public readonly SpannedArray<float> QTrace;
			public readonly SpannedArray<float> IFullTrace;
			public readonly SpannedArray<float> QFullTrace;
			public readonly int Offset;
			public readonly int Length;
			public readonly bool FullVector;
			public readonly bool Rotated;
			public readonly VecConstlnEnum VecConstln;
		}
		#endregion Delegates, Events, Structs, etc.

		private System.ComponentModel.IContainer components;
		public event EventHandler TraceRefreshed;

		RhoCdma2kMeasurement m_ParentMeas;
		private IDataDictionary m_Data;
		RhoCdma2kViewContainer m_ParentDisplay;
		private ConstellationGraph m_PolarGraph;
		const int m_NumOfInterpolationPoints = 8;

		/// <summary>
		/// Data objects
		/// </summary>
		private IBooleanParameter m_fortyFiveDegRot;
		private IBooleanParameter m_fullVector;
		private IIntParameter m_iqChips;
		private IIntParameter m_chipOffset;
		private IEnumParameter m_vecConstln;
		private IListParameter m_iPolarVector;
		private IListParameter m_qPolarVector;
		private IListParameter m_iFullPolarVector;
		private IListParameter m_qFullPolarVector;

		/// <summary>
		/// Memory Manager
		/// </summary>
		private SpannedArray<float> m_iPolarVectorArray;
		/// <summary>
		/// These buffers are refilled on each update by ListValueUtil.Copy through a ref argument
		/// and are set to null by ReleaseResources.
		/// </summary>
		private SpannedArray<float> m_qPolarVectorArray;
		private SpannedArray<float> m_iFullPolarVectorArray;
		private SpannedArray<float> m_qFullPolarVectorArray;

		#region - Construction and Destruction -
		public RhoCdma2kPolarResultControl(RhoCdma2kMeasurement parent, RhoCdma2kViewContainer display)
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
			// Set after InitializeComponent, so these values replace the designer's empty Text and
			// its "m_QpskEvmPolarGraph" name.
			m_PolarGraph.Text = "I/Q Measured Polar Graph";
			m_PolarGraph.Title = "I/Q Measured Polar Graph";
			m_PolarGraph.Name = "I/Q Measured Polar Graph";
			// Parents
			m_ParentMeas = parent;
			// The dictionary must be stored before InitializeDataObjects runs, since every lookup
			// goes through m_Data.
			m_Data = m_ParentMeas.DataDictionary;
			m_ParentDisplay = display;

			this.InitializeDataObjects();
			// Runs after the designer setup, so its X range of 0..65535 replaces the designer's
			// 0..255.75.
			this.InitializePolarGraph();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Build in Assistant
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			m_PolarGraph = new Agilent.SA.Graph.ConstellationGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Location = new System.Drawing.Point(0, 576);
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(840, 40);
			// 
			// polarGraphic
			// 
			this.m_PolarGraph.AllowDrop = true;
			this.m_PolarGraph.AnnIsLinesTopAuto = true;
			this.m_PolarGraph.AnnotationOn = true;
			this.m_PolarGraph.AnnXColor = System.Drawing.Color.White;
			this.m_PolarGraph.AnnXNumberType = 0;
			this.m_PolarGraph.AnnXTitle = "";
			this.m_PolarGraph.AnnXVisible = false;
			this.m_PolarGraph.AnnXYIsForeColor = true;
			this.m_PolarGraph.AnnYColor = System.Drawing.Color.White;
			this.m_PolarGraph.AnnYNumberType = 0;
			this.m_PolarGraph.AnnYTitle = "";
			this.m_PolarGraph.AnnYVisible = false;
			this.m_PolarGraph.BackColor = System.Drawing.Color.Black;
			this.m_PolarGraph.BorderStyle = 0;
			this.m_PolarGraph.DataAsStrings = new string[] {
        ""};
			this.m_PolarGraph.DataCount = 6;
			this.m_PolarGraph.DataXUnit = "";
			this.m_PolarGraph.DataYUnit = "";
			this.m_PolarGraph.DebugMask = 0;
			this.m_PolarGraph.DebugName = "";
			this.m_PolarGraph.DirtyFlag = true;
			this.m_PolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_PolarGraph.DrawAltColor = System.Drawing.Color.Yellow;
			this.m_PolarGraph.DrawBarType = 0;
			this.m_PolarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.m_PolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Scatter;
			this.m_PolarGraph.DrawLimit = 0;
			this.m_PolarGraph.DrawLineWidth = 0F;
			this.m_PolarGraph.DrawPointType = 0;
			this.m_PolarGraph.DrawShapeSize = 180;
			this.m_PolarGraph.DrawShapeType = 0;
			this.m_PolarGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_PolarGraph.DrawSymPilotShape = 0;
			this.m_PolarGraph.DrawSymPilotSize = 15F;
			this.m_PolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Diamond;
			this.m_PolarGraph.DrawSymStateSize = 15F;
			this.m_PolarGraph.DrawSymType = 0;
			this.m_PolarGraph.GraticuleOn = true;
			this.m_PolarGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_PolarGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_PolarGraph.GridBorderLineWidth = 2F;
			this.m_PolarGraph.GridBorderStyle = 0;
			this.m_PolarGraph.GridColor = System.Drawing.Color.Gray;
			this.m_PolarGraph.GridLineWidth = 1F;
			this.m_PolarGraph.GridText = new string[] {
        ""};
			this.m_PolarGraph.GridVisible = true;
			this.m_PolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Normal;
			this.m_PolarGraph.GridXMaxDecades = 10;
			this.m_PolarGraph.GridXTicks = ((short)(2));
			this.m_PolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Normal;
			this.m_PolarGraph.GridYTicks = ((short)(2));
			this.m_PolarGraph.IsChanged = false;
			this.m_PolarGraph.IsCustomerMarker = false;
			this.m_PolarGraph.IsKeyTranslateEnable = false;
			this.m_PolarGraph.IsLineOn = true;
			this.m_PolarGraph.IsRefreshOnChanged = true;
			this.m_PolarGraph.IsSymbolOn = false;
			this.m_PolarGraph.Location = new System.Drawing.Point(0, 0);
			this.m_PolarGraph.MkrColor = System.Drawing.Color.Red;
			this.m_PolarGraph.MkrIsOnDataPoint = true;
			this.m_PolarGraph.MkrsCount = 0;
			this.m_PolarGraph.MkrShape = 0;
			this.m_PolarGraph.MkrsIsAnnotVisible = true;
			this.m_PolarGraph.MkrsIsCustom = true;
			this.m_PolarGraph.MkrsIsKeyEnable = true;
			this.m_PolarGraph.MkrsIsMouseEnable = true;
			this.m_PolarGraph.MkrsLineWidth = 0F;
			this.m_PolarGraph.MkrVisible = false;
			this.m_PolarGraph.Name = "m_QpskEvmPolarGraph";
			this.m_PolarGraph.NumHDisplayLines = 2;
			this.m_PolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
			this.m_PolarGraph.SclXDataMax = 255.75D;
			this.m_PolarGraph.SclXDataMin = 0D;
			this.m_PolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
			this.m_PolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.User;
			this.m_PolarGraph.SclYMax = 1.5D;
			this.m_PolarGraph.SclYMin = -1.5D;
			this.m_PolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
			this.m_PolarGraph.SelectedMarker = 1;
			this.m_PolarGraph.SelectedTrace = 1;
			this.m_PolarGraph.Size = new System.Drawing.Size(840, 576);
			this.m_PolarGraph.TabIndex = 3;
			this.m_PolarGraph.Text = "";
			this.m_PolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
			this.m_PolarGraph.YCenter = null;
			// 
			// RhoCdma2kPolarResultControl
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.m_PolarGraph);
			this.Name = "RhoCdma2kPolarResultControl";
			this.Size = new System.Drawing.Size(840, 616);
			this.Controls.SetChildIndex(this.m_PolarGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion - Construction and Destruction -

		#region - To Construct Object -
		void InitializePolarGraph()
		{
			this.m_PolarGraph.SetUpXRange(0, 65535);
			this.m_PolarGraph.SetUpYRange(-1.5, 1.5);
			this.m_PolarGraph.CData.PointsPerSymbol = 1;
			this.m_PolarGraph.CData.XPointsPerSymbol = 1;
			this.m_PolarGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Wide;
			this.m_PolarGraph.CDraw.SymColor = System.Drawing.Color.Blue;
			this.m_PolarGraph.CDraw.ShapeSize = 1;
			this.m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Diamond;
			this.m_PolarGraph.Graticule.ShowScalePDiv = true;
			this.m_PolarGraph.GraticuleOn = true;
			// Registers the polar graph as the control's default graph.
			DefaultGraph = this.m_PolarGraph;
		}

		private void InitializeDataObjects()
		{
			// Parameters are looked up once by name; later code reads .Value on each without
			// checking the parameter object for null.
			m_fortyFiveDegRot = m_Data.SafeGet<IBooleanParameter>("45DegRot");
			m_fullVector = m_Data.SafeGet<IBooleanParameter>("FullVector");
			m_iqChips = m_Data.SafeGet<IIntParameter>("IqChips");
			m_chipOffset = m_Data.SafeGet<IIntParameter>("ChipOffset");
			m_vecConstln = m_Data.SafeGet<IEnumParameter>("VecAndConstln");
			m_iPolarVector = m_Data.SafeGet<IListParameter>("I Polar Vector");
			m_qPolarVector = m_Data.SafeGet<IListParameter>("Q Polar Vector");
			m_iFullPolarVector = m_Data.SafeGet<IListParameter>("I Full Polar Vector");
			m_qFullPolarVector = m_Data.SafeGet<IListParameter>("Q Full Polar Vector");
		}
		#endregion - To Construct Object -

		#region Updating Logic
		/// <summary>
		/// Description:
		/// 
		/// 	1. Update when driver receive the data.
		/// 	2. Support 1xEvdo Polar Graphic.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnResultsUpdated(object sender, EventArgs e)
		{
			this.OnResultsUpdated();
		}

		public void OnResultsUpdated()
		{
			// Prevent null exception
			if (null == m_iPolarVector.Value || null == m_qPolarVector.Value
				|| null == m_iFullPolarVector.Value || null == m_qFullPolarVector.Value
				|| // or their length are zero
				(m_iPolarVector.Value.Length == 0 || m_qPolarVector.Value.Length == 0
				|| m_iFullPolarVector.Value.Length == 0 || m_qFullPolarVector.Value.Length == 0))
			{
				return;
			}


			// The buffer is passed by ref so the helper can replace the reference stored in the
			// field.
			ListValueUtil.Copy<float>(m_iPolarVector.Value, ref m_iPolarVectorArray);
			ListValueUtil.Copy<float>(m_qPolarVector.Value, ref m_qPolarVectorArray);
			ListValueUtil.Copy<float>(m_iFullPolarVector.Value, ref m_iFullPolarVectorArray);
			ListValueUtil.Copy<float>(m_qFullPolarVector.Value, ref m_qFullPolarVectorArray);

			// ChipOffset becomes Offset, IqChips becomes Length, 45DegRot becomes Rotated, and the
			// enum parameter's value is cast to VecConstlnEnum.
			this.DoPolarUpdate(new PolarResultSet(
				m_iPolarVectorArray,
				m_qPolarVectorArray,
				m_iFullPolarVectorArray,
				m_qFullPolarVectorArray,
				m_chipOffset.Value,
				m_iqChips.Value,
				m_fullVector.Value,
				m_fortyFiveDegRot.Value,
				(VecConstlnEnum)m_vecConstln.Value));
		}

		void DoPolarUpdate(PolarResultSet resultSet)
		{
			// Points per symbol are reset to 1 on every update, matching InitializePolarGraph.
			m_PolarGraph.CData.PointsPerSymbol = 1;
			m_PolarGraph.CData.XPointsPerSymbol = 1;

			m_PolarGraph.DirtyFlag = true;
			m_PolarGraph.RefreshDisplay(RefreshType.GridRefresh);
			// Line and symbol modes are chosen before the traces are loaded, so the following
			// refreshes draw in the selected style.
			DetermineLineAndDot(m_PolarGraph, resultSet.VecConstln);

			m_PolarGraph.Traces[0].NumValidPoints = resultSet.ITrace.Length;
			if (resultSet.ITrace.Length == resultSet.QTrace.Length)
			{
				m_PolarGraph.Traces[0].UpdateComplexTrace(0d, 1.0d,
								resultSet.ITrace, resultSet.QTrace,
								resultSet.ITrace.Length);
			}
			m_PolarGraph.Traces[0].On = true;

			//update fullVector trace
			BasicTrace tr = m_PolarGraph.Traces[1];
			// The full-vector trace is shown only when trace 1 exists and FullVector is set;
			// otherwise it is switched off.
			if (null != tr && resultSet.FullVector)
			{
				tr.NumValidPoints = resultSet.IFullTrace.Length;
				tr.On = true;
				tr.NormalColor = System.Drawing.Color.Gray;
				tr.ViewColor = System.Drawing.Color.Gray;
				if (resultSet.IFullTrace.Length == resultSet.QFullTrace.Length
					&& resultSet.IFullTrace.Length > 0)
				{
					tr.UpdateComplexTrace(0, 0.125, resultSet.IFullTrace, resultSet.QFullTrace,
						resultSet.IFullTrace.Length);
				}
			}
			else
			{
				// This branch also runs when tr is null, and it indexes Traces[1] again.
				m_PolarGraph.Traces[1].On = false;
			}

			// Draw refresh runs before grid refresh, the same order OnRefresh uses.
			m_PolarGraph.Refresh(RefreshType.DrawRefresh);
			m_PolarGraph.Refresh(RefreshType.GridRefresh);
		}

		public void OnRefresh(object sender, EventArgs e)
		{
			// The direct cast throws InvalidCastException if e is not a RefreshEventArgs.
			RefreshEventArgs args = (RefreshEventArgs)e;
			switch (args.RefreshType)
			{
				// Only the "TraceResults" refresh type is handled; any other type is ignored and
				// TraceRefreshed is not raised.
				case "TraceResults":
					m_PolarGraph.Refresh(RefreshType.DrawRefresh);
					m_PolarGraph.Refresh(RefreshType.GridRefresh);
					if (TraceRefreshed != null)
						TraceRefreshed(this, EventArgs.Empty);
					break;
			}
		}

		public ConstellationGraph PolarGraph
		{
			get { return this.m_PolarGraph; }
		}

		public void PrepareResources()
		{ }

		public void ReleaseResources()
		{
			// Dropping the buffer references lets the arrays be collected; the next
			// OnResultsUpdated hands the null fields to Copy by ref.
			m_iPolarVectorArray = null;
			m_qPolarVectorArray = null;
			m_iFullPolarVectorArray = null;
			m_qFullPolarVectorArray = null;
			PolarGraph.Traces.ReleaseResources();
		}
		#endregion

		#region AnotherMethods

		/// <summary>
		/// Both turns on lines and symbols, Vector turns on lines only, and Constellation turns on
		/// symbols only; any other value leaves the graph's current flags unchanged.
		/// </summary>
		void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln)
		{
			switch (vecConstln)
			{
				case VecConstlnEnum.Both:
					graph.IsLineOn = true;
					graph.IsSymbolOn = true;
					break;
				case VecConstlnEnum.Vector:
					graph.IsLineOn = true;
					graph.IsSymbolOn = false;
					break;
				case VecConstlnEnum.Constellation:
					graph.IsLineOn = false;
					graph.IsSymbolOn = true;
					break;
			}
		}

		#endregion
	}
}
