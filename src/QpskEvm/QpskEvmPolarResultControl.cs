// $Workfile: QpskEvmPolarResultControl.cs $
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms.Integration;

using Agilent.Common.MemoryManager;
using Agilent.Common.UI;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Utils;
using Agilent.TMFrameworkInternal;

using Keysight.SA.Data;

using BaseColor = Xsa.Presentation.BaseColor.Color;
using DataDictionary = Agilent.SA.InstInterfaces.IDataDictionary;
using DrawEngineBase = Xsa.Presentation.DrawEngineBase;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using MkrShapeType = Agilent.SA.Graph.DrawEngine.MkrShapeType;
using TextDisplay = Agilent.SA.Graph.TextDisplay;

#region Result control (no defaults allowed -- use any Display options)

namespace Agilent.SA.Measurements.QpskEvm
{
	/// <summary>
	/// Summary description for QpskEvmPolarResultControl.
	/// </summary>
	[DesignerCategory( "" )]
	public class QpskEvmPolarResultControl : ResultControl
	{
		#region Fields

		public static readonly double SQRT2 = Math.Pow(2, 0.5);
	    private static Object m_lock = new Object();

		private IEvmMeasurement m_ParentMeas;
		private DataDictionary m_data;

	    private IEvmViewContainer m_ParentDisplay;

		/// <summary>
		/// e^(iπ/4) is cos 45° + i·sin 45°, about 0.7071 + 0.7071i. Multiplying an I/Q point by it
		/// rotates the point 45° counterclockwise without changing its magnitude.
		/// </summary>
		private readonly Complex m_Rot45Deg = EngMath.Exp(new Complex(0.0, Math.PI * 0.25));

        IBooleanParameter m_Interpolation;
        IBooleanParameter m_FortyFiveDegRot;
        IBooleanParameter m_FullVector;
        IEnumParameter m_VecConstln;
	    IIntParameter m_IqChips;
	    IIntParameter m_ChipOffset;
        IIntParameter m_PointsPerChip;
        IDoubleParameter m_XDelta;
	    SAListParameter<double> m_IqChipTraceList;
        SAListParameter<double> m_IqCompensatedTraceList;
        SAListParameter<double> m_IPolarVector; 
        SAListParameter<double> m_QPolarVector;
		SAListParameter<double> m_IFullPolarVector; 
        SAListParameter<double> m_QFullPolarVector;
        IBooleanParameter m_dirtyMarkerFlag;

		private ConstellationGraph m_QpskEvmPolarGraph;
		private System.ComponentModel.IContainer components;

		#region Memory Manager Fields
		/// <summary>
		/// Local float copies of the list parameters. OnResultsUpdated fills them by ref through
		/// ListValueUtil.Copy, passes them on in a PolarResultSet, and ReleaseResources drops them.
		/// </summary>
		private SpannedArray<float> m_IqChipTraceListArray;
		private SpannedArray<float> m_IqCompensatedTraceListArray;
		private SpannedArray<float> m_IPolarVectorArray;
		private SpannedArray<float> m_QPolarVectorArray;
		private SpannedArray<float> m_IFullPolarVectorArray;
		private SpannedArray<float> m_QFullPolarVectorArray;
		#endregion

		#endregion

		#region Container Behavior

