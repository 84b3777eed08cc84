/*
 * Builds a trigger-source panel of six branch softkeys, each carrying one TriggerSource value in
 * ButtonData and opening its own sub-panel. The buttons form a one-of-N group bound to the
 * "TriggerSource" dictionary parameter, and a hashtable maps each value back to its button. While
 * connected, changes to the trigger source and to the baseband signal input are marshalled to the
 * ParentControl thread. There the matching key is marked pressed, and the auxiliary-channel key is
 * grayed while the input is IQ. The buttons must be created before the mapping is built.
 */
using System;
using System.Collections;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System.Reflection;
using Enum=System.Enum;
namespace Agilent.SA.Measurements
{
	public class BbiqTriggerPanelInfo : SoftPanelInfo
	{
		public static readonly string ResourceFileName = "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.BbiqTriggerPanelInfo";

		// Buttons

		protected Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_iqMagButton;
		protected Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_iDemodButton;
		protected Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_qDemodButton;
		protected Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_iInputButton;
		protected Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_qInputButton;
		protected Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_aiqMagButton;

		protected Agilent.SA.Application.OneOfNInfoList m_oneOfNList;

		protected Hashtable m_enumToKey;

		protected Keysight.SA.Data.IEnumParameter m_triggerSource;

		public BbiqTriggerPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic) : base(dic)
		{
			// Must run before InitializeEnumMapping, which stores these button references;
			// reversed, every map entry would be null.
			InitializeComponent();

			InitializeEnumMapping();
		}

