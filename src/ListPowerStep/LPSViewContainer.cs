/*
 * Connects a list power step measurement to a table-form view container and adds an RF envelope
 * view next to the base views. The constructor builds the measurement bar and a termination
 * provider from the measurement's data dictionary. It also caches the ViewSelect parameter and
 * sets up soft panels and help. Front-panel key handlers open panels, and the span, amplitude and
 * next-window keys act on whether ViewSelect picks the RF envelope view. Showing and hiding the
 * container prepares or releases the envelope view's resources.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.GpsaTypes;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.ListPowerStep
{    
    #region LPS View Container

    [DesignerCategory("")]
    public class LPSViewContainer : TableFormViewContainer
    {
        private System.ComponentModel.Container components;
        private const int TOTAL_MARKER_NUM = 12;
        protected CommonMeasBar m_measBar;
        protected SOAppsTerminationProvider m_YUnitTermProvider;
        private RfEnvelopeView m_RfEnvelopeView;
        private IEnumParameter m_ViewType;       

        // Constructor
        public LPSViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {            
            this.InitializeComponent();
            // InitializeComponent has already created m_measBar through CreateMeasurementBar, so
            // the base bar can be set and its associations updated here.
            base.MeasurementBar = m_measBar as MeasurementBar;
            base.UpdateAssociations();
            this.m_YUnitTermProvider = new SOAppsTerminationProvider(((IDataContainer)this._parentMeas).DataDictionary);
            base.TerminationProvider = this.m_YUnitTermProvider;
            // Must run after the base constructor, because it reads the measurement's data
            // dictionary; ActiveViewIsRfEnvelope depends on the field it fills.
            this.InitializeDataObject();
            CreateSoftPanels();
            this.InitializeHelpID();
            this.IsDynamic = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                DisposePanels();

                if (m_measBar != null)
                {
                    // The active function's selected object is cleared before the bar is disposed,
                    // so the bar no longer refers to it.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.CreateMeasurementBar();
            this.SuspendLayout();
            //
            // m_measBar
            //
            this.m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
            this.Controls.Add(m_measBar);
            //
            // MeasurementView
            //
            this.Name = "LPS_ViewContainer";
            this.Size = new System.Drawing.Size(784, 536);
            this.ResumeLayout(false);
            #endregion
        }

        #region Measurement Bar        

        protected virtual void CreateMeasurementBar()
        {
            // Virtual and called from InitializeComponent, so a subclass can supply another bar;
            // any override must assign m_measBar, because InitializeComponent uses it on the next
            // step.
            this.m_measBar = new CommonMeasBar(base.Measurement, false, false, false, false);
        }
        #endregion

        private void InitializeDataObject()
        {
            // The direct cast throws InvalidCastException if the ViewSelect entry is not an
            // IEnumParameter.
            m_ViewType = (IEnumParameter)((IDataContainer)this._parentMeas).DataDictionary[SAMParameterNameString.ViewSelect];
        }

        protected virtual void CreateSoftPanels()
        {
            InitializeSoftkeyButtonEvents();
            this.SetSoftPanelAutoControl(true);
            // The frequency panel is the default, and ProcessFrequencyKey opens the same panel
            // type with the same arguments.
            this.DefaultPanel = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.FreqPanelInfo), Measurement, true, false);
        }

        protected override void CreateResultCategories()
        {
            //listPowerStep is unique here.
            ICategory[] categories = LPSUtil.GetResultCategories(this.DataDictionary);
            // The categories come from LPSUtil through the shared data dictionary instead of the
            // base's defaults.
            this.ResultCategories = categories;
        }

        protected override void AddRowRelatedParameterEvents()
        {
            EventHandler eventHandler = new EventHandler(OnRowRelatedParameter_ValueChanged);

            IBooleanParameterArray stateArrayParameter = base.DataDictionary.SafeGet<IBooleanParameterArray>("SweepStateArray");
            IIntParameterArray countArrayParameter = base.DataDictionary.SafeGet<IIntParameterArray>("NumOfStepsArray");
            // Hooks the first 50 entries of both arrays to one handler, so a change to any step's
            // sweep state or step count reaches OnRowRelatedParameter_ValueChanged; the arrays
            // must hold at least 50 entries.
            for (int i = 0; i < 50; i++)
            {
                base.EventConnectionManager.Add(stateArrayParameter[i], eventHandler);
                base.EventConnectionManager.Add(countArrayParameter[i], eventHandler);
            }

            // The ShowAllSummaryItems flag goes to the same handler, so toggling it refreshes the
            // rows as well.
            base.EventConnectionManager.Add(_dataDictionary.SafeGet<IBooleanParameter>(SAMParameterNameString.ShowAllSummaryItems), eventHandler);
        }

        private void DisposePanels()
        {
        }

        private void InitializeSoftkeyButtonEvents()
        {
        }

        protected override void CreateViews()
        {
            base.CreateViews();
            // Created after the base views so that AddView places it alongside them; SwitchView
            // and DrawResults compare against this instance.
            m_RfEnvelopeView = new RfEnvelopeView(_parentMeas);
            m_RfEnvelopeView.ViewName = "LPS_RfEnvelopeView";
            base.AddView(m_RfEnvelopeView);
        }

        private void InitializeHelpID()
        {
            this._helpContext = 30401;
        }

        protected override void ProcessFrequencyKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.FreqPanelInfo), Measurement, true, false));
        }

        protected override void ProcessSpanKey()
        {
            // Outside the RF envelope view the Span key does nothing, and the current panel stays.
            if (this.ActiveViewIsRfEnvelope())
            {
                object[] PanelArgs = { this };
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LpstXScalePanelInfo), PanelArgs));
            }
        }

        protected override void ProcessAmplitudeKey()
        {
            bool IsRfEnvelope = ActiveViewIsRfEnvelope();
            // One amplitude panel type serves both views; the flag passed after the container
            // tells it which scale set to show.
            object[] PanelArgs = { this, IsRfEnvelope };

            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LpstAmpYScalePanelInfo), PanelArgs));
        }

        protected override void ProcessTriggerKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.TriggerPanelInfoEx), _dataDictionary, false, false, true));
        }

        protected override void ProcessSweepKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.PlainSweepControlPanelInfo), _dataDictionary, 
                "m_isPausing", 9517, 9555));
        }

        protected override void ProcessNextWindowKey()
        {
            // Next Window only cycles windows inside the RF envelope view; in the other views the
            // key is ignored.
            if(this.ActiveViewIsRfEnvelope())
                m_RfEnvelopeView.NextWindow();
        }

        protected override void ProcessViewDisplayKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LpstViewDisplayPanelInfo), new object[] { this }, 1));
        }

        private void SetPreviousPanel(object sender, EventArgs e)
        {
            PanelBase.Previous();
        }

        protected override void SwitchView()
        {
            base.SwitchView();
            
            // The base's view choice: the base constructor switches the view before m_ViewType is read.
            ViewType viewType = (ViewType)_viewSelect.Value;
            // The base has already made its own choice; when the selection is the RF envelope
            // view, this replaces it by activating the envelope view.
            if(viewType == ViewType.RFEnvelopeView)
                base.ActiveView(m_RfEnvelopeView);
        }

        /// <summary>
        /// The table views draw as the base draws them; the RF envelope view draws its trace and
        /// text results.
        /// </summary>
        protected override void DrawResults()
        {
            base.DrawResults();
            if (CurrentView == m_RfEnvelopeView)
                m_RfEnvelopeView.UpdateResults();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Each visibility change is paired: becoming visible prepares the envelope view's
            // resources and hiding releases them.
            if (Visible)
                PrepareResources();
            else
                ReleaseResources();
        }

        private void ReleaseResources()
        {
            this.m_RfEnvelopeView.ReleaseResources();
        }

        private void PrepareResources()
        {
            this.m_RfEnvelopeView.PrepareResources();
        }

        private void SetSoftPanelBasedOnViewType(SoftPanel RfEnvPanel, SoftPanel IQPanel)
        {
            // Any value other than RF envelope, not only an IQ view, sets the second panel.
            ViewType viewType = (ViewType)m_ViewType.Value;
            if(viewType == ViewType.RFEnvelopeView)
                this.PanelBase.SetContext( RfEnvPanel);
            else
                this.PanelBase.SetContext(IQPanel);
        }

        private bool ActiveViewIsRfEnvelope()
        {
            bool IsRfEnvelope = false;
            // Reads the ViewSelect parameter cached by InitializeDataObject; every value except
            // RFEnvelopeView returns false.
            ViewType viewType = (ViewType)m_ViewType.Value;
            if (viewType == ViewType.RFEnvelopeView )
                IsRfEnvelope = true;
            return IsRfEnvelope;
        }
    }
    #endregion
}
