/*
 * Builds a soft panel with two keys that choose the peak search criteria. The constructor takes
 * the PeakSearchGroup from its first argument, creates both keys, then binds them as one one-of-N
 * group to that group's PeakSearchCriteria parameter; pressing either key steps back to the
 * previous panel.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;

using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

namespace Agilent.SA.GPSA
{
	public class PkSrchCriteriaPanelInfo : SoftPanelInfo
	{
		public PkSrchCriteriaPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			ExtractArgs();   // extract args (not implemented in base class)

			InitializeComponent();   // initialize the soft panel
			// Must run after InitializeComponent, because it groups the key objects created there.
			BindParams();   // bind the soft panel to the params
		}

		private void ExtractArgs()
		{
			if (ConstructorArgs != null && ConstructorArgs.Length > 0)
				_peakSearchParam = ConstructorArgs[0] as PeakSearchGroup;
		}

		private void BindParams()
		{
			// Each key's ButtonData holds the criteria value it stands for, HighestPeak or
			// Excursion.
			OneOfNInfoList pkCritriaButtons = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _highestPeakBtn, _useExcAndThrBtn});
			pkCritriaButtons.BindParameter = (IParameter)_peakSearchParam.PeakSearchCriteria;
			OneOfNInfoListCollection.Add(pkCritriaButtons);
		}

		private void InitializeComponent()
		{
			Name = "pksrchcritpanel";
			Title = SoftpanelResources.PkSrchCriteriaTitle;
			HelpContext = 3241;

			_highestPeakBtn = SoftKeyInfoFactory.CreateInstance(_highestPeakBtn);

			// Set Highest Peak Radio Button parameters
			_highestPeakBtn.Name = "highestpeakkey";
			_highestPeakBtn.ButtonStyle = ImmediateActionStyle.SoftkeyAndSoftpanel;
			_highestPeakBtn.ButtonData = PeakCriteriaType.HighestPeak;
			_highestPeakBtn.SetMultilineLabels(SoftpanelResources.HighestPeak);
			_highestPeakBtn.HelpContext = 3242;
			_highestPeakBtn.Click = new EventHandler(OnAutoReturn);
			Add(_highestPeakBtn);

			// set the Use Excursion and Threshold button parameters
			_useExcAndThrBtn = SoftKeyInfoFactory.CreateInstance(_useExcAndThrBtn);
			_useExcAndThrBtn.Name = "useexcthrkey";
			_useExcAndThrBtn.ButtonStyle = ImmediateActionStyle.MultilineLabelSupplemental;
			_useExcAndThrBtn.SetMultilineLabels(SoftpanelResources.SameAsNextPeakCriteria);
			_useExcAndThrBtn.SetMultilineSupplemental(SoftpanelResources.ExcThreshold);
			_useExcAndThrBtn.HelpContext = 3243;
			_useExcAndThrBtn.Click = new EventHandler(OnAutoReturn);
			_useExcAndThrBtn.ButtonData = PeakCriteriaType.Excursion;
			Add(_useExcAndThrBtn);
		}

		private void OnAutoReturn(object sender, EventArgs e)
		{
			// Return to the Peak Search select menu
			Previous();
		}

		private IOneOfNSelectionSoftKeyInfo _useExcAndThrBtn;
		private IOneOfNSelectionSoftKeyInfo _highestPeakBtn;
		private PeakSearchGroup _peakSearchParam;
	}
}
