/*
 * Builds the PvT View/Display softkey panel: seven view-selection radio keys and two on/off keys
 * for the limit mask and the burst search threshold line. The seven radio keys are grouped in a
 * OneOfNInfoList that is bound to the ViewSwitch parameter. The click handlers write ViewSwitch,
 * and the Burst and Rise/Fall handlers also write RegionViewSwitch and RootViewSwitch. A change to
 * ViewSwitch is what makes the amplitude Y-scale panel rebind its keys. The constructor reads the
 * burst sync mode once to decide which keys are shown.
 */
#region Using directives
using System;
using System.Text;
using Agilent.SA.DataContentProvider;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.PlatformCore.GpMain.Resources.PvT1xev;
using System.Resources;
using System.Reflection;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.MAC.PvT1xev;
using Keysight.SA.Data;
#endregion

namespace Agilent.SA.Measurements.PvT1xev
{
	public class PvTViewDisplayPanelInfo : ViewDisplayPanelInfo
	{
		#region Private Data
		/// <summary>
		/// Each softkey field starts as null and is replaced in the constructor by the instance
		/// that SoftKeyInfoFactory.CreateInstance returns.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo _burst = null;
		private IOneOfNSelectionSoftKeyInfo _riseAndFall = null;
		private IOneOfNSelectionSoftKeyInfo _regionA = null;
		private IOneOfNSelectionSoftKeyInfo _regionB = null;
		private IOneOfNSelectionSoftKeyInfo _regionC = null;
		private IOneOfNSelectionSoftKeyInfo _regionD = null;
		private IOneOfNSelectionSoftKeyInfo _regionE = null;
		private IRotarySoftKeyInfo _limitMask = null;
		private IRotarySoftKeyInfo _BurstSearchThresholdLine = null;
		private IBranchSoftKeyInfo _scroll;

		/// <summary>
		/// The burst sync mode, read only in the constructor. This class does not react to later
		/// changes of it.
		/// </summary>
		private IEnumParameter m_BurstSync;
		private ResourceManager _res;

		#endregion

		public PvTViewDisplayPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			// Uses the dictionary indexer and a direct cast, so a value that is not an
			// IEnumParameter throws here.
			m_BurstSync = (IEnumParameter)dic["PvT_BurstSync"];
			// Supplies the localized labels for the view, region and threshold-line keys. The
			// other labels come from SoftpanelResources.
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",Assembly.GetExecutingAssembly());

			_burst = SoftKeyInfoFactory.CreateInstance(_burst);
			_riseAndFall = SoftKeyInfoFactory.CreateInstance(_riseAndFall);
			_regionA = SoftKeyInfoFactory.CreateInstance(_regionA);
			_regionB = SoftKeyInfoFactory.CreateInstance(_regionB);
			_regionC = SoftKeyInfoFactory.CreateInstance(_regionC);
			_regionD = SoftKeyInfoFactory.CreateInstance(_regionD);
			_regionE = SoftKeyInfoFactory.CreateInstance(_regionE);
			_limitMask = SoftKeyInfoFactory.CreateInstance(_limitMask);
			_BurstSearchThresholdLine = SoftKeyInfoFactory.CreateInstance(_BurstSearchThresholdLine);
			_scroll = SoftKeyInfoFactory.CreateInstance(_scroll);

            // do the static stuff for those radio buttons
            _burst.SetMultilineLabels(_res.GetString("Burst"));
		    _burst.HelpContext = 28851;
            _burst.Position = 1;
			// ButtonData is the ViewSelect value that the OneOfN list pairs with ViewSwitch for
			// this key.
			_burst.ButtonData = ViewSelect.BurstRfEnv_Stacked;
            _burst.Click = On_BurstButton_Clicked;

            _riseAndFall.SetMultilineLabels(_res.GetString("RiseFall"));
            _riseAndFall.HelpContext = 28852;
            _riseAndFall.Position = 2;
			_riseAndFall.ButtonData = ViewSelect.BurstRiseFall;
            _riseAndFall.Click = On_RiseAndFallButton_Clicked;

