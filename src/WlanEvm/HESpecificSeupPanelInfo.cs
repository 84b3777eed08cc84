/*
 * Builds the 11ax Setup soft panel, which holds one rotary radio key for RU allocation detection.
 * The key's Auto and Man elements pair with true and false on the boolean RuAllocationAuto
 * parameter, and the key is created with UserEnabled set to false.
 */
#region Using Directives


using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

using Keysight.SA.Data;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Physics;

using InstrumentDataDictionary = Agilent.SA.InstInterfaces.IDataDictionary;

#endregion Using Directives

namespace Agilent.SA.Measurements.WlanEvm
{
	/// <summary>
	/// Creates the soft panel with custom panel associated with HE specific setup
	/// </summary>
	class HESpecificSeupPanelInfo : SoftPanelInfo
	{
        #region DataMembers

        protected IRotarySoftKeyInfo m_RuAllocationDetectAutoBtn;

		#endregion //Data Members

        #region HETBMFACreateCommands

        public HESpecificSeupPanelInfo(InstrumentDataDictionary dd) : base(dd)
		{
            this.Name = "HESpecificSeupPanelInfo";
            this.Title = "11ax Setup";
            this.HelpContext = -1;
            this.InitializeSoftkeys();

            // This overwrites the -1 set above, so the panel's help id ends as 46460;
            // InitializeSoftkeys has already run by this point.
            HelpContext = 46460;
        }

        private void InitializeSoftkeys()
        {
            m_RuAllocationDetectAutoBtn = SoftKeyInfoFactory.CreateInstance(m_RuAllocationDetectAutoBtn);

            m_RuAllocationDetectAutoBtn.ButtonStyle = RotaryStyle.Radio;
            m_RuAllocationDetectAutoBtn.Enabled = true;
            m_RuAllocationDetectAutoBtn.LabelText1 = "RU Allocation";
            m_RuAllocationDetectAutoBtn.LabelText2 = "Detection";
            // Auto pairs with true and Man with false on the boolean parameter bound below.
            m_RuAllocationDetectAutoBtn.AddElement("Auto", true);
            m_RuAllocationDetectAutoBtn.AddElement("Man", false);
            m_RuAllocationDetectAutoBtn.Name = "m_RuAllocationDetectAutoBtn";
            m_RuAllocationDetectAutoBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.RuAllocationAuto);
            m_RuAllocationDetectAutoBtn.UserEnabled = false;
            m_RuAllocationDetectAutoBtn.HelpContext = 46369;

            Add(m_RuAllocationDetectAutoBtn);
        }

		#endregion //HETBMFACreateCommands
	}
}
