/*
 * Builds the harmonics Meas Setup key panel on top of its base panel. It adds two average-mode
 * choices after the base keys are built, and it wires the Meas Preset key to a handler taken from
 * the shared data dictionary for as long as events are connected.
 */
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.Harmonics
{
    /// <summary>
    /// Meas Setup panel of the harmonics measurement: the averaging modes, and Meas Preset runs the
    /// measurement's preset.
    /// </summary>
    internal class MeasSetupPanel : MeasSetupPanelAuto
    {
        public MeasSetupPanel(IDataDictionary data) : this(data, new object[] { })
        {
        }

        public MeasSetupPanel(IDataDictionary data, object[] args) : base(data, args)
        {
        }

        protected override void CreateKeys(object[] args)
        {
            base.CreateKeys(args);
            // This runs after base.CreateKeys, so the elements go onto the key the base has set
            // up: Exp selects averaging and Repeat selects single.
            _AverageMode.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Averaging);
            _AverageMode.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Single);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // If the "MeasPreset" entry is not an EventHandler, the as cast yields null and
            // nothing is subscribed.
            _MeasPreset.Click += _dataDictionary["MeasPreset"] as EventHandler;
        }

        protected override void DisconnectEvents()
        {
            // The same dictionary handler is removed before the base disconnects its own events,
            // which is ConnectEvents in reverse order.
            _MeasPreset.Click -= _dataDictionary["MeasPreset"] as EventHandler;
            base.DisconnectEvents();
        }
    }
}