            _regionA.SetMultilineLabels(_res.GetString("RegionA"));
            _regionA.HelpContext = 28853;
            _regionA.Position = 3;
			_regionA.ButtonData = ViewSelect.BurstRfEnvelope_RegionA;
            _regionA.Click = On_RegionAButton_Clicked;

            _regionB.SetMultilineLabels(_res.GetString("RegionB"));
            _regionB.HelpContext = 28853;
            _regionB.Position = 4;
		    _regionB.ButtonData = ViewSelect.BurstRfEnvelope_RegionB;
            _regionB.Click = On_RegionBButton_Clicked;

            _regionC.SetMultilineLabels(_res.GetString("RegionC"));
            _regionC.HelpContext = 28853;
            _regionC.Position = 5;
		    _regionC.ButtonData = ViewSelect.BurstRfEnvelope_RegionC;
		    _regionC.Click = On_RegionCButton_Clicked;


            _regionD.SetMultilineLabels(_res.GetString("RegionD"));
            _regionD.HelpContext = 28853;
            // Positions restart after the page break that is added further down. Region D and
            // Region E are at positions 0 and 1 on the second page.
            _regionD.Position = 0;
		    _regionD.ButtonData = ViewSelect.BurstRfEnvelope_RegionD;
            _regionD.Click = On_RegionDButton_Clicked;

            _regionE.SetMultilineLabels(_res.GetString("RegionE"));
            _regionE.HelpContext = 28853;
            _regionE.Position = 1;
		    _regionE.ButtonData = ViewSelect.BurstRfEnvelope_RegionE;
		    _regionE.Click = On_RegionEButton_Clicked;

		    _limitMask.SetMultilineLabels(SoftpanelResources.LimitMask);
			_limitMask.HelpContext = 28831;
            _limitMask.Position = 4;
            _limitMask.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
		    // Each on/off key is bound straight to its boolean parameter, so toggling the key
		    // writes that parameter without a click handler.
		    _limitMask.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_LimitMaskState");

			_BurstSearchThresholdLine.SetMultilineLabels(_res.GetString("BurstSearchThresholdLine"));
			_BurstSearchThresholdLine.HelpContext = 28832;
            _BurstSearchThresholdLine.Position = 5;
			_BurstSearchThresholdLine.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
		    _BurstSearchThresholdLine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_BurstSearchThresholdLineState");

            _scroll.SetMultilineLabels(SoftpanelResources.Scroll);
			_scroll.HelpContext = 20763;
            _scroll.Position = 3;
			// Branching into ScrollPanel is handled in OnScrollClick, which looks up the panel
			// instance.
			_scroll.BranchContext = new SoftPanelActivationInfo(typeof(ScrollPanel));
			_scroll.Click = this.OnScrollClick;

			// The order of Add calls sets the pages. The first page holds Burst, Rise/Fall and
			// Regions A to C. After AddPageBreak, the second page holds Regions D and E, the limit
			// mask and the threshold line.
			Add(_burst);
			Add(_riseAndFall);
			Add(_regionA);
			Add(_regionB);
			Add(_regionC);
			AddPageBreak();
			Add(_regionD);
			Add(_regionE);
			Add(_limitMask);
			Add(_BurstSearchThresholdLine);
			this.HelpContext = 28827;

		    switch ((BurstSyncType)m_BurstSync.Value)
		    {
		        case BurstSyncType.BurstSearch:
		            break;
		        // With GPS 1pps sync, all seven view keys and the threshold-line key are hidden,
		        // and only the limit mask stays visible. Any other value only raises a debug
		        // assertion and leaves every key visible.
		        case BurstSyncType.RisingEdgeOf1ppsGpsSignal:
		            _burst.Visible = false;
		            _riseAndFall.Visible = false;
		            _regionA.Visible = false;
		            _regionB.Visible = false;
		            _regionC.Visible = false;
		            _regionD.Visible = false;
		            _regionE.Visible = false;
					_BurstSearchThresholdLine.Visible = false;
		            break;
		        default:
		            AssertUtil.DebugAssert(this.Name, false, "BurstSync out of range");
		            break;
		    }

