/*
 * A soft panel of six marker keys plus a More key, whose highlighted key follows a selected-marker
 * integer parameter and, optionally, an array saying which marker each marker is relative to.
 * Parameter changes are queued onto the control through ControlsHelper.SafeBeginInvoke and end in
 * UpdateSelection. That method marks one key Selected and resets every other key in
 * OneOfNButtonList to Normal. In relative mode, the selected marker's own key is disabled and the
 * key of its reference marker is highlighted instead. CommonConstructor must run before any
 * handler, because the handlers index the collection it builds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;

using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Summary description for SelectMarkerSoftPanel.
	/// </summary>
	[DesignerCategory("")]
	public class SelectMarkerPanel : SoftPanel
	{
        /// <summary>
        /// The six marker keys are added to m_ButtonCollection in this order and tagged with
        /// ButtonData 1 to 6. Collection index is therefore the marker number minus 1.
        /// </summary>
        private OneOfNSelectionButton m_Button1;
        private OneOfNSelectionButton m_Button2;
        private OneOfNSelectionButton m_Button3;
        private OneOfNSelectionButton m_Button4;
        private OneOfNSelectionButton m_Button5;
        private OneOfNSelectionButton m_Button6;
        /// <summary>
        /// Assigned to OneOfNButtonList in CommonConstructor. SelectSpecifiedMarkerKey and
        /// DisableSpecifiedMarkerKey read it back as OneOfNButtonList[0].
        /// </summary>
        private OneOfNButtonCollection m_ButtonCollection;
        /// <summary>
        /// Created and placed in InitializeComponent. No click handler is attached to it in this
        /// class.
        /// </summary>
        private MoreButton m_MoreButton;

        /// <summary>
        /// A local instance of the outermost root panel.
        /// Internally we may reference the root panel to enable
        /// a control operation upon the root panel.  Typically this
        /// is needed when we need to go "back" to a higher level
        /// panel.
        /// </summary>
        private SoftPanel m_rootSoftPanel = null;

        /// <summary>
        /// Dispose disposes it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Taken from the view container in the full constructor. It holds every parameter
        /// subscription this panel makes.
        /// </summary>
        private EventConnectionManager m_EventConnectionMgr;
        /// <summary>
        /// Expected to hold a marker number from 1 to 6, since its value is used as a 1-based key
        /// index.
        /// </summary>
        private IIntParameter m_SelectedMarker;
        /// <summary>
        /// Indexed by marker number minus 1. Each element's value is the marker number that marker
        /// is relative to.
        /// </summary>
        private IIntParameterArray m_RelativeTo;
 
		/// <summary>
		/// Constructor
		/// </summary>
		public SelectMarkerPanel( IDataDictionary data, IIntParameter selectedMarker, IIntParameterArray relMarker, MeasurementViewContainer viewContainer ) : base(data)
		{
            // Must be set before the initial OnSelectedMarkerChanged call, because the queued
            // delegate reads this field.
            m_SelectedMarker = selectedMarker;
            // Creates the buttons and the collection, which the handlers subscribed below depend
            // on.
            CommonConstructor();
            var mgr = viewContainer.EventConnectionManager;
            m_EventConnectionMgr = mgr;
            // Subscribes for later changes; the direct call that follows syncs the highlighted key
            // with the parameter's current value.
            m_EventConnectionMgr.Add(m_SelectedMarker, this.OnSelectedMarkerChanged);
            OnSelectedMarkerChanged(this, null);

            // Support relative markers
            if (relMarker != null)
            {
                // Changing the selected marker also re-runs the relative update, so the disabled
                // key moves with the selection.
                m_EventConnectionMgr.Add(m_SelectedMarker, this.OnRelativeToMarkerChanged);
                m_RelativeTo = relMarker;
                EventHandler dispFunc = this.OnRelativeToMarkerChanged;
                // Subscribes the first twelve array elements, so a change to any marker's
                // reference re-runs the relative update.
                for (int ix = 0; ix < 12; ix++)
                {
                    m_EventConnectionMgr.Add(m_RelativeTo[ix], dispFunc);
                    m_EventConnectionMgr.Add(m_RelativeTo[ix], dispFunc);
                }
                // Initial sync of the disabled and highlighted keys from the current parameter
                // values.
                OnRelativeToMarkerChanged(this, null);
            }
		}

        /// <summary>
        /// Constructor without selected marker variable input.  DON'T DELETE.
        /// This is needed for the way LTE's generic measurement code works.
        /// </summary>
        public SelectMarkerPanel(IDataDictionary data) : base(data)
        {
            // This form leaves m_SelectedMarker, m_RelativeTo and the event manager null and
            // subscribes to nothing. Keys then change only through clicks and direct calls to the
            // public methods.
            CommonConstructor();
        }

        /// <summary>
        /// Initialize things in constructor 
        /// </summary>
        private void CommonConstructor()
        {
            InitializeComponent();
            // Create an instance of the one of N button collection

            m_ButtonCollection = new OneOfNButtonCollection();
            
            // Block 1: Add the buttons to the collection

            // Add the 6 Markers Buttons to our collection
            m_ButtonCollection.Add(m_Button1);
            m_ButtonCollection.Add(m_Button2);
            m_ButtonCollection.Add(m_Button3);
            m_ButtonCollection.Add(m_Button4);
            m_ButtonCollection.Add(m_Button5);
            m_ButtonCollection.Add(m_Button6);

            // Block 2: Define a collection instance index for each button in the collection
            
            // This must correspond to the order that the buttons are added in block 1

            // Define a data tag for each of the 6 buttons...
            m_Button1.ButtonData = 1;
            // The tags match the marker numbers shown in each key's label.
            m_Button2.ButtonData = 2;
            m_Button3.ButtonData = 3;
            m_Button4.ButtonData = 4;
            m_Button5.ButtonData = 5;
            m_Button6.ButtonData = 6;

            // Now the enumerated parameter...
            this.OneOfNButtonList = m_ButtonCollection;

            // Create common handler to update selected state
            EventHandler updateDisplay = this.UpdateSelection;
            // Every marker key click goes through UpdateSelection, which moves the highlight to
            // the clicked key.
            m_Button1.Click += updateDisplay;
            m_Button2.Click += updateDisplay;
            m_Button3.Click += updateDisplay;
            m_Button4.Click += updateDisplay;
            m_Button5.Click += updateDisplay;
            m_Button6.Click += updateDisplay;
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The managed components are released only on an explicit Dispose; the base class is
			// disposed in both cases.
			if( disposing )
			{
                if (components != null)
                {
                    // Dispose all constructed items
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_Button1 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_Button2 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_Button3 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_Button4 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_Button5 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_Button6 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_MoreButton = new Agilent.SA.AppCommon.MoreButton();
            this.SuspendLayout();
            // 
            // m_Button1
            // 
            this.m_Button1.BoolEnabled = false;
            this.m_Button1.BoolValue = false;
            this.m_Button1.DataEnabled = false;
            this.m_Button1.DataText = "DataText";
            this.m_Button1.EnumEnabled = false;
            this.m_Button1.EnumValue = null;
            this.m_Button1.HelpContext = -1;
            this.m_Button1.Hint = "";
            this.m_Button1.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_Button1.LabelText1 = "Marker 1";
            this.m_Button1.Location = new System.Drawing.Point(1, 40);
            this.m_Button1.Name = "m_Button1";
            this.m_Button1.SelectedBooleanParameter = null;
            this.m_Button1.SelectedDataParameter = null;
            this.m_Button1.SelectedEnumParameter = null;
            this.m_Button1.SelectedKeyState = false;
            this.m_Button1.SupplementalText = "(Supplemental)";
            this.m_Button1.SupplementalText2 = "(Supplemental2)";
            this.m_Button1.TabIndex = 0;
            this.m_Button1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button1.UserEnabled = false;
            // 
            // m_Button2
            // 
            this.m_Button2.BoolEnabled = false;
            this.m_Button2.BoolValue = false;
            this.m_Button2.DataEnabled = false;
            this.m_Button2.DataText = "DataText";
            this.m_Button2.EnumEnabled = false;
            this.m_Button2.EnumValue = null;
            this.m_Button2.HelpContext = -1;
            this.m_Button2.Hint = "";
            this.m_Button2.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_Button2.LabelText1 = "Marker 2";
            this.m_Button2.Location = new System.Drawing.Point(1, 135);
            this.m_Button2.Name = "m_Button2";
            this.m_Button2.Position = Agilent.SA.AppCommon.SoftKeyPosition.VPosSk2;
            this.m_Button2.SelectedBooleanParameter = null;
            this.m_Button2.SelectedDataParameter = null;
            this.m_Button2.SelectedEnumParameter = null;
            this.m_Button2.SelectedKeyState = false;
            this.m_Button2.SupplementalText = "(Supplemental)";
            this.m_Button2.SupplementalText2 = "(Supplemental2)";
            this.m_Button2.TabIndex = 1;
            this.m_Button2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button2.UserEnabled = false;
            // 
            // m_Button3
            // 
            this.m_Button3.BoolEnabled = false;
            this.m_Button3.BoolValue = false;
            this.m_Button3.DataEnabled = false;
            this.m_Button3.DataText = "DataText";
            this.m_Button3.EnumEnabled = false;
            this.m_Button3.EnumValue = null;
            this.m_Button3.HelpContext = -1;
            this.m_Button3.Hint = "";
            this.m_Button3.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_Button3.LabelText1 = "Marker 3";
            this.m_Button3.Location = new System.Drawing.Point(1, 230);
            this.m_Button3.Name = "m_Button3";
            this.m_Button3.Position = Agilent.SA.AppCommon.SoftKeyPosition.VPosSk3;
            this.m_Button3.SelectedBooleanParameter = null;
            this.m_Button3.SelectedDataParameter = null;
            this.m_Button3.SelectedEnumParameter = null;
            this.m_Button3.SelectedKeyState = false;
            this.m_Button3.SupplementalText = "(Supplemental)";
            this.m_Button3.SupplementalText2 = "(Supplemental2)";
            this.m_Button3.TabIndex = 2;
            this.m_Button3.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button3.UserEnabled = false;
            // 
            // m_Button4
            // 
            this.m_Button4.BoolEnabled = false;
            this.m_Button4.BoolValue = false;
            this.m_Button4.DataEnabled = false;
            this.m_Button4.DataText = "DataText";
            this.m_Button4.EnumEnabled = false;
            this.m_Button4.EnumValue = null;
            this.m_Button4.HelpContext = -1;
            this.m_Button4.Hint = "";
            this.m_Button4.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_Button4.LabelText1 = "Marker 4";
            this.m_Button4.Location = new System.Drawing.Point(1, 325);
            this.m_Button4.Name = "m_Button4";
            this.m_Button4.Position = Agilent.SA.AppCommon.SoftKeyPosition.VPosSk4;
            this.m_Button4.SelectedBooleanParameter = null;
            this.m_Button4.SelectedDataParameter = null;
            this.m_Button4.SelectedEnumParameter = null;
            this.m_Button4.SelectedKeyState = false;
            this.m_Button4.SupplementalText = "(Supplemental)";
            this.m_Button4.SupplementalText2 = "(Supplemental2)";
            this.m_Button4.TabIndex = 3;
            this.m_Button4.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button4.UserEnabled = false;
            // 
            // m_Button5
            // 
            this.m_Button5.BoolEnabled = false;
            this.m_Button5.BoolValue = false;
            this.m_Button5.DataEnabled = false;
            this.m_Button5.DataText = "DataText";
            this.m_Button5.EnumEnabled = false;
            this.m_Button5.EnumValue = null;
            this.m_Button5.HelpContext = -1;
            this.m_Button5.Hint = "";
            this.m_Button5.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_Button5.LabelText1 = "Marker 5";
            this.m_Button5.Location = new System.Drawing.Point(1, 420);
            this.m_Button5.Name = "m_Button5";
            this.m_Button5.Position = Agilent.SA.AppCommon.SoftKeyPosition.VPosSk5;
            this.m_Button5.SelectedBooleanParameter = null;
            this.m_Button5.SelectedDataParameter = null;
            this.m_Button5.SelectedEnumParameter = null;
            this.m_Button5.SelectedKeyState = false;
            this.m_Button5.SupplementalText = "(Supplemental)";
            this.m_Button5.SupplementalText2 = "(Supplemental2)";
            this.m_Button5.TabIndex = 4;
            this.m_Button5.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button5.UserEnabled = false;
            // 
            // m_Button6
            // 
            this.m_Button6.BoolEnabled = false;
            this.m_Button6.BoolValue = false;
            this.m_Button6.DataEnabled = false;
            this.m_Button6.DataText = "DataText";
            this.m_Button6.EnumEnabled = false;
            this.m_Button6.EnumValue = null;
            this.m_Button6.HelpContext = -1;
            this.m_Button6.Hint = "";
            this.m_Button6.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_Button6.LabelText1 = "Marker 6";
            this.m_Button6.Location = new System.Drawing.Point(1, 515);
            this.m_Button6.Name = "m_Button6";
            this.m_Button6.Position = Agilent.SA.AppCommon.SoftKeyPosition.VPosSk6;
            this.m_Button6.SelectedBooleanParameter = null;
            this.m_Button6.SelectedDataParameter = null;
            this.m_Button6.SelectedEnumParameter = null;
            this.m_Button6.SelectedKeyState = false;
            this.m_Button6.SupplementalText = "(Supplemental)";
            this.m_Button6.SupplementalText2 = "(Supplemental2)";
            this.m_Button6.TabIndex = 5;
            this.m_Button6.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button6.UserEnabled = false;
            // 
            // m_MoreButton
            // 
            this.m_MoreButton.BoolEnabled = false;
            this.m_MoreButton.BoolValue = false;
            this.m_MoreButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.MoreAction;
            this.m_MoreButton.DataEnabled = false;
            this.m_MoreButton.DataText = "DataText";
            this.m_MoreButton.EnumEnabled = false;
            this.m_MoreButton.EnumValue = null;
            this.m_MoreButton.HelpContext = -1;
            this.m_MoreButton.Hint = "";
            this.m_MoreButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_MoreButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.More;
            this.m_MoreButton.Location = new System.Drawing.Point(1, 610);
            this.m_MoreButton.Name = "m_MoreButton";
            this.m_MoreButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.VPosSk7;
            this.m_MoreButton.SelectedBooleanParameter = null;
            this.m_MoreButton.SelectedDataParameter = null;
            this.m_MoreButton.SelectedEnumParameter = null;
            this.m_MoreButton.SelectedKeyState = false;
            this.m_MoreButton.SupplementalText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.OneOfTwo;
            this.m_MoreButton.SupplementalText2 = "(Supplemental2)";
            this.m_MoreButton.TabIndex = 6;
            this.m_MoreButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_MoreButton.UserEnabled = false;
            // 
            // SelectMarkerPanel
            // 
            this.Controls.Add(this.m_MoreButton);
            this.Controls.Add(this.m_Button6);
            this.Controls.Add(this.m_Button5);
            this.Controls.Add(this.m_Button4);
            this.Controls.Add(this.m_Button3);
            this.Controls.Add(this.m_Button2);
            this.Controls.Add(this.m_Button1);
            this.Name = "SelectMarkerPanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SelectMarkerTitle;
            this.ResumeLayout(false);

		}
		#endregion

        #region AMG wired events and handlers

        #region Event Connections
        /// <summary>
		/// Root soft panel attribute
		/// </summary>
		public SoftPanel RootSoftPanel
		{
			get{ return m_rootSoftPanel; }
			set{ m_rootSoftPanel = value; }
		}

        /// <summary>
        /// The keys are exposed so outside code can configure them directly.
        /// </summary>
        public OneOfNSelectionButton Button1
        {
            get { return m_Button1; }
        }
        public OneOfNSelectionButton Button2
        {
            get { return m_Button2; }
        }
        public OneOfNSelectionButton Button3
        {
            get { return m_Button3; }
        }
        public OneOfNSelectionButton Button4
        {
            get { return m_Button4; }
        }
        public OneOfNSelectionButton Button5
        {
            get { return m_Button5; }
        }
        public OneOfNSelectionButton Button6
        {
            get { return m_Button6; }
        }
        public MoreButton MoreButton
        {
            get { return m_MoreButton; }
        }
        /// <summary>
        /// One subscription attaches the same handler to all six marker keys. The handler receives
        /// the individual key as sender, and it runs in addition to UpdateSelection.
        /// </summary>
        public  event EventHandler SelectionButtonClick
        {
            add
            {
                m_Button1.Click += value;
                m_Button2.Click += value;
                m_Button3.Click += value;
                m_Button4.Click += value;
                m_Button5.Click += value;
                m_Button6.Click += value;
            }
            remove
            {
                // Removal mirrors add, so a handler detaches from all six keys at once.
                m_Button1.Click -= value;
                m_Button2.Click -= value;
                m_Button3.Click -= value;
                m_Button4.Click -= value;
                m_Button5.Click -= value;
                m_Button6.Click -= value;
            }
        }
        public OneOfNButtonCollection ButtonCollection
        {
            get { return m_ButtonCollection; }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// This method can be called to select a specific marker key
        /// </summary>
        /// <param name="markerNum">marker number, 1 through 6 </param>
        public void SelectSpecifiedMarkerKey( int markerNum )
        {
            // Maps the 1-based marker number to a collection index. For example, markerNum 3 gives
            // coll[2], which is m_Button3; that key is then highlighted exactly as if clicked.
            OneOfNButtonCollection coll = (OneOfNButtonCollection)OneOfNButtonList[0];
            UpdateSelection(coll[markerNum-1],EventArgs.Empty );
        }

        /// <summary>
        /// This method can be called to enable/disable a specific marker key.
        /// It will leave the key state untouched.
        /// </summary>
        /// <param name="markerNum">marker number, 1 through 6 </param>
        public void DisableSpecifiedMarkerKey(int markerNum)
        {
            OneOfNButtonCollection coll = (OneOfNButtonCollection)OneOfNButtonList[0];
            // Disables only the key at markerNum minus 1 and enables every other key. For example,
            // markerNum 2 disables m_Button2 and enables keys 1 and 3 to 6. A number outside 1 to
            // 6 leaves all keys enabled.
            for (int index = 0; index < coll.Count; index++)
            {
                SoftKey softKey = coll[index] as SoftKey;
                if (softKey != null)
                {
                    if (index == markerNum - 1)
                    {
                        softKey.Enabled = false;
                    }
                    else
                    {
                        softKey.Enabled = true;
                    }
                }
            }
        }


        /// <summary>
        /// Event handler called when one of the softkeys is clicked.  
        /// Sets the state of the clicked SoftKey to selected and all other
        /// SoftKeys in the OneOfNButtonList to NOT selected.
        /// </summary>
        /// <param name="sender">Object which generated the event</param>
        /// <param name="args">Event args associated with the event</param>
        internal void UpdateSelection(object sender, EventArgs args)
        {
            SoftKey SenderSoftKey;

            // We only want to operate on objects of type SoftKey...
            SenderSoftKey = sender as SoftKey;

            // Senders that are not SoftKey instances are ignored, so no key's state changes.
            if (SenderSoftKey == null)
                // Just exit if we didn't get passed a SoftKey
                return;

            // Take the current selection off of all the buttons...
            for (int index = 0; index < this.OneOfNButtonList.Count; index++)
            {
                // Entries in OneOfNButtonList that are not collections are skipped.
                OneOfNButtonCollection oneOfNButtons = OneOfNButtonList[index] as OneOfNButtonCollection;
                if (oneOfNButtons != null)
                    for (int idx = 0; idx < oneOfNButtons.Count; idx++)
                    {
                        SoftKey softKey = oneOfNButtons[idx] as SoftKey;
                        // The clicked key gets both Selected and VSelected. Every other key in
                        // every listed collection is reset to Normal.
                        if (softKey != null)
                            if (softKey.Equals(SenderSoftKey))
                            {
                                // If we found the one that just got clicked
                                // then we will mark it as selected...
                                softKey.KeyState = SoftKeyStates.Selected | SoftKeyStates.VSelected;
                            }
                            else
                            {
                                // Deselect the key
                                softKey.KeyState = SoftKeyStates.Normal;
                            }
                    }
            }
        }

        //-------------------------------------------------------
        /// <summary>
        /// The Method that needs to be executed on parameter change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            // The value is read when the queued delegate runs, not when the event fires. Several
            // quick changes therefore each apply the latest value.
            ControlsHelper.SafeBeginInvoke(this,
                new MethodInvoker(delegate()
                {
                    this.UpdateSelectedMarker(m_SelectedMarker.Value);
                })
            );

        }
        /// <summary>
        /// Reuses the key-selection path, so a parameter change highlights the key the same way a
        /// click does.
        /// </summary>
        private void UpdateSelectedMarker(int val)
        {
            this.SelectSpecifiedMarkerKey(val);
        }

        //-------------------------------------------------------
        /// <summary>
        /// The Method that needs to be executed on parameter change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRelativeToMarkerChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
                new MethodInvoker(delegate()
                {
                    // Indexes the relative array by the selected marker minus 1. For example,
                    // selected marker 3 with m_RelativeTo[2].Value equal to 1 calls
                    // UpdateRelativeToMarker(3, 1).
                    this.UpdateRelativeToMarker(m_SelectedMarker.Value, m_RelativeTo[m_SelectedMarker.Value-1].Value);
                })
            );

        }
        private void UpdateRelativeToMarker(int selMarker, int relToMarker)
        {
            // A marker cannot be chosen as its own reference, so its key is disabled first and all
            // others are re-enabled.
            this.DisableSpecifiedMarkerKey(selMarker);
            // Tracing the call above, (3, 1) disables key 3 and highlights key 1. With (3, 3), key
            // 3 is disabled and the highlight is left unchanged.
            if (selMarker != relToMarker)
            {
                this.SelectSpecifiedMarkerKey(relToMarker);
            }
        }
        #endregion

        #endregion
    }
}
