/*
 * Y-unit branch menu whose enum parameter is looked up for the active trace each time it is read.
 * The menu therefore always reflects the trace currently active.
 */
using System.Resources;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Measurements.VSA;

namespace Agilent.SA.UI.VSA.Common
{
    /// <summary>
    /// Y-Unit menu panel
    /// </summary>
    internal class YUnitOneOfNMenuPanelInfo : TraceDependentOneOfNMenuPanelInfo
    {
        public YUnitOneOfNMenuPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            HelpContext = 25763;
        }

        protected override IParameter OneOfNParameter
        {
            get
            {
                return MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YUnit, ActiveTrcInx);
            }
        }
    }
}
