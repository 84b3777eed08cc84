/*
 * Builds the second page of the marker soft-key panel: a two-state Couple Markers rotary key, an
 * All Markers Off action key and a "more" key labelled as page two of two. The constructor lays
 * out the keys, loads the rotary key's On and Off choices, then sets the panel's name and title.
 * The keys are exposed through read-only properties.
 */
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
    public class MarkerPanel2 : SoftPanel
    {
        #region Constructors
        /// <summary>
        /// InitializeComponent must come first, since m_CoupleMarkers is null until it runs and
        /// AddElement would fail on it.
        /// </summary>
        public MarkerPanel2(IDataDictionary data)
            : base(data)
		{
			// NOTE: When the SoftPanel with a Data object in the constructor is instantiated
			// by the Code Generator base class, any data members must be initialized HERE:
            InitializeComponent();
            // Set up the radio buttons/rotary buttons
            m_CoupleMarkers.AddElement("On", 
                true);
            // The rotary key's choices are added in order, so it lists On (true) before Off
            // (false).
            m_CoupleMarkers.AddElement("Off", 
                false);
   
            Name = "Marker Panel 2";
            Title = "Marker";
		}
		#endregion

        #region Dispose
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

        #region Component Designer generated code
        /// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_More2of2 = new Agilent.SA.AppCommon.MoreButton();
            this.m_AllOff = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_CoupleMarkers = new Agilent.SA.AppCommon.RotaryButton();
            this.SuspendLayout();
            // 
            // m_More2of2
            // 
            this.m_More2of2.BoolEnabled = false;
            this.m_More2of2.BoolValue = false;
            this.m_More2of2.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.DualText;
            this.m_More2of2.DataEnabled = false;
            this.m_More2of2.DataText = "DataText";
            this.m_More2of2.EnumEnabled = false;
            this.m_More2of2.EnumValue = null;
            this.m_More2of2.HelpContext = -1;
            this.m_More2of2.Hint = "";
            this.m_More2of2.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_More2of2.LabelText1 = SoftpanelResources.More;
            this.m_More2of2.Location = new System.Drawing.Point(1, 598);
            this.m_More2of2.Name = "m_More2of2";
            this.m_More2of2.Position = Agilent.SA.AppCommon.SoftKeyPosition.position6;
            this.m_More2of2.SelectedBooleanParameter = null;
            this.m_More2of2.SelectedDataParameter = null;
            this.m_More2of2.SelectedEnumParameter = null;
            this.m_More2of2.SelectedKeyState = false;
            this.m_More2of2.SupplementalText = SoftpanelResources.TwoOfTwo;
            this.m_More2of2.SupplementalText2 = "(Supplemental2)";
            this.m_More2of2.TabIndex = 10;
            this.m_More2of2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_More2of2.UserEnabled = false;
            // 
            // m_AllOff
            // 
            this.m_AllOff.BoolEnabled = false;
            this.m_AllOff.BoolValue = false;
            this.m_AllOff.DataEnabled = false;
            this.m_AllOff.DataText = "DataText";
            this.m_AllOff.EnumEnabled = false;
            this.m_AllOff.EnumValue = null;
            this.m_AllOff.HelpContext = -1;
            this.m_AllOff.Hint = "";
            this.m_AllOff.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_AllOff.LabelText1 = "All Markers Off";
            this.m_AllOff.LabelText2 = "";
            this.m_AllOff.Location = new System.Drawing.Point(1, 503);
            this.m_AllOff.Name = "m_AllOff";
            this.m_AllOff.Position = Agilent.SA.AppCommon.SoftKeyPosition.position5;
            this.m_AllOff.SelectedBooleanParameter = null;
            this.m_AllOff.SelectedDataParameter = null;
            this.m_AllOff.SelectedEnumParameter = null;
            this.m_AllOff.SelectedKeyState = false;
            this.m_AllOff.SupplementalText = "(Supplemental)";
            this.m_AllOff.SupplementalText2 = "(Supplemental2)";
            this.m_AllOff.TabIndex = 11;
            this.m_AllOff.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_AllOff.UserEnabled = false;
            // 
            // m_CoupleMarkers
            // 
            this.m_CoupleMarkers.BoolEnabled = false;
            this.m_CoupleMarkers.BoolValue = false;
            this.m_CoupleMarkers.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.BoolAndLabel;
            this.m_CoupleMarkers.DataEnabled = false;
            this.m_CoupleMarkers.DataText = "DataText";
            this.m_CoupleMarkers.EnumEnabled = false;
            this.m_CoupleMarkers.EnumValue = null;
            this.m_CoupleMarkers.HelpContext = -1;
            this.m_CoupleMarkers.Hint = "";
            this.m_CoupleMarkers.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_CoupleMarkers.LabelText1 = "Couple";
            this.m_CoupleMarkers.LabelText2 = "Markers";
            this.m_CoupleMarkers.Location = new System.Drawing.Point(1, 218);
            this.m_CoupleMarkers.Name = "m_CoupleMarkers";
            this.m_CoupleMarkers.Position = Agilent.SA.AppCommon.SoftKeyPosition.position2;
            this.m_CoupleMarkers.SelectedBooleanParameter = null;
            this.m_CoupleMarkers.SelectedDataParameter = null;
            this.m_CoupleMarkers.SelectedEnumParameter = null;
            this.m_CoupleMarkers.SelectedKeyState = false;
            this.m_CoupleMarkers.SupplementalText = "";
            this.m_CoupleMarkers.TabIndex = 13;
            this.m_CoupleMarkers.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_CoupleMarkers.UserEnabled = false;
            // 
            // MarkerPanel2
            // 
            this.Controls.Add(this.m_CoupleMarkers);
            this.Controls.Add(this.m_AllOff);
            this.Controls.Add(this.m_More2of2);
            this.Name = "MarkerPanel2";
            this.Size = new System.Drawing.Size(156, 0);
            this.Title = "Marker";
            this.ResumeLayout(false);

        }
        #endregion

        #region Implementation of Interface Properties

        public RotaryButton CoupleMarkers
        { get { return m_CoupleMarkers; } }

        public ImmediateActionButton AllOff
        { get { return m_AllOff; } }

        public MoreButton More2of2
        { get { return m_More2of2; } }

        #endregion

        #region Implementation data

        private MoreButton m_More2of2;
        private ImmediateActionButton m_AllOff; 
        private RotaryButton m_CoupleMarkers;
        private IContainer components = null;

        #endregion
                
	}
}
