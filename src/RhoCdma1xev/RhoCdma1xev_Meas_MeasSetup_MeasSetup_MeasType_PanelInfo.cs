/*
 * Presents a one-of-N menu for the measurement-type parameter, with relative and absolute choices
 * in dBm and W. Both constructors create the resource manager and fetch the parameter before
 * calling InitializeSoftPanelInfo. That method builds four selection keys, tags each with its enum
 * value in ButtonData, and groups them in a OneOfNInfoList bound under the same parameter key.
 * Each click handler writes its key's enum value to the parameter and then calls Previous(). The
 * second constructor passes args to the base class and does not read it otherwise.
 */
using System;
using System.Text;
using System.Resources;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;

using System.Reflection;


namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// RhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasType_PanelInfo 
    /// </summary>
    /// <CreatedDate>
    ///		2/27/2005 5:40:28 PM
    /// </CreatedDate>
    /// <ModifiedDate>
    ///		2/27/2005 5:40:34 PM
    /// </ModifiedDate>
    public class RhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasType_PanelInfo : SoftPanelInfo
    {
        //For localization
        private System.Resources.ResourceManager _res;

        /// <summary>
        /// Declared in the same order as the positions 0–3 they are given in
        /// InitializeSoftPanelInfo.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _relativeLogButton;
        private IOneOfNSelectionSoftKeyInfo _relativeLinearButton;
        private IOneOfNSelectionSoftKeyInfo _absoluteLogButton;
        private IOneOfNSelectionSoftKeyInfo _absoluteLinearButton;

        /// <summary>
        /// Written directly by the four click handlers. The OneOfNInfoList binds a parameter
        /// fetched again, under the same key string, from the data argument.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter _measType;

        public RhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasType_PanelInfo(IDataDictionary data): base(data)
        {
            // For localization
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

            // Fetched before InitializeSoftPanelInfo so that the handlers it wires up have a
            // target; this key string matches the one used for BindParameter.
            _measType = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("RhoCdma1xev_Meas_Meas Type");

            InitializeSoftPanelInfo(data);
            HelpContext = 28308;
        }

        /// <summary>
        /// Same setup as the one-argument constructor; args only reaches the base class.
        /// </summary>
        public RhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasType_PanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // For localization
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

            _measType = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("RhoCdma1xev_Meas_Meas Type");

            InitializeSoftPanelInfo(data);
            HelpContext = 28308;
        }

        /// <summary>
        /// Initialize SoftPanelInfo for the measurement type menu
        /// </summary>
        private void InitializeSoftPanelInfo(IDataDictionary data)
        {
            // The fields are null on entry and are passed to the factory unchanged. Each result is
            // cast to the selection-key interface, so a mismatched instance throws
            // InvalidCastException.
            _relativeLogButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_relativeLogButton);
            _relativeLinearButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_relativeLinearButton);
            _absoluteLogButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_absoluteLogButton);
            _absoluteLinearButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_absoluteLinearButton);

            _relativeLogButton.SetMultilineLabels(_res.GetString("RelativeLog"));
            // ButtonData carries the enum value this key stands for, and its click handler writes
            // that same value. When a choice is added or changed, both places must be kept in
            // step.
            _relativeLogButton.ButtonData = Enum_RhoCdma1xev_Meas_MeasType.RelativeDbm;
            _relativeLogButton.Click += new EventHandler(On_RelativeLogButton_Clicked);
            _relativeLogButton.Position = 0;
            _relativeLogButton.HelpContext = 28308;

            _relativeLinearButton.SetMultilineLabels(_res.GetString("RelativeLinear"));
            _relativeLinearButton.ButtonData = Enum_RhoCdma1xev_Meas_MeasType.RelativeW;
            _relativeLinearButton.Click += new EventHandler(On_RelativeLinearButton_Clicked);
            _relativeLinearButton.Position = 1;
            _relativeLinearButton.HelpContext = 28308;

            _absoluteLogButton.SetMultilineLabels(_res.GetString("AbsoluteLog"));
            _absoluteLogButton.ButtonData = Enum_RhoCdma1xev_Meas_MeasType.AbsoluteDbm;
            _absoluteLogButton.Click += new EventHandler(On_AbsoluteLogButton_Clicked);
            _absoluteLogButton.Position = 2;
            _absoluteLogButton.HelpContext = 28308;

            _absoluteLinearButton.SetMultilineLabels(_res.GetString("AbsoluteLinear"));
            _absoluteLinearButton.ButtonData = Enum_RhoCdma1xev_Meas_MeasType.AbsoluteW;
            _absoluteLinearButton.Click += new EventHandler(On_AbsoluteLinearButton_Clicked);
            _absoluteLinearButton.Position = 3;
            _absoluteLinearButton.HelpContext = 28308;

            Add(_relativeLogButton);
            Add(_relativeLinearButton);
            Add(_absoluteLogButton);
            Add(_absoluteLinearButton);

            // Name and Title come from a shared catalog string, not from _res.
            Name = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasTypeTitle;
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasTypeTitle;

            OneOfNInfoList onInfoList = new OneOfNInfoList();
            onInfoList.Add(_relativeLogButton);
            onInfoList.Add(_relativeLinearButton);
            onInfoList.Add(_absoluteLogButton);
            onInfoList.Add(_absoluteLinearButton);
            // Uses the data argument rather than _dataDictionary, but with the same key string as
            // _measType.
            onInfoList.BindParameter = data.SafeGet<IParameter>("RhoCdma1xev_Meas_Meas Type");
            this.OneOfNInfoListCollection.Add(onInfoList);
        }

        /// <summary>
        /// Each handler sets the parameter first and only then calls Previous(), so the new value
        /// is stored before Previous() runs.
        /// </summary>
        private void On_RelativeLogButton_Clicked(object sender, EventArgs e)
        {
            _measType.Value = Enum_RhoCdma1xev_Meas_MeasType.RelativeDbm;
            Previous();
        }

        private void On_RelativeLinearButton_Clicked(object sender, EventArgs e)
        {
            _measType.Value = Enum_RhoCdma1xev_Meas_MeasType.RelativeW;
            Previous();
        }

        private void On_AbsoluteLogButton_Clicked(object sender, EventArgs e)
        {
            _measType.Value = Enum_RhoCdma1xev_Meas_MeasType.AbsoluteDbm;
            Previous();
        }

        private void On_AbsoluteLinearButton_Clicked(object sender, EventArgs e)
        {
            _measType.Value = Enum_RhoCdma1xev_Meas_MeasType.AbsoluteW;
            Previous();
        }
    }
}