		/// <summary>
		/// Looks up every parameter by its dictionary name once and keeps the references, so later
		/// updates read values without repeating the lookups. InitializeComponent must run first
		/// because it creates m_QpskEvmPolarGraph, which the title lines and InitializePolarGraph
		/// then use.
		/// </summary>
		public QpskEvmPolarResultControl( IEvmMeasurement parent, IEvmViewContainer display )
			: base()
		{
			InitializeComponent();
			
			m_QpskEvmPolarGraph.Text = "I/Q Measured Polar Graph";
			m_QpskEvmPolarGraph.Title = "I/Q Measured Polar Graph";
            m_QpskEvmPolarGraph.Name = "I/Q Measured Polar Graph";

			m_ParentMeas = parent;
			m_data = m_ParentMeas.DataDictionary;

			m_ParentDisplay = display;

			m_Interpolation = m_data.SafeGet< IBooleanParameter >( "Interpolation" );
			m_VecConstln = m_data.SafeGet< IEnumParameter >( "VecAndConstln" );
			m_FortyFiveDegRot = m_data.SafeGet< IBooleanParameter >( "45DegRot" );
			m_FullVector = m_data.SafeGet< IBooleanParameter >( "FullVector" );
			m_IqChips = m_data.SafeGet< IIntParameter >( "IqChips" );
			m_ChipOffset = m_data.SafeGet< IIntParameter >( "ChipOffset" );
			m_XDelta = m_data.SafeGet< IDoubleParameter >( "X Delta" );
			m_PointsPerChip = m_data.SafeGet< IIntParameter >( "Points per Chip" );
			m_IqChipTraceList = m_data.SafeGet< SAListParameter<double> >( "QPSK EVM IQ Trace Vector" );
			m_IqCompensatedTraceList = m_data.SafeGet<SAListParameter<double>>( "QPSK EVM IQ Compensated Vector" );
			m_IPolarVector = m_data.SafeGet< SAListParameter<double> >( "I Polar Trace" );
			m_QPolarVector = m_data.SafeGet< SAListParameter<double> >( "Q Polar Trace" );
            m_IFullPolarVector = m_data.SafeGet<SAListParameter<double>>("I Full Polar Vector");
            m_QFullPolarVector = m_data.SafeGet<SAListParameter<double>>("Q Full Polar Vector");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Registers the handler that toggles the graph's dirty marker whenever the DirtyMarker
            // parameter changes.
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
			
			// Runs after the designer setup, so its ranges and symbol settings replace the
			// designer's values, for example the X maximum of 255.75.
			InitializePolarGraph();
			
			// Makes the polar graph the graph the base ResultControl treats as its default.
			DefaultGraph = m_QpskEvmPolarGraph;
		}

