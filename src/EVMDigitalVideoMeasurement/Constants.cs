namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	/// <summary>
	/// Physical constants of the DVB-T/H views: the speed of light (metres a second) that turns an echo's
	/// delay into a distance, and the OFDM elementary period (seconds) of each channel bandwidth, the
	/// width the impulse response's peak search blanks around a found peak.
	/// </summary>
	internal static class Constants
	{
		public const double speedOfLight = 299792458.0;
		public const double symbolDurationNonRU5MHz = 7.0 / 40.0 * 1e-6;
		public const double symbolDurationNonRU6MHz = 7.0 / 48.0 * 1e-6;
		public const double symbolDurationNonRU7MHz = 1.0 / 8.0 * 1e-6;
		public const double symbolDurationNonRU8MHz = 7.0 / 64.0 * 1e-6;
	}
}
