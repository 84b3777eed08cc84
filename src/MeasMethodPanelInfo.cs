using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Class to build the Meas Method soft panel
    /// </summary>
    public class MeasMethodPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_normal;
        private IOneOfNSelectionSoftKeyInfo m_fast;

        /// <summary>
        /// Creates the panel and binds it to the MeasMethod parameter
        /// </summary>
        /// <param name="dic">data dictionary holding the parameters</param>
        /// <param name="args">constructor arguments of the panel</param>
        public MeasMethodPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            InitializePanel();
            // Both keys share one one-of-N list, so pressing one deselects the other; the list
            // order here is normal, then fast.
            var info = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_normal, m_fast });
            IEnumParameter p = dic.SafeGet<IEnumParameter>("MeasMethod");
            // If the dictionary has no MeasMethod parameter, the list is still added but stays
            // unbound, so no key shows as selected.
            if (p != null)
                info.BindParameter = p;
            OneOfNInfoListCollection.Add(info);
        }

        /// <summary>
        /// This method construct the softpanel MeasMethodPanelInfo
        /// </summary>
        private void InitializePanel()
        {
            m_normal = SoftKeyInfoFactory.CreateInstance(m_normal);
            m_fast = SoftKeyInfoFactory.CreateInstance(m_fast);
            // ButtonData is the value written to the bound MeasMethod parameter when this key is
            // pressed.
            m_normal.ButtonData = MeasMethodType.Normal;
            m_normal.ButtonStyle = ImmediateActionStyle.Regular;
            // Pressing either key goes back to the previous panel once the choice is made.
            m_normal.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_normal.Enabled = true;
            m_normal.HelpContext = 41279;
            m_normal.KeyState = SoftKeyStates.Normal;
            m_normal.LabelText1 = "Normal";
            //regular keys order be matched with enum MethodType
            m_normal.Name = "m_normal";
            // Position must follow the order of the MeasMethodType values, as the comments above
            // the names say.
            m_normal.Position = 0;
            m_normal.UserEnabled = true;
            m_normal.Visible = true;
           
            m_fast.ButtonData = MeasMethodType.Fast;
            m_fast.ButtonStyle = ImmediateActionStyle.Regular;
            m_fast.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_fast.Enabled = true;
            m_fast.HelpContext = 41279;
            m_fast.KeyState = SoftKeyStates.Normal;
            m_fast.LabelText1 = "Fast";
            //regular keys order be matched with enum MethodType
            m_fast.Name = "_fast";
            m_fast.Position = 1;
            m_fast.UserEnabled = true;
            m_fast.Visible = true;

            Add(m_normal);
            Add(m_fast);
            Name = "MeasMethodPanel";
            Title = "Meas Method";
            HelpContext = 41279;
        }
    }
}
