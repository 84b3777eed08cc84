/*
 * Displays histogram results by drawing them with its own renderer whenever the display raises its
 * draw-before-data event. The constructor builds the renderer and a state bridge over the
 * measurement's data dictionary, then sets up the graph and the event subscriptions. The bridge's
 * repaint and palette events are posted onto the display thread. When the results adapter reports
 * new data, the current "RtsaResults" object is taken from the dictionary and handed to the
 * renderer, and each draw callback paints it into the graticule area. A one-second timer copies
 * m_updates into a "RtsaDisplayUpdates" entry in the dictionary.
 */
using System;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using GPSAEngine;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SAApps.RSA.MeasureSpectrum;

namespace Agilent.SA.Measurements.Rtsa
{
    /// <summary>
    /// This class displays the results for histogram
    /// </summary>
    [DesignerCategory("")]
    public class HistogramResultControl : SweptMeasResultControl
    {
        #region Private members

        /// <summary>
        /// Owned by this control: it is disposed and set to null in Dispose.
        /// </summary>
        private HistogramRenderer m_render;
        private HistogramRendererStateBridge m_stateBridge;
        /// <summary>
        /// Guards the DrawBeforeData subscription so that a second InitializeEvents without an
        /// UnInitializeEvents in between does not attach DrawCallback twice; UnInitializeEvents
        /// clears it.
        /// </summary>
        private bool m_hooked;
        /// <summary>
        /// Copied into the dictionary's update info on every timer tick, and reset to zero on each
        /// InitializeEvents.
        /// </summary>
        private int m_updates;
        /// <summary>
        /// A new timer is created on each InitializeEvents and is stopped and disposed in
        /// UnInitializeEvents; its Elapsed handler runs on a thread-pool thread, not on the UI
        /// thread.
        /// </summary>
        private System.Timers.Timer m_diagTimer;

        #endregion

