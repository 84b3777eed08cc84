/*
 * Builds the View/Display soft-key panel for the measurement: six mutually exclusive keys, each
 * carrying a ViewType value as its ButtonData and a screen position from 1 to 6. The constructor
 * records the data dictionary and help contexts, then InitializeComponent creates and configures
 * every key and adds it to the panel. BindData then groups the same keys and binds that group to
 * the "DispViewType" enum parameter. The first key is also a branch whose context opens
 * CarrierNumSettingsPanelInfo.
 */
using System;
using System.Windows;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasCore;
using Agilent.SA.MeasPresentation;
using Agilent.SA.Types;

using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Summary description for EVMViewDisplayPanelInfo.
    /// </summary>
    public class EVMViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        private IDataDictionary m_data;

#region Define button Info
        /// <summary>
        /// Declared as a branch key type so that, besides selecting a view, it can open a further
        /// panel.
        /// </summary>
        protected IOneOfNSelectionBranchSoftKeyInfo m_IQPolarView;
        protected IOneOfNSelectionSoftKeyInfo m_IQErrorView;
        protected IOneOfNSelectionSoftKeyInfo m_FreqResponseView;
        protected IOneOfNSelectionSoftKeyInfo m_ImpulseRespView;
        protected IOneOfNSelectionSoftKeyInfo m_SpecFlatView;
        protected IOneOfNSelectionSoftKeyInfo m_DTMBNumericResultView;
 #endregion

        public EVMViewDisplayPanelInfo(IDataDictionary data, Object[] args)
            : base(data, args)
        {
            m_data = data;
            Display.HelpContext = 3440;
            HelpContext = 30998;
            InitializeComponent();
            // Must follow InitializeComponent, because the group it builds holds the key fields
            // that are created there.
            BindData();
        }

        public void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EVMViewDisplayPanelInfo));

            m_IQPolarView = SoftKeyInfoFactory.CreateInstance(m_IQPolarView);
            m_IQErrorView = SoftKeyInfoFactory.CreateInstance(m_IQErrorView);
            m_FreqResponseView = SoftKeyInfoFactory.CreateInstance(m_FreqResponseView);
            m_ImpulseRespView = SoftKeyInfoFactory.CreateInstance(m_ImpulseRespView);
            m_SpecFlatView = SoftKeyInfoFactory.CreateInstance(m_SpecFlatView);
            m_DTMBNumericResultView = SoftKeyInfoFactory.CreateInstance(m_DTMBNumericResultView);

            // 
            // m_IQPolarView
            // 
            m_IQPolarView.ButtonStyle = BranchStyle.StaticText;
            m_IQPolarView.LabelText1 = resources.GetString("IQMeasuredLabelText1");
            m_IQPolarView.LabelText2 = resources.GetString("PolarGraphLabelText2");
            ((ISoftKeyInfo)m_IQPolarView).Enabled = true;
            ((ISoftKeyInfo)m_IQPolarView).KeyState = SoftKeyStates.Normal;
            ((ISoftKeyInfo)m_IQPolarView).SelectedKeyState = false;
            ((ISoftKeyInfo)m_IQPolarView).Name = "m_IQPolarButton";
            ((ISoftKeyInfo)m_IQPolarView).UserEnabled = false;
            ((ISoftKeyInfo)m_IQPolarView).Visible = true;
            
            ((IBranchInfo)m_IQPolarView).BranchContext = new SoftPanelActivationInfo(typeof(CarrierNumSettingsPanelInfo));
                
            ((ISoftKeyInfo)m_IQPolarView).Position = 1;
            m_IQPolarView.ButtonData = ViewType.EVM;
            ((ISoftKeyInfo)m_IQPolarView).HelpContext = 31000;

            // 
            // m_IQErrorView
            // 
            m_IQErrorView.ButtonStyle = ImmediateActionStyle.StaticTextGraphPlaceHolder;
            m_IQErrorView.LabelText1 = resources.GetString("IQErrorLabelText1");
            m_IQErrorView.SupplementalText = "(Quad View)";
            ((ISoftKeyInfo)m_IQErrorView).Enabled = true;
            ((ISoftKeyInfo)m_IQErrorView).KeyState = SoftKeyStates.Normal;
            ((ISoftKeyInfo)m_IQErrorView).SelectedKeyState = false;
            ((ISoftKeyInfo)m_IQErrorView).Name = "m_IQErrorButton";
            ((ISoftKeyInfo)m_IQErrorView).UserEnabled = false;
            ((ISoftKeyInfo)m_IQErrorView).Visible = true;
            ((ISoftKeyInfo)m_IQErrorView).Position = 2;
            m_IQErrorView.ButtonData = ViewType.EV;
            ((ISoftKeyInfo)m_IQErrorView).HelpContext = 31003;

            // 
            // m_FreqResponseView
            // 
            m_FreqResponseView.ButtonStyle = ImmediateActionStyle.RowLayoutGraphPlaceHolder;
            m_FreqResponseView.LabelText1 = resources.GetString("FreqRespLabelText1");
            m_FreqResponseView.LabelText2 = resources.GetString("FreqRespLabelText2");
            m_FreqResponseView.LabelText3 = resources.GetString("FreqRespLabelText3");
            ((ISoftKeyInfo)m_FreqResponseView).Enabled = true;
            ((ISoftKeyInfo)m_FreqResponseView).KeyState = SoftKeyStates.Normal;
            ((ISoftKeyInfo)m_FreqResponseView).SelectedKeyState = false;
            ((ISoftKeyInfo)m_FreqResponseView).Name = "m_FreqRespButton";
            ((ISoftKeyInfo)m_FreqResponseView).UserEnabled = false;
            ((ISoftKeyInfo)m_FreqResponseView).Visible = true;
            ((ISoftKeyInfo)m_FreqResponseView).Position = 3;
            m_FreqResponseView.ButtonData = ViewType.FR;
            ((ISoftKeyInfo)m_FreqResponseView).HelpContext = 31004;

            // 
            // m_ImpulseRespView
            // 
            m_ImpulseRespView.ButtonStyle = ImmediateActionStyle.RowLayoutGraphPlaceHolder;
            m_ImpulseRespView.LabelText1 = resources.GetString("ImpulseRespLabelText1");
            m_ImpulseRespView.LabelText2 = resources.GetString("ImpulseRespLabelText2");
            m_ImpulseRespView.LabelText3 = resources.GetString("ImpulseRespLabelText3");
            ((ISoftKeyInfo)m_ImpulseRespView).Enabled = true;
            ((ISoftKeyInfo)m_ImpulseRespView).KeyState = SoftKeyStates.Normal;
            ((ISoftKeyInfo)m_ImpulseRespView).SelectedKeyState = false;
            ((ISoftKeyInfo)m_ImpulseRespView).Name = "m_ImpulseRespButton";
            ((ISoftKeyInfo)m_ImpulseRespView).UserEnabled = false;
            ((ISoftKeyInfo)m_ImpulseRespView).Visible = true;
            ((ISoftKeyInfo)m_ImpulseRespView).Position = 4;
            m_ImpulseRespView.ButtonData = ViewType.IR;
            ((ISoftKeyInfo)m_ImpulseRespView).HelpContext = 31005;

            // 
            // m_SpecFlatView
            // 
            m_SpecFlatView.ButtonStyle = ImmediateActionStyle.TwoLabels;
            m_SpecFlatView.LabelText1 = resources.GetString("SpecFlatLabelText1");
            m_SpecFlatView.LabelText2 = resources.GetString("SpecFlatLabelText2");
            ((ISoftKeyInfo)m_SpecFlatView).Enabled = true;
            ((ISoftKeyInfo)m_SpecFlatView).KeyState = SoftKeyStates.Normal;
            ((ISoftKeyInfo)m_SpecFlatView).SelectedKeyState = false;
            ((ISoftKeyInfo)m_SpecFlatView).Name = "m_SpecFlatButton";
            ((ISoftKeyInfo)m_SpecFlatView).UserEnabled = false;
            ((ISoftKeyInfo)m_SpecFlatView).Visible = true;
            ((ISoftKeyInfo)m_SpecFlatView).Position = 5;
            m_SpecFlatView.ButtonData = ViewType.SpecFlatness;
            ((ISoftKeyInfo)m_SpecFlatView).HelpContext = 31006;

            // 
            // m_DTMBNumericResultView
            // 
            m_DTMBNumericResultView.ButtonStyle = ImmediateActionStyle.SingleLabel;
            m_DTMBNumericResultView.LabelText1 = resources.GetString("NumericResultLabelText1");
            ((ISoftKeyInfo)m_DTMBNumericResultView).Enabled = true;
            ((ISoftKeyInfo)m_DTMBNumericResultView).KeyState = SoftKeyStates.Normal;
            ((ISoftKeyInfo)m_DTMBNumericResultView).SelectedKeyState = false;
            ((ISoftKeyInfo)m_DTMBNumericResultView).Name = "m_DTMBNumericResultButton";
            ((ISoftKeyInfo)m_DTMBNumericResultView).UserEnabled = false;
            ((ISoftKeyInfo)m_DTMBNumericResultView).Visible = true;
            ((ISoftKeyInfo)m_DTMBNumericResultView).Position = 6;
            m_DTMBNumericResultView.ButtonData = ViewType.NR;
            ((ISoftKeyInfo)m_DTMBNumericResultView).HelpContext = 31007;
			
            // 
            // EVMViewDisplayPanelInfo
            // 
			
            Add(m_IQPolarView);
            Add(m_IQErrorView);
            Add(m_FreqResponseView);			
            Add(m_ImpulseRespView);
            Add(m_SpecFlatView);
            Add(m_DTMBNumericResultView);

            Title = resources.GetString("Title");
            Name = "View/Display";
        }

        private void BindData()
        {
            // One group makes the six keys exclusive; each key's ButtonData is a ViewType value,
            // matched against the bound enum parameter.
            OneOfNInfoList grouplist = new OneOfNInfoList(new IOneOfNSelectionInfo[] {	
                m_IQPolarView , 
                m_IQErrorView , 
                m_FreqResponseView, 
                m_ImpulseRespView, 
                m_SpecFlatView, 
                m_DTMBNumericResultView 
            });

            // SafeGet looks the parameter up by name in the base class's data dictionary.
            grouplist.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");
            OneOfNInfoListCollection.Add(grouplist);
        }

        /// <summary>
        /// Read-only accessors expose the configured keys to other code.
        /// </summary>
        public IOneOfNSelectionBranchSoftKeyInfo IQPolarButton		                { get { return m_IQPolarView ; } }
        public IOneOfNSelectionSoftKeyInfo IQErrorButton		                    { get { return m_IQErrorView ; } }
        public IOneOfNSelectionSoftKeyInfo FreqRespButton		                    { get { return m_FreqResponseView ; } }
        public IOneOfNSelectionSoftKeyInfo ImpulseRespView		                    { get { return m_ImpulseRespView ; } }
        public IOneOfNSelectionSoftKeyInfo SpecFlatView		                        { get { return m_SpecFlatView ; } }
        public IOneOfNSelectionSoftKeyInfo DTMBNumericResultView		            { get { return m_DTMBNumericResultView ; } }
    }

}
