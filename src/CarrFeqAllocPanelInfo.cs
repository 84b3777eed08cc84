/*
 * Builds a soft panel whose two mutually exclusive keys choose how carrier frequencies are
 * allocated: contiguous or non-contiguous. Both keys are grouped with the
 * carrier-frequency-allocation parameter through a one-of-N list. The non-contiguous key opens the
 * NonContiguousPanelInfo panel. It also shows supplemental text with the break-point carrier and
 * the frequency separation. ConnectEvents subscribes to changes in those two parameters and
 * refreshes that text on the parent control; DisconnectEvents removes the same handlers.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    using IDataObject = Keysight.SA.Data.IDataObject;
	internal class CarrFeqAllocPanelInfo : SoftPanelInfo
	{
		protected IOneOfNSelectionSoftKeyInfo _contiguous;
		protected IOneOfNSelectionBranchSoftKeyInfo _nonContiguous;

		public CarrFeqAllocPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
		{
			InitializePanel();

			// The list is built after InitializePanel so it holds the factory-created keys rather
			// than the still-null fields, and it ties selection of either key to the allocation
			// parameter.
			OneOfNInfoList carrFreqAllocSoftPanelInfoList = new OneOfNInfoList(_contiguous, _nonContiguous);
			carrFreqAllocSoftPanelInfoList.BindParameter = dic.SafeGet<IParameter>(GsmInputParameterNames.CarrierFreqAllocation);
			this.OneOfNInfoListCollection.Add(carrFreqAllocSoftPanelInfoList);
		}

		private void InitializePanel()
		{
			this.HelpContext = (int)GsmScpiHelp.SenseConfCarrierFreqAllocation;
			// The field is still null when passed in; the call replaces it with a new key instance
			// of the field's type.
			_contiguous = SoftKeyInfoFactory.CreateInstance(_contiguous);
			_nonContiguous = SoftKeyInfoFactory.CreateInstance(_nonContiguous);

			// contiguous
			_contiguous.ButtonData = GsmCarrFreqAllocation.Contiguous;
			_contiguous.ButtonStyle = ImmediateActionStyle.Linked;
			_contiguous.Enabled = true;
			_contiguous.KeyState = SoftKeyStates.None;
			_contiguous.LabelText1 = EnumUtils.GetGuiName(GsmCarrFreqAllocation.Contiguous);
			_contiguous.Name = "_contiguous";
			_contiguous.Position = 0;
			_contiguous.UserEnabled = true;
			_contiguous.Visible = true;

			// nonContiguous
			SetLabelOneSupplementalMultiLineText(SoftpanelResources.GsmNonContiguousTitle, _nonContiguous);
			// Pressing this key opens the NonContiguousPanelInfo panel.
			_nonContiguous.BranchContext = new SoftPanelActivationInfo(typeof(NonContiguousPanelInfo));
			_nonContiguous.ButtonData = GsmCarrFreqAllocation.NonContiguous;
			_nonContiguous.Enabled = true;
			_nonContiguous.HelpContext = (int)GsmScpiHelp.SenseConfCarrierFreqAllocationNonContiguous;
			_nonContiguous.KeyState = SoftKeyStates.None;
			_nonContiguous.Name = "_nonContiguous";
			_nonContiguous.Position = 1;
			_nonContiguous.UserEnabled = true;
			_nonContiguous.Visible = true;

			// then the main panel itself..
			this.Add(_contiguous);
			this.Add(_nonContiguous);
			this.Name = "CarrFeqAllocPanelInfo";
			this.Title = SoftpanelResources.CarrFreqAlloc;
			this.HelpContext = (int)GsmScpiHelp.SenseConfCarrierFreqAllocation;
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// If a parameter is missing or has another type, the cast yields null and no handler
			// is attached for it.
			IIntParameter carrFreqAllocBreakPoint = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierFreqAllocBreakPoint) as IIntParameter;
			if (carrFreqAllocBreakPoint != null)
				((IDataObject)carrFreqAllocBreakPoint).AfterValueChanged += new EventHandler(UpdatePanel);

			IFrequencyParameter carrFreqAllocSeparation = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierFreqAllocSeparation) as IFrequencyParameter;
			if (carrFreqAllocSeparation != null)
				((IDataObject)carrFreqAllocSeparation).AfterValueChanged += new EventHandler(UpdatePanel);

			// Runs once right away so the supplemental text is filled before any value changes.
			UpdatePanel(this, null);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			IIntParameter carrFreqAllocBreakPoint = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierFreqAllocBreakPoint) as IIntParameter;
			if (carrFreqAllocBreakPoint != null)
				((IDataObject)carrFreqAllocBreakPoint).AfterValueChanged -= new EventHandler(UpdatePanel);

			IFrequencyParameter carrFreqAllocSeparation = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierFreqAllocSeparation) as IFrequencyParameter;
			if (carrFreqAllocSeparation != null)
				((IDataObject)carrFreqAllocSeparation).AfterValueChanged -= new EventHandler(UpdatePanel);
		}

		private void UpdatePanel(object sender, EventArgs e)
		{
			// The update is wrapped in a delegate and posted through the parent control rather
			// than run on the caller's thread.
			MethodInvoker theInvoker = delegate
			{
				IIntParameter carrFreqAllocBreakPoint = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierFreqAllocBreakPoint) as IIntParameter;
				IFrequencyParameter carrFreqAllocSeparation = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierFreqAllocSeparation) as IFrequencyParameter;

				// If either parameter is missing, the supplemental text keeps whatever it held
				// before.
				if (carrFreqAllocBreakPoint != null && carrFreqAllocSeparation != null)
				{
					// For example, break point 3 and a separation formatted as "600 kHz" give the
					// Carr resource followed by " 3, 600 kHz".
					string unFormatedText = ResourceCatalog.SoftpanelResources.Carr + " {0}, {1}";
					_nonContiguous.SupplementalText = string.Format(unFormatedText, carrFreqAllocBreakPoint.Value, carrFreqAllocSeparation.FormattedValue);
				}
			};
			ControlsHelper.SafeBeginInvoke(this.ParentControl, theInvoker);
		}

		private void SetLabelOneSupplementalMultiLineText(string multiLineText, IOneOfNSelectionBranchSoftKeyInfo keyInfo)
		{
			// Parse the multiLineText
			string[] labels = multiLineText.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			// RemoveEmptyEntries drops blank lines, so a trailing newline does not add to the
			// count.
			int len = labels.Length;

			if (len == 1)
			{
				keyInfo.ButtonStyle = BranchStyle.NotLinked;
				keyInfo.LabelText1 = labels[0];
			}
			else if (len == 2)
			{
				keyInfo.ButtonStyle = BranchStyle.NotLinkedSelected;
				keyInfo.LabelText1 = labels[0];
				keyInfo.LabelText2 = labels[1];
			}
		}
	}
}