		private void InitializeComponent()
		{
			m_triggerSource = _dataDictionary["TriggerSource"] as Keysight.SA.Data.IEnumParameter;

			ResourceManager res = new ResourceManager(ResourceFileName, Assembly.GetExecutingAssembly());

			m_iqMagButton      = SoftKeyInfoFactory.CreateInstance(m_iqMagButton) as IOneOfNSelectionBranchSoftKeyInfo;
			m_iDemodButton     = SoftKeyInfoFactory.CreateInstance(m_iDemodButton) as IOneOfNSelectionBranchSoftKeyInfo;
			m_qDemodButton     = SoftKeyInfoFactory.CreateInstance(m_qDemodButton) as IOneOfNSelectionBranchSoftKeyInfo;
			m_iInputButton     = SoftKeyInfoFactory.CreateInstance(m_iInputButton) as IOneOfNSelectionBranchSoftKeyInfo;
			m_qInputButton     = SoftKeyInfoFactory.CreateInstance(m_qInputButton) as IOneOfNSelectionBranchSoftKeyInfo;
			m_aiqMagButton     = SoftKeyInfoFactory.CreateInstance(m_aiqMagButton) as IOneOfNSelectionBranchSoftKeyInfo;     
			
			#region m_iqMagButton
			m_iqMagButton.ButtonStyle = BranchStyle.PagedBranch;
			m_iqMagButton.Enabled = true;
			m_iqMagButton.HelpContext = 29952;
			m_iqMagButton.KeyState = SoftKeyStates.None;
			m_iqMagButton.Name = "m_iqMagButton";
			m_iqMagButton.LabelText1 = res.GetString("IQMag");
			m_iqMagButton.Position = 0;
			m_iqMagButton.UserEnabled = false;
			m_iqMagButton.Visible = true;
			m_iqMagButton.ButtonData = TriggerSource.IFMagnitude;
			SoftPanelActivationInfo spAiqMag = new SoftPanelActivationInfo(typeof(BbiqTriggerIQMagPanelInfo));
			m_iqMagButton.BranchContext = spAiqMag;
			#endregion

			#region m_iDemodButton
			m_iDemodButton.ButtonStyle = BranchStyle.CascadedBranch;
			m_iDemodButton.Enabled = true;
			m_iDemodButton.HelpContext = 29956;
			m_iDemodButton.KeyState = SoftKeyStates.None;
			m_iDemodButton.Name = "m_iDemodButton";
			m_iDemodButton.LabelText1 = res.GetString("I");
			m_iDemodButton.SupplementalText = res.GetString("Demodulated");
			m_iDemodButton.Position = 1;
			m_iDemodButton.UserEnabled = false;
			m_iDemodButton.Visible = true;
			m_iDemodButton.ButtonData = TriggerSource.IFDemodulated;
			SoftPanelActivationInfo spIDemod = new SoftPanelActivationInfo(typeof(BbiqTriggerIDemodPanelInfo));
			m_iDemodButton.BranchContext = spIDemod;
			#endregion

			#region m_qDemodButton
			m_qDemodButton.ButtonStyle = BranchStyle.CascadedBranch;
			m_qDemodButton.Enabled = true;
			m_qDemodButton.HelpContext = 29987;
			m_qDemodButton.KeyState = SoftKeyStates.None;
			m_qDemodButton.Name = "m_qDemodButton";
			m_qDemodButton.LabelText1 = res.GetString("Q");
			m_qDemodButton.SupplementalText = res.GetString("Demodulated");
			m_qDemodButton.Position = 2;
			m_qDemodButton.UserEnabled = false;
			m_qDemodButton.Visible = true;
			m_qDemodButton.ButtonData = TriggerSource.RFEnvelope;
			SoftPanelActivationInfo spQDemod = new SoftPanelActivationInfo(typeof(BbiqTriggerQDemodPanelInfo));
			m_qDemodButton.BranchContext = spQDemod;
			#endregion

			#region m_iInputButton
			m_iInputButton.ButtonStyle = BranchStyle.PagedBranch;
			m_iInputButton.Enabled = true;
			m_iInputButton.HelpContext = 29963;
			m_iInputButton.KeyState = SoftKeyStates.None;
			m_iInputButton.Name = "m_iInputButton";
			m_iInputButton.LabelText1 = res.GetString("InputI");
			m_iInputButton.Position = 3;
			m_iInputButton.UserEnabled = false;
			m_iInputButton.Visible = true;
			m_iInputButton.ButtonData = TriggerSource.InputI;
			SoftPanelActivationInfo spIInputAuto = new SoftPanelActivationInfo(typeof(BbiqTriggerIInputPanelInfo));
			m_iInputButton.BranchContext = spIInputAuto;
			#endregion

			#region m_qInputButton
			m_qInputButton.ButtonStyle = BranchStyle.PagedBranch;
			m_qInputButton.Enabled = true;
			m_qInputButton.HelpContext = 29967;
			m_qInputButton.KeyState = SoftKeyStates.None;
			m_qInputButton.Name = "m_qInputButton";
			m_qInputButton.LabelText1 = res.GetString("InputQ");
			m_qInputButton.Position = 4;
			m_qInputButton.UserEnabled = false;
			m_qInputButton.Visible = true;
			m_qInputButton.ButtonData = TriggerSource.InputQ;
			SoftPanelActivationInfo spQInputAuto = new SoftPanelActivationInfo(typeof(BbiqTriggerQInputPanelInfo));
			m_qInputButton.BranchContext = spQInputAuto;
			#endregion

			#region m_aiqMagButton
			m_aiqMagButton.ButtonStyle = BranchStyle.PagedBranch;
			m_aiqMagButton.Enabled = (IoUtils.BbiqSignalInputValue != BbiqSignalInput.IQ);
			m_aiqMagButton.HelpContext = 29971;
			m_aiqMagButton.KeyState = SoftKeyStates.None;
			m_aiqMagButton.Name = "m_aiqMagButton";
			m_aiqMagButton.LabelText1 = res.GetString("AuxChannel");
			m_aiqMagButton.LabelText2 = res.GetString("CenterFreq");
			m_aiqMagButton.Position = 5;
			m_aiqMagButton.UserEnabled = false;
			m_aiqMagButton.Visible = true;
			m_aiqMagButton.ButtonData = TriggerSource.AuxiliaryChannel;
			SoftPanelActivationInfo spAiqMagAuto = new SoftPanelActivationInfo(typeof(BbiqTriggerAuxIQMagPanelInfo));
			m_aiqMagButton.BranchContext = spAiqMagAuto;
			#endregion
            
			Add(m_iqMagButton);
			Add(m_iDemodButton);
			Add(m_qDemodButton);
			Add(m_iInputButton);
			Add(m_qInputButton);
			Add(m_aiqMagButton);

			m_oneOfNList = new OneOfNInfoList(
				new IOneOfNSelectionInfo[]{
											  m_iqMagButton,
											  m_iDemodButton, 
											  m_qDemodButton,
											  m_iInputButton,
											  m_qInputButton,
											  m_aiqMagButton
										  });
			m_oneOfNList.BindParameter = m_triggerSource;
			OneOfNInfoListCollection.Add(m_oneOfNList);

			#region Panel
			HelpContext = 29986; 
			Title = "I/Q Setup";
			#endregion
			
		}
        /// <summary>
        /// Map each trigger source value to its softkey
        /// </summary>
        private void InitializeEnumMapping()
        {
            m_enumToKey = new Hashtable();
            m_enumToKey[TriggerSource.IFMagnitude] = m_iqMagButton;
            m_enumToKey[TriggerSource.IFDemodulated] = m_iDemodButton;
            m_enumToKey[TriggerSource.RFEnvelope] = m_qDemodButton;
            m_enumToKey[TriggerSource.InputI] = m_iInputButton;
            m_enumToKey[TriggerSource.InputQ] = m_qInputButton;
            m_enumToKey[TriggerSource.AuxiliaryChannel] = m_aiqMagButton;

        }

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
            if (m_triggerSource != null)
                m_triggerSource.AfterValueChanged += OnSourceChanged;

