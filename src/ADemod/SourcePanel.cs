/*
 * Defines a source soft panel that sets only its name, title and help context and adds no keys of
 * its own.
 */
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Controls;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

using Syncfusion.Windows.Forms.Tools;

using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.ADemod
{
	internal class SourcePanel : SoftPanelInfo
	{
		public SourcePanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			Name = "SourcePanel";
			Title = SoftpanelResources.SourceTitle;
			HelpContext = 27203;
		}
	}
}
