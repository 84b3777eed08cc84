/*
 * Hosts the frequency-scan measurement's display. It holds a result graph view, a measurement bar,
 * two scan-table setup views, a result-setup view and a limits-table editor view, and switches the
 * active one in response to front-panel keys, soft-panel creation and parameter changes in the
 * measurement's data dictionary. The constructor builds the graph view first because the
 * measurement bar and the limits editor both take its graph control, then wires parameter-change
 * handlers through EventConnectionManager. DrawResults runs under the measurement's SyncRoot,
 * redraws the graph and the PASS/FAIL cell, and pushes marker state only when the measurement
 * flags it as pending. Setup views remember the view that was current when they opened in
 * previousView and restore it when an unrelated panel or key takes over. SaveImage is registered
 * with both result serializers so a saved result can carry a screen capture, and Dispose
 * unregisters it.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.Collections;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Application.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Physics;
using Agilent.SA.Measurements;
using Agilent.SA.WindowsAPI;
using DetectorAlgorithm = Agilent.SA.GpsaTypes.TraceDetectorType;

namespace Agilent.SA.Measurements.FrequencyScan
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class FreqScanViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Typed view of the measurement given to the constructor; the cast uses as and the next
        /// constructor line dereferences it, so the constructor needs a FreqScanMeasurement.
        /// </summary>
        private FreqScanMeasurement m_freqScanMeas;
        /// <summary>
        /// The measurement's own data dictionary; lookups through m_data read parameters from it.
        /// </summary>
        private IDataDictionary m_data;
        private ApplicationBase m_app;
        private FreqScanMeasBar m_measBar;
        private System.Threading.ManualResetEvent m_reset;

        private FreqScanTerminationProvider m_yUnitTermProvider;

        #region Display views
        private FreqScanResultView m_graphView;
        #endregion

        /// <summary>
        /// Last limit result written to the measurement bar; DrawResults rewrites the PASS/FAIL
        /// cell only when the new result differs, and since it starts at 0 a first result of 0
        /// leaves the cell untouched.
        /// </summary>
        private int m_oldLimitResult = 0;
        /// <summary>
        /// View to return to when a setup view closes; set by ShowScanTableSetup,
        /// ShowMeasResultSetup and DisplayScanTable_ValueChanged.
        /// </summary>
        private ResultsView previousView;
        /// <summary>
        /// True while a scan-table view opened by this container is showing; the trigger, file,
        /// mode and measure keys, CloseScanTableSetup and DisplayScanTable_ValueChanged use it to
        /// restore previousView and then clear it.
        /// </summary>
        private bool scanTableTurnedOn = false;
        #region private components
        /// <summary>
        /// Chooses which scan table is shown, trace table or peak list; each change runs
        /// DisplayScanTable_ValueChanged.
        /// </summary>
        private IEnumParameter m_displayScanTable;
        private ScanTableSetupView m_scanTableSetupView;
        private ScanTableSetupView2 m_scanTableSetupView2;

        private MeasResultSetupView m_measResultSetupView;

        private FreqScanLimitsTableEditorView m_limitsTableEditorView;

        /// <summary>
        /// Created empty in AddDisplay.
        /// </summary>
        private ArrayList m_viewList;

        /// <summary>
        /// Turning this true opens the group-break panel, turning it false steps the panel stack
        /// back one level.
        /// </summary>
        private IBooleanParameter m_cgBreakAtStartScan;

        /// <summary>
        /// PDF serializer registered with the measurement under MeasResultPdfDataContainerType; it
        /// shares the measurement's SyncRoot and calls SaveImage for the screen capture.
        /// </summary>
        private FreqScanMeasResultPDFSerializer m_measResultPDFSerializer;

        private FreqScanMarkerUIHandler _markerUIHandler;
        #endregion
        #region Construction, initialization and destruction
        public FreqScanViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            m_freqScanMeas = theMeas as FreqScanMeasurement;
            m_data = m_freqScanMeas.DataDictionary;

            m_app = parentView.Application as ApplicationBase;

            // The graph view must exist before the measurement bar below and before AddDisplay,
            // because both pass on its graph control.
            m_graphView = new FreqScanResultView(theMeas, EventConnectionManager);
            AddView(m_graphView);

            #region BoltOn objects
            // Setup and add BoltOn Components
            m_measBar = new FreqScanMeasBar(m_freqScanMeas, EventConnectionManager,m_graphView.FreqScanGraph);
            // The bar becomes the container's MeasurementBar and is docked along the top edge.
            MeasurementBar = m_measBar;
            m_measBar.Dock = DockStyle.Top;
            Controls.Add(m_measBar);
            this.UpdateAssociations();
            m_measBar.ConnectEvents(EventConnectionManager);
            #endregion

            // InitializeComponent creates the components container that Dispose later releases;
            // Initialize installs the Y-unit termination provider.
            InitializeComponent();
            Initialize();
            
            m_reset = new System.Threading.ManualResetEvent(true);
            IBooleanParameter isLimitsTableEditorState = m_data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            // AddDisplay relies on m_freqScanMeas and m_graphView already being set.
            AddDisplay();

            // ViewType changes are marshalled to the UI thread and applied by ChangeView.
            EventConnectionManager.Add(m_data.SafeGet<IEnumParameter>("ViewType"), this.ViewDisplayType_ValueChanged);

            // The frequency panel is this container's default soft panel, and the graph view is
            // both the first active view and the default view.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FrequencyPanelInfo), this);
            ActiveView(m_graphView);

            DefaultView = m_graphView;

            //markers
            _markerUIHandler = new FreqScanMarkerUIHandler(this);

            //create FreqScan PDF
            m_measResultPDFSerializer = new FreqScanMeasResultPDFSerializer(m_freqScanMeas.SyncRoot, theMeas.DataDictionary as Keysight.SA.Data.DataDictionary, theMeas.ParentApplication.ApplicationInfo.ScpiName, "FSCAN");
            // Registering SaveImage with both serializers lets a saved result include a screen
            // capture; Dispose clears both hooks so the serializers stop calling into a disposed
            // control.
            m_freqScanMeas.DataSerializers.Add(FreqScanMeasurement.MeasResultPdfDataContainerType, m_measResultPDFSerializer);
            m_freqScanMeas.MeasResultSerializer.SaveImage = SaveImage;
            m_measResultPDFSerializer.SaveImage = SaveImage;

            // DisplayScanTable and the group-break flag are read once here and kept, so their
            // change handlers can read the current value without a lookup.
            m_displayScanTable = m_data.SafeGet<IEnumParameter>(NameStrings.DisplayScanTable);
            EventConnectionManager.Add(m_displayScanTable, this.DisplayScanTable_ValueChanged);

            m_cgBreakAtStartScan = m_data.SafeGet<IBooleanParameter>(NameStrings.CorrGroupBreakAtStartScan);
            EventConnectionManager.Add(m_cgBreakAtStartScan, this.CGBreakAtStartScanChanged);
        }

        /// <summary>
        /// Creates the setup and editor views, names them and adds them to the container. The names
        /// set here are the strings DisplayScanTable_ValueChanged compares CurrentView.ViewName
        /// against, so renaming a view changes which views keep previousView. The limits editor is
        /// also stored in the data dictionary under the key LimitsTableEditorView.
        /// </summary>
        private void AddDisplay()
        {
            // Make an array that has all the views that are in this container
            this.m_viewList = new ArrayList();

            //Add signal detection view
            m_scanTableSetupView = new ScanTableSetupView(_dataDictionary, this);
            m_scanTableSetupView.ViewName = "ScanTableSetupView";
            this.AddView(m_scanTableSetupView);

            //Add signal detection view2
            m_scanTableSetupView2 = new ScanTableSetupView2(_dataDictionary, this);
            m_scanTableSetupView2.ViewName = "ScanTableSetupView2";
            this.AddView(m_scanTableSetupView2);

            //Add Meas result setup view
            m_measResultSetupView = new MeasResultSetupView(_dataDictionary, this);
            m_measResultSetupView.ViewName = "MeasResultSetupView";
            this.AddView(m_measResultSetupView);

            //Add LimitsTableEditorView
            m_limitsTableEditorView = new FreqScanLimitsTableEditorView(m_freqScanMeas, m_graphView.ScanTraceGraphControl, this.EventConnectionManager);
            m_limitsTableEditorView.ViewName = "LimitsTableEditorView";
            this.AddView(m_limitsTableEditorView);
            _dataDictionary["LimitsTableEditorView"] = m_limitsTableEditorView;
        }

        /// <summary>
        /// Installs a termination provider built from the measurement's data as the container's
        /// TerminationProvider.
        /// </summary>
        private void Initialize()
        {
            m_yUnitTermProvider = new FreqScanTerminationProvider(m_data);
            TerminationProvider = m_yUnitTermProvider;
        }

        /// <summary>
        /// Copies each marker's state from the measurement's marker handler onto the graph, then
        /// refreshes the selected-marker readout and repaints. DrawResults calls it only while
        /// MarkerPending is set, and holds the measurement's SyncRoot while doing so.
        /// </summary>
        private void UpdateMarkers()
        {
            // Marker indexes in this loop are 0-based, from 0 to MARKER_NUM - 1, while the
            // selected marker number used further down is 1-based.
            for (int markerNum = 0; markerNum < FreqScanMeasurement.MARKER_NUM; ++markerNum)
            {
                if (m_freqScanMeas.MarkerDataHandler.GetMarkerState(markerNum))
                {
                    switch (m_freqScanMeas.MarkerDataHandler.GetMarkerType(markerNum))
                    {
                        case MarkerDepInfos.MarkerType.Normal:
                            m_graphView.FreqScanGraph.Markers[markerNum].Mode = MarkerMode.Marker;
                            break;

                        // The reference marker number is assigned before the mode switches to
                        // delta.
                        case MarkerDepInfos.MarkerType.Delta:
                            m_graphView.FreqScanGraph.Markers[markerNum].RefNumber =
                                m_freqScanMeas.MarkerDataHandler.GetMarkerReference(markerNum);
                            m_graphView.FreqScanGraph.Markers[markerNum].Mode = MarkerMode.DeltaMarker;
                            break;
                    }
                    // Position and trace are set for every marker that is on, whatever its type; a
                    // type not handled by the switch keeps its previous mode.
                    m_graphView.FreqScanGraph.Markers[markerNum].X =
                        m_freqScanMeas.MarkerDataHandler.GetMarkerAbsXPosition(markerNum);
                    m_graphView.FreqScanGraph.Markers[markerNum].Y =
                        m_freqScanMeas.MarkerDataHandler.GetMarkerAbsYPosition(markerNum);
                    // The trace is picked by the index the handler reports for this marker.
                    m_graphView.FreqScanGraph.Markers[markerNum].TraceData = m_graphView.FreqScanGraph.Traces[m_freqScanMeas.MarkerDataHandler.GetMarkerTrace(markerNum)];
                }
                else
                {
                    m_graphView.FreqScanGraph.Markers[markerNum].Mode = MarkerMode.None;
                }
            }

            // when Remote_PS action, graph no screen annotation, not show the maker info
            if (((IBooleanParameter)(m_data.SafeGet<IBooleanParameter>("ScreenAnnotState"))).Value == false)
            {
                for (int i = 0; i < FreqScanMeasurement.MARKER_NUM; i++)
                {
                    m_graphView.FreqScanGraph.Markers[i].Mode = MarkerMode.None;
                }
            }

            if (!this.ActiveFunction.InputInProgress())
            {
                this.ActiveFunction.EndInput();
            }
            // GetSelectedMarker gives a 1-based number, which is why the readout code below
            // subtracts 1; selected marker 3 reads MarkerY[2].
            m_graphView.FreqScanGraph.SelectedMarker = m_freqScanMeas.MarkerDataHandler.GetSelectedMarker();//设置为当前选中的Marker

            // The readout is refreshed only when at least one marker is on and screen annotation
            // is on.
            if (m_freqScanMeas.MarkerDataHandler.IsAnyMarkerOn && ((IBooleanParameter)(m_data.SafeGet<IBooleanParameter>("ScreenAnnotState"))).Value == true)
            {
                _markerUIHandler.GetMarkerAbsYValue();//因为Display的变化需要更新Y坐标
                ConstructMarkerXFormattedString(m_graphView.FreqScanGraph.SelectedMarker - 1);

                IMarkerYParameterArray markerYArray = this.DataDictionary["MarkerY"] as IMarkerYParameterArray;

                if (markerYArray != null)
                {
                    switch (m_freqScanMeas.MarkerDataHandler.GetMarkerType(m_graphView.FreqScanGraph.SelectedMarker - 1))
                    {
                        // A normal marker's readout is the preformatted text from MarkerY, shown
                        // through the external-format string after it is cleared.
                        case MarkerDepInfos.MarkerType.Normal:
                            this.m_graphView.FreqScanGraph.MarkerResults.IsDelta = false;
                            this.m_graphView.FreqScanGraph.MarkerResults.Result.UseExternalFormat = true;
                            this.m_graphView.FreqScanGraph.MarkerResults.Result.FormatedString = "";
                            this.m_graphView.FreqScanGraph.MarkerResults.Result.FormatedString += markerYArray[m_graphView.FreqScanGraph.SelectedMarker - 1].FormattedValue;
                            break;

                        // A delta marker's readout passes the raw MarkerY value instead, with
                        // external formatting off and IsDelta set.
                        case MarkerDepInfos.MarkerType.Delta:
                            this.m_graphView.FreqScanGraph.MarkerResults.Result.Value = markerYArray[m_graphView.FreqScanGraph.SelectedMarker - 1].Value;
                            this.m_graphView.FreqScanGraph.MarkerResults.Result.UseExternalFormat = false;
                            this.m_graphView.FreqScanGraph.MarkerResults.IsDelta = true;
                            break;
                    }
                }
            }

            // Invalidate(false) repaints the graph without invalidating its child controls.
            m_graphView.FreqScanGraph.Invalidate(false);
        }

        /// <summary>
        /// Returns early when the selected marker is off, reading MarkerState at the selected
        /// number minus 1. Otherwise it picks a prefix by marker type into a local string: delta
        /// marker 2 gives "ΔMkr2 ", normal marker 2 gives "Mkr2 ", and any other type leaves it
        /// empty.
        /// </summary>
        private void ConstructMarkerXFormattedString(int index)
        {
            IBooleanParameterArray markerState = this.DataDictionary["MarkerState"] as IBooleanParameterArray;
            if (!markerState[m_freqScanMeas.MarkerDataHandler.GetSelectedMarker() - 1].Value)
            {
                return;
            }
            string strXFormatted = "";
            switch (m_freqScanMeas.MarkerDataHandler.GetMarkerType(m_graphView.FreqScanGraph.SelectedMarker - 1))
            {
                case MarkerDepInfos.MarkerType.Normal:
                    strXFormatted = "Mkr" + m_graphView.FreqScanGraph.SelectedMarker.ToString() + " ";
                    break;

                case MarkerDepInfos.MarkerType.Delta:
                    strXFormatted = "ΔMkr" + m_graphView.FreqScanGraph.SelectedMarker.ToString() + " ";
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Opens a soft panel of the given type, passing this measurement and this container to it.
        /// </summary>
        private void SetContext(Type type)
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(type, m_freqScanMeas, this));
        }

        /// <summary>
        /// Opens a soft panel of the given type with no further arguments.
        /// </summary>
        private void SetContextWithouArgs(Type type)
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(type));
        }

        #region KeyRelated
        private delegate void ChangedDelegate(object sender, EventArgs e);

        #endregion

        #endregion
        /// <summary>
        /// Captures the screen for a saved result using the screen mode chosen for results. In
        /// ActiveMeas mode it does nothing. Otherwise it saves the current theme, full-screen,
        /// window-state, detector-bar and selected-window settings, switches to a full-screen large
        /// layout with a theme matching the mode, captures the window, and then restores each saved
        /// value.
        /// </summary>
        private void SaveImage(string imagePath)
        {
            bool fullScreen = false;
            Themes currentTheme = Themes.Dark;
            WindowState windoState = Agilent.SA.Types.WindowState.Large;
            int currentViewIndex = CurrentView.SelectedWindow;

            bool isdetectorbarOn = true;

            IEnumParameter resultScreenMode = m_data.SafeGet<IEnumParameter>(NameStrings.MeasResultScreenMode);
            IEnumParameter systemTheme = m_data.SafeGet<IEnumParameter>("Themes");
            IBooleanParameter systemFullScreen = m_data.SafeGet<IBooleanParameter>("FullScreen");
            IEnumParameter systemWindowState = m_data.SafeGet<IEnumParameter>("WindowState");
            IBooleanParameter detectBarOnSetting = m_data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);
            // The saved values are read only on this branch, so in ActiveMeas mode no setting is
            // touched.
            if ((MeasResultScreenMode)resultScreenMode.Value != MeasResultScreenMode.ActiveMeas)
            {
                currentTheme = (Themes)systemTheme.Value;
                fullScreen = systemFullScreen.Value;
                windoState = (WindowState)systemWindowState.Value;
                isdetectorbarOn = detectBarOnSetting.Value;

                // The layout change and the capture run as one delegate handed to
                // ControlsHelper.SafeInvoke on this control; the restore below runs after that
                // call returns.
                MethodInvoker migrateScreen2Thread = () =>
                {
                    CurrentView.SelectedWindow = 1;
                    systemFullScreen.Value = true;
                    systemWindowState.Value = WindowState.Large;
                    detectBarOnSetting.Value = false;
                    // WhiteOnBlack maps to the dark theme; every other non-ActiveMeas mode maps to
                    // the light theme.
                    if ((MeasResultScreenMode)resultScreenMode.Value == MeasResultScreenMode.WhiteOnBlack)
                    {
                        systemTheme.Value = Themes.Dark;
                    }
                    else
                    {
                        systemTheme.Value = Themes.Light;
                    }

                    // Refreshing the graph and the parent form repaints them with the new theme
                    // and layout before StartCaptureImage grabs the window.
                    FSGraphView.ScanTraceGraphControl.Refresh();
                    this.ParentForm.Refresh();

                    //capture the image and save to the path;
                    StartCaptureImage(imagePath);
                };

                ControlsHelper.SafeInvoke(this, migrateScreen2Thread, 5 * 1000);

                // Restores the settings captured before the change, in the opposite order of
                // nothing in particular but including the selected window and detector bar.
                systemFullScreen.Value = fullScreen;
                systemWindowState.Value = windoState;
                systemTheme.Value = currentTheme;
                CurrentView.SelectedWindow = currentViewIndex;
                detectBarOnSetting.Value = isdetectorbarOn;
            }
        }

        /// <summary>
        /// Deletes any file already at the path, then writes a PNG capture of the parent form's
        /// window there through ScreenCapture.
        /// </summary>
        private void StartCaptureImage(string imagePath)
        {
            if (System.IO.File.Exists(imagePath))
            {
                System.IO.File.Delete(imagePath);
            }

            ScreenCapture screenCapture = new ScreenCapture();
            screenCapture.CaptureWindowToFile(this.ParentForm.Handle, imagePath, System.Drawing.Imaging.ImageFormat.Png, 0.8f);
        }

        /// <summary>
        /// Opens the scan-table view that matches DisplayScanTable, trace table or peak list, after
        /// remembering the current view in previousView. The cast throws if the current view is not
        /// a ResultsView. For any other DisplayScanTable value previousView is still overwritten
        /// but the active view does not change.
        /// </summary>
        public void ShowScanTableSetup()
        {
            this.previousView = (ResultsView)this.CurrentView;

            if ((DisplayScanTable)m_displayScanTable.Value == DisplayScanTable.TraceTable)
            {
                ActiveView(m_scanTableSetupView);
                this.scanTableTurnedOn = true;
                m_displayScanTable.Value = DisplayScanTable.TraceTable;
                this.m_scanTableSetupView.FocusFirstControl();
            }
            else if ((DisplayScanTable)m_displayScanTable.Value == DisplayScanTable.PeakList)
            {
                ActiveView(m_scanTableSetupView2);
                this.scanTableTurnedOn = true;
                m_displayScanTable.Value = DisplayScanTable.PeakList;
                this.m_scanTableSetupView2.FocusFirstControl();
            }
        }

        /// <summary>
        /// Runs on each PanelInfoCreated event, hooked in ConnectEvents. When a scan-table view is
        /// current and the new panel is none of the scan-table, range, save, screen-image,
        /// termination or display-scan-table panels listed, the previous view comes back. Most
        /// panels are matched by exact type and two by Name, so a subclass of a listed type still
        /// closes the table.
        /// </summary>
        private void CloseScanTableSetup(object sender, PanelInfoCreatedEventArgs args)
        {
            if ((this.CurrentView == m_scanTableSetupView || this.CurrentView == m_scanTableSetupView2) && !(args.SoftPanelInfo.GetType() == typeof(ScanTablePanelInfo)) && !(args.SoftPanelInfo.Name == "Select Range") && !(args.SoftPanelInfo.Name == "SavePanel")
                 && !(args.SoftPanelInfo.GetType() == typeof(ScreenImagePanelInfo)) && !(args.SoftPanelInfo.GetType() == typeof(ScreenImageThemesPanelInfo))
                 && !(args.SoftPanelInfo.GetType() == typeof(Agilent.SA.Application.TermPanelInfo)) && !(args.SoftPanelInfo.GetType() == typeof(RangeStepAutoRulesPanelInfo))
                 && !(args.SoftPanelInfo.GetType() == typeof(RangeInternalPreampPanelInfo)) && !(args.SoftPanelInfo.GetType() == typeof(RangeRFInputPanelInfo))
                 && !(args.SoftPanelInfo.GetType() == typeof(RangePresetPanelInfo)) && !(args.SoftPanelInfo.GetType() == typeof(DisplayScanTablePanelInfo)))
            {
                ActiveView(this.previousView);
                scanTableTurnedOn = false;
            }
        }

        /// <summary>
        /// Remembers the current view, which must be a ResultsView for the cast, then shows the
        /// result-setup view and focuses its first control.
        /// </summary>
        public void ShowMeasResultSetup()
        {
            this.previousView = (ResultsView)this.CurrentView;
            ActiveView(m_measResultSetupView);
            m_measResultSetupView.FocusFirstControl();
        }

        /// <summary>
        /// Works like CloseScanTableSetup for the result-setup view, exempting the export, trace,
        /// amplitude-correction, limit, screen, output-format, save, screen-image, file-open and
        /// file-sort panels; it leaves scanTableTurnedOn alone.
        /// </summary>
        private void CloseMeasResultSetup(object sender, PanelInfoCreatedEventArgs args)
        {
            if (this.CurrentView == m_measResultSetupView && !(args.SoftPanelInfo.GetType() == typeof(FreqScanExportMeasResultPanelInfo)) && !(args.SoftPanelInfo.GetType() == typeof(TraceEditHeaderPanelInfo)) && !(args.SoftPanelInfo.GetType() == typeof(MeasResultTracePanelInfo)) &&
                !(args.SoftPanelInfo.GetType() == typeof(MeasResultAmpCorrPanelInfo)) && !(args.SoftPanelInfo.GetType() == typeof(MeasResultLimitPanelInfo)) && !(args.SoftPanelInfo.GetType() == typeof(MeasResultScreenPanelInfo)) &&
                !(args.SoftPanelInfo.GetType() == typeof(MeasResultOutputFormatPanelInfo)) && !(args.SoftPanelInfo.Name == "SavePanel") &&
                !(args.SoftPanelInfo.GetType() == typeof(ScreenImagePanelInfo)) && !(args.SoftPanelInfo.GetType() == typeof(ScreenImageThemesPanelInfo)) && !(args.SoftPanelInfo.GetType() == typeof(Agilent.SA.Application.FileOpenPanelInfo))
                && !(args.SoftPanelInfo.GetType() == typeof(Agilent.SA.Application.FileSortPanelInfo)))
            {
                ActiveView(this.previousView);
            }
        }

        #region Marker Functionality
        /// <summary>
        /// Turns on the selected marker only when no marker is on, writing MarkerState at the
        /// selected number minus 1; with all markers off and marker 1 selected it sets
        /// MarkerState[0]. If any marker is already on nothing changes.
        /// </summary>
        public void TurnOnMarker()
        {
            if (!m_freqScanMeas.MarkerDataHandler.IsAnyMarkerOn)
            {
                IBooleanParameterArray markerState = this.DataDictionary["MarkerState"] as IBooleanParameterArray;
                if (markerState != null)
                {
                    markerState[m_freqScanMeas.MarkerDataHandler.GetSelectedMarker() - 1].Value = true;
                }
            }
        }
        public FreqScanResultView FSGraphView
        {
            get
            {
                return m_graphView;
            }
        }

        public ScanTableSetupView ScanTableSetupView
        {
            get
            {
                return m_scanTableSetupView;
            }
        }

        public ScanTableSetupView2 ScanTableSetupView2
        {
            get
            {
                return m_scanTableSetupView2;
            }
        }

        /// <summary>
        /// Setter only; forwards the annotation state to the graph view.
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            set
            {
                m_graphView.ScreenAnnotationVisible = value;
            }
        }

        #endregion
        #region Local Variables
        private System.ComponentModel.IContainer components;
        #endregion

        #region Misc routines
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the graph, scan-table and limits-editor views and the designer container,
            // then clears both SaveImage hooks so the serializers no longer reference this
            // container.
            if (disposing)
            {
                if (m_graphView != null) m_graphView.Dispose();

                if (m_scanTableSetupView != null) m_scanTableSetupView.Dispose();
                if (m_scanTableSetupView2 != null) m_scanTableSetupView2.Dispose();

                if (m_limitsTableEditorView != null) m_limitsTableEditorView.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_freqScanMeas != null && m_freqScanMeas.MeasResultSerializer != null)
                {
                    //unregister measResultSerializer
                    m_freqScanMeas.MeasResultSerializer.SaveImage = null;
                }

                if (m_measResultPDFSerializer != null)
                {
                    m_measResultPDFSerializer.SaveImage = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Graticule on gives dotted vertical grid lines with no side border; graticule off removes
        /// the vertical lines and draws the side border instead.
        /// </summary>
        public override void SetGraticuleState(ResultControl rc, bool state)
        {
            base.SetGraticuleState(rc, state);
            if (state)
            {
                m_graphView.FreqScanGraph.Graticule.XLineType = GridDrawType.Dotted;
                m_graphView.FreqScanGraph.DrawSideBorder = false;
            }
            else
            {
                m_graphView.FreqScanGraph.Graticule.XLineType = GridDrawType.None;
                m_graphView.FreqScanGraph.DrawSideBorder = true;
            }
        }

        /// <summary>
        /// Fires when the control visibility changes
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Hiding the container releases the graph view's resources.
            if (!this.Visible)
            {
                this.m_graphView.ReleaseResources();
            }
        }
        #endregion

        #region Connect and Disconnect
        /// <summary>
        /// connects events for this instance, to be disconnected in disconnected events
        /// </summary>
        protected override void ConnectEvents()
        {
            // Both close handlers run on every PanelInfoCreated event while connected; removing
            // them in DisconnectEvents with new delegate instances works because delegate equality
            // compares target and method.
            base.ConnectEvents();
            this.PanelBase.PanelInfoCreated += new SoftPanelContainer.CreatePanelInfoEventHandler(CloseScanTableSetup);
            this.PanelBase.PanelInfoCreated += new SoftPanelContainer.CreatePanelInfoEventHandler(CloseMeasResultSetup);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this.PanelBase.PanelInfoCreated -= new SoftPanelContainer.CreatePanelInfoEventHandler(CloseScanTableSetup);
            this.PanelBase.PanelInfoCreated -= new SoftPanelContainer.CreatePanelInfoEventHandler(CloseMeasResultSetup);
        }

        #endregion


        #region view container event handlers

        /// <summary>
        /// Opens the peak-search panel, then moves the selected marker to the peak.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            base.ProcessPeakSearchKey();
            this.SetContext(typeof(PeakSearchPanelInfo));

            // SelectedMarker is 1-based: for marker 2 the type array is indexed at 1, while
            // MarkerMax still receives 2.
            IIntParameter selectedMarkerValue = m_data["SelectedMarker"] as IIntParameter;
            int index = selectedMarkerValue.Value - 1;
            IEnumParameterArray markerTypeEnumParameterArray = m_data["MarkerTypeEnum"] as IEnumParameterArray;
            // A noise marker is switched to a normal marker before the peak search.
            if (m_freqScanMeas.MarkerDataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Noise)
            {
                markerTypeEnumParameterArray[index].Value = MarkerDepInfos.MarkerType.Normal;
            }

            m_freqScanMeas.MarkerDataHandler.MarkerMax(selectedMarkerValue.Value);
        }

        protected override void ProcessMarkerKey()
        {
            // Unlike most keys here, the base handler is not called; the marker panel opens and a
            // marker is turned on if none is.
            this.SetContext(typeof(MarkerPanelInfo));
            TurnOnMarker();
        }

        protected override void ProcessFrequencyKey()
        {
            base.ProcessFrequencyKey();
            this.SetContext(typeof(FrequencyPanelInfo));
        }

        protected override void ProcessSpanKey()
        {
            base.ProcessSpanKey();
            this.SetContext(typeof(SpanPanelInfo));
        }

        protected override void ProcessSourceKey()
        {
            base.ProcessSourceKey();
            this.SetContext(typeof(SourcePanelInfo));
        }

        protected override void ProcessAmplitudeKey()
        {
            base.ProcessAmplitudeKey();
            this.SetContext(typeof(AmplitudePanelInfo));
        }

        protected override void ProcessTraceKey()
        {
            base.ProcessTraceKey();
            this.SetContext(typeof(TracePanelInfo));
        }

        protected override void ProcessTriggerKey()
        {
            // Closes an open scan table before the trigger panel opens, passing the data
            // dictionary and two true flags.
            if (scanTableTurnedOn)
            {
                ActiveView(this.previousView);
                scanTableTurnedOn = false;
            }
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true, true));
        }

        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();
            // The bandwidth panel is opened with the label RBW (Meters).
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BWPanelInfo), "RBW (Meters)", true));
        }

        protected override void ProcessMeasSetupKey()
        {
            base.ProcessMeasSetupKey();
            // The measurement-setup panel receives the measurement, this container, the
            // application and the graph view's signal list table control.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), m_freqScanMeas, this, m_app, m_graphView.SignalListTableControl));
        }

        protected override void ProcessSweepKey()
        {
            base.ProcessSweepKey();
            this.SetContext(typeof(SweepControlPanelInfo));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            base.ProcessMarkerFunctionKey();
            this.SetContext(typeof(MarkerFuncPanelInfo));
            TurnOnMarker();
        }

        protected override void ProcessNextMarkerKey()
        {
            base.ProcessNextMarkerKey();
            this.SetContext(typeof(MarkerToPanelInfo));
            TurnOnMarker();
        }

        protected override void ProcessInputOutputKey()
        {
            // The input/output panel opens with this container and a clicked key state.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqScanIOPanelInfo), this, KeyState.Clicked, null, KeyState.None));

        }


        protected override void ProcessViewDisplayKey()
        {
            base.ProcessMeasSetupKey();
            // Opens the view/display panel with this container as its argument.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo), this));
        }

        protected override void ProcessFileKey()
        {
            // The file key only restores the view shown before a scan table; it opens no panel
            // here.
            if (scanTableTurnedOn)
            {
                ActiveView(this.previousView);
                scanTableTurnedOn = false;
            }
        }

        protected override void ProcessModeKey()
        {
            //hide valid table when mode key is pressed.
            if (scanTableTurnedOn)
            {
                ActiveView(this.previousView);
                scanTableTurnedOn = false;
            }
        }

        protected override void ProcessMeasureKey()
        {
            // The base handler runs first, then any open scan table is closed.
            base.ProcessMeasureKey();
            //hide valid table when measurement key is pressed
            if (scanTableTurnedOn)
            {
                ActiveView(this.previousView);
                scanTableTurnedOn = false;
            }
        }

        protected override void ProcessRestartKey()
        {
            // Restart, continuous and single each only show the sweep control panel and do not
            // call their base handlers.
            this.SetContext(typeof(SweepControlPanelInfo));
        }

        protected override void ProcessContinuousKey()
        {
            this.SetContext(typeof(SweepControlPanelInfo));
        }

        protected override void ProcessSingleKey()
        {
            this.SetContext(typeof(SweepControlPanelInfo));
        }

        #endregion

        #region Drawing Handlers
        /// <summary>
        /// Draws the latest measurement results and displays the updated information.
        /// </summary>
        protected override void DrawResults()
        {
            // serialize the measurement data
            lock(m_freqScanMeas.SyncRoot)
            {
                // The graph is redrawn under the measurement's SyncRoot, together with the limit
                // and marker updates below.
                m_graphView.DrawResults();

                // CLimit's result maps to the cell as: None gives an empty cell, Pass gives PASS,
                // any other value gives FAIL.
                int fsLimit = m_freqScanMeas.LimitHandler.CLimit();

                if (fsLimit != m_oldLimitResult)
                {
                    m_oldLimitResult = fsLimit;
                    if (fsLimit == (int)FreqScanLimitFail.None)
                        m_measBar.CellAB = "";
                    else
                        if (fsLimit == (int)FreqScanLimitFail.Pass)
                            m_measBar.CellAB = "PASS";
                        else m_measBar.CellAB = "FAIL";
                }

                m_measBar.RefreshPaint();
                // MarkerPending is cleared after the update, so marker state is pushed once per
                // change rather than on every draw.
                if (m_freqScanMeas.MarkerPending == true)
                {
                    UpdateMarkers();
                    m_freqScanMeas.MarkerPending = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// The handler is marshalled to the UI thread, and the flag is read again inside the
        /// delegate, so the decision uses its value when the delegate runs. When the flag is set
        /// and the prompt returns true the pause/resume action is called with false; otherwise the
        /// abort/restart action is called with four flags. Either call is skipped if the action or
        /// its callback is absent.
        /// </summary>
        protected override void OnIsAmpcorGroupBreakChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
                                            new MethodInvoker(() =>
                                            {
                                                _isAmpcorGroupBreak = _dataDictionary.SafeGet<IBooleanParameter>("IsAmpcorGroupBreak");
                                                if (_isAmpcorGroupBreak.Value)
                                                {
                                                    if (PromptAmpcorGroupBreakMsg())
                                                    {
                                                        ImmediateAction iaAbortRestart = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.PauseResume);

                                                        // DynamicInvoke binds arguments at run time, so the
                                                        // argument count and types must match the stored
                                                        // callback or the call throws.
                                                        if (iaAbortRestart != null && iaAbortRestart.CallbackDelegate != null)
                                                            iaAbortRestart.CallbackDelegate.DynamicInvoke(false);
                                                    }
                                                    else
                                                    {
                                                        ImmediateAction iaAbortRestart = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.AbortRestart);

                                                        if (iaAbortRestart != null && iaAbortRestart.CallbackDelegate != null)
                                                            iaAbortRestart.CallbackDelegate.DynamicInvoke(true, false, false, true);
                                                    }
                                                }
                                            }));
        }

        /// <summary>
        /// Shows the group-break panel with the resume and stop labels, asks through
        /// AmpcorGroupUtil, then steps the panel stack back so the prompt panel is removed before
        /// the answer is returned.
        /// </summary>
        protected override bool PromptAmpcorGroupBreakMsg()
        {
            ParentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmpCorGroupBreakPanelInfo), SoftpanelResources.ResumeScan, SoftpanelResources.StopScan));
            bool rst = AmpcorGroupUtil.PromptBreakMessage(_dataDictionary, SoftpanelResources.ResumeScan, SoftpanelResources.StopScan);
            ParentView.PanelBase.Previous();
            return rst;
        }

        /// <summary>
        /// Runs on the UI thread. It opens the trace table or the peak list only when the current
        /// soft-panel context is the display-scan-table panel or the scan-table panel, matched by
        /// Name; any other value or context closes an open scan table.
        /// </summary>
        private void DisplayScanTable_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                    () =>
                    {
                        if ((((DisplayScanTable)m_displayScanTable.Value == DisplayScanTable.TraceTable && ParentView.PanelBase.CurrentContext.Name == "Agilent.SA.Measurements.FrequencyScan.DisplayScanTablePanelInfo")
                            || ((DisplayScanTable)m_displayScanTable.Value == DisplayScanTable.TraceTable && ParentView.PanelBase.CurrentContext.Name == "ScanTablePanelInfo")))
                        {
                            // previousView is kept when moving between the two table views, so
                            // graph, then trace table, then peak list, then close returns to the
                            // graph rather than to the trace table.
                            if (CurrentView.ViewName!="ScanTableSetupView" && CurrentView.ViewName!="ScanTableSetupView2")
                            {
                                this.previousView = (ResultsView)CurrentView;
                            }
                            ActiveView(m_scanTableSetupView);
                            this.scanTableTurnedOn = true;
                            this.m_scanTableSetupView.FocusFirstControl();
                        }
                        else if ((((DisplayScanTable)m_displayScanTable.Value == DisplayScanTable.PeakList && ParentView.PanelBase.CurrentContext.Name == "Agilent.SA.Measurements.FrequencyScan.DisplayScanTablePanelInfo")
                            || ((DisplayScanTable)m_displayScanTable.Value == DisplayScanTable.PeakList && ParentView.PanelBase.CurrentContext.Name == "ScanTablePanelInfo")))
                        {
                            if (CurrentView.ViewName != "ScanTableSetupView" && CurrentView.ViewName != "ScanTableSetupView2")
                            {
                                this.previousView = (ResultsView)CurrentView;
                            }
                            ActiveView(m_scanTableSetupView2);
                            this.scanTableTurnedOn = true;
                            this.m_scanTableSetupView2.FocusFirstControl();
                        }
                        else
                        {
                            if (scanTableTurnedOn)
                            {
                                ActiveView(this.previousView);
                                scanTableTurnedOn = false;
                            }
                        }
                    }));
        }

        private delegate void ChangeViewDelegate();
        /// <summary>
        /// The ViewType change is applied by ChangeView on the UI thread.
        /// </summary>
        private void ViewDisplayType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ChangeView));
        }

        /// <summary>
        /// Unlike the other parameter handlers here, this one is not marshalled and runs on the
        /// thread that raises the change.
        /// </summary>
        private void CGBreakAtStartScanChanged(object sender, EventArgs e)
        {
            if (m_cgBreakAtStartScan.Value)
            {
                ParentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmpCorGroupBreakPanelInfo), SoftpanelResources.ResumeScan, SoftpanelResources.StopScan));
            }
            else
            {
                ParentView.PanelBase.Previous();
            }
        }

        /// <summary>
        /// Applies ViewType under the global DataObject.SyncRoot lock. Only
        /// Trace_Plus_Limits_Plus_Editor selects the limits editor, turning detector bars off and
        /// flagging the graph; every other view type restores the graph view with detector bars on
        /// and the flag cleared.
        /// </summary>
        private void ChangeView()
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                IEnumParameter viewType = m_data.SafeGet<IEnumParameter>("ViewType");
                FreqScanViewType viewTypeEnum = (FreqScanViewType)viewType.Value;
                if (viewTypeEnum != FreqScanViewType.Trace_Plus_Results && viewTypeEnum == FreqScanViewType.Trace_Plus_Limits_Plus_Editor)
                {
                    m_graphView.ScanTraceGraphControl.TurnOffDetBars();
                    m_limitsTableEditorView.AddDataDisplay();
                    ActiveView(m_limitsTableEditorView);
                    m_limitsTableEditorView.SetupView();
                    m_graphView.ScanTraceGraphControl.FreqScanGraph.IsLimitEditorTurnedOn = true;
                }
                else
                {
                    m_graphView.AddDataDisplay();
                    ActiveView(m_graphView);
                    m_graphView.SetActiveView(this);
                    m_graphView.ScanTraceGraphControl.TurnOnDetBars();
                    m_graphView.ScanTraceGraphControl.FreqScanGraph.IsLimitEditorTurnedOn = false;
                }
            }
        }

        /// <summary>
        /// Returns the X list and the upper-limit list of the selected limit; SelectedLimit is
        /// 1-based, so a value of 2 returns LimitX[1] and LimitUpper[1].
        /// </summary>
        public static void LimitsXY(IDataDictionary data, out IListParameter limitX, out IListParameter limitY)
        {
            IIntParameter limitItem = data.SafeGet<IIntParameter>("SelectedLimit");
            int index = limitItem.Value - 1;
            IListParameterArray limitXArray = data.SafeGet<IListParameterArray>("LimitX");
            IListParameterArray limitUpperArray = data.SafeGet<IListParameterArray>("LimitUpper");
            limitX = limitXArray[index];
            limitY = limitUpperArray[index];
        }


        #region Focus Key Control
        /// <summary>
        /// Enter is handled in priority order: a numeric entry in progress takes the key; else a
        /// limit-table edit panel moves to its next cell; else, when the selected setting is
        /// Selected Signal, that signal's marking is toggled at its 1-based number minus 1.
        /// </summary>
        protected override void ProcessEnterKey()
        {
            if (this.ActiveFunction != null && this.ActiveFunction.InputInProgress())
            {
                this.ActiveFunction.InputText(Keys.Enter);
            }
            else if (this.PanelBase.CurrentContextInfo is LimitTableEditPanelInfo)
            {
                (this.PanelBase.CurrentContextInfo as LimitTableEditPanelInfo).NextCell();
            }
            else if (this.ActiveFunction != null && this.ActiveFunction.SelectedObject != null && ((ISetting)this.ActiveFunction.SelectedObject).Key == "Selected Signal")
            {
                IIntParameter measBarSelectedSig = m_data.SafeGet<IIntParameter>("Selected Signal");
                m_freqScanMeas.SignalListDataHandler.ToggleSignalMarkingAtIndex(measBarSelectedSig.Value - 1);
            }

        }

        /// <summary>
        /// Space toggles the marking of the selected signal only when Selected Signal is the
        /// selected setting, and a value of 0 is ignored.
        /// </summary>
        protected override void ProcessSpaceKeys()
        {
            if (this.ActiveFunction.SelectedObject != null && ((ISetting)this.ActiveFunction.SelectedObject).Key == "Selected Signal")
            {
                IIntParameter measBarSelectedSig = m_data.SafeGet<IIntParameter>("Selected Signal");
                if (measBarSelectedSig.Value != 0)
                {
                    m_freqScanMeas.SignalListDataHandler.ToggleSignalMarkingAtIndex(measBarSelectedSig.Value - 1);
                }
            }
        }

        /// <summary>
        /// For the Selected Signal setting the up key calls the base down handler, and
        /// ProcessDownKey does the reverse, so the direction is swapped for that setting only.
        /// Nothing happens when no setting is selected or the parameter is not visible.
        /// </summary>
        protected override void ProcessUpKey()
        {
            if (this.ActiveFunction.SelectedObject != null && this.ActiveFunction.SelectedObject != null && this.ActiveFunction.ParameterVisible)
            {
                if (((ISetting)this.ActiveFunction.SelectedObject).Key == "Selected Signal")
                {
                    base.ProcessDownKey();
                }
                else
                {
                    base.ProcessUpKey();
                }
            }

        }

        /// <summary>
        /// Mirror of ProcessUpKey: for Selected Signal the down key calls the base up handler,
        /// otherwise the base down handler.
        /// </summary>
        protected override void ProcessDownKey()
        {
            if (this.ActiveFunction.SelectedObject != null && this.ActiveFunction.SelectedObject != null && this.ActiveFunction.ParameterVisible)
            {
                if (((ISetting)this.ActiveFunction.SelectedObject).Key == "Selected Signal")
                {
                    base.ProcessUpKey();
                }
                else
                {
                    base.ProcessDownKey();
                }
            }

        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
