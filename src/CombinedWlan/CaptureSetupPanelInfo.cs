/*
 * Builds the "Capture Setup" soft-key panel with four keys: burst count, a burst type selector
 * offering "Static" and "Dynamic", capture offset, and a branch key that leads to the burst
 * sequence panel. The constructor first creates and configures every key in Initialize, then
 * BindData attaches three of them to parameters in the shared data dictionary. That order is
 * required, because BindData writes into key objects that exist only after Initialize has run. The
 * burst sequence key is not bound to any parameter; it only carries its branch target.
 */
using System;
using System.Windows;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.CombinedWlan
{
    /// <summary>
    /// Construct the capture setup panel info
    /// </summary>
    /// 
    public class CaptureSetupPanelInfo : SoftPanelInfo
    {
        #region Constructor

        public CaptureSetupPanelInfo(IDataDictionary data)
            : base(data)
        {
            Initialize();
            BindData();
        }

        #endregion // Constructor

        #region Overrides

        #endregion //Overrides

        #region GUI Handlers

        #endregion // GUI Handlers

        #region Private

        private IActiveFunctionSoftKeyInfo m_burstNoBtn;
        private IActiveFunctionSoftKeyInfo m_captureOffsetBtn;
        private IRotarySoftKeyInfo m_burstTypeBtn;
        private IBranchSoftKeyInfo m_burstSeqBtn;

        private void BindData()
        {
            // BurstCount and CaptureOffset are cast directly, so an entry of another type throws
            // InvalidCastException. BurstType uses "as", so a non-enum entry leaves the rotary key
            // with a null parameter instead of throwing.
            m_burstNoBtn.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("BurstCount");
            m_burstTypeBtn.SelectedEnumParameter = _dataDictionary["BurstType"] as IEnumParameter;
            m_captureOffsetBtn.SelectedDataParameter = (ITimeParameter)_dataDictionary.SafeGet("CaptureOffset");
        }

        /// <summary>
        /// Initialize the panel and its elements
        /// </summary>
        private void Initialize()
        {
            // All four keys are created here, before any property below is set and before BindData
            // touches them.
            m_burstNoBtn = SoftKeyInfoFactory.CreateInstance(m_burstNoBtn);
            m_captureOffsetBtn = SoftKeyInfoFactory.CreateInstance(m_captureOffsetBtn);
            m_burstTypeBtn = SoftKeyInfoFactory.CreateInstance(m_burstTypeBtn);
            m_burstSeqBtn = SoftKeyInfoFactory.CreateInstance(m_burstSeqBtn);
            // 
            // m_burstNoBtn
            // 
            m_burstNoBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Normal;
            m_burstNoBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.SwitchOnButton;
            m_burstNoBtn.LabelText1 = "Burst No.";
            m_burstNoBtn.Name = "m_burstNoBtn";
            m_burstNoBtn.HelpContext = -1;
            // 
            // m_burstTypeBtn
            // 
            m_burstTypeBtn.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Normal;
            m_burstTypeBtn.LabelText1 = "Burst Type";
            m_burstTypeBtn.Name = "m_burstTypeBtn";
            // The burst type key is listed on the panel but cannot be changed by the user; its two
            // choices are added in the order Static, Dynamic.
            m_burstTypeBtn.UserEnabled = false;
            m_burstTypeBtn.AddElement("Static", "Dynamic");
            // 
            // m_captureOffsetBtn
            // 
            m_captureOffsetBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Normal;
            m_captureOffsetBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.SwitchOnButton;
            m_captureOffsetBtn.LabelText1 = "Capture Offset";
            m_captureOffsetBtn.Name = "m_captureOffsetBtn";
            m_captureOffsetBtn.HelpContext = -1;
                // 
                // m_burstSeqBtn
                // 
                m_burstSeqBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
                m_burstSeqBtn.HelpContext = -1;
                m_burstSeqBtn.Name = "m_BebopBtn";
                m_burstSeqBtn.LabelText1 = "Burst Seq";
                m_burstSeqBtn.UserEnabled = false;
                // The branch context names BurstSeqPanelInfo as the panel this key opens. The key
                // itself is user-disabled, like the burst type key.
                m_burstSeqBtn.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(BurstSeqPanelInfo));

            // CaptureSetupPanelInfo
            // 
            this.Add(m_burstNoBtn);
            this.Add(m_burstTypeBtn);
            this.Add(m_captureOffsetBtn);
            this.Add(m_burstSeqBtn);                
            this.Name = "CaptureSetupPanelInfo";
            this.Title = "Capture Setup";
            this.HelpContext = -1;
        }

        #endregion // Private
    }
}
