using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.Common.MemoryManager;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Application;
using IParameter = Keysight.SA.Data.IParameter;

// The CodeMark tag appears here so that we don't affect line numbers in the code
// CodeMark begin: Results Namespaces
// CodeMark end

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    // The CodeMark tag appears here so that we don't affect line numbers in the code
    // CodeMark begin: IqSymbolPolarVectorResultControl class head
    /// <summary>
    /// Result control showing the I/Q symbol polar vector graph.
    /// </summary>
    [DesignerCategory("")]
    public partial class IqSymbolPolarVectorResultControl : ResultControl
    {

        private IDataDictionary m_data;

        private const int X_MARGIN_LEFT = 30;

        private const int X_MARGIN_RIGHT = 30;

        private const int Y_MARGIN_TOP = 50;

        private const int Y_MARGIN_BOTTOM = 30;

        public const int DIRTY_MARKER_X_ADJUSMENT = -30;
 
        private SpannedArray<float> m_iSymbolVector;

        private SpannedArray<float> m_qSymbolVector;

        private     SAListParameterArray<float> m_traceArray;

        private IBooleanParameter m_dirtyFlag;

        /// <summary>
        /// Equals Math.Pow(2, 0.5), the divisor used in NormalizeIqTrace.
        /// </summary>
        private     readonly double SQRT2 = Math.Pow(2, 0.5);

        private     IIntParameter m_sresCodeLevel;

        private     IIntParameter m_sresCodeNumber;

        private     IEnumParameter m_sresIqPart;

        private     IIntParameter m_sresMeasInterval;

        private     IIntParameter m_sresModScheme;

        private IEnumParameter<RadioDevice> m_deviceSelection;

        // CodeMark end

        #region Constructor

        public IqSymbolPolarVectorResultControl()
        {
            // The CodeMark tag appears here so that we don't affect line numbers in the code
            // CodeMark begin: constructor and Init
            this.InitializeComponent();
            // The first title is centered on the control width at construction; UpdateGraphTitle
            // replaces it once data arrives.
            this.m_iqPolarGraph.GraphTitleText = new SimpleTextDisplay("I/Q Symb Polar Vector",
                this.Width / 2, 25, 0, 0);
            ((SimpleTextDisplay)this.m_iqPolarGraph.TextUnderGraph).Visible = false;
            // Shifts the stale-data marker 30 pixels left.
            this.m_iqPolarGraph.DirtyMarkerXAdjust = DIRTY_MARKER_X_ADJUSMENT;
            DefaultGraph = m_iqPolarGraph;
            // CodeMark end
        }

        /// <summary>
        /// Store the result dictionary.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="eventConnectionMgr"></param>
        public void InitializeParameters(IDataDictionary data, EventConnectionManager eventConnectionMgr)
        {
            // The CodeMark tag appears here so that we don't affect line numbers in the code
            // CodeMark begin: InitializeParameters
            this.m_data = data;
            // Read before InitializeResultObjects and events are connected, because
            // NormalizeIqTrace depends on it for every trace update.
            this.m_deviceSelection = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            this.InitializeResultObjects();

            // Events are connected last so the dirty-flag handler never runs before m_dirtyFlag is
            // set.
            this.ConnectEventsToMgr(eventConnectionMgr);
            // CodeMark end
        }

        private void InitializeResultObjects()
        {
            // The CodeMark tag appears here so that we don't affect line numbers in the code
            // CodeMark begin: InitializeResultObjects
            this.m_traceArray = this.m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceArray);
            this.m_sresCodeLevel = this.m_data.SafeGet<IIntParameter>(NameStrings.SresCodeLevel);
            this.m_sresCodeNumber = this.m_data.SafeGet<IIntParameter>(NameStrings.SresCodeNumber);
            this.m_sresIqPart = this.m_data.SafeGet<IEnumParameter>(NameStrings.SresIqPart);
            this.m_sresMeasInterval = this.m_data.SafeGet<IIntParameter>(NameStrings.SresMeasInterval);
            this.m_sresModScheme = this.m_data.SafeGet<IIntParameter>(NameStrings.SresModScheme);
            this.m_dirtyFlag = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // CodeMark end
        }

        /// <summary>
        /// Connects the events to manager.
        /// </summary>
        /// <param name="eventConnectionMgr">The event connection manager.</param>
        private void ConnectEventsToMgr(EventConnectionManager eventConnectionMgr)
        {
            // The CodeMark tag appears here so that we don't affect line numbers in the code
            // CodeMark begin: ConnectEventsToMgr
            eventConnectionMgr.Add((IParameter)this.m_dirtyFlag, new EventHandler(this.DirtyFlag_ValueChanged));
            // CodeMark end
        }

        #endregion Constructor

        #region Properties
        /// <summary>
        /// Public accessor for the constellation graph.
        /// </summary>
        public ConstellationGraph IqPolarGraph
        {
            get { return this.m_iqPolarGraph; }
        }
        public SpannedArray<float> ISymbolVector
        {
            get { return this.m_iSymbolVector; }
        }
        public SpannedArray<float> QSymbolVector
        {
            get { return this.m_qSymbolVector; }
        }
        #endregion Properties

        #region Internal Utilities
        /// <summary>
        /// Any device other than BASE takes the mobile path in NormalizeIqTrace.
        /// </summary>
        private bool IsBase()
        {
            if (this.m_deviceSelection.Value == RadioDevice.BASE)
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Normalize trace to 1. For the base station, normalize by the maximum magnitude
        /// of both branches; for the mobile, by the selected I/Q branch.
        /// </summary>
        /// <param name="iTrace"></param>
        /// <param name="qTrace"></param>
        /// <param name="modeScheme"></param>
        private void NormalizeIqTrace(SpannedArray<float> iTrace, SpannedArray<float> qTrace, int modeScheme)
        {
            // The CodeMark tag appears here so that we don't affect line numbers in the code
            // CodeMark begin: NormalizeIqTrace

            float maxMagnitude;

            if (this.IsBase())
            {
                // With modulation scheme 3 the largest I/Q magnitude maps to 1; any other scheme
                // divides it by the square root of 2, so a peak magnitude of 1.414 scales to 1 on
                // each axis instead.
                if (modeScheme == 3)

                {
                    maxMagnitude = Cdma2kCommonUtil.GetMaxMagnitude(iTrace, qTrace);
                }
                else
                {
                    maxMagnitude = (float)(Cdma2kCommonUtil.GetMaxMagnitude(iTrace, qTrace) /
                                        Math.Pow(2, 0.5));
                }
            }
            else
            {
                // for MS, it depends on I/Q branch selection. Only when both branch is selected
                // does it use Max Magnitude of both I and Q branches
                if ((DemodIqBranchType)this.m_sresIqPart.Value == DemodIqBranchType.I)
                {
                    maxMagnitude =  Cdma2kCommonUtil.GetAbsMaximum(iTrace);
                }
                else if ((DemodIqBranchType)this.m_sresIqPart.Value == DemodIqBranchType.Q)
                {
                    maxMagnitude = Cdma2kCommonUtil.GetAbsMaximum(qTrace);
                }
                else
                {
                    maxMagnitude = (float)(Cdma2kCommonUtil.GetMaxMagnitude(iTrace, qTrace) / Math.Pow(2, 0.5));
                }
            }

            // Both vectors are divided by the same value, so the I-to-Q ratio and the phase of
            // each symbol are kept.
            Cdma2kCommonUtil.NormalizeVector(maxMagnitude, iTrace, qTrace);         
            // CodeMark end
        }

        // The CodeMark tag appears here so that we don't affect line numbers in the code
        // CodeMark begin: UpdateGraphTitle
        private void UpdateGraphTitle(int codeLevel, int codeIndex)
        {
            string title = "I/Q Symb Polar Vector: W" + codeLevel.ToString() + "(" + codeIndex.ToString() + ")";
            // The title is placed relative to the graticule origin, 35 pixels left and 25 above,
            // so it moves with the grid instead of the control width used in the constructor.
            this.m_iqPolarGraph.GraphTitleText = new SimpleTextDisplay(title, this.IqPolarGraph.Graticule.Xorig-35,
                this.IqPolarGraph.Graticule.Yorig - 25, 0, 0);
        }
        // CodeMark end

        private void SetTextDisplayString(TextDisplay tx, string text)
        {
            // The CodeMark tag appears here so that we don't affect line numbers in the code
            // CodeMark begin: SetTextDisplayString
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
            // CodeMark end
        }

        #endregion Internal Utilities

        #region Event Handlers
        /// <summary>
        /// Raised off the UI thread; all reads of the trace and graph happen inside the marshalled
        /// delegate, so the trace array is read at run time, not when the event fires.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                 new MethodInvoker(
                     () =>   // Use BeginInvoke to invoke it asynchronously and avoid potential deadlock
                     {
                         // The CodeMark tag appears here so that we don't affect line numbers in the code
                         // CodeMark begin: OnTraceDataUpdate

                         ListValue symbVector = this.m_traceArray[8].Value;
                         // An empty or absent symbol list leaves the previous graph, title and
                         // vectors unchanged.
                         if ((symbVector == null) || (symbVector.Length == 0))
                         {
                             return;
                         }
                         // The title shows the Walsh length, not the level: a code level of 6
                         // gives W64, so code 5 at level 6 reads "W64(5)".
                         this.UpdateGraphTitle((int)Math.Pow(2, this.m_sresCodeLevel.Value), this.m_sresCodeNumber.Value);
                         int modeScheme = this.m_sresModScheme.Value;
                         int measInterval = this.m_sresMeasInterval.Value;

                         int symbolLength = symbVector.Length / 2;
                         if (symbolLength == 0)
                         {
                             return;
                         }

                         // Buffers are reused while the symbol count stays the same and
                         // reallocated only when it changes, so a stable trace size allocates
                         // nothing per update. ReleaseResources nulls them, which this null check
                         // covers.
                         if ((m_iSymbolVector == null) || (m_iSymbolVector.Length != symbolLength))
                         {
                             m_iSymbolVector = new SpannedArray<float>(symbolLength);
                         }
                         if ((m_qSymbolVector == null) || (m_qSymbolVector.Length != symbolLength))
                         {
                             m_qSymbolVector = new SpannedArray<float>(symbolLength);
                         }
                         for (int i = 0; i < symbolLength; i++)
                         {
                             m_iSymbolVector[i] = (float)Convert.ToDouble(symbVector[2 * i]);
                             m_qSymbolVector[i] = (float)Convert.ToDouble(symbVector[2 * i + 1]);
                         }

                         // Normalization scales the vectors in place, so it must run after both
                         // vectors are filled and before they are handed to the trace.
                         this.NormalizeIqTrace(m_iSymbolVector, m_qSymbolVector, modeScheme);

                         // The valid point count is set before the data is copied so the trace
                         // draws exactly symbolLength points and none left from a longer earlier
                         // trace.
                         this.IqPolarGraph.Traces[0].NumValidPoints = symbolLength;
                         this.IqPolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iSymbolVector, m_qSymbolVector, symbolLength);
                         this.IqPolarGraph.Traces[0].On = true;
                         // CodeMark end
                     }));
        }

        /// <summary>
        /// Called when the result control need to be refreshed
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event args.</param>
        public void OnRefresh(object sender, EventArgs e)
        {
            // The CodeMark tag appears here so that we don't affect line numbers in the code
            // CodeMark begin: OnRefresh
            RefreshEventArgs refresh = (RefreshEventArgs)e;
            switch (refresh.RefreshType)
            {
                // Data refresh must come before paint so the paint uses the new trace;
                // TraceRefreshed is raised only after both, so subscribers see the drawn trace.
                // Other refresh types are ignored.
                case "TraceResults":
                    this.m_iqPolarGraph.Refresh(RefreshType.Data);
                    this.m_iqPolarGraph.Refresh(RefreshType.Paint);
                    // The event is read once into the check and the call; a subscriber removed on
                    // another thread between the two could leave a null handler.
                    if (TraceRefreshed != null) // If anything subscribed, invoke it.
                    {
                        TraceRefreshed(this, EventArgs.Empty);
                    }
                    break;
            }
            // CodeMark end
        }

        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
              new MethodInvoker(
                  () =>   // Use BeginInvoke to invoke it asynchronously and avoid potential deadlock
                  {
                      // CodeMark begin: DirtyFlag_ValueChanged

                      this.m_iqPolarGraph.DirtyMarker.Visible = this.m_dirtyFlag.Value;
                      this.m_iqPolarGraph.Invalidate(false);
                      // CodeMark end
                  }));
        }

        #endregion Event Handlers

        public event EventHandler TraceRefreshed;

        #region Child display stuff

        public void PrepareResources()
        {
        }

        /// <summary>
        /// Releases resources unnecessary for maintaining state but enabling quick resumption of measurement.
        /// </summary>
        public void ReleaseResources()
        {
            // The vectors are rebuilt on the next trace update because OnTraceDataUpdate
            // reallocates null buffers.
            this.m_iSymbolVector = null;
            this.m_qSymbolVector = null;
            this.m_iqPolarGraph.Traces.ReleaseResources();
        }
        #endregion Child display stuff
    }
}
