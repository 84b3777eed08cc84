/*
 * Measurement bar for this measurement, inheriting all behavior from CommonMeasBar with fixed
 * flags.
 */
using System.Windows.Forms;

using Agilent.SA.Measurements;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.Toi
{
	/// <summary>
	/// Nothing is overridden; any change comes through the base constructor's flags.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	internal class ToiMeasBar : CommonMeasBar
	{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentMeas">Parent measurement instance</param>
        public ToiMeasBar(IMeasurement parentMeas) : base( parentMeas, false, false, false, false, true)
		{
		}
	}
}
