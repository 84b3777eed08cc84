/*
 * Builds the window for the WLAN flexible-capture measurement. The container creates the
 * measurement bar, connects the bar's parameter events through its own EventConnectionManager, and
 * sets up a result view and a parameter view. FlexCapViewDisplayPanelInfo provides the soft panel
 * whose two one-of-N keys are both bound to the ViewSelect parameter. SwitchView activates the
 * view that matches the value of that parameter. ProcessViewDisplayKey opens the panel with the
 * container's help context in the third argument slot, and the panel's constructor applies that
 * context to both keys.
 */
using System.ComponentModel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ParameterControls;
using Agilent.SA.AppCommon;
using Agilent.SA.Vsa;
using Keysight.SA.Data;
using Agilent.SA.Measurements.WLANSA;
using Agilent.Vsa.Measurements;
using Agilent.Vsa.MeasCommon;
using Agilent.Vsa.Measurements.Wlan;
using Agilent.SA.Measurements.WLAN;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Spectrum;
using Agilent.SA.Types;
using Keysight.SA.Utilities.SystemLog;

namespace Agilent.SA.Measurements.WLANFlexibleCaptureMeasurement
{
    // Flex cap WLAN MeasViewContainer
    [DesignerCategory("")]
    public class FlexibleCaptureWlanMeasViewContainer : SAMViewContainer
    {
        private FlexCapWlanMeasBar m_measBar;
       

        public FlexibleCaptureWlanMeasViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            Name = "FlexibleCaptureWlanMeasViewContainer";
            // The bar is built from the container's measurement and shown as the container's
            // MeasurementBar.
            m_measBar = new FlexCapWlanMeasBar(this.Measurement);
            m_measBar.UseCellAB = true;
            m_measBar.CellAB = " ";
            
            this.Controls.Add(m_measBar);
            this.MeasurementBar = m_measBar;
            this.UpdateAssociations();
            // Event wiring comes after the bar is attached, because each handler immediately
            // queues an update onto the bar's control.
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
            // The termination provider and default panel both draw on the parent measurement's
            // data dictionary.
            this.TerminationProvider = new SOAppsTerminationProvider(((IDataContainer)m_parentMeas).DataDictionary);
            this.DefaultPanel = new SoftPanelActivationInfo(typeof(FlexCapViewDisplayPanelInfo), m_parentMeas);
            SetupHelpContext();
             
        }

        private void SetupHelpContext()
        {
            ;
        }


        // Setup the results views. The first view is the one displayed at start-up
        protected override void CreateViews()
        {
            // The result view is added first and activated at the end, so it is the start-up view.
            m_resultView = new SAMResultView(m_manager);
            m_resultView.ViewName = "Result View";
            m_resultView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AddView(m_resultView);

            m_parameterView = new SAMParameterView(m_parentMeas);
            m_parameterView.ViewName = "Parameter View";
            m_parameterView.Dock = System.Windows.Forms.DockStyle.Fill;
            AddView(m_parameterView);

            ActiveView(m_resultView);
        }

        protected override void ProcessViewDisplayKey()
        {
            // The argument array puts m_helpContext at index 2, where the panel constructor looks
            // for an int help context.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FlexCapViewDisplayPanelInfo), new object[] { this,
                    null, m_helpContext }, 1));
        }

        protected override void SwitchView()
        {
            switch ((WLSViewSelect)m_viewSelect.Value)
            {
                case WLSViewSelect.ParamView:
                    ActiveView(m_parameterView);
                    // SelectedRowNum counts rows from 1, while the SCPI command table is indexed
                    // from 0; for example, row 3 maps to index 2.
                    int selectedIndex = ((IDataContainer)m_parentMeas).DataDictionary.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum).Value - 1;
                    object parameter = m_manager.ScpiCommandTable.GetByIndex(selectedIndex);
                    object key = m_manager.ScpiCommandTable.GetKey(selectedIndex);

                    // The panel receives the dictionary together with the selected table entry and
                    // its key, so it edits that row's parameter.
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SAMParamViewSoftPanel), ((IDataContainer)m_parentMeas).DataDictionary, parameter, key, 41275, 41276));
                    break;

                case WLSViewSelect.ResultView:
                    // The active function's selection is cleared only when switching in from
                    // another view, not when the result view is already showing.
                    if (_activeView != m_resultView)
                    {
                        ActiveFunction.SelectedObject = null;
                    }

                    ActiveView(m_resultView);
                    break;
            }
        }
      
    }

    // Flexcap Metric panel for Wlan
    public class FlexCapViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        /// <summary>
        /// Both keys are created in InitializePanel and are dereferenced in the constructor, so
        /// they must exist before the constructor body runs.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_Result;
        protected IOneOfNSelectionBranchSoftKeyInfo m_Parameter;

        public FlexCapViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_Parameter, m_Result });

            // Binding the list to ViewSelect means selecting either key sets that enum to the
            // key's ButtonData value.
            oneOfNInfoList.BindParameter = _dataDictionary[SAMParameterNameString.ViewSelect] as IEnumParameter;
            this.OneOfNInfoListCollection.Add(oneOfNInfoList);

            // modify the view-specific fields
            if (args != null && args.Length > 2 && args[2] is int)
            {
                // A help context is applied only when a third argument is present and is an int;
                // otherwise both keys keep the -1 set in InitializePanel.
                int helpContext = (int)args[2];

                m_Parameter.HelpContext = helpContext;
                m_Result.HelpContext = helpContext;
            }

        }
        protected override void InitializePanel()
        {
            base.InitializePanel();

            // One of N group
            m_Result = SoftKeyInfoFactory.CreateInstance(m_Result);
            m_Parameter = SoftKeyInfoFactory.CreateInstance(m_Parameter);

            m_Parameter.ButtonStyle = BranchStyle.BranchStyleNone;
            m_Parameter.KeyState = SoftKeyStates.NormalState;
            // ButtonData carries the enum value written to ViewSelect; SwitchView maps it back to
            // a view.
            m_Parameter.ButtonData = WLSViewSelect.ParamView;
            m_Parameter.LabelText1 = "Parameter List";
            m_Parameter.Name = "m_Parameter";
            m_Parameter.HelpContext = -1;

            m_Result.ButtonStyle = ImmediateActionStyle.ImmediateActionNone;
            m_Result.KeyState = SoftKeyStates.NormalState;
            m_Result.ButtonData = WLSViewSelect.ResultView;
            m_Result.LabelText1 = "Result Metrics";
            m_Result.LabelText2 = "Metrics";
            m_Result.Name = "m_Result2";
            m_Result.HelpContext = -1;

            // The keys are added in this order, with the parameter list first.
            Add(m_Parameter);
            Add(m_Result);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }
    }
}
