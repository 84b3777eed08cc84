/*
 * Builds the top-level Limits softkey panel for the transmit analysis measurement. It holds a
 * rotary On/Off key bound to the LimitTestState boolean in the data dictionary, plus four branch
 * keys that open the output power, ICFT, modulation characteristics and carrier drift limit
 * panels. The constructor lays out the keys and looks up the RadioMode enum parameter.
 * ConnectEvents then subscribes to that parameter and relabels the ICFT key at once, so the label
 * follows the radio standard while events are connected; DisconnectEvents removes the same
 * handler.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Dsp;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
	/// <summary>
	/// Softkey panel for the limits
	/// </summary>
	internal class LimitsBtPanelInfo : SoftPanelInfo
	{
		#region Private softkey items
		/// <summary>
		/// ToggleButton for limit test
		/// </summary>
		protected IRotarySoftKeyInfo m_LimitTestButton ;

		/// <summary>
		/// Button for Limits output power panel
		/// </summary>
		protected IBranchSoftKeyInfo m_LimitsOutputPowerPanelInfo ;

		/// <summary>
		/// Button for Limits Icft panel
		/// </summary>
		protected IBranchSoftKeyInfo m_LimitsIcftPanelInfo ;

		/// <summary>
		/// Button for Limits Mod Char panel
		/// </summary>
		protected IBranchSoftKeyInfo m_LimitsModCharPanelInfo ;

		/// <summary>
		/// Button for Limits Carrier Drift panel
		/// </summary>
		protected IBranchSoftKeyInfo m_LimitsCarrierDriftPanelInfo ;

        /// <summary>
        /// RadioMode parameter that radioValueChanged reads to choose the ICFT key's label; it is
        /// fetched once in the constructor and kept for the panel's life.
        /// </summary>
        private IEnumParameter _radio;
		#endregion
		#region Constructor
		/// <summary>
		/// Constructs the limits panel
		/// </summary>
		/// <param name="dd">Pointer to the data dictionary <see cref="IDataDictionary"/></param>
		public LimitsBtPanelInfo(IDataDictionary dd):base(dd)
		{
			// The keys are built before RadioMode is looked up, and InitializeSoftkeys does not
			// touch _radio, so this order is harmless. radioValueChanged needs both, and it first
			// runs from ConnectEvents, after construction.
			InitializeSoftkeys() ;
            _radio = _dataDictionary.SafeGet<IEnumParameter>("RadioMode");
			Name			= "LimitsPanel" ;
			Title			= "Limits";	
			HelpContext		= 36487;
		}

		/// <summary>
		/// Create all the undynamic softkeys
		/// </summary>
		private void InitializeSoftkeys()
		{
			// Each field is still null when passed here; the returned instance is the one this
			// method configures and adds.
			m_LimitTestButton	  			= SoftKeyInfoFactory.CreateInstance(m_LimitTestButton);			
			m_LimitsOutputPowerPanelInfo 	= SoftKeyInfoFactory.CreateInstance(m_LimitsOutputPowerPanelInfo);			
			m_LimitsIcftPanelInfo 	  		= SoftKeyInfoFactory.CreateInstance(m_LimitsIcftPanelInfo);
			m_LimitsModCharPanelInfo 	  	= SoftKeyInfoFactory.CreateInstance(m_LimitsModCharPanelInfo);
			m_LimitsCarrierDriftPanelInfo  	= SoftKeyInfoFactory.CreateInstance(m_LimitsCarrierDriftPanelInfo);			

			// m_LimitTestButton
			m_LimitTestButton.ButtonStyle			        = RotaryStyle.Standard ;
			m_LimitTestButton.Enabled		                = true ;
			m_LimitTestButton.Name			                = "m_LimitTestState" ;
			m_LimitTestButton.LabelText1	                = "Limit Test";
			m_LimitTestButton.HelpContext		            = 36407 ;
			m_LimitTestButton.Visible		                = true ;
			// Element order pairs the label "On" with true and "Off" with false; with
			// SelectedBooleanParameter set below, these are the two values the key maps onto
			// LimitTestState.
			m_LimitTestButton.AddElement("On", true);
			m_LimitTestButton.AddElement("Off", false);
			// Positions run from 0 to 4 across the five keys, matching the order in which they are
			// passed to Add at the end of this method.
			m_LimitTestButton.Position                      = 0;
			m_LimitTestButton.SelectedBooleanParameter      = _dataDictionary.SafeGet<IBooleanParameter>("LimitTestState");

		    // m_LimitsOutputPowerPanelInfo
			m_LimitsOutputPowerPanelInfo.ButtonStyle 		= BranchStyle.Standard ;
			m_LimitsOutputPowerPanelInfo.Enabled		 	= true ;
			m_LimitsOutputPowerPanelInfo.HelpContext  		= 36490 ;
			m_LimitsOutputPowerPanelInfo.LabelText1			= "Output Power" ;
			m_LimitsOutputPowerPanelInfo.Name		  		= "m_LimitsOutputPowerPanelInfo" ;
			m_LimitsOutputPowerPanelInfo.Position			= 1 ;
			m_LimitsOutputPowerPanelInfo.Visible		 	= true ;
			// A branch key carries only the type of the target panel; no panel object is created
			// here.
			m_LimitsOutputPowerPanelInfo.BranchContext		= new SoftPanelActivationInfo(typeof(LimitsOutputPowerPanelInfo));

		    // m_LimitsIcftPanelInfo
			m_LimitsIcftPanelInfo.ButtonStyle 			    = BranchStyle.Standard ;
			m_LimitsIcftPanelInfo.Enabled		 		    = true ;
			m_LimitsIcftPanelInfo.HelpContext  			    = 36491 ;
			m_LimitsIcftPanelInfo.LabelText1			    = "ICFT" ;
			m_LimitsIcftPanelInfo.Name		  			    = "m_LimitsIcftPanelInfo" ;
			m_LimitsIcftPanelInfo.Visible		 		    = true ;
			m_LimitsIcftPanelInfo.Position                  = 2;
			// The label starts as "ICFT", but radioValueChanged may replace it once events are
			// connected.
			m_LimitsIcftPanelInfo.BranchContext				= new SoftPanelActivationInfo(typeof(LimitsIcftPanelInfo));

		    // m_LimitsModCharPanelInfo
			m_LimitsModCharPanelInfo.ButtonStyle 			= BranchStyle.Standard ;
			m_LimitsModCharPanelInfo.Enabled		 		= true ;
			m_LimitsModCharPanelInfo.HelpContext  			= 36492 ;
			m_LimitsModCharPanelInfo.LabelText1				= "Mod Char" ;
			m_LimitsModCharPanelInfo.Name		  			= "m_LimitsModCharPanelInfo" ;
			m_LimitsModCharPanelInfo.Visible		 		= true ;
			m_LimitsModCharPanelInfo.Position               = 3;
			m_LimitsModCharPanelInfo.BranchContext			= new SoftPanelActivationInfo(typeof(LimitsModCharPanelInfo));

		    // m_LimitsCarrierDriftPanelInfo
			m_LimitsCarrierDriftPanelInfo.ButtonStyle 		= BranchStyle.Standard ;
			m_LimitsCarrierDriftPanelInfo.Enabled		 	= true ;
			m_LimitsCarrierDriftPanelInfo.HelpContext  		= 36493 ;
			m_LimitsCarrierDriftPanelInfo.LabelText1		= "Carrier Drift" ;
			m_LimitsCarrierDriftPanelInfo.Name		  		= "m_LimitsCarrierDriftPanelInfo" ;
			m_LimitsCarrierDriftPanelInfo.Visible		 	= true ;
			m_LimitsCarrierDriftPanelInfo.Position          = 4;
			m_LimitsCarrierDriftPanelInfo.BranchContext		= new SoftPanelActivationInfo(typeof(LimitsCarrierDriftPanelInfo));

		    Add(m_LimitTestButton) ;
            Add(m_LimitsOutputPowerPanelInfo);
            Add(m_LimitsIcftPanelInfo);
            Add(m_LimitsModCharPanelInfo);
            Add(m_LimitsCarrierDriftPanelInfo);
        }
		#endregion

		#region protected methods
		/// <summary>
		/// Connect to some dd events
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
            _radio.AfterValueChanged += new EventHandler(radioValueChanged);
            // Calling the handler directly after subscribing brings the label in line with the
            // current radio standard instead of waiting for the next change.
            radioValueChanged(this, EventArgs.Empty);
		}

        private void radioValueChanged(object sender, EventArgs e)
        {
            // Only BdrEdr and Le change the label: BdrEdr gives "ICFT" and Le gives "Freq Offset".
            // Any other value leaves the last label in place; for example, moving from Le to a
            // third standard keeps "Freq Offset".
            if ((BtModeStateFactory.RadioStd)_radio.Value == BtModeStateFactory.RadioStd.BdrEdr)
                m_LimitsIcftPanelInfo.LabelText1 = "ICFT";
            else if ((BtModeStateFactory.RadioStd)_radio.Value == BtModeStateFactory.RadioStd.Le)
                m_LimitsIcftPanelInfo.LabelText1 = "Freq Offset";
        }

		/// <summary>
		/// Disconnect from some dd events
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
            // Removing a newly built delegate still detaches the handler added in ConnectEvents,
            // because delegates compare equal by target and method.
            _radio.AfterValueChanged -= new EventHandler(radioValueChanged);
		}
		#endregion

	}
}
