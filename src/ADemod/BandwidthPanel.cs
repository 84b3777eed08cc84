/*
 * Builds the bandwidth soft panel for the ADemod measurement. The constructor creates three
 * active-function soft keys, binds each to a parameter looked up by name in the data dictionary,
 * and adds them at positions 0 to 2. The RF and AF resolution bandwidth keys pair a value with an
 * auto boolean shown as an Auto/Man toggle, while the channel bandwidth key binds only a value.
 * All wiring happens once in the constructor, and the panel keeps no other state.
 */
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
	internal class BandwidthPanel : Agilent.SA.Application.SoftPanelInfo
	{
        // soft keys
		protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_rfResBW;
        protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_channelBW;
        protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_afResBW;

        /* constructor *******************************************************/
        public BandwidthPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {

            Name = "BandwidthPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BWTitle;
            this.HelpContext = 27136;

            // RF Res BW softkey
            m_rfResBW = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_rfResBW);
            // Binary style pairs the numeric value with the auto boolean bound below, and the two
            // sides are labelled with the Auto and Man resource texts.
            m_rfResBW.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Binary;
            m_rfResBW.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RFResBW);
            // The as casts leave a binding null rather than throwing if a key is missing or holds
            // another parameter type.
            m_rfResBW.SelectedDataParameter = data["Resolution Band Width"] as IParameter;
            m_rfResBW.SelectedBooleanParameter = data["Resolution Bandwidth Auto"] as IBooleanParameter;
            m_rfResBW.BinaryLeftText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Auto;
            m_rfResBW.BinaryRightText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Man;
            m_rfResBW.HelpContext = 27137;
            m_rfResBW.Position = 0;
            this.Add(m_rfResBW);

            // set this as default softkey
            this.ActiveFunction = m_rfResBW;

            // Channel BW softkey
            m_channelBW = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_channelBW);
            // Combo style with a supplemental label; unlike the two resolution keys this one has
            // no auto boolean, so only the value is bound.
            m_channelBW.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Combo;
            m_channelBW.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ChannelBW);
            m_channelBW.SetMultilineSupplemental(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.DemodSupp);
            m_channelBW.SelectedDataParameter = data["ChannelBW"] as IParameter;
            m_channelBW.HelpContext = 27138;
            m_channelBW.Position = 1;
            this.Add(m_channelBW);

            // AF Res BW softkey
            m_afResBW = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_afResBW);
            // Mirrors the RF resolution key, but binds the AFResBW value and AFResBWAuto boolean
            // instead.
            m_afResBW.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Binary;
            m_afResBW.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AFResBW);
            m_afResBW.SelectedDataParameter = data["AFResBW"] as IParameter;
            m_afResBW.SelectedBooleanParameter = data["AFResBWAuto"] as IBooleanParameter;
            m_afResBW.BinaryLeftText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Auto;
            m_afResBW.BinaryRightText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Man;
            m_afResBW.HelpContext = 27139;
            m_afResBW.Position = 2;
            this.Add(m_afResBW);

        }
	}
}
