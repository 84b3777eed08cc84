/*
 * Plots measured I/Q chip results as a polar (vector) diagram on a constellation graph inside a
 * Windows Forms result control. The constructor takes the parent measurement's data dictionary,
 * binds its setting and result parameters by string key, and sets up the graph. Each
 * OnResultsUpdated call reads four double lists, converts them into reusable float buffers, and
 * packs them with the current settings into a PolarResultSet. DoPolarUpdate draws that set as
 * trace 0 (measured chips) and, optionally, trace 1 (full vector), then writes the channel and
 * slot line under the graph. Changes to the dirty-marker parameter are marshalled onto the
 * control's thread, and ReleaseResources drops the buffers and the graph's trace resources.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Agilent.Common.Cls.Utility;
using Agilent.Common.Cls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Typing;
using Agilent.SA.Measurements.QpskEvm;  //used to get at EvmViewContainer
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.Calibration;
using Agilent.TMFramework.Wizard.Utilities;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.WcdmaRho
{
    /// <summary>
    /// Summary description for PolarResultControl.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class RhoWcdmaPolarResultControl : ResultControl
    {
        private System.ComponentModel.IContainer components;

        //stuff for back referencing to access other display elements
        private IEvmMeasurement m_ParentMeas;
        /// <summary>
        /// The parent measurement's data dictionary, taken in the constructor; every parameter
        /// below is looked up from it by string key.
        /// </summary>
        private IDataDictionary m_Data;
        private IEvmViewContainer m_ParentDisplay;

        //constants
        private const int m_NumOfCombo = 6;             //# of available type of magnitude error rms vector to change # of available combo box choices
        /// <summary>
        /// Used as the points per symbol on both axes while Interpolation is on, so each chip
        /// carries 8 plotted points instead of 1.
        /// </summary>
        private const int m_NumOfInterpolationPoints = 8; //# of interpolation points for interpolated traces

        //Parameter attributes
        IBooleanParameter m_interpolation;
        /// <summary>
        /// These settings, like m_interpolation above, are bound once in InitializeDataObjects and
        /// read again on every OnResultsUpdated, so each PolarResultSet holds the values current at
        /// that moment.
        /// </summary>
        IBooleanParameter m_fortyFiveDegRot;
        IBooleanParameter m_fullVector;
        IIntParameter m_iqChips;
        IIntParameter m_chipOffset;
        IEnumParameter m_vecConstln;
        IIntParameter m_activeChannels;
        IIntParameter m_slotNumber;
        IIntParameter m_measOffset;
        /// <summary>
        /// The only parameter this control subscribes to; all the others are polled when results
        /// arrive.
        /// </summary>
        IBooleanParameter m_dirtyMarkerFlag;

        // Result parameters
        // 2D float arrays (in Agilent.Ccl.Api.UI.TwoDFloat3Value format) are too slow to use for vector results 
        // with more than one slot since only the first slot is accessible using an indexer.
        // Create another parameter type that can be used to efficiently access 
        // 2D float results for 1 to n slots will be used instead. 
        SAListParameter<double> m_iPolarVector;
        /// <summary>
        /// Together with m_iPolarVector, these four lists must all be non-null and non-empty before
        /// OnResultsUpdated draws anything.
        /// </summary>
        SAListParameter<double> m_qPolarVector;
        SAListParameter<double> m_iFullPolarVector;
        SAListParameter<double> m_qFullPolarVector;

        /// <summary>
        /// Trace 0 of this graph holds the measured chips and trace 1 holds the full vector.
        /// </summary>
        private ConstellationGraph m_PolarGraph;

        // I/O Update event delegate defn
        public event System.EventHandler TraceRefreshed;

        /// <summary>
        /// Float copies of the four double result lists, passed by ref to ListValueUtil.Copy on
        /// each update and set to null by ReleaseResources.
        /// </summary>
        private SpannedArray<float> m_iPolarVectorArray;
        private SpannedArray<float> m_qPolarVectorArray;
        private SpannedArray<float> m_iFullPolarVectorArray;
        private SpannedArray<float> m_qFullPolarVectorArray;

        /// <summary>
        /// Order matters here: InitializeComponent creates m_PolarGraph before its titles are set,
        /// and m_Data must be assigned before InitializeDataObjects reads from it.
        /// </summary>
        public RhoWcdmaPolarResultControl(IEvmMeasurement parent, IEvmViewContainer display)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // NOTE: These were moved from InitializeComponent() because this component can be constructed in design mode. 
            //       Some of the initializations cause exceptions due to font handling when running Visual Studio Pro Version 12.0.40629.00 Update 3.
            m_PolarGraph.Text = "I/Q Measured Polar Graph";
            m_PolarGraph.Title = "I/Q Measured Polar Graph";
            m_PolarGraph.Name = "I/Q Measured Polar Graph";

            //set params to access data dictionary and host control
            m_ParentMeas = parent;
            // The explicit cast throws InvalidCastException if the parent measurement does not
            // implement IDataContainer.
            m_Data = ((IDataContainer)m_ParentMeas).DataDictionary;
            m_ParentDisplay = display;

            //initialize the data items needed for display
            InitializeDataObjects();

            //initialize the graph
            InitializePolarGraph();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose call, not from a
            // finalizer, and only when they are non-null.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.m_PolarGraph = new Agilent.SA.Graph.ConstellationGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(488, 440);
            // 
            // m_PolarGraph
            // 
            this.m_PolarGraph.AllowDrop = true;
            this.m_PolarGraph.AnnIsLinesTopAuto = true;
            this.m_PolarGraph.AnnotationOn = true;
            this.m_PolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Normal;
            this.m_PolarGraph.DataAsStrings = new string[] {
        ""};
            this.m_PolarGraph.DataCount = 6;
            this.m_PolarGraph.DataXUnit = "";
            this.m_PolarGraph.DataYUnit = "";
            this.m_PolarGraph.DebugMask = 0;
            this.m_PolarGraph.DebugName = "";
            this.m_PolarGraph.DirtyFlag = true;
            this.m_PolarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PolarGraph.DirtyMarkerXAdjust = 10;
            this.m_PolarGraph.DirtyMarkerYAdjust = 0;
            this.m_PolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PolarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Single;
            this.m_PolarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Both;
            this.m_PolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Normal;
            this.m_PolarGraph.DrawLineWidth = 0F;
            this.m_PolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Normal;
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle;
            this.m_PolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Normal;
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridBorderLineWidth = 2F;
            this.m_PolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Normal;
            this.m_PolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridLineWidth = 1F;
            this.m_PolarGraph.GridText = new string[] {
        ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Both;
            this.m_PolarGraph.GridXMaxDecades = 10;
            this.m_PolarGraph.GridXTicks = ((System.Int16)(2));
            this.m_PolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Both;
            this.m_PolarGraph.GridYTicks = ((System.Int16)(2));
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
            this.m_PolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_PolarGraph.SclXDataMax = 255.75;
            this.m_PolarGraph.SclXDataMin = 0;
            this.m_PolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
            this.m_PolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Generic;
            this.m_PolarGraph.SclYMax = 1.5;
            this.m_PolarGraph.SclYMin = -1.5;
            this.m_PolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
            this.m_PolarGraph.SelectedMarker = 1;
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new System.Drawing.Size(488, 440);
            this.m_PolarGraph.TabIndex = 1;
            this.m_PolarGraph.Text = "constellationGraph1";
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_PolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_PolarGraph.YCenter = null;
            // 
            // RhoWcdmaPolarResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Name = "RhoWcdmaPolarResultControl";
            this.Size = new System.Drawing.Size(488, 440);
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        //called at construction time to config the swept waveform graph
        private void InitializePolarGraph()
        {
            //setup the X range to be the max possible on data dictionary
            m_PolarGraph.SetUpXRange(0, 65535);

            //density peaks at greater than 1.1
            m_PolarGraph.SetUpYRange(-1.5, 1.5);
            // Starts at one point per symbol; DoPolarUpdate switches between 1 and
            // m_NumOfInterpolationPoints on each update.
            m_PolarGraph.CData.PointsPerSymbol = 1;
            m_PolarGraph.CData.XPointsPerSymbol = 1;

            // Symbols are drawn as single-size blue dots.
            m_PolarGraph.CDraw.SymType = SymbolDrawType.Dot;
            m_PolarGraph.CDraw.SymColor = Color.Blue;
            m_PolarGraph.CDraw.ShapeSize = 1;
            m_PolarGraph.CDraw.SymStateShape = StateType.Square;  //has no effect when symbol are dots

            m_PolarGraph.Graticule.ShowScalePDiv = true;
            m_PolarGraph.GraticuleOn = true;
            // The text line under the graph carries the "Active Channels / Slot#" string built in
            // GetSubscriptionUnderText.
            m_PolarGraph.TextUnderGraph.Visible = true;

            //set the default graph
            DefaultGraph = m_PolarGraph;
        }

        //Update the data objects used on this control to trigger an OnChanged to get updated results
        private void InitializeDataObjects()
        {
            // The direct casts throw InvalidCastException if a dictionary entry has a different
            // parameter type.
            m_interpolation = (IBooleanParameter)m_Data["Interpolation"];
            m_fortyFiveDegRot = (IBooleanParameter)m_Data["45DegRot"];
            m_fullVector = (IBooleanParameter)m_Data["FullVector"];
            m_iqChips = (IIntParameter)m_Data["IqChips"];
            m_chipOffset = (IIntParameter)m_Data["ChipOffset"];
            m_vecConstln = (IEnumParameter)m_Data["VecAndConstln"];
            m_activeChannels = (IIntParameter)m_Data["Number of Active Channels Meas Offset"];
            m_slotNumber = (IIntParameter)m_Data["First Slot Number"];

            m_iPolarVector = m_Data.SafeGet<SAListParameter<double>>("I Polar Vector");
            m_qPolarVector = m_Data.SafeGet<SAListParameter<double>>("Q Polar Vector");
            m_iFullPolarVector = m_Data.SafeGet<SAListParameter<double>>("I Full Polar Vector");
            m_qFullPolarVector = m_Data.SafeGet<SAListParameter<double>>("Q Full Polar Vector");
            m_measOffset = m_Data.SafeGet<IIntParameter>("Meas Offset");
            // Only DirtyMarker is subscribed to through the EventConnectionManager.
            m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

            //Add observers for dt object changes (dataDictionary changes)
            base.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
        }

        /// <summary>
        /// The change can arrive on another thread, so the visibility update and repaint are posted
        /// asynchronously to the control's thread.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                m_PolarGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_PolarGraph.Invalidate();
            });
        }

        /// <summary>
        /// Event-handler form that forwards to the parameterless overload.
        /// </summary>
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            OnResultsUpdated();
        }
        
        //with the new results, update this control
        public void OnResultsUpdated()
        {
            // If any of the four vectors is null or empty, the method returns early and the graph
            // keeps showing its previous results.
            if (m_iPolarVector.Value == null || m_qPolarVector.Value == null ||
                m_iFullPolarVector.Value == null || m_qFullPolarVector.Value == null ||
                m_iPolarVector.Value.Length == 0 ||m_qPolarVector.Value.Length == 0 ||
                 m_iFullPolarVector.Value.Length == 0 || m_qFullPolarVector.Value.Length == 0)
            {
                return;
            }

            // Each double list is converted into the matching float buffer field, passed by ref so
            // the helper can reuse or replace it.
            ListValueUtil.Copy<double, float>(m_iPolarVector.Value, ref m_iPolarVectorArray);
            ListValueUtil.Copy<double, float>(m_qPolarVector.Value, ref m_qPolarVectorArray);
            ListValueUtil.Copy<double, float>(m_iFullPolarVector.Value, ref m_iFullPolarVectorArray);
            ListValueUtil.Copy<double, float>(m_qFullPolarVector.Value, ref m_qFullPolarVectorArray);

            //update the graph
            DoPolarUpdate(new PolarResultSet(m_iPolarVectorArray, m_qPolarVectorArray, m_iFullPolarVectorArray, m_qFullPolarVectorArray,
                m_chipOffset.Value, m_iqChips.Value, m_interpolation.Value, m_fullVector.Value, m_fortyFiveDegRot.Value,
                (VecConstlnEnum)m_vecConstln.Value, m_activeChannels.Value, m_slotNumber.Value + m_measOffset.Value));

        }

        //This is the delegate callback to actually update the graph based on the switches 
        //assumes that the measurement thread has been synchronized so we can do aggregated function results
        public delegate void PolarUpdated(PolarResultSet r);
        /// <summary>
        /// Immutable snapshot of the I/Q traces and display settings for one update; its Offset,
        /// Length, Interpolated, FullVector and Rotated values come from ChipOffset, IqChips,
        /// Interpolation, FullVector and 45DegRot.
        /// </summary>
        public struct PolarResultSet
        {
            public readonly SpannedArray<float> ITrace;
            public readonly SpannedArray<float> QTrace;
            public readonly SpannedArray<float> IFullTrace;
            public readonly SpannedArray<float> QFullTrace;
            public readonly int Offset;
            public readonly int Length;
            public readonly bool Interpolated;
            public readonly bool FullVector;
            public readonly bool Rotated;
            public readonly VecConstlnEnum VecConstln;
            public readonly int ActiveChannels;
            /// <summary>
            /// Filled with First Slot Number plus Meas Offset, so values of 2 and 3 show as Slot#
            /// 5.
            /// </summary>
            public readonly int NumberOfSlot;

            public PolarResultSet(SpannedArray<float> iTrace, SpannedArray<float> qTrace,
                SpannedArray<float> iFullTrace, SpannedArray<float> qFullTrace,
                int offset, int length, bool interpolated, bool fullVector, bool rotated, VecConstlnEnum vecConstln,
                int activeChannels, int numOfSlot)
            {
                ITrace = iTrace;
                QTrace = qTrace;
                IFullTrace = iFullTrace;
                QFullTrace = qFullTrace;
                Offset = offset;
                Length = length;
                Interpolated = interpolated;
                FullVector = fullVector;
                Rotated = rotated;
                VecConstln = vecConstln;
                ActiveChannels = activeChannels;
                NumberOfSlot = numOfSlot;
            }
        }

        //this is the delegate called to actually do the graph update - it assumes we've been syncornized
        private void DoPolarUpdate(PolarResultSet resultSet)
        {
            //interpolated traces carry several points per chip
            if (resultSet.Interpolated)
            {
                // With interpolation on, every 8 consecutive points are grouped as one chip.
                m_PolarGraph.CData.PointsPerSymbol = m_NumOfInterpolationPoints;
                m_PolarGraph.CData.XPointsPerSymbol = m_NumOfInterpolationPoints;
            }
            else
            {
                m_PolarGraph.CData.PointsPerSymbol = 1;
                m_PolarGraph.CData.XPointsPerSymbol = 1;
            }

            m_PolarGraph.DirtyFlag = true;
            // Line and dot drawing is chosen from the vector/constellation setting by a helper
            // shared with the QPSK EVM polar control.
            QpskEvmPolarResultControl.DetermineLineAndDot(m_PolarGraph, resultSet.VecConstln);

            //measured chips
            m_PolarGraph.Traces[0].NumValidPoints = resultSet.ITrace.Length;
            if (resultSet.ITrace.Length == resultSet.QTrace.Length)
            {
                m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, resultSet.ITrace, resultSet.QTrace, resultSet.ITrace.Length);
            }
            m_PolarGraph.Traces[0].On = true;

            //full (interpolated) vector drawn behind the chips
            BasicTrace fullTrace = m_PolarGraph.Traces[1];
            // Trace 1 is shown in gray only when it exists and FullVector is on; in every other
            // case it is switched off.
            if ((object)fullTrace != null && resultSet.FullVector)
            {
                fullTrace.NumValidPoints = resultSet.IFullTrace.Length;
                fullTrace.On = true;
                fullTrace.NormalColor = Color.Gray;
                fullTrace.ViewColor = Color.Gray;
                if (resultSet.IFullTrace.Length == resultSet.QFullTrace.Length && resultSet.IFullTrace.Length > 0)
                {
                    // The second argument is 0.125 here (one eighth, matching
                    // m_NumOfInterpolationPoints) against 1 for the chip trace in trace 0.
                    fullTrace.UpdateComplexTrace(0, 0.125, resultSet.IFullTrace, resultSet.QFullTrace, resultSet.IFullTrace.Length);
                }
            }
            else
            {
                m_PolarGraph.Traces[1].On = false;
            }

            WcdmaCommonUtil.SetTextDisplayString(m_PolarGraph.TextUnderGraph, GetSubscriptionUnderText(resultSet));
            // A data refresh followed by a normal refresh, the same pair that OnRefresh uses.
            m_PolarGraph.Refresh(RefreshType.Data);
            m_PolarGraph.Refresh(RefreshType.Normal);
        }

        private static object m_lock = new object();

        private string GetSubscriptionUnderText(PolarResultSet resultSet)
        {
            int activeChannels = resultSet.ActiveChannels;
            int numSlot = resultSet.NumberOfSlot;
            string underText;
            // For PRACH preamble EVM, both values are shown as "---" instead of numbers.
            if (!DisplayUtilities.IsPrachPreambleEVM(m_Data))
            {
                // With 4 channels and slot 5, this gives "Active Channels: 4     Slot# 5".
                underText = "Active Channels: " + activeChannels.ToString() + "     " + "Slot# " + numSlot.ToString();                    
            }
            else
            {
                underText = "Active Channels: " + "---" + "     " + "Slot# " + "---";
            }
            return underText;
        }

        //handle refresh event
        public void OnRefresh
        (
            Object sender,
            EventArgs e
        )
        {
            // The cast throws if e is not a RefreshEventArgs; any refresh type other than
            // "TraceResults" is ignored.
            RefreshEventArgs refreshEvArgs = (RefreshEventArgs)e;
            string type = refreshEvArgs.RefreshType;
            switch (type)
            {
                case "TraceResults":
                    m_PolarGraph.Refresh(RefreshType.Data);
                    m_PolarGraph.Refresh(RefreshType.Normal);
                    // Raised only after the graph has repainted; the null check covers the case
                    // with no subscribers.
                    if (TraceRefreshed != null)
                    {
                        TraceRefreshed(this, EventArgs.Empty);
                    }
                    break;
            }

        }

        /// <summary>
        /// Exposes the graph to the hosting view.
        /// </summary>
        public ConstellationGraph PolarGraph
        {
            get
            {
                return m_PolarGraph;
            }
        }


        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            // The buffers are released here; the next OnResultsUpdated passes these null refs back
            // to ListValueUtil.Copy.
            m_iPolarVectorArray = null;
            m_qPolarVectorArray = null;
            m_iFullPolarVectorArray = null;
            m_qFullPolarVectorArray = null;

            // Also frees the graph's per-trace resources.
            m_PolarGraph.Traces.ReleaseResources();
        }

    }
}
