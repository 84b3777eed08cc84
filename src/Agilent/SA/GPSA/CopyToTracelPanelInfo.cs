/*
 * Makes the trace-choice panel's Trace 1 key follow the spectrogram result state. The key is
 * disabled while that boolean is true and enabled otherwise. The state is applied once at
 * construction and again after each value change while events are connected.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System;

namespace Agilent.SA.GPSA
{
	class CopyToTracelPanelInfo : WhichTracePanelInfo
	{
		IBooleanParameter _spectrogram = null;

		public CopyToTracelPanelInfo(IDataDictionary data, string title, int[] helpids, bool[] enabledstates, IEnumParameter binding)
			: base(data, title, helpids, enabledstates, binding)
		{
			// Trace 1 is user-enabled.
			Trace1Key.UserEnabled = true;
            _spectrogram = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");
			// This runs after the base constructor has applied its enabled-state array, so the
			// spectrogram state takes the final say over Trace 1's Enabled. It needs _spectrogram
			// to be assigned first.
			UpdateTraceKey();
		}

		protected override void ConnectEvents()
		{
			_spectrogram.AfterValueChanged += OnSpectrogramViewChanged;
			base.ConnectEvents();
		}

		protected override void DisconnectEvents()
		{
			_spectrogram.AfterValueChanged -= OnSpectrogramViewChanged;
			base.DisconnectEvents();
		}

		private void OnSpectrogramViewChanged(object sender, EventArgs e)
		{
			UpdateTraceKey();
		}

		private void UpdateTraceKey()
		{
			if (!_spectrogram.Value)
			{
				Trace1Key.Enabled = true;
			}
			else
			{
				Trace1Key.Enabled = false;
			}
		}
	}
}
