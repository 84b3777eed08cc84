using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System;

namespace Agilent.SA.Measurements.Toi
{
	/// <summary>
	/// Summary description for MeasSetupPanel.
	/// </summary>
	internal class MeasSetupPanel : MeasSetupPanelAuto
	{
		/// <summary>
		/// With no arguments, the empty argument array is passed to the base.
		/// </summary>
		public MeasSetupPanel(IDataDictionary data): this(data, new object[] {})
		{
		}
		public MeasSetupPanel(IDataDictionary data, object[] args) : base( data, args)
		{
		}

        /// <summary>
        /// The set of items that live in the pullout menu from the top left corner...
        /// </summary>
        protected override void CreateKeys(object[] args)
        {
            base.CreateKeys(args);
            // Adds the Exp and Repeat averaging choices, mapped to Averaging and Single.
            this._AverageMode.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Averaging);
            this._AverageMode.AddElement("Repeat",  ExpRepeatParameter.ExpRepeat.Single);
        }

        protected override void ConnectEvents()
        {		
            base.ConnectEvents();

            // Do any local events after the base...
            EventHandler askTOI = _dataDictionary["MeasPreset"] as EventHandler;
            // The handler stored under "MeasPreset" runs when MeasPreset is clicked. If that entry
            // is not an EventHandler, nothing is added.
            this._MeasPreset.Click += askTOI;
            
        }

        protected override void DisconnectEvents()
        {
            // Do any local disconnets before the base...
            EventHandler askTOI = _dataDictionary["MeasPreset"] as EventHandler;
            // The same entry is looked up again, so the handler that was added is the one removed.
            this._MeasPreset.Click -= askTOI;
            base.DisconnectEvents();
        }
    }
}
