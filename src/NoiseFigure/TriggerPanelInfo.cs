/*
 * Builds the trigger softpanel, which adds no keys and only sets its name, title and help topic.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Infrastructure;

namespace Agilent.SA.Measurements.NoiseFigure
{
	using Agilent.SA.Infrastructure;

	// top level softkeys
	[PublicAPI]
	public class TriggerPanelInfo : SoftPanelInfo
	{
		public TriggerPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dd)
			: base(dd)
		{
			this.Name = "Trigger";
			this.Title = SoftpanelResources.TriggerTitle;
			this.HelpContext = (int)EnumHelpFileID.trigger_Task;
		}
	}
}
