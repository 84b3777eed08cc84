/*
 * Builds the APD Select Limit soft panel: six one-of-N keys labelled Limit 1 to Limit 6, in
 * positions 0 to 5. The keys are grouped into one OneOfNInfoList, so only one of them is selected
 * at a time. No parameter is bound to that list in this constructor. Every key shares one click
 * handler that only returns to the previous panel.
 */
namespace Agilent.SA.Measurements.Apd
{
    using System;
    using System.Collections.Generic;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;

    public class ApdSelectLimitPanelInfo : SoftPanelInfo
    {
        #region Public Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">the Data Dictionary for this soft panel</param>
        public ApdSelectLimitPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The help ID matches the one the limits panel gives its Select Limit key, so both
            // lead to the same help topic.
            Title = SoftpanelResources.SelectLimit;
            HelpContext = 48066;

            m_limit1 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 1");
            m_limit1.UserEnabled = true;
            m_limit1.Enabled = true;
            // Only Limit 1 starts in the On state, so a new panel shows the first limit as chosen.
            m_limit1.KeyState = SoftKeyStates.OnState;
            m_limit1.Position = 0;
            m_limit1.Click = OnClick;

            m_limit2 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 2");
            m_limit2.UserEnabled = true;
            // Limits 2 to 6 start disabled even though UserEnabled is true. They cannot be pressed
            // until something else sets Enabled.
            m_limit2.Enabled = false;
            m_limit2.Position = 1;
            m_limit2.Click = OnClick;

            m_limit3 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 3");
            m_limit3.UserEnabled = true;
            m_limit3.Enabled = false;
            m_limit3.Position = 2;
            m_limit3.Click = OnClick;

            m_limit4 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 4");
            m_limit4.UserEnabled = true;
            m_limit4.Enabled = false;
            m_limit4.Position = 3;
            m_limit4.Click = OnClick;

            m_limit5 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 5");
            m_limit5.UserEnabled = true;
            m_limit5.Enabled = false;
            m_limit5.Position = 4;
            m_limit5.Click = OnClick;

            m_limit6 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 6");
            m_limit6.UserEnabled = true;
            m_limit6.Enabled = false;
            m_limit6.Position = 5;
            m_limit6.Click = OnClick;

            // Grouping the keys makes them exclusive. Adding a seventh key needs a field, a key
            // setup block and an entry here.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_limit1, m_limit2, m_limit3, m_limit4, m_limit5, m_limit6 });
            OneOfNInfoListCollection.Add(list);
        }

        #endregion Public Constructors

        #region Protected Fields

        /// <summary>
        /// These fields are protected, so derived panels can change each key's enabled or selected
        /// state.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_limit1;
        protected IOneOfNSelectionSoftKeyInfo m_limit2;
        protected IOneOfNSelectionSoftKeyInfo m_limit3;
        protected IOneOfNSelectionSoftKeyInfo m_limit4;
        protected IOneOfNSelectionSoftKeyInfo m_limit5;
        protected IOneOfNSelectionSoftKeyInfo m_limit6;
        #endregion Protected Fields

        #region Private Methods

        /// <summary>
        /// the event handler for the limit buttons on this soft panel
        /// </summary>
        /// <param name="sender">object raising the event</param>
        /// <param name="e">the event info/args</param>
        private void OnClick(object sender, EventArgs e)
        {
            //pop back to the previous soft panel
            Previous();
        }

        #endregion Private Methods
    }
}
