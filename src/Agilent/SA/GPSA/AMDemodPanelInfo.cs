/*
 * Builds a one-key soft panel holding a numeric channel-bandwidth key. The key is bound to the
 * "AMChannelBW" frequency parameter only while events are connected and is unbound on disconnect.
 * It becomes the active function on connect and whenever the panel's ActiveContext callback runs.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.GPSA
{
	internal class AmDemodPanelInfo: SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo _chBw;

		public AmDemodPanelInfo(IDataDictionary data) : base(data)
		{
			AddKeys();

			ActiveContext = (sender, e) => ActiveFunction = _chBw;
		}

		void AddKeys()
		{
			Title = SoftpanelResources.AMDemodTitle;
			HelpContext = 0xED9;

			_chBw = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_chBw);
			_chBw.Name = "_chBw";
			_chBw.ButtonStyle = ActiveFunctionStyle.NumericSoftKey;
			_chBw.SetMultilineLabels(SoftpanelResources.ChannelBW);
			_chBw.HelpContext = 0xEDA;
			Add(_chBw);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			if (_chBw != null)
			{
				// The as cast yields null when the entry is not a frequency parameter, which
				// leaves the key unbound.
				_chBw.SelectedDataParameter = _dataDictionary["AMChannelBW"] as Keysight.SA.Data.IFrequencyParameter;
			}
			ActiveFunction = _chBw;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			if (_chBw != null)
			{
				_chBw.SelectedDataParameter = null;
			}
		}
	}
}
