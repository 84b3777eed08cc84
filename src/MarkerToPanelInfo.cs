using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Vsa;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using BMMCLR = Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Soft panel holding the marker-to keys.
	/// </summary>
    public class MarkerToPanelInfo : SoftPanelInfo
	{
		#region Member Variables

		private IImmediateActionSoftKeyInfo m_keyMarkerDespread = null;
		EventHandler _callback = null;

		#endregion

		public MarkerToPanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{

			// args[0] must be an EventHandler or null, and an empty array throws here. A null args
			// leaves the despread key with no click action.
			if (args != null)
				_callback = (EventHandler)args[0];
			// MarkerToSoftPanel
			AddKeys();
			Title = SoftpanelResources.MarkerToTitle;
			Name = "_markerTo";
		}

		protected virtual void AddKeys()
		{
			AddMarkerDespreadKey();
		}

		#region MarkerDespread

		protected virtual void AddMarkerDespreadKey()
		{
			m_keyMarkerDespread = SoftKeyInfoFactory.CreateInstance(m_keyMarkerDespread);
			m_keyMarkerDespread.Name = "m_keyMarkerDespread";
			m_keyMarkerDespread.ButtonStyle = ImmediateActionStyle.NoIndicator;
			m_keyMarkerDespread.SetMultilineLabels(SoftpanelResources.MarkerDespread);
			// If no callback was passed, the key is still added but pressing it does nothing.
			if (_callback != null)
				m_keyMarkerDespread.Click = _callback;
			Add(m_keyMarkerDespread);
		}

		/// <summary>
		/// The marker despread key (SoftKey now)
		/// </summary>
		/// <remarks>Added for use by GSM to display marker despread panel, which determines physical layer key visibility.</remarks>
		public IImmediateActionSoftKeyInfo MarkerDespread
		{
			get
			{
				return m_keyMarkerDespread;
			}
		}

		#endregion
	}
}
