using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// SoftPanelInfo for the Source softkeys panel
    /// </summary>
	public class SourcePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">the data dictionary</param>
        /// <param name="args">the panel arguments</param>
		public SourcePanelInfo(IDataDictionary data, object[] args) 
            : base(data,args)
	    {
            Name        = "SourcePanelInfo";
            Title       = SoftpanelResources.Source;
            // This panel adds no keys of its own; only name, title and help context are set.
            HelpContext = 3551;
		}
    }
}
