/*
 * Adapts the RF input setup panel in two ways. Pressing the RF coupling or input port key while it
 * is disabled posts an advisory message from the EMIReceiver resource set. On UXA instruments, the
 * RF preselector key is enabled and shown.
 */
using System;
using Agilent.SA.InstInterfaces;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.Measurements
{
	public class EmiRFIOPanel : IoRfSetupPanelInfo
	{
		private ISAResourceManager m_resources;
		public EmiRFIOPanel(IDataDictionary data) : base(data)
		{
			ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = factory.GetResourceManager("EMIReceiver");
			
			((ISoftKeyInfo)m_rfCoupling).DisabledClick = new EventHandler(OnButton_DisabledClick);
			((ISoftKeyInfo)m_rfInputPortBtn).DisabledClick = new EventHandler(OnButton_DisabledClick);

            // On other product families, the preselector key keeps whatever state the base panel
            // gave it.
            if(LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.UXA)
            {
                m_RFPreselectorButton.Enabled = true;
                m_RFPreselectorButton.Visible = true;
            }
			
		}

		private void OnButton_DisabledClick(object sender, EventArgs e)
		{
			IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
			// If no message service is registered, the press is ignored.
			if (msgService != null)
			{
				msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
			}
		}
	}
}
