/*
 * Bandwidth soft panel with two keys. The meters RBW key is bound to the "Resolution Band Width"
 * frequency and has an Auto/Man toggle bound to "RbwMode". The spectrum IF RBW key is bound to the
 * IF RBW parameter. The constructor builds both keys and makes the IF RBW key the active function.
 * ConnectEvents subscribes to EMC standard changes and runs the handler once at once, so the
 * Auto/Man toggle is shown only while a standard other than None is selected. DisconnectEvents
 * removes that subscription.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Measurements;
using Agilent.SA.Vsa;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
	public class BWPanelInfo : Application.SoftPanelInfo
	{
        /// <summary>
        /// Holds the dictionary passed to the constructor; only the IF RBW lookup uses it, while
        /// the other lookups go through _dataDictionary.
        /// </summary>
        private IDataDictionary  m_data;
        protected IActiveFunctionSoftKeyInfo m_metersRBW, m_IFRBW;

        public BWPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            HelpContext = 47506;
            m_data = data;
            InitializePanel();
        }

		private void InitializePanel()
		{
			// The field is still null here; passing it lets the factory's generic type be inferred
			// from the field's declared type.
			m_metersRBW = Application.SoftKeyInfoFactory.CreateInstance(m_metersRBW);
            m_IFRBW = Application.SoftKeyInfoFactory.CreateInstance(m_IFRBW);

            m_metersRBW.ButtonStyle = ActiveFunctionStyle.Undefined;
            m_metersRBW.SetMultilineLabels(SoftpanelResources.MetersRBW);
            m_metersRBW.BinaryLeftText   = SoftpanelResources.Auto;
            m_metersRBW.BinaryRightText  = SoftpanelResources.Man;

            m_metersRBW.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_metersRBW.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("RbwMode");
            // Positions 0 and 2 leave slot 1 empty between the two keys.
            m_metersRBW.Position = 0;
            m_metersRBW.HelpContext = (int)HelpTopics.Mc_ifmon_meters_rbw;

            m_IFRBW.ButtonStyle = ActiveFunctionStyle.Default;
            m_IFRBW.SetMultilineLabels(SoftpanelResources.SpectrumRBW);
            m_IFRBW.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>(NameStrings.IFRBW);
            m_IFRBW.Position = 2;
            m_IFRBW.HelpContext = (int)HelpTopics.Mc_ifmon_spec_rbw;
			// Add the soft key to the panels soft key list. Most likely in the
			// order that you will want to show them in the ui.
			Add(m_metersRBW);
            Add(m_IFRBW);
			// Define the panel name and title
			this.Name = "BWPanel";
			this.Title = SoftpanelResources.BandWidthTitle;
            // The IF RBW key becomes the active function when the panel opens.
            this.ActiveFunction = m_IFRBW;


		}
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Names.EmcStandard).AfterValueChanged += new EventHandler(OnEMCStandard_ValueChanged);
            // Calling the handler directly, with null event args, syncs toggle visibility with the
            // current standard before any change event fires.
            OnEMCStandard_ValueChanged(this, null);
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing a fresh delegate works because .NET delegates compare equal by target and
            // method.
            _dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Names.EmcStandard).AfterValueChanged -= new EventHandler(OnEMCStandard_ValueChanged);
        }

        private void OnEMCStandard_ValueChanged(object sender, EventArgs e)
        {
            EmcStandard emcStandard = (EmcStandard)_dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Names.EmcStandard).Value;
            // Example: EmcStandard.None hides the Auto/Man toggle, and any other standard shows
            // it.
            if (emcStandard != EmcStandard.None)
            {
                m_metersRBW.BinaryVisible = true;
            }
            else
            {
                m_metersRBW.BinaryVisible = false;
            }
        }
	}
}