		    // Called directly with null arguments so the pressed key matches the current source
		    // before any change event arrives.
		    OnSourceChanged(this, null);	// Update GUI from initial source value.
			IoUtils.BbiqSignalInput.AfterValueChanged += OnBbiqInputChanged;
		    OnBbiqInputChanged(this, null);	// Update GUI from initial input value.
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
            if (m_triggerSource != null)
                m_triggerSource.AfterValueChanged -= OnSourceChanged;
			// The input parameter is reached through static IoUtils, so it must be unsubscribed
			// here or it would keep calling into a disconnected panel.
			IoUtils.BbiqSignalInput.AfterValueChanged -= OnBbiqInputChanged;
		}

		/// <summary>
		/// This is called when the trigger source value changes.
		/// </summary>
		protected void OnSourceChanged(object sender, EventArgs e)
		{
			// Invoke before doing any work
			Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(ParentControl, delegate
			{
				if(m_triggerSource != null)
				{
				    TriggerSource triggerMode = (TriggerSource) m_triggerSource.Value;
				    // A value with no mapped button yields null from the Hashtable, and the early
				    // return leaves all key states as they are.
				    object key = m_enumToKey[triggerMode];
				    if (key == null)
				        return;

				    UpdateSelection(key, null);
				}
			}
			); 

		}

        private void UpdateSelection(object sender, EventArgs args)
        {
            // Set the current Source key as pressed, all the other as not pressed
            SoftKey senderKey = sender as SoftKey;
            // Only a SoftKey instance can be matched against the group; anything else leaves key
            // states untouched.
            if (senderKey == null)
                return;

            for (int i = 0; i < m_oneOfNList.Count; i++)
            {
                if (m_oneOfNList[i] != null)
                {
                    SoftKey aKey = m_oneOfNList[i] as SoftKey;
                    // Reference comparison: the entry identical to sender becomes Pressed and
                    // every other entry is reset to None, so one key in the group shows as
                    // pressed.
                    if (aKey == senderKey)
                    {
                        aKey.KeyState = SoftKeyStates.Pressed;
                    }
                    else
                    {
                        aKey.KeyState = SoftKeyStates.None;
                    }
                }
            }
        }
		protected void OnBbiqInputChanged(object sender, EventArgs e)
		{
			// Invoke before doing any work
			Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(ParentControl, delegate
			{
				// Same rule as the initial state set in InitializeComponent: the auxiliary-channel
				// key is grayed only while the baseband input is IQ.
				m_aiqMagButton.Enabled = (IoUtils.BbiqSignalInputValue != BbiqSignalInput.IQ);
			}
			); 
		}
	}
}
