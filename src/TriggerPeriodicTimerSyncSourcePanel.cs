/*
 * A soft-key panel for choosing one of four periodic-timer sync sources: SyncOff, External1,
 * External2 and RFBurst. It keeps the highlighted key in step with the "Periodic Timer Sync
 * Source" enum parameter. The data constructor wires each key's Click to UpdateSelection, binds
 * the parameter through BindParameters, hides External 2 when the platform database reports it
 * unavailable, and sets help IDs. SourceChanged maps the parameter value to a key and highlights
 * it. It stays subscribed only while the panel is in an active context, and is unsubscribed on
 * deactivation and on Dispose.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using MeasCore;
using FrameworkCore;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Panel control for selecting the Periodic Timer Sync Source
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] //tells VS .Net IDE to not treat this as a SoftPanel, otherwise "Specified cast is not valid" error on Form load.
    public class TriggerPeriodicTimerSyncSourcePanel : SoftPanel
    {
        /// <summary>
        /// Set only by BindParameters, so it stays null when the designer constructor is used.
        /// </summary>
        private IDataDictionary m_state = null;
        private IEnumParameter m_syncSource;
        /// <summary>
        /// Maps each PeriodTrigSyncSource value to its softkey. SourceChanged looks keys up here,
        /// and a value with no entry yields null.
        /// </summary>
        private Hashtable m_enumToKey;
        private OneOfNSelectionButton m_syncOff;
        private OneOfNSelectionBranchButton m_external1;
        private OneOfNSelectionBranchButton m_external2;
        private OneOfNSelectionBranchButton m_rfBurst;
        /// <summary>
        /// Bound to the enum parameter and given to the base class as OneOfNButtonList.
        /// UpdateSelection walks it to set key states.
        /// </summary>
        private OneOfNButtonCollection m_oneOfNList;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public TriggerPeriodicTimerSyncSourcePanel() //this constructor is only used by visual designer.
        {
            // This path binds no parameters and attaches no click handlers.
            InitializeComponent();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public TriggerPeriodicTimerSyncSourcePanel(IDataDictionary data)
            : base(data)
        {
            // Must run first, because the lines below subscribe to and configure the button fields
            // that InitializeComponent creates.
            InitializeComponent();

            // All the softkeys send a Click event
            EventHandler ClickEventHandler = new EventHandler(UpdateSelection);
            m_syncOff.Click += ClickEventHandler;
            m_external1.Click += ClickEventHandler;
            m_external2.Click += ClickEventHandler;
            m_rfBurst.Click += ClickEventHandler;

            // Sets m_state, so it has to come before the SafeGet call below.
            BindParameters(data);
            Hashtable platformDB = m_state.SafeGet<Hashtable>("PlatformDatabase");
            // If this entry is missing, the Hashtable indexer yields null and unboxing that to
            // bool throws.
            bool ext2Available = (bool)platformDB["External2 Trigger Available"];
            
            if(ext2Available)
                m_external2.Visible = true;
            else
                m_external2.Visible = false;

            SetHelpID();

            // Both active events subscribe SourceChanged and both inactive events unsubscribe it,
            // so parameter changes update the keys only while the panel is active.
            ActiveContext += new System.EventHandler(OnActiveContext);
            ActivePreviousContext += new System.EventHandler(OnActiveContext);
            InActiveContext += new System.EventHandler(OnInActiveContext); 
            InActivePreviousContext += new System.EventHandler(OnInActiveContext);
        }

        /// <summary>
        /// The parameter is fetched again before subscribing, so the handler attaches to whatever
        /// instance the dictionary holds at activation.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            if (m_data.Contains("Periodic Timer Sync Source"))
            {
                m_syncSource = m_state.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                m_syncSource.AfterValueChanged += new EventHandler(SourceChanged);
            }
        }
        /// <summary>
        /// Removing a freshly built delegate works because delegates compare equal by target and
        /// method. If no matching handler is attached, nothing is removed.
        /// </summary>
        private void OnInActiveContext(object sender, EventArgs e)
        {
            if (m_data.Contains("Periodic Timer Sync Source"))
            {
                m_syncSource = m_state.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                m_syncSource.AfterValueChanged -= new EventHandler(SourceChanged);
            }
        }

        /// <summary>
        /// Binds all the properties to the parameters on the panel
        /// </summary>
        /// <param name="state"></param>
        private void BindParameters(IDataDictionary state)
        {
            m_state = state;
            // Keys are boxed enum values. Hashtable compares them with Equals, so the freshly
            // boxed value in SourceChanged finds the matching entry.
            this.m_enumToKey = new Hashtable();
            this.m_enumToKey.Add(PeriodTrigSyncSource.SyncOff, m_syncOff);
            this.m_enumToKey.Add(PeriodTrigSyncSource.External1,m_external1);
            this.m_enumToKey.Add(PeriodTrigSyncSource.External2,m_external2);
            this.m_enumToKey.Add(PeriodTrigSyncSource.RFBurst,m_rfBurst);

            
            m_oneOfNList = new OneOfNButtonCollection();
            m_oneOfNList.Add(m_syncOff);
            m_oneOfNList.Add(m_external1);
            m_oneOfNList.Add(m_external2);
            m_oneOfNList.Add(m_rfBurst);
            // The live parameter is fetched here so the collection is bound to it; OnActiveContext
            // fetches it again when the panel becomes active.
            if (m_data.Contains("Periodic Timer Sync Source"))
                m_syncSource = m_state.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            // Stays null when the dictionary has no such parameter, which leaves the collection
            // unbound.
            m_oneOfNList.SelectedEnumParameter = m_syncSource;

            //next is necessary only if UpdateSelection() does NOT call SourceChanged.
            m_oneOfNList.SetOrder(new ValueType[] {    PeriodTrigSyncSource.SyncOff,
                                                       PeriodTrigSyncSource.External1,
                                                       PeriodTrigSyncSource.External2,
                                                       PeriodTrigSyncSource.RFBurst });

            // Hands the collection to the base class, which manages the keys as a single one-of-N
            // group.
            this.OneOfNButtonList = m_oneOfNList;

            // Runs the initial sync of the highlighted key from the parameter's current value;
            // if the parameter is absent, every key stays in its designer state.
            this.SourceChanged(this, null);
        }

        /// <summary>
        /// Handler for 'SourceChanged' event. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SourceChanged(object sender, EventArgs e)
        {
            // Null when the parameter is absent. In that case no key state changes.
            if (this.m_syncSource != null)
            {
                // The cast requires the parameter's Value to hold a PeriodTrigSyncSource.
                PeriodTrigSyncSource statusVal = (PeriodTrigSyncSource)this.m_syncSource.Value;
                object SoftKey = m_enumToKey[statusVal];
                // A value with no mapped key leaves the current highlight untouched.
                if (SoftKey == null)
                    return;
                // Reuses the click handler with the mapped key as the sender. For example, a Value
                // of External2 selects m_external2 and sets the other three keys to NormalKey.
                UpdateSelection(SoftKey, null);
            }
        }
        //manage help id
        private void SetHelpID()
        {
            // Replaces the -1 help contexts set in InitializeComponent with per-panel and per-key
            // IDs.
            this.HelpContext = 3402; //panel
            this.m_syncOff.HelpContext = 3403; //softkey1-Off
            this.m_external1.HelpContext = 3404; //softkey2-CH1
            this.m_external2.HelpContext = 3407; //softkey3-CH2
            this.m_rfBurst.HelpContext = 3410; //softkey4-RFBurst
        }

        /// <summary>
        /// Disposes of any object to enforce the IDispose interface.
        /// Calls base.Dispose to continue to allow the parent(s) to dispose.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only on an explicit Dispose, not during finalization.
            if (disposing)
            {
                // Detaches from the parameter so it no longer holds a reference to this panel.
                if (m_syncSource != null)
                    m_syncSource.AfterValueChanged -= new EventHandler(SourceChanged);

                // These are here to prevent memory leaks since appFramework doesn't know about this array of widgits 
                //  for state gui connections.
                if (m_oneOfNList != null)
                    m_oneOfNList.Disconnect();

                // Guards the case where InitializeComponent never assigned the designer container.
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_syncSource != null)
                    m_syncSource.AfterValueChanged -= new EventHandler(SourceChanged);
            }

            // Always reached, so the base class disposes whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// handler for a gui softkey to update the softkeys, so the right softkey appears selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args">The EventArgs emitted by the click event.</param>
        private void UpdateSelection(object sender, EventArgs args)
        {
            // Senders that are not a SoftKey are ignored.
            SoftKey theKey = sender as SoftKey;
            if (theKey == null)
                return;
            // Key identity is checked by reference. The matching key becomes SelectedDialogKey and
            // every other entry becomes NormalKey, so only the sender appears selected.
            for (int i = 0; i < m_oneOfNList.Count; i++)
            {
                // Null slots in the collection are skipped.
                if (m_oneOfNList[i] != null)
                {
                    SoftKey sk = m_oneOfNList[i] as SoftKey;
                    if (sk == theKey)
                    {
                        sk.KeyState = SoftKeyStates.SelectedDialogKey;
                    }
                    else
                    {
                        sk.KeyState = SoftKeyStates.NormalKey;
                    }
                }
            }
        }

        /// <summary>
        /// A readonly accessor to the Off Button.
        /// </summary>
        public OneOfNSelectionButton OffBtn
        {
            get
            {
                // Returns the instance that BindParameters maps to PeriodTrigSyncSource.SyncOff.
                return m_syncOff;
            }
        }
        /// <summary>
        /// A readonly accessor to the External1 Button.
        /// </summary>
        public OneOfNSelectionBranchButton External1Btn
        {
            get
            {
                // Returns the instance that BindParameters maps to PeriodTrigSyncSource.External1.
                return m_external1;
            }
        }
        /// <summary>
        /// A readonly accessor to the External2 Button.
        /// </summary>
        public OneOfNSelectionBranchButton External2Btn
        {
            get
            {
                // Returns the instance that BindParameters maps to External2. The constructor may
                // have hidden it, depending on the platform database.
                return m_external2;
            }
        }
        /// <summary>
        /// A readonly accessor to the RF Burst Button.
        /// </summary>
        public OneOfNSelectionBranchButton RFBurstBtn
        {
            get
            {
                // Returns the instance that BindParameters maps to PeriodTrigSyncSource.RFBurst.
                return m_rfBurst;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TriggerPeriodicTimerSyncSourcePanel));
            this.m_syncOff = new OneOfNSelectionButton();
            this.m_external1 = new OneOfNSelectionBranchButton();
            this.m_external2 = new OneOfNSelectionBranchButton();
            this.m_rfBurst = new OneOfNSelectionBranchButton();
            this.SuspendLayout();
            // 
            // m_syncOff
            // 
            this.m_syncOff.AccessibleDescription = resources.GetString("m_syncOff.AccessibleDescription");
            this.m_syncOff.AccessibleName = resources.GetString("m_syncOff.AccessibleName");
            this.m_syncOff.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_syncOff.Anchor")));
            this.m_syncOff.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_syncOff.BackgroundImage")));
            this.m_syncOff.BoolEnabled = false;
            this.m_syncOff.BoolValue = false;
            this.m_syncOff.DataEnabled = false;
            this.m_syncOff.DataText = "DataText";
            this.m_syncOff.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_syncOff.Dock")));
            this.m_syncOff.Enabled = ((bool)(resources.GetObject("m_syncOff.Enabled")));
            this.m_syncOff.EnumEnabled = false;
            this.m_syncOff.EnumValue = null;
            this.m_syncOff.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_syncOff.FlatStyle")));
            this.m_syncOff.Font = ((System.Drawing.Font)(resources.GetObject("m_syncOff.Font")));
            this.m_syncOff.HelpContext = -1;
            this.m_syncOff.Hint = "";
            this.m_syncOff.Image = ((System.Drawing.Image)(resources.GetObject("m_syncOff.Image")));
            this.m_syncOff.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_syncOff.ImageAlign")));
            this.m_syncOff.ImageIndex = ((int)(resources.GetObject("m_syncOff.ImageIndex")));
            this.m_syncOff.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_syncOff.ImeMode")));
            this.m_syncOff.KeyState = SoftKeyStates.NormalKey;
            this.m_syncOff.LabelText1 = resources.GetString("m_syncOff.LabelText1");
            this.m_syncOff.LabelText2 = resources.GetString("m_syncOff.LabelText2");
            this.m_syncOff.LabelText3 = resources.GetString("m_syncOff.LabelText3");
            this.m_syncOff.Location = ((System.Drawing.Point)(resources.GetObject("m_syncOff.Location")));
            this.m_syncOff.Name = "m_syncOff";
            this.m_syncOff.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_syncOff.RightToLeft")));
            this.m_syncOff.SelectedBooleanParameter = null;
            this.m_syncOff.SelectedDataParameter = null;
            this.m_syncOff.SelectedEnumParameter = null;
            this.m_syncOff.SelectedKeyState = false;
            this.m_syncOff.Size = ((System.Drawing.Size)(resources.GetObject("m_syncOff.Size")));
            this.m_syncOff.SupplementalText = resources.GetString("m_syncOff.SupplementalText");
            this.m_syncOff.SupplementalText2 = resources.GetString("m_syncOff.SupplementalText2");
            this.m_syncOff.TabIndex = ((int)(resources.GetObject("m_syncOff.TabIndex")));
            this.m_syncOff.Text = resources.GetString("m_syncOff.Text");
            this.m_syncOff.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_syncOff.TextAlign")));
            this.m_syncOff.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_syncOff.UserEnabled = false;
            this.m_syncOff.Visible = ((bool)(resources.GetObject("m_syncOff.Visible")));
            // 
            // m_external1
            // 
            this.m_external1.AccessibleDescription = resources.GetString("m_external1.AccessibleDescription");
            this.m_external1.AccessibleName = resources.GetString("m_external1.AccessibleName");
            this.m_external1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_external1.Anchor")));
            this.m_external1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_external1.BackgroundImage")));
            this.m_external1.BoolEnabled = false;
            this.m_external1.BoolValue = false;
            this.m_external1.DataEnabled = false;
            this.m_external1.DataText = "DataText";
            this.m_external1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_external1.Dock")));
            this.m_external1.Enabled = ((bool)(resources.GetObject("m_external1.Enabled")));
            this.m_external1.EnumEnabled = false;
            this.m_external1.EnumValue = null;
            this.m_external1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_external1.FlatStyle")));
            this.m_external1.Font = ((System.Drawing.Font)(resources.GetObject("m_external1.Font")));
            this.m_external1.HelpContext = -1;
            this.m_external1.Hint = "";
            this.m_external1.Image = ((System.Drawing.Image)(resources.GetObject("m_external1.Image")));
            this.m_external1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_external1.ImageAlign")));
            this.m_external1.ImageIndex = ((int)(resources.GetObject("m_external1.ImageIndex")));
            this.m_external1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_external1.ImeMode")));
            this.m_external1.IndirectText = resources.GetString("m_external1.IndirectText");
            this.m_external1.KeyState = SoftKeyStates.NormalKey;
            this.m_external1.LabelText1 = resources.GetString("m_external1.LabelText1");
            this.m_external1.LabelText2 = resources.GetString("m_external1.LabelText2");
            this.m_external1.LabelText3 = resources.GetString("m_external1.LabelText3");
            this.m_external1.Location = ((System.Drawing.Point)(resources.GetObject("m_external1.Location")));
            this.m_external1.Name = "m_external1";
            this.m_external1.Position = SoftKeyPosition.Key2;
            this.m_external1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_external1.RightToLeft")));
            this.m_external1.SelectedBooleanParameter = null;
            this.m_external1.SelectedDataParameter = null;
            this.m_external1.SelectedEnumParameter = null;
            this.m_external1.SelectedKeyState = false;
            this.m_external1.Size = ((System.Drawing.Size)(resources.GetObject("m_external1.Size")));
            this.m_external1.SupplementalText = resources.GetString("m_external1.SupplementalText");
            this.m_external1.SupplementalText2 = resources.GetString("m_external1.SupplementalText2");
            this.m_external1.TabIndex = ((int)(resources.GetObject("m_external1.TabIndex")));
            this.m_external1.Text = resources.GetString("m_external1.Text");
            this.m_external1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_external1.TextAlign")));
            this.m_external1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_external1.UserEnabled = false;
            this.m_external1.Visible = ((bool)(resources.GetObject("m_external1.Visible")));
            // 
            // m_external2
            // 
            this.m_external2.AccessibleDescription = resources.GetString("m_external2.AccessibleDescription");
            this.m_external2.AccessibleName = resources.GetString("m_external2.AccessibleName");
            this.m_external2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_external2.Anchor")));
            this.m_external2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_external2.BackgroundImage")));
            this.m_external2.BoolEnabled = false;
            this.m_external2.BoolValue = false;
            this.m_external2.DataEnabled = false;
            this.m_external2.DataText = "DataText";
            this.m_external2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_external2.Dock")));
            this.m_external2.Enabled = ((bool)(resources.GetObject("m_external2.Enabled")));
            this.m_external2.EnumEnabled = false;
            this.m_external2.EnumValue = null;
            this.m_external2.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_external2.FlatStyle")));
            this.m_external2.Font = ((System.Drawing.Font)(resources.GetObject("m_external2.Font")));
            this.m_external2.HelpContext = -1;
            this.m_external2.Hint = "";
            this.m_external2.Image = ((System.Drawing.Image)(resources.GetObject("m_external2.Image")));
            this.m_external2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_external2.ImageAlign")));
            this.m_external2.ImageIndex = ((int)(resources.GetObject("m_external2.ImageIndex")));
            this.m_external2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_external2.ImeMode")));
            this.m_external2.IndirectText = resources.GetString("m_external2.IndirectText");
            this.m_external2.KeyState = SoftKeyStates.NormalKey;
            this.m_external2.LabelText1 = resources.GetString("m_external2.LabelText1");
            this.m_external2.LabelText2 = resources.GetString("m_external2.LabelText2");
            this.m_external2.LabelText3 = resources.GetString("m_external2.LabelText3");
            this.m_external2.Location = ((System.Drawing.Point)(resources.GetObject("m_external2.Location")));
            this.m_external2.Name = "m_external2";
            this.m_external2.Position = SoftKeyPosition.Key3;
            this.m_external2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_external2.RightToLeft")));
            this.m_external2.SelectedBooleanParameter = null;
            this.m_external2.SelectedDataParameter = null;
            this.m_external2.SelectedEnumParameter = null;
            this.m_external2.SelectedKeyState = false;
            this.m_external2.Size = ((System.Drawing.Size)(resources.GetObject("m_external2.Size")));
            this.m_external2.SupplementalText = resources.GetString("m_external2.SupplementalText");
            this.m_external2.SupplementalText2 = resources.GetString("m_external2.SupplementalText2");
            this.m_external2.TabIndex = ((int)(resources.GetObject("m_external2.TabIndex")));
            this.m_external2.Text = resources.GetString("m_external2.Text");
            this.m_external2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_external2.TextAlign")));
            this.m_external2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_external2.UserEnabled = false;
            this.m_external2.Visible = ((bool)(resources.GetObject("m_external2.Visible")));
            // 
            // m_rfBurst
            // 
            this.m_rfBurst.AccessibleDescription = resources.GetString("m_rfBurst.AccessibleDescription");
            this.m_rfBurst.AccessibleName = resources.GetString("m_rfBurst.AccessibleName");
            this.m_rfBurst.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_rfBurst.Anchor")));
            this.m_rfBurst.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_rfBurst.BackgroundImage")));
            this.m_rfBurst.BoolEnabled = false;
            this.m_rfBurst.BoolValue = false;
            this.m_rfBurst.ButtonStyle = BranchStyle.Dialog;
            this.m_rfBurst.DataEnabled = false;
            this.m_rfBurst.DataText = "DataText";
            this.m_rfBurst.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_rfBurst.Dock")));
            this.m_rfBurst.Enabled = ((bool)(resources.GetObject("m_rfBurst.Enabled")));
            this.m_rfBurst.EnumEnabled = false;
            this.m_rfBurst.EnumValue = null;
            this.m_rfBurst.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_rfBurst.FlatStyle")));
            this.m_rfBurst.Font = ((System.Drawing.Font)(resources.GetObject("m_rfBurst.Font")));
            this.m_rfBurst.HelpContext = -1;
            this.m_rfBurst.Hint = "";
            this.m_rfBurst.Image = ((System.Drawing.Image)(resources.GetObject("m_rfBurst.Image")));
            this.m_rfBurst.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rfBurst.ImageAlign")));
            this.m_rfBurst.ImageIndex = ((int)(resources.GetObject("m_rfBurst.ImageIndex")));
            this.m_rfBurst.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_rfBurst.ImeMode")));
            this.m_rfBurst.IndirectText = resources.GetString("m_rfBurst.IndirectText");
            this.m_rfBurst.KeyState = SoftKeyStates.NormalKey;
            this.m_rfBurst.LabelText1 = resources.GetString("m_rfBurst.LabelText1");
            this.m_rfBurst.LabelText2 = resources.GetString("m_rfBurst.LabelText2");
            this.m_rfBurst.LabelText3 = resources.GetString("m_rfBurst.LabelText3");
            this.m_rfBurst.Location = ((System.Drawing.Point)(resources.GetObject("m_rfBurst.Location")));
            this.m_rfBurst.Name = "m_rfBurst";
            this.m_rfBurst.Position = SoftKeyPosition.Key4;
            this.m_rfBurst.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_rfBurst.RightToLeft")));
            this.m_rfBurst.SelectedBooleanParameter = null;
            this.m_rfBurst.SelectedDataParameter = null;
            this.m_rfBurst.SelectedEnumParameter = null;
            this.m_rfBurst.SelectedKeyState = false;
            this.m_rfBurst.Size = ((System.Drawing.Size)(resources.GetObject("m_rfBurst.Size")));
            this.m_rfBurst.SupplementalText = resources.GetString("m_rfBurst.SupplementalText");
            this.m_rfBurst.SupplementalText2 = resources.GetString("m_rfBurst.SupplementalText2");
            this.m_rfBurst.TabIndex = ((int)(resources.GetObject("m_rfBurst.TabIndex")));
            this.m_rfBurst.Text = resources.GetString("m_rfBurst.Text");
            this.m_rfBurst.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rfBurst.TextAlign")));
            this.m_rfBurst.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_rfBurst.UserEnabled = false;
            this.m_rfBurst.Visible = ((bool)(resources.GetObject("m_rfBurst.Visible")));
            // 
            // TriggerPeriodicTimerSyncSourcePanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_external2);
            this.Controls.Add(this.m_external1);
            this.Controls.Add(this.m_syncOff);
            this.Controls.Add(this.m_rfBurst);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "TriggerPeriodicTimerSyncSourcePanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Title = resources.GetString("$this.Title");
            this.ResumeLayout(false);
        }
        #endregion

    }
}
