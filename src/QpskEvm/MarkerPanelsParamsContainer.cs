using System;
using System.Collections.Generic;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
using Agilent.SA.UIUtils;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.QpskEvm
{
    /// <summary>
    /// Class that handles the marker softpanels and parameters for the QPSK EVM measurement
    /// </summary>
    public class MarkerPanelsParamsContainer :
        System.ComponentModel.Component
    {
        #region Declarations
        // Parent measurement
        protected QpskEvmMeasurement ParentMeas;
        /// <summary>
        /// Marker readouts and the Marker menu are sent to this container rather than to the
        /// individual graphs.
        /// </summary>
        protected QpskEvmViewContainer ParentDisplay;
        protected PeakSearchHandlerBase PeakSearchHandler;

        /// <summary>
        /// Markers are numbered 1 to 12 on screen and in MarkerDataHandler, but arrays here use
        /// index 0 to 11. Every "- 1" and "+ 1" below converts between the two.
        /// </summary>
        protected const int MARKER_NUM = 12;
        protected MarkerPeakSearchType[] m_TypeOfPeak = new MarkerPeakSearchType[MARKER_NUM];
        /// <summary>
        /// This is the chip step for marker moves: 0.25 with interpolation on, otherwise 1.0.
        /// InitializeXDelta sets it from the "Interpolation" parameter.
        /// </summary>
        protected double m_XDelta = 1.0;
        protected SoftPanelContainer SoftPanel = null;

        protected IDoubleParameterArray m_MarkerChip;
        protected IDoubleParameterArray m_MarkerAbsX;
        protected IDoubleParameterArray m_MarkerX;
        protected IDoubleParameterArray m_MarkerXPosition;
        protected IIntParameter m_SelectedMarker;
        protected IDoubleParameterArray m_MarkerYValue;
        protected IEnumParameterArray m_MarkerType;
        protected IEnumParameterArray m_MarkerTrace;
        protected IIntParameterArray m_ReferenceTo;
        protected IBooleanParameterArray m_MarkerState;
        protected IEnumParameter m_ViewSwitch;
        protected SAListParameterArray<double> m_ResultTraces;

        /// <summary>
        /// Graphs are keyed by MarkerTrace value, so a marker's trace enum picks the graph that
        /// draws it. This stays null until Initialize runs, and RefreshGraphs and
        /// UpdateIndexedMarker would then throw.
        /// </summary>
        protected System.Collections.Generic.Dictionary<System.Enum, DisplayBase> m_Graphs;
        protected System.ComponentModel.IContainer components;
        #endregion

    #region Component Designer Constructor
        /// <summary>Constructor needed for Designer usage only.</summary>
        public MarkerPanelsParamsContainer(System.ComponentModel.IContainer container)
        {
            /// <summary>
            /// As container.Add modifies event handlers, needs to occur before
            /// all widget event handlers are defined.
            /// </summary>
            container.Add(this);

            // Required initialization for designer
            InitializeComponent();
        }

    #endregion

        #region Constructor, Destructor, and Initialization

        /// <summary>MarkerPanelsParamsContainer constructor.</summary>
        /// <param name="parent">QpskEvmMeasurement</param>
        /// <param name="display">QpskEvmViewContainer</param>
        public MarkerPanelsParamsContainer(QpskEvmMeasurement parent, QpskEvmViewContainer display)
        {
            // The order below matters: the data objects must be fetched before the panels and
            // event handlers that read them. InitializeEventHandlers indexes m_MarkerTrace, which
            // InitializeDataObjects fills.
            ParentMeas = parent;
            ParentDisplay = display;
            SoftPanel = ParentDisplay.PanelBase;
            PeakSearchHandler = parent.QpskEvmPeakSearchHandler;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                m_TypeOfPeak[i] = MarkerPeakSearchType.Peak; // Need to correctly instantiate first in list
            }

            // InitializeComponent is virtual and is called from the constructor, so an override
            // runs before the derived constructor body.
            InitializeComponent();
            InitializeDataObjects();
            CreateSoftPanels();
            InitializeEventHandlers();
            InitializeXDelta();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisconnectEvents();
                // DisconnectEvents walks m_Graphs, so it has to run before the clear or the
                // SelectMarkerNumChanged handlers stay attached. If Initialize was never called,
                // m_Graphs is null here.
                m_Graphs.Clear();
                if (components != null)
                {
                    components.Dispose();
                }
                DisposePanels();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Initialize the data objects to work with.
        /// </summary>
        protected virtual void InitializeDataObjects()
        {
            // Each lookup is a hard cast. A missing or mistyped key throws at construction, not on
            // first use.
            m_MarkerChip = (IDoubleParameterArray)ParentMeas.DataDictionary["MarkerChip"];
            m_MarkerAbsX = (IDoubleParameterArray)ParentMeas.DataDictionary["MarkerAbsX"];
            m_MarkerX = (IDoubleParameterArray)ParentMeas.DataDictionary["MarkerXValue"];
            m_MarkerXPosition = (IDoubleParameterArray)ParentMeas.DataDictionary["MarkerXPosition"];
            m_MarkerYValue = (IDoubleParameterArray)ParentMeas.DataDictionary["MarkerYValue"];
            m_ReferenceTo = (IIntParameterArray)ParentMeas.DataDictionary["ReferenceTo"];
            m_MarkerState = (IBooleanParameterArray)ParentMeas.DataDictionary["MarkerState"];
            m_MarkerTrace = (IEnumParameterArray)ParentMeas.DataDictionary["MarkerTraceEnum"];
            m_MarkerType = (IEnumParameterArray)ParentMeas.DataDictionary["MarkerTypeEnum"];
            m_SelectedMarker = (IIntParameter)ParentMeas.DataDictionary["SelectedMarker"];
            m_ViewSwitch = (IEnumParameter)ParentMeas.DataDictionary["ViewSwitch"];
            // This is the only lookup made with SafeGet. The other keys must exist in the
            // measurement's DataDictionary.
            m_ResultTraces = ParentMeas.DataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");
        }

        /// <summary>
        /// Sets up initial stuff
        /// </summary>
        /// <param name="graphs"></param>
        internal void Initialize(Dictionary<System.Enum, DisplayBase> graphs)
        {
            // The same dictionary is shared with the caller, and clearing it in Dispose empties
            // the caller's copy as well.
            m_Graphs = graphs;

            // For each graph display
            foreach (var pair in graphs)
            {
                DisplayBase display = pair.Value;

                if (display != null)
                {
                    // With external formatting on, the readout shows the strings that
                    // UpdateIndexedMarker builds, not a format of its own.
                    display.MarkerReadOut.FirstLineText.UseExternalFormat = true;
                    display.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                    display.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
                    display.SelectMarkerNumChanged += SelectMarkerNumChanged;

                    for (int i = 0; i < MARKER_NUM; i++)
                    {
                        // Each graph must have at least one trace before this runs. Traces[0] is
                        // only a placeholder until the marker is bound to its real trace.
                        display.Markers[i].TraceData = display.Traces[0]; // To satisfy the contract that the marker and trace are both defined
                        // Index i points to marker number i + 2 as its reference, so marker 1
                        // refers to 2, marker 11 refers to 12, and marker 12 wraps around to 1.
                        display.Markers[i].RefNumber = (i != 11)
                                ? (i + 2)   // Reference markers are marker numbers #2-#12
                                : 1;        // Marker #12 is the 12th reference marker #1
                    }
                } // if
            } // foreach graph
        } // Initialize

        /// <summary>
        /// Attach event handlers for marker trace changes.
        /// </summary>
        protected virtual void InitializeEventHandlers()
        {
            // marker related
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Handlers are registered through EventConnectionManager, not with +=, so
                // DisconnectEvents does not remove them.
                ParentDisplay.EventConnectionManager.Add(m_MarkerTrace[i], MarkerTrace_MemberValueChanged);
            }
        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected virtual void DisconnectEvents()
        {
            // Disconnect event handlers
            if (m_Graphs != null)
            {
                foreach (var pair in m_Graphs)
                {
                    // Every graph in the dictionary is dereferenced here. Initialize skips null
                    // graphs, but this loop does not.
                    pair.Value.SelectMarkerNumChanged -= SelectMarkerNumChanged;
                }
            }
        }
        /// <summary>
        /// Create all the softpanels, allocates memory for and initializes
        /// all the Softpanel objects.
        /// </summary>
        protected virtual void CreateSoftPanels()
        {
            // Set unique control names for measurement menus
            MeasurementViewContainer.SetSoftPanelAutoControl(this, true);
        }

        /// <summary>
        /// Dispose of resources belonging to the various panels.
        /// </summary>
        protected virtual void DisposePanels()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Opens the Marker menu. When no marker is on, it first turns on the selected one, because
        /// the menu's operations need an active, positioned marker.
        /// </summary>
        public void MarkerKey()
        {
            // The integer tables and the true flag are passed through to MarkerPanelInfo as they
            // are. Their meaning is defined by that panel.
            SoftPanel.SetContext(
                new SoftPanelActivationInfo(
                typeof(MarkerPanelInfo),
                new object[] {
                    new int[] {
                        17588, 17545, 17545, 17545, 17552, 17553
                    },
                    new int[] {
                        17589
                    },
                    new int[] {
                        17591, 17591, 17591, 17591, 17591, 17591, 17591,
                        17591, 17591, 17591, 17591, 17591, 17591
                    },
                    new int[] {
                        17550, 17550, 17550, 17550, 17550, 17550, 17550,
                        17550, 17550, 17550, 17550, 17550, 17550
                    },
                    typeof(MarkerTracePanelInfo),   // link to Marker Trace panel
                    true
            }));

            // When moving to the Marker soft panel it is necessary to turn
            // on a marker for the Marker softpanel operations to work.  The marker needs
            // to be first turned on and the position set before the other Soft Panel
            // operations work properly
		    MarkerDataHandlerQpskEvm markerHandler = ParentMeas.MarkerDataHandler;
            // The marker is enabled before its trace is set, so the trace change lands on a marker
            // that is already on. The trace follows the current view: Constellation in that view,
            // otherwise EyeI.
            if (!markerHandler.IsAnyMarkerOn)
            {
                // Turn On the marker
                m_MarkerState[m_SelectedMarker.Value - 1].Value = true;
                m_MarkerTrace[m_SelectedMarker.Value - 1].Value = m_ViewSwitch.Value.Equals(ViewSelect.Constellation) ? MarkerTrace.Constellation : MarkerTrace.EyeI;
			}

            // This makes the selected marker's chip parameter the active edit target, so the next
            // entry edits that marker.
            ParentDisplay.ActiveFunction.SelectedObject = m_MarkerChip[m_SelectedMarker.Value - 1];
            SyncSoftPanelReadbacks();
        }

        // peak search - next lower/higher/left/right
        public void ShowPeakSearchPanel(int index)
        {
            // The search runs on the calling thread. The menu and graph updates below are queued
            // to the UI thread through SafeBeginInvoke.
            PeakSearchHandler.SearchMax(index);

            // If this is a peak search down (index == -1), 
            // we need to show the softpanel
            ControlsHelper.SafeBeginInvoke(ParentDisplay, new System.Windows.Forms.MethodInvoker(() =>
            {
                // An index of -1 means "open the peak-search menu and use the selected marker".
                // Any other value is a 1-based marker number that becomes the selection.
                if (index == -1)
                {
                    int next_lower = 17555;
                    int next_right = 17556;
                    int delta = 17559;
                    int peak_to_peak = 17558;
                    int min_search = 17584;
                    // Zero fills an empty softkey slot.
                    int menu_blank = 0;
                    int next_left = 17561;
                    int next_higher = 17562;

                    // The menu expects positional arguments: eight softkey ids, then click
                    // handlers, then a flag. The null stands in for the next-higher handler, and
                    // NextHigherButton_Click is not passed.
                    ParentDisplay.PanelBase.SetContext(
                        new SoftPanelActivationInfo(
                        typeof(PeakSearchPanelInfo),
                        new object[] {
                            next_lower,
                            next_right,
                            delta,
                            peak_to_peak,
                            min_search,
                            menu_blank,
                            next_left,
                            next_higher,
                            new System.EventHandler(NextLowerButton_Click),
                            new System.EventHandler(NextRightButton_Click),
                            new System.EventHandler(NextLeftButton_Click),
                            new System.EventHandler(DeltaButton_Click),
                            null,
                            new System.EventHandler(PkToPkSearchButton_Click),
                            new System.EventHandler(MinSearchButton_Click),
                            true
                        }));
                    // From here on, index is always a 1-based marker number, which the
                    // m_MarkerChip[index - 1] lookup below relies on.
                    index = m_SelectedMarker.Value;
                }
                else
                {
                    m_SelectedMarker.Value = index;
                }

                ParentDisplay.ActiveFunction.SelectedObject = m_MarkerChip[index - 1];
                EndInputActiveFunction(index);
                RefreshGraphs();
            }));
        }
        
        /// <summary>
        /// Change marker type to Delta if not already
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void DeltaButton_Click(object sender, EventArgs e)
        {
            // The trace is reset only when the marker is off, so the Delta type applies to a trace
            // the current view shows. A marker that is already on keeps its trace.
            if (!m_MarkerState[m_SelectedMarker.Value - 1].Value)
                m_MarkerTrace[m_SelectedMarker.Value - 1].Value = (m_ViewSwitch.Value.Equals(ViewSelect.Constellation) ? MarkerTrace.Constellation : MarkerTrace.EyeI);
            
		    m_MarkerType[m_SelectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
        }
        
        protected virtual void NextLowerButton_Click(object sender, EventArgs e)
        {
            // Passing -1 lets the handler pick the marker. Only the peak-to-peak search passes the
            // selected marker number.
            PeakSearchHandler.SearchNextLower(-1);
            RefreshGraphs();
        }
        /// <summary>
        /// Perform a "next higher peak" marker search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void NextHigherButton_Click(object sender, EventArgs e)
        {
            PeakSearchHandler.SearchNextHigher(-1);
            RefreshGraphs();
        }

        protected virtual void NextLeftButton_Click(object sender, EventArgs e)
        {
            PeakSearchHandler.SearchNextLeft(-1);
            RefreshGraphs();
        }

        protected virtual void NextRightButton_Click(object sender, EventArgs e)
        {
            PeakSearchHandler.SearchNextRight(-1);
            RefreshGraphs();
        }

        /// <summary>
        /// Perform a "Peak to peak search" on the selected marker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void PkToPkSearchButton_Click(object sender, EventArgs e)
        {
            PeakSearchHandler.SearchPeakToPeak(m_SelectedMarker.Value);
            RefreshGraphs();
        }
        /// <summary>
        /// Perform a "Min Search" on lowest marker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void MinSearchButton_Click(object sender, EventArgs e)
        {
            PeakSearchHandler.SearchMin(-1);
            RefreshGraphs();
        }
        /// <summary>
        /// Internal handler to update the active function to the select marker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // The graph reports a 1-based marker number, which is stored as it is.
            m_SelectedMarker.Value = (int)((DisplayBase)sender).SelectedMarker;
            ParentDisplay.ActiveFunction.SelectedObject = m_MarkerChip[m_SelectedMarker.Value - 1];
        }

        /// <summary>
        /// Check the Editfunction; updates the EditControl and refreshes graphs.
        /// </summary>
        protected virtual void SyncSoftPanelReadbacks()
        {
            ActiveFunctionControl fn = ParentDisplay.ActiveFunction;
            if (fn != null)
            {
                foreach (IParameter p in m_MarkerChip)
                {
                    // The selected object is switched only when the active function is already
                    // editing some marker chip. Other active functions are left alone.
                    if (fn.SelectedObject != null && fn.SelectedObject.Equals(p))
                    {
                        fn.SelectedObject = m_MarkerChip[m_SelectedMarker.Value - 1];
                        EndInputActiveFunction(m_SelectedMarker.Value);
                        break;
                    }
                }
            }

            //Determine necessary graph to invalidate
            DisplayBase display = GetTargetDisplay(m_SelectedMarker.Value - 1);
            // GetTargetDisplay can return null when no graph is registered for the marker's trace.
            if (display != null)
            {
                display.Invalidate(false);
            }
        }

        /// <summary>
        /// Update marker readouts
        /// </summary>
        public void UpdateMarkers()
        {
            // Markers are read under DataObject.SyncRoot so all twelve readouts come from one
            // consistent data state. The UI refresh runs after the lock is released.
            lock (DataObject.SyncRoot)
            {
                for (int i = 0; i < MARKER_NUM; i++)
                {
                    UpdateIndexedMarker(i);
                }
            }

            // Update the UI and graph
            SyncSoftPanelReadbacks();
            RefreshGraphs();
        }
        #endregion

        #region Implementation Methods
        /// <summary>
        /// Invalidates all graphs' regions for refresh.
        /// </summary>
        protected virtual void RefreshGraphs()
        {
            // Assumes Initialize was called and no graph value is null.
            foreach (var pair in m_Graphs)
            {
                pair.Value.Invalidate(false);
            }
        }

        /// <summary>
        /// Update the MarkerData object by index number
        /// </summary>
        /// <param name="index"></param>
        protected virtual void UpdateIndexedMarker(int index)
        {
            // A marker is drawn only on the graph for its current trace. Every other graph's copy
            // of this marker is forced off below.
            DisplayBase targetDisplay = GetTargetDisplay(index);
            if (targetDisplay == null)
            {
                return;
            }

            //If markers are off in this screen, zero them
            bool isAllMarkerOff = m_MarkerType[index].Value.Equals(MarkerDepInfos.MarkerType.AllOff);

            //Zero out markers for every marker graph, except the one used in for this marker
            foreach (KeyValuePair<System.Enum, DisplayBase> pair in m_Graphs)
            {
                DisplayBase display = pair.Value;
                // Because | binds tighter than &&, this reads display != null && (!Equals(target)
                // | isAllMarkerOff). When the marker is all-off, it is turned off on the target
                // graph too.
                if (display != null && !display.Equals(targetDisplay) | isAllMarkerOff) // Without last part, does not turn off.
                {
                    display.Markers[index].Mode = MarkerMode.Off;
                    display.Invalidate(false);
                }
            }

            if (isAllMarkerOff)
            {
                //User turned this marker off.  Don't want to update.
                return;
            }

            MarkerDataHandlerQpskEvm markerHandler = ParentMeas.MarkerDataHandler;
            // Example: array index 0 is "Mkr1", and index 11 is "Mkr12".
            int markerNumber = index + 1; //MarkerDataHandler is 1-indexed

            if (targetDisplay is ConstellationGraph)
            {
                // Only the selected marker gets the full readout. Its Normal reference marker is
                // drawn but gets no text.
                int selectedMarkerNumber = markerHandler.GetSelectedMarker() - 1;

                //These settings should overwrite settings set by UpdateGraphMarkers method.  The UpdateGraphMarkers method
                //made reasonable guesses as to what the markers value, position, and mode should be
                if (index == selectedMarkerNumber)
                {
                    double yValue, xValue, num;
                    string yValueFormatted, xValueFormatted, markerIndexFormat, indexFormatted;

                    if (markerHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Normal)
                    {
                        //Normal Marker
                        targetDisplay.Markers[index].Mode = MarkerMode.Phase;
                        yValue = markerHandler.GetMarkerComplexReal(index);
                        xValue = markerHandler.GetMarkerComplexImag(index);
                        num = markerHandler.GetMarkerChipIndex(index);
                        markerIndexFormat = "Mkr" + markerNumber.ToString() + " ";
                    }
                    else
                    {
                        //Delta Marker
                        targetDisplay.Markers[index].Mode = MarkerMode.DeltaPhase;
                        int referenceMarkerNumber = markerHandler.GetMarkerReference(index) - 1;

                        // Delta values are this marker minus its reference, in real, imaginary and
                        // chip index. For example, chip 40 against a reference at chip 25 gives Δ
                        // 15 chips.
                        yValue = markerHandler.GetMarkerComplexReal(index) - markerHandler.GetMarkerComplexReal(referenceMarkerNumber);
                        xValue = markerHandler.GetMarkerComplexImag(index) - markerHandler.GetMarkerComplexImag(referenceMarkerNumber);
                        num = markerHandler.GetMarkerChipIndex(index) - markerHandler.GetMarkerChipIndex(referenceMarkerNumber);
                        markerIndexFormat = "Δ" + "Mkr" + markerNumber.ToString() + " ";
                    }

                    // A NaN value is shown as "---" instead of a number.
                    yValueFormatted = !double.IsNaN(yValue) ? yValue.ToString("F5") : "---";
                    xValueFormatted = !double.IsNaN(xValue) ? xValue.ToString("F5") : "---";
                    indexFormatted = !double.IsNaN(num) ? num.ToString() : "---";

                    // The marker is still placed at its absolute point even when the readout shows
                    // a delta.
                    targetDisplay.Markers[index].X = markerHandler.GetMarkerComplexReal(index);
                    targetDisplay.Markers[index].Y = markerHandler.GetMarkerComplexImag(index);

                    targetDisplay.MarkerReadOut.FirstLineText.FormatedString = markerIndexFormat + indexFormatted + " " + "chips";
                    // The X line prints the variable named yValue, which holds the real part, and
                    // the Y line prints the imaginary part.
                    targetDisplay.MarkerReadOut.SecondLineText.FormatedString = "X: " + yValueFormatted;
                    targetDisplay.MarkerReadOut.ThirdLineText.FormatedString = "Y: " + xValueFormatted;
                }
                else if (index == markerHandler.GetMarkerReference(selectedMarkerNumber) - 1 &&
                        markerHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Normal)
                {
                    targetDisplay.Markers[index].Mode = MarkerMode.Phase; // Case when the selected marker is Delta to another marker or to the reference marker.
                }
            }
            else
            {
                //All other graphs need XIndex set
                targetDisplay.Markers[index].XIndex = (int)markerHandler.GetMarkerXIndex(index);

                int selectedMarkerNumber = markerHandler.GetSelectedMarker() - 1;

                //These settings should overwrite settings set by UpdateGraphMarkers method.  The UpdateGraphMarkers method
                //made reasonable guesses as to what the markers value, position, and mode should be
                if (index == selectedMarkerNumber)
                {
                    double yValue, num;
                    string markerIndexFormat, yValueFormatted, indexFormatted;

                    if (markerHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Normal)
                    {
                        //Normal Marker
                        targetDisplay.Markers[index].Mode = MarkerMode.Normal;
                        yValue = markerHandler.GetMarkerAbsYPosition(index);
                        num = markerHandler.GetMarkerChipIndex(index);
                        markerIndexFormat = "Mkr" + markerNumber.ToString() + " ";
                    }
                    else
                    {
                        //Delta Marker
                        targetDisplay.Markers[index].Mode = MarkerMode.DeltaNormal;
                        int referenceMarkerNumber = markerHandler.GetMarkerReference(index) - 1;

                        yValue = markerHandler.GetMarkerAbsYPosition(index) - markerHandler.GetMarkerAbsYPosition(referenceMarkerNumber);
                        num = markerHandler.GetMarkerChipIndex(index) - markerHandler.GetMarkerChipIndex(referenceMarkerNumber);
                        markerIndexFormat = "Δ" + "Mkr" + markerNumber.ToString() + " ";
                    }

                    string format = "";
                    // An EyePhase trace reads in degrees. Every other eye trace reads in percent.
                    format = m_MarkerTrace[index].Value.Equals(MarkerTrace.EyePhase) ? "°" : "%";

                    yValueFormatted = !double.IsNaN(yValue) ? yValue.ToString("F5") : "---";
                    indexFormatted = !double.IsNaN(num) ? num.ToString() : "---";

                    targetDisplay.MarkerReadOut.FirstLineText.FormatedString = markerIndexFormat + indexFormatted + " " + "chips";
                    targetDisplay.MarkerReadOut.SecondLineText.FormatedString = yValueFormatted + format;
                }
                else if (index == markerHandler.GetMarkerReference(selectedMarkerNumber) - 1 &&
                        markerHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Normal)
                {
                    targetDisplay.Markers[index].Mode = MarkerMode.Normal; // Case when the selected marker is Delta to another marker or to the reference marker.
                }
            }
            // Keeps each graph's highlighted marker in step with the handler's selection, whether
            // or not this marker is the selected one.
            targetDisplay.SelectedMarker = (uint)markerHandler.GetSelectedMarker();
        }

        /// <summary>
        /// Initialize the XDelta based on Interpolation setting
        /// </summary>
        protected virtual void InitializeXDelta()
        {
            IBooleanParameter interpolationParameter =
                (IBooleanParameter)ParentMeas.DataDictionary["Interpolation"];

            // With interpolation on, marker steps are a quarter chip: 0.25 instead of 1.0.
            m_XDelta = interpolationParameter.Value ? 0.25 : 1.0;
        }
        /// <summary>
        /// End edit mode if the active edit function is a marker softkey
        /// chip index.
        /// </summary>
        /// <param name="markerIndex">Index from 1 to 12, not 0 to 11</param>
        private void EndInputActiveFunction(int markerIndex)
        {
            // Input is ended only when no entry is being typed, so an edit the user has started is
            // not cut off.
            if (ParentDisplay.ActiveFunction != null &&
                !ParentDisplay.ActiveFunction.InputInProgress() &&
                ParentDisplay.ActiveFunction.SelectedObject == m_MarkerChip[markerIndex - 1])
            {
                ParentDisplay.ActiveFunction.EndInput();
            }
        }
        /// <summary>
        /// Change active display to the one we switched to.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MarkerTrace_MemberValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentDisplay, new System.Windows.Forms.MethodInvoker(() =>
            {
                // The sender is one member of m_MarkerTrace. Its position gives the 0-based marker
                // index.
                int markerIndex = m_MarkerTrace.FindIndex(sender);
                IEnumParameter ep = (IEnumParameter)sender;
                
                if (m_MarkerType[markerIndex].Value.Equals(MarkerDepInfos.MarkerType.AllOff))
                {
                    //Marker turned off, just return
                    return;
                }

                //Turn off the old graph
                if (m_Graphs[(System.Enum)ep.PreviousValue] != null)
                {
                    m_Graphs[(System.Enum)ep.PreviousValue].Markers[markerIndex].Mode = MarkerMode.Off;
                }
                SyncSoftPanelReadbacks();
            }));
        }

        /// <summary>
        /// Returns the display for a particular marker
        /// </summary>
        /// <param name="markerIndex"></param>
        /// <returns></returns>
        private DisplayBase GetTargetDisplay(int markerIndex)
        {
            var trace = (MarkerTrace)m_MarkerTrace[markerIndex].Value;

            // This throws KeyNotFoundException if no graph was registered for the trace. It
            // returns null when the entry exists but is null.
            return m_Graphs[trace];
        }
        #endregion
    }
}
