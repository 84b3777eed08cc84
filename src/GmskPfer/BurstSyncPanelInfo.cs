/*
 * Builds the Burst Sync soft panel from two one-of-N buttons, Training Seq and RF Amptd, grouped
 * into one list bound to the data dictionary's "Burst Sync" parameter. The constructor first
 * creates and configures the buttons, then groups them, then tags each with the GsmBurstSyncType
 * value it represents. Grouping has to come after creation because the button fields hold null
 * until the factory fills them. A click on either button returns to the previous panel through
 * Previous.
 */
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaData;

namespace Agilent.SA.Measurements.GmskPfer
{
    public class BurstSyncPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Both buttons stay null until InitializeMeasTypePanel runs, so the constructor must not
        /// touch them before that call.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_trainingSeqButton;
        private IOneOfNSelectionSoftKeyInfo m_rfAmptdButton;

        public BurstSyncPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializeMeasTypePanel();

            // Groups the two buttons into a single choice, in the same order they are added to the
            // panel.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[]{m_trainingSeqButton, m_rfAmptdButton});

            // The `as` cast leaves BindParameter null instead of throwing when the entry is not an
            // IParameter.
            oneOfNInfoList.BindParameter = dic["Burst Sync"] as Keysight.SA.Data.IParameter;
            OneOfNInfoListCollection.Add(oneOfNInfoList);

            // Each button carries its enum value as ButtonData, which links it to a value of the
            // bound Burst Sync parameter.
            m_trainingSeqButton.ButtonData = Agilent.SA.Types.GsmBurstSyncType.TrainingSeq;
            m_rfAmptdButton.ButtonData = Agilent.SA.Types.GsmBurstSyncType.RFAmptd;
        }

        /// <summary>
        /// These overrides add no subscriptions of their own; both only forward to the base panel.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        private void InitializeMeasTypePanel()
        {

            m_trainingSeqButton = SoftKeyInfoFactory.CreateInstance(m_trainingSeqButton);
            m_rfAmptdButton = SoftKeyInfoFactory.CreateInstance(m_rfAmptdButton);

            m_trainingSeqButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_trainingSeqButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            m_trainingSeqButton.LabelText1 = "Training Seq";
            // The key's name is taken from its own ToString result, and the RF Amptd key below is
            // named the same way.
            m_trainingSeqButton.Name = m_trainingSeqButton.ToString();
            m_trainingSeqButton.UserEnabled = false;
            // Both keys share OnClick, so choosing either one leaves the panel in the same way.
            m_trainingSeqButton.Click = new System.EventHandler(OnClick);
            m_trainingSeqButton.HelpContext = 14523;

            m_rfAmptdButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Default;
            m_rfAmptdButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            m_rfAmptdButton.LabelText1 = "RF Amptd";
            m_rfAmptdButton.Name = m_rfAmptdButton.ToString();
            m_rfAmptdButton.UserEnabled = false;
            m_rfAmptdButton.Click = new System.EventHandler(OnClick);
            m_rfAmptdButton.HelpContext = 14523;

            this.Add(m_trainingSeqButton);
            this.Add(m_rfAmptdButton);

            this.Name = "BurstSyncPanelInfo";
            this.Title = "Burst Sync";
            this.HelpContext = 14523;
        }

        /// <summary>
        /// Steps back to the previously shown panel after any selection.
        /// </summary>
        private  void OnClick(object sender, System.EventArgs e)
        {
            this.Previous();
        }
    }
}
