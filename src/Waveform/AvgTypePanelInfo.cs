/*
 * Builds the Average Type panel: an Auto key bound to the "Average Type Auto" flag plus three
 * exclusive choices, power (RMS), log-power (video) and voltage averaging, grouped in a one-of-N
 * list bound to "Average Type". Each choice carries its AverageStateFactory.AverageType value as
 * ButtonData, and every key returns to the previous panel after use. CreateKeys runs before
 * AddKeys, which registers the selection group and then places the keys.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.IntWindow;
using Agilent.SA.Measurements.Argument;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Resources;

namespace Agilent.SA.Measurements.Waveform
{
    internal class AvgTypePanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// Groups the three choice keys so the one matching the bound Average Type parameter is
        /// shown as selected.
        /// </summary>
        protected OneOfNInfoList m_selections;
        protected IAutoSoftKeyInfo _AutoBtn;
        protected IOneOfNSelectionSoftKeyInfo _PwrAvgBtn;
        protected IOneOfNSelectionSoftKeyInfo _LogPwrAvgBtn;
        protected IOneOfNSelectionSoftKeyInfo _VoltageAvgBtn;

        #endregion

        #region Ctors

        public AvgTypePanelInfo(IDataDictionary data) : this(data, new object[] { })
        {
        }

        public AvgTypePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "AvgType";
            Title = SoftpanelResources.AvgTypeTitle;
            HelpContext = 9524;
            CreateKeys(args);
            AddKeys(args);
        }

        #endregion

        #region Create Keys

        protected virtual void CreateKeys(object[] args)
        {
            m_selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _PwrAvgBtn, _LogPwrAvgBtn, _VoltageAvgBtn });
            m_selections.BindParameter = _dataDictionary.SafeGet<IParameter>("Average Type");

            _AutoBtn = SoftKeyInfoFactory.CreateInstance(_AutoBtn);
            _AutoBtn.Name = "m_auto";
            _AutoBtn.ButtonStyle = ImmediateActionStyle.Default;
            _AutoBtn.SetMultilineLabels(SoftpanelResources.Auto);
            _AutoBtn.Position = 0;
            _AutoBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average Type Auto");
            // Pressing Auto, like each choice below, returns to the previous panel.
            _AutoBtn.BranchContext = ReturnToPrevious;
            // All keys share the panel's help ID 9524.
            _AutoBtn.HelpContext = 9524;

            _PwrAvgBtn = SoftKeyInfoFactory.CreateInstance(_PwrAvgBtn);
            _PwrAvgBtn.ButtonStyle = ImmediateActionStyle.ToggleSelectable;
            _PwrAvgBtn.SetMultilineLabels(SoftpanelResources.PwrAvg);
            _PwrAvgBtn.SetMultilineSupplemental(SoftpanelResources.Rms);
            _PwrAvgBtn.Position = 1;
            _PwrAvgBtn.HelpContext = 9524;
            // ButtonData is what ties this key to a value of the bound parameter, here power
            // averaging.
            _PwrAvgBtn.ButtonData = AverageStateFactory.AverageType.PowerAvg;
            _PwrAvgBtn.BranchContext = ReturnToPrevious;
            // Each choice joins m_selections right after it is configured, giving the group its
            // three members.
            m_selections.Add(_PwrAvgBtn);
            _LogPwrAvgBtn = SoftKeyInfoFactory.CreateInstance(_LogPwrAvgBtn);
            _LogPwrAvgBtn.ButtonStyle = ImmediateActionStyle.ToggleSelectable;
            _LogPwrAvgBtn.SetMultilineLabels(SoftpanelResources.LogPwrAvg);
            _LogPwrAvgBtn.SetMultilineSupplemental(SoftpanelResources.Video);
            _LogPwrAvgBtn.Position = 2;
            _LogPwrAvgBtn.HelpContext = 9524;
            _LogPwrAvgBtn.ButtonData = AverageStateFactory.AverageType.LogPowerVideoAvg;
            _LogPwrAvgBtn.BranchContext = ReturnToPrevious;
            m_selections.Add(_LogPwrAvgBtn);
            _VoltageAvgBtn = SoftKeyInfoFactory.CreateInstance(_VoltageAvgBtn);
            // Like the other two choices, this key uses the ToggleSelectable style.
            _VoltageAvgBtn.ButtonStyle = ImmediateActionStyle.ToggleSelectable;
            _VoltageAvgBtn.SetMultilineLabels(SoftpanelResources.VoltAvg);
            _VoltageAvgBtn.Position = 3;
            _VoltageAvgBtn.HelpContext = 9524;
            _VoltageAvgBtn.ButtonData = AverageStateFactory.AverageType.VoltageAvg;
            _VoltageAvgBtn.BranchContext = ReturnToPrevious;
            m_selections.Add(_VoltageAvgBtn);
        }

        #endregion

        #region Add Softkeys

        /// <summary>
        /// The null checks let an overriding CreateKeys leave keys out.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            // The selection group is registered with the panel before its member keys are added.
            OneOfNInfoListCollection.Add(m_selections);
            if (_AutoBtn != null)
                Add(_AutoBtn);
            if (_PwrAvgBtn != null)
                Add(_PwrAvgBtn);
            if (_LogPwrAvgBtn != null)
                Add(_LogPwrAvgBtn);
            if (_VoltageAvgBtn != null)
                Add(_VoltageAvgBtn);
        }

        #endregion
    }
}
