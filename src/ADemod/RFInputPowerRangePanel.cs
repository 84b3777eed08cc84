/*
 * Specialises the RF input power range panel for this measurement by replacing how its
 * peak-to-average key is built.
 */
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Controls;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Measurements;

using Keysight.SA.Data;

using Syncfusion.Windows.Forms.Tools;

using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.ADemod
{
	internal class RFInputPowerRangePanel : RFInputPowerRangePanelInfo
	{
		public RFInputPowerRangePanel(IDataDictionary dic, object[] args) : base(dic, args) { }

		/// <summary>
		/// Binds the key to the "Peak To Mean Ratio For Standard" amplitude parameter at position 5
		/// and turns on both Enabled and UserEnabled. It only creates and configures the key;
		/// adding it to the panel is not done here.
		/// </summary>
		protected override void CreateAndInitPeakToAvg()
		{
			_peakToAverage = SoftKeyInfoFactory.CreateInstance(_peakToAverage);
			_peakToAverage.SetMultilineLabels(SoftpanelResources.PeakToAverageRatio);
			_peakToAverage.Name = "_peakToAverage";
			_peakToAverage.Position = 5;
			_peakToAverage.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
			_peakToAverage.UserEnabled = true;
			_peakToAverage.Enabled = true;
		}
	}
}
