/*
 * Builds the Rho display panel from the base display panel's keys and gives the panel its own help
 * context id; the Rho view panel opens it through its display branch.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Display;
using Agilent.SA.Measurements.Spectrum;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// Info for creating display panel.
    /// </summary>
    internal class RhoCdma2kDisplayPanelInfo : DisplayPanelInfo
    {
        public RhoCdma2kDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer theMeasView)
            : base(data, theMeasView)
        {
        }

        protected override void AddKeys()
        {
            // The base keys are added first, so the help id set next replaces any id the base may
            // assign.
            base.AddKeys();

               this.HelpContext = 26348;
        }
    }
}
