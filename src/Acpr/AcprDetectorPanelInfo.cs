/*
 * Configures the detector softkey panel for the ACP measurement. It binds the panel to the
 * "Detector" and "Detector Auto" parameters and routes clicks on disabled detector keys to a
 * settings-conflict error. It also listens for changes to the ACP measurement method and disables
 * the Normal, Sample and Negative Peak keys while Fast ACP is selected.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using SR = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using Rsc = Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.Types;
using Agilent.SA.MAC;

namespace Agilent.SA.Measurements.Acpr
{
	internal class AcprDetectorPanelInfo : DetectorPanelInfo
	{
		public AcprDetectorPanelInfo(IDataDictionary dic) : base (dic)
		{
			BindParameter("Detector", "Detector Auto");
			BindHelpContext(7008, 7009, -1, -1, -1);
			this.HelpContext = 7052;
			// One handler is shared by all six detector keys, so clicking any of them while it is
			// disabled posts the same error.
			EventHandler clickEvent = new EventHandler(this.OnDisabledClick);
			this._auto.DisabledClick =clickEvent;
			this._normal.DisabledClick = clickEvent;
			this._average.DisabledClick = clickEvent;
			this._peak.DisabledClick = clickEvent;
			this._sample.DisabledClick = clickEvent;
			this._negPeak.DisabledClick = clickEvent;
			IEnumParameter methodParam = dic.SafeGet<IEnumParameter>("AcpMeasurementMethod");
			AddEventInfo(methodParam, new EventHandler(this.OnMeasurementMethodChanged), "AfterValueChanged", true);
			
			// These keys are marked user-enabled here, while their actual Enabled state is driven
			// by OnMeasurementMethodChanged.
			NormalKeyInfo.UserEnabled = true;
			SampleKeyInfo.UserEnabled = true;
			NegPeakKeyInfo.UserEnabled = true;			 
		}
		private void OnDisabledClick(object sender, EventArgs e)
		{
			IMessageService mSvc = InstrumentServiceProvider.GetService<IMessageService>();
			mSvc.PostErrorMsg((Keysight.Ccl.Api.ScpiStatusNumber.Settings_conflict), (Rsc.CommonResources.IncompatibleSettings));
		}

		private void OnMeasurementMethodChanged(object sender, EventArgs e)
		{
			IEnumParameter methodParam = _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod");
			// FastAcp disables the three keys and every other method re-enables them; the Auto,
			// Average and Peak keys are never touched here.
			if (((AclrEnum.MeasurementMethod)methodParam.Value) == AclrEnum.MeasurementMethod.FastAcp)
			{
				NormalKeyInfo.Enabled = false;
				SampleKeyInfo.Enabled = false;
				NegPeakKeyInfo.Enabled = false;
			} else {
				NormalKeyInfo.Enabled = true;
				SampleKeyInfo.Enabled = true;
				NegPeakKeyInfo.Enabled = true;
			}
		}
	}
}
