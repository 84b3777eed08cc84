/*
 * Builds the first page of a marker soft-key panel: a select-marker branch key, three one-of-N
 * keys for the marker type, a properties branch key and a "more" key. The constructor groups the
 * three type keys into one collection, tags each with a MarkerType value, and hooks each to a
 * shared selection-update handler. Callers reach the keys through read-only properties and can
 * subscribe to all three type keys at once through MarkerTypeButtonClick.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
    using System.Drawing;

    [DesignerCategory("")]
    public class MarkerPanel : SoftPanel
    {
        #region Constructors
        /// <summary>
        /// InitializeComponent must run first, because every later step uses the button fields it
        /// creates; Name is then overwritten from the designer's "MarkerPanel" to "Marker Panel".
        /// </summary>
        public MarkerPanel(IDataDictionary data)
            : base(data)
        {
            // NOTE: When the SoftPanel with a Data object in the constructor is instantiated
            // by the Code Generator base class, any data members must be initialized HERE:
            InitializeComponent();
            Name = "Marker Panel";
            Title = "Marker";

            // For any soft keys...

            m_ButtonCollection = new OneOfNButtonCollection();
            m_ButtonCollection.Add(m_NormalButton);
            m_ButtonCollection.Add(m_DeltaButton);
            m_ButtonCollection.Add(m_OffButton);


            // Each selection key carries the MarkerType it stands for, so the value travels with
            // whichever key is clicked.
            m_NormalButton.ButtonData =
                MarkerDepInfos.MarkerType.normal;
            m_DeltaButton.ButtonData =
                MarkerDepInfos.MarkerType.delta;
            m_OffButton.ButtonData =
                MarkerDepInfos.MarkerType.off;
			

            OneOfNButtonList = m_ButtonCollection;
            // The handler is static and created only by the first constructor call; later panels
            // attach the same delegate to their own keys.
            if (_updateSelectionEventHandler == null)
            {
                _updateSelectionEventHandler = new EventHandler(SoftPanelUtilities.UpdateSelection);
            }
            m_NormalButton.Click +=
                _updateSelectionEventHandler;
            m_DeltaButton.Click +=
                _updateSelectionEventHandler;
            m_OffButton.Click +=
                _updateSelectionEventHandler;
            
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Keys sit 95 pixels apart in one column (40, 135, 230, 325, then 515 and 610), leaving
        /// the 420 slot for position4 empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SelectMarkerButton = new Agilent.SA.AppCommon.OneOfNBranchButton();
            this.m_NormalButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_DeltaButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_OffButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_PropertiesButton = new Agilent.SA.AppCommon.BranchButton();
            this.m_More1of2 = new Agilent.SA.AppCommon.MoreButton();
            this.SuspendLayout();
            // 
            // m_SelectMarkerButton
            // 
            this.m_SelectMarkerButton.BoolEnabled = false;
            this.m_SelectMarkerButton.BoolValue = false;
            this.m_SelectMarkerButton.DataEnabled = false;
            this.m_SelectMarkerButton.DataText = "DataText";
            this.m_SelectMarkerButton.EnumEnabled = false;
            this.m_SelectMarkerButton.EnumValue = null;
            this.m_SelectMarkerButton.HelpContext = -1;
            this.m_SelectMarkerButton.Hint = "";
            this.m_SelectMarkerButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_SelectMarkerButton.LabelText1 = SoftpanelResources.SelectMarker;
            this.m_SelectMarkerButton.LabelText2 = "";
            this.m_SelectMarkerButton.Location = new System.Drawing.Point(1, 40);
            this.m_SelectMarkerButton.Name = "m_SelectMarkerButton";
            this.m_SelectMarkerButton.Readback1 = "1";
            this.m_SelectMarkerButton.Readback2 = "";
            this.m_SelectMarkerButton.SelectedBooleanParameter = null;
            this.m_SelectMarkerButton.SelectedDataParameter = null;
            this.m_SelectMarkerButton.SelectedEnumParameter = null;
            this.m_SelectMarkerButton.SelectedKeyState = false;
            this.m_SelectMarkerButton.SupplementalText = "";
            this.m_SelectMarkerButton.TabIndex = 0;
            this.m_SelectMarkerButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_SelectMarkerButton.UserEnabled = false;
            // 
            // m_NormalButton
            // 
            this.m_NormalButton.BoolEnabled = false;
            this.m_NormalButton.BoolValue = false;
            this.m_NormalButton.DataEnabled = false;
            this.m_NormalButton.DataText = "DataText";
            this.m_NormalButton.EnumEnabled = false;
            this.m_NormalButton.EnumValue = null;
            this.m_NormalButton.HelpContext = -1;
            this.m_NormalButton.Hint = "";
            this.m_NormalButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_NormalButton.LabelText1 = "Normal";
            this.m_NormalButton.Location = new System.Drawing.Point(1, 135);
            this.m_NormalButton.Name = "m_NormalButton";
            this.m_NormalButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.position1;
            this.m_NormalButton.SelectedBooleanParameter = null;
            this.m_NormalButton.SelectedDataParameter = null;
            this.m_NormalButton.SelectedEnumParameter = null;
            this.m_NormalButton.SelectedKeyState = false;
            this.m_NormalButton.SupplementalText = "(Supplemental)";
            this.m_NormalButton.SupplementalText2 = "(Supplemental2)";
            this.m_NormalButton.TabIndex = 1;
            this.m_NormalButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_NormalButton.UserEnabled = false;
            // 
            // m_DeltaButton
            // 
            this.m_DeltaButton.BoolEnabled = false;
            this.m_DeltaButton.BoolValue = false;
            this.m_DeltaButton.DataEnabled = false;
            this.m_DeltaButton.DataText = "DataText";
            this.m_DeltaButton.EnumEnabled = false;
            this.m_DeltaButton.EnumValue = null;
            this.m_DeltaButton.HelpContext = -1;
            this.m_DeltaButton.Hint = "";
            this.m_DeltaButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_DeltaButton.LabelText1 = "Delta";
            this.m_DeltaButton.Location = new System.Drawing.Point(1, 230);
            this.m_DeltaButton.Name = "m_DeltaButton";
            this.m_DeltaButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.position2;
            this.m_DeltaButton.SelectedBooleanParameter = null;
            this.m_DeltaButton.SelectedDataParameter = null;
            this.m_DeltaButton.SelectedEnumParameter = null;
            this.m_DeltaButton.SelectedKeyState = false;
            this.m_DeltaButton.SupplementalText = "(Supplemental)";
            this.m_DeltaButton.SupplementalText2 = "(Supplemental2)";
            this.m_DeltaButton.TabIndex = 2;
            this.m_DeltaButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_DeltaButton.UserEnabled = false;
            // 
            // m_OffButton
            // 
            this.m_OffButton.BoolEnabled = false;
            this.m_OffButton.BoolValue = false;
            this.m_OffButton.DataEnabled = false;
            this.m_OffButton.DataText = "DataText";
            this.m_OffButton.EnumEnabled = false;
            this.m_OffButton.EnumValue = null;
            this.m_OffButton.HelpContext = -1;
            this.m_OffButton.Hint = "";
            this.m_OffButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_OffButton.LabelText1 = "Off";
            this.m_OffButton.Location = new System.Drawing.Point(1, 325);
            this.m_OffButton.Name = "m_OffButton";
            this.m_OffButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.position3;
            this.m_OffButton.SelectedBooleanParameter = null;
            this.m_OffButton.SelectedDataParameter = null;
            this.m_OffButton.SelectedEnumParameter = null;
            this.m_OffButton.SelectedKeyState = false;
            this.m_OffButton.SupplementalText = "(Supplemental)";
            this.m_OffButton.SupplementalText2 = "(Supplemental2)";
            this.m_OffButton.TabIndex = 4;
            this.m_OffButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_OffButton.UserEnabled = false;
            // 
            // m_PropertiesButton
            // 
            this.m_PropertiesButton.BoolEnabled = false;
            this.m_PropertiesButton.BoolValue = false;
            this.m_PropertiesButton.DataEnabled = false;
            this.m_PropertiesButton.DataText = "DataText";
            this.m_PropertiesButton.EnumEnabled = false;
            this.m_PropertiesButton.EnumValue = null;
            this.m_PropertiesButton.HelpContext = -1;
            this.m_PropertiesButton.Hint = "";
            this.m_PropertiesButton.IndirectText = "[Indirect PB]";
            this.m_PropertiesButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_PropertiesButton.LabelText1 = SoftpanelResources.Properties;
            this.m_PropertiesButton.LabelText2 = "";
            this.m_PropertiesButton.Location = new System.Drawing.Point(1, 515);
            this.m_PropertiesButton.Name = "m_PropertiesButton";
            this.m_PropertiesButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.position5;
            this.m_PropertiesButton.SelectedBooleanParameter = null;
            this.m_PropertiesButton.SelectedDataParameter = null;
            this.m_PropertiesButton.SelectedEnumParameter = null;
            this.m_PropertiesButton.SelectedKeyState = false;
            this.m_PropertiesButton.SupplementalText = "";
            this.m_PropertiesButton.SupplementalText2 = "(Supplemental2)";
            this.m_PropertiesButton.TabIndex = 5;
            this.m_PropertiesButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_PropertiesButton.UserEnabled = false;
            // 
            // m_More1of2
            // 
            this.m_More1of2.BoolEnabled = false;
            this.m_More1of2.BoolValue = false;
            this.m_More1of2.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.DualText;
            this.m_More1of2.DataEnabled = false;
            this.m_More1of2.DataText = "DataText";
            this.m_More1of2.EnumEnabled = false;
            this.m_More1of2.EnumValue = null;
            this.m_More1of2.HelpContext = -1;
            this.m_More1of2.Hint = "";
            this.m_More1of2.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_More1of2.LabelText1 = SoftpanelResources.More;
            this.m_More1of2.Location = new System.Drawing.Point(1, 610);
            this.m_More1of2.Name = "m_More1of2";
            this.m_More1of2.Position = Agilent.SA.AppCommon.SoftKeyPosition.position6;
            this.m_More1of2.SelectedBooleanParameter = null;
            this.m_More1of2.SelectedDataParameter = null;
            this.m_More1of2.SelectedEnumParameter = null;
            this.m_More1of2.SelectedKeyState = false;
            this.m_More1of2.SupplementalText = SoftpanelResources.OneOfTwo;
            this.m_More1of2.SupplementalText2 = "(Supplemental2)";
            this.m_More1of2.TabIndex = 10;
            this.m_More1of2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_More1of2.UserEnabled = false;
            // 
            // MarkerPanel
            // 
            this.Controls.Add(this.m_More1of2);
            this.Controls.Add(this.m_PropertiesButton);
            this.Controls.Add(this.m_OffButton);
            this.Controls.Add(this.m_DeltaButton);
            this.Controls.Add(this.m_NormalButton);
            this.Controls.Add(this.m_SelectMarkerButton);
            this.Name = "MarkerPanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.Title = "Marker";
            this.ResumeLayout(false);

        }
        #endregion

        #region Implementation of Interface Properties

        public OneOfNBranchButton SelectMarkerButton
        { get { return m_SelectMarkerButton; } }

        public OneOfNSelectionButton NormalButton
        { get { return m_NormalButton; } }

        public OneOfNSelectionButton DeltaButton
        { get { return m_DeltaButton; } }

        public OneOfNSelectionButton OffButton
        { get { return m_OffButton; } }

        public BranchButton PropertiesButton
        { get { return m_PropertiesButton; } }

        public MoreButton More1of2
        { get { return m_More1of2; } }

        #endregion

		#region Additional EventHandlers

        /// <summary>
        /// Adding a handler subscribes it to all three type keys, and removing it with an equal
        /// delegate detaches it from all three.
        /// </summary>
        public event EventHandler MarkerTypeButtonClick
		{
			// we want to assign all three buttons to the same event, there is only
			// ONE way to operate all of the markers
			add
			{
				m_NormalButton.Click += value;
				m_DeltaButton.Click += value;
				m_OffButton.Click += value;
			}
			remove
			{
				m_NormalButton.Click -= value;
				m_DeltaButton.Click -= value;
				m_OffButton.Click -= value;
			}
		}

        #endregion

		#region Implementation data

        private OneOfNBranchButton m_SelectMarkerButton;
        private OneOfNSelectionButton m_NormalButton;
        private OneOfNSelectionButton m_DeltaButton;
        private OneOfNSelectionButton m_OffButton;
        private OneOfNButtonCollection m_ButtonCollection;
        private BranchButton m_PropertiesButton;
        private MoreButton m_More1of2;
        private IContainer components = null;
        /// <summary>
        /// Shared by every MarkerPanel instance and null until the first constructor call.
        /// </summary>
        private static System.EventHandler _updateSelectionEventHandler; 

        #endregion
                
	}
}
