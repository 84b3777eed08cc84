/*
 * Shows a zero-span trace and up to twelve markers on a spectral graph, fed by named parameters
 * looked up in a data dictionary. The constructor fetches those parameters and subscribes to their
 * changes. Each change handler copies the new value onto the graph through SafeBeginInvoke, and
 * Activate replays all of them so the graph starts from current values. Marker moves and selection
 * made on the graph go back out through the marker data handler and the SelectedMarker parameter.
 * The public UpdateMarkers and UpdateTrace pull handler state and trace data into the graph, with
 * UpdateMarkers reading under the shared DataObject lock.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.GraphUI;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Drawing;
using System.Windows.Forms;

using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.CombinedGsm
{
     [System.ComponentModel.DesignerCategory("")]
    public class CGsmZeroSpanResultControl : ResultControl
    {
        /// <summary>
        /// Shared source of marker state, type, function and position for UpdateMarkers; it also
        /// receives X positions the user sets on the graph.
        /// </summary>
        private CGSMMarkerDataHandler m_markerDataHandler = null;

        /// <summary>
        /// Indexed by zero-based marker number; their formatted values become the marker readout
        /// text in UpdateMarkers.
        /// </summary>
        private ITimeParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerYArray;
        /// <summary>
        /// Holds the graph's one-based marker number, written as-is when the graph selection
        /// changes and read back in UpdateMarkers.
        /// </summary>
        private IIntParameter m_selectedMarker;

        private IDoubleParameter m_centerFreq;
        private IDoubleParameter m_rbw;
        private IDoubleParameter m_vbw;
        private IDoubleParameter m_sweepTime;
        private IIntParameter m_sweepPoints;
        private IDoubleParameter m_refValue;
        private IDoubleParameter m_scalePerDiv;
        /// <summary>
        /// Its boolean value decides whether the graph's dirty-marker indicator is visible.
        /// </summary>
        private IBooleanParameter m_dirtyMarker;
        private IListParameterArray m_zeroSpanTrace;
        /// <summary>
        /// Reusable trace buffer, null until the first UpdateTrace passes it by ref to
        /// ListValueUtil.Copy.
        /// </summary>
        private SpannedArray<float> m_spannedTrace = null;

        public CGsmZeroSpanResultControl(IDataDictionary data, CGSMMarkerDataHandler markerDataHandler)
        {
            InitializeComponent();

            m_markerDataHandler = markerDataHandler;

            // InitializeComponent has already run, so these settings override the designer values,
            // such as IsCustomerMarker, which the designer sets to false.
            m_spectralGraph.IsCustomerMarker = true;

            //Allow for external formatting of the markers
            m_spectralGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            // With external formatting on, the readout shows the strings UpdateMarkers builds from
            // the head, the tail and the parameter arrays.
            m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            //Update annotation display - copied from IQ annotation
            m_spectralGraph.Annotation.UseCF = true;
            m_spectralGraph.RefOffset.Visible = false;
            m_spectralGraph.Annotation.XAxis.FreqOffset.Visible = false;
            m_spectralGraph.YCenter.Visible = false;
            m_spectralGraph.DirtyMarker.TextColor = Color.Yellow;

            // These handlers carry user interaction on the graph back into the handler and the
            // parameters, the reverse of UpdateMarkers.
            m_spectralGraph.SelectMarkerXChanged += new EventHandler(m_spectralGraph_SelectMarkerXChanged);
            m_spectralGraph.SelectMarkerNumChanged += new EventHandler(m_spectralGraph_SelectMarkerNumChanged);

            //Get the IData parameters from the IDataDictionary
            m_markerXArray = data.SafeGet<ITimeParameterArray>("MarkerXValue");
            m_markerYArray = data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");

            // Each of these parameters has a matching change handler registered below that pushes
            // its value into the graph.
            m_centerFreq = data.SafeGet<IDoubleParameter>("Center Frequency");
            m_rbw = data.SafeGet<IDoubleParameter>("Resolution Band Width");
            m_vbw = data.SafeGet<IDoubleParameter>("Video Bandwidth");
            m_sweepTime = data.SafeGet<IDoubleParameter>("Sweep Time");
            m_sweepPoints = data.SafeGet<IIntParameter>("Sweep Points");
            m_refValue = data.SafeGet<IDoubleParameter>("ZeroSpanRefValue");
            m_scalePerDiv = data.SafeGet<IDoubleParameter>("ZeroSpanScalePerDiv");
            m_dirtyMarker = data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_zeroSpanTrace = data.SafeGet<IListParameterArray>("ZeroSpanTrace");

            EventConnectionManager.Add(m_centerFreq, CenterFreq_ValueChanged);
            EventConnectionManager.Add(m_rbw, Rbw_ValueChanged);
            EventConnectionManager.Add(m_vbw, Vbw_ValueChanged);
            EventConnectionManager.Add(m_sweepTime, SweepTime_ValueChanged);
            // The reference level and scale both feed one Y-range computation, so both share a
            // single handler.
            EventConnectionManager.Add(m_refValue, YRangeParameters_ValueCanged);
            EventConnectionManager.Add(m_scalePerDiv, YRangeParameters_ValueCanged);
            EventConnectionManager.Add(m_dirtyMarker, DirtyMarker_ValueChanged);

            DefaultGraph = m_spectralGraph;
        }

        protected override void Activate()
        {
            base.Activate();

            // The handlers ignore sender and args, so calling them with null pushes every current
            // value into the graph even if no change event fired.
            CenterFreq_ValueChanged(null, EventArgs.Empty);
            SweepTime_ValueChanged(null, EventArgs.Empty);
            Rbw_ValueChanged(null, EventArgs.Empty);
            Vbw_ValueChanged(null, EventArgs.Empty);
            YRangeParameters_ValueCanged(null, EventArgs.Empty);
            DirtyMarker_ValueChanged(null, EventArgs.Empty);
        }

        void m_spectralGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // The graph numbers markers from 1 and the handler from 0; selecting marker 3 and
            // dragging it writes to handler index 2.
            m_markerDataHandler.SetMarkerAbsXPosition(m_spectralGraph.SelectedMarker - 1, m_spectralGraph.SelectedMarkerData.X);
        }

        void m_spectralGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_spectralGraph.SelectedMarker;
        }

        private void CenterFreq_ValueChanged(object sender, EventArgs args)
        {
            // The body runs later on the UI thread, so it reads the center frequency value current
            // at that time rather than when the event fired.
            ControlsHelper.SafeBeginInvoke(this, () => 
            {
                // Since ZeroSpan now outputs actual scpi trigger time, use CF to set StartStopFreq instead of channel set up. 
                m_spectralGraph.StartStopFreq = new double[] { m_centerFreq.Value, m_centerFreq.Value };
            });
        }

        private void Rbw_ValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, () => m_spectralGraph.Rbw = m_rbw.Value);
        }

        private void Vbw_ValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, () => m_spectralGraph.Vbw = m_vbw.Value);
        }

        private void SweepTime_ValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, () => m_spectralGraph.SweepTime = m_sweepTime.Value);
        }

        private void YRangeParameters_ValueCanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The range covers ten divisions below the reference level: reference 0 with 10
                // per division gives min -100 and max 0.
                double min = m_refValue.Value - m_scalePerDiv.Value * 10;
                double max = m_refValue.Value;

                m_spectralGraph.SetUpYRange(min, max);
                m_spectralGraph.YRef.Value = m_refValue.Value;
            });
        }

        private void DirtyMarker_ValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_spectralGraph.DirtyMarker.Visible = m_dirtyMarker.Value;
            });
        }

        public void UpdateMarkers()
        {
            // The shared DataObject lock is held while handler state and parameter arrays are
            // read. A thrown exception still releases it, but skips the Invalidate below.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                m_spectralGraph.SelectedMarker = m_selectedMarker.Value;

                // Display the markers on the display
                for (int markerNum = 0; markerNum < 12; markerNum++)
                {
                    // Markers 0 to 11 are visited every call, and each marker the handler reports
                    // off is set to mode Off so stale markers disappear.
                    if (m_markerDataHandler.GetMarkerState(markerNum) == true)
                    {
                        //update the mode (normal or delta)
                        if (m_markerDataHandler.GetMarkerType(markerNum) == MarkerDepInfos.MarkerType.Marker)
                            m_spectralGraph.Markers[markerNum].Mode = Graph.MarkerMode.Marker;
                        else if (m_markerDataHandler.GetMarkerType(markerNum) == MarkerDepInfos.MarkerType.Delta)
                        {
                            // The reference marker number is set before switching to Delta mode,
                            // so the delta is measured against the right marker.
                            m_spectralGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
                            m_spectralGraph.Markers[markerNum].Mode = Graph.MarkerMode.Delta;
                        }

                        //update the wing
                        if (m_markerDataHandler.GetMarkerFunctionType(markerNum) == MarkerFunctionType.Off)
                            m_spectralGraph.Markers[markerNum].WidthVisible = false;
                        else if (m_markerDataHandler.GetMarkerFunctionType(markerNum) == MarkerFunctionType.Noise)
                        {
                            // Noise shows the band wing at partial height; BandPower and
                            // BandDensity below draw it full height. All three take their width
                            // from the handler's band span.
                            m_spectralGraph.Markers[markerNum].WidthVisible = true;
                            m_spectralGraph.Markers[markerNum].WingFullHeight = false;
                            m_spectralGraph.Markers[markerNum].Width = m_markerDataHandler.GetBandSpan(markerNum);
                        }
                        else if (m_markerDataHandler.GetMarkerFunctionType(markerNum) == MarkerFunctionType.BandPower)
                        {
                            m_spectralGraph.Markers[markerNum].WidthVisible = true;
                            m_spectralGraph.Markers[markerNum].WingFullHeight = true;
                            m_spectralGraph.Markers[markerNum].Width = m_markerDataHandler.GetBandSpan(markerNum);
                        }
                        else if (m_markerDataHandler.GetMarkerFunctionType(markerNum) == MarkerFunctionType.BandDensity)
                        {
                            m_spectralGraph.Markers[markerNum].WidthVisible = true;
                            m_spectralGraph.Markers[markerNum].WingFullHeight = true;
                            m_spectralGraph.Markers[markerNum].Width = m_markerDataHandler.GetBandSpan(markerNum);
                        }

                        else
                            throw new Exception("MonitorSpec MarkerHandler: Unsupported Marker Function Type is specified");

                        //update the marker position
                        m_spectralGraph.Markers[markerNum].X = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        // Positions are absolute values from the handler, and each marker is then
                        // attached to trace 0, the only trace UpdateTrace fills.
                        m_spectralGraph.Markers[markerNum].Y = m_markerDataHandler.GetMarkerAbsYPosition(markerNum);

                        //Attach the marker to the trace
                        m_spectralGraph.Markers[markerNum].TraceData = m_spectralGraph.Traces[0];
                    }
                    else
                        m_spectralGraph.Markers[markerNum].Mode = Graph.MarkerMode.Off;
                }

                // Populate the Marker Info area
                if (m_markerDataHandler.IsAnyMarkerOn == true)
                {
                    // GetSelectedMarker is one-based, so it is reduced to index the handler and
                    // the X and Y arrays.
                    int selectedMarkerNum = m_markerDataHandler.GetSelectedMarker() - 1;

                    // Make the head string
                    string headStr = "";
                    if (m_markerDataHandler.GetMarkerType(selectedMarkerNum) == MarkerDepInfos.MarkerType.Marker)
                    {
                        // Index 2 gives "Mkr3 "; a Delta marker below gives "ΔMkr3 ".
                        headStr = "Mkr" + (selectedMarkerNum + 1).ToString() + " ";
                    }
                    else if (m_markerDataHandler.GetMarkerType(selectedMarkerNum) == MarkerDepInfos.MarkerType.Delta)
                    {
                        headStr = "ΔMkr" + (selectedMarkerNum + 1).ToString() + " ";
                    }

                    // Make the tail string
                    string tailStr = "";
                    // Off leaves the tail empty, any unknown function type throws as the loop
                    // above does, and the three band functions add their label.
                    if (m_markerDataHandler.GetMarkerFunctionType(selectedMarkerNum) == MarkerFunctionType.Noise)
                        tailStr = "Noise ";
                    else if (m_markerDataHandler.GetMarkerFunctionType(selectedMarkerNum) == MarkerFunctionType.BandPower)
                        tailStr = "Band Power ";
                    else if (m_markerDataHandler.GetMarkerFunctionType(selectedMarkerNum) == MarkerFunctionType.BandDensity)
                        tailStr = "Band Density ";
                    else if (m_markerDataHandler.GetMarkerFunctionType(selectedMarkerNum) == MarkerFunctionType.Off)
                    {
                    }
                    else
                        throw new Exception("MonitorSpec MarkerHandler: Unsupported Marker Function Type is specified");

                    // The first readout line is the head plus the formatted X, and the second is
                    // the tail plus the formatted Y, for example "Band Power " and then the Y
                    // text.
                    m_spectralGraph.MarkerReadOut.FirstLineText.FormatedString = headStr + m_markerXArray[selectedMarkerNum].FormattedValue;
                    m_spectralGraph.MarkerReadOut.SecondLineText.FormatedString = tailStr + m_markerYArray[selectedMarkerNum].FormattedValue;
                }
            }

            // The redraw is requested after the lock is released, covering both the marker and the
            // readout changes.
            m_spectralGraph.Invalidate(false);
        }

        public void UpdateTrace()
        {
            // Only the first list entry is used. A null or empty entry leaves the previous trace
            // on screen.
            if (m_zeroSpanTrace[0] != null && m_zeroSpanTrace[0].Value.Length > 0)
            {
                // The copy goes into the reused buffer, so the graph does not hold the parameter's
                // own array.
                ListValueUtil.Copy(m_zeroSpanTrace[0].Value, ref m_spannedTrace);

                // X starts at 0 and steps by sweep time over points minus one, so the last point
                // lands at the sweep time: a 0.001 s sweep of 1001 points gives a 1e-6 s step.
                m_spectralGraph.Traces[0].Update(0.0, m_sweepTime.Value / (m_sweepPoints.Value - 1), 
                                                 m_spannedTrace, m_sweepPoints.Value, 
                                                 m_sweepPoints.Value);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer-managed container, disposed with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The single graph control that every handler and update method writes to.
        /// </summary>
        private Agilent.SA.Spectrum.SpectralGraph m_spectralGraph;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_spectralGraph = new Agilent.SA.Spectrum.SpectralGraph();
            this.SuspendLayout();
            // 
            // m_spectralGraph
            // 
            this.m_spectralGraph.AllowDrop = true;
            this.m_spectralGraph.AnnIsLinesTopAuto = true;
            this.m_spectralGraph.AnnotationOn = true;
            this.m_spectralGraph.AnnXColor = System.Drawing.Color.White;
            this.m_spectralGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_spectralGraph.AnnXTitle = "";
            this.m_spectralGraph.AnnXVisible = false;
            this.m_spectralGraph.AnnXYIsForeColor = true;
            this.m_spectralGraph.AnnYColor = System.Drawing.Color.White;
            this.m_spectralGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_spectralGraph.AnnYTitle = "";
            this.m_spectralGraph.AnnYVisible = false;
            this.m_spectralGraph.Attenuation = 0D;
            this.m_spectralGraph.BackColor = System.Drawing.Color.Black;
            this.m_spectralGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_spectralGraph.DataAsStrings = new string[] {
        ""};
            this.m_spectralGraph.DataCount = 18;
            this.m_spectralGraph.DataXUnit = "";
            this.m_spectralGraph.DataYUnit = "";
            this.m_spectralGraph.DebugMask = 0;
            this.m_spectralGraph.DebugName = "";
            this.m_spectralGraph.DirtyMarkerFont = null;
            this.m_spectralGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_spectralGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_spectralGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.None;
            this.m_spectralGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_spectralGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_spectralGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_spectralGraph.DrawLineWidth = 0F;
            this.m_spectralGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.None;
            this.m_spectralGraph.DrawShapeSize = 180;
            this.m_spectralGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.None;
            this.m_spectralGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_spectralGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.StateInverseTriangleHollow;
            this.m_spectralGraph.DrawSymPilotSize = 15F;
            this.m_spectralGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.StateInverseTriangleHollow;
            this.m_spectralGraph.DrawSymStateSize = 15F;
            this.m_spectralGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            this.m_spectralGraph.GraticuleOn = true;
            this.m_spectralGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_spectralGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_spectralGraph.GridBorderLineWidth = 2F;
            this.m_spectralGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_spectralGraph.GridColor = System.Drawing.Color.Gray;
            this.m_spectralGraph.GridLineWidth = 1F;
            this.m_spectralGraph.GridText = new string[] {
        ""};
            this.m_spectralGraph.GridVisible = true;
            this.m_spectralGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_spectralGraph.GridXMaxDecades = 10;
            this.m_spectralGraph.GridXTicks = ((short)(10));
            this.m_spectralGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_spectralGraph.GridYTicks = ((short)(10));
            this.m_spectralGraph.IsChanged = false;
            this.m_spectralGraph.IsCustomerMarker = false;
            this.m_spectralGraph.IsKeyTranslateEnable = false;
            this.m_spectralGraph.IsRefreshOnChanged = true;
            this.m_spectralGraph.Location = new System.Drawing.Point(0, 0);
            this.m_spectralGraph.MkrColor = System.Drawing.Color.Red;
            this.m_spectralGraph.MkrIsOnDataPoint = true;
            this.m_spectralGraph.MkrsCount = 0;
            this.m_spectralGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.NormalMarker;
            this.m_spectralGraph.MkrsIsCustom = true;
            this.m_spectralGraph.MkrVisible = false;
            this.m_spectralGraph.Name = "m_spectralGraph";
            this.m_spectralGraph.NumHDisplayLines = 2;
            this.m_spectralGraph.NumOfTraces = 18;
            this.m_spectralGraph.NumPoints = 0;
            this.m_spectralGraph.Rbw = 0D;
            this.m_spectralGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_spectralGraph.SclXDataMax = 10000000D;
            this.m_spectralGraph.SclXDataMin = 1000000D;
            this.m_spectralGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Bottom;
            this.m_spectralGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_spectralGraph.SclYMax = 0D;
            this.m_spectralGraph.SclYMin = -120D;
            this.m_spectralGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Left;
            this.m_spectralGraph.SelectedMarker = 1;
            this.m_spectralGraph.SelectedTrace = 1;
            this.m_spectralGraph.Size = new System.Drawing.Size(150, 150);
            this.m_spectralGraph.StartFreq = 0D;
            this.m_spectralGraph.StopFreq = 0D;
            this.m_spectralGraph.SweepTime = 0D;
            this.m_spectralGraph.TabIndex = 1;
            this.m_spectralGraph.Text = "spectralGraph1";
            this.m_spectralGraph.Title = "";
            this.m_spectralGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_spectralGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_spectralGraph.Vbw = 0D;
            this.m_spectralGraph.XScale = Agilent.SA.Graph.ScaleType.LOG;
            this.m_spectralGraph.YScale = Agilent.SA.Graph.ScaleType.dBm;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Watt;
            this.m_spectralGraph.YUnitConversion = unitConversion1;
            // 
            // CGsmZeroSpanResultControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_spectralGraph);
            this.Name = "CGsmZeroSpanResultControl";
            this.Controls.SetChildIndex(this.m_spectralGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
