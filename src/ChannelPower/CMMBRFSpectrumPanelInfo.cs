/*
 * Describes the RF Spectrum soft panel, which holds a single rotary Bar Graph key with On and Off
 * choices bound to the BarGraphOnOff boolean parameter. The constructor builds the key and labels
 * it from resources, binds it, and then assigns its help context. BarGraphButton exposes the key
 * to callers.
 */
using System;

using Agilent.SA.PlatformDatabase;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using System.Windows.Forms;
using System.Resources;

#pragma warning disable 0219, 0169, 0414
namespace Agilent.SA.Measurements.ChannelPower
{	
	/// <summary>
	/// Summary description for CMMB RFSpectrumPanelInfo.
	/// </summary>
	public class CMMBRFSpectrumPanelInfo : SoftPanelInfo
	{      
		
		#region   Soft Key definitions
		
		// Rotary soft key for entering a bargraph display option
		protected IRotarySoftKeyInfo _barGraphButton;
		#endregion

        public CMMBRFSpectrumPanelInfo(IDataDictionary data)
            : base(data)
        {
            // InitializeComponent must run first, because BindData and Initialize both dereference
            // _barGraphButton, which it creates.
            InitializeComponent();
            BindData();
            Initialize();
        }
        private void InitializeComponent()
        {
            ResourceManager rm = new ResourceManager(typeof(CMMBRFSpectrumPanelInfo));

            _barGraphButton = SoftKeyInfoFactory.CreateInstance(_barGraphButton);

            // 
            // CMMBRFSpectrumPanelInfo._barGraphButton
            // 
            _barGraphButton.ButtonStyle = RotaryStyle.LabelAndValue;
            _barGraphButton.Enabled = true;
            _barGraphButton.KeyState = SoftKeyStates.Normal;
            _barGraphButton.Name = "Bar Graph";
            _barGraphButton.UserEnabled = false;
            _barGraphButton.Visible = true;
            _barGraphButton.AddElement("On", true);
            _barGraphButton.AddElement("Off", false);
            _barGraphButton.Position = 2;
            _barGraphButton.LabelText1 = rm.GetString("BarGraphLabelText1");
            _barGraphButton.Click += new EventHandler(BarGraphButton_Clicked);

            // Add softkeys to ourself
            Add(_barGraphButton);


            // 
            // CMMBRFSpectrumPanelInfo
            // 
            this.Title = rm.GetString("Title");
            this.Name = "RF Spectrum";
            this.ActiveContext += new EventHandler(this.OnActiveContext);
        }
        #region Data binding methods

        /// <summary>
        /// This function is used to bind parameters to soft key objects.
        /// </summary>
        private void BindData()
        {
            // The as cast leaves the selected parameter null when the BarGraphOnOff entry is not
            // an IBooleanParameter.
            BarGraphButton.SelectedBooleanParameter = _dataDictionary["BarGraphOnOff"] as IBooleanParameter;
        }

        private void Initialize()
        {
            _barGraphButton.HelpContext = 6006; // Bar graph button

        }
        private void OnActiveContext(object sender, EventArgs e)
        {
        }

        private void BarGraphButton_Clicked(object sender, EventArgs e)
        {
        }

        #endregion

        #region Event handler management

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }


        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        #endregion

        /// <summary>
        /// Returns the same instance that was added to the panel, so changes made through it affect
        /// the displayed key.
        /// </summary>
        public IRotarySoftKeyInfo BarGraphButton
        {
            get { return _barGraphButton; }
        }
	}
}
