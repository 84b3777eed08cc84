/*
 * Builds the IF gain softkey panel: an Auto key, a Low Gain key and a High Gain key, followed by
 * four blank keys. The constructor creates and configures the keys, then groups the low/high pair
 * as a one-of-N list bound to the "IFGain" parameter. Each click writes the "IFGainAuto" and
 * "IFGain" boolean parameters through SyncDataObjectsToKey and then returns to the previous panel.
 * When the panel becomes active, UpdateKeyState lights the keys from those same two parameters.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanPvT
{
	/// <summary>
	/// Interface object for IF gain panel.
	/// </summary>
	public class IfGainPanelInfo : SoftPanelInfo
	{
        #region private fields
        /// <summary>
        /// Auto key; it is not in the one-of-N list, so within this class its lit state is set only
        /// by UpdateKeyState.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_ifGainAuto;
        /// <summary>
        /// The low and high keys carry ButtonData false and true, which matches the boolean value
        /// written to "IFGain" for each of them.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_lowGain;
        private IOneOfNSelectionSoftKeyInfo m_highGain;
        #endregion

        #region constructor
        /// <summary>
		/// Initializes a new instance of IfGainPanelInfo class.
		/// </summary>
        /// <param name="dic">Dictionary provided from WirelessMeasurement</param>
        public IfGainPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // The key fields are null until InitializePanel assigns them, so it must run before
            // the list is built or the list would hold null entries.
            InitializePanel();

            OneOfNInfoList isb = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_lowGain, m_highGain });
            // Binds the low/high pair to the same "IFGain" boolean that SyncDataObjectsToKey and
            // UpdateKeyState use.
            isb.BindParameter = _dataDictionary.SafeGet<IParameter>("IFGain");
            this.OneOfNInfoListCollection.Add(isb);
        }

        /// <summary>
        /// Initialize panel.
        /// </summary>
        private void InitializePanel()
        {
            // All three fields start out null here; every property set below acts on the instances
            // returned by the factory.
            m_ifGainAuto = SoftKeyInfoFactory.CreateInstance(m_ifGainAuto);
            m_lowGain = SoftKeyInfoFactory.CreateInstance(m_lowGain);
            m_highGain = SoftKeyInfoFactory.CreateInstance(m_highGain);

            m_ifGainAuto.ButtonStyle = ImmediateActionStyle.Standard;
            m_ifGainAuto.LabelText1 = SoftpanelResources.Auto;
            m_ifGainAuto.Enabled = true;
            m_ifGainAuto.HelpContext = 46040;
            m_ifGainAuto.KeyState = SoftKeyStates.Unlit;
            m_ifGainAuto.Name = "_ifGainAuto";
            m_ifGainAuto.UserEnabled = false;
            m_ifGainAuto.Visible = true;
            // Auto writes keyData 1 through OnClickAuto.
            m_ifGainAuto.Click = OnClickAuto;
            m_ifGainAuto.Position = 0;

            m_lowGain.ButtonStyle = ImmediateActionStyle.Active;
            m_lowGain.LabelText1 = SoftpanelResources.LowGain;
            m_lowGain.Enabled = true;
            m_lowGain.HelpContext = 46041;
            m_lowGain.KeyState = SoftKeyStates.Unlit;
            m_lowGain.Name = "_lowGain";
            m_lowGain.UserEnabled = false;
            m_lowGain.Visible = true;
            // False stands for low gain, the same value that case 2 of SyncDataObjectsToKey stores
            // in "IFGain".
            m_lowGain.ButtonData = false;
            m_lowGain.Click = OnClickLowGain;
            m_lowGain.Position = 1;
            m_lowGain.SupplementalText = "(Best for Large";
            m_lowGain.SupplementalText2 = "Signals)";

            m_highGain.ButtonStyle = ImmediateActionStyle.Active;
            m_highGain.LabelText1 = SoftpanelResources.HighGain;
            m_highGain.Enabled = true;
            m_highGain.HelpContext = 46041;
            m_highGain.KeyState = SoftKeyStates.Unlit;
            m_highGain.Name = "_highGain";
            m_highGain.UserEnabled = false;
            m_highGain.Visible = true;
            // True stands for high gain, matching case 3 of SyncDataObjectsToKey.
            m_highGain.ButtonData = true;
            m_highGain.Click = OnClickHighGain;
            m_highGain.Position = 2;
            m_highGain.SupplementalText = "(Best Noise";
            m_highGain.SupplementalText2 = "Level)";

            this.Add(m_ifGainAuto);
            this.Add(m_lowGain);
            this.Add(m_highGain);
            // Four blank keys follow the three real keys, so the panel fills seven slots.
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();

            Title = SoftpanelResources.IfGainTitle;
            Name = "IfGainPanel";
            // Every activation refreshes the lit states from the current parameter values.
            ActiveContext = OnActiveContext;
            HelpContext = 46039;
        }
        #endregion

        #region call back functions
        /// <summary>
        /// ActiveContext callback.  Update key state.
        /// </summary>
        private void OnActiveContext( object sender, EventArgs e )
        {
            UpdateKeyState();
        }

        /// <summary>
        /// Auto key call back.  Determine whether we need to execute and then change the
        /// data object value accordingly.
        /// </summary>
        private void OnClickAuto( object sender, EventArgs e )
        {
            // Key code 1 turns Auto on and leaves "IFGain" as it was.
            SyncDataObjectsToKey( 1 );
            Previous(); // return to root menu
        }

        private void OnClickLowGain( object sender, EventArgs e )
        {
            // Key code 2 turns Auto off and sets "IFGain" false.
            SyncDataObjectsToKey( 2 );
            Previous();
        }

        private void OnClickHighGain( object sender, EventArgs e )
        {
            // Key code 3 turns Auto off and sets "IFGain" true.
            SyncDataObjectsToKey( 3 );
            Previous();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Take the argument which represents a softkey function, and update
        /// the data objects binding (model) to setup for that key.
        /// 1:Auto
		/// 2:LowGain
		/// 3:HighGain
        /// </summary>
        private void SyncDataObjectsToKey(int keyData)
        {
			// If the dictionary is null, or either binding below fails, nothing is written and the
			// click only navigates back.
			if (_dataDictionary != null)
			{
				IBooleanParameter ifGainAutoBP 
					= (IBooleanParameter)_dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter));
				IBooleanParameter ifGainBP 
					= (IBooleanParameter)_dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter));
				if (ifGainAutoBP != null && ifGainBP != null)
				{
					// For example, keyData 3 writes IFGainAuto=false and IFGain=true. Any value
					// outside 1 to 3 falls to the default and is treated as Auto.
					switch (keyData)
					{
						// Auto
						case 1: 
							// Auto leaves "IFGain" unchanged, so the last manual low/high choice
							// is kept and still shows lit.
							ifGainAutoBP.Value = true;
							break;
						// LowGain
						case 2: 
							ifGainAutoBP.Value = false;
							ifGainBP.Value = false;
							break;
						// HighGain
						case 3: 
							ifGainAutoBP.Value = false;
							ifGainBP.Value = true;
							break;
						// Auto
						default: 
							ifGainAutoBP.Value = true;
							break;
					}
				}
			}
        }

        /// <summary> Update the key state to indicate which function is active. </summary>
        private void UpdateKeyState()
        {
			// Precondition: the dictionary and both parameters must be available, because their
			// values are read below without null checks.
			IBooleanParameter ifGainAutoBP
				= (IBooleanParameter)_dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter));
			IBooleanParameter ifGainBP
				= (IBooleanParameter)_dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter));

            // With Auto on, the Auto key is lit along with whichever of Low or High matches
            // "IFGain". For example, IFGainAuto=true and IFGain=false lights Auto and Low.
            if (ifGainAutoBP.Value)
            {
                m_ifGainAuto.KeyState = SoftKeyStates.Lit;
                if (ifGainBP.Value)
                {
                    m_lowGain.KeyState = SoftKeyStates.Unlit;
                    m_highGain.KeyState = SoftKeyStates.Lit;
                }
                else
                {
                    m_lowGain.KeyState = SoftKeyStates.Lit;
                    m_highGain.KeyState = SoftKeyStates.Unlit;
                }
            }
            else
            {
                // With Auto off, only the key that matches "IFGain" is lit.
                if (ifGainBP.Value)
                {
                    m_ifGainAuto.KeyState = SoftKeyStates.Unlit;
                    m_lowGain.KeyState = SoftKeyStates.Unlit;
                    m_highGain.KeyState = SoftKeyStates.Lit;
                }
                else
                {
                    m_ifGainAuto.KeyState = SoftKeyStates.Unlit;
                    m_lowGain.KeyState = SoftKeyStates.Lit;
                    m_highGain.KeyState = SoftKeyStates.Unlit;
                }
            }
        }
        #endregion

    }
}
