/*
 * Adapts the GPSA amplitude panel so its reference-level and scale-per-division keys edit the
 * Power vs Time parameters when a PvT window is active, and the spectrum Y-axis parameters
 * otherwise. The help contexts are swapped to match.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.Rtsa
{
	public class RtsaAmplitudePanelInfo : Agilent.SA.GPSA.AmplitudePanelInfo
	{
		#region Fields

		IStringParameter m_activeWindow;

		int m_spectrumRefLevHelpId = 3002;
		int m_spectrumScalePerDivHelpId = 52003;
		int m_pvtScalePerDivHelpId = 52005;
		int m_pvtRefLevHelpId = 52004;
		#endregion

		public RtsaAmplitudePanelInfo(IDataDictionary data)
			: base(data)
		{
			m_activeWindow = data.SafeGet<IStringParameter>("ActiveWindowName");

			// Rebinding also runs each time the panel becomes the active context, with null event
			// arguments. This keeps the keys matched to the active window even if the window
			// changed while events were disconnected.
			ActiveContext += delegate(object sender, EventArgs e) { OnActiveWindowName_AfterValueChanged(this, null); };
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			m_activeWindow.AfterValueChanged += new EventHandler(OnActiveWindowName_AfterValueChanged);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// Removing a freshly created delegate works because delegate equality compares target
			// and method.
			m_activeWindow.AfterValueChanged -= new EventHandler(OnActiveWindowName_AfterValueChanged);
		}

		protected override Agilent.SA.Application.SoftPanelActivationInfo GetAttenuationPanelInfo()
		{
			return new Agilent.SA.Application.SoftPanelActivationInfo(typeof(RtsaAttenuationPanelInfo));
		}

		/// <summary>
		/// Whether the window is PvT is decided by RtsaCommon.IsPvtWindow from the dictionary, not
		/// from the sender.
		/// </summary>
		public void OnActiveWindowName_AfterValueChanged(Object Sender, EventArgs e)
		{
			if (RtsaCommon.IsPvtWindow(_dataDictionary))
			{
				m_refLevelBtn.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("PvtReferenceLevelUI");
				m_scalePerDivBtn.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvtScalePerDivison");

				m_scalePerDivBtn.HelpContext = m_pvtScalePerDivHelpId;
				m_refLevelBtn.HelpContext = m_pvtRefLevHelpId;
			}
			else
			{
				m_refLevelBtn.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
				m_scalePerDivBtn.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");

				m_refLevelBtn.HelpContext = m_spectrumRefLevHelpId;
				m_scalePerDivBtn.HelpContext = m_spectrumScalePerDivHelpId;
			}
		}
	}
}
