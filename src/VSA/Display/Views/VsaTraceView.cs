/*
 * Hosts the VSA trace display and an optional marker table side by side in a docking manager, and
 * rebuilds that layout on the UI thread whenever the marker-table setting changes. The constructor
 * wires the zoom action and the marker-table parameter from the data dictionary and creates the
 * traces and marker-table results. Initialize must then be called with the measurement to lay out,
 * initialize both results and subscribe to state recall and preset. Window stepping, zoom and
 * current-window changes keep the traces result's layout and active trace in step with
 * SelectedWindow, and zoom requests are ignored while a state recall is in progress.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.VSA.Display.Views
{
    [DesignerCategory("")]
    public class VsaTraceView : ResultsView
    {
        private IContainer components;
        private IDataDictionary _data;
        /// <summary>
        /// Guards the setup of the docking layout and of the traces result; both locked blocks run
        /// from the constructor.
        /// </summary>
        private object m_lock = new object();
        private VsaTracesResult _tracesResult;
        private ResultControl _tableMarker;
        /// <summary>
        /// True between the application's StateRecalling and StateRecalled events; while it is set,
        /// zoom actions from the data dictionary are ignored.
        /// </summary>
        private bool _isStateRecall;
        private VsaImmediateAction _zoomWindowAction;
        private IBooleanParameter _isMarkerTable;

        public VsaTraceView(IDataDictionary data)
        {
            _data = data;
            InitializeComponent();
            // Both lookups are cast with as and used at once, so the dictionary must hold a
            // VsaImmediateAction for the zoom window and an IBooleanParameter for the marker
            // table.
            _zoomWindowAction = data[NameStringTraces.ZoomWindow] as VsaImmediateAction;
            _zoomWindowAction.OnAction += new VsaImmediateAction.ActionEventHandler(_zoomWindowAction_OnAction);
            _isMarkerTable =  data[NameStringMarker.MarkerTable] as IBooleanParameter;
            _isMarkerTable.AfterValueChanged += _isMarkerTable_ValueChanged;

            _tracesResult = new VsaTracesResult(this, data);
            InitializeResults();
            // Window indices are 1-based; the first trace window starts selected.
            SelectedWindow = 1;
        }

        private void InitializeResults()
        {
            lock (m_lock)
            {
                _tracesResult.Location = new Point(0, 0);
                _tracesResult.Name = "VsaTracesResult";
                _tracesResult.Size = new Size(1, 1);
                _tracesResult.TabIndex = 0;
                _dockingManager.SetEnableDocking(_tracesResult, true);
                _dockingManager.SetDockLabel(_tracesResult, "Traces");
            }
            _tableMarker = new VsaMkrTableResult(_data);
        }

        public void Initialize(IMeasurement theMeas)
        {
            // This only posts the layout work to the UI thread; the docking changes happen when
            // that work runs.
            UpdateLayout();
            _tracesResult.Initialize(theMeas);
            (_tableMarker as VsaMkrTableResult).Initialize(theMeas);

            theMeas.ParentApplication.StateRecalling += new EventHandler(OnStateRecalling);
            theMeas.ParentApplication.StateRecalled += new EventHandler(OnStateRecalled);
            (_data as ISaveRecallable).Presetted += new EventHandler(OnPresetted);
        }

        public bool IsZoomed
        {
            get
            {
                return _zoomedIn;
            }
        }

        /// <summary>
        /// Maps a 1-based window index to the next one, wrapping after the last: with four windows,
        /// 2 gives 3 and 4 gives 1.
        /// </summary>
        private int NextWindowIndex(int inx)
        {
            return (1 + (inx - 1 + 1) % NextWindowList.Count);
        }

        /// <summary>
        /// Takes a 1-based window index and converts it to the 0-based index that VectorResult
        /// expects; a hidden trace makes the traces result redo its layout around that window, and
        /// a missing trace is ignored.
        /// </summary>
        private void CheckVisibleWindow(int selectedWindow)
        {
            VsaTraceResult trace = VectorResult(selectedWindow - 1);
            if (trace != null && !trace.Visible)
            {
                _tracesResult.UpdateLayout(selectedWindow);
            }
        }

        /// <summary>
        /// Pixels used between stacked controls. The border term is forced to zero, so the result
        /// is the splitter width times one less than the control count: with a 4-pixel splitter and
        /// two controls it is 4. Negative counts give 0.
        /// </summary>
        private int PixelExtra(int nControls)
        {
            if (nControls < 0)
                return 0;

            int border = _dockingManager.PaintBorders ? 1 : 0;
            // Do not account for the _dockingManager.PaintBorders...  When not paint border, the canvas
            //  ignores the 2 vertical lines(1 above OvldIndicator and 1 below VectorErrors indicator)...
            border = 0;
            return (2 * border * nControls + _dockingManager.SplitterWidth * (nControls - 1));

        }

        /// <summary>
        /// Per-control size after removing splitters, rounded down by integer division: 400 pixels
        /// over three controls with a 4-pixel splitter gives (400 - 8) / 3 = 130.
        /// </summary>
        private int PixelTrace(int sizeWindow, int nControls)
        {
            return (sizeWindow - PixelExtra(nControls)) / nControls;
        }

        public int VectorWindowIndex(int inx0)
        {
            return _tracesResult.VectorWindowIndex(inx0);
        }

        public VsaTraceResult VectorResult(int inx0)
        {
            return _tracesResult.VectorResult(inx0);
        }

        public DrawEngineCtl[] DrawEngineControls
        {
            get
            {
                return _tracesResult.DrawEngineControls;
            }
        }

        public ResultControl[] ResultControls
        {
            get
            {
                return _tracesResult.ResultControls;
            }
        }

        /// <summary>
        /// Under WPF presentation the table's docking and visibility are left as they are.
        /// Otherwise docking is set on each call, the dock label is read from the table's
        /// ITableDockControl only when enabling, and Visible is written only when it differs.
        /// </summary>
        private void SetEnableDocking( ResultControl table, bool enable) 
        {
            // Disabled While WPF conversion is WIP for ResultControl(separate story).
            // Enabled once ResultControl has WPF support.
			if (VxaUxaUtil.IsWpfPresentation())
			{
				return;
			}
			ITableDockControl tableDockControl = table as ITableDockControl;
			//Set the Dock Properties (set every time, to help with preset state behavior)
			_dockingManager.SetEnableDocking(table, enable);
			if (enable)
			{
				_dockingManager.SetDockLabel(table, tableDockControl.TblDockLabel);
			}
			if (table.Visible != enable)
			{
				table.Visible = enable;
			}
		}

		/// <summary>
		/// Splits the client width between traces on the left and table on the right. The table
		/// gets its requested TblDockSize, capped at the width less one splitter: a width of 1000
		/// with a 4-pixel splitter gives 996, so a request of 300 leaves 696 for the traces, and a
		/// request of 1200 is cut to 996, leaving the traces none. The table must implement
		/// ITableDockControl.
		/// </summary>
		private void SetTableSize(ResultControl table)
		{
			ITableDockControl tableDockControl = table as ITableDockControl;
			DockingStyle dockingStyle = tableDockControl.TblDockStyle;

			int nHeightBottom = this.ClientSize.Width - PixelExtra(2);
			int nHeightTable = tableDockControl.TblDockSize;
			if (nHeightTable > nHeightBottom)
			{
				nHeightTable = nHeightBottom;
			}
			// _tracesResult will be on the left and table will be on the right of _tracesResult
			// Should be fixed size
			_dockingManager.DockControl(_tracesResult, this, DockingStyle.Left, (nHeightBottom - nHeightTable)); 
			// Trace canvas will fill remaining area but will specify the size of the table as temporary size
			_dockingManager.DockControl(table, _tracesResult, DockingStyle.Right, nHeightTable);           
		}

        /// <summary>
        /// Rebuilds the docking layout on the UI thread, showing the marker table only when the
        /// marker-table parameter is true.
        /// </summary>
        private void UpdateLayout()
        {
            // the invoking code will execute asynchronously to avoid blocking the UI thread.
            ControlsHelper.SafeBeginInvoke(this, 
            new MethodInvoker
            (() => { 
                ResultControl markerTable = null;
                ITableDockControl markerTblDockCtrl;
                
                try
                {
                    // If the docking panels cannot be locked, the error is written to the console
                    // and the layout is left unchanged.
                    _dockingManager.LockDockPanelsUpdate();
                }
                catch (Exception e)
                {
                    Console.WriteLine("LockDockPanelsUpdate error {0}", e.Message);
                    return;
                }
                // The size-change handler is detached before it may be attached again, so repeated
                // layouts while the table is visible do not stack duplicate subscriptions.
                if (_tableMarker.Visible)
                {
                    (_tableMarker as ITableDockControl).OnTblDockSizeChange -= new TblDockSizeChangeHandler(OnTblDockSizeChange);
                }
                if (_isMarkerTable.Value == true)
                {
                    markerTable = _tableMarker;
                    (markerTable as ITableDockControl).OnTblDockSizeChange += new TblDockSizeChangeHandler(OnTblDockSizeChange);
                }
                else
                {
                    {
                        this.SetEnableDocking(_tableMarker, false);
                    }
                }

                markerTblDockCtrl = markerTable as ITableDockControl;
                if (markerTblDockCtrl != null)
                {
                    this.SetEnableDocking(markerTable, true);
                    DockingStyle dockingStyle = markerTblDockCtrl.TblDockStyle;
                    //Do this before UnlockDockPanelsUpdate to try to preventtemporary table size from being used for too big a Tab
                    _dockingManager.DockControl(_tracesResult, this, DockingStyle.Left, this.ClientSize.Height);
                    _dockingManager.DockControl(markerTable, _tracesResult, DockingStyle.Right, this.ClientSize.Height);
                    _dockingManager.ShowCaption = false;
                    _dockingManager.DockToFill = true;
                    _dockingManager.UnlockDockPanelsUpdate();

                    SetTableSize(markerTable);

                }                
                else
                {
                    // Do this before UnlockDockPanelsUpdate to try to preventtemporary table size from being used for too big a Tab
                    _dockingManager.DockControl(_tracesResult, this, DockingStyle.Right, this.ClientSize.Height);
                    _dockingManager.ShowCaption = false;
                    _dockingManager.DockToFill = true;
                    _dockingManager.UnlockDockPanelsUpdate();
                    // After unlocking, the traces are docked again on their own, with no table
                    // beside them.
                    _dockingManager.DockControl(_tracesResult, this, DockingStyle.Right, this.ClientSize.Height);
                }
                // Caption and fill settings are set again after either branch.
                _dockingManager.ShowCaption = false;
                _dockingManager.DockToFill = true;
            }));

        }

        /// <summary>
        /// Raised by the marker table when its requested dock size changes; only a visible table is
        /// resized.
        /// </summary>
        private void OnTblDockSizeChange()
        {
            if (_tableMarker.Visible)
            {
                this.SetTableSize(_tableMarker);			
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Restores the saved dock layout from this class's resources between BeginInit and EndInit
        /// on the docking manager.
        /// </summary>
        private void InitializeComponent()
        {
            lock (m_lock)
            {
                ResourceManager resources = new ResourceManager(typeof(VsaTraceView));
                ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
                //
                // _dockingManager
                //
                this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
                //
                // VsaTraceView
                //
                this.Name = "VsaTraceView";
                ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            }
        }

        /********************************************************************
        /// Trace Functions
        /********************************************************************/
        #region Trace moving Functions
        protected override void DoNextWindow()
        {
            // The upcoming window is revealed before the base class advances SelectedWindow, and
            // the newly selected trace is then marked active.
            CheckVisibleWindow(NextWindowIndex(SelectedWindow));
            base.DoNextWindow();
            _tracesResult.SetActiveTrace(SelectedWindow);
        }

        /// <summary>
        /// Toggles the zoom flag and lays out the traces again around the selected window.
        /// </summary>
        protected override void DoZoomWindow()
        {
            _zoomedIn = !_zoomedIn;
            _tracesResult.UpdateLayout(SelectedWindow);
        }

        public override void Zoom(bool val)
        {
            // Acts only when the requested state differs, so repeated calls with the same value do
            // nothing.
            if (val != _zoomedIn)
            {
                DoZoomWindow();
            }
        }
        public override IResultControl CurrentWindow
        {
            get
            {
                return base.CurrentWindow;
            }
            set
            {
                // Finds the 1-based key of the control being selected and reveals its trace if
                // hidden, before the base class switches to it.
                foreach (KeyValuePair<int, IResultControl> pair in NextWindowList)
                {
                    if (pair.Value == value)
                    {
                        CheckVisibleWindow(pair.Key);
                        break;
                    }
                }
                base.CurrentWindow = value;
                _tracesResult.SetActiveTrace(SelectedWindow);
            }
        }
        #endregion

        /// <summary>
        /// Loading dock state only lays out the traces again around the selected window.
        /// </summary>
        protected override void DoLoadDockState()
        {
            _tracesResult.UpdateLayout(SelectedWindow);
        }
        protected override void DoSaveDockState()
        {
        }
        private delegate void DelegateNoParm();

        void _zoomWindowAction_OnAction()
        {
            // Zoom requests are dropped while a state is being recalled.
            if (_isStateRecall)
            {
                return;
            }
            ZoomWindow();
        }

        void _isMarkerTable_ValueChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        void OnStateRecalling(object sender, EventArgs e)
        {
            _isStateRecall = true;
        }
        void OnStateRecalled(object sender, EventArgs e)
        {
            _isStateRecall = false;
        }

        /// <summary>
        /// After a preset the view is returned to the unzoomed layout.
        /// </summary>
        void OnPresetted(object sender, EventArgs e)
        {
            // Do not zoom in when preset for this purpose.  Zoom back out
            if (IsZoomed)
            {
                ZoomWindow();
            }
        }
    }
}
