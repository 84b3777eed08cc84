using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.SpuriousEmission
{
	/// <summary>
	/// The digital video spurious emission setup panel's arguments: the view container that opens it,
	/// whose measurement the panel presets.
	/// </summary>
	partial class DigitalVideoSpurMeasSetupPanelInfo
	{
		/// <summary>
		/// Reads the view container from the first argument; with none, the container and measurement stay null.
		/// </summary>
		private void ExtractArgs(object[] args)
		{
			if (args == null || args.Length == 0)
			{
				return;
			}
			_viewContainer = args[0] as MeasurementViewContainer;
			if (_viewContainer != null)
			{
				_theMeas = _viewContainer.Measurement as MeasurementBase;
			}
		}
	}
}
