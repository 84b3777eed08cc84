/*
 * Builds a measurement bandwidth panel with resolution bandwidth keys for the carrier, for close
 * and far offsets, and, when a key is given, for a second far offset. The constructor reads the
 * data dictionary keys, help IDs and title from its arguments, and the keys must be read before
 * InitializePanel looks the parameters up. The panel is built only when both "NumOfCarriers" and
 * "BtsClass" exist in _dataDictionary. The second far offset key is enabled only for setups that
 * GsmDefs.IsSingleCarrier does not report as single carrier. A change to either parameter, and
 * each activation, queues a refresh of the offset key labels and of that enabled state.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.MAC;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Orfs
{
    public partial class MeasBwPanelInfo : SoftPanelInfo
    {
        private IDataDictionary m_dataDictionary;
        /// <summary>
        /// These keys come from args[0] and name the numeric parameters that the buttons edit;
        /// m_carrierRbwAutoKey and m_far2OffsetRbwKey stay null unless exactly five keys are given.
        /// </summary>
        private string m_carrierRbwKey;
		private string m_carrierRbwAutoKey;
		private string m_closeOffsetRbwKey;
        private string m_farOffsetRbwKey;
        private string m_far2OffsetRbwKey;

        /// <summary>
        /// The buttons stay null when InitializePanel returns early; m_far2OffsetRbwButton also
        /// stays null when no far2 key is given.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_carrierRbwButton;
        private IActiveFunctionSoftKeyInfo m_closeOffsetRbwButton;
        private IActiveFunctionSoftKeyInfo m_farOffsetRbwButton;
        private IActiveFunctionSoftKeyInfo m_far2OffsetRbwButton;

        public MeasBwPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            m_dataDictionary = dic;
			// Expects args[0] to hold the data keys as string[], args[1] the help IDs as int[] and
			// args[2] the title; with three or fewer arguments, only ActiveContext is set.
			if (args.Length > 2)
			{
				if (args[0] != null)
				{
					var dataKeys = (string[])args[0];

					// Carrier, close and far keys are taken only when at least three keys are
					// given; otherwise they stay null.
					if (dataKeys.Length > 2)
					{
						m_carrierRbwKey = dataKeys[0];
						m_closeOffsetRbwKey = dataKeys[1];
						m_farOffsetRbwKey = dataKeys[2];
					}
					// Exactly five keys add the carrier auto key and the far2 key; three or four
					// keys leave both null and give a carrier key without Auto/Man and no far2
					// button.
					if (dataKeys.Length == 5)
					{
						m_carrierRbwAutoKey = dataKeys[3];
						m_far2OffsetRbwKey = dataKeys[4];
					}
					else
					{
						m_carrierRbwAutoKey = null;
						m_far2OffsetRbwKey = null;
					}
				}

				// Called after the keys are read because InitializePanel looks up its parameters
				// by those keys.
				InitializePanel();

				if (args[1] != null)
				{
					var helpIds = (int[])args[1];
					if (helpIds != null)
					{
						// Five help IDs need the far2 button, so the far2 data key must be given.
						// If InitializePanel returned early, the buttons are null and keep no help.
						if (helpIds.Length > 4)
						{
							HelpContext = helpIds[0];
							if (m_carrierRbwButton != null)
							{
								m_carrierRbwButton.HelpContext = helpIds[1];
								m_closeOffsetRbwButton.HelpContext = helpIds[2];
								m_farOffsetRbwButton.HelpContext = helpIds[3];
								m_far2OffsetRbwButton.HelpContext = helpIds[4];
							}
						}
						else if (helpIds.Length > 3)
						{
							HelpContext = helpIds[0];
							if (m_carrierRbwButton != null)
							{
								m_carrierRbwButton.HelpContext = helpIds[1];
								m_closeOffsetRbwButton.HelpContext = helpIds[2];
								m_farOffsetRbwButton.HelpContext = helpIds[3];
							}
						}
					}
				}

				// Title uses args[2].ToString(), so args[2] must not be null.
				Title = args[2].ToString();
			}

            ActiveContext = OnActiveContext;
        }

        #region Initialize Panel
        private void InitializePanel()
        {
            // only do this is PX case
            IIntParameter numOfCarriers = _dataDictionary.SafeGet("NumOfCarriers") as IIntParameter;
            IEnumParameter btsClass = _dataDictionary.SafeGet<IEnumParameter>("BtsClass");
            if (numOfCarriers == null || btsClass == null)
            {
                return;
            }

            m_carrierRbwButton = SoftKeyInfoFactory.CreateInstance(m_carrierRbwButton);
            m_closeOffsetRbwButton = SoftKeyInfoFactory.CreateInstance(m_closeOffsetRbwButton);
            m_farOffsetRbwButton = SoftKeyInfoFactory.CreateInstance(m_farOffsetRbwButton);

            // With an auto key, the carrier key gets an Auto/Man boolean part bound to that key's
            // boolean parameter; without one it edits only the numeric value.
            if (m_carrierRbwAutoKey != null)
            {
                m_carrierRbwButton.ButtonStyle = ActiveFunctionStyle.VAfmanBoolean;
                m_carrierRbwButton.Enabled = true;
                m_carrierRbwButton.KeyState = SoftKeyStates.Normal;
                m_carrierRbwButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.CarrierRbw);
                m_carrierRbwButton.Name = m_carrierRbwButton.ToString();
                m_carrierRbwButton.UserEnabled = false;
                m_carrierRbwButton.Visible = true;
                // The "as" cast leaves SelectedDataParameter null when the entry is not an
                // INumericParameter.
                m_carrierRbwButton.SelectedDataParameter = m_dataDictionary[m_carrierRbwKey] as INumericParameter;
                m_carrierRbwButton.BinaryVisible = true;
                m_carrierRbwButton.BinaryLeftText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Auto);
                m_carrierRbwButton.BinaryRightText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Man);
                m_carrierRbwButton.SelectedBooleanParameter = m_dataDictionary.SafeGet<IBooleanParameter>(m_carrierRbwAutoKey);
            }
            else
            {
                m_carrierRbwButton.ButtonStyle = ActiveFunctionStyle.Normal;
                m_carrierRbwButton.Enabled = true;
                m_carrierRbwButton.KeyState = SoftKeyStates.Normal;
                m_carrierRbwButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.CarrierRbw);
                m_carrierRbwButton.Name = m_carrierRbwButton.ToString();
                m_carrierRbwButton.UserEnabled = false;
                m_carrierRbwButton.Visible = true;
                m_carrierRbwButton.SelectedDataParameter = m_dataDictionary[m_carrierRbwKey] as INumericParameter;
            }
            
            // The close and far offset keys differ only in their first label (below and above 1800
            // kHz) and the parameter each one edits.
            m_closeOffsetRbwButton.ButtonStyle = ActiveFunctionStyle.Immediate;
            m_closeOffsetRbwButton.Enabled = true;
            m_closeOffsetRbwButton.KeyState = SoftKeyStates.Normal;
            m_closeOffsetRbwButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LessThan1800Khz);
            m_closeOffsetRbwButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.OffsetRbw);
            m_closeOffsetRbwButton.Name = m_closeOffsetRbwButton.ToString();
            m_closeOffsetRbwButton.UserEnabled = false;
            m_closeOffsetRbwButton.Visible = true;
            m_closeOffsetRbwButton.SelectedDataParameter = m_dataDictionary[m_closeOffsetRbwKey] as INumericParameter;

            m_farOffsetRbwButton.ButtonStyle = ActiveFunctionStyle.Immediate;
            m_farOffsetRbwButton.Enabled = true;
            m_farOffsetRbwButton.KeyState = SoftKeyStates.Normal;
            m_farOffsetRbwButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MoreThan1800Khz);
            m_farOffsetRbwButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.OffsetRbw);
            m_farOffsetRbwButton.Name = m_farOffsetRbwButton.ToString();
            m_farOffsetRbwButton.UserEnabled = false;
            m_farOffsetRbwButton.Visible = true;
            m_farOffsetRbwButton.SelectedDataParameter = m_dataDictionary[m_farOffsetRbwKey] as INumericParameter;

            Add(m_carrierRbwButton);
            Add(m_closeOffsetRbwButton);
            Add(m_farOffsetRbwButton);

            // The far2 button is created and added only when a fifth data key was given.
            if (m_far2OffsetRbwKey != null)
            {
                m_far2OffsetRbwButton = SoftKeyInfoFactory.CreateInstance(m_far2OffsetRbwButton);

                m_far2OffsetRbwButton.ButtonStyle = ActiveFunctionStyle.Immediate;
                // A single carrier setup, as judged by GsmDefs.IsSingleCarrier from the BTS class
                // and carrier count, disables this key; any other setup enables it.
                if (GsmDefs.IsSingleCarrier((GsmBtsClass)btsClass.Value, numOfCarriers.Value))
                {
                    m_far2OffsetRbwButton.Enabled = false;
                }
                else
                {
                    m_far2OffsetRbwButton.Enabled = true;
                }
                m_far2OffsetRbwButton.KeyState = SoftKeyStates.Normal;
                m_far2OffsetRbwButton.LabelText1 = ResourceCatalog.SoftpanelResources.MoreThan6000Khz;
                m_far2OffsetRbwButton.LabelText2 = ResourceCatalog.SoftpanelResources.IMOffsetRBW;
                m_far2OffsetRbwButton.Name = m_far2OffsetRbwButton.ToString();
                m_far2OffsetRbwButton.UserEnabled = true;
                m_far2OffsetRbwButton.Visible = true;
                m_far2OffsetRbwButton.SelectedDataParameter = m_dataDictionary[m_far2OffsetRbwKey] as INumericParameter;

                Add(m_far2OffsetRbwButton);
            }

            // Name is set only on the path that builds the buttons.
            Name = "MeasBwPanel";
        }
        #endregion

        #region Event Connect / Disconnect
        /// <summary>
        /// Both handlers are attached only when the parameter exists; DisconnectEvents removes them
        /// with the same lookups, so the two methods must stay matched.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IIntParameter numOfCarriers = _dataDictionary.SafeGet("NumOfCarriers") as IIntParameter;
            if (numOfCarriers != null)
            {
                numOfCarriers.AfterValueChanged += OnNumOfCarriersOrBtsClassChanged;
            }

            IEnumParameter btsClass = _dataDictionary.SafeGet<IEnumParameter>("BtsClass");
            if (btsClass != null)
            {
                btsClass.AfterValueChanged += OnNumOfCarriersOrBtsClassChanged;
            }
        }

        /// <summary>
        /// Looks the parameters up again and removes the same handler that ConnectEvents added.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IIntParameter numOfCarriers = _dataDictionary.SafeGet("NumOfCarriers") as IIntParameter;
            if (numOfCarriers != null)
            {
                numOfCarriers.AfterValueChanged -= OnNumOfCarriersOrBtsClassChanged;
            }

            IEnumParameter btsClass = _dataDictionary.SafeGet<IEnumParameter>("BtsClass");
            if (btsClass != null)
            {
                btsClass.AfterValueChanged -= OnNumOfCarriersOrBtsClassChanged;
            }
        }
        #endregion

        #region Event rising

        private void OnNumOfCarriersOrBtsClassChanged(object sender, EventArgs e)
        {
            // The update is queued through ParentControl and not run inline, so it happens after
            // the parameter change returns; the parameters are looked up again inside the queued
            // work.
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(() =>
                {
                    // only do this is PX case
                    IIntParameter numOfCarriers = _dataDictionary.SafeGet("NumOfCarriers") as IIntParameter;
                    IEnumParameter btsClass = _dataDictionary.SafeGet<IEnumParameter>("BtsClass");
                    if (numOfCarriers != null && btsClass != null)
                    {
                        // Both offset labels are set again to the 1800 kHz texts on each refresh.
                        m_closeOffsetRbwButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LessThan1800Khz);
                        m_farOffsetRbwButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MoreThan1800Khz);
                        // Without a far2 key there is no far2 button, so the refresh ends after
                        // the labels.
                        if (m_far2OffsetRbwButton == null)
                        {
                            return;
                        }
                        if (GsmDefs.IsSingleCarrier((GsmBtsClass)btsClass.Value, numOfCarriers.Value))
                        {
                            m_far2OffsetRbwButton.Enabled = false;
                        }
                        else
                        {
                            m_far2OffsetRbwButton.Enabled = true;
                        }
                    }
                }));
        }

        /// <summary>
        /// On a fresh entry the carrier RBW key becomes the active function. The offset keys are
        /// refreshed as on a carrier count or BTS class change, which may have come while the
        /// panel was hidden.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // When e is not an ActiveContextEventArgs, args is null and the active function is
            // left as it is.
            ActiveContextEventArgs args = e as ActiveContextEventArgs;
            if (args != null && args.IsPrevious == false)
            {
                ActiveFunction = m_carrierRbwButton;
            }
            // The refresh is queued on every activation, fresh or returning.
            OnNumOfCarriersOrBtsClassChanged(sender, e);
        }
        #endregion

    }
}