        /// <summary>
        /// Constructor class for <see cref="HistogramResultControl"/>
        /// </summary>
        /// <param name="theMeas">Measurement object</param>
        public HistogramResultControl(IMeasurement theMeas)
            : base(theMeas, GpsaViewType.ScalarPac, new HistogramDisplay(GetInitialNumTraces(theMeas.DataDictionary)))
        {
            // create object that handles all our spectrum drawing
            m_render = new HistogramRenderer();
            // Must follow the renderer's creation, because the bridge is built around that
            // renderer.
            m_stateBridge = new HistogramRendererStateBridge(theMeas.DataDictionary, m_render);

            // InitializeGraph reads the renderer's palette and InitializeEvents subscribes to the
            // bridge, so both need the objects created above.
            InitializeDataObject();
            InitializeGraph();
            InitializeEventConnections();
            InitializeEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_render.Dispose();
                m_render = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Static because it runs as an argument to the base constructor, before the instance
        /// exists; it returns 1 when there is no dictionary, otherwise the value stored under
        /// NUM_TRACES.
        /// </summary>
        private static int GetInitialNumTraces(IDataDictionary data)
        {
            int initialNumTraces = 1;
            if (data != null)
            {
                initialNumTraces = (int)data["NUM_TRACES"];
            }
            return initialNumTraces;
        }
        #region DataReference methods

        private void InitializeDataObject()
        {
        }

        #endregion

        #region private void InitializeEventConnections()
        private void InitializeEventConnections()
        {
        }
        #endregion

        #region private void InitializeEvents()
        protected override void InitializeEvents()
        {
            if (!m_hooked)
            {
                m_gpsaDisplay.DrawBeforeData += new GTCDrawEngineAdapter.DrawBeforeDataEventHandler(DrawCallback);
                m_hooked = true;
            }
            // Unlike DrawBeforeData, these bridge subscriptions are not guarded by m_hooked.
            m_stateBridge.RepaintRequest += new EventHandler(RepaintRequest);
            m_stateBridge.PaletteChanged += new HistogramRendererStateBridge.ColorArrayEventHandler(PaletteChanged);
            m_stateBridge.ConnectEvents();
            m_sweptMeasResultData.ResultsAdapter.ResultDataUpdated += TraceResultsUpdated;
            m_updates = 0;
            // With AutoReset set to true, the timer fires every 1000 ms until it is stopped.
            m_diagTimer = new System.Timers.Timer(1000) {AutoReset = true};
            m_diagTimer.Elapsed += (sender, args) =>
            {
                if (m_data != null)
                {
                    // The entry is created on the first tick if it is absent, then read back, and
                    // its updates field is overwritten on every tick.
                    if (!m_data.Contains("RtsaDisplayUpdates"))
                        m_data["RtsaDisplayUpdates"] = new RtsaMeasurement.UpdateInfo();
                    var updateInfo = m_data.SafeGet<RtsaMeasurement.UpdateInfo>("RtsaDisplayUpdates");
                    updateInfo.updates = m_updates;
                }
            };
            m_diagTimer.Start();
            base.InitializeEvents();
        }
        #endregion InitializeEvents()

        #region private void UnInitializeEvents()
        protected override void UnInitializeEvents()
        {
            // The timer is stopped and released first, then set to null so that a second call
            // skips this block.
            if (m_diagTimer != null)
            {
                m_diagTimer.Stop();
                m_diagTimer.Dispose();
                m_diagTimer = null;
            }

            m_stateBridge.RepaintRequest -= RepaintRequest;
            m_stateBridge.PaletteChanged -= PaletteChanged;
            m_gpsaDisplay.DrawBeforeData -= DrawCallback;
            m_sweptMeasResultData.ResultsAdapter.ResultDataUpdated -= TraceResultsUpdated;
            // Cleared so that the next InitializeEvents attaches DrawCallback again.
            m_hooked = false;
            m_stateBridge.DisconnectEvents();
            base.UnInitializeEvents();
        }
        #endregion UnInitializeEvents()

        #region private void InitializeGraph()
        /// <summary>initializes graph and display properties here</summary>
        private void InitializeGraph()
        {
            // initialize to this color array so if it gets used before the controller
            // reads it, the colors will look like something
            PaletteChanged(m_render.PaletteGenerator.Palette.Colors);
            // Initialize display to Normal View
            SetNumTraceList(1);
            // The base constructor was given a HistogramDisplay, so a failed cast means the
            // display is of another type; release builds throw here instead of going on.
            var histogramDisplay = m_gpsaDisplay as HistogramDisplay;
            AssertUtil.DebugAssert("HistogramDisplay should not be null at InitializeGraph()", histogramDisplay != null);
            if (histogramDisplay == null)
            {
                throw new ApplicationException("HistDisplay == null");
            }
            histogramDisplay.IsWhiteTrace = true;

            // Switches to user painting with double buffering, so that drawing is done through the
            // paint path.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
        }
        #endregion InitializeGraph()

        #region private void PaletteChanged(Color[] newPalette)
        /// <summary>
        /// The color bar update is posted asynchronously to the display thread, so the bar changes
        /// after this method returns.
        /// </summary>
        private void PaletteChanged(Color[] newPalette)
        {
            Display.SafeBeginInvoke(delegate
            {
                m_gpsaDisplay.UpdateLeftColorBarColors(newPalette);
            });
        }
        #endregion PaletteChanged

        #region private void RepaintRequest(object sender, EventArgs e)
        /// <summary>
        /// On the display thread, tells the renderer to force a paint and marks the display dirty
        /// and in need of a data refresh.
        /// </summary>
        private void RepaintRequest(object sender, EventArgs e)
        {
            Display.SafeBeginInvoke(delegate
            {
                m_render.ForcePaint = true;
                Display.DirtyFlag = true;
                Display.RefreshData = true;
            });
        }
        #endregion private void RepaintRequest(object sender, EventArgs e)

        #region UpdateResultsData method
        /// <summary>
        /// Reads "RtsaResults" from the dictionary on every update; the cast throws if that entry
        /// holds another type.
        /// </summary>
        private void TraceResultsUpdated()
        {
            RtsaResults rtsaResults = (RtsaResults)m_data["RtsaResults"];
            m_render.ResultData = rtsaResults;
            m_render.ResultEditionOverride = rtsaResults.EditionUncleared;
        }

        #endregion UpdateResultsData method
        #region DrawCallback method
        /// <summary>
        /// Draws nothing until the measurement is prepared; the args are cast to DrawTraceEventArgs
        /// to get the Graphics object to paint on.
        /// </summary>
        private void DrawCallback(object sender, EventArgs args)
        {
            var measurement = m_theMeas;
            if (!measurement.IsPrepared) return;

            var realArgs = (DrawTraceEventArgs)args;

            m_render.DrawHistogram(realArgs.Graphics, m_gpsaDisplay.Graticule.DrawArea);
        }

        #endregion DrawCallback method

        #region public void SetNumTraceList(int numTraces)
        /// <summary>
        /// Set the number of traces for the display
        /// </summary>
        /// <param name="numTraces"></param>
        public void SetNumTraceList(int numTraces)
        {
            // Rebuilds the list as indices 0 to numTraces-1, for example 3 gives 0, 1, 2; zero or
            // a negative value leaves the list empty.
            m_gpsaDisplay.TraceList.Clear();
            for (int i = 0; i < numTraces; i++)
                m_gpsaDisplay.TraceList.Add(i);
        }

        #endregion SetNumTraceList

        /// <summary>
        /// The getter returns false and the setter does nothing when the display is not a
        /// HistogramDisplay.
        /// </summary>
        public bool IsWhiteTrace
        {
            get
            {
                var histogramDisplay = m_gpsaDisplay as HistogramDisplay;
                AssertUtil.DebugAssert("HistogramDisplay (get) should not be null", histogramDisplay != null);
                return histogramDisplay != null && histogramDisplay.IsWhiteTrace;
            }

            set
            {
                var histogramDisplay = m_gpsaDisplay as HistogramDisplay;
                AssertUtil.DebugAssert("HistogramDisplay (set) should not be null", histogramDisplay != null);
                if (histogramDisplay == null)
                {
                    return;
                }
                histogramDisplay.IsWhiteTrace = value;
            }
        }
    }
}
