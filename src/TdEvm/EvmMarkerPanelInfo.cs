using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.TdEvm
{
	/// <summary>
	/// For marker, need to override that "All" was sending to instrument 
	/// becuase ScpiCommand was created with phraseoverride
	/// </summary>
	public class EvmMarkerPanelInfo : MarkerPanelInfo
	{
		/// <summary>
		/// The base receives the static myArg table, not the caller's args, which are ignored.
		/// </summary>
		public EvmMarkerPanelInfo( IDataDictionary data, object[] args ) : base( data, myArg ) { }
		/// <summary>
		/// Help IDs per marker panel button, in the order given by the trailing comments; Select
		/// repeats the same ID.
		/// </summary>
		static int[] MarkerPanelHelpID = {   26903,	//TabButton
											26905,   //Select
											26905,
											26905,
											26911,   //ToMaximum
											26912    //ToMinimum
										 };	

		static int[] PropertiesPanelHelpID = {	26907    //Marker On-Off
												};

		/// <summary>
		/// Index 0 is the panel button; the -1 entries for markers 1 to 12 mark them as not
		/// present.
		/// </summary>
		static int[] SelectMarkerPanelHelpID = {26904    // Id for button
												, -1   // 1	- not present
		  , -1   // 2	- not present
		  , -1   // 3	- not present
		  , -1   // 4	- not present
		  , -1   // 5	- not present
		  , -1   // 6	- not present
		  , -1   // 7	- not present
		  , -1   // 8	- not present
		  , -1   // 9	- not present
		  , -1   // 10	- not present
		  , -1   // 11	- not present
		  , -1   // 12	- not present
		 };

		static int[] RelativeToPanelHelpID = {26909    // Id for button
												, -1   // 1	- not present
		  , -1   // 2	- not present
		  , -1   // 3	- not present
		  , -1   // 4	- not present
		  , -1   // 5	- not present
		  , -1   // 6	- not present
		  , -1   // 7	- not present
		  , -1   // 8	- not present
		  , -1   // 9	- not present
		  , -1   // 10	- not present
		  , -1   // 11	- not present
		  , -1   // 12	- not present
		 };

		static private Type MarkerTracePanel = typeof( Agilent.SA.Measurements.TdEvm.MarkerTracePanelInfo );
		/// <summary>
		/// Every array read here must be declared above this field, because static initializers run
		/// in text order and an array declared later would still be null.
		/// </summary>
		static object[] myArg = { MarkerPanelHelpID, PropertiesPanelHelpID, SelectMarkerPanelHelpID, RelativeToPanelHelpID, MarkerTracePanel };
	}
}
