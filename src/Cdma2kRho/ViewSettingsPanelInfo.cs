/*
 * Builds the View Settings panel for the I/Q polar view, opened from the I/Q Measured Polar Graph
 * key of the Rho view panel. Each key is tied to a named parameter in the shared data dictionary.
 * A branch key shows the current VecAndConstln choice and opens VecConstlnPanelInfo, where the
 * same parameter is set. Two active-function keys edit the ChipOffset and IqChips integers. Two
 * On/Off rotary keys switch the 45DegRot and FullVector booleans, and a blank entry separates them
 * from the chip keys. Help ids are assigned once every key exists.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.CodeDomainCdma2k;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// This class provides specific info for creating the View Settings Panel
    /// </summary>
    internal class ViewSettingsPanelInfo : SoftPanelInfo
    {

        #region Constructor

        public ViewSettingsPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
        }
        #endregion Constructor

        #region Private Method

        private void AddKeys()
        {
            #region Panel
            //Soft keys
            this.Title = "View Settings";
            this.Name = "_viewSettings";
            #endregion

            #region Main Keys
            //tool into to VecConstln panel
            m_IqPolarVecConstln = SoftKeyInfoFactory.CreateInstance(m_IqPolarVecConstln);
            m_IqPolarVecConstln.Name = "m_IqPolarVecConstln";
            m_IqPolarVecConstln.ButtonStyle = OneOfNBranchStyle.DaisyChain;
            m_IqPolarVecConstln.LabelText1 = "I/Q Polar"; 
            m_IqPolarVecConstln.LabelText2 = "Vec/Constln";            
            m_IqPolarVecConstln.Readback1 = "";
            // The key shows the current VecAndConstln value, and the VecConstlnPanelInfo sub-panel
            // it opens binds its key group to this same parameter.
            m_IqPolarVecConstln.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("VecAndConstln"); 
            m_IqPolarVecConstln.BranchContext = new SoftPanelActivationInfo(typeof(VecConstlnPanelInfo));

            this.Add(m_IqPolarVecConstln);

            //Chip Offset
            m_ChipOffset = SoftKeyInfoFactory.CreateInstance(m_ChipOffset);
            m_ChipOffset.Name = "m_ChipOffset";
            m_ChipOffset.ButtonStyle = ActiveFunctionStyle.Normal;
            m_ChipOffset.LabelText1 = "Chip Offset";
            // Chip Offset and I/Q Chips edit the integer parameters ChipOffset and IqChips through
            // the active function.
            m_ChipOffset.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>("ChipOffset");
            
            this.Add(m_ChipOffset);

            //I/Q Chips
            m_IqChips = SoftKeyInfoFactory.CreateInstance(m_IqChips);
            m_IqChips.Name = "m_IqChips";
            m_IqChips.ButtonStyle = ActiveFunctionStyle.Normal;
            m_IqChips.LabelText1 = "I/Q Chips";
            m_IqChips.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>("IqChips");
           
            this.Add(m_IqChips);

            //blank key
            AddBlankKey();
            //45 Degr Rot
            m_fortyfiveDegRot = SoftKeyInfoFactory.CreateInstance(m_fortyfiveDegRot);
            m_fortyfiveDegRot.Name = "m_fortyfiveDegRot";
            m_fortyfiveDegRot.ButtonStyle = RotaryStyle.Normal;
            m_fortyfiveDegRot.LabelText1 = "+45° Rotation";
            // Two rotary elements are shown on the key, which is bound to the 45DegRot boolean
            // parameter. The Full Vector key below follows the same pattern with FullVector.
            m_fortyfiveDegRot.AddElement("On", "Off");
            m_fortyfiveDegRot.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("45DegRot");

            this.Add(m_fortyfiveDegRot);
            
            //Full vector button            
            m_FullVector = SoftKeyInfoFactory.CreateInstance(m_FullVector);
            m_FullVector.Name = "m_FullVector";
            m_FullVector.ButtonStyle = RotaryStyle.Normal;
            m_FullVector.LabelText1 = "Full Vector";
            m_FullVector.AddElement("On", "Off");         
            m_FullVector.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("FullVector");
            this.Add(m_FullVector);
           
            #endregion

            // Set all ther set HelpContext.
            this.HelpContext = 26397;
            m_IqPolarVecConstln.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_VECANDCONSTLN_KEY;
            m_IqChips.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_IQCHIP_KEY;
            m_ChipOffset.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_CHIPOFFSET_KEY;
            m_fortyfiveDegRot.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_FOTYFIVEDEGROT_KEY;
            m_FullVector.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_FULLVECTOR_KEY;
        }


        #endregion
        #region Field Declaration

        /// <summary>
        /// Each key field receives its value from SoftKeyInfoFactory.CreateInstance in AddKeys,
        /// which is passed the still-null field and returns the new key.
        /// </summary>
        IRotarySoftKeyInfo m_fortyfiveDegRot;
        IActiveFunctionSoftKeyInfo m_ChipOffset;
        IActiveFunctionSoftKeyInfo m_IqChips;
        IRotarySoftKeyInfo m_FullVector;
       
        


        #endregion

        private IOneOfNBranchSoftKeyInfo m_IqPolarVecConstln;
    }
}
