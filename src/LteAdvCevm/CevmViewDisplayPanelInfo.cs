/*
 * Builds the soft-key panel for the CEVM view menu. A one-of-N group switches the ViewSelect
 * parameter between the Summary, Parameter, HWArule and RF Envelope views, and further keys choose
 * a component carrier and branch to a copy-to panel. The constructor wires the view group first
 * and returns early when no data dictionary is given, so the carrier and copy keys exist only when
 * a dictionary is supplied. BindData must run before those keys are built because they read
 * m_selectedCC. ConnectEvents subscribes to carrier changes, and OnSelectCcChanged then rewrites
 * the copy label and the Parameter key's supplemental text through GetCCStr.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.LteAdvCommon;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Keysight.SA.Data;
using Agilent.SA.Serialize;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.LteAdvCevm
{
    class CevmViewDisplayPanelInfo : SAMViewDisplayPanelInfo
    {
        /// <summary>
        /// The carrier-selection parameter, read from the data dictionary by BindData. It is null
        /// when the dictionary lacks it, and the event methods check for that.
        /// </summary>
        private IEnumParameter m_selectedCC;

        private IBranchSoftKeyInfo m_copyToBtn;

        private IOneOfNMenuSoftKeyInfo m_selectedCCKey;
        /// <summary>
        /// The callback taken from args[3] and run by CopyToParameterSet_Click. It is null when
        /// fewer than four args are passed or when that element is not an Action.
        /// </summary>
        private Action m_copyToCcDelegate;

        private IOneOfNSelectionSoftKeyInfo m_RFEnvelope;

        public CevmViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            m_RFEnvelope = SoftKeyInfoFactory.CreateInstance(m_RFEnvelope);
            m_RFEnvelope.ButtonStyle = ImmediateActionStyle.Normal;
            m_RFEnvelope.KeyState = SoftKeyStates.Off;
            m_RFEnvelope.ButtonData = ViewSelect.RFEnvelope;
            m_RFEnvelope.LabelText1 = "RF Envelope";
            m_RFEnvelope.Name = "m_RFEnvelope";

            m_RFEnvelope.HelpContext = 54017;

            // The four keys become one exclusive group bound to ViewSelect, and each key's
            // ButtonData, set below, is the enum value it selects. Clearing the collection first
            // leaves this group as the only one this constructor registers.
            OneOfNInfoList list = new OneOfNInfoList(m_Summary, m_Parameter, agl, m_RFEnvelope);
            list.BindParameter = _dataDictionary[
                SAMParameterNameString.ViewSelect] as IEnumParameter;

            OneOfNInfoListCollection.Clear();
            OneOfNInfoListCollection.Add(list);

            // Help context
            HelpContext = 54006; // For the OneOfN switch
            agl.HelpContext = 54012;
            m_Parameter.HelpContext = 54008;
            m_Summary.HelpContext = 54010;

            agl.ButtonData = ViewSelect.HWArule;
            m_Parameter.ButtonData = ViewSelect.Parameter;
            m_Summary.ButtonData = ViewSelect.Summary;

            // Without a dictionary the panel stops here, after the view group and help contexts
            // are in place but before anything reads carrier data.
            if (dic == null)
            {
                return;
            }

            // args[3] is optional, and the length check avoids an index error when three or fewer
            // arguments are passed.
            if (args.Length > 3)
            {
                m_copyToCcDelegate = args[3] as Action;
            }

            BindData();

            m_Summary.BranchContext = new SoftPanelActivationInfo(typeof(SAMMeasSummaryPanelInfo), 54011);

            m_Parameter.ButtonStyle = BranchStyle.BranchWithDynamicLabel;
            // Shows the selected carrier in parentheses beside the Parameter label;
            // OnSelectCcChanged keeps it current after that.
            m_Parameter.SupplementalText = "(" + m_selectedCC.FormattedValue + ")";

            // A menu key listing CC0 to CC4, bound to m_selectedCC through Param. It opens a
            // OneOfNMenuPanelInfo built from this key, and it offers no All entry even though
            // GetCCStr can label one.
            m_selectedCCKey = SoftKeyInfoFactory.CreateInstance(m_selectedCCKey);
            m_selectedCCKey.ButtonStyle = OneOfNBranchStyle.SmallBranch;
            m_selectedCCKey.KeyState = SoftKeyStates.Off;
            m_selectedCCKey.SetMultilineLabels(LteAdvResources.ComponentCarrier);
            m_selectedCCKey.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), m_selectedCCKey);
            m_selectedCCKey.Add(LteAdvComponentCarrier.CC0, LteAdvResources.CC0);
            m_selectedCCKey.Add(LteAdvComponentCarrier.CC1, LteAdvResources.CC1);
            m_selectedCCKey.Add(LteAdvComponentCarrier.CC2, LteAdvResources.CC2);
            m_selectedCCKey.Add(LteAdvComponentCarrier.CC3, LteAdvResources.CC3);
            m_selectedCCKey.Add(LteAdvComponentCarrier.CC4, LteAdvResources.CC4);
            m_selectedCCKey.MenuTitle = LteAdvResources.ComponentCarrierTitle;
            m_selectedCCKey.Param = m_selectedCC;

            m_selectedCCKey.HelpContext = 54013;
            Add(m_selectedCCKey);

            m_copyToBtn = SoftKeyInfoFactory.CreateInstance(m_copyToBtn);
            m_copyToBtn.Name = "m_copyToBtn";
            m_copyToBtn.ButtonStyle = BranchStyle.Normal;
            // The label joins the Copy resource, the carrier label from GetCCStr and the To
            // resource with single spaces; the key branches to CopyToPanelInfo.
            m_copyToBtn.SetMultilineLabels(LteAdvResources.Copy + " " + GetCCStr(m_selectedCC) + " " + LteAdvResources.To);
            m_copyToBtn.BranchContext = new SoftPanelActivationInfo(typeof(CopyToPanelInfo), false);

            m_copyToBtn.ApplyProperties();

            m_copyToBtn.HelpContext = 54014;
            Add(m_copyToBtn);

            // The page break places the RF Envelope key on a later page of the panel, even though
            // it belongs to the view group.
            AddPageBreak();

            Add(m_RFEnvelope);
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();
        }

        private void BindData()
        {
            m_selectedCC = _dataDictionary.SafeGet<IEnumParameter>(
                "CevmSelectedComponentCarrier");
        }

        /// <summary>
        /// Removing the handler before adding it keeps a single subscription if ConnectEvents runs
        /// twice without a DisconnectEvents in between.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (m_selectedCC != null)
            {
                m_selectedCC.AfterValueChanged -= OnSelectCcChanged;
                m_selectedCC.AfterValueChanged += OnSelectCcChanged;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (m_selectedCC != null)
            {
                m_selectedCC.AfterValueChanged -= OnSelectCcChanged;
            }
        }

        /// <summary>
        /// Rebuilds both labels from the new carrier value. Here the copy key gets its text through
        /// LabelText1, not through SetMultilineLabels as in the constructor.
        /// </summary>
        private void OnSelectCcChanged(object sender, EventArgs e)
        {
            if (m_selectedCC != null)
            {
                m_copyToBtn.LabelText1 = LteAdvResources.Copy + " " + GetCCStr(m_selectedCC) + " " + LteAdvResources.To;
                m_Parameter.SupplementalText = "(" + GetCCStr(m_selectedCC) + ")";
            }
        }

        /// <summary>
        /// Reads the parameter's Value as LteAdvExtendedCarrier and maps All and Cc0 to Cc4 to
        /// their resource strings. Any other value gives an empty string.
        /// </summary>
        private string GetCCStr(IEnumParameter selectedCC)
        {
            string label = string.Empty;
            LteAdvExtendedCarrier selectedCc = (LteAdvExtendedCarrier)selectedCC.Value;

            switch (selectedCc)
            {
                case LteAdvExtendedCarrier.All:
                    label = ResourceCatalog.SoftpanelResources.All;
                    break;
                case LteAdvExtendedCarrier.Cc0:
                    label = LteAdvResources.CC0;
                    break;
                case LteAdvExtendedCarrier.Cc1:
                    label = LteAdvResources.CC1;
                    break;
                case LteAdvExtendedCarrier.Cc2:
                    label = LteAdvResources.CC2;
                    break;
                case LteAdvExtendedCarrier.Cc3:
                    label = LteAdvResources.CC3;
                    break;
                case LteAdvExtendedCarrier.Cc4:
                    label = LteAdvResources.CC4;
                    break;
                default:
                    break;
            }
            return label;
        }

        /// <summary>
        /// Runs the copy callback only when AppHelpProvider.State is false and a callback was
        /// supplied; otherwise the click does nothing.
        /// </summary>
        private void CopyToParameterSet_Click(object sender, EventArgs args)
        {
            if (!AppHelpProvider.State)
            {
                if (m_copyToCcDelegate != null)
                {
                    m_copyToCcDelegate();
                }
            }
        }

        /// <summary>
        /// A selection key that attaches the given click handler to its SoftKey during BindEvents
        /// and detaches it before the base unbinding. The handler is therefore live only between
        /// BindEvents and UnbindEvents.
        /// </summary>
        private class CopyToSelectionSoftKeyInfo : OneOfNSelectionSoftKeyInfo
        {
            private EventHandler m_ClickHandler;

            public CopyToSelectionSoftKeyInfo(EventHandler clickHandler)
                : base(typeof(IOneOfNSelectionSoftKeyInfo))
            {
                m_ClickHandler = clickHandler;
            }

            public override void BindEvents()
            {
                base.BindEvents();
                if (SoftKey != null)
                {
                    SoftKey.Click += m_ClickHandler;
                }
            }

            public override void UnbindEvents()
            {
                if (SoftKey != null)
                {
                    SoftKey.Click -= m_ClickHandler;
                }
                base.UnbindEvents();
            }
        }
    }
}
