/*
 * Builds a menu for choosing the GSM multi-carrier base-station class. It has one auto-detect key
 * bound to MCBtsClassAutoDet and three one-of-N keys for wide area, medium range and local area.
 * The three keys are grouped into a single list bound to the MCBtsClass parameter, and each
 * carries its GsmMultiCarrierBtsClass value as ButtonData. Every key returns to the previous panel
 * when pressed. An optional EventHandler passed as the first constructor argument is invoked with
 * the finished panel.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Shared.Types;
using Agilent.SA.InstInterfaces;
using Agilent.TMFramework.MeasPresentation;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.MeasurementCommon;
using Agilent.SA.TestManager;

namespace Agilent.SA.Measurements
{
	public class GsmMCBtsClassPanelInfo : SoftPanelInfo
	{
		private IAutoSoftKeyInfo _autoDet;

		private IOneOfNSelectionSoftKeyInfo _wideArea;
		private IOneOfNSelectionSoftKeyInfo _mediumRange;
		private IOneOfNSelectionSoftKeyInfo _localArea;
		
		public GsmMCBtsClassPanelInfo(IDataDictionary dic) : this(dic, null)
		{
		}

		public  GsmMCBtsClassPanelInfo(IDataDictionary dic, object[] constructorArgs)
			: base(dic, constructorArgs)
		{
			// Keys must exist before help contexts and the one-of-N list are set on them.
			InitializePanel();

			//help
			this.HelpContext = -1;

			_autoDet.HelpContext = -1;

			_wideArea.HelpContext = -1;
			_mediumRange.HelpContext = -1;
			_localArea.HelpContext = -1;

			// handles concurrent one-of-N soft keys
			OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
			{
				_wideArea,
				_mediumRange,
				_localArea
			});

			// One list holds all three class keys, so they act as a single selection for
			// MCBtsClass.
			oneOfNList.BindParameter = dic.SafeGet<IParameter>("MCBtsClass");
			OneOfNInfoListCollection.Add(oneOfNList);

			// Runs after the keys and list are set up, so the handler receives the complete panel
			// and can adjust keys through the public properties; a null first argument skips it.
			if ((constructorArgs != null) && (constructorArgs.Length > 0) && (constructorArgs[0] != null))
			{
				EventHandler handler = constructorArgs[0] as EventHandler;
				handler(this, EventArgs.Empty);
			}
		}

		private void InitializePanel()
		{
			_autoDet = SoftKeyInfoFactory.CreateInstance(_autoDet);
			_wideArea = SoftKeyInfoFactory.CreateInstance(_wideArea);
			_mediumRange = SoftKeyInfoFactory.CreateInstance(_mediumRange);
			_localArea = SoftKeyInfoFactory.CreateInstance(_localArea);

			// The key's name and first label share the same resource text.
			_autoDet.Name = _autoDet.LabelText1 = ResourceCatalog.SoftpanelResources.AutoDetect;
			_autoDet.BranchContext = SoftPanelInfo.ReturnToPrevious;
			
			_autoDet.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MCBtsClassAutoDet");

			// Each class key shows the enum's display name with an abbreviation below it and its
			// power limit as supplemental text.
			this._wideArea.Name = _wideArea.LabelText1 = EnumUtils.GetGuiName(GsmMultiCarrierBtsClass.WideArea);
			this._wideArea.LabelText2 = "(WA)";
		    this._wideArea.ButtonStyle = ImmediateActionStyle.ExtraTall;
		    this._wideArea.ButtonData = GsmMultiCarrierBtsClass.WideArea;
 			this._wideArea.SupplementalText = "(" + ResourceCatalog.SoftpanelResources.NoLimit + ")";
			this._wideArea.BranchContext = SoftPanelInfo.ReturnToPrevious;

			this._mediumRange.Name = _mediumRange.LabelText1 = EnumUtils.GetGuiName(GsmMultiCarrierBtsClass.MediumRange);
			this._mediumRange.LabelText2 = "(MR)";
		    this._mediumRange.ButtonStyle = ImmediateActionStyle.ExtraTall;
		    this._mediumRange.ButtonData = GsmMultiCarrierBtsClass.MediumRange;
			this._mediumRange.SupplementalText = "(≤ 38 dBm)";
			this._mediumRange.BranchContext = SoftPanelInfo.ReturnToPrevious;

			this._localArea.Name = _localArea.LabelText1 = EnumUtils.GetGuiName(GsmMultiCarrierBtsClass.LocalArea);
			this._localArea.LabelText2 = "(LA)";
		    this._localArea.ButtonStyle = ImmediateActionStyle.ExtraTall;
		    this._localArea.ButtonData = GsmMultiCarrierBtsClass.LocalArea;
			this._localArea.SupplementalText = "(≤ 24 dBm)";
			this._localArea.BranchContext = SoftPanelInfo.ReturnToPrevious;

			this.Add(_autoDet);
			this.Add(_wideArea);
			this.Add(_mediumRange);
			this.Add(_localArea);

			// The title and the panel name are set to the same resource text.
			this.Title = Name = ResourceCatalog.SoftpanelResources.MCBTSClass;
		}

	    /// <summary>
	    /// Exposes the keys so code holding the panel, such as the constructor's handler, can
	    /// change them after construction.
	    /// </summary>
	    public IAutoSoftKeyInfo Auto
		{
			get { return _autoDet; }
		}

		public IOneOfNSelectionSoftKeyInfo WideArea
		{
			get { return _wideArea; }
		}

		public IOneOfNSelectionSoftKeyInfo MediumRange
		{
			get { return _mediumRange; }
		}
		public IOneOfNSelectionSoftKeyInfo LocalArea
		{
			get { return _localArea; }
		}
	}
}
