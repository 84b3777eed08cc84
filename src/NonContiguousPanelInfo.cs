/*
 * Builds the non-contiguous allocation panel that the carrier-frequency-allocation panel branches
 * to. One key edits the break-point carrier number and the other edits the frequency separation.
 * ConnectEvents binds each key to its parameter and DisconnectEvents unbinds them, so the keys
 * reach the parameters only while the panel is connected.
 */
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	internal class NonContiguousPanelInfo : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo _carrFreqAllocBreakPoint;
		private IActiveFunctionSoftKeyInfo _carrFreqAllocSeparation;

		public NonContiguousPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			InitializePanel();
		}

		private void InitializePanel()
		{
			this.HelpContext = (int)GsmScpiHelp.SenseConfCarrierFreqAllocationNonContiguous;
			_carrFreqAllocBreakPoint = SoftKeyInfoFactory.CreateInstance(_carrFreqAllocBreakPoint);
			_carrFreqAllocSeparation = SoftKeyInfoFactory.CreateInstance(_carrFreqAllocSeparation);

			// carrFreqAllocBreakPoint
			_carrFreqAllocBreakPoint.SetMultilineLabels(SoftpanelResources.GsmAllocationBreakPtCarrierTitle);
			_carrFreqAllocBreakPoint.Enabled = true;
			_carrFreqAllocBreakPoint.HelpContext = (int)GsmScpiHelp.SenseConfCarrierFreqAllocationNonContiguousNumber;
			_carrFreqAllocBreakPoint.KeyState = SoftKeyStates.None;
			_carrFreqAllocBreakPoint.Name = "_carrFreqAllocBreakPoint";
			_carrFreqAllocBreakPoint.Position = 0;
			_carrFreqAllocBreakPoint.UserEnabled = true;
			_carrFreqAllocBreakPoint.Visible = true;
			
			// carrFreqAllocSeparation
			_carrFreqAllocSeparation.ButtonStyle = ActiveFunctionStyle.Primary;
			_carrFreqAllocSeparation.Enabled = true;
			_carrFreqAllocSeparation.HelpContext = (int)GsmScpiHelp.SenseConfCarrierFreqAllocationNonContiguousSeparation;
			_carrFreqAllocSeparation.KeyState = SoftKeyStates.None;
			_carrFreqAllocSeparation.LabelText1 = SoftpanelResources.FreqSeparation;
			_carrFreqAllocSeparation.Name = "_carrFreqAllocSeparation";
			_carrFreqAllocSeparation.Position = 1;
			// The resource text appears under the label, wrapped in parentheses.
			_carrFreqAllocSeparation.SupplementalText = "(" + SoftpanelResources.CarrCtrToCtr + ")";
			_carrFreqAllocSeparation.UserEnabled = true;
			_carrFreqAllocSeparation.Visible = true;

			// then the main panel itself..
			this.Add(_carrFreqAllocBreakPoint);
			this.Add(_carrFreqAllocSeparation);
			this.Name = "NonContiguousPanel";
			this.Title = SoftpanelResources.NonContiguous;
			this.HelpContext = (int)GsmScpiHelp.SenseConfCarrierFreqAllocationNonContiguous;
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// There is no null check here: if the lookup or cast fails, the key is bound to null,
			// the same state DisconnectEvents leaves it in.
			IIntParameter carrFreqAllocBreakPoint = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierFreqAllocBreakPoint) as IIntParameter;
			_carrFreqAllocBreakPoint.SelectedDataParameter = carrFreqAllocBreakPoint;

			IFrequencyParameter carrFreqAllocSeparation = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierFreqAllocSeparation) as IFrequencyParameter;
			_carrFreqAllocSeparation.SelectedDataParameter = carrFreqAllocSeparation;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// Clearing both bindings detaches the keys from the parameters bound in ConnectEvents.
			_carrFreqAllocBreakPoint.SelectedDataParameter = null;
			_carrFreqAllocSeparation.SelectedDataParameter = null;
		}
	}
}
