/*
 * Builds the PLP setup panel with keys for the PLP count, modulation, rotation, FEC type, time
 * interleave length and FEC block count. Each key is tied to a parameter of the same name in the
 * data dictionary. The modulation key branches to T2PLPModPanelInfo. On each activation, the five
 * per-PLP parameters are disabled when "PLP Num" is above 1 and enabled otherwise.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// PLP setup panel for the DVBT2 measurement
    /// </summary>
    internal class T2PLPPanelInfo : SoftPanelInfo
    {
        #region ISoftKeyPanelInfo Members
        protected IActiveFunctionSoftKeyInfo m_PLPNum;
        /// <summary>
        /// The value chosen on T2PLPModPanelInfo is shown here through the shared "PLP Mod"
        /// parameter.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo m_PLPMod;
        /// <summary>
        /// The rotation key maps its "On" element to true and its "Off" element to false on the
        /// "PLP Rotation" parameter.
        /// </summary>
        protected IRotarySoftKeyInfo m_PLPRotation;
        protected IRotarySoftKeyInfo m_FECType;
        protected IActiveFunctionSoftKeyInfo m_TimeILLen;
        protected IActiveFunctionSoftKeyInfo m_FECBlockNum;
        #endregion

        public T2PLPPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
        }

        #region InitializeComponent

        void InitializeComponent()
        {
            ResourceManager resMgr = new ResourceManager(typeof(EVMMeasSetupDemodPanelInfo));

            HelpContext = (int)Agilent.SA.Application.HelpContext.Measurements_EVMMeasurement_Setup_PLP;

            #region ISoftKeyInfo creation
            m_PLPNum = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_PLPNum);
            m_PLPMod = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_PLPMod);
            m_PLPRotation = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_PLPRotation);
            m_FECType = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_FECType);
            m_TimeILLen = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_TimeILLen);
            m_FECBlockNum = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_FECBlockNum);
            #endregion

            #region ISoftKeyInfo initialization

            // PLP Num
            m_PLPNum.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.SingleLine;
            m_PLPNum.LabelText1 = resMgr.GetString("PLPNumLabelText1");
            m_PLPNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("PLP Num");
            m_PLPNum.Position = 0;
            m_PLPNum.HelpContext = (int)Agilent.SA.Application.HelpContext.Measurements_EVMMeasurement_Setup_PLP_NumberOfPLP;

            // PLP Mod
            m_PLPMod.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.HideActiveFunction;
            m_PLPMod.LabelText1 = resMgr.GetString("PLPModLabelText1");
            m_PLPMod.LabelText2 = resMgr.GetString("PLPModLabelText2");
            m_PLPMod.UserEnabled = false;
            m_PLPMod.BranchContext = new SoftPanelActivationInfo(typeof(T2PLPModPanelInfo));
            m_PLPMod.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("PLP Mod");
            m_PLPMod.Position = 1; 
            m_PLPMod.HelpContext = (int)Agilent.SA.Application.HelpContext.Measurements_EVMMeasurement_Setup_PLP_Modulation;

            // PLP Rotation
            m_PLPRotation.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.FourLine;
            m_PLPRotation.LabelText1 = resMgr.GetString("PLPRotLabelText1");
            m_PLPRotation.LabelText2 = resMgr.GetString("PLPRotLabelText2");
            m_PLPRotation.AddElement("On", true);
            m_PLPRotation.AddElement("Off", false);
            m_PLPRotation.UserEnabled = false;
            m_PLPRotation.Enabled = true;
            m_PLPRotation.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PLP Rotation");
            m_PLPRotation.Position = 2;
            m_PLPRotation.HelpContext = (int)Agilent.SA.Application.HelpContext.Measurements_EVMMeasurement_Setup_PLP_RotationStatus;

            // FEC Type
            m_FECType.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.SingleLine;
            m_FECType.LabelText1 = resMgr.GetString("FECTypeLabelText1");
            m_FECType.AddElement("Normal", enumFECType.Normal);
            m_FECType.AddElement("Short", enumFECType.Short);
            m_FECType.UserEnabled = false;
            m_FECType.Enabled = true;
            m_FECType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("FEC Type");
            m_FECType.Position = 3;
            m_FECType.HelpContext = (int)Agilent.SA.Application.HelpContext.Measurements_EVMMeasurement_Setup_PLP_FECType;

            // Time IL Len
            m_TimeILLen.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.SingleLine;
            m_TimeILLen.LabelText1 = resMgr.GetString("TimeILLenLabelText1");
            m_TimeILLen.UserEnabled = false;
            m_TimeILLen.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Time IL Len");
            m_TimeILLen.Position = 4;
            m_TimeILLen.HelpContext = (int)Agilent.SA.Application.HelpContext.Measurements_EVMMeasurement_Setup_PLP_TimeInterleaveLength;

            // FEC Block Num
            m_FECBlockNum.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.SingleLine;
            m_FECBlockNum.LabelText1 = resMgr.GetString("FECBlockNumLabelText1");
            m_FECBlockNum.UserEnabled = false;
            m_FECBlockNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("FEC Block Num");
            m_FECBlockNum.Position = 5;
            m_FECBlockNum.HelpContext = (int)Agilent.SA.Application.HelpContext.Measurements_EVMMeasurement_Setup_PLP_FECBlockNumber;
            #endregion

            #region Add SoftKeys
            // adds the soft key info to the softpanel
            Add(m_PLPNum);
            Add(m_PLPMod);
            Add(m_PLPRotation);
            Add(m_FECType);
            Add(m_TimeILLen);
            Add(m_FECBlockNum);

            // Set the titles
            Title = resMgr.GetString("PLPLabelText1");

            // Set Name
            Name = "PLP";

            // Adding the ActiveContext event handler
            ActiveContext += new EventHandler(OnActiveContext);
            #endregion
        }
        #endregion

        #region Event handler methods

        /// <summary>
        /// Will enable the PLP boxes if we have a single PLP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnActiveContext(object sender, EventArgs e)
        {
            // Example: a PLP Num of 2 disables all five parameters, while 1 or 0 enables them. The
            // Enabled flag is set on the parameters themselves, not on the keys.
            if (_dataDictionary.SafeGet<IIntParameter>("PLP Num").Value > 1)
            {
                _dataDictionary.SafeGet<IEnumParameter>("PLP Mod").Enabled = false;
                _dataDictionary.SafeGet<IBooleanParameter>("PLP Rotation").Enabled = false;
                _dataDictionary.SafeGet<IEnumParameter>("FEC Type").Enabled = false;
                _dataDictionary.SafeGet<IIntParameter>("Time IL Len").Enabled = false;
                _dataDictionary.SafeGet<IIntParameter>("FEC Block Num").Enabled = false;
            }
            else
            {
                _dataDictionary.SafeGet<IEnumParameter>("PLP Mod").Enabled = true;
                _dataDictionary.SafeGet<IBooleanParameter>("PLP Rotation").Enabled = true;
                _dataDictionary.SafeGet<IEnumParameter>("FEC Type").Enabled = true;
                _dataDictionary.SafeGet<IIntParameter>("Time IL Len").Enabled = true;
                _dataDictionary.SafeGet<IIntParameter>("FEC Block Num").Enabled = true;
            }
        }
        #endregion
    }
}
