namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
	/// <summary>
	/// The columns of the peak table grid (PkTableDataGrid): the peak number, the X value, the Y value and, when the
	/// grid has more than three columns, the transmission group.
	/// </summary>
	public static class PeakTable
	{
		public enum ColIndex
		{
			PkNum,
			Column1_TimeOrDistance,
			Column2_dBm,
			Column3_TxGroup,
		}
	}
}
