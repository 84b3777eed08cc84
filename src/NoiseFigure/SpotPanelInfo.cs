/*
 * Builds a two-key panel for entering a spot value either as ENR or as T-hot. Each key edits its
 * own double parameter, and the pair forms a one-of-N list bound to the SpotENRMode enum. When
 * events connect, the key that matches the current mode becomes the active function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Measurements.NoiseFigure;

namespace Agilent.SA.Measurements.NoiseFigure
{
    class SpotPanelInfo : SoftPanelInfo
    {
        #region Constructors

        public SpotPanelInfo(IDataDictionary dd) : base(dd)
        {
            // The keys are created here so that they exist before the one-of-N list below is built
            // from them.
            InitializeComponent();
            m_SpotENRMode = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SpotENRMode);

            OneOfNInfoList enrMode = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_SpotENRKey, m_SpotTHotKey });
            enrMode.BindParameter = m_SpotENRMode;
            OneOfNInfoListCollection.Add(enrMode);
            m_SpotENRKey.ButtonData = NoiseFigureEnums.SpotENRMode.SpotENR;
            m_SpotTHotKey.ButtonData = NoiseFigureEnums.SpotENRMode.SpotTHot;

            Name = "SpotPanel";
            Title = Application.ResourceCatalog.SoftpanelResources.SpotTitle;
            HelpContext = 27454;
        }
        #endregion

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // SpotENR selects the ENR key as the active function. Any other mode value selects the
            // T-hot key.
            if ((NoiseFigureEnums.SpotENRMode)m_SpotENRMode.Value == NoiseFigureEnums.SpotENRMode.SpotENR)
            {
                ActiveFunction = m_SpotENRKey;
            }
            else
            {
                ActiveFunction = m_SpotTHotKey;
            }
        }

        private void InitializeComponent()
        {
            m_SpotENRKey = SoftKeyInfoFactory.CreateInstance(m_SpotENRKey);
            m_SpotTHotKey = SoftKeyInfoFactory.CreateInstance(m_SpotTHotKey);

            m_SpotENRKey.ButtonStyle = ActiveOneOfNSelectionStyle.Normal;
            m_SpotENRKey.Enabled = true;
            m_SpotENRKey.HelpContext = 27456;
            m_SpotENRKey.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.SpotENR);
            m_SpotENRKey.KeyState = SoftKeyStates.Alt;
            m_SpotENRKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.SpotENR);
            m_SpotENRKey.Name = "SpotENRKey";
            m_SpotENRKey.Position = 0;
            m_SpotENRKey.UserEnabled = false;
            m_SpotENRKey.Visible = true;
            Add(m_SpotENRKey);

            m_SpotTHotKey.ButtonStyle = ActiveOneOfNSelectionStyle.Normal;
            m_SpotTHotKey.Enabled = true;
            m_SpotTHotKey.HelpContext = 27457;
            m_SpotTHotKey.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.SpotTHot);
            m_SpotTHotKey.KeyState = SoftKeyStates.Default;
            m_SpotTHotKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.SpotTHot);
            m_SpotTHotKey.Name = "SpotTHotKey";
            m_SpotTHotKey.Position = 1;
            m_SpotTHotKey.UserEnabled = false;
            m_SpotTHotKey.Visible = true;
            Add(m_SpotTHotKey);
        }

        private IActiveOneOfNSelectionSoftKeyInfo m_SpotENRKey;
        private IActiveOneOfNSelectionSoftKeyInfo m_SpotTHotKey;

        private IEnumParameter m_SpotENRMode;
    }
}
