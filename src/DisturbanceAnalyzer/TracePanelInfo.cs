using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Panel shell for trace settings; it only sets its name, title and help, and binds no keys of
    /// its own.
    /// </summary>
    public class TracePanelInfo : SoftPanelInfo
    {
        public TracePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            //needed for layout
            Name = "TracePanel";
            Title = SoftpanelResources.TraceTitle;
            HelpContext = 47096;

            //dont need anything further, data bindings handled by the trace panel itself
        }

    }
}
