/*
 * Hosts the three Simple Measurement views (summary, result, parameter) in one container and
 * routes front-panel keys, knob and wheel input to whichever view is current; the default set
 * starts on the result view. It follows two measurement parameters: a ViewSelect change switches
 * the active view, and a SelectedRowNum change reopens the parameter soft panel for the new row,
 * both dispatched through ControlsHelper.SafeBeginInvoke. Drawing is driven by flags on the shared
 * SAMManager, which are read and cleared under its UIUpdateSyncRoot lock. Most hardware menu keys
 * open a blank soft panel that carries a menu name and m_helpContext.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Represents a view that contains all Simple Measurement Measurement views.
    /// </summary>
    [DesignerCategory("Code")]
    public class SAMViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Knob counts per scrolled line in the parameter view; DoRpg divides by it and rounds away
        /// from zero, so 5 counts scroll one line and 9 counts scroll two.
        /// </summary>
        private const double RBG_SENSITIVITY = 8;

        // Pointers to child views
        protected IMeasurement m_parentMeas;
        /// <summary>
        /// Shared with all three views; DrawResults reads and clears its ResultsRedraw and
        /// ResultsUpdated flags under its UIUpdateSyncRoot.
        /// </summary>
        protected SAMManager m_manager;
        protected SAMSummaryView m_summaryView;
        protected SAMResultView m_resultView;
        protected SAMParameterView m_parameterView;

        // UI Parameters and Indexers
        private IIntParameter m_selectedRowNum;
        protected IEnumParameter m_viewSelect;
        /// <summary>
        /// Passed as the help context to each soft panel this container opens, including the
        /// view-display panel, which reads it from args[2].
        /// </summary>
        protected int m_helpContext;


        /// <summary>
        /// The views follow the measurement's summary manager, its view choice and its selected
        /// parameter row.
        /// </summary>
        public SAMViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            m_parentMeas = theMeas;
            // Resolved at run time through dynamic: theMeas must expose a SAMManager property that
            // holds a SAMManager, otherwise the binding or the cast throws here.
            m_manager = (SAMManager)((dynamic)theMeas).SAMManager;
            // ViewSelect and SelectedRowNum are fetched once and kept; the handlers wired below
            // react to their changes.
            m_viewSelect = m_parentMeas.DataDictionary.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
            m_selectedRowNum = m_parentMeas.DataDictionary.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
            EventConnectionManager.Add(m_viewSelect, new EventHandler(ViewSelect_ValueChanged));
            EventConnectionManager.Add(m_selectedRowNum, new EventHandler(SelectedRowNum_ValueChanged));
            ActiveViewDisplayed += SAMViewContainer_ActiveViewDisplayed;
            // Runs last because the views it builds take m_manager and the data dictionary; it is
            // virtual, so a derived container's override runs here, before that derived
            // constructor's own body.
            CreateViews();
        }

        /// <summary>
        /// Setting ResultsUpdated makes the next DrawResults pass redraw the result table if the
        /// result view is current; otherwise the flag stays set until the result view is shown.
        /// </summary>
        private void SAMViewContainer_ActiveViewDisplayed(object sender, EventArgs e)
        {
            m_manager.ResultsUpdated = true; // Re-draw results since we are activated, data may be old
        }

        /// <summary>
        /// Each view fills the container and is registered with AddView before ActiveView picks
        /// one; DrawResults, SwitchView and the key handlers compare CurrentView against these
        /// three fields, so an override must assign the fields it wants those paths to recognize.
        /// </summary>
        protected virtual void CreateViews()
        {
            // These lines create the default set of views.  They will be overridden by derived measurements.
            // Create summary view
            m_summaryView = new SAMSummaryView(m_parentMeas.DataDictionary, m_manager);
            m_summaryView.ViewName = "Summary View";
            m_summaryView.Dock = DockStyle.Fill;
            AddView(m_summaryView);

            // Create result view
            m_resultView = new SAMResultView(m_manager);
            m_resultView.ViewName = "Result View";
            m_resultView.Dock = DockStyle.Fill;
            AddView(m_resultView);

            // Create parameter view
            m_parameterView = new SAMParameterView(m_parentMeas.DataDictionary, m_manager);
            m_parameterView.ViewName = "Parameter View";
            m_parameterView.Dock = DockStyle.Fill;
            AddView(m_parameterView);

            // Set View
            ActiveView(m_resultView);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ActiveViewDisplayed -= SAMViewContainer_ActiveViewDisplayed;

                // Each child view is disposed and its field nulled, so a repeated Dispose call
                // skips it.
                if (m_parameterView != null)
                {
                    m_parameterView.Dispose();
                    m_parameterView = null;
                }

                if (m_resultView != null)
                {
                    m_resultView.Dispose();
                    m_resultView = null;
                }

                if (m_summaryView != null)
                {
                    m_summaryView.Dispose();
                    m_summaryView = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs up to three steps under UIUpdateSyncRoot: a set ResultsRedraw rebuilds the result
        /// control, a set ResultsUpdated redraws its results only while the result view is shown,
        /// and then the current view refreshes its values or table on every call.
        /// </summary>
        protected override void DrawResults()
        {
            lock (m_manager.UIUpdateSyncRoot)
            {
                // Checked even when another view is current, so the result control is rebuilt
                // before it is next drawn.
                if (m_manager.ResultsRedraw)
                {
                    m_resultView.ResultControl.UpdateSamResultControl();
                    m_manager.ResultsRedraw = false;
                }

                // If the result view is hidden the flag stays true, so the results are drawn on
                // the first pass after that view becomes current.
                if (m_manager.ResultsUpdated && CurrentView == m_resultView)
                {
                    m_resultView.ResultControl.DrawResults();
                    m_manager.ResultsUpdated = false;
                }                

                // This refresh runs on every call regardless of the flags; a view other than these
                // three gets nothing.
                if (CurrentView == m_summaryView)
                {
                    m_summaryView.ResultControl.DrawValues();
                }
                else if (CurrentView == m_resultView)
                {
                    m_resultView.ResultControl.UpdateTable();
                }
                else if (CurrentView == m_parameterView)
                {
                    m_parameterView.ResultControl.DrawValues();
                }
            }
        }

        /// <summary>
        /// This and the menu-key handlers below open BlankPanelInfo with a menu name and
        /// m_helpContext instead of the base menu; Frequency and Trigger pass literal names where
        /// the others use ResourceCatalog entries.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.MarkerTo, this.m_helpContext }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.MarkerFunction, this.m_helpContext }));
        }

        protected override void ProcessMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.Marker, this.m_helpContext }));
        }

        protected override void ProcessPeakSearchKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.PeakSearch, this.m_helpContext }));
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { "Frequency", this.m_helpContext }));
        }

        // macro for measurement setup key, activates softkeys in meas setup menu
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.MeasSetup, this.m_helpContext }));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.Span, this.m_helpContext }));
        }

        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.AmplitudeYScale, this.m_helpContext }));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.BandWidth, this.m_helpContext }));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.TraceDetector, this.m_helpContext }));
        }

        protected override void ProcessViewDisplayKey()
        {
            // Opens the view selector with the container at index 0 and m_helpContext at index 2,
            // the index SAMViewDisplayPanelInfo reads its help context from.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SAMViewDisplayPanelInfo), new object[] { this, null, this.m_helpContext }, 1));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { "Trigger", this.m_helpContext }));
        }

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.SweepControl, this.m_helpContext }));
        }

        /// <summary>
        /// Up and Down scroll the current view by one line (-1 for up, +1 for down); only a view
        /// other than the three goes to the base handler.
        /// </summary>
        protected override void ProcessUpKey()
        {
            if (CurrentView == m_summaryView)
            {
                m_summaryView.ResultControl.ScrollLine(-1);
            }
            else if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(-1);
            }
            else if (CurrentView == m_parameterView)
            {
                m_parameterView.ResultControl.ScrollLine(-1);
            }
            else
            {
                base.ProcessUpKey();
            }
        }


        protected override void ProcessDownKey()
        {
            if (CurrentView == m_summaryView)
            {
                m_summaryView.ResultControl.ScrollLine(1);
            }
            else if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(1);
            }
            else if (CurrentView == m_parameterView)
            {
                m_parameterView.ResultControl.ScrollLine(1);
            }
            else
            {
                base.ProcessDownKey();
            }
        }

        /// <summary>
        /// Right and Left scroll the summary and result views the same way Down and Up do, but the
        /// parameter view gets the base handler's behaviour.
        /// </summary>
        protected override void ProcessRightKey()
        {
            if (CurrentView == m_summaryView)
            {
                m_summaryView.ResultControl.ScrollLine(1);
            }
            else if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(1);
            }
            else if (CurrentView == m_parameterView)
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
            if (CurrentView == m_summaryView)
            {
                m_summaryView.ResultControl.ScrollLine(-1);
            }
            else if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(-1);
            }
            else if (CurrentView == m_parameterView)
            {
                base.ProcessLeftKey();
            }
            else
            {
                base.ProcessLeftKey();
            }
        }

        /// <summary>
        /// The view test and the scroll run inside the delegate given to SafeBeginInvoke, so
        /// CurrentView is read when it runs. Summary scrolls by the raw count; the result view
        /// halves it and the parameter view divides by RBG_SENSITIVITY, rounding away from zero so
        /// any nonzero count moves at least one line: -3 in the result view gives Floor(-1.5) = -2,
        /// and 5 in the parameter view gives Ceiling(0.625) = 1.
        /// </summary>
        public override void DoRpg(int rpgCount)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate() 
            {
                if (this.CurrentView == m_summaryView)
                {
                    if (rpgCount < 0)
                    {
                        m_summaryView.ResultControl.ScrollLine(rpgCount);
                    }
                    else
                    {
                        m_summaryView.ResultControl.ScrollLine(rpgCount);
                    }
                }
                else if (CurrentView == m_resultView)
                {
                    if (rpgCount < 0)
                    {
                        m_resultView.ResultControl.ScrollLine((int)Math.Floor(rpgCount / 2.0));
                    }
                    else
                    {
                        m_resultView.ResultControl.ScrollLine((int)Math.Ceiling(rpgCount / 2.0));
                    }
                }
                else if (CurrentView == m_parameterView)
                {
                    if (rpgCount < 0)
                    {
                        m_parameterView.ResultControl.ScrollLine((int)Math.Floor(rpgCount / RBG_SENSITIVITY));
                    }
                    else
                    {
                        m_parameterView.ResultControl.ScrollLine((int)Math.Ceiling(rpgCount / RBG_SENSITIVITY));
                    }
                }
                else
                {
                    base.DoRpg(rpgCount);
                }
            });
        }

        /// <summary>
        /// Wheel input does nothing while one of the three views is current; only other views reach
        /// the base handler.
        /// </summary>
        public override void DoMouseWheel(MouseEventArgs e)
        {
            if (CurrentView != m_summaryView
                && CurrentView != m_resultView
                && CurrentView != m_parameterView)
            {
                base.DoMouseWheel(e);
            }
        }


        /// <summary>
        /// A SelectedRowNum change refreshes the parameter soft panel through SafeBeginInvoke on
        /// this control.
        /// </summary>
        private void SelectedRowNum_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate() 
            {
                UpdateSAMParamViewSoftPanel();
            });
        }

        /// <summary>
        /// Acts only while a SAMParamViewSoftPanel is the current soft panel. It first resets to a
        /// blank key panel and clears the active selection, then reopens the panel for the row now
        /// selected; SelectedRowNum is 1-based, so row 3 reads entry 2 of ScpiCommandTable for both
        /// the parameter object and its key.
        /// </summary>
        protected virtual void UpdateSAMParamViewSoftPanel()
        {
            // Update Softkey when selected row number changed. (in SAMViewContainer)
            if (PanelBase.CurrentContextInfo is SAMParamViewSoftPanel)
            {
                // Reset SoftPanel
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankKeyInfo), null));
                ActiveFunction.SelectedObject = null;
                IIntParameter selectedRowNum = m_parentMeas.DataDictionary.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
                object paramObj = m_manager.ScpiCommandTable.GetByIndex((int)(selectedRowNum.Value - 1));
                object key = m_manager.ScpiCommandTable.GetKey((int)(selectedRowNum.Value - 1));

                // execute SAMParamViewSoftPanel
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SAMParamViewSoftPanel), new object[] { m_parentMeas.DataDictionary, paramObj, key, this.m_helpContext }));
            }
        }

        private void ViewSelect_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate() 
            {
                SwitchView();
            });
        }

        /// <summary>
        /// Maps the ViewSelect value to a view. Measurement always clears the active selection;
        /// ResultMetrics clears it only when arriving from another view, so choosing it again keeps
        /// the selection; Parameter shows its view, then opens SAMParamViewSoftPanel for the
        /// selected row as UpdateSAMParamViewSoftPanel does. Any other value changes nothing.
        /// </summary>
        protected virtual void SwitchView()
		{
            // Switch View base on SAMViewSelect. (in SAMViewContainer)
            switch ((SAMDisplayStateFactory.ViewSelect)m_viewSelect.Value)
            {
                case SAMDisplayStateFactory.ViewSelect.Measurement:
                    ActiveFunction.SelectedObject = null;
                    ActiveView(m_summaryView);
                    break;
                case SAMDisplayStateFactory.ViewSelect.ResultMetrics:
                    if (_activeView != m_resultView)
                    {
                        ActiveFunction.SelectedObject = null;
                    }
                    ActiveView(m_resultView);
                    break;
                case SAMDisplayStateFactory.ViewSelect.Parameter:
                    ActiveView(m_parameterView);
                    IIntParameter uiParam = m_parentMeas.DataDictionary.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
                    // SelectedRowNum is 1-based; subtracting 1 gives the table index, so row 1
                    // maps to entry 0.
                    object paramObj = m_manager.ScpiCommandTable.GetByIndex((int)((IParameter<int>)uiParam).Value - 1);
                    object key = m_manager.ScpiCommandTable.GetKey((int)((IParameter<int>)uiParam).Value - 1);
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SAMParamViewSoftPanel), new object[] { m_parentMeas.DataDictionary, paramObj, key, this.m_helpContext })); // Show SAMParam View Softkey if SAMParamView is active.
                    break;
                default:
                    break;
            }
        }

        private delegate void DoRpgDel(int rpgCount);
    }
}
