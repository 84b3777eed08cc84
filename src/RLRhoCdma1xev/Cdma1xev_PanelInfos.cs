/*
 * Builds two soft-key panels for the RhoCdma1xev measurement and the small types they use. The
 * first panel shows three mutually exclusive keys. Each key writes one value of the
 * "RhoCdma1xev_Disp_IQ Polar Vec Constln" enum parameter and then calls Previous(). The same keys
 * are also grouped in a OneOfNInfoList bound to that parameter. The second panel shows six
 * immediate-action keys; each builds a PagingEventArgs and passes it to the CdpMetricsWindow of a
 * view container taken from the constructor args. Both panels create their ResourceManager before
 * InitializeSoftPanelInfo, because initialization reads the panel and key strings from it.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Measurements.RhoCdma1xevMeasPresentationCommon;
using Agilent.SA.Application.ResourceCatalog;
using MeasPresentationCommon;
using MeasPresentationCommon.VsaObjectModel;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    #region ViewDisplay_ViewSetting_VecConstln_PanelInfo
    /// <summary>
    /// Summary description for RhoCdma1xev_Meas___ViewDisplay_ViewSetting_VecConstln_PanelInfo.
    /// </summary>
    public class RhoCdma1xev_Meas___ViewDisplay_ViewSetting_VecConstln_PanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Both constructors do the same setup, and the order matters: _res must exist before
        /// InitializeSoftPanelInfo reads labels from it, and _IQPolarVecConstln is the parameter
        /// the click handlers write.
        /// </summary>
        public RhoCdma1xev_Meas___ViewDisplay_ViewSetting_VecConstln_PanelInfo(IDataDictionary data)
            : base(data)
        {
            _res = new ResourceManager(@"Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            _IQPolarVecConstln = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
            InitializeSoftPanelInfo(data);
            this.HelpContext = 28592;
        }


        /// <summary>
        /// The args array is only forwarded to the base class; this panel uses nothing from it.
        /// </summary>
        public RhoCdma1xev_Meas___ViewDisplay_ViewSetting_VecConstln_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _res = new ResourceManager(@"Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            _IQPolarVecConstln = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
            InitializeSoftPanelInfo(data);
            this.HelpContext = 28592;
        }

        /// <summary>
        /// Creates three one-of-N keys at positions 0, 1 and 2. Each key shares help context 28592
        /// with the panel. Each field passed to CreateInstance still holds its current value, which
        /// is null on first initialization.
        /// </summary>
        private void InitializeSoftPanelInfo(IDataDictionary data)
        {
            //button 1
            _VecConstlnButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_VecConstlnButton);
            _VecConstlnButton.SetMultilineLabels(_res.GetString("VecConstln"));
            // ButtonData carries the same enum value that On_VecConstlnButton_Clicked writes,
            // keeping the key and its handler in step; the other two keys follow the same pattern.
            _VecConstlnButton.ButtonData = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.VecConstln;
            _VecConstlnButton.Click = new EventHandler(On_VecConstlnButton_Clicked);
            _VecConstlnButton.Position = 0;
            _VecConstlnButton.HelpContext = 28592;
            //button 2
            _vectorButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_vectorButton);
            _vectorButton.SetMultilineLabels(_res.GetString("Vector"));
            _vectorButton.ButtonData = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Vector;
            _vectorButton.Click = new EventHandler(On_VectorButton_Clicked);
            _vectorButton.Position = 1;
            _vectorButton.HelpContext = 28592;
            //button 3
            _constellationButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_constellationButton);
            _constellationButton.SetMultilineLabels(_res.GetString("Constellation"));
            _constellationButton.ButtonData = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Constellation;
            _constellationButton.Click = new EventHandler(On_ConstellationButton_Clicked);
            _constellationButton.Position = 2;
            _constellationButton.HelpContext = 28592;

            // add to panel
            Add(_VecConstlnButton);
            Add(_vectorButton);
            Add(_constellationButton);
            // The panel's Name and Title reuse the "VecConstln" string that also labels the first
            // key.
            this.Name = _res.GetString("VecConstln");
            this.Title = _res.GetString("VecConstln");

            // bind to UI content
            OneOfNInfoList info = new OneOfNInfoList();
            info.Add(_VecConstlnButton);
            info.Add(_vectorButton);
            info.Add(_constellationButton);
            info.BindParameter = data.SafeGet<IParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
            OneOfNInfoListCollection.Add(info);
        }

        /// <summary>
        /// The value is assigned before Previous() so the new display choice is written before the
        /// panel navigates back.
        /// </summary>
        private void On_VecConstlnButton_Clicked(object sender, EventArgs e)
        {
            _IQPolarVecConstln.Value = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.VecConstln;
            Previous();
        }

        /// <summary>
        /// Same pattern as the first handler, selecting the Vector value.
        /// </summary>
        private void On_VectorButton_Clicked(object sender, EventArgs e)
        {
            _IQPolarVecConstln.Value = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Vector;
            Previous();
        }

        /// <summary>
        /// Same pattern as the first handler, selecting the Constellation value.
        /// </summary>
        private void On_ConstellationButton_Clicked(object sender, EventArgs e)
        {
            _IQPolarVecConstln.Value = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Constellation;
            Previous();
        }

        private ResourceManager _res;

        /// <summary>
        /// Enum parameter written by all three click handlers.
        /// </summary>
        private IEnumParameter _IQPolarVecConstln;
        private IOneOfNSelectionSoftKeyInfo _VecConstlnButton;
        private IOneOfNSelectionSoftKeyInfo _vectorButton;
        private IOneOfNSelectionSoftKeyInfo _constellationButton;
    }
    #endregion

    #region ViewSettings_PanelInfo
    /// <summary>
    /// Summary description for RhoCdma1xev_Meas___ViewSettings_PanelInfo.
    /// </summary>
    public class RhoCdma1xev_Meas___ViewSettings_PanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// This overload receives no args, so _theDisp is left null and no view container is known
        /// to the paging handlers.
        /// </summary>
        public RhoCdma1xev_Meas___ViewSettings_PanelInfo(IDataDictionary data)
            : base(data)
        {
            _theDisp = null;
            _res = new ResourceManager(@"Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            InitializeSoftPanelInfo(data);
        }

        public RhoCdma1xev_Meas___ViewSettings_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Requires args to hold at least two elements, with args[1] an
            // RLRhoCdma1xevViewContainer. A shorter array throws IndexOutOfRangeException, and
            // another type throws InvalidCastException.
            _theDisp = (RLRhoCdma1xevViewContainer)args[1];
            _res = new ResourceManager(@"Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

            InitializeSoftPanelInfo(data);
        }

        /// <summary>
        /// Creates six immediate-action keys at positions 0 through 5. Their labels come from
        /// SoftpanelResources, while only the panel Name and Title come from _res. Unlike the first
        /// panel, these keys set no HelpContext and form no OneOfNInfoList, since they trigger
        /// actions rather than select a value.
        /// </summary>
        private void InitializeSoftPanelInfo(IDataDictionary data)
        {
            //button 1
            _PreviousPageButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_PreviousPageButton);
            _PreviousPageButton.SetMultilineLabels(SoftpanelResources.PreviousPage);
            _PreviousPageButton.Click = new EventHandler(On_PreviousPageButton_Clicked);
            // ButtonData holds the same PagingType that On_PreviousPageButton_Clicked sends, so
            // the key and its handler describe the same action.
            _PreviousPageButton.ButtonData = PagingEventArgs.PagingType.PrevPage;
            _PreviousPageButton.Position = 0;

            //button 2
            _NextPageButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_NextPageButton);
            _NextPageButton.SetMultilineLabels(SoftpanelResources.NextPage);
            _NextPageButton.Click = new EventHandler(On_NextPageButton_Clicked);
            _NextPageButton.ButtonData = PagingEventArgs.PagingType.NextPage;
            _NextPageButton.Position = 1;
            
            //button 3
            _ScrollUpButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_ScrollUpButton);
            _ScrollUpButton.SetMultilineLabels(SoftpanelResources.ScrollUp);
            _ScrollUpButton.Click = new EventHandler(On_ScrollUpButton_Clicked);
            _ScrollUpButton.ButtonData = PagingEventArgs.PagingType.ScrollUp;
            _ScrollUpButton.Position = 2;

            //button 4
            _ScrollDownButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_ScrollDownButton);
            _ScrollDownButton.SetMultilineLabels(SoftpanelResources.ScrollDown);
            _ScrollDownButton.Click = new EventHandler(On_ScrollDownButton_Clicked);
            _ScrollDownButton.ButtonData = PagingEventArgs.PagingType.ScrollDown;
            _ScrollDownButton.Position = 3;

            //button 5
            _FirstPageButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_FirstPageButton);
            _FirstPageButton.SetMultilineLabels(SoftpanelResources.FirstPage);
            _FirstPageButton.Click = new EventHandler(On_FirstPageButton_Clicked);
            _FirstPageButton.ButtonData = PagingEventArgs.PagingType.FirstPage;
            _FirstPageButton.Position = 4;

            //button 6
            _LastPageButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_LastPageButton);
            _LastPageButton.SetMultilineLabels(SoftpanelResources.LastPage);
            _LastPageButton.Click = new EventHandler(On_LastPageButton_Clicked);
            _LastPageButton.ButtonData = PagingEventArgs.PagingType.LastPage;
            _LastPageButton.Position = 5;

            // add to panel
            this.Add(_PreviousPageButton);
            this.Add(_NextPageButton);
            this.Add(_ScrollUpButton);
            this.Add(_ScrollDownButton);
            this.Add(_FirstPageButton);
            this.Add(_LastPageButton);
            this.Name = _res.GetString("ViewSetting");
            this.Title = _res.GetString("ViewSetting");
        }

        /// <summary>
        /// Wraps the action in a PagingEventArgs and forwards it, with the original sender, to the
        /// container's CdpMetricsWindow. Previous() is not called, so the panel stays open for
        /// repeated paging.
        /// </summary>
        private void On_PreviousPageButton_Clicked(object sender, EventArgs e)
        {
            PagingEventArgs ev = new PagingEventArgs(PagingEventArgs.PagingType.PrevPage);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, ev);

            //not close the panel for immediate soft keys
        }

        /// <summary>
        /// Same forwarding as the previous-page handler, with NextPage.
        /// </summary>
        private void On_NextPageButton_Clicked(object sender, EventArgs e)
        {
            PagingEventArgs ev = new PagingEventArgs(PagingEventArgs.PagingType.NextPage);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, ev);
        }

        /// <summary>
        /// Same forwarding pattern, with ScrollUp.
        /// </summary>
        private void On_ScrollUpButton_Clicked(object sender, EventArgs e)
        {
            PagingEventArgs ev = new PagingEventArgs(PagingEventArgs.PagingType.ScrollUp);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, ev);
        }

        /// <summary>
        /// Same forwarding pattern, with ScrollDown.
        /// </summary>
        private void On_ScrollDownButton_Clicked(object sender, EventArgs e)
        {
            PagingEventArgs ev = new PagingEventArgs(PagingEventArgs.PagingType.ScrollDown);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, ev);
        }

        /// <summary>
        /// Same forwarding pattern, with FirstPage.
        /// </summary>
        private void On_FirstPageButton_Clicked(object sender, EventArgs e)
        {
            PagingEventArgs ev = new PagingEventArgs(PagingEventArgs.PagingType.FirstPage);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, ev);
        }

        /// <summary>
        /// Same forwarding pattern, with LastPage.
        /// </summary>
        private void On_LastPageButton_Clicked(object sender, EventArgs e)
        {
            PagingEventArgs ev = new PagingEventArgs(PagingEventArgs.PagingType.LastPage);
            _theDisp.CdpMetricsWindow.OnPagingUpdate(sender, ev);
        }

        /// <summary>
        /// View container whose CdpMetricsWindow receives every paging request; it is set only by
        /// the args constructor.
        /// </summary>
        private RLRhoCdma1xevViewContainer _theDisp;
        private ResourceManager _res;

        private IImmediateActionSoftKeyInfo _PreviousPageButton;
        private IImmediateActionSoftKeyInfo _NextPageButton;
        private IImmediateActionSoftKeyInfo _ScrollUpButton;
        private IImmediateActionSoftKeyInfo _ScrollDownButton;
        private IImmediateActionSoftKeyInfo _FirstPageButton;
        private IImmediateActionSoftKeyInfo _LastPageButton;
    }
#endregion

    /// <summary>
    /// Event data carrying a single PagingType. It is fixed at construction and exposed read-only
    /// through PagingTypeValue.
    /// </summary>
    public class PagingEventArgs : EventArgs
    {
        /// <summary>
        /// The declaration order gives PrevPage the value 0 through LastPage the value 5, which
        /// matches the Position assigned to each paging key. For example, ScrollDown is 3, and the
        /// scroll-down key sits at position 3.
        /// </summary>
        public enum PagingType
        {
            PrevPage,
            NextPage,
            ScrollUp,
            ScrollDown,
            FirstPage,
            LastPage,
        }

        public PagingEventArgs(PagingType pagingType)
        {
            m_pagingType = pagingType;
        }

        public PagingType PagingTypeValue
        {
            get { return m_pagingType; }
        }

        private PagingType m_pagingType;
    }

    /// <summary>
    /// The values are static readonly rather than const, so callers read them at run time instead
    /// of having 1, 2 and 4 compiled into their own code.
    /// </summary>
    public class MarkerTypeNum
    {
        public static readonly int Normal = 1;
        public static readonly int Delta = 2;
        public static readonly int Off = 4;
    }
}
