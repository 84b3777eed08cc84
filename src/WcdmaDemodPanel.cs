/*
 * Builds a soft-key panel titled "Demod" with two rotary on/off keys, labelled "HSPA" and "HSPA+".
 * Each key's visibility comes from boolean license flags in a "PlatformDatabase" hashtable held in
 * the data dictionary. The flags are read once while binding and again on every paint. A
 * license-change subscription only invalidates the panel, so the repaint is what applies the new
 * flags. Without a "PlatformDatabase" entry, nothing is bound or updated, and both keys stay
 * hidden as the designer code sets them.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.LicenseHandlerInterfaces;
    using Keysight.SA.Data;

    [DesignerCategory("")]
    public class WcdmaDemodPanel : SoftPanel
    {
        #region Member Variables

        private System.ComponentModel.Container components = null;
        private RotaryButton m_keyHsdpaEnable;
        private RotaryButton m_keyHspaPlusEnable;

        /// <summary>
        /// Set only in BindData, so it stays null when the data lacks "PlatformDatabase" or the
        /// parameterless constructor is used.
        /// </summary>
        private ILicenseHandler m_licenseHandler = null;
        #endregion

        #region Constructors

        public WcdmaDemodPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// BindData must run after InitializeComponent, because it uses the key fields that
        /// InitializeComponent creates.
        /// </summary>
        public WcdmaDemodPanel(IDataDictionary data) : base(data)
        {
            InitializeComponent();
            BindData();
        }

        private void BindData()
        {
            if (m_data.Contains("PlatformDatabase"))
            {
                m_licenseHandler = LicenseHandlerHelper.GetLicenseHandler();
                // The handler only calls Invalidate; the resulting paint re-reads the license
                // flags.
                m_licenseHandler.Subscribe("WCDMA", OnWcdmaLicenseStateChanged);

                // Applies visibility before the first paint.
                UpdateButtonState();

                // Each key is bound only if its parameter exists, so a licensed key can still show
                // without a bound parameter.
                if (m_data.Contains("Hsdpa Enable"))
                {
                    m_keyHsdpaEnable.AddElement("On", "Off", (IBooleanParameter)m_data["Hsdpa Enable"]);
                    m_keyHsdpaEnable.SelectedBooleanParameter = (IBooleanParameter)m_data["Hsdpa Enable"];
                }
                if (m_data.Contains("Hspa Plus Enable"))
                {
                    m_keyHspaPlusEnable.AddElement("On", "Off", (IBooleanParameter)m_data["Hspa Plus Enable"]);
                    m_keyHspaPlusEnable.SelectedBooleanParameter = (IBooleanParameter)m_data["Hspa Plus Enable"];
                }
            }
        }

        void OnWcdmaLicenseStateChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// The HSPA+ key is decided only when the HSDPA flag is true. For example, HSDPALicense
        /// true with HSPAPlusLicense missing shows the HSPA key and hides HSPA+, while a missing
        /// HSDPALicense hides both keys.
        /// </summary>
        private void UpdateButtonState()
        {
            Hashtable platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");

            if (platformDatabase.Contains("HSDPALicense"))
            {
                // The cast requires each flag stored in the hashtable to be a boolean.
                bool hsdpaLicenseEnabled = (bool)platformDatabase["HSDPALicense"];
                this.m_keyHsdpaEnable.Visible = hsdpaLicenseEnabled;
                if (hsdpaLicenseEnabled)
                {
                    if (platformDatabase.Contains("HSPAPlusLicense"))
                    {
                        bool hspaPlsLicenseEnabled = (bool)platformDatabase["HSPAPlusLicense"];
                        this.m_keyHspaPlusEnable.Visible = hspaPlsLicenseEnabled;
                    }
                    else
                    {
                        this.m_keyHspaPlusEnable.Visible = false;
                    }
                }
            }
            else
            {
                this.m_keyHsdpaEnable.Visible = false;
                this.m_keyHspaPlusEnable.Visible = false;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The same guard as BindData applies, so a panel without the database never changes
            // visibility here.
            if (m_data.Contains("PlatformDatabase"))
            {
                UpdateButtonState();
            }
        }

        /// <summary>
        /// Releases the designer container and then lets the base panel dispose its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
			base.Dispose( disposing );
		}
        #endregion

        #region Accessors

        /// <summary>
        /// Accessor to get HsdpaEnableKey. Users can use this accessor to control visible, and get command function...
        /// </summary>
        public RotaryButton HsdpaEnableKey
        {
            get
            {
                return m_keyHsdpaEnable;
            }
        }

        /// <summary>
        /// Gives callers the HSPA+ key, in the same way HsdpaEnableKey gives the HSPA key.
        /// </summary>
        public RotaryButton HspaPlusEnableKey
        {
            get
            {
                return m_keyHspaPlusEnable;
            }
        }
        #endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_keyHsdpaEnable = new Agilent.SA.AppCommon.RotaryButton();
            this.m_keyHspaPlusEnable = new Agilent.SA.AppCommon.RotaryButton();
            this.SuspendLayout();
            // 
            // m_keyHsdpaEnable
            // 
            this.m_keyHsdpaEnable.BoolEnabled = false;
            this.m_keyHsdpaEnable.BoolValue = false;
            this.m_keyHsdpaEnable.BranchContextInfo = null;
            this.m_keyHsdpaEnable.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.ThreePosition;
            this.m_keyHsdpaEnable.DataEnabled = false;
            this.m_keyHsdpaEnable.DataText = "DataText";
            this.m_keyHsdpaEnable.Enabled = false;
            this.m_keyHsdpaEnable.EnumEnabled = false;
            this.m_keyHsdpaEnable.EnumValue = null;
            this.m_keyHsdpaEnable.HelpContext = -1;
            this.m_keyHsdpaEnable.Hint = "";
            this.m_keyHsdpaEnable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_keyHsdpaEnable.KeyState = default(Agilent.SA.AppCommon.SoftKeyStates);
            this.m_keyHsdpaEnable.LabelText1 = "HSPA";
            this.m_keyHsdpaEnable.LabelText2 = "Enable";
            this.m_keyHsdpaEnable.Location = new System.Drawing.Point(1, 40);
            this.m_keyHsdpaEnable.Name = "m_keyHsdpaEnable";
            this.m_keyHsdpaEnable.OwnerClick = false;
            this.m_keyHsdpaEnable.SelectedBooleanParameter = null;
            this.m_keyHsdpaEnable.SelectedDataParameter = null;
            this.m_keyHsdpaEnable.SelectedEnumParameter = null;
            this.m_keyHsdpaEnable.SelectedKeyState = false;
            this.m_keyHsdpaEnable.Size = new System.Drawing.Size(153, 81);
            this.m_keyHsdpaEnable.SupplementalText = "(Supplemental)";
            this.m_keyHsdpaEnable.TabIndex = 0;
            this.m_keyHsdpaEnable.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_keyHsdpaEnable.UserEnabled = false;
            this.m_keyHsdpaEnable.Visible = false;
            // 
            // m_keyHspaPlusEnable
            // 
            this.m_keyHspaPlusEnable.BoolEnabled = false;
            this.m_keyHspaPlusEnable.BoolValue = false;
            this.m_keyHspaPlusEnable.BranchContextInfo = null;
            this.m_keyHspaPlusEnable.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.ThreePosition;
            this.m_keyHspaPlusEnable.DataEnabled = false;
            this.m_keyHspaPlusEnable.DataText = "DataText";
            this.m_keyHspaPlusEnable.Enabled = false;
            this.m_keyHspaPlusEnable.EnumEnabled = false;
            this.m_keyHspaPlusEnable.EnumValue = null;
            this.m_keyHspaPlusEnable.HelpContext = -1;
            this.m_keyHspaPlusEnable.Hint = "";
            this.m_keyHspaPlusEnable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_keyHspaPlusEnable.KeyState = default(Agilent.SA.AppCommon.SoftKeyStates);
            this.m_keyHspaPlusEnable.LabelText1 = "HSPA+";
            this.m_keyHspaPlusEnable.LabelText2 = "Enable";
            this.m_keyHspaPlusEnable.Location = new System.Drawing.Point(1, 135);
            this.m_keyHspaPlusEnable.Name = "m_keyHspaPlusEnable";
            this.m_keyHspaPlusEnable.OwnerClick = false;
            this.m_keyHspaPlusEnable.Position = Agilent.SA.AppCommon.SoftKeyPosition.KeyM;
            this.m_keyHspaPlusEnable.SelectedBooleanParameter = null;
            this.m_keyHspaPlusEnable.SelectedDataParameter = null;
            this.m_keyHspaPlusEnable.SelectedEnumParameter = null;
            this.m_keyHspaPlusEnable.SelectedKeyState = false;
            this.m_keyHspaPlusEnable.Size = new System.Drawing.Size(153, 81);
            this.m_keyHspaPlusEnable.SupplementalText = "(Supplemental)";
            this.m_keyHspaPlusEnable.TabIndex = 1;
            this.m_keyHspaPlusEnable.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_keyHspaPlusEnable.UserEnabled = false;
            this.m_keyHspaPlusEnable.Visible = false;
            // 
            // WcdmaDemodPanel
            // 
            this.Controls.Add(this.m_keyHspaPlusEnable);
            this.Controls.Add(this.m_keyHsdpaEnable);
            this.Name = "WcdmaDemodPanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.Title = "Demod";
            this.ResumeLayout(false);

        }
		#endregion
    }
}
