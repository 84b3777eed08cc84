/*
 * Builds the trigger criteria menu from six one-of-N keys, each tied to a FmtMaskTrigCriteria
 * value and labeled with that value's GUI name. The keys are bound as a group to the
 * FmtTriggerCriteria enum parameter, and pressing any of them returns to the previous menu.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Instrument.Shared.Softpanel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Class menu to contain uniquely defined softkeys
    /// User interface parameters
    /// </summary>
    public class FmtTriggerCriteriaPanelInfo : SoftPanelInfo
    {
        // Declare the soft key infos
        IOneOfNSelectionSoftKeyInfo m_enter;
        IOneOfNSelectionSoftKeyInfo m_leave;
        IOneOfNSelectionSoftKeyInfo m_inside;
        IOneOfNSelectionSoftKeyInfo m_outside;
        IOneOfNSelectionSoftKeyInfo m_enterLeave;
        IOneOfNSelectionSoftKeyInfo m_leaveEnter;

        /// <summary>
        /// The dictionary goes straight to InitializeComponent, which looks up the bound parameter;
        /// no field keeps a reference to it.
        /// </summary>
        public FmtTriggerCriteriaPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializeComponent(dic);
        }

        /// <summary>
        /// Add the Keyboard bearing softkeys to this menu
        /// </summary>
        private void InitializeComponent(IDataDictionary dic)
        {
            #region Initialize Enter

            m_enter = SoftKeyInfoFactory.CreateInstance(m_enter);
            m_enter.ButtonStyle = ImmediateActionStyle.Normal;
            m_enter.LabelText1 = EnumUtils.GetGuiName(FmtMaskTrigCriteria.Enter);
            m_enter.ButtonData = FmtMaskTrigCriteria.Enter;
            m_enter.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_enter.HelpContext = 51016;
            Add(m_enter);
            #endregion

            #region Initialize leave
            m_leave = SoftKeyInfoFactory.CreateInstance(m_leave);
            m_leave.ButtonStyle = ImmediateActionStyle.Normal;
            m_leave.LabelText1 = EnumUtils.GetGuiName(FmtMaskTrigCriteria.Leave);
            m_leave.ButtonData = FmtMaskTrigCriteria.Leave;
            m_leave.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_leave.HelpContext = 51017;
            Add(m_leave);
            #endregion

            #region Initialize Inside

            m_inside = SoftKeyInfoFactory.CreateInstance(m_inside);
            m_inside.ButtonStyle = ImmediateActionStyle.Normal;
            m_inside.LabelText1 = EnumUtils.GetGuiName(FmtMaskTrigCriteria.PresenceOfSignal);
            m_inside.ButtonData = FmtMaskTrigCriteria.PresenceOfSignal;
            m_inside.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_inside.HelpContext = 51018;
            Add(m_inside);
            #endregion

            #region Initialize Outside

            m_outside = SoftKeyInfoFactory.CreateInstance(m_outside);
            m_outside.ButtonStyle = ImmediateActionStyle.Normal;
            m_outside.LabelText1 = EnumUtils.GetGuiName(FmtMaskTrigCriteria.AbsenceOfSignal);
            m_outside.ButtonData = FmtMaskTrigCriteria.AbsenceOfSignal;
            m_outside.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_outside.HelpContext = 51019;
            Add(m_outside);
            #endregion

            #region Initialize enterLeave

            m_enterLeave = SoftKeyInfoFactory.CreateInstance(m_enterLeave);
            m_enterLeave.ButtonStyle = ImmediateActionStyle.Normal;
            m_enterLeave.LabelText1 = EnumUtils.GetGuiName(FmtMaskTrigCriteria.EnterLeave);
            m_enterLeave.ButtonData = FmtMaskTrigCriteria.EnterLeave;
            m_enterLeave.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_enterLeave.HelpContext = 51020;
            Add(m_enterLeave);
            #endregion

            #region Initialize leaveEnter

            m_leaveEnter = SoftKeyInfoFactory.CreateInstance(m_leaveEnter);
            m_leaveEnter.ButtonStyle = ImmediateActionStyle.Normal;
            m_leaveEnter.LabelText1 = EnumUtils.GetGuiName(FmtMaskTrigCriteria.LeaveEnter);
            m_leaveEnter.ButtonData = FmtMaskTrigCriteria.LeaveEnter;
            m_leaveEnter.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_leaveEnter.HelpContext = 51021;
            Add(m_leaveEnter);
            #endregion

            #region Initialize OneOfNList

            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            oneOfNList.BindParameter = dic.SafeGet<IEnumParameter>("FmtTriggerCriteria");
            oneOfNList.Add(m_enter);
            oneOfNList.Add(m_leave);
            oneOfNList.Add(m_inside);
            oneOfNList.Add(m_outside);
            oneOfNList.Add(m_enterLeave);
            oneOfNList.Add(m_leaveEnter);
            OneOfNInfoListCollection.Add(oneOfNList);
            #endregion

            Title = SoftpanelResources.TriggerCriteriaTitle;

            HelpContext = 51015;
        }
    }
}
