/*
 * Supplies the second page of the marker selection soft panel, with one-of-N buttons for markers 7
 * to 12 and a More key. When a SelectMarkerPanel is passed in, the six buttons join that panel's
 * first button collection and their clicks call its UpdateSelection, so both pages form one
 * selection group. Otherwise the six buttons form a collection of their own. Buttons exist only
 * after InitializeComponent, so the constructor calls it before touching any of them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.ResourceCatalog;

using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
	[System.ComponentModel.DesignerCategory("")]
	public class SelectMarkerPanel2 : SoftPanel
	{
	    public SelectMarkerPanel2(IDataDictionary data, SelectMarkerPanel panel) : base(data)
		{
		    InitializeComponent();

		    // Reusing the other panel's first one-of-N collection puts the buttons of both pages
		    // in one shared group.
		    if (panel != null)
		        m_ButtonCollection = (OneOfNButtonCollection)((SelectMarkerPanel) panel).OneOfNButtonList[0];
		    else
		        m_ButtonCollection = new OneOfNButtonCollection();

            m_ButtonCollection.Add(m_Button7);
            m_ButtonCollection.Add(m_Button8);
            m_ButtonCollection.Add(m_Button9);
            m_ButtonCollection.Add(m_Button10);
            m_ButtonCollection.Add(m_Button11);
            m_ButtonCollection.Add(m_Button12);
            
            // ButtonData carries the marker number each button stands for; for example, m_Button10
            // carries 10.
            m_Button7.ButtonData = 7;
            m_Button8.ButtonData = 8;
            m_Button9.ButtonData = 9;
            m_Button10.ButtonData = 10;
            m_Button11.ButtonData = 11;
            m_Button12.ButtonData = 12;

            base.OneOfNButtonList = m_ButtonCollection;

            // Without a source panel no click handler is wired here, but callers can still
            // subscribe through SelectionButtonClick.
            if (panel != null)
            {
                EventHandler onEntry = panel.UpdateSelection;

                m_Button7.Click += onEntry;
                m_Button8.Click += onEntry;
                m_Button9.Click += onEntry;
                m_Button10.Click += onEntry;
                m_Button11.Click += onEntry;
                m_Button12.Click += onEntry;
            }
		}

	    /// <summary>
	    /// The custom accessors forward each subscription to the Click event of all six marker
	    /// buttons, so one handler hears a click on any of them. Removing an equal delegate
	    /// detaches it from every button.
	    /// </summary>
	    public event EventHandler SelectionButtonClick
        {
            add
            {
                m_Button7.Click += value;
                m_Button8.Click += value;
                m_Button9.Click += value;
                m_Button10.Click += value;
                m_Button11.Click += value;
                m_Button12.Click += value;
            }
            remove
            {
                m_Button7.Click -= value;
                m_Button8.Click -= value;
                m_Button9.Click -= value;
                m_Button10.Click -= value;
                m_Button11.Click -= value;
                m_Button12.Click -= value;
            }
        }

	    protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Stacks the buttons at x = 1 in 95-pixel steps, from y = 28 for marker 7 to y = 503 for
		/// marker 12, with the More key at y = 598 in position 6. Marker 7 keeps the default
		/// Position.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_Button10 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_Button9 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_Button8 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_Button7 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_MoreButton = new Agilent.SA.AppCommon.MoreButton();
            this.m_Button11 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_Button12 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_Button10
            // 
            this.m_Button10.BoolEnabled = false;
            this.m_Button10.BoolValue = false;
            this.m_Button10.DataEnabled = false;
            this.m_Button10.DataText = "DataText";
            this.m_Button10.EnumEnabled = false;
            this.m_Button10.EnumValue = null;
            this.m_Button10.HelpContext = -1;
            this.m_Button10.Hint = "";
            this.m_Button10.KeyState = ((Agilent.SA.AppCommon.SoftKeyStates)(0));
            this.m_Button10.LabelText1 = "Marker 10";
            this.m_Button10.Location = new System.Drawing.Point(1, 313);
            this.m_Button10.Name = "m_Button10";
            this.m_Button10.Position = ((Agilent.SA.AppCommon.SoftKeyPosition)(3));
            this.m_Button10.SelectedBooleanParameter = null;
            this.m_Button10.SelectedDataParameter = null;
            this.m_Button10.SelectedEnumParameter = null;
            this.m_Button10.SelectedKeyState = false;
            this.m_Button10.SupplementalText = "(Supplemental)";
            this.m_Button10.SupplementalText2 = "(Supplemental2)";
            this.m_Button10.TabIndex = 9;
            this.m_Button10.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button10.UserEnabled = false;
            // 
            // m_Button9
            // 
            this.m_Button9.BoolEnabled = false;
            this.m_Button9.BoolValue = false;
            this.m_Button9.DataEnabled = false;
            this.m_Button9.DataText = "DataText";
            this.m_Button9.EnumEnabled = false;
            this.m_Button9.EnumValue = null;
            this.m_Button9.HelpContext = -1;
            this.m_Button9.Hint = "";
            this.m_Button9.KeyState = ((Agilent.SA.AppCommon.SoftKeyStates)(0));
            this.m_Button9.LabelText1 = "Marker 9";
            this.m_Button9.Location = new System.Drawing.Point(1, 218);
            this.m_Button9.Name = "m_Button9";
            this.m_Button9.Position = ((Agilent.SA.AppCommon.SoftKeyPosition)(2));
            this.m_Button9.SelectedBooleanParameter = null;
            this.m_Button9.SelectedDataParameter = null;
            this.m_Button9.SelectedEnumParameter = null;
            this.m_Button9.SelectedKeyState = false;
            this.m_Button9.SupplementalText = "(Supplemental)";
            this.m_Button9.SupplementalText2 = "(Supplemental2)";
            this.m_Button9.TabIndex = 8;
            this.m_Button9.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button9.UserEnabled = false;
            // 
            // m_Button8
            // 
            this.m_Button8.BoolEnabled = false;
            this.m_Button8.BoolValue = false;
            this.m_Button8.DataEnabled = false;
            this.m_Button8.DataText = "DataText";
            this.m_Button8.EnumEnabled = false;
            this.m_Button8.EnumValue = null;
            this.m_Button8.HelpContext = -1;
            this.m_Button8.Hint = "";
            this.m_Button8.KeyState = ((Agilent.SA.AppCommon.SoftKeyStates)(0));
            this.m_Button8.LabelText1 = "Marker 8";
            this.m_Button8.Location = new System.Drawing.Point(1, 123);
            this.m_Button8.Name = "m_Button8";
            this.m_Button8.Position = ((Agilent.SA.AppCommon.SoftKeyPosition)(1));
            this.m_Button8.SelectedBooleanParameter = null;
            this.m_Button8.SelectedDataParameter = null;
            this.m_Button8.SelectedEnumParameter = null;
            this.m_Button8.SelectedKeyState = false;
            this.m_Button8.SupplementalText = "(Supplemental)";
            this.m_Button8.SupplementalText2 = "(Supplemental2)";
            this.m_Button8.TabIndex = 7;
            this.m_Button8.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button8.UserEnabled = false;
            // 
            // m_Button7
            // 
            this.m_Button7.BoolEnabled = false;
            this.m_Button7.BoolValue = false;
            this.m_Button7.DataEnabled = false;
            this.m_Button7.DataText = "DataText";
            this.m_Button7.EnumEnabled = false;
            this.m_Button7.EnumValue = null;
            this.m_Button7.HelpContext = -1;
            this.m_Button7.Hint = "";
            this.m_Button7.KeyState = ((Agilent.SA.AppCommon.SoftKeyStates)(0));
            this.m_Button7.LabelText1 = "Marker 7";
            this.m_Button7.Location = new System.Drawing.Point(1, 28);
            this.m_Button7.Name = "m_Button7";
            this.m_Button7.SelectedBooleanParameter = null;
            this.m_Button7.SelectedDataParameter = null;
            this.m_Button7.SelectedEnumParameter = null;
            this.m_Button7.SelectedKeyState = false;
            this.m_Button7.SupplementalText = "(Supplemental)";
            this.m_Button7.SupplementalText2 = "(Supplemental2)";
            this.m_Button7.TabIndex = 6;
            this.m_Button7.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button7.UserEnabled = false;

            // 
            // m_MoreButton
            // 
            this.m_MoreButton.BoolEnabled = false;
            this.m_MoreButton.BoolValue = false;
            this.m_MoreButton.ButtonStyle = ((Agilent.SA.AppCommon.ImmediateActionStyle)(3));
            this.m_MoreButton.DataEnabled = false;
            this.m_MoreButton.DataText = "DataText";
            this.m_MoreButton.EnumEnabled = false;
            this.m_MoreButton.EnumValue = null;
            this.m_MoreButton.HelpContext = -1;
            this.m_MoreButton.Hint = "";
            this.m_MoreButton.KeyState = ((Agilent.SA.AppCommon.SoftKeyStates)(0));
            this.m_MoreButton.LabelText1 = SoftpanelResources.More;
            this.m_MoreButton.Location = new System.Drawing.Point(1, 598);
            this.m_MoreButton.Name = "m_MoreButton";
            this.m_MoreButton.Position = ((Agilent.SA.AppCommon.SoftKeyPosition)(6));
            this.m_MoreButton.SelectedBooleanParameter = null;
            this.m_MoreButton.SelectedDataParameter = null;
            this.m_MoreButton.SelectedEnumParameter = null;
            this.m_MoreButton.SelectedKeyState = false;
            this.m_MoreButton.SupplementalText = SoftpanelResources.TwoOfTwo;
            this.m_MoreButton.SupplementalText2 = "(Supplemental2)";
            this.m_MoreButton.TabIndex = 12;
            this.m_MoreButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_MoreButton.UserEnabled = false;
            // 
            // m_Button11
            // 
            this.m_Button11.BoolEnabled = false;
            this.m_Button11.BoolValue = false;
            this.m_Button11.DataEnabled = false;
            this.m_Button11.DataText = "DataText";
            this.m_Button11.EnumEnabled = false;
            this.m_Button11.EnumValue = null;
            this.m_Button11.HelpContext = -1;
            this.m_Button11.Hint = "";
            this.m_Button11.KeyState = ((Agilent.SA.AppCommon.SoftKeyStates)(0));
            this.m_Button11.LabelText1 = "Marker 11";
            this.m_Button11.Location = new System.Drawing.Point(1, 408);
            this.m_Button11.Name = "m_Button11";
            this.m_Button11.Position = ((Agilent.SA.AppCommon.SoftKeyPosition)(4));
            this.m_Button11.SelectedBooleanParameter = null;
            this.m_Button11.SelectedDataParameter = null;
            this.m_Button11.SelectedEnumParameter = null;
            this.m_Button11.SelectedKeyState = false;
            this.m_Button11.SupplementalText = "(Supplemental)";
            this.m_Button11.SupplementalText2 = "(Supplemental2)";
            this.m_Button11.TabIndex = 13;
            this.m_Button11.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button11.UserEnabled = false;
            // 
            // m_Button12
            // 
            this.m_Button12.BoolEnabled = false;
            this.m_Button12.BoolValue = false;
            this.m_Button12.DataEnabled = false;
            this.m_Button12.DataText = "DataText";
            this.m_Button12.EnumEnabled = false;
            this.m_Button12.EnumValue = null;
            this.m_Button12.HelpContext = -1;
            this.m_Button12.Hint = "";
            this.m_Button12.KeyState = ((Agilent.SA.AppCommon.SoftKeyStates)(0));
            this.m_Button12.LabelText1 = "Marker 12";
            this.m_Button12.Location = new System.Drawing.Point(1, 503);
            this.m_Button12.Name = "m_Button12";
            this.m_Button12.Position = ((Agilent.SA.AppCommon.SoftKeyPosition)(5));
            this.m_Button12.SelectedBooleanParameter = null;
            this.m_Button12.SelectedDataParameter = null;
            this.m_Button12.SelectedEnumParameter = null;
            this.m_Button12.SelectedKeyState = false;
            this.m_Button12.SupplementalText = "(Supplemental)";
            this.m_Button12.SupplementalText2 = "(Supplemental2)";
            this.m_Button12.TabIndex = 14;
            this.m_Button12.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_Button12.UserEnabled = false;
            // 
            // SelectMarkerPanel2
            // 
            this.Controls.Add(this.m_Button12);
            this.Controls.Add(this.m_Button11);
            this.Controls.Add(this.m_MoreButton);
            this.Controls.Add(this.m_Button10);
            this.Controls.Add(this.m_Button9);
            this.Controls.Add(this.m_Button8);
            this.Controls.Add(this.m_Button7);
            this.Name = "SelectMarkerPanel2";
            this.Size = new System.Drawing.Size(156, 0);
            this.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SelectMarkerTitle;

            this.ResumeLayout(false);

        }

        public OneOfNSelectionButton Button7
		{
			get { return this.m_Button7;  }
		}
        public OneOfNSelectionButton Button8
        {
			get { return this.m_Button8; }
        }
        public OneOfNSelectionButton Button9
        {
        	get { return this.m_Button9; }
        }
        public OneOfNSelectionButton Button10
        {
        	get { return this.m_Button10; }
        }
        public OneOfNSelectionButton Button11
        {
        	get { return this.m_Button11; }
        }
        public OneOfNSelectionButton Button12
        {
        	get { return this.m_Button12; }
        }

        public MoreButton MoreButton
		{
			get { return this.m_MoreButton; }
		}

		private OneOfNSelectionButton m_Button10;
		private OneOfNSelectionButton m_Button9;
		private OneOfNSelectionButton m_Button8;
		private OneOfNSelectionButton m_Button7;
        private MoreButton m_MoreButton;
        private OneOfNSelectionButton m_Button11;
        private OneOfNSelectionButton m_Button12;
        
        /// <summary>
        /// The collection set in the constructor, which may belong to the first-page panel rather
        /// than being a new one.
        /// </summary>
        public OneOfNButtonCollection ButtonCollection
        {
            get { return m_ButtonCollection; }
        }
        private OneOfNButtonCollection m_ButtonCollection;
        private System.ComponentModel.IContainer components;
    }
}
