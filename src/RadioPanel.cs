using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils.Win32;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
	public class RadioPanel : SoftPanel
	{
		#region Instance Members
		private System.ComponentModel.Container components  = null;
		private RotaryButton m_keyDevice				    = null;
		#endregion // Instance Members

		#region Constructor and Dispose

		/// <summary>
		/// Constructs instance of the class.
		/// </summary>
		public RadioPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
        		
		/// <summary>
		/// Constructs instance of the class and binds it to a IDataDictionary.
		/// </summary>
		public RadioPanel(IDataDictionary data) : base(data)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			BindData();
		}

        /// <summary>
        /// just in case you want to get hold of the device key
        /// </summary>
        public RotaryButton DeviceKey { get { return this.m_keyDevice; } }

        /// <summary>
        /// The device key is usable only when the data holds "Radio Device"; otherwise it stays
        /// disabled and has no choices.
        /// </summary>
        private void BindData()
        {
            if (this.m_data.Contains("Radio Device"))
            {
                m_keyDevice.Enabled = true;
                // The cast throws if the stored parameter is not an enum parameter of RadioDevice.
                IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
                m_keyDevice.SelectedEnumParameter = radioDevice;

                // The choices are added in this order, so BTS is listed first.
                m_keyDevice.AddElement("BTS", RadioDevice.BTS);
                m_keyDevice.AddElement("MS", RadioDevice.MS);
            }
            else
            {
                m_keyDevice.Enabled = false;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // Designer components are released only on explicit disposal; the base class is always
            // called so it can release its own resources.
            base.Dispose( disposing );
        }
		#endregion // Constructor and Dispose

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_keyDevice = new Agilent.SA.AppCommon.RotaryButton();
            this.SuspendLayout();
            // 
            // m_keyDevice
            // 
            this.m_keyDevice.BoolEnabled = false;
            this.m_keyDevice.BoolValue = false;
            this.m_keyDevice.DataEnabled = false;
            this.m_keyDevice.DataText = "DataText";
            this.m_keyDevice.EnumEnabled = false;
            this.m_keyDevice.EnumValue = null;
            this.m_keyDevice.HelpContext = -1;
            this.m_keyDevice.Hint = "";
            this.m_keyDevice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_keyDevice.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_keyDevice.LabelText1 = "Device";
            this.m_keyDevice.Location = new System.Drawing.Point(1, 40);
            this.m_keyDevice.Name = "m_keyDevice";
            this.m_keyDevice.SelectedBooleanParameter = null;
            this.m_keyDevice.SelectedDataParameter = null;
            this.m_keyDevice.SelectedEnumParameter = null;
            this.m_keyDevice.SelectedKeyState = false;
            this.m_keyDevice.SupplementalText = "(Supplemental)";
            this.m_keyDevice.TabIndex = 0;
            this.m_keyDevice.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_keyDevice.UserEnabled = false;
            // 
            // RadioPanel
            // 
            this.Controls.Add(this.m_keyDevice);
            this.Name = "RadioPanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.Title = "Radio";
            this.ResumeLayout(false);

        }
		#endregion // Component Designer generated code

    }
}
