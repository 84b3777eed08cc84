/*
 * Shows averaging or hold progress as a percentage in the measurement bar. The progress parameter
 * is fetched from the data dictionary during data-object setup and formatted into the first cell
 * whenever counts are drawn. The average counter, number and state parameters are removed from the
 * event connections the base set up, so their changes no longer reach this bar.
 */
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Core.SCPI;
using Agilent.SA.CoreUtils.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Vsa.MsrCevm;


namespace Agilent.SA.Measurements.MsrCevm
{
	/// <summary>
	/// The meas bar for the MsrCevm measurement
	/// </summary>
	[DesignerCategory("")]
	internal class MsrCevmMeasBar : MsrMeasBar
	{
		IDoubleParameter _progressPercentage;

		public MsrCevmMeasBar(IMeasurement meas)
			: base(meas)
		{

		}

		protected override void InitializeDataObject()
		{
			base.InitializeDataObject();
			_progressPercentage = DataDictionary.SafeGet<IDoubleParameter>("ProgressPercentage");
		}

		protected override void InitializeCells()
		{
			base.InitializeCells();
			DrawCounts();
		}

		public override void InitializeValueChangedEvents(EventConnectionManager eventConnectionManager)
		{
			// remove extra automatic counter
			base.InitializeValueChangedEvents(eventConnectionManager);
			eventConnectionManager.Remove(DataDictionary.SafeGet<IIntParameter>("Average Counter"));
			eventConnectionManager.Remove(DataDictionary.SafeGet<IIntParameter>("Average Number"));
			eventConnectionManager.Remove(DataDictionary.SafeGet<IBooleanParameter>("Average State"));

		}

		public override void DrawCounts()
		{
			// FormattedValue is read through IParameter so the text uses the parameter's own
			// formatting; this needs InitializeDataObject to have stored the parameter first.
			CellF1 = "Avg|Hold: " + (_progressPercentage as IParameter).FormattedValue;
		}
	}
}
