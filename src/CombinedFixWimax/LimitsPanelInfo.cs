/*
 * Builds an Offset/Limits softkey page with a Limit On/Off rotary key and four offset keys, A to
 * D. Each offset key shows a fixed frequency as its second label line. Every key is created with
 * UserEnabled set to false. No key has a click handler or a parameter binding, so the page only
 * displays these labels.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.UserExtensions.UIExtensions;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
	/// <summary>
	/// Summary description for LimitsPanelInfo.
	/// </summary>
	public class LimitsPanelInfo : SoftPanelInfo
    {
        //----------------------------------------------
        //   m_LimitTest; 
        //----------------------------------------------
        private IRotarySoftKeyInfo m_limitTestButton;

        //----------------------------------------------
        //   m_OffsetA; 
        //----------------------------------------------
        private IActiveFunctionSoftKeyInfo m_offsetAButton;

        //----------------------------------------------
        //   m_OffsetB; 
        //----------------------------------------------
        private IActiveFunctionSoftKeyInfo m_offsetBButton;

        //----------------------------------------------
        //   m_OffsetC; 
        //----------------------------------------------
        private IActiveFunctionSoftKeyInfo m_offsetCButton;

        //----------------------------------------------
        //   m_OffsetD; 
        //----------------------------------------------
        private IActiveFunctionSoftKeyInfo m_offsetDButton;

		/// <summary>
		/// The keys are built and added first, and the data binding step runs after that.
		/// </summary>
		public LimitsPanelInfo(IDataDictionary data) : base(data)
		{
            InitializeLimitsPanel();
            BindData();
		}

        private void BindData()
        {
        }
        
        private void InitializeLimitsPanel()
        {
            // Each field is null until the factory's instance replaces it, so all five are created
            // before any property is set on them.
            m_limitTestButton = SoftKeyInfoFactory.CreateInstance(m_limitTestButton) as IRotarySoftKeyInfo;
            m_offsetAButton = SoftKeyInfoFactory.CreateInstance(m_offsetAButton) as IActiveFunctionSoftKeyInfo;
            m_offsetBButton = SoftKeyInfoFactory.CreateInstance(m_offsetBButton) as IActiveFunctionSoftKeyInfo;
            m_offsetCButton = SoftKeyInfoFactory.CreateInstance(m_offsetCButton) as IActiveFunctionSoftKeyInfo;
            m_offsetDButton = SoftKeyInfoFactory.CreateInstance(m_offsetDButton) as IActiveFunctionSoftKeyInfo;

            // The rotary key cycles through the elements added below, "On" first and then "Off".
            m_limitTestButton.ButtonStyle = RotaryStyle.OptionsSelection;
            m_limitTestButton.LabelText1 = "Limit";
            m_limitTestButton.Name = "m_limitTestButton";
            // The key is disabled here, so its On/Off setting cannot be changed from this page.
            m_limitTestButton.UserEnabled = false;
            m_limitTestButton.AddElement("On", "Off");

            // The offset keys share one style and differ only in their letter, label frequency and
            // name. The frequency sits in LabelText2 as fixed text and is not read from the data
            // dictionary.
            m_offsetAButton.ButtonStyle = ActiveFunctionStyle.SelectActionType;
            m_offsetAButton.LabelText1 = "Offset A";
            m_offsetAButton.LabelText2 = "(4.75MHz)";
            m_offsetAButton.KeyState = SoftKeyStates.Normal;
            m_offsetAButton.Name = "m_offsetAButton";
            m_offsetAButton.UserEnabled = false;

            m_offsetBButton.ButtonStyle = ActiveFunctionStyle.SelectActionType;
            m_offsetBButton.LabelText1 = "Offset B";
            m_offsetBButton.LabelText2 = "(5.45MHz)";
            m_offsetBButton.KeyState = SoftKeyStates.Normal;
            m_offsetBButton.Name = "m_offsetBButton";
            m_offsetBButton.UserEnabled = false;

            m_offsetCButton.ButtonStyle = ActiveFunctionStyle.SelectActionType;
            m_offsetCButton.LabelText1 = "Offset C";
            m_offsetCButton.LabelText2 = "(9.75MHz)";
            m_offsetCButton.KeyState = SoftKeyStates.Normal;
            m_offsetCButton.Name = "m_offsetCButton";
            m_offsetCButton.UserEnabled = false;

            m_offsetDButton.ButtonStyle = ActiveFunctionStyle.SelectActionType;
            m_offsetDButton.LabelText1 = "Offset D";
            m_offsetDButton.LabelText2 = "(14.75MHz)";
            m_offsetDButton.KeyState = SoftKeyStates.Normal;
            m_offsetDButton.Name = "m_offsetDButton";
            m_offsetDButton.UserEnabled = false;
            
            // Keys are added in the order they were configured: Limit first, then offsets A to D.
            this.Add(m_limitTestButton);
            this.Add(m_offsetAButton);
            this.Add(m_offsetBButton);
            this.Add(m_offsetCButton);
            this.Add(m_offsetDButton);

            HelpContext = -1;
            Name = "LimitsPanelInfo";
            Title = "Offset/Limits";
        }
	}
}
