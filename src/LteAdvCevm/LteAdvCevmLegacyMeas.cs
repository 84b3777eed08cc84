/*
 * Hosts the composite EVM measurement's screen: a table-form container that switches among
 * summary, result and parameter table views and an RF envelope graph. A measurement bar shows
 * averaging/hold progress in its F1 cell. The constructor wires parameter events, and DrawResults
 * then checks two flags: the measurement's ProgressChanged, which refreshes the bar, and the SAM
 * manager's ResultsUpdated, which redraws the envelope under the manager's UI sync lock. Changes
 * to the selected component carrier and the view-select value both lead into SwitchView.
 * Front-panel keys swap the soft panel, most of them to blank panels.
 */
using System;
using System.Drawing;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.LteAdvCommon;
using Agilent.SA.Types;
using Agilent.SA.UI;
using Agilent.SA.Utils;
using Agilent.SA.VectorSignalAnalysis;
using Agilent.SA.Vsa.LTE;
using Xsa.Application.Graph.DrawEngine;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.DataLoader;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.LteAdvCevm
{
    /// <summary>
    /// LteAdvCevmMeasBar
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    internal class LteAdvCevmMeasBar : LteAdvMeasBar
    {

        /// <summary>
        /// Percentage text shown in cell F1 while averaging/hold is on; it is looked up by name in
        /// InitializeDataObject.
        /// </summary>
        private IDoubleParameter _progressPercentage;
        /// <summary>
        /// Gates cell F1: true shows the progress text, false clears it.
        /// </summary>
        private IBooleanParameter _avgEnable;

        /// <summary>
        /// Constructor
        /// </summary>
        public LteAdvCevmMeasBar(IMeasurement meas)
            : base(meas, true, false)
        {

        }

        /// <summary>
        /// InitializeDataObject
        /// </summary>
        protected override void InitializeDataObject()
        {
            base.InitializeDataObject();
            // DrawCounts dereferences both fields set here, so these lookups must run before
            // InitializeCells or any value-changed event calls it.
            _progressPercentage = DataDictionary.SafeGet<IDoubleParameter>("ProgressPercentage");
            _avgEnable = DataDictionary.SafeGet<IBooleanParameter>("Lte Adv Avg/Hold State");
        }

        protected override void InitializeCells()
        {
            base.InitializeCells();
            // Fills F1 once at setup, so the cell matches the current avg/hold state before any
            // change event fires.
            DrawCounts();
        }


        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectionManager)
        {
            // The base registration runs first. The removals after it drop the manager's
            // connections for the generic average counter, number and state, leaving F1 tied to
            // the LTE Advanced avg/hold state and to the progress redraws requested by the
            // container.
            base.InitializeValueChangedEvents(eventConnectionManager);
            // The direct call after subscribing syncs F1 with the state as it stands now;
            // otherwise the handler would run only on the next change.
            eventConnectionManager.Add(_avgEnable, OnAvgState_valueChanged);
            OnAvgState_valueChanged(_avgEnable, EventArgs.Empty);

            // Avg/Hold State
            eventConnectionManager.Remove(DataDictionary.SafeGet<IIntParameter>("Average Counter"));
            eventConnectionManager.Remove(DataDictionary.SafeGet<IIntParameter>("Average Number"));
            eventConnectionManager.Remove(DataDictionary.SafeGet<IBooleanParameter>("Average State"));
        }


     
        /// <summary>
        /// update F1 cell
        /// </summary>
        public override void DrawCounts()
        {

            // Example: with avg/hold on and a FormattedValue of "40", F1 reads "Avg|Hold: 40".
            // With it off, F1 is emptied rather than left showing a stale count.
            if (_avgEnable.Value)
            {
                this.CellF1 = "Avg|Hold: " + _progressPercentage.FormattedValue;
            }
            else
            {
                this.CellF1 = "";
            }
        }

        private void OnAvgState_valueChanged(object sender, EventArgs e)
        {
            // Only DrawCounts runs here and the sender and event data are ignored, so the initial
            // direct call with EventArgs.Empty behaves like a real change.
            this.SafeBeginInvoke(delegate()
            {
                           DrawCounts();
            });

        }
    }

    [System.ComponentModel.DesignerCategory("")]
    public class LteAdvCevmViewContainer : TableFormViewContainer
    {

        private System.ComponentModel.Container components = null;
        
        private IEnumParameter _selectedCC; // selected Component Carrier


        private LteAdvCevmMeasurement _meas;

        /// <summary>
        ///  reference to SAM
        /// </summary>
        private LteAdvSAMManager _samManager;


        /// <summary>
        /// Created once in CreateViews and kept for the container's lifetime. SwitchView,
        /// DrawResults and the visibility handlers all refer to this one instance.
        /// </summary>
        private RfEnvelopeView m_RfEnvelopeView;

        /// <summary>
        /// LteAdvCevmViewContainer
        /// </summary>
        public LteAdvCevmViewContainer(IMeasurement parentMeas, IApplicationView parentView, SoftPanelActivationInfo frequencyPanel)
            : base(parentMeas, parentView)
		{
            this.Name = this.GetType().ToString();
            // Both casts are explicit, so a parent measurement or SAM manager of another type
            // makes the constructor throw InvalidCastException.
            _meas = (LteAdvCevmMeasurement)parentMeas;
			_samManager = (LteAdvSAMManager)_meas.SAMManager;
            
            InitializeComponent();

            // The bar is added as a child control and also stored as MeasurementBar, which
            // DrawResults casts back to LteAdvCevmMeasBar to refresh F1.
            LteAdvCevmMeasBar measurementControls = new LteAdvCevmMeasBar(parentMeas);
            this.Controls.Add(measurementControls);
            MeasurementBar = measurementControls;

            // call this BEFORE initializing results
            UpdateAssociations();

			// Bind Measurement Bar Control events
            measurementControls.InitializeValueChangedEvents(EventConnectionManager);

            //  Termination provider
            TerminationProvider = new SOAppsTerminationProvider(_parentMeas.DataDictionary);

            IsDynamic = true;
            // Keeps the frequency panel passed in; ProcessFrequencyKey reopens this same panel.
            DefaultPanel = frequencyPanel;
            _selectedCC = _parentMeas.DataDictionary.SafeGet<IEnumParameter>("CevmSelectedComponentCarrier");
            // A change of selected component carrier re-runs SwitchView, so the parameter-set view
            // rebuilds its table for the new carrier's set.
            EventConnectionManager.Add(_selectedCC, SelectCC_ValueChanged);
		}
        /// <summary>
        /// Creates Views
        /// All Views are hidden, but always created in advance
        /// so that these do not need to be created later.
        /// </summary>
        /// <summary>
        /// The result and summary tables' categories: the measurement's, one a component carrier.
        /// </summary>
        protected override void CreateResultCategories()
        {
            ResultCategories = ((LteAdvCevmMeasurement)Measurement).ResultCategories;
        }

        protected override void CreateViews()
        {
            base.CreateViews();

            // The graph control inside this view reads sample count, interval, trigger delay and
            // trace parameters from the measurement's data dictionary given here.
            m_RfEnvelopeView = new RfEnvelopeView(_parentMeas.DataDictionary);
            m_RfEnvelopeView.ViewName = "RF Envelope";
            m_RfEnvelopeView.Dock = DockStyle.Fill;
            AddView(m_RfEnvelopeView);

        }

        protected override void AddRowRelatedParameterEvents()
        {
            // event connections for parameters that show/hide rows in the bottom sections
            EventHandler evh = new EventHandler(OnRowRelatedParameter_ValueChanged);

            // enables for categories and measurements
            IBooleanParameterArray rowCategoryEnables = DataDictionary.SafeGet<IBooleanParameterArray>("SammGeneralCategoryEnable");
            IBooleanParameterArray rowMeasEnables = DataDictionary.SafeGet<IBooleanParameterArray>("SammGeneralMeasEnable");

            // Every element of both enable arrays gets the same handler, so toggling any single
            // category or measurement enable triggers OnRowRelatedParameter_ValueChanged.
            for (int i = 0; i < rowCategoryEnables.Size; i++)
            {
                EventConnectionManager.Add(rowCategoryEnables[i], evh);
            }
            for (int i = 0; i < rowMeasEnables.Size; i++)
            {
                EventConnectionManager.Add(rowMeasEnables[i], evh);
            }

            // global 'all' toggle button
            EventConnectionManager.Add(_dataDictionary.SafeGet<IBooleanParameter>(SAMParameterNameString.ShowAllSummaryItems), evh);
            // Version
            EventConnectionManager.Add(_dataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEBW"), evh);
        }

		/// <summary>
		/// Redraw results.
		/// </summary>
        protected override void DrawResults()
		{
           
            base.DrawResults();

            //  LteAcpMeasBar Update
            if (_meas.ProgressChanged)
            {
                // The flag is cleared before redrawing, so one progress change leads to one F1
                // update per DrawResults pass.
                _meas.ProgressChanged = false;
                ((LteAdvCevmMeasBar)MeasurementBar).DrawCounts();
            }

            //
            // if the _samManager.ResultsUpdated flag is true, 
            // the views will re-draw the results immediately.
            //
            if (_samManager.ResultsUpdated)
            {
                // The outer flag check is made without the lock. Inside the lock, the envelope
                // reads the trace data and the flag is cleared together.
                lock (_samManager.UIUpdateSyncRoot)
                {
                    // With another view current, the flag stays set, so the pending results are
                    // drawn on the first DrawResults pass that finds the envelope view shown.
                    if (this.CurrentView == m_RfEnvelopeView) 
                    {
                        m_RfEnvelopeView.UpdateResults();
                        _samManager.ResultsUpdated = false;                    
                    }


                }
            }
        }

        #region Process Front Panel Keys
        
        /// <summary>
        /// Handling Frequency key process
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
                // Reuses the frequency panel handed to the constructor instead of building a new
                // one.
                PanelBase.SetContext((SoftPanelActivationInfo)DefaultPanel);
        }

        /// <summary>
        /// Handling Trigger Key process
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx),
                    new object[] { _parentMeas.DataDictionary, false, false, true }));
        }

        /// <summary>
        /// View/Display: the composite EVM's own view menu (RF Envelope, component carrier, copy to).
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CevmViewDisplayPanelInfo), new object[] { this, null, _helpContext }, 1));
        }

        /// <summary>
        /// Handling Amplitude key process
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            // The panel opened here hides all of its Y-scale keys in Initialize. The envelope
            // graph's Y range is instead set in RfEnvelopeGraphControl.DrawResultTrace from the
            // detected peak power.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CevmAmplitudeYScalePanelInfo), new object[] { this }));
        }


        protected override void ProcessBWKey()
        {
            // Bandwidth and each key handler below open a BlankPanelInfo built from a title (from
            // the softpanel resources or a literal) and a number, rather than a settings panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandWidth, 54015 }));
        }

        /// <summary>
        /// Handling Sweep key  press event process
        /// </summary>
        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SweepControl, 941285 }));
        }

        protected override void ProcessMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { "Marker", 941281 }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFunction, 941282 }));
        }

        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerTo, 941283 }));
        }

        protected override void ProcessPeakSearchKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PeakSearch, 954005 }));
        }

        protected override void ProcessSourceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { "Source", 54016 }));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TraceDetector, 941286 }));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Span, 941284 }));
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// Process the CC value changed
        /// </summary>
        private void SelectCC_ValueChanged(object sender, EventArgs e)
		{
			// Only queues SwitchView; which view shows still depends on the view-select parameter,
			// not on the carrier value itself.
			this.SafeBeginInvoke(new MethodInvoker(SwitchView));
		}

        protected override void SwitchView()
        {

            // A view-select value that matches no case leaves the current view unchanged.
            switch ((ViewSelect)_viewSelect.Value)
            {
                case (ViewSelect.Summary):
                    // Summary always clears the active function's selected object. Results clears
                    // it only when arriving from another view, so selecting Results again keeps
                    // the current selection.
                    ActiveFunction.SelectedObject = null;
                    ActiveView(_summaryTableView);
                    break;
                case (ViewSelect.ParameterSetSelect):
                    ParamaterSetViewSelect();
                    break;
                case (ViewSelect.Results):
                    if (_activeView != _resultTableView)
                    {
                        ActiveFunction.SelectedObject = null;
                    }
                    ActiveView(_resultTableView);
                    break;
                case (ViewSelect.RfEnvelope):

                    // The RF envelope case leaves the active function's selection untouched.
                    ActiveView(m_RfEnvelopeView);
                    break;

            }
        }

        public void ParamaterSetViewSelect()
        {
            IEnumParameter ccParameter = _dataDictionary.SafeGet<IEnumParameter>("CevmSelectedComponentCarrier");
            // The selected carrier decides which parameter set the SAM manager exposes. It must be
            // set before BuildTableItems so the rebuilt rows come from that set.
            _samManager.CurrentSet = (LteAdvComponentCarrier)ccParameter.Value;

            // ensure the grid newly creates rows.
            _parameterTableView.ResultControl.BuildTableItems();

            ActiveView(_parameterTableView);
            
            IIntParameter selectedRow = ((IDataContainer)_parentMeas).DataDictionary.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
            // Row numbers are 1-based: selecting row 1 makes the lookups below use index 1 - 1 =
            // 0, so the soft panel opens on the first SCPI command table entry and its key.
            selectedRow.Value = 1;
            _parameterTableView.ResultControl.SelectCurrentRow();
            // show Pararameter control panel.
            object obj = _parameterScpiCommandTable.ScpiCommandTable.GetByIndex(selectedRow.Value - 1);
            object key = _parameterScpiCommandTable.ScpiCommandTable.GetKey(selectedRow.Value - 1);
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SAMParamViewSoftPanel),
                    new object[] { _parentMeas.DataDictionary, obj, key, 54009 }));
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Hiding releases the envelope graph's trace resources through RfEnvelopeView and
            // RfEnvelopeGraphControl; showing the container calls PrepareResources on the same
            // view.
            if (Visible)
            {
                PrepareResources();
            }
            else
            {
                ReleaseResources();
            }
        }

        private void ReleaseResources()
        {
            m_RfEnvelopeView.ReleaseResources();           
        }

        private void PrepareResources()
        {
            m_RfEnvelopeView.PrepareResources();
        }
    }
}
