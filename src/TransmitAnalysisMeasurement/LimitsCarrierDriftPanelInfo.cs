/*
 * Builds the Carrier Drift limits softkey panel, made of four branch keys that open the DH1, DH3,
 * DH5 and LE Reference drift limit panels. Which keys are enabled depends on the RadioMode
 * parameter: under BdrEdr the three DH keys are enabled and the LE key is not, and under Le it is
 * the reverse. The constructor fetches RadioMode, builds the keys and applies that rule once.
 * ConnectEvents then keeps the rule current by subscribing to RadioMode changes, DisconnectEvents
 * unsubscribes, and both skip that step when the parameter is null.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Dsp;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
	/// <summary>
	/// Panel for limits
	/// </summary>
	internal class LimitsCarrierDriftPanelInfo : SoftPanelInfo
	{
        #region Private softkeys        
        /// <summary>
        /// The button to branch to the DH1 drift limit panel
        /// </summary>
        protected IBranchSoftKeyInfo m_LimitsDH1DriftPanelInfo ;

        /// <summary>
        /// The button to branch to the DH3 drift limit panel
        /// </summary>
        protected IBranchSoftKeyInfo m_LimitsDH3DriftPanelInfo ;

        /// <summary>
        /// The button to branch to the DH5 drift limit panel
        /// </summary>
        protected IBranchSoftKeyInfo m_LimitsDH5DriftPanelInfo ;

        /// <summary>
        /// The button to branch to the LE drift limit panel
        /// </summary>
        protected IBranchSoftKeyInfo m_LimitsLEDriftPanelInfo ;
		
        /// <summary>
        /// Radio standard parameter that decides which drift keys are enabled; ConnectEvents and
        /// DisconnectEvents allow it to be null and then skip subscribing.
        /// </summary>
        private IEnumParameter m_RadioStd;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructs the carrier drift limits panel
        /// </summary>
        /// <param name="dd">Pointer to the data dictionary <see cref="IDataDictionary"/></param>
        public LimitsCarrierDriftPanelInfo(IDataDictionary dd):base(dd)
        {
            // Order matters: RadioStd_Changed below reads m_RadioStd and sets Enabled on all four
            // keys, so the parameter and the keys must both exist before it runs.
            InitDataObjects();

            InitializeSoftkeys() ;

			Name			= "LimitsCarrierDriftPanelInfo" ;
			Title			= "Carrier Drift";	
			// Same help context number as the Carrier Drift branch key on the parent Limits panel.
			HelpContext		= 36493;
            // Applies the enable rule at construction; null EventArgs is fine because the handler
            // ignores its arguments. After this, key states change only through AfterValueChanged
            // while events are connected.
            RadioStd_Changed(this, null);
        }

        private void InitDataObjects()
        {
            // The cast throws InvalidCastException if the stored object is not an IEnumParameter;
            // a null result passes the cast and stays null.
            m_RadioStd = (IEnumParameter) _dataDictionary.SafeGet("RadioMode");
        }

		/// <summary>
		/// Create the softkeys
		/// </summary>
		private void InitializeSoftkeys()
		{
			m_LimitsDH1DriftPanelInfo	        = SoftKeyInfoFactory.CreateInstance(m_LimitsDH1DriftPanelInfo);			
			m_LimitsDH3DriftPanelInfo	        = SoftKeyInfoFactory.CreateInstance(m_LimitsDH3DriftPanelInfo);			
			m_LimitsDH5DriftPanelInfo	        = SoftKeyInfoFactory.CreateInstance(m_LimitsDH5DriftPanelInfo);			
			m_LimitsLEDriftPanelInfo	        = SoftKeyInfoFactory.CreateInstance(m_LimitsLEDriftPanelInfo);			

			// m_LimitsDH1DriftPanelInfo
			m_LimitsDH1DriftPanelInfo.ButtonStyle 		    = BranchStyle.Standard ;
			// Every key starts enabled, and RadioStd_Changed then disables the keys that do not
			// fit the current radio standard.
			m_LimitsDH1DriftPanelInfo.UserEnabled		    = true ;
			m_LimitsDH1DriftPanelInfo.Enabled		 	    = true ;
			m_LimitsDH1DriftPanelInfo.HelpContext  		    = 36494 ;
			m_LimitsDH1DriftPanelInfo.LabelText1	        = "DH1" ;
			m_LimitsDH1DriftPanelInfo.Name		  		    = "m_LimitsDH1DriftPanelInfo" ;
			m_LimitsDH1DriftPanelInfo.Position			    = 0;
			m_LimitsDH1DriftPanelInfo.Visible		 	    = true ;
			m_LimitsDH1DriftPanelInfo.BranchContext		    = new SoftPanelActivationInfo(typeof(LimitsDH1DriftPanelInfo));

			// m_LimitsDH3DriftPanelInfo
			m_LimitsDH3DriftPanelInfo.ButtonStyle 		    = BranchStyle.Standard ;
			m_LimitsDH3DriftPanelInfo.UserEnabled		    = true ;
			m_LimitsDH3DriftPanelInfo.Enabled		 	    = true ;
			m_LimitsDH3DriftPanelInfo.HelpContext  		    = 36495 ;
			m_LimitsDH3DriftPanelInfo.LabelText1	        = "DH3" ;
			m_LimitsDH3DriftPanelInfo.Name		  		    = "m_LimitsDH3DriftPanelInfo" ;
			m_LimitsDH3DriftPanelInfo.Visible		 	    = true ;
			m_LimitsDH3DriftPanelInfo.Position              = 1;
			m_LimitsDH3DriftPanelInfo.BranchContext		    = new SoftPanelActivationInfo(typeof(LimitsDH3DriftPanelInfo));

			// m_LimitsDH5DriftPanelInfo
			m_LimitsDH5DriftPanelInfo.ButtonStyle 		    = BranchStyle.Standard ;
			m_LimitsDH5DriftPanelInfo.UserEnabled		    = true ;
			m_LimitsDH5DriftPanelInfo.Enabled		 	    = true ;
			m_LimitsDH5DriftPanelInfo.HelpContext  		    = 36496 ;
			m_LimitsDH5DriftPanelInfo.LabelText1	        = "DH5" ;
			m_LimitsDH5DriftPanelInfo.Name		  		    = "m_LimitsDH5DriftPanelInfo" ;
			m_LimitsDH5DriftPanelInfo.Visible		 	    = true ;
			m_LimitsDH5DriftPanelInfo.Position              = 2;
			m_LimitsDH5DriftPanelInfo.BranchContext		    = new SoftPanelActivationInfo(typeof(LimitsDH5DriftPanelInfo));

			// m_LimitsLEDriftPanelInfo
			m_LimitsLEDriftPanelInfo.ButtonStyle 		    = BranchStyle.Standard ;
			m_LimitsLEDriftPanelInfo.UserEnabled		    = true ;
			m_LimitsLEDriftPanelInfo.Enabled		 	    = true ;
            m_LimitsLEDriftPanelInfo.HelpContext            = 36499;
			m_LimitsLEDriftPanelInfo.LabelText1	            = "LE Reference" ;
			m_LimitsLEDriftPanelInfo.Name		  		    = "m_LimitsLEDriftPanelInfo" ;
			m_LimitsLEDriftPanelInfo.Visible		 	    = true ;
			m_LimitsLEDriftPanelInfo.Position               = 3;
			m_LimitsLEDriftPanelInfo.BranchContext		    = new SoftPanelActivationInfo(typeof(LimitsLEDriftPanelInfo));
						
			// Keys are added in the same order as their positions, 0 to 3.
			Add(m_LimitsDH1DriftPanelInfo) ;
			Add(m_LimitsDH3DriftPanelInfo) ;
			Add(m_LimitsDH5DriftPanelInfo) ;
			Add(m_LimitsLEDriftPanelInfo) ;
		}
        #endregion

        #region protected methods
        /// <summary>
        /// Connect to some dd events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (m_RadioStd != null)
                m_RadioStd.AfterValueChanged += new EventHandler(RadioStd_Changed);
        }

        /// <summary>
        /// Disconnect from some dd events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (m_RadioStd != null)
                m_RadioStd.AfterValueChanged -= new EventHandler(RadioStd_Changed);
        }

        private void RadioStd_Changed(object sender, EventArgs e)
        {
            // Worked case: RadioMode at Le disables DH1, DH3 and DH5 and enables LE Reference, and
            // switching to BdrEdr flips all four. Any other value changes nothing, so the keys
            // keep their previous states; on the first call these are the all-enabled states set
            // in InitializeSoftkeys.
            if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.BdrEdr)
            {
                m_LimitsDH1DriftPanelInfo.Enabled = true;
                m_LimitsDH3DriftPanelInfo.Enabled = true;
                m_LimitsDH5DriftPanelInfo.Enabled = true;
                m_LimitsLEDriftPanelInfo.Enabled = false;
            }
            else if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.Le)
            {
                m_LimitsDH1DriftPanelInfo.Enabled = false;
                m_LimitsDH3DriftPanelInfo.Enabled = false;
                m_LimitsDH5DriftPanelInfo.Enabled = false;
                m_LimitsLEDriftPanelInfo.Enabled = true;
            }
        }
        #endregion
    }
}
