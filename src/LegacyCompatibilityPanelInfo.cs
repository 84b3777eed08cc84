/*
 * Builds a "Legacy Compat" soft panel holding one rotary key that switches the LegacyAverageHold
 * boolean between Legacy (true) and X-Series (false). The constructor runs a fixed sequence: it
 * sets the panel identity, creates the key, binds it to the dictionary entry, then adds it to the
 * panel behind a blank key.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements
{
    public class LegacyCompatibilityPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_averageHoldBtnInfo;

        private const string legacySelection = "Legacy";
        private const string xseriesSelection = "X-Series";

        /// <summary>
        /// CreateKeys must run before BindData, because BindData writes to m_averageHoldBtnInfo and
        /// would hit a null field otherwise.
        /// </summary>
        public LegacyCompatibilityPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
            CreateKeys();
            BindData(data);
            AddKeys();
        }

        private void BindData(IDataDictionary state)
        {
            // A missing entry, or one that is not an IBooleanParameter, leaves the key unbound,
            // hidden and disabled; otherwise its visibility follows the parameter's Enabled flag.
            var param = state["LegacyAverageHold"] as IBooleanParameter;
            if (param != null)
            {
                m_averageHoldBtnInfo.SelectedBooleanParameter = param;
                m_averageHoldBtnInfo.Enabled = param.Enabled;
                m_averageHoldBtnInfo.Visible = param.Enabled;
            }
            else
            {
                m_averageHoldBtnInfo.Enabled = false;
                m_averageHoldBtnInfo.Visible = false;
            }
        }

        private void InitializeComponent()
        {
            Title = "Legacy Compat";
            Name = "LegacyCompatibilityPanelInfo";
            HelpContext = 4047;
        }


        #region Keys

        protected virtual void CreateKeys()
        {
            m_averageHoldBtnInfo = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_averageHoldBtnInfo);
            m_averageHoldBtnInfo.Name = "m_averageHoldBtnInfo";
            m_averageHoldBtnInfo.Position = 1;
            m_averageHoldBtnInfo.ButtonStyle = RotaryStyle.Standard;
            m_averageHoldBtnInfo.LabelText1 = "Average/Hold";
            m_averageHoldBtnInfo.AddElement(legacySelection, true);
            m_averageHoldBtnInfo.AddElement(xseriesSelection, false);
            m_averageHoldBtnInfo.UserEnabled = true;
            m_averageHoldBtnInfo.HelpContext = 4040;
        }


        protected virtual void AddKeys()
        {
            AddBlankKey();
            Add(m_averageHoldBtnInfo);
        }

        #endregion
    }
}
