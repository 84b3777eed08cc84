using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Frontend;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Util;
using Agilent.SA.GpsaTypes;

namespace Agilent.SA.Measurements
{
#pragma warning disable 1591
	[DesignerCategory("")]
	public class MarkerPropertiesPanel : SoftPanel
	{
		private OneOfNBranchButton m_SelectMarkerButton;
		private OneOfNBranchButton m_RelativeToButton;
		private OneOfNBranchButton m_MarkerTraceButton;
		private IContainer components;

		public MarkerPropertiesPanel(IDataDictionary data): base(data)
		{
			InitializeComponent();
		}
	
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_SelectMarkerButton = new OneOfNBranchButton();
			this.m_RelativeToButton = new OneOfNBranchButton();
			this.m_MarkerTraceButton = new OneOfNBranchButton();
            SuspendLayout();


			// 
			// _selectMarkerButton
			// 
			m_SelectMarkerButton.BoolEnabled = false;
			m_SelectMarkerButton.BoolValue = false;
			m_SelectMarkerButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.TitleStyle;
			m_SelectMarkerButton.DataEnabled = false;
			m_SelectMarkerButton.DataText = "DataText";
			m_SelectMarkerButton.EnumEnabled = false;
			m_SelectMarkerButton.EnumValue = null;
			m_SelectMarkerButton.HelpContext = -1;
			m_SelectMarkerButton.Hint = "";
			m_SelectMarkerButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.None;
			m_SelectMarkerButton.LabelText1 = SoftpanelResources.SelectMarker;
			m_SelectMarkerButton.LabelText2 = "";
			m_SelectMarkerButton.Location = new System.Drawing.Point(1, 28);
			m_SelectMarkerButton.Name = "m_SelectMarkerButton";
			m_SelectMarkerButton.Readback1 = "1";
			m_SelectMarkerButton.Readback2 = "";
			m_SelectMarkerButton.SelectedBooleanParameter = null;
			m_SelectMarkerButton.SelectedDataParameter = null;
			m_SelectMarkerButton.SelectedEnumParameter = null;
			m_SelectMarkerButton.SelectedKeyState = false;
			m_SelectMarkerButton.SupplementalText = "";
			m_SelectMarkerButton.TabIndex = 1;
			m_SelectMarkerButton.TextAlignment = ContentAlignment.MiddleRight;
			m_SelectMarkerButton.UserEnabled = false;

			// 
			// _relativeToButton
			// 
			m_RelativeToButton.BoolEnabled = false;
			m_RelativeToButton.BoolValue = false;
			m_RelativeToButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.TitleStyle;
			m_RelativeToButton.DataEnabled = false;
			m_RelativeToButton.DataText = "DataText";
			m_RelativeToButton.EnumEnabled = false;
			m_RelativeToButton.EnumValue = null;
			m_RelativeToButton.HelpContext = -1;
			m_RelativeToButton.Hint = "";
			m_RelativeToButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.None;
			m_RelativeToButton.LabelText1 = SoftpanelResources.RelativeTo;
			m_RelativeToButton.LabelText2 = "";
			m_RelativeToButton.Location = new System.Drawing.Point(1, 123);
            m_RelativeToButton.Name = "m_RelativeToButton";
			m_RelativeToButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.First;
			m_RelativeToButton.Readback1 = "1";
			m_RelativeToButton.Readback2 = "";
			m_RelativeToButton.SelectedBooleanParameter = null;
			m_RelativeToButton.SelectedDataParameter = null;
			m_RelativeToButton.SelectedEnumParameter = null;
			m_RelativeToButton.SelectedKeyState = false;
			m_RelativeToButton.SupplementalText = "";
			m_RelativeToButton.TabIndex = 2;
			m_RelativeToButton.TextAlignment = ContentAlignment.MiddleRight;
			m_RelativeToButton.UserEnabled = false;

			// 
			// _markerTraceButton
			// 
			m_MarkerTraceButton.BoolEnabled = false;
			m_MarkerTraceButton.BoolValue = false;
			m_MarkerTraceButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.ReadbackStyle;
			m_MarkerTraceButton.DataEnabled = false;
			m_MarkerTraceButton.DataText = "DataText";
			m_MarkerTraceButton.EnumEnabled = false;
			m_MarkerTraceButton.EnumValue = null;
			m_MarkerTraceButton.HelpContext = -1;
			m_MarkerTraceButton.Hint = "";
			m_MarkerTraceButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.None;
			m_MarkerTraceButton.LabelText1 = SoftpanelResources.MarkerTrace;
			m_MarkerTraceButton.LabelText2 = "";
			m_MarkerTraceButton.Location = new System.Drawing.Point(1, 313);
            m_MarkerTraceButton.Name = "m_MarkerTraceButton";
			m_MarkerTraceButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Third;
			m_MarkerTraceButton.Readback1 = "";
			m_MarkerTraceButton.Readback2 = "";
			m_MarkerTraceButton.SelectedBooleanParameter = null;
			m_MarkerTraceButton.SelectedDataParameter = null;
			m_MarkerTraceButton.SelectedEnumParameter = null;
			m_MarkerTraceButton.SelectedKeyState = false;
			m_MarkerTraceButton.SupplementalText = "";
			m_MarkerTraceButton.TabIndex = 3;
			m_MarkerTraceButton.TextAlignment = ContentAlignment.MiddleRight;
			m_MarkerTraceButton.UserEnabled = false;

			//
			// MarkerPropertiesPanel
			//
			Controls.Add(m_MarkerTraceButton);
			Controls.Add(m_RelativeToButton);
			Controls.Add(m_SelectMarkerButton);
			Name = "MarkerPropertiesPanel";
			Title = SoftpanelResources.PropertiesTitle;
			ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reference to the SelectMarker OneOfNBranchButton object in soft panel 
		/// </summary>
		public OneOfNBranchButton SelectMarkerButton
		{
			get
			{
				return m_SelectMarkerButton;
			}

		}
		/// <summary>
		/// Reference to the RelativeTo OneOfNBranchButton object in soft panel
		/// </summary>
		public OneOfNBranchButton RelativeToButton
		{
			get
			{
				return m_RelativeToButton;
			}
		}

		/// <summary>
		/// Reference to the MarkerTrace OneOfNBranchButton object in softpanel
		/// </summary>
		public OneOfNBranchButton MarkerTraceButton
		{
			get
			{
				return m_MarkerTraceButton;
			}
		}

#pragma warning restore 1591
	}//class
}//ns
