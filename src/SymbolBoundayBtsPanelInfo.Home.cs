using System;
using Agilent.SA.Application;
using Agilent.SA.Measurements.TestModel;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
	public partial class SymbolBoundayBtsPanelInfo
	{
		/// <summary>
		/// Builds the two home pages: Auto and the fan-out keys of test models 1 to 4 on the
		/// first, test models 5 and 6 and Custom on the second, linked by the More key. Auto and
		/// Custom set the symbol boundary themselves; each test model's own page sets it to one
		/// of its channel configurations.
		/// </summary>
		private void InitializeSymbolBoundaryPanel()
		{
			_AutoButton = SoftKeyInfoFactory.CreateInstance(_AutoButton);
			_CustomButton = SoftKeyInfoFactory.CreateInstance(_CustomButton);

			_AutoButton.KeyState = SoftKeyStates.Normal;
			_AutoButton.SetMultilineLabels(SoftpanelResources.AutoDetect);
			_AutoButton.Name = "_AutoButton";
			_AutoButton.BranchContext = ReturnToPrevious;
			_AutoButton.ButtonData = TestModelWcdmaBsType.Auto;

			_CustomButton.KeyState = SoftKeyStates.Normal;
			_CustomButton.SetMultilineLabels(SoftpanelResources.Custom);
			_CustomButton.Name = "_CustomButton";
			_CustomButton.BranchContext = ReturnToPrevious;
			_CustomButton.ButtonData = TestModelWcdmaBsType.Custom;

			OneOfNInfoList infoList = new OneOfNInfoList(_AutoButton, _CustomButton);
			infoList.BindParameter = _SymbolBoundaryBs;
			OneOfNInfoListCollection.Add(infoList);

			InitializeTestModelsComponent();

			_more = new MoreSoftKeyInfo();
			_more.Click = new EventHandler(OnMoreClick);
			_more.InAllPages = false;
			_more.NumberOfPages = 2;

			Add(_AutoButton);
			Add(_testModel1);
			Add(_testModel2);
			Add(_testModel3);
			Add(_testModel4);

			AddPageBreak();

			Add(_testModel5);
			Add(_testModel6);
			Add(_CustomButton);

			Title = SoftpanelResources.SymbBoundaryTitle;
		}
	}
}
