/*
 * Offers three keys. Auto sets "IFGainAuto" to true. Low Gain and High Gain form a one-of-N pair
 * bound to the boolean "IFGain", where false means low and true means high. Choosing either gain
 * key clears "IFGainAuto", leaving the chosen value in force. Every key's click handler then
 * returns to the previous page through the parent SoftPanelContainer. On activation, the Auto key
 * is drawn Down or Normal to mirror the current "IFGainAuto" value, since the Auto key is not part
 * of the one-of-N list.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.FrameworkCommon.Data;
using KST = Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;
using KS = Keysight.SA;
using Logger = Agilent.SA.Utils.Logger;


namespace Agilent.SA.Measurements.CombinedWlan
{
    /// <summary>
    /// IFGainPanelInfo is the soft panel to select the IF gain.
    /// </summary>
    public class IFGainPanelInfo : SoftPanelInfo
    {
        #region Private members

        private IImmediateActionSoftKeyInfo m_Auto_Button;
        private IOneOfNSelectionSoftKeyInfo m_IFGainLowGain_Button;
        private IOneOfNSelectionSoftKeyInfo m_IFGainHighGain_Button;

        #endregion



        //---------------------------------
        // IFGainPanelInfo Constructor
        //---------------------------------
        public IFGainPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            Initialize();
            // Only the Low and High keys are grouped. Auto stays outside the list because it
            // changes a different parameter.
            OneOfNInfoList ifGainList = new OneOfNInfoList(m_IFGainLowGain_Button, m_IFGainHighGain_Button);
            ifGainList.BindParameter = (KST.IBooleanParameter)data.SafeGet("IFGain");
            OneOfNInfoListCollection.Add(ifGainList);
            // ButtonData ties each key to a value of the bound "IFGain" boolean: Low maps to false
            // and High to true.
            m_IFGainLowGain_Button.ButtonData = false;
            m_IFGainHighGain_Button.ButtonData = true;

        }

        /// <summary>
        /// Turns on automatic IF gain without touching "IFGain" itself, then leaves the panel.
        /// </summary>
        private void AutoClick(object sender, EventArgs e)
        {
            KST.IBooleanParameter m_autoGain;
            m_autoGain = (KST.IBooleanParameter)_dataDictionary.SafeGet("IFGainAuto");
            m_autoGain.Value = true;
            ExitToPreviousPage();
        }

        /// <summary>
        /// Shared by Low and High. Writing the chosen gain is left to the one-of-N binding; this
        /// handler only turns off auto mode so the manual choice applies.
        /// </summary>
        private void SelectionClick(object sender, EventArgs e)
        {
            KST.IBooleanParameter m_autoGain;
            m_autoGain = (KST.IBooleanParameter)_dataDictionary.SafeGet("IFGainAuto");
            m_autoGain.Value = false;
            ExitToPreviousPage();
        }

        /// <summary>
        /// Requires ParentControl to be a SoftPanelContainer. Otherwise the 'as' cast yields null
        /// and the call throws.
        /// </summary>
        private void ExitToPreviousPage()
        {
            (this.ParentControl as Agilent.SA.AppCommon.SoftPanelContainer).Previous();
        }

        /// <summary>
        /// Runs on each activation so the Auto key's Down state matches "IFGainAuto", including
        /// changes made elsewhere since the panel was last shown.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            KST.IBooleanParameter m_autoGain;
            m_autoGain = (KST.IBooleanParameter)_dataDictionary.SafeGet("IFGainAuto");
            if (m_autoGain.Value == true)
            {
                m_Auto_Button.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Down;
            }
            else
            {
                m_Auto_Button.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            }
        }

        /// <summary>
        /// Initialize this soft panel
        /// </summary>
        private void Initialize()
        {

            m_Auto_Button = SoftKeyInfoFactory.CreateInstance(m_Auto_Button);
            m_IFGainLowGain_Button = SoftKeyInfoFactory.CreateInstance(m_IFGainLowGain_Button);
            m_IFGainHighGain_Button = SoftKeyInfoFactory.CreateInstance(m_IFGainHighGain_Button);

            m_Auto_Button.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.CommonA;
            m_Auto_Button.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            m_Auto_Button.LabelText1 = "Auto";
            m_Auto_Button.Name = "m_Auto_Button";
            m_Auto_Button.HelpContext = 9528;
            // Assigns the handler with '=', so each key has exactly one click handler set here.
            m_Auto_Button.Click = AutoClick;

            m_IFGainLowGain_Button.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.CommonA;
            m_IFGainLowGain_Button.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            m_IFGainLowGain_Button.LabelText1 = "Low Gain";
            m_IFGainLowGain_Button.Name = "m_IFGainLowGain_Button";
            m_IFGainLowGain_Button.HelpContext = 9529;
            m_IFGainLowGain_Button.Click = SelectionClick;

            m_IFGainHighGain_Button.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.CommonA;
            m_IFGainHighGain_Button.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            m_IFGainHighGain_Button.LabelText1 = "High Gain";
            m_IFGainHighGain_Button.Name = "m_IFGainHighGain_Button";
            m_IFGainHighGain_Button.HelpContext = 9529;
            // High Gain shares both the help context and the SelectionClick handler with Low Gain.
            m_IFGainHighGain_Button.Click = SelectionClick;

            this.Add(m_Auto_Button);
            this.Add(m_IFGainLowGain_Button);
            this.Add(m_IFGainHighGain_Button);

            // Hooks the activation handler that refreshes the Auto key's state.
            this.ActiveContext = OnActiveContext;

            this.Name = "IFGainPanelInfo";
            this.Title = "IF Gain";
            this.HelpContext = 9554;
        }
    }
}