		/// <summary>
		/// Disposes the designer container and the graph, then nulls the graph and parent-display
		/// references. The parent measurement and the data dictionary are left as they are.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
				if( m_QpskEvmPolarGraph != null )
				{
					m_QpskEvmPolarGraph.Dispose();
					m_QpskEvmPolarGraph = null;
				}
				m_ParentDisplay = null;
			}
			base.Dispose( disposing );
		}

		#region Windows Forms@ Designer generated code

		private void InitializeComponent()
		{
			this.m_QpskEvmPolarGraph = new Agilent.SA.Graph.ConstellationGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(840, 616);
			// 
			// m_QpskEvmPolarGraph
			// 
			this.m_QpskEvmPolarGraph.AllowDrop = true;
			this.m_QpskEvmPolarGraph.AnnIsLinesTopAuto = true;
			this.m_QpskEvmPolarGraph.AnnotationOn = true;
			this.m_QpskEvmPolarGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
			this.m_QpskEvmPolarGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Unit));
			this.m_QpskEvmPolarGraph.AnnXTitle = "";
			this.m_QpskEvmPolarGraph.AnnXVisible = false;
			this.m_QpskEvmPolarGraph.AnnXYIsForeColor = true;
			this.m_QpskEvmPolarGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
			this.m_QpskEvmPolarGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Unit));
			this.m_QpskEvmPolarGraph.AnnYTitle = "";
			this.m_QpskEvmPolarGraph.AnnYVisible = false;
			this.m_QpskEvmPolarGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
			this.m_QpskEvmPolarGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
			this.m_QpskEvmPolarGraph.DataAsStrings = new string[] {
        ""};
			this.m_QpskEvmPolarGraph.DataCount = 6;
			this.m_QpskEvmPolarGraph.DataXUnit = "";
			this.m_QpskEvmPolarGraph.DataYUnit = "";
			this.m_QpskEvmPolarGraph.DebugMask = 0;
			this.m_QpskEvmPolarGraph.DebugName = "";
			this.m_QpskEvmPolarGraph.DirtyFlag = true;
			this.m_QpskEvmPolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_QpskEvmPolarGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Yellow));
			this.m_QpskEvmPolarGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.None));
			this.m_QpskEvmPolarGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
			this.m_QpskEvmPolarGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Dot));
			this.m_QpskEvmPolarGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.Line));
			this.m_QpskEvmPolarGraph.DrawLineWidth = 0F;
			this.m_QpskEvmPolarGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.None));
			this.m_QpskEvmPolarGraph.DrawShapeSize = 180;
			this.m_QpskEvmPolarGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.None));
			this.m_QpskEvmPolarGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
			this.m_QpskEvmPolarGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Square));
			this.m_QpskEvmPolarGraph.DrawSymPilotSize = 15F;
			this.m_QpskEvmPolarGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.OpenCircle));
			this.m_QpskEvmPolarGraph.DrawSymStateSize = 15F;
			this.m_QpskEvmPolarGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.None));
			this.m_QpskEvmPolarGraph.GraticuleOn = true;
			this.m_QpskEvmPolarGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
			this.m_QpskEvmPolarGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
			this.m_QpskEvmPolarGraph.GridBorderLineWidth = 2F;
			this.m_QpskEvmPolarGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
			this.m_QpskEvmPolarGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
			this.m_QpskEvmPolarGraph.GridLineWidth = 1F;
			this.m_QpskEvmPolarGraph.GridText = new string[] {
        ""};
			this.m_QpskEvmPolarGraph.GridVisible = true;
			this.m_QpskEvmPolarGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid));
			this.m_QpskEvmPolarGraph.GridXMaxDecades = 10;
			this.m_QpskEvmPolarGraph.GridXTicks = ((short)(2));
			this.m_QpskEvmPolarGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid));
			this.m_QpskEvmPolarGraph.GridYTicks = ((short)(2));
			this.m_QpskEvmPolarGraph.IsChanged = true;
			this.m_QpskEvmPolarGraph.IsCustomerMarker = false;
			this.m_QpskEvmPolarGraph.IsRefreshOnChanged = true;
			this.m_QpskEvmPolarGraph.Location = new System.Drawing.Point(0, 0);
			this.m_QpskEvmPolarGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
			this.m_QpskEvmPolarGraph.MkrIsOnDataPoint = true;
			this.m_QpskEvmPolarGraph.MkrsCount = 0;
			this.m_QpskEvmPolarGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Normal));
			this.m_QpskEvmPolarGraph.MkrsIsAnnotVisible = true;
			this.m_QpskEvmPolarGraph.MkrsIsCustom = true;
			this.m_QpskEvmPolarGraph.MkrsIsKeyEnable = true;
			this.m_QpskEvmPolarGraph.MkrsIsMouseEnable = true;
			this.m_QpskEvmPolarGraph.MkrsLineWidth = 0F;
			this.m_QpskEvmPolarGraph.MkrVisible = false;
			this.m_QpskEvmPolarGraph.Name = "QpskEvmPolarGraph";
			this.m_QpskEvmPolarGraph.NumHDisplayLines = 2;
			this.m_QpskEvmPolarGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
			this.m_QpskEvmPolarGraph.SclXDataMax = 255.75;
			this.m_QpskEvmPolarGraph.SclXDataMin = 0;
			this.m_QpskEvmPolarGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Auto));
			this.m_QpskEvmPolarGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Volt));
			this.m_QpskEvmPolarGraph.SclYMax = 1.5;
			this.m_QpskEvmPolarGraph.SclYMin = -1.5;
			this.m_QpskEvmPolarGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Auto));
			this.m_QpskEvmPolarGraph.SelectedMarker = 1;
			this.m_QpskEvmPolarGraph.SelectedTrace = 1;
			this.m_QpskEvmPolarGraph.Size = new System.Drawing.Size(840, 616);
			this.m_QpskEvmPolarGraph.TabIndex = 1;
			this.m_QpskEvmPolarGraph.Text = "I/Q Measured Polar Graph";
			this.m_QpskEvmPolarGraph.Title = "";
			this.m_QpskEvmPolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.m_QpskEvmPolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
			this.m_QpskEvmPolarGraph.YCenter = ((Agilent.SA.Graph.TextDisplay)(null));
			// 
			// QpskEvmPolarResultControl
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.m_QpskEvmPolarGraph);
			this.Name = "QpskEvmPolarResultControl";
			this.Size = new System.Drawing.Size(840, 616);
			this.Controls.SetChildIndex(this.m_QpskEvmPolarGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);
		}


		#endregion

		#endregion

		#region Polar Graph Methods

		private void InitializePolarGraph()
		{
			// 0xFFFF is 65535, so the X range spans a full 16-bit point index. The Y range of ±1.5
			// is a fixed window around the I/Q points.
			m_QpskEvmPolarGraph.SetUpXRange( 0, 0xFFFF );
			m_QpskEvmPolarGraph.SetUpYRange( -1.5, 1.5 );
			// Starts at one point per symbol. DoPolarUpdate raises this to the points-per-chip
			// value when interpolation is on.
			m_QpskEvmPolarGraph.CData.PointsPerSymbol = 1;
			m_QpskEvmPolarGraph.CData.XPointsPerSymbol = 1;
			m_QpskEvmPolarGraph.CDraw.SymType = SymbolDrawType.CrossCircle;
			m_QpskEvmPolarGraph.CDraw.SymColor = System.Drawing.Color.Blue;
			m_QpskEvmPolarGraph.CDraw.ShapeSize = 1;
			m_QpskEvmPolarGraph.CDraw.SymStateShape = StateType.OpenCircle;
			m_QpskEvmPolarGraph.Graticule.ShowScalePDiv = true;
			m_QpskEvmPolarGraph.GraticuleOn = true;
		}

		#endregion

		/// <summary>
		/// Event-handler signature that forwards to the parameterless overload, so the update can
		/// be wired to an event or called directly.
		/// </summary>
		public void OnResultsUpdated( object sender, EventArgs e )
		{
			OnResultsUpdated();
		}

		/// <summary>
		/// Copies the measurement lists into local arrays, converts the chip offset and chip count
		/// into point units, and passes the result to DoPolarUpdate.
		/// </summary>
		public void OnResultsUpdated()
		{
			//Copy the data into an array, to avoid calling interprocess calls per point.
			ListValueUtil.Copy( m_IqChipTraceList.Value, ref m_IqChipTraceListArray );
			ListValueUtil.Copy( m_IqCompensatedTraceList.Value, ref m_IqCompensatedTraceListArray );
			ListValueUtil.Copy( m_IPolarVector.Value, ref m_IPolarVectorArray );
			ListValueUtil.Copy( m_QPolarVector.Value, ref m_QPolarVectorArray );
			ListValueUtil.Copy( m_IFullPolarVector.Value, ref m_IFullPolarVectorArray );//QPSK doesn't support this variable, but the code is ready with just that.
			ListValueUtil.Copy( m_QFullPolarVector.Value, ref m_QFullPolarVectorArray );

			int calculatedChipOffset;
			int calculatedIQChips;

			if ( IsInterpolated() )
			{
				// With interpolation, the chip count is turned into a point count, and the points
				// after the last chip are not counted. For example, ChipOffset 10, IqChips 256 and
				// PointsPerChip 4 give an offset of 10·4−3 = 37 and a length of 256·4−3 = 1021.
				calculatedChipOffset = (m_ChipOffset.Value*m_PointsPerChip.Value)-(m_PointsPerChip.Value - 1);
				calculatedIQChips = (m_IqChips.Value*m_PointsPerChip.Value)-(m_PointsPerChip.Value - 1);
			}
			else
			{
				calculatedChipOffset = m_ChipOffset.Value;
				calculatedIQChips = m_IqChips.Value;
			}

			// Clamps the results, for example ChipOffset 0 with 4 points per chip gives −3, which
			// becomes 0. A chip count of 0 becomes 1.
			if (calculatedChipOffset < 0)
				calculatedChipOffset = 0;

			if (calculatedIQChips < 1)
				calculatedIQChips = 1;



			// Bundles the arrays and the current display settings into one value, so DoPolarUpdate
			// works from a single snapshot of this update.
			var resultSet = new PolarResultSet(m_IqChipTraceListArray, m_IqCompensatedTraceListArray, m_IPolarVectorArray, m_QPolarVectorArray, m_IFullPolarVectorArray,  m_QFullPolarVectorArray,
                                        calculatedChipOffset, calculatedIQChips, m_Interpolation.Value, m_FullVector.Value,
										m_FortyFiveDegRot.Value, ( VecConstlnEnum ) m_VecConstln.Value );
			DoPolarUpdate( resultSet );
		}

        /// <summary>
        /// Immutable bundle of one polar update: the six I/Q arrays, the point offset and length in
        /// point units, and the interpolation, full-vector, rotation and line/dot settings.
        /// </summary>
        public struct PolarResultSet
        {
            public readonly SpannedArray<float> SymbolTrace;
            public readonly SpannedArray<float> CompensatedTrace;
            public readonly SpannedArray<float> IPolarVector;
            public readonly SpannedArray<float> QPolarVector;
            public readonly SpannedArray<float> IFullPolarVector;
            public readonly SpannedArray<float> QFullPolarVector;
            public readonly int Offset;
            public readonly int Length;
            public readonly bool Interpolated;
            public readonly bool FullVector;
            public readonly bool Rotated;
            public readonly VecConstlnEnum VecConstln;

            public PolarResultSet(SpannedArray<float> symbolTrace, SpannedArray<float> compensatedTrace, SpannedArray<float> iVec, SpannedArray<float> qVec, SpannedArray<float> iFullVec, SpannedArray<float> qFullVec, int offset, int length, bool interpolated, bool fullVector, bool rotated, VecConstlnEnum vecConstln)
            {
                SymbolTrace = symbolTrace;
                CompensatedTrace = compensatedTrace;
                IPolarVector = iVec;
                QPolarVector = qVec;
                IFullPolarVector = iFullVec;
                QFullPolarVector = qFullVec;
                Offset = offset;
                Length = length;
                Interpolated = interpolated;
                FullVector = fullVector;
                Rotated = rotated;
                VecConstln = vecConstln;
            }
        }

	    /// <summary>
	    /// Sets the points per symbol, the line/dot mode and the traces, then refreshes once at the
	    /// end. Trace 0 holds the selected polar points, and trace 1 holds the optional full vector
	    /// in gray.
	    /// </summary>
	    private void DoPolarUpdate(PolarResultSet resultSet)
		{
            bool interpolated = IsInterpolated();
			
			// The points-per-chip value is cast to short for both the point and X spacing. With
			// interpolation off, each point is its own symbol.
			m_QpskEvmPolarGraph.CData.PointsPerSymbol = interpolated ? (short)m_PointsPerChip.Value : (short)1;
			m_QpskEvmPolarGraph.CData.XPointsPerSymbol = interpolated ? (short)m_PointsPerChip.Value : (short)1;
            

			m_QpskEvmPolarGraph.DirtyFlag = true;
            DetermineLineAndDot(m_QpskEvmPolarGraph, resultSet.VecConstln);  // Line, symbol, or both?
            
			// The count is applied before the length check below, so it takes effect even when
			// that check skips the data update.
			m_QpskEvmPolarGraph.Traces[0].NumValidPoints = resultSet.Length;
			
            if (resultSet.Length <= resultSet.IPolarVector.Length && resultSet.IPolarVector.Length == resultSet.QPolarVector.Length)
			{
                // The X axis starts at the raw chip offset parameter and steps by the X Delta
                // parameter for each point.
                m_QpskEvmPolarGraph.Traces[0].UpdateComplexTrace( m_ChipOffset.Value, m_XDelta.Value, resultSet.IPolarVector, resultSet.QPolarVector, resultSet.Length );	
				m_QpskEvmPolarGraph.Traces[0].On = true;
			}

			BasicTrace trace = m_QpskEvmPolarGraph.Traces[1];
			if ( trace != null && resultSet.FullVector )
            {
                trace.NumValidPoints = resultSet.IFullPolarVector.Length;
				trace.On = true;
				trace.NormalColor = System.Drawing.Color.Gray;
				trace.ViewColor = System.Drawing.Color.Gray;
				if (resultSet.IFullPolarVector.Length == resultSet.QFullPolarVector.Length && resultSet.IFullPolarVector.Length > 0)
				{
                    trace.UpdateComplexTrace( 0, m_XDelta.Value, resultSet.IFullPolarVector, resultSet.QFullPolarVector, resultSet.IFullPolarVector.Length );	
				}
			}
			else
			{
				// Turns trace 1 off when the full vector is not requested, so an earlier full
				// vector does not stay on screen.
				if ( trace != null )
					trace.On = false;
			}

			// One refresh after all trace changes, using the SpegramData refresh type.
			m_QpskEvmPolarGraph.Refresh( RefreshType.SpegramData );
		}

        /// <summary>
        /// The handler for the DirtyMarkerFlag ParameterChanged event. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // Queues the change through SafeBeginInvoke instead of touching the graph on the
            // thread that raised the event. The marker then follows the parameter's current value.
            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
                m_QpskEvmPolarGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_QpskEvmPolarGraph.Invalidate();
            }));
        }

		#region Graph Updates

		/// <summary>
		/// Reads the Interpolation parameter on every call. DoPolarUpdate therefore uses its value
		/// at draw time, not the value stored in the result set.
		/// </summary>
		private bool IsInterpolated()
		{
			var retVal = m_Interpolation.Value;
			return retVal;
		}

		/// <summary>
		/// Maps the vector/constellation choice to the graph's line and symbol flags. Any enum
		/// value not listed leaves both flags as they were.
		/// </summary>
		public static void DetermineLineAndDot( ConstellationGraph graph, VecConstlnEnum vecConstln )
		{
			switch( vecConstln )
			{
				case VecConstlnEnum.LineAndDots:
					graph.IsLineOn = true;
					graph.IsSymbolOn = true;
					break;
				case VecConstlnEnum.LineOnly:
					graph.IsLineOn = true;
					graph.IsSymbolOn = false;
					break;
				case VecConstlnEnum.DotsOnly:
					graph.IsLineOn = false;
					graph.IsSymbolOn = true;
					break;
			}
		}

		#endregion

		#region IResourceManager Members

		public void PrepareResources()
		{
			
		}

		/// <summary>
		/// Drops this control's references to the copied buffers, then asks the graph's traces to
		/// release their own resources. The graph itself remains in place.
		/// </summary>
		public void ReleaseResources()
		{
			//Null out the memory manager arrays.
			m_IqChipTraceListArray = null;
			m_IqCompensatedTraceListArray = null;
			m_IPolarVectorArray = null;
			m_QPolarVectorArray = null;
			m_IFullPolarVectorArray = null;
			m_QFullPolarVectorArray = null;

            // Release the traces
			m_QpskEvmPolarGraph.Traces.ReleaseResources();
		}

		#endregion
	}
}

#endregion
