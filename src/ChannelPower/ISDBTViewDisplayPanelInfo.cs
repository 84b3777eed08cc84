/*
 * Builds the View/Display soft panel with two keys that are grouped as one-of-N on the "View
 * Selection" parameter. The RF Spectrum key branches to the ISDBTRFSpectrumPanelInfo panel. The
 * Shoulder Attenuation key has no branch panel. The constructor creates the keys, groups them in a
 * list bound to the parameter, and then assigns help topics. Each time the panel becomes active,
 * UpdateKeyState sets the shoulder key's enabled state from the "Radio Std" parameter and
 * highlights the key that matches the current view.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Infrastructure.Interface;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ISDBTViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        protected IOneOfNSelectionBranchSoftKeyInfo m_RfSpectrumBtn;
        protected IOneOfNSelectionSoftKeyInfo m_ShoulderAttenBtn;

        public ISDBTViewDisplayPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            InitializeComponent();
            BindData();
            Initialize();
        }

        private void InitializeComponent() 
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ISDBTViewDisplayPanelInfo));

            this.m_RfSpectrumBtn= SoftKeyInfoFactory.CreateInstance(m_RfSpectrumBtn); 
            this.m_ShoulderAttenBtn= SoftKeyInfoFactory.CreateInstance(m_ShoulderAttenBtn); 

            this.m_RfSpectrumBtn.ButtonStyle = BranchStyle.RadioSameLevel;
            this.m_RfSpectrumBtn.LabelText1= resources.GetString("RfSpectrumBtnLabelText1");
            this.m_RfSpectrumBtn.SelectedKeyState = false;
            this.m_RfSpectrumBtn.UserEnabled = false;
            this.m_RfSpectrumBtn.Position = 1;
            this.m_RfSpectrumBtn.ButtonData = enumViewSelectISDBT.Rf_Spectrum;
            this.m_RfSpectrumBtn.BranchContext = new SoftPanelActivationInfo(typeof(ISDBTRFSpectrumPanelInfo));

            this.m_ShoulderAttenBtn.ButtonStyle = ImmediateActionStyle.TwoLineImmediateAction;
            this.m_ShoulderAttenBtn.LabelText1= resources.GetString("ShoulderAttenLabelText1");
            this.m_ShoulderAttenBtn.LabelText2= resources.GetString("ShoulderAttenLabelText2");
            this.m_ShoulderAttenBtn.SelectedKeyState = false;
            this.m_ShoulderAttenBtn.UserEnabled = false;
            this.m_ShoulderAttenBtn.Position = 2;
            this.m_ShoulderAttenBtn.ButtonData = enumViewSelectISDBT.Shoulder_Attenuation;
            this.m_ShoulderAttenBtn.BranchContext = null;

            //
            // ViewDisplayPanelInfo
            //
            Add(m_RfSpectrumBtn);
            Add(m_ShoulderAttenBtn);
            Title = resources.GetString("Title");
            Name = "View/Display";
            ActiveContext = new EventHandler(OnActiveContext);
        }

        private void BindData() 
        {
            // Add soft keys to OneOfN infos 
            OneOfNInfoList list = new OneOfNInfoList();
            // Each key carries its view enum value in ButtonData, which pairs it with a value of
            // the bound parameter.
            list.Add(m_RfSpectrumBtn);
            list.Add(m_ShoulderAttenBtn);
            list.BindParameter = _dataDictionary["View Selection"] as IParameter;
            this.OneOfNInfoListCollection.Add(list);
        }

        private void Initialize() 
        {
            this.HelpContext = 6046;
            _display.HelpContext = 6047;
            m_RfSpectrumBtn.HelpContext = 6022;
            m_ShoulderAttenBtn.HelpContext = 6027;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateKeyState();
        }

        private void UpdateKeyState()
        {
            // Each null check skips only its own block, so a missing parameter leaves the other
            // update in place.
            if (_dataDictionary != null)
            {
                //radio Std
                IEnumParameter enumRadioStdValue = _dataDictionary.SafeGet<IEnumParameter>("Radio Std");
                if (enumRadioStdValue != null)
                {
                    // UserEnabled is set to true in both branches. Only Enabled depends on the
                    // standard: it is false for Ofdm and true for any other value.
                    if ((ISDBTModeParamStateFactory.enumRadioStd)enumRadioStdValue.Value == ISDBTModeParamStateFactory.enumRadioStd.Ofdm)
                    {
                        m_ShoulderAttenBtn.UserEnabled = true;
                        m_ShoulderAttenBtn.Enabled = false;
                    }
                    else
                    {    
                        m_ShoulderAttenBtn.UserEnabled = true;
                        m_ShoulderAttenBtn.Enabled = true;
                    }
                } 

                // View-Selection
                IEnumParameter enumeViewSelection = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
                if(enumeViewSelection != null)
                {
                    // Both keys are reset to normal first, so at most one ends up pressed. A value
                    // that matches neither case leaves both keys normal.
                    m_RfSpectrumBtn.KeyState = SoftKeyStates.NormalState;
                    m_ShoulderAttenBtn.KeyState = SoftKeyStates.NormalState;
                    switch ((enumViewSelectISDBT)enumeViewSelection.Value)                                                                     
                    {
                        case enumViewSelectISDBT.Rf_Spectrum:
                            m_RfSpectrumBtn.KeyState = SoftKeyStates.BluePressedState;
                            break;
                        case enumViewSelectISDBT.Shoulder_Attenuation:
                            m_ShoulderAttenBtn.KeyState = SoftKeyStates.BluePressedState;
                            break;
                    }
                }    
            }
        }
    }
}
