/*
 * Builds a two-key soft panel that picks the burst sync type, either training sequence or RF
 * amplitude, as a one-of-N choice bound to the "Burst Sync" parameter. The constructor creates and
 * styles the keys first, then groups them and binds the group. Each key then gets the
 * GsmBurstSyncType value it stands for as its ButtonData.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
    public class BurstSyncPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_trainingSeqButton;
        private IOneOfNSelectionSoftKeyInfo m_rfAmptdButton;

        public BurstSyncPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializeMeasTypePanel();
            OneOfNInfoList pwrList =
                new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_trainingSeqButton, m_rfAmptdButton });
            // The as cast gives null when the "Burst Sync" entry is not an IParameter, so the list
            // gets a null binding instead of an exception.
            pwrList.BindParameter = dic["Burst Sync"] as IParameter;
            OneOfNInfoListCollection.Add(pwrList);
            m_trainingSeqButton.ButtonData = GsmBurstSyncType.TrainingSequence;
            m_rfAmptdButton.ButtonData = GsmBurstSyncType.RFAmptd;
        }

        /// <summary>
        /// Both keys are immediate actions set to return to the previous panel after a press. Each
        /// takes its Name from its own ToString result.
        /// </summary>
        private void InitializeMeasTypePanel()
        {
            m_trainingSeqButton = SoftKeyInfoFactory.CreateInstance(m_trainingSeqButton);
            m_rfAmptdButton = SoftKeyInfoFactory.CreateInstance(m_rfAmptdButton);


            m_trainingSeqButton.ButtonStyle = ImmediateActionStyle.ImmediateAction;
            m_trainingSeqButton.KeyState = SoftKeyStates.Off;
            m_trainingSeqButton.LabelText1 = "Training Seq";
            m_trainingSeqButton.Name = m_trainingSeqButton.ToString();
            m_trainingSeqButton.UserEnabled = false;
            m_trainingSeqButton.BranchContext = SoftPanelInfo.ReturnToPrevious;

            m_rfAmptdButton.ButtonStyle = ImmediateActionStyle.ImmediateAction;
            m_rfAmptdButton.KeyState = SoftKeyStates.Off;
            m_rfAmptdButton.LabelText1 = "RF Amptd";
            m_rfAmptdButton.Name = m_rfAmptdButton.ToString();
            m_rfAmptdButton.UserEnabled = false;
            m_rfAmptdButton.BranchContext = SoftPanelInfo.ReturnToPrevious;

            Add(m_trainingSeqButton);
            Add(m_rfAmptdButton);

            Name = "BurstSyncPanelInfo";
            Title = "Burst Sync";
        }
    }
}
