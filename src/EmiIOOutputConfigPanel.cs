/*
 * Extends the output configuration panel so that pressing the analog out key while it is disabled
 * posts an advisory message from the EMIReceiver resource set, using the resource manager the
 * constructor fetched.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements
{
	public class EmiIOOutputConfigPanel : OutputConfigPanelInfo
	{
		private ISAResourceManager m_resources;
		public EmiIOOutputConfigPanel(IDataDictionary data) : base(data)
		{
			ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = factory.GetResourceManager("EMIReceiver");
		}

		protected override void AddAnalogOutKey()
		{
			// The handler is attached after the base call, to whatever key m_analogOutBtn holds at
			// that point.
			base.AddAnalogOutKey();

			((ISoftKeyInfo)m_analogOutBtn).DisabledClick = new EventHandler((sender, e) =>
				{
					IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
					// If no message service is registered, the press is ignored.
					if (msgService != null)
					{
						msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
					}
				});
		}
	}
}
