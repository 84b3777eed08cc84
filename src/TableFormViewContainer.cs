/*
 * Hosts three table views for a measurement (summary, result and parameter) and shows the one the
 * view-select parameter names. The summary and result tables are each drawn by a manager; the
 * parameter view works from the measurement's parameter command table. The constructor subscribes
 * to parameter and measurement events first. CreateViews then builds managers and views and ends
 * with SwitchView. Result updates, the dirty marker, theme changes and view display all end in
 * Signal calls on the managers, while DrawResults draws only the current view. Front-panel keys
 * either scroll the current table or open a blank soft panel carrying _helpContext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.Sa.System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.Data.ServiceModels;
using ResultControl = Agilent.Vsa.Display.ResultControl;
using BlankPanelInfo = Agilent.SA.Application.BlankPanelInfo;
using Agilent.SA.Utils.Debugging;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    public partial class TableFormViewContainer : MeasurementViewContainer
    {
        #region Constants

        /// <summary>
        /// Knob ticks per line, used only in the parameter view. DoRpg divides by it and rounds
        /// away from zero, so 3 ticks move one line and 17 move three.
        /// </summary>
        private const double RBG_SENSITIVITY = 8.0;

        #endregion

        #region Data Members

        protected IMeasurement _parentMeas;
        protected ParameterSCPICommandTable _parameterScpiCommandTable;
        protected TableFormSummaryTableManager _summaryTableManager;
        protected TableFormResultTableManager _resultTableManager;
        protected TableFormSummaryView _summaryTableView;
        protected TableFormResultView _resultTableView;
        protected SAMParameterView _parameterTableView;
        /// <summary>
        /// 1-based row of the parameter table; the panel code subtracts one to index the command
        /// table.
        /// </summary>
        private IIntParameter _selectedRowNum;
        protected IEnumParameter _viewSelect;
        /// <summary>
        /// Not assigned in this class, so it stays 0 unless a subclass sets it; every blank soft
        /// panel below carries it.
        /// </summary>
        protected int _helpContext; // help context for SoftPanelActivationInfo

        /// <summary>
        /// Passed together to SAMParamViewSoftPanel wherever the parameter panel is opened, from
        /// SwitchView and from a row change.
        /// </summary>
        private const int ParameterList_HelpmapId = 41275;
        private const int Value_HelpmapId = 41276;

        /// <summary>
        /// Must be set in CreateResultCategories, because CreateViews hands it to both managers
        /// right after that call. The base hook leaves it unset, so the managers get null unless a
        /// subclass assigns it.
        /// </summary>
        public IEnumerable<ICategory> ResultCategories { get; protected set; }

        #endregion
        
        #region Events
       
        private void TableFormViewContainer_ActiveViewDisplayed(object sender, EventArgs e)
        {
            // Whenever a view becomes active, both table managers are signalled, not only the one
            // on show.
            SignalTableUpdateToTableViews();
        }

        #endregion

        /// <summary>
        /// The tables follow the measurement's parameter command table (its summary manager), its
        /// view choice, its selected parameter row and the theme.
        /// </summary>
        public TableFormViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            _parentMeas = theMeas;
            // SAMManager is bound at run time through dynamic. A measurement without that member,
            // or whose value is not a ParameterSCPICommandTable, fails here with an exception
            // instead of at compile time. CreateViews later casts the same object to SAMManager.
            _parameterScpiCommandTable = (ParameterSCPICommandTable)((dynamic)theMeas).SAMManager;
            _viewSelect = _dataDictionary.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
            _selectedRowNum = _dataDictionary.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
            EventConnectionManager.Add(_viewSelect, new EventHandler(ViewSelect_ValueChanged));
            EventConnectionManager.Add(_selectedRowNum, new EventHandler(SelectedRowNum_ValueChanged));
            EventConnectionManager.Add(_dataDictionary.SafeGet<IEnumParameter>("Themes"), new EventHandler(OnThemeChanged));
            ActiveViewDisplayed += TableFormViewContainer_ActiveViewDisplayed;
            EventConnectionManager.Add(_dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker"), OnDirtyMarker_ValueChanged);
            // The measurement's ResultUpdated event is connected by name; it signals only the
            // result manager.
            EventConnectionManager.Add(theMeas, OnResultUpdated, "ResultUpdated");
            // Views are built last; CreateViews ends by calling SwitchView, which reads
            // _viewSelect, so the parameter must already be fetched.
            CreateViews();
        }

        /// <summary>
        /// The summary, result and parameter views, each table under its manager; then the view
        /// the view choice names is shown.
        /// </summary>
        protected virtual void CreateViews()
        {
            // Runs first, because both managers take ResultCategories in their constructors.
            CreateResultCategories();
            _summaryTableManager = new TableFormSummaryTableManager(ResultCategories, DataObject.SyncRoot,
                _dataDictionary.SafeGet<IBooleanParameter>(SAMParameterNameString.ShowAllSummaryItems));
            _resultTableManager = new TableFormResultTableManager(ResultCategories, DataObject.SyncRoot);

            _summaryTableView = new TableFormSummaryView();
            _summaryTableView.ViewName = NameStrings.SummaryViewName;
            // Each manager draws into its own view's table control; the parameter view has no
            // manager and draws through its own ResultControl.
            _summaryTableManager.ResultTableControl = _summaryTableView.ResultControl.TableControl;
            AddView(_summaryTableView);

            _resultTableView = new TableFormResultView();
            _resultTableView.ViewName = NameStrings.ResultViewName;
            _resultTableManager.ResultTableControl = _resultTableView.ResultControl.TableControl;
            AddView(_resultTableView);

            _parameterTableView = new SAMParameterView(_dataDictionary, (SAMManager)_parameterScpiCommandTable);
            _parameterTableView.ViewName = NameStrings.ParameterViewName;
            AddView(_parameterTableView);

            // The row hook runs once all views exist, and SwitchView runs last, so the chosen view
            // (and for the parameter view, its soft panel) comes up during construction.
            AddRowRelatedParameterEvents();
            SwitchView();
        }

        private void DrawResultTableForParameterView()
        {
            _parameterTableView.ResultControl.DrawValues();
        }

        protected virtual void CreateResultCategories()
        {
        }
        
        protected virtual void AddRowRelatedParameterEvents()
        {
        }
        
        #region protected Methods

        protected override void Activate()
        {
            base.Activate();
            // The theme is re-applied on each activation by passing the Themes parameter as
            // sender, which ApplyTheme needs.
            OnThemeChanged(_dataDictionary.SafeGet<IEnumParameter>("Themes"), EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the three views are released here, each set to null so a second Dispose skips
            // it.
            if (disposing)
            {
                if (_parameterTableView != null)
                {
                    _parameterTableView.Dispose();
                    _parameterTableView = null;
                }

                if (_resultTableView != null)
                {
                    _resultTableView.Dispose();
                    _resultTableView = null;
                }

                if (_summaryTableView != null)
                {
                    _summaryTableView.Dispose();
                    _summaryTableView = null;
                }
            }

            base.Dispose(disposing);
        }

        protected override void DrawResults()
        {
            // Dispatch is by the view's name string, which CreateViews sets from NameStrings; a
            // view with any other name draws nothing.
            switch (CurrentView.ViewName)
            {
                case NameStrings.SummaryViewName:
                    _summaryTableManager.DrawResultTable();
                    break;

                case NameStrings.ResultViewName:
                    _resultTableManager.DrawResultTable();
                    break;

                case NameStrings.ParameterViewName:
                    DrawResultTableForParameterView();
                    break;

                default:
                    break;
            }
        }

        protected override void ProcessNextMarkerKey()
        {
            // This key and the soft-panel keys below open a blank panel titled from a resource
            // string, carrying _helpContext as the help id.
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    SoftpanelResources.MarkerTo,
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    SoftpanelResources.MarkerFunction,
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessMarkerKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    SoftpanelResources.Marker,
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessPeakSearchKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    SoftpanelResources.PeakSearch,
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessFrequencyKey()
        {
            // The title here is a literal string, as is the trigger key's, not a
            // SoftpanelResources entry.
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    "Frequency",
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    SoftpanelResources.MeasSetup,
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    SoftpanelResources.Span,
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    SoftpanelResources.AmplitudeYScale,
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    SoftpanelResources.BandWidth,
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo), SoftpanelResources.TraceDetector,
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessViewDisplayKey()
        {
            // Unlike the other keys, View/Display opens the view display panel type, with this
            // container and _helpContext in its argument array.
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(SAMViewDisplayPanelInfo),
                    new object[] { this, null, _helpContext }, 1)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    "Trigger",
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    SoftpanelResources.SweepControl,
                    _helpContext)); // Helpmap id - Constant Value for both panel and key
        }

        #region Hard keys / Rotary knob

        protected override void ProcessUpKey()
        {
            // In the summary and result tables, Up moves one row back; in the parameter view it
            // scrolls one line back. Any other view goes to the base handler.
            if (CurrentView == _summaryTableView)
            {
                _summaryTableManager.ScrollTableBy(-1);
            }
            else if (CurrentView == _resultTableView)
            {
                _resultTableManager.ScrollTableBy(-1);
            }
            else if (CurrentView == _parameterTableView)
                _parameterTableView.ResultControl.ScrollLine(-1);
            else base.ProcessUpKey();
        }

        protected override void ProcessDownKey()
        {
            if (CurrentView == _summaryTableView)
            {
                _summaryTableManager.ScrollTableBy(1);
            }
            else if (CurrentView == _resultTableView)
            {
                _resultTableManager.ScrollTableBy(1);
            }
            else if (CurrentView == _parameterTableView)
                _parameterTableView.ResultControl.ScrollLine(1);
            else base.ProcessDownKey();
        }

        protected override void ProcessRightKey()
        {
            // Right scrolls forward like Down in the summary and result tables; in the parameter
            // view it falls through to the base handler, as for any other view.
            if (CurrentView == _summaryTableView)
            {
                _summaryTableManager.ScrollTableBy(1);
            }
            else if (CurrentView == _resultTableView)
            {
                _resultTableManager.ScrollTableBy(1);
            }
            else if (CurrentView == _parameterTableView)
            {
              base.ProcessRightKey();
            }
            else
            {
                base.ProcessRightKey();
            }
        }

        protected override void ProcessLeftKey()
        {
            // Mirror of ProcessRightKey, one row back.
            if (CurrentView == _summaryTableView)
            {
                _summaryTableManager.ScrollTableBy(-1);
            }
            else if (CurrentView == _resultTableView)
            {
                _resultTableManager.ScrollTableBy(-1);
            }
            else if (CurrentView == _parameterTableView)
            {
                base.ProcessLeftKey();
            }
            else
            {
                base.ProcessLeftKey();
            }
        }

        private void RpgStep(int numberOfTicks)
        {
            // Steps the numeric parameter selected in the active function by the tick count; a
            // missing or non-numeric selection is ignored.
            if (ActiveFunction != null)
            {
                INumericParameter numPar = ActiveFunction.SelectedObject as INumericParameter;
                if (numPar != null)
                    numPar.RpgStep(numberOfTicks);
            }
        }

        #endregion

        #region RPG

        private delegate void DoRpgDel(int rpgCount);

        public override void DoRpg(int rpgCount)
        {
            // CurrentView is read inside the delegate, when it runs. The summary and result tables
            // scroll by the full tick count; only the parameter view divides by RBG_SENSITIVITY.
            ControlsHelper.SafeBeginInvoke(this, (() =>
                {
                    if (CurrentView == _summaryTableView)
                    {
                        _summaryTableManager.ScrollTableBy(rpgCount);
                    }
                    else if (CurrentView == _resultTableView)
                    {
                        _resultTableManager.ScrollTableBy(rpgCount);
                    }
                    else if (CurrentView == _parameterTableView)
                    {
                        // Floor for negative counts and Ceiling for positive ones round away from
                        // zero: -3 gives Floor(-0.375) = -1 and 3 gives Ceiling(0.375) = 1. Any
                        // nonzero count therefore moves at least one line, and 0 moves none.
                        if (rpgCount < 0)
                            _parameterTableView.ResultControl.ScrollLine((int) Math.Floor(rpgCount/RBG_SENSITIVITY));
                        else
                            _parameterTableView.ResultControl.ScrollLine((int) Math.Ceiling(rpgCount/RBG_SENSITIVITY));
                    }
                    else
                        base.DoRpg(rpgCount);
                }));
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            // Only the result view scrolls, one row per wheel event whatever the Delta size. The
            // summary and parameter views take the event and do nothing; only other views reach
            // the base.
            if (CurrentView == _summaryTableView)
            {
            }
            else if (CurrentView == _resultTableView)
            {
                // A positive Delta scrolls back one row; zero or negative scrolls forward one.
                if (e.Delta > 0) //Adjust table row up and down
                    _resultTableManager.ScrollTableBy(-1);
                else
                    _resultTableManager.ScrollTableBy(1);
            }
            else if (CurrentView == _parameterTableView)
            {
            }
            else
                base.DoMouseWheel(e);
        }

        #endregion //RPG

        #region SelectedRowNumChange
        private void SelectedRowNum_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Acts only while the parameter soft panel is open; otherwise the new row is
                // picked up by SwitchView when the parameter view is chosen.
                if (PanelBase.CurrentContextInfo is SAMParamViewSoftPanel)
                {
                    // The panel is first switched to a blank key context and the active selection
                    // dropped, then opened again for the new row's parameter and key.
                    PanelBase.SetContext(
                        new SoftPanelActivationInfo(typeof(BlankKeyInfo), null));
                    ActiveFunction.SelectedObject = null;

                    var selectedRow = _parentMeas.DataDictionary.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
                    // Row numbers start at 1 and table indices at 0, so row 1 reads entry 0. The
                    // row is read again from the measurement's dictionary, not from
                    // _selectedRowNum.
                    object parameter = _parameterScpiCommandTable.ScpiCommandTable.GetByIndex(selectedRow.Value - 1);
                    object key = _parameterScpiCommandTable.ScpiCommandTable.GetKey(selectedRow.Value - 1);
                    PanelBase.SetContext(
                        new SoftPanelActivationInfo(
                            typeof(SAMParamViewSoftPanel),
                            _parentMeas.DataDictionary,
                            parameter,
                            key,
                            ParameterList_HelpmapId,
                            Value_HelpmapId // ParameterView RPG value
                            ));
                }
            });
        }

        #endregion

        #region ViewSelectChange

        private void ViewSelect_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                SwitchView();
            });
        }

        protected virtual void SwitchView()
        {
            // Runs on the calling thread: ViewSelect_ValueChanged passes it to SafeBeginInvoke,
            // while CreateViews calls it directly.
            var viewselect = (SAMDisplayStateFactory.ViewSelect)_viewSelect.Value;
            switch (viewselect)
            {
                case SAMDisplayStateFactory.ViewSelect.Summary:
                    // Going to the summary always clears the active selection.
                    ActiveFunction.SelectedObject = null;
                    ActiveView(_summaryTableView);
                    break;

                case SAMDisplayStateFactory.ViewSelect.Result:
                    // The selection is kept when the result view is already active and cleared
                    // only when coming from another view.
                    if (_activeView != _resultTableView)
                        ActiveFunction.SelectedObject = null;
                    ActiveView(_resultTableView);
                    break;

                case SAMDisplayStateFactory.ViewSelect.Parameter:
                    // The parameter view also opens the soft panel for the selected row, using the
                    // same 1-based to 0-based lookup as SelectedRowNum_ValueChanged.
                    ActiveView(_parameterTableView);
                    var selectedRow =
                        _parentMeas.DataDictionary.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
                    object parameter =
                        _parameterScpiCommandTable.ScpiCommandTable.GetByIndex(selectedRow.Value - 1);
                    object key = _parameterScpiCommandTable.ScpiCommandTable.GetKey(selectedRow.Value - 1);
                    PanelBase.SetContext(
                        new SoftPanelActivationInfo(
                            typeof(SAMParamViewSoftPanel), _parentMeas.DataDictionary,
                            parameter, key, ParameterList_HelpmapId, Value_HelpmapId));
                    break;

                // Any other value leaves the current view as it is.
                default:
                    break;

            }
        }

        #endregion

        /// <summary>
        /// Target for the events a subclass connects in AddRowRelatedParameterEvents; it signals
        /// both table managers.
        /// </summary>
        protected virtual void OnRowRelatedParameter_ValueChanged(object sender, EventArgs e)
        {
            SignalTableUpdateToTableViews();
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The sender is handed to ApplyTheme, which casts it to IEnumParameter, so this
                // handler suits only the Themes parameter.
                ApplyTheme(sender);
            });
        }

        private void OnDirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter param = sender as IBooleanParameter;
            // Only a true marker triggers a result update; setting it false does nothing here.
            if (param != null && param.Value)
                _resultTableManager.SignalResultUpdate();
        }

        private void OnResultUpdated(Object sender, EventArgs e)
        {
            _resultTableManager.SignalResultUpdate();
        }

        private void ApplyTheme(object sender)
        {
            // The summary and result views get the theme and a table refresh; the parameter view
            // is not themed here.
            _resultTableView.ResultControl.ApplyTheme((Themes)((IEnumParameter)sender).Value);
            _resultTableManager.SignalTableUpdate();
            _summaryTableView.ResultControl.ApplyTheme((Themes)((IEnumParameter)sender).Value);
            _summaryTableManager.SignalTableUpdate();
        }

        #endregion

        #region SAM Methods
        private void SignalTableUpdateToTableViews()
        {
            _summaryTableManager.SignalTableUpdate();
            _resultTableManager.SignalTableUpdate();
        }

        #endregion

        [DesignerCategory("")]
        public class NameStrings
        {
            /// <summary>
            /// Constants, so DrawResults can use them as case labels; each must match the ViewName
            /// assigned in CreateViews.
            /// </summary>
            public const string SummaryViewName = "Summary View";
            public const string ResultViewName = "Result View";
            public const string ParameterViewName = "Parameter View";
        }
    }
}
