namespace Agilent.SA.GPSA
{
	/// <summary>
	/// Peak table amplitude and delta limit column: paints the text set through SetText,
	/// right-aligned, as the X column does.
	/// </summary>
	public class PkTableAmplColumn : PkTableFreqColumn
	{
	}
}
