/*
 * Builds a six-key soft panel that pages and scrolls the CDP metrics window of a RhoCdma1xev
 * display. InitializeSoftPanelInfo creates immediate-action keys for previous page, next page,
 * scroll up, scroll down, first page and last page, places them at positions 0 to 5 and tags each
 * with its PagingType. Each click handler wraps the matching PagingType in a new PagingEventArgs
 * and hands it, with the original sender, to OnPagingUpdate on the display container's
 * CdpMetricsWindow. The display container comes only from args[1] of the two-argument constructor,
 * so the handlers depend on that constructor having been used.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Data;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.UI.PropertyEditor;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.UI.Preselection;
using Agilent.SA.Metadata.NIST;

using Agilent.SA.Measurements.RhoCdma1xev;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	public class RhoCdma1xev_Meas___ViewSettings_PanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// Measurement taken from args[0]; it is null when the dictionary-only constructor is used.
        /// </summary>
        private MeasurementBase _theMeas;
        /// <summary>
        /// Every click handler dereferences this field. Those handlers therefore rely on the
        /// two-argument constructor, the only place it is set.
        /// </summary>
        private RhoCdma1xevViewContainer _theDisp;
        private ResourceManager _res;
        /// <summary>
        /// All six keys are immediate-action rather than one-of-N. Each press fires its handler,
        /// and no parameter is bound to the keys, so the panel keeps no selection state.
        /// </summary>
        private IImmediateActionSoftKeyInfo _PreviousPageButton;
        private IImmediateActionSoftKeyInfo _NextPageButton;
        private IImmediateActionSoftKeyInfo _ScrollUpButton;
        private IImmediateActionSoftKeyInfo _ScrollDownButton;
        private IImmediateActionSoftKeyInfo _FirstPageButton;
        private IImmediateActionSoftKeyInfo _LastPageButton;

        public RhoCdma1xev_Meas___ViewSettings_PanelInfo(IDataDictionary data)
            : base(data)
        {
            // Meas = <thisMeasurement>
            _theMeas = null;
            // theDisp = <thisMeasurement.dispWin1>
            _theDisp = null;

            _res = new
                System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                                                   Assembly.GetExecutingAssembly());

            InitializeSoftPanelInfo(data);
            this.HelpContext = 28292;
        }
        public RhoCdma1xev_Meas___ViewSettings_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Meas = <thisMeasurement>
            this._theMeas = (MeasurementBase)args[0];
            // theDisp = <thisMeasurement.dispWin1>
            this._theDisp = (RhoCdma1xevViewContainer)args[1];
            _res = new
                System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                                                   Assembly.GetExecutingAssembly());

            InitializeSoftPanelInfo(data);
            this.HelpContext = 28292;
        }

        /// <summary>
        /// Construct the Soft Panel Info. This method ONLY defines the UI elements and resources.
        /// </summary>
		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
            // Each field is still null when passed in, because nothing assigns it earlier. The
            // instance the factory returns replaces it.
            _PreviousPageButton   = SoftKeyInfoFactory.CreateInstance(_PreviousPageButton);
            _NextPageButton       = SoftKeyInfoFactory.CreateInstance(_NextPageButton);
            _ScrollUpButton       = SoftKeyInfoFactory.CreateInstance(_ScrollUpButton);
            _ScrollDownButton     = SoftKeyInfoFactory.CreateInstance(_ScrollDownButton);
            _FirstPageButton      = SoftKeyInfoFactory.CreateInstance(_FirstPageButton);
            _LastPageButton       = SoftKeyInfoFactory.CreateInstance(_LastPageButton);

            // Key labels come from the SoftpanelResources strings, while the panel's Name and
            // Title further down come from _res.
            _PreviousPageButton.SetMultilineLabels(SoftpanelResources.PreviousPage);
            _PreviousPageButton.Click = new EventHandler(On_PreviousPageButton_Clicked);
            // ButtonData records the PagingType, but the handlers build their own PagingEventArgs
            // from a literal value. Each button's ButtonData and its handler must be kept in step
            // by hand.
            _PreviousPageButton.ButtonData = PagingEventArgs.PagingType.PrevPage;
            _PreviousPageButton.Position = 0;
            _NextPageButton.SetMultilineLabels(SoftpanelResources.NextPage);
            _NextPageButton.Click = new EventHandler(On_NextPageButton_Clicked);
            _NextPageButton.ButtonData = PagingEventArgs.PagingType.NextPage;
            _NextPageButton.Position = 1;
            _ScrollUpButton.SetMultilineLabels(SoftpanelResources.ScrollUp);
            _ScrollUpButton.Click = new EventHandler(On_ScrollUpButton_Clicked);
            _ScrollUpButton.ButtonData = PagingEventArgs.PagingType.ScrollUp;
            _ScrollUpButton.Position = 2;
            _ScrollDownButton.SetMultilineLabels(SoftpanelResources.ScrollDown);
            _ScrollDownButton.Click = new EventHandler(On_ScrollDownButton_Clicked);
            _ScrollDownButton.ButtonData = PagingEventArgs.PagingType.ScrollDown;
            _ScrollDownButton.Position = 3;
            _FirstPageButton.SetMultilineLabels(SoftpanelResources.FirstPage);
            _FirstPageButton.Click = new EventHandler(On_FirstPageButton_Clicked);
            _FirstPageButton.ButtonData = PagingEventArgs.PagingType.FirstPage;
            _FirstPageButton.Position = 4;
            _LastPageButton.SetMultilineLabels(SoftpanelResources.LastPage);
            _LastPageButton.Click = new EventHandler(On_LastPageButton_Clicked);
            _LastPageButton.ButtonData = PagingEventArgs.PagingType.LastPage;
            _LastPageButton.Position = 5;
                
            // Keys are added in the same order as their positions, 0 to 5.
            this.Add(_PreviousPageButton);
            this.Add(_NextPageButton);
            this.Add(_ScrollUpButton);
            this.Add(_ScrollDownButton);
            this.Add(_FirstPageButton);
            this.Add(_LastPageButton);

            // Name is referenced in Artisan Mode; Title is shown on SoftPanel
            this.Name = _res.GetString("ViewSetting");
            this.Title = _res.GetString("ViewSetting");
        }

        #region Paging Buttons

        private void On_PreviousPageButton_Clicked(Object sender, System.EventArgs e)
        {
            // A fresh PagingEventArgs is made on every press and carries only the paging type. The
            // soft key's sender is forwarded unchanged to the metrics window.
            PagingEventArgs eventArgs = new PagingEventArgs(PagingEventArgs.PagingType.PrevPage);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, eventArgs);
        }
        private void On_NextPageButton_Clicked(Object sender, System.EventArgs e)
        {
            PagingEventArgs eventArgs = new PagingEventArgs(PagingEventArgs.PagingType.NextPage);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, eventArgs);
        }
        private void On_ScrollUpButton_Clicked(Object sender, System.EventArgs e)
        {
            // Scroll requests take the same path as page requests; only the PagingType in the args
            // differs.
            PagingEventArgs eventArgs = new PagingEventArgs(PagingEventArgs.PagingType.ScrollUp);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, eventArgs);
        }
        private void On_ScrollDownButton_Clicked(Object sender, System.EventArgs e)
        {
            PagingEventArgs eventArgs = new PagingEventArgs(PagingEventArgs.PagingType.ScrollDown);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, eventArgs);
        }
        private void On_FirstPageButton_Clicked(Object sender, System.EventArgs e)
        {
            // FirstPage and LastPage go through the same OnPagingUpdate entry point as the
            // relative moves, again differing only in the PagingType they carry.
            PagingEventArgs eventArgs = new PagingEventArgs(PagingEventArgs.PagingType.FirstPage);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, eventArgs);
        }
        private void On_LastPageButton_Clicked(Object sender, System.EventArgs e)
        {
            PagingEventArgs eventArgs = new PagingEventArgs(PagingEventArgs.PagingType.LastPage);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, eventArgs);
        }
        #endregion
    }
}
