using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Table;
using Agilent.SA.Application.Utility;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.TraceTableControl;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.Framework;
using Agilent.SA.Vsa.Graph;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;

// $ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) START
using ExtendableSampleUserAddinPC.Resources; 
// $ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) END

//$ EXTERNALCONTENT START:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/AmplitudeYScalePanelInfo.cs#2
using Agilent.SA.Rs;
//$ EXTERNALCONTENT END:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/AmplitudeYScalePanelInfo.cs

//$ EXTERNALCONTENT START:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/ErrorMessagesPanelInfo.cs#1
//$ EXTERNALCONTENT END:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/ErrorMessagesPanelInfo.cs

//$ EXTERNALCONTENT START:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/ErrorMessagesView.cs#1
using System.ComponentModel;
using Keysight.SA.Display.Common;
using Agilent.SA.Measurements.CombinedWlan;
//$ EXTERNALCONTENT END:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/ErrorMessagesView.cs

namespace Agilent.SA.Measurements.CombinedWcdma
{
    /// <summary>
    /// Summary description for CombinedWcdmaViewContainer.
    /// </summary>
    /// 
    [DesignerCategory("")]
    public class CombinedWcdmaViewContainer : SAMViewContainer, IEvmViewContainer
    {
        private volatile bool m_statusForUpdate = false;

//$ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) START (SourceReferenceDefintion)
        private Keysight.SA.Data.IEnumParameter m_ViewSwitch;
        private Keysight.SA.Data.IBooleanParameter m_Interpolation;
//$ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) END (SourceReferenceDefintion)

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Fired when the x-delta changes to indicate that x-axis values (Symbol Number, EVM x-axis, etc)
        /// needs to be updated.
        /// </summary>
        public event EventHandler XDeltaChanged;

        /// <summary>
        /// Default constructor. 
        /// </summary>
        public CombinedWcdmaViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

            //  The initialize methods must be called in this specific order.
            InitializeDataObjects();
            // The measurement bar reads parameters from the data dictionary, so the dictionary
            // objects must be initialized first.
            InitializeMBandAF();

            // SoftPanels must be created before any innerviews are created.
            CreateSoftPanels();
            CreateViews();

            // The termination provider uses the parent measurement's data dictionary, the same one
            // the parameters above come from.
            TerminationProvider = new SOAppsTerminationProvider(((Agilent.SA.InstInterfaces.IDataContainer)m_parentMeas).DataDictionary);
            m_helpContext = 30403;
        }

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
// Name
            this.Name = "RhoWcdmaViewContainer";
        }
        #endregion
        /// <summary>
        /// Call in ClassConstructor, Initialize all objectDictionary DataObjects.
        /// </summary>
        private void InitializeDataObjects()
        {
//$ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) START (InitializeDataObjects)
            m_ViewSwitch = (Keysight.SA.Data.IEnumParameter)((Agilent.SA.InstInterfaces.IDataContainer)this.m_parentMeas).DataDictionary["ViewSwitch"];
            m_Interpolation = (Keysight.SA.Data.IBooleanParameter)((Agilent.SA.InstInterfaces.IDataContainer)this.m_parentMeas).DataDictionary["Interpolation"];
            // The handler is registered with EventConnectionManager, which also receives the
            // measurement bar's value-changed events below.
            this.EventConnectionManager.Add(m_Interpolation, new EventHandler(Interpolation_ValueChanged));
//$ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) END (InitializeDataObjects)
        }

        private void InitializeDisplayContext()
        {
        }

        private void CreateSoftPanels()
        {
            this.SetSoftPanelAutoControl(true);
            // With automatic soft panel control on, the frequency panel is the default, and it
            // receives this container as its argument.
            base.DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), new object[] { this });
        }

        /// <summary>
        /// Called after all SoftPanels have been created.
        /// </summary>
        protected override void CreateViews()
        {
            base.CreateViews();
        }

        private void CreateGraphTables(IGraphContainer[] views)
        {
        }

        protected override void ProcessFrequencyKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), new object[] { this }));
        }

        protected override void ProcessAmplitudeKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CwcdAmplitudeYScalePanelInfo), new object[] { this }));
        }

        protected override void ProcessTriggerKey()
        {
            // The trigger panel receives the data dictionary and three flags whose meaning is
            // defined by TriggerPanelInfoEx.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx),
                new object[] { _dataDictionary,
                true,
                    false,
                    true
                }));
        }

        private void InitializeMBandAF()
        {
//$ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) START (InitializeMBandAF)
            //$ EXTERNALCONTENT START:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/FrameworkPresentationCommonViewContainer.cs#1
            CommonMeasBar mBar = new CommonMeasBar(m_parentMeas, false, true, true);
            //$ EXTERNALCONTENT END:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/FrameworkPresentationCommonViewContainer.cs

            this.Controls.Add(mBar);
            // The bar is added to Controls and assigned as MeasurementBar before
            // UpdateAssociations, so the associations include the new bar.
            this.MeasurementBar = mBar;
            this.UpdateAssociations();

            mBar.UseCellAB = false;
            mBar.InitializeValueChangedEvents(EventConnectionManager);

//$ EXTERNAL_CONTENT_END   : NII_STD FOR (CombinedWcdmaViewContainer.cs) END (InitializeMBandAF)

            // Assign the current parameter to the active function.
            this.ActiveFunction.SelectedObject = (Keysight.SA.Data.IParameter)((Agilent.SA.InstInterfaces.IDataContainer)this.m_parentMeas).DataDictionary["Center Frequency"];

        }