		    // Groups the seven radio keys so that one selection tracks the ViewSwitch value.
		    OneOfNInfoList list = new OneOfNInfoList(_burst, _riseAndFall, _regionA, _regionB, _regionC, _regionD, _regionE);
		    list.BindParameter = _dataDictionary.SafeGet<IParameter>("ViewSwitch");
		    OneOfNInfoListCollection.Add(list);
		}

	    /// <summary>
	    /// Sets the region selection to all regions, then the view, then the root view. The
	    /// ViewSwitch write raises AfterValueChanged, which makes the Y-scale panel rebind its
	    /// keys.
	    /// </summary>
	    private void On_BurstButton_Clicked(object sender, EventArgs e)
		{
			var regionParam = _dataDictionary.SafeGet<IEnumParameter>("RegionViewSwitch");
			regionParam.Value = RegionViewSelect.BurstRfEnvelope_Region_All;
			var viewparam = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			viewparam.Value = ViewSelect.BurstRfEnv_Stacked;
			var rootViewDevice = _dataDictionary.SafeGet<IEnumParameter>("RootViewSwitch");
			rootViewDevice.Value = RootViewSelect.Burst;
		}

		private void On_RiseAndFallButton_Clicked(object sender, EventArgs e)
		{
			var regionParam = _dataDictionary.SafeGet<IEnumParameter>("RegionViewSwitch");
			regionParam.Value = RegionViewSelect.BurstRfEnvelope_Region_All;
			var viewparam = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			viewparam.Value = ViewSelect.BurstRiseFall;
			var rootViewDevice = _dataDictionary.SafeGet<IEnumParameter>("RootViewSwitch");
			rootViewDevice.Value = RootViewSelect.RiseAndFall;
		}

		/// <summary>
		/// Region handlers write only ViewSwitch. RegionViewSwitch and RootViewSwitch keep whatever
		/// the last Burst or Rise/Fall click set.
		/// </summary>
		private void On_RegionAButton_Clicked(object sender, EventArgs e)
		{
			var viewparam = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			viewparam.Value = ViewSelect.BurstRfEnvelope_RegionA;
		}

		private void On_RegionBButton_Clicked(object sender, EventArgs e)
		{
			var viewparam = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			viewparam.Value = ViewSelect.BurstRfEnvelope_RegionB;
		}

		private void On_RegionCButton_Clicked(object sender, EventArgs e)
		{
			var viewparam = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			viewparam.Value = ViewSelect.BurstRfEnvelope_RegionC;
		}

		private void On_RegionDButton_Clicked(object sender, EventArgs e)
		{
			var viewparam = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			viewparam.Value = ViewSelect.BurstRfEnvelope_RegionD;
		}

		private void On_RegionEButton_Clicked(object sender, EventArgs e)
		{
			var viewparam = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			viewparam.Value = ViewSelect.BurstRfEnvelope_RegionE;
		}

		/// <summary>
		/// Does nothing unless the parent is a SoftPanelContainer that has a ScrollPanel
		/// registered. In that case it switches the container's context to that panel.
		/// </summary>
		private void OnScrollClick(object sender, EventArgs e)
		{
            if (this.ParentControl != null)
            {
                SoftPanelContainer softPanelContainer = this.ParentControl as SoftPanelContainer;
                if (softPanelContainer != null)
                {
                    ScrollPanel scrollPanel = softPanelContainer.AppPanelProvider[typeof(ScrollPanel)] as ScrollPanel;

                    if (scrollPanel != null)
                    {
                        softPanelContainer.SetContext(scrollPanel);
                    }
                }
            }
		}

	}
}
