using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;

using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

namespace Agilent.SA.GPSA
{
	/// <summary>
	/// Soft panel that toggles excursion, threshold and threshold-line display, turning the line on
	/// when threshold search needs it.
	/// </summary>
	public class NextPkCriteriaPanelInfo : SoftPanelInfo
	{
		public NextPkCriteriaPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			ExtractArgs();   // extract args (not implemented in base class)

			InitializeComponent();   // initialize the soft panel
			BindParams();   // bind the soft panel to the params
			ActiveContext = new EventHandler(OnActiveContext); 
        }

		void OnActiveContext(object sender, EventArgs e)
		{
 		}

		private void ExtractArgs()
		{
			if (ConstructorArgs != null && ConstructorArgs.Length > 0)
				_peakSearchParam = ConstructorArgs[0] as PeakSearchGroup;
		}

		private void BindParams()
		{
			// Each active-function key carries both a value parameter and an on/off parameter,
			// shown through its On/Off text.
			_pkExcursionBtn.SelectedDataParameter = (IParameter)_peakSearchParam.Excursion;
			_pkExcursionBtn.SelectedBooleanParameter = _peakSearchParam.ExcursionOn;
			_pkThresholdBtn.SelectedDataParameter = (IParameter)_peakSearchParam.Threshold;
			_pkThresholdBtn.SelectedBooleanParameter = _peakSearchParam.ThresholdOn;
			_lineState.SelectedBooleanParameter = _peakSearchParam.ThreshLineState;
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// The group stays null when no PeakSearchGroup was passed as the first constructor
			// argument.
			if (_peakSearchParam != null)
			{
				_peakSearchParam.ExcursionOn.AfterValueChanged += new EventHandler(ExcursionOnChanged);
				_peakSearchParam.ThresholdOn.AfterValueChanged += new EventHandler(ThresholdOnChanged);
			}
		}

		protected override void DisconnectEvents()
		{
			if (_peakSearchParam != null)
			{
				// Removing a new delegate works because delegates to the same instance method
				// compare equal.
				_peakSearchParam.ExcursionOn.AfterValueChanged -= new EventHandler(ExcursionOnChanged);
				_peakSearchParam.ThresholdOn.AfterValueChanged -= new EventHandler(ThresholdOnChanged);
			}
			base.DisconnectEvents();
		}

		private void InitializeComponent()
		{
			Name = "nextpekcritpanel";
			Title = SoftpanelResources.NxtPkCriteriaTitle;
			HelpContext = 3244;

			// Use Excursion SoftKey
			_pkExcursionBtn = SoftKeyInfoFactory.CreateInstance(_pkExcursionBtn);
			_pkExcursionBtn.Name = "pkexckey";
			_pkExcursionBtn.ButtonStyle = ActiveFunctionStyle.SoftkeyAndSoftpanel;
			_pkExcursionBtn.SetMultilineLabels(SoftpanelResources.PkExcursion);
			_pkExcursionBtn.HelpContext = 3245;
			_pkExcursionBtn.Click = new EventHandler(PkExcursionBtnClicked);
			_pkExcursionBtn.BinaryLeftText = "On";
			_pkExcursionBtn.BinaryRightText = "Off";
			Add(_pkExcursionBtn);

			// Use Threshold Softkey
			_pkThresholdBtn = SoftKeyInfoFactory.CreateInstance(_pkThresholdBtn);
			_pkThresholdBtn.Name = "pkthrkey";
			_pkThresholdBtn.ButtonStyle = ActiveFunctionStyle.SoftkeyAndSoftpanel;
			_pkThresholdBtn.SetMultilineLabels(SoftpanelResources.PkThreshold);
			_pkThresholdBtn.HelpContext = 3246;
			_pkThresholdBtn.Click = new EventHandler(PkThresholdBtnClicked);
			_pkThresholdBtn.BinaryLeftText = "On";
			_pkThresholdBtn.BinaryRightText = "Off";
			Add(_pkThresholdBtn);   

			_lineState = SoftKeyInfoFactory.CreateInstance(_lineState) as IRotarySoftKeyInfo;
			// LineState SoftKey
			_lineState.Name = "linestatekey";
			_lineState.ButtonStyle = RotaryStyle.SoftkeyAndSoftpanel;
			_lineState.SetMultilineLabels(SoftpanelResources.PkThresholdLine);
			_lineState.HelpContext = 3814;
			_lineState.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			Add(_lineState);
		}

		void PkThresholdBtnClicked(object sender, EventArgs e)
		{
			// if threshold was turned on and thresh line was off, we need to turn the line on as well.
			if(_peakSearchParam.ThresholdOn.Value && !_peakSearchParam.ThreshLineState.Value)
			{
				_peakSearchParam.ThreshLineState.Value = true;
			}
		}

		void PkExcursionBtnClicked(object sender, EventArgs e)
		{
			// if threshold was turned on and excursion was turned on, and thresh line was off, we need to turn the line on as well.
			if(_peakSearchParam.ThresholdOn.Value && _peakSearchParam.ExcursionOn.Value && !_peakSearchParam.ThreshLineState.Value)
			{
				_peakSearchParam.ThreshLineState.Value = true;
			}
		}
        
		void ExcursionOnChanged(object sender, EventArgs e)
		{
			//left here since its possible that the user may somehow disable Excursion via remote commands 
			SoftPanelContainer spc = ParentControl as SoftPanelContainer;
			// Runs the click logic only while excursion is the selected active function.
			if(spc != null && spc.ActiveFunction.SelectedObject == _peakSearchParam.ExcursionOn)
			{
                PkExcursionBtnClicked(sender,e);
			}
		}
		void ThresholdOnChanged(object sender, EventArgs e)
		{
			//left here since its possible that the user may somehow disable Threshold via remote commands 
			SoftPanelContainer spc = ParentControl as SoftPanelContainer;
			// Compares with Threshold, not ThresholdOn, unlike the excursion handler above.
			if (spc != null && spc.ActiveFunction.SelectedObject == _peakSearchParam.Threshold)
			{
                PkThresholdBtnClicked(sender,e);
			}			
		}

		private IActiveFunctionSoftKeyInfo _pkExcursionBtn;
		private IActiveFunctionSoftKeyInfo _pkThresholdBtn;
		private IRotarySoftKeyInfo _lineState;
		private PeakSearchGroup _peakSearchParam;
	}
}
