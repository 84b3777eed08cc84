/*
 * Defines an APD peak search soft panel that sets only its title and help context and adds no keys
 * of its own.
 */
namespace Agilent.SA.Measurements.Apd
{
    using System.Windows.Forms;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;

	/// <summary>
	/// PeakSearchPanelInfo
	/// </summary>
	public class PeakSearchPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// APD PeakSearchPanelInfo constructor
		/// </summary>
		/// <param name="data"></param>
        public PeakSearchPanelInfo(IDataDictionary data) : base(data)
		{
			this.Title = SoftpanelResources.PeakSearch;
			this.HelpContext = 48109;
		}
	}
}
