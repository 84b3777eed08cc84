using Agilent.SA.Application;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    //Since OneOfNMenuPanelInfo is a BaseUiPart and not the parent of the BaseUiPart hierarchyso SkipLogging will not be propagated
    //to ThreeButtonsMenuInfo's parent ButtonsMenu - even though ButtonsMenu sets the virtual SkipLoggingSetter to true
    //typically skipping logging is handled in the panels behind the panel rather than on the panel itself
    //Derivation necessary to allow it to remain "skipped" even though it is set here
    internal class RbOneOfNMenuPanelInfo : OneOfNMenuPanelInfo
    {
        /// <summary>
        /// Sets SkipLogging on this instance so the menu panel stays skipped, since the flag set by
        /// ButtonsMenu does not reach it through the BaseUiPart hierarchy.
        /// </summary>
        public RbOneOfNMenuPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            SkipLogging = true;
        }
    }
}
