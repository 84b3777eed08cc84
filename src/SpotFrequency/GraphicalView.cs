/*
 * Lays out three result panes for the measurement: a trace graph on the left, a signal-track graph
 * on the right and numeric readouts at the bottom. Each pane is filled from parameters that the
 * constructor looks up once in the measurement's data dictionary. Changes to signal tracking, the
 * delta-frequency Y reference and scale, and the dirty marker are handled on the UI thread through
 * ControlsHelper.SafeBeginInvoke. Those handlers resize the right pane, rescale its Y axis or show
 * and hide dirty markers. DrawResults pushes current values into the panes, and ReleaseResources
 * clears traces and blanks the numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.GpsaAppCommon;
using Agilent.SA.GpsaTypes;
using Keysight.SA.Data;
using Agilent.SA.Graph.Common;
using Agilent.SA.Graph.DrawEngine;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.SpotFrequency
{
    using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;
    [DesignerCategory("")]   //supress code generation for designer
    public class GraphicalView : DualVertHorzResultView
    {
        private GraphicalResultControl m_graphicalResultControl;
        private ScalarResultControl m_scalarResultControl;
        private SignalTrackResultControl m_signalTrackResultControl;
        public event EventHandler CurrentWindowChanged;
        private IListParameter m_resultTrace;
        private IListParameter m_resultTraceAvg;
        private IListParameter m_resultDeltaTrace;
        private IDoubleParameter m_ssbResult;
        private IDoubleParameter m_ssbAvgResult;
        private IDoubleParameter m_carrierPower;
        private IDoubleParameter m_spotOffset;
        private IDoubleParameter m_carrierFreq;
        private IDoubleParameter m_initialFreq;
        private IDoubleParameter m_deltaFreq;
        private IBooleanParameter m_signalTracking;
        private IDoubleParameter m_deltaFreqYRef;
        private IDoubleParameter m_deltaFreqYScalePerDiv;
        private IBooleanParameter m_dirtyMarker;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Fixed 101-point buffer reused for the signal-track trace, matching the 1 to 101 X labels
        /// set in the constructor; DrawResults copies the delta trace into it starting at index 0.
        /// </summary>
        private double[] m_deltaTrace = new double[101];

        public GraphicalView(IMeasurement meas)
        {
            InitializeComponent();
            m_graphicalResultControl = new GraphicalResultControl(meas.DataDictionary);
            m_scalarResultControl = new ScalarResultControl();
            m_signalTrackResultControl = new SignalTrackResultControl();

            // The left, right and bottom slots of the base layout take the graph, the signal-track
            // graph and the numeric readouts respectively.
            LeftResult = m_graphicalResultControl;  //yes, assign in constructor
            RightResult = m_signalTrackResultControl;
            BottomResult = m_scalarResultControl;

            // Set the default view that one comes up to:
            CurrentWindow = m_graphicalResultControl;

            // Parameters are fetched once and kept; the handlers and DrawResults read their Value
            // at call time rather than querying the dictionary again.
            m_resultTrace = (IListParameter)meas.DataDictionary[NameStrings.ResultTrace];
            m_resultTraceAvg = (IListParameter)meas.DataDictionary[NameStrings.ResultAvgTrace];
            m_resultDeltaTrace = (IListParameter)meas.DataDictionary[NameStrings.ResultDeltaTrace];
            m_ssbResult = (IDoubleParameter)meas.DataDictionary[NameStrings.SsbResult];
            m_ssbAvgResult = (IDoubleParameter)meas.DataDictionary[NameStrings.SsbAvgResult];
            m_spotOffset = (IDoubleParameter)meas.DataDictionary[NameStrings.SpotOffset];
            m_carrierFreq = (IDoubleParameter)meas.DataDictionary["Center Frequency"];
            m_carrierPower = (IDoubleParameter)meas.DataDictionary[NameStrings.CarrierPower];
            m_initialFreq = (IDoubleParameter)meas.DataDictionary[NameStrings.InitialFrequency];
            m_deltaFreq = (IDoubleParameter)meas.DataDictionary[NameStrings.DeltaFrequency];
            m_signalTracking = (IBooleanParameter)meas.DataDictionary["SignalTracking"];
            m_deltaFreqYRef = (IDoubleParameter)meas.DataDictionary[NameStrings.FreqDeltaYRefValue];
            m_deltaFreqYScalePerDiv = (IDoubleParameter)meas.DataDictionary[NameStrings.FreqDeltaScalePerDiv];
            m_dirtyMarker = (IBooleanParameter)meas.DataDictionary["DirtyMarker"];
            EventConnectionManager.Add(m_signalTracking, CarrierTracking_ValueChanged);
            // Y reference and scale per division share one handler, because a change to either
            // alters the same Y range.
            EventConnectionManager.Add(m_deltaFreqYRef, DeltaFreqWindowEventHandler);
            EventConnectionManager.Add(m_deltaFreqYScalePerDiv, DeltaFreqWindowEventHandler);
            EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
            // The X range 0 to 100 spans the 101 buffer points, while the edge labels read 1 and
            // 101, so points are numbered from one.
            m_signalTrackResultControl.GraphControl.SetUpXRange(0, 100);
            m_signalTrackResultControl.GraphControl.XLeftText.Value = 1;
            m_signalTrackResultControl.GraphControl.XRightText.Value = 101;
            m_signalTrackResultControl.GraphControl.YCenter.Visible = false;
            // The reference label shows the string that DeltaFreqWindowEventHandler copies from
            // the parameter's formatted value.
            m_signalTrackResultControl.GraphControl.YRef.UseExternalFormat = true;
        }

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        /// <summary>
        /// Sizes the right pane only once the window handle exists. It uses half the client width
        /// when tracking and zero otherwise, and skips the resize when the width already matches.
        /// For example, a client width of 801 gives Math.Round(400.5), which rounds to even and
        /// yields 400, and a height of 600 gives 400.
        /// </summary>
        public void PrepareResources()
        {
            if (IsHandleCreated)
            {
                int width = 0;
                if (m_signalTracking.Value)
                {
                    width = (int)Math.Round(ClientRectangle.Width * 0.5);
                }
                else
                {

                    width = 0;
                }
                if (this._rightView.Width != width)
                {
                    // Setting the 67 percent proportion keeps the layout consistent with the
                    // two-thirds height passed to the docking manager.
                    YProportion = WindowYProportion.Percentage67;
                    _dockingManager.SetControlSize(this._rightView, new Size(width, ClientRectangle.Height * 2 / 3));
                }
            }
        }
        /// <summary>
        /// Applies the current Y reference and scale as soon as the view becomes active, instead of
        /// waiting for one of those parameters to change.
        /// </summary>
        protected override void Activate()
        {
            this.DeltaFreqWindowEventHandler(this, EventArgs.Empty);
        }
        /// <summary>
        /// Clears the graph traces and blanks the readouts: NaN for the numeric values and "---"
        /// for the preformatted ones. The bottom pane is then repainted.
        /// </summary>
        public void ReleaseResources()
        {
            m_graphicalResultControl.ReleaseResources();
            m_signalTrackResultControl.GraphControl.Traces.ReleaseResources();
            m_scalarResultControl.ScalarResultsGraph.CarrierPowerValue.Value = Double.NaN;
            m_scalarResultControl.ScalarResultsGraph.SsbValue.Value = Double.NaN;
            m_scalarResultControl.ScalarResultsGraph.SsbAvgValue.Value = Double.NaN;
            m_scalarResultControl.ScalarResultsGraph.SpotOffsetValue.FormatedString = "---";
            m_scalarResultControl.ScalarResultsGraph.CarrierFreqValue.FormatedString = "---";
            m_scalarResultControl.ScalarResultsGraph.Invalidate(false);
        }

        /// <summary>
        /// When tracking is off the right pane has zero width, so landing on it triggers a second
        /// advance to skip it. Listeners are notified only after the final window is chosen.
        /// </summary>
        protected override void DoNextWindow()
        {
            base.DoNextWindow();
            if (!m_signalTracking.Value && this.CurrentWindow.Equals(m_signalTrackResultControl))
                base.DoNextWindow();
            if (CurrentWindowChanged != null)
            {
                CurrentWindowChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Unlike PrepareResources, this truncates the half width rather than rounding it and
        /// always resizes. Turning tracking off while the signal-track pane is current first moves
        /// to the next window through the base method, so CurrentWindowChanged is not raised here.
        /// </summary>
        private void CarrierTracking_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                double width = 0;
                if (m_signalTracking.Value)
                {
                    width = ClientRectangle.Width * 0.5;
                }
                else
                {
                    width = 0;
                    if (this.CurrentWindow.Equals(m_signalTrackResultControl))
                        base.DoNextWindow();
                }
                _dockingManager.SetControlSize(_rightView, new Size((int)width, ClientRectangle.Height * 2 / 3));
                // The numeric readouts also switch mode, so they follow the tracking state along
                // with the pane size.
                m_scalarResultControl.ScalarResultsGraph.CarrierTrackingMode = m_signalTracking.Value;
                m_scalarResultControl.ScalarResultsGraph.Invalidate(false);
            });

        }
        /// <summary>
        /// The Y range spans ten divisions centred on the reference. For example, a reference of
        /// -50 with 10 per division gives -100 to 0.
        /// </summary>
        private void DeltaFreqWindowEventHandler(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                double ylower = m_deltaFreqYRef.Value - m_deltaFreqYScalePerDiv.Value * 5;
                double yupper = m_deltaFreqYRef.Value + m_deltaFreqYScalePerDiv.Value * 5;
                //Update signal track ref value
                m_signalTrackResultControl.GraphControl.YRef.FormatedString = m_deltaFreqYRef.FormattedValue;
                m_signalTrackResultControl.GraphControl.SetUpYRange(ylower, yupper);
            });
        }
        /// <summary>
        /// Mirrors the dirty marker flag onto all three panes and repaints each one, so they never
        /// disagree.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_scalarResultControl.ScalarResultsGraph.DirtyMarker.Visible = m_dirtyMarker.Value;
                m_signalTrackResultControl.GraphControl.DirtyMarker.Visible = m_dirtyMarker.Value;
                m_graphicalResultControl.GraphControl.DirtyMarker.Visible = m_dirtyMarker.Value;
                m_scalarResultControl.ScalarResultsGraph.Invalidate(false);
                m_signalTrackResultControl.GraphControl.Refresh(RefreshType.RefreshAll
                                                                | RefreshType.CleanBackAndTraces);
                m_graphicalResultControl.GraphControl.Refresh(RefreshType.RefreshAll | RefreshType.CleanBackAndTraces);

            });
        }

        /// <summary>
        /// Nothing is updated while the result trace is empty, so the panes keep whatever they last
        /// showed.
        /// </summary>
        public void DrawResults()
        {

            if (m_resultTrace.Value.Length != 0)
            {
                m_graphicalResultControl.DrawResults();
                m_scalarResultControl.ScalarResultsGraph.CarrierPowerValue.Value = m_carrierPower.Value;
                m_scalarResultControl.ScalarResultsGraph.SsbValue.Value = m_ssbResult.Value;
                m_scalarResultControl.ScalarResultsGraph.SsbAvgValue.Value = m_ssbAvgResult.Value;
                m_scalarResultControl.ScalarResultsGraph.SpotOffsetValue.FormatedString = m_spotOffset.FormattedValue;
                m_scalarResultControl.ScalarResultsGraph.CarrierFreqValue.FormatedString = m_carrierFreq.FormattedValue;
                // The signal-track trace and the initial and delta frequency readouts are
                // refreshed only while tracking is on; otherwise they keep their earlier contents.
                if (m_signalTracking.Value)
                {
                    m_resultDeltaTrace.Value.CopyTo(m_deltaTrace, 0);
                    m_signalTrackResultControl.GraphControl.Traces[0].Update(0, 1, m_deltaTrace, m_deltaTrace.Length, m_deltaTrace.Length);
                    m_signalTrackResultControl.GraphControl.Refresh(RefreshType.RefreshAll
                                                                | RefreshType.CleanBackAndTraces);
                    m_scalarResultControl.ScalarResultsGraph.CarrierFreqInitialValue.FormatedString = m_initialFreq.FormattedValue;
                    m_scalarResultControl.ScalarResultsGraph.DeltaFreqValue.FormatedString = m_deltaFreq.FormattedValue;
                }
                m_scalarResultControl.ScalarResultsGraph.Invalidate(false);
            }
        }
    }

}
