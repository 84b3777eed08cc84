using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application;

using Agilent.SA.Application.ResourceCatalog;

using AppCommonEnumLib = Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements.Acpr
{
	/// <summary>
	/// Create the Selct Trace submenu. It extends the base panel info - SoftPanelInfo, which
	/// is an abstract class for creating panel infos.
	/// </summary>
	class SelectTracePanelInfo : SelectTracePanelInfoBase
	{
	    /// <summary>
	    /// The trace keys come from the base class, and this constructor binds them to the selected
	    /// trace parameter.
	    /// </summary>
	    public SelectTracePanelInfo(IDataDictionary dic)
			: base(dic)
		{
			// bind the properties for the last selected parameter
            Keysight.SA.Data.IIntParameter selectedTrace = _dataDictionary.SafeGet(AcprNameStrings.SelectedTrace) as Keysight.SA.Data.IIntParameter;
            // If the parameter is missing or not an int parameter, the buttons stay unbound and do
            // not track the selection.
            if (selectedTrace != null)
			    ButtonCollection.BindParameter = selectedTrace;

            HelpContext = 7046;
            Trace1.HelpContext = 7046;
            Trace2.HelpContext = 7046;
            Trace3.HelpContext = 7046;
        }

	}
}
