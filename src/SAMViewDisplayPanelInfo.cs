/*
 * Builds the soft-key menu that chooses among the three Simple Measurement views: measurement
 * list, parameter list and result metrics. The keys form one one-of-N group bound to the
 * ViewSelect parameter, each carrying its enum value as ButtonData, so pressing one sets
 * ViewSelect, which SAMViewContainer watches to switch views. InitializePanel creates and labels
 * the keys with help context -1; the constructor then replaces that with an int from args[2] when
 * one is given. While events are connected, the summary key's supplemental text tracks the
 * ShowAllSummaryItems parameter.
 */
using System;

namespace Agilent.SA.Measurements
{
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Softkey information for the selection of SAM view displays
    /// </summary>
    public class SAMViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        #region Data

        protected IOneOfNSelectionBranchSoftKeyInfo m_Summary;
        protected IOneOfNSelectionSoftKeyInfo m_Result2;
        /// <summary>The result metrics key, under the name the combined GSM, list power step and LTE-Advanced composite EVM panels use.</summary>
        protected IOneOfNSelectionSoftKeyInfo agl { get { return m_Result2; } }
        protected IOneOfNSelectionBranchSoftKeyInfo m_Parameter;

        private IBooleanParameter m_showAllItems;

        #endregion

        #region Constructors
        
        /// <summary>
        /// Uses the key objects held in the three fields, so they must already be created when this
        /// body runs; the list is added to OneOfNInfoListCollection so the keys act as one group.
        /// </summary>
        public SAMViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            OneOfNInfoList list = new OneOfNInfoList(m_Summary, m_Parameter, m_Result2);
            // If the ViewSelect entry is not an IEnumParameter, the as cast leaves the binding
            // null.
            list.BindParameter = _dataDictionary[SAMParameterNameString.ViewSelect] as IEnumParameter;

            OneOfNInfoListCollection.Add(list);

            // Get Soft Key's Help Context.
            if (args != null && args.Length > 2)
            {
                // Only a boxed int replaces the -1 defaults; SAMViewContainer passes m_helpContext
                // at this index, and the summary branch is rebuilt so its submenu gets the same
                // help context.
                if (args[2] is int)
                {
                    this.m_Summary.HelpContext = (int)args[2];
                    this.m_Parameter.HelpContext = (int)args[2];
                    this.m_Result2.HelpContext = (int)args[2];
                    this.m_Summary.BranchContext = new SoftPanelActivationInfo(typeof(SAMMeasSummaryPanelInfo), new object[] { (int)args[2] });
                }
            }
        }

        #endregion

        #region Member Functions
        
        protected override void InitializePanel()
        {
            base.InitializePanel();

            m_showAllItems = _dataDictionary.SafeGet<IBooleanParameter>(SAMParameterNameString.ShowAllSummaryItems);
            m_Summary = SoftKeyInfoFactory.CreateInstance(m_Summary);
            m_Result2 = SoftKeyInfoFactory.CreateInstance(m_Result2);
            m_Parameter = SoftKeyInfoFactory.CreateInstance(m_Parameter);

            // defines summary view button as a branch key
            m_Summary.ButtonStyle = BranchStyle.MultiLineTwoTextBranch;
            m_Summary.KeyState = SoftKeyStates.Blank;
            m_Summary.ButtonData = SAMDisplayStateFactory.ViewSelect.Measurement;
            m_Summary.LabelText1 = "Measurement";
            m_Summary.LabelText2 = "List";
            // Set here for the first display; OnShowAllItems_ValueChanged rebuilds the same string
            // on each change.
            m_Summary.SupplementalText = "[Show All:" + m_showAllItems.FormattedValue + "]";
            m_Summary.Name = "m_Summary";
            m_Summary.HelpContext = -1;
            m_Summary.BranchContext = new SoftPanelActivationInfo(typeof(SAMMeasSummaryPanelInfo), new object[] { -1 });

            // defines parameter view button
            m_Parameter.ButtonStyle = BranchStyle.MultiLineBranch;
            m_Parameter.KeyState = SoftKeyStates.Blank;
            m_Parameter.ButtonData = SAMDisplayStateFactory.ViewSelect.Parameter;
            m_Parameter.LabelText1 = "Parameter List";
            m_Parameter.Name = "m_Parameter";
            m_Parameter.HelpContext = -1;

            // defines result metrics view button
            m_Result2.ButtonStyle = ImmediateActionStyle.Minimal;
            m_Result2.KeyState = SoftKeyStates.Blank;
            m_Result2.ButtonData = SAMDisplayStateFactory.ViewSelect.ResultMetrics;
            m_Result2.LabelText1 = "Result Metrics";
            m_Result2.LabelText2 = "Metrics";
            m_Result2.Name = "m_Result2";
            m_Result2.HelpContext = -1;

            // All ISoftKeyInfo objects used must be in the list in order to be displayed
            Add(m_Summary);
            Add(m_Parameter);
            Add(m_Result2);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_showAllItems.AfterValueChanged += OnShowAllItems_ValueChanged;
            // Called once right after subscribing, so the label matches the current value even if
            // it changed while the events were disconnected.
            OnShowAllItems_ValueChanged(m_showAllItems, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Mirrors ConnectEvents, so value changes stop reaching the key while the panel is
            // disconnected.
            m_showAllItems.AfterValueChanged -= OnShowAllItems_ValueChanged;
        }

        #endregion

        #region Event Handlers
        
        private void OnShowAllItems_ValueChanged(object sender, EventArgs args)
        {
            // The label update goes through ControlsHelper.SafeBeginInvoke on SoftPanel instead of
            // being written directly from the parameter event.
            Utils.ControlsHelper.SafeBeginInvoke(this.SoftPanel, delegate()
            {
                this.m_Summary.SupplementalText = "[Show All:" + m_showAllItems.FormattedValue + "]";
            });
        }

        #endregion

    }
}
