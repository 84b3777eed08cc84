/*
 * Builds the Meas Type subpanel. It creates three selection keys, each tagged with a RefType
 * value, and puts them into a one-of-N list bound to the "MeasType" enum parameter. Each key
 * returns to the previous panel when pressed. The keys must be created before the list is built,
 * because the list is filled from the three fields.
 */
using System;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Subpanel used for the Meas Type softkey
    /// </summary>
    internal class MeasTypePanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _totalPwrRef;
        private IOneOfNSelectionSoftKeyInfo _psdRef;
        private IOneOfNSelectionSoftKeyInfo _peakRef;

        /// <summary>
        /// Delegates to the two-argument constructor with null arguments.
        /// </summary>
        public MeasTypePanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public MeasTypePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Runs first so that the three fields are filled before they are copied into the
            // one-of-N list.
            InitializePanel();

            var oneOfNInfoList = new Agilent.SA.Application.OneOfNInfoList(new IOneOfNSelectionInfo[]{
                _totalPwrRef, _psdRef, _peakRef
            });

            //_dataDictionary is a protected member of the parent class
            var mode = _dataDictionary.SafeGet<IEnumParameter>("MeasType");
            // If the parameter cannot be found, the list is still registered but is left unbound.
            if (mode != null)
                oneOfNInfoList.BindParameter = mode;

            //OneOfNInfoListCollection is a protected member of the parent class
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        //Private helper function to Create and initialize softkeys and panel
        private void InitializePanel()
        {
            _totalPwrRef = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_totalPwrRef);
            _psdRef = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_psdRef);
            _peakRef = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_peakRef);
            
            // ButtonData holds the RefType value this key stands for in the bound list.
            _totalPwrRef.ButtonData = RefType.TotalPwrRef;
            _totalPwrRef.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Regular;
            _totalPwrRef.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
            _totalPwrRef.Enabled = true;
            _totalPwrRef.HelpContext = 9013;
            _totalPwrRef.KeyState = SoftKeyStates.On;
            _totalPwrRef.SetMultilineLabels("Total Power Ref");
            _totalPwrRef.UserEnabled = true;
            _totalPwrRef.Visible = true;
            
            _psdRef.ButtonData = RefType.PSDRef;
            _psdRef.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Regular;
            _psdRef.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
            _psdRef.Enabled = true;
            _psdRef.HelpContext = 9013;
            _psdRef.KeyState = SoftKeyStates.On;
            _psdRef.SetMultilineLabels("PSD Ref");
            _psdRef.UserEnabled = true;
            _psdRef.Visible = true;
            
            _peakRef.ButtonData = RefType.PeakRef;
            _peakRef.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Regular;
            _peakRef.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
            _peakRef.Enabled = true;
            _peakRef.HelpContext = 9013;
            _peakRef.KeyState = SoftKeyStates.On;
            _peakRef.SetMultilineLabels("Spectrum Pk Ref");
            _peakRef.UserEnabled = true;
            _peakRef.Visible = true;

            // Insertion order sets the key order: total power, then PSD, then spectrum peak.
            Add(_totalPwrRef);
            Add(_psdRef);
            Add(_peakRef);

            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasTypeTitle;
            HelpContext = 9013;
        }
    }
}