//$ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) START (EventHandlers)
        void Interpolation_ValueChanged(object sender, EventArgs e)
        {
            // Parameter change events may arrive on a non-UI thread, so the x-axis update is
            // posted to the control's thread.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                SetXDelta();
            }));
        }

        private void SetXDelta()
        {
            Keysight.SA.Data.IDoubleParameter XDelta = (Keysight.SA.Data.IDoubleParameter)((Agilent.SA.InstInterfaces.IDataContainer)this.m_parentMeas).DataDictionary["X Delta"];
            // With interpolation on, XDelta is 1/8 = 0.125, giving eight points per unit step;
            // with it off, XDelta is 1.0.
            if (m_Interpolation.Value)
            {
                XDelta.Value = 1.0 / 8;
            }
            else
            {
                XDelta.Value = 1.0;
            }

            // Listeners receive the new spacing, either 0.125 or 1.0, so they can recompute their
            // x-axis values.
            if (XDeltaChanged != null)
            {
                XDeltaChanged(this, new XDeltaChangedEventArgs(XDelta.Value));
            }
        }

        void PassFail_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                UpdatePassFailOnMeasbar();
            }));
        }

        private void UpdatePassFailOnMeasbar()
        {
        }
//$ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) END (EventHandlers)
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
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
        }

        private void PrepareResources()
        {
        }
//$ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) START (Methods)
        public void SetStatusForUpdate()
        {
            // The volatile flag makes a set from one thread visible to readers on other threads.
            m_statusForUpdate = true;
        }

        public bool GetStatusForUpdate()
        {
            // GetStatusForUpdate returns the flag and resets it, so a single SetStatusForUpdate is
            // reported only once. The read and the reset are two separate steps.
            bool bTemp = m_statusForUpdate;
            m_statusForUpdate = false;
            return bTemp;
        }
//$ EXTERNAL_CONTENT_END   : NII_STD FOR (CombinedWcdmaViewContainer.cs) END (Methods)
    }
//$ EXTERNAL_CONTENT_BEGIN : NII_STD FOR (CombinedWcdmaViewContainer.cs) START (AdditionalClasses)
    class CwcdAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        public CwcdAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // The reference value key is hidden on this amplitude panel, and the panel uses help
            // context 30403, matching the container.
            this._refValue.Visible = false;
            this.HelpContext = 30403;
        }
        /// <summary>
        /// Base initialization for YScale control.
        /// </summary>
        protected override void Initialize()
        {

        }

        /// <summary>
        /// Only the reference value softkey is created, so the base panel's other Y-scale keys do
        /// not appear.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            this.CreateAndInitRefValue();
        }
    }
//$ EXTERNAL_CONTENT_END   : NII_STD FOR (CombinedWcdmaViewContainer.cs) END (AdditionalClasses)
}
