/*
 * Builds the "Subcarrier" soft panel with three mutually exclusive keys, All, Pilot and Single,
 * bound to the SubCarrierSel enum parameter. Single is an active key that also edits the
 * subcarrier number parameter. When events connect, the panel makes Single the active function if
 * it is already selected; otherwise it clears the container's active function.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// This define the SoftPanel information, including panel name, title, help,
    /// as well as what is on the panel. It also defines the help context
    /// </summary>

    internal class SubCarrierPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// CreateKeys must run before AddKeys, because AddKeys registers m_selections and the keys
        /// that CreateKeys creates.
        /// </summary>
        public SubCarrierPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            ExtractArgs(args);

            Name = "Subcarrier";
            Title = "Subcarrier";
            HelpContext = WlanApplicationHelpContexts.SubCarrierPanel;

            CreateKeys(args);
            AddKeys(args);
        }

        // if data parameter changes then update the soft key state
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter subCarrierSel = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SubCarrierSel);
            // With Single selected, making m_single the active function puts its SubCarrierNum
            // entry in focus when the panel connects. For All or Pilot there is no number to edit,
            // so any leftover active function is cleared.
            if((SubCarrier)subCarrierSel.Value == SubCarrier.Single)
                ActiveFunction = m_single;
            else
            {
                SoftPanelContainer container = ParentControl as SoftPanelContainer;

                // if container exists, clear the active function
                if (container != null)
                    container.ActiveFunction.SelectedObject = null;
            }
        }

        private void ExtractArgs(object[] args)
        {
            // Only the first argument is read. If it is not a WlanEvmViewContainer, "as" leaves
            // the field null.
            if (args != null && args.Length >= 1)
                m_viewContainer = args[0] as WlanEvmViewContainer;
        }

        protected virtual void CreateKeys(object[] args)
        {
            m_selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_all, m_pilot, m_single });
           
            // Choosing a key writes its ButtonData (All, Pilot or Single) into SubCarrierSel.
            m_selections.BindParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.SubCarrierSel);

            m_all = SoftKeyInfoFactory.CreateInstance(m_all);
            m_all.LabelText1 = "All";
            m_all.Position = 0;            
            m_all.HelpContext = WlanApplicationHelpContexts.SubCarrierPanel;
            m_all.ButtonStyle = ImmediateActionStyle.Normal;
            m_all.ButtonData = SubCarrier.All;
            m_all.BranchContext = ReturnToPrevious;
            m_selections.Add(m_all);

            m_pilot = SoftKeyInfoFactory.CreateInstance(m_pilot);
            m_pilot.LabelText1 = "Pilot";
            m_pilot.Position = 1;            
            m_pilot.HelpContext = WlanApplicationHelpContexts.SubCarrierPanel;
            m_pilot.ButtonStyle = ImmediateActionStyle.Normal;
            m_pilot.ButtonData = SubCarrier.Pilot;
            m_pilot.BranchContext = ReturnToPrevious;
            m_selections.Add(m_pilot);

            m_single = SoftKeyInfoFactory.CreateInstance(m_single);
            m_single.LabelText1 = "Single";
            // Single gets its own help context. It also has no ReturnToPrevious branch, so
            // choosing it keeps the panel open while its SubCarrierNum value is entered.
            m_single.Position = 2;            
            m_single.HelpContext = WlanApplicationHelpContexts.SubCarrierSinglePanel;
            m_single.ButtonStyle = ActiveOneOfNSelectionStyle.Normal;
            m_single.ButtonData = SubCarrier.Single;
        	m_single.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SubCarrierNum);
            m_selections.Add(m_single);
        }

        /// <summary>
        /// The null checks let a subclass override CreateKeys and leave some keys uncreated without
        /// breaking this method.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            // after creating key then add to panel
            OneOfNInfoListCollection.Add(m_selections);
            if (m_all != null) Add(m_all);
            if (m_pilot != null) Add(m_pilot);
            if (m_single != null) Add(m_single);
        }

        private OneOfNInfoList m_selections;
        private IOneOfNSelectionSoftKeyInfo m_all;
        private IOneOfNSelectionSoftKeyInfo m_pilot;
        private IActiveOneOfNSelectionSoftKeyInfo m_single;
        private WlanEvmViewContainer m_viewContainer;
    }
}
