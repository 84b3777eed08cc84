/*
 * Builds the mask table editor soft panel: after the base table editor's own page, a page break is
 * added, followed by six keys. The keys create, select, set up and delete the upper and lower
 * masks, and branch to the trigger setup and mask setup panels. The new, delete and delete-all
 * keys show an OK/Cancel confirmation, and each confirmation's checkbox is bound to a boolean
 * parameter taken from the data dictionary. The shared "FmtViewState" flag records whether this
 * panel is listening to the parent container's PanelInfoCreated event. ConnectTable and
 * DisconnectTable change that flag together with the subscription, and creating or leaving for any
 * panel outside the mask-editing family disconnects the table. Public *ClickEvent methods let
 * other code raise the same confirmations as a key press.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Agilent.SA.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Application.CommonResourceCatalog;
using SA = Agilent.SA.Application;

using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
	public class FmtTriggerPanelInfo : TableEditorPanelInfo
	{
        private IDataDictionary m_data;

        private IEnumParameter m_maskTypeParam;
        private IBooleanParameter m_newMaskCheckBoxChecked;
        private IBooleanParameter m_deleteMaskCheckBoxChecked;
        private IBooleanParameter m_deleteAllMasksCheckBoxChecked;

        private MeasurementViewContainer m_measView;

        private IRotarySoftKeyInfo m_maskType;
        private IBranchSoftKeyInfo m_triggerSetup;
        protected IBranchSoftKeyInfo m_maskSetup;
        private StringBuilder m_msgBoxDeleteMaskText = new StringBuilder();
        private StringBuilder m_msgBoxDeleteAllMaskText = new StringBuilder();
        private IAlertImmediateActionSoftKeyInfo m_newMask;
        private IAlertImmediateActionSoftKeyInfo m_deleteMask;
        private IAlertImmediateActionSoftKeyInfo m_deleteAllMasks;

        private SoftPanelActivationInfo m_previousSoftPanelInfo;
        protected IFmtFeature m_fmtFeature;
		/// <summary>
		/// Index 5 of args, when present, is the measurement view. It must be read before
		/// InitializeComponent, because the mask setup branch captures m_measView; with five or
		/// fewer args it stays null. The page break comes before any Add call so that every key
		/// below lands after the base editor's page.
		/// </summary>
		public FmtTriggerPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
		{
            m_data = dic;
			AddPageBreak();	 			

			if (args.Length>5)
			{
				m_measView = (MeasurementViewContainer)args[5];
			}

            // These parameters must be fetched before InitializeComponent, which reads
            // m_maskTypeParam.Value for the captions and binds the three checkbox parameters.
            m_maskTypeParam = m_data.SafeGet<IEnumParameter>("FmtMaskType");
            m_previousSoftPanelInfo = m_data.SafeGet<SoftPanelActivationInfo>("FmtExitSoftPanel");
            m_newMaskCheckBoxChecked = m_data.SafeGet<IBooleanParameter>("FmtNewMaskCheckBoxChecked");
            m_deleteMaskCheckBoxChecked = m_data.SafeGet<IBooleanParameter>("FmtDeleteMaskCheckBoxChecked");
            m_deleteAllMasksCheckBoxChecked = m_data.SafeGet<IBooleanParameter>("FmtDeleteAllMaskCheckBoxChecked");
            m_fmtFeature = m_data.SafeGet<IFmtFeature>("Fmt");
			InitializeComponent();

            m_Navigate.HelpContext = 51006;
            m_SoftkeyOne.HelpContext = 51007;
            m_SoftkeyTwo.HelpContext = 51008;
            m_InsertPoint.HelpContext = 51009;
            m_DeletePoint.HelpContext = 51010;
            HelpContext = 51044;
		}

		/// <summary>
		/// Keys take positions 0 to 5 on the new page. The captions built from m_maskTypeParam are
		/// fixed once here, so the *ClickEvent methods rebuild them from the current mask type. The
		/// new-mask and delete-mask keys share the same message text.
		/// </summary>
		private void InitializeComponent()
		{
            m_msgBoxDeleteMaskText.Append("This will delete all the points in the current mask\n");
            m_msgBoxDeleteMaskText.Append("Are you sure you want to do this?\n\n");
            m_msgBoxDeleteMaskText.Append("Press Enter to proceed, or ESC to Cancel\n");

            m_msgBoxDeleteAllMaskText.Append("This will delete all the points in both the masks\n");
            m_msgBoxDeleteAllMaskText.Append("Are you sure you want to do this?\n\n");
            m_msgBoxDeleteAllMaskText.Append("Press Enter to proceed, or ESC to Cancel\n");

            m_newMask = SoftKeyInfoFactory.CreateInstance(m_newMask);
            m_newMask.ButtonStyle = ImmediateActionStyle.Normal;
            m_newMask.SetMultilineLabels(SoftpanelResources.NewMask);
            m_newMask.Position = 0;
            m_newMask.MsgBoxCaption = "New " + m_maskTypeParam.Value.ToString() + " Mask";
            m_newMask.MsgBoxMessage = m_msgBoxDeleteMaskText.ToString();
            m_newMask.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_newMask.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_newMask.MsgBoxCheckBox = true;
            m_newMask.MsgBoxCheckBoxChecked = m_newMaskCheckBoxChecked;
            m_newMask.Click += new EventHandler(NewMask);
            m_newMask.HelpContext = 51011;
            this.Add(m_newMask);

            m_maskType = SoftKeyInfoFactory.CreateInstance(m_maskType);
            m_maskType.ButtonStyle = RotaryStyle.Normal;
            m_maskType.Position = 1;
            m_maskType.AddElement(SoftpanelResources.Upper, FmtMaskType.Upper);
            m_maskType.AddElement(SoftpanelResources.Lower, FmtMaskType.Lower);
            m_maskType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("FmtMaskType");
            m_maskType.LabelText1 = ((Keysight.SA.Data.IDataObject)m_maskType.SelectedEnumParameter).DisplayName;
            m_maskType.HelpContext = 51012;
            this.Add(m_maskType);

            // Trigger setup sub-panel
			m_triggerSetup = SoftKeyInfoFactory.CreateInstance(m_triggerSetup);
			m_triggerSetup.ButtonStyle = BranchStyle.Normal;
			m_triggerSetup.SetMultilineLabels(SoftpanelResources.TriggerSetup);
			m_triggerSetup.Position = 2;
			m_triggerSetup.BranchContext = new SoftPanelActivationInfo(typeof(FmtTriggerSetupPanelInfo));			
            m_triggerSetup.HelpContext = 51040;
			this.Add(m_triggerSetup);

            // Mask setup sub-panel
			m_maskSetup = SoftKeyInfoFactory.CreateInstance(m_maskSetup);
			m_maskSetup.ButtonStyle = BranchStyle.Normal;
			m_maskSetup.SetMultilineLabels(SoftpanelResources.MaskSetup);
			m_maskSetup.Position = 3;
			m_maskSetup.BranchContext = new SoftPanelActivationInfo(typeof(FmtMaskSetupPanelInfo), new object[] {m_data, m_measView});		
            m_maskSetup.HelpContext = 51041;
			this.Add(m_maskSetup);

            m_deleteMask = SoftKeyInfoFactory.CreateInstance(m_deleteMask);
            m_deleteMask.ButtonStyle = ImmediateActionStyle.Normal;
            m_deleteMask.SetMultilineLabels(SoftpanelResources.DeleteMask);
            m_deleteMask.Position = 4;
            m_deleteMask.MsgBoxCaption = "Delete " + m_maskTypeParam.Value.ToString() + " Mask";
            m_deleteMask.MsgBoxMessage = m_msgBoxDeleteMaskText.ToString();
            m_deleteMask.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_deleteMask.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_deleteMask.MsgBoxCheckBox = true;
            m_deleteMask.MsgBoxCheckBoxChecked = m_deleteMaskCheckBoxChecked;
            m_deleteMask.Click += new EventHandler(DeleteMask);
            m_deleteMask.HelpContext = 51037;
            this.Add(m_deleteMask);

            m_deleteAllMasks = SoftKeyInfoFactory.CreateInstance(m_deleteAllMasks);
            m_deleteAllMasks.ButtonStyle = ImmediateActionStyle.Dangerous;
            m_deleteAllMasks.SetMultilineLabels(SoftpanelResources.DeleteAllMasks);
            m_deleteAllMasks.Position = 5;
            m_deleteAllMasks.MsgBoxCaption = "Delete All Masks";
            m_deleteAllMasks.MsgBoxMessage = m_msgBoxDeleteAllMaskText.ToString();
            m_deleteAllMasks.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_deleteAllMasks.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_deleteAllMasks.MsgBoxCheckBox = true;
            m_deleteAllMasks.MsgBoxCheckBoxChecked = m_deleteAllMasksCheckBoxChecked;
            m_deleteAllMasks.Click += new EventHandler(DeleteMasks);
            m_deleteAllMasks.HelpContext = 51038;
            this.Add(m_deleteAllMasks);

            Title = SoftpanelResources.FMTSetupTitle;
		}

        /// <summary>
        /// Subscribes only while FmtViewState is false. Unlike ConnectTable, this leaves the flag
        /// unchanged.
        /// </summary>
        protected override void ConnectEvents()
        {
            // FmtTriggerPanelInfo is not always the instance in presentation's context
            if (!(m_data["FmtViewState"] as IBooleanParameter).Value)
            {
                (ParentControl as SoftPanelContainer).PanelInfoCreated += new SoftPanelContainer.CreatePanelInfoEventHandler(SoftPanelContainer_PanelInfoCreated);
            }

            base.ConnectEvents();
        }

        /// <summary>
        /// The flag guard keeps the handler from being attached a second time. Each extra += would
        /// add another subscription, and DisconnectTable removes only one.
        /// </summary>
        internal void ConnectTable()
        {
            if (! (m_data["FmtViewState"] as IBooleanParameter).Value)
            {
                (ParentControl as SoftPanelContainer).PanelInfoCreated += new SoftPanelContainer.CreatePanelInfoEventHandler(SoftPanelContainer_PanelInfoCreated);
                (m_data["FmtViewState"] as IBooleanParameter).Value = true;
            }
        }

        /// <summary>
        /// Removing with a fresh delegate works because delegate removal matches on target and
        /// method. Clearing the active function's SelectedObject drops the current table selection.
        /// </summary>
        internal void DisconnectTable()
        {
            if ((m_data["FmtViewState"] as IBooleanParameter).Value)
            {
                (ParentControl as SoftPanelContainer).PanelInfoCreated -= new SoftPanelContainer.CreatePanelInfoEventHandler(SoftPanelContainer_PanelInfoCreated);
                (m_data["FmtViewState"] as IBooleanParameter).Value = false;
                (ParentControl as SoftPanelContainer).ActiveFunction.SelectedObject = null;
            }
        }

        private static bool IsLimitTableEditPanel(SoftPanelInfo spi)
        {
            // Uses "is", so subclasses of these panels also count as mask editing.
            // DisconnectEvents instead compares exact types.
            return spi is FmtTriggerPanelInfo ||
                spi is FmtTriggerCriteriaPanelInfo ||
                spi is FmtMaskTypePanelInfo ||
                spi is FmtOffsetPanelInfo ||
                spi is FmtTriggerMaskPanelInfo ||
                spi is FmtTriggerSetupPanelInfo ||
                spi is FmtMaskSetupPanelInfo ||
                spi is FmtFixedRelativePanelInfo ||
                spi is FmtMaskColorPanelInfo ||
                spi is TimeQualifiedCriteriaPanelInfo ||
                spi is TermPanelInfo ||
                spi is FileOpenPanelInfo;
        }

        /// <summary>
        /// Runs for every panel the container creates. For example, opening FmtMaskColorPanelInfo
        /// keeps the table connected, while any panel outside the list disconnects it.
        /// </summary>
        private void SoftPanelContainer_PanelInfoCreated(object sender, PanelInfoCreatedEventArgs ea)
        {
            if (! IsLimitTableEditPanel(ea.SoftPanelInfo))
            {
                DisconnectTable();
            }
        }

        protected override void DisconnectEvents()
        {
            SoftPanelContainer softPanel = ParentControl as SoftPanelContainer;
            // Leaving for one of these sub-panels keeps the table connected so that editing
            // continues on return. The test compares exact runtime types, so a subclass of a
            // listed panel still disconnects. If the parent is not a SoftPanelContainer, no
            // disconnect happens.
            if (softPanel != null && (softPanel.CurrentContextInfo.GetType() != typeof(FmtTriggerCriteriaPanelInfo)) &&
                (softPanel.CurrentContextInfo.GetType() != typeof(FmtMaskTypePanelInfo)) &&
                (softPanel.CurrentContextInfo.GetType() != typeof(FmtOffsetPanelInfo)) &&
                (softPanel.CurrentContextInfo.GetType() != typeof(FmtTriggerMaskPanelInfo)) &&
                (softPanel.CurrentContextInfo.GetType() != typeof(FmtTriggerSetupPanelInfo)) &&
                (softPanel.CurrentContextInfo.GetType() != typeof(FmtMaskSetupPanelInfo)) &&
                (softPanel.CurrentContextInfo.GetType() != typeof(FmtFixedRelativePanelInfo)) &&
                (softPanel.CurrentContextInfo.GetType() != typeof(FmtMaskColorPanelInfo)) &&
                (softPanel.CurrentContextInfo.GetType() != typeof(TimeQualifiedCriteriaPanelInfo)) &&
                (softPanel.CurrentContextInfo.GetType() != typeof(TermPanelInfo)) &&
                (softPanel.CurrentContextInfo.GetType() != typeof(FileOpenPanelInfo)))
            {
                DisconnectTable();
            }
            // Runs whether or not the table was disconnected.
            BaseDisconnectEvents();
        }

        public void SelectPageTwo()
        {
            // Advances one page; from the first page this reaches the keys added after the
            // constructor's page break.
            NextPage();
        }

        public void AddMaskPoint(EventArgs e)
        {
            // Reuses the base editor's insert and delete handlers, passing this panel as the
            // sender.
            InsertMidPoint_Clicked(this, e);
        }

        public void DeleteMaskPoint(EventArgs e)
        {
            DeletePoint_Clicked(this, e);
        }

        public  void DeleteMasks(object sender, EventArgs e)
        {
            m_fmtFeature.PresetAllMasks();
        }


        public void DeleteMask(object sender, EventArgs e)
        {
            // The mask type's enum value is cast to int and passed as the mask index.
            int maskType = (int)m_maskTypeParam.Value;
            m_fmtFeature.PresetMask(maskType);
        }
        
        private void NewMask(object sender, EventArgs e)
        {
            m_fmtFeature.CreateNewMask();
        }

        /// <summary>
        /// Reapplies the message box settings to the live button so the caption follows the current
        /// mask type, for example "Delete Lower Mask" after switching from Upper. It then simulates
        /// a press with the given event args.
        /// </summary>
        public void DeleteMaskClickEvent(EventArgs e)
        {
            AlertImmediateActionButton softkey = (AlertImmediateActionButton)m_deleteMask.SoftKey;
            softkey.MsgBoxCaption = "Delete " + m_maskTypeParam.Value.ToString() + " Mask";
            softkey.MsgBoxMessage = m_msgBoxDeleteMaskText.ToString();
            softkey.MsgBoxIcon = MessageBoxIcon.Exclamation;
            softkey.MsgBoxButtons = MessageBoxButtons.OKCancel;
            softkey.MsgBoxCheckBox = true;
            softkey.MsgBoxCheckBoxChecked = m_deleteMaskCheckBoxChecked;
            softkey.PsuedoClick(e);
        }

        public void DeleteAllMaskClickEvent(EventArgs e)
        {
            AlertImmediateActionButton softkey = (AlertImmediateActionButton)m_deleteAllMasks.SoftKey;
            softkey.MsgBoxCaption = "Delete All Masks";
            softkey.MsgBoxMessage = m_msgBoxDeleteAllMaskText.ToString();
            softkey.MsgBoxIcon = MessageBoxIcon.Exclamation;
            softkey.MsgBoxButtons = MessageBoxButtons.OKCancel;
            softkey.MsgBoxCheckBox = true;
            softkey.MsgBoxCheckBoxChecked = m_deleteAllMasksCheckBoxChecked;
            softkey.PsuedoClick(e);
        }

        public void NewMaskClickEvent(EventArgs e)
        {
            AlertImmediateActionButton softkey = (AlertImmediateActionButton)m_newMask.SoftKey;
            softkey.MsgBoxCaption = "New " + m_maskTypeParam.Value.ToString() + " Mask";
            softkey.MsgBoxMessage = m_msgBoxDeleteMaskText.ToString();
            softkey.MsgBoxIcon = MessageBoxIcon.Exclamation;
            softkey.MsgBoxButtons = MessageBoxButtons.OKCancel;
            softkey.MsgBoxCheckBox = true;
            softkey.MsgBoxCheckBoxChecked = m_newMaskCheckBoxChecked;
            softkey.PsuedoClick(e);
        }

        /// <summary>
        /// Returns to the panel stored under "FmtExitSoftPanel". Nothing happens if the parent is
        /// not a SoftPanelContainer or no panel was stored.
        /// </summary>
        public void ActivatePreviousSoftPanelInfo()
        {

            SoftPanelContainer parentPanelContainer = ParentControl as SoftPanelContainer;
            if (parentPanelContainer != null)
            {
                if (m_previousSoftPanelInfo != null)
                {
                    parentPanelContainer.SetContext(m_previousSoftPanelInfo);
                }
            }
        }
    }
}
