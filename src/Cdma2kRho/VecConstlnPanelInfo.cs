/*
 * Builds the Vec/Constln sub-panel, which chooses between vector and constellation, vector only,
 * or constellation only. It is opened from the I/Q Polar Vec/Constln branch key in
 * ViewSettingsPanelInfo, and both panels read the same VecAndConstln parameter from the data
 * dictionary. The three keys form one group bound to that parameter. Each key also calls
 * Previous() on click, so a choice also steps back out of this panel.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    // class which provides the VecConstlnPanel info.
    internal class VecConstlnPanelInfo : SoftPanelInfo
    {
        public VecConstlnPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Looked up before AddKeys runs, because AddKeys uses it to decide whether to set
            // button data and bind the group.
            _vectConstln = data.SafeGet<IEnumParameter>("VecAndConstln");
            AddKeys();
        }

        #region Private Method

        private void AddKeys()
        {
            this.Title = "Vec/Constln";
            this.Name = "_vectConstln";
            this.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_VECANDCONSTLN_KEY;

            #region Main Keys

            // Vector and Consltn Key
            m_VecAndConstln = SoftKeyInfoFactory.CreateInstance(m_VecAndConstln);
            m_VecAndConstln.Name = "m_VecAndConstln";
            m_VecAndConstln.ButtonStyle = ImmediateActionStyle.Stacked;
            m_VecAndConstln.LabelText1 = "Vector &&";
            m_VecAndConstln.LabelText2 = "Constellation";
            // All three keys call Previous() on click, so picking any option also leaves this
            // panel.
            m_VecAndConstln.Click = delegate { Previous(); };
            m_VecAndConstln.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_VECANDCONSTLN_KEY;

            this.Add(m_VecAndConstln);

            // Vector Key
            m_Vector = SoftKeyInfoFactory.CreateInstance(m_Vector);
            m_Vector.Name = "m_Vector";
            m_Vector.ButtonStyle = ImmediateActionStyle.Normal;
            m_Vector.LabelText1 = "Vector";
            m_Vector.Click = delegate { Previous(); };
            m_Vector.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_VECANDCONSTLN_KEY;
            
            this.Add(m_Vector);

            // Constln Key
            m_Constln = SoftKeyInfoFactory.CreateInstance(m_Constln);
            m_Constln.Name = "m_Constln";
            m_Constln.ButtonStyle = ImmediateActionStyle.Normal;
            m_Constln.LabelText1 = "Constellation";
            m_Constln.Click = delegate { Previous(); };
            m_Constln.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_VECANDCONSTLN_KEY;

            this.Add(m_Constln);            

            // Button data is only set when the parameter exists; without it the keys carry no
            // VecConstlnEnum value.
            if (_vectConstln != null)
            {
                m_VecAndConstln.ButtonData = VecConstlnEnum.VecAndConst;
                m_Vector.ButtonData = VecConstlnEnum.Vec;
                m_Constln.ButtonData = VecConstlnEnum.Constl;
            }

            #endregion

           
            // The group is always registered, but it is only bound to VecAndConstln when that
            // parameter was found.
            OneOfNInfoList oneOfNInfo = new OneOfNInfoList(m_VecAndConstln,m_Vector,m_Constln);
            if (_vectConstln != null)
                oneOfNInfo.BindParameter = _vectConstln;
            this.OneOfNInfoListCollection.Add(oneOfNInfo);          
        }
       
        #endregion Private Method

        /// <summary>
        /// Same dictionary entry that the I/Q Polar Vec/Constln key in ViewSettingsPanelInfo reads
        /// for its selection.
        /// </summary>
        IEnumParameter _vectConstln;
        IOneOfNSelectionSoftKeyInfo m_Vector;
        IOneOfNSelectionSoftKeyInfo m_VecAndConstln;
        IOneOfNSelectionSoftKeyInfo m_Constln;
    }
}
