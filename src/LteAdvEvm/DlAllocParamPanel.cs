/*
 * Edits one downlink allocation of the selected downlink user: resource-block and slot ranges,
 * per-antenna EPRE, modulation type and power boost for each codeword, and a frame index in TDD.
 * The constructor creates the named parameters listed in ShadowProperties, lays out the soft keys
 * over three pages, and then computes which controls are enabled. The Add and Delete keys change
 * the allocation list through MeasViewContainer.RbEdit. Each then rebinds Context to the selected
 * allocation, calls InitializeParameters and recomputes enablement. Enablement depends on RB auto
 * mode, the allocation count, the codeword enables and the user's coupling flags.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System.ComponentModel;
using Agilent.SA.Measurements.Lte;
using Agilent.Vsa.LTE;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    using LteDuplexMode = Agilent.SA.Measurements.Lte.LteDuplexMode;
    internal class DlAllocParamPanel : EditMappingBase
    {
        #region Fields

        IActiveFunctionSoftKeyInfo _rbStart;
        IActiveFunctionSoftKeyInfo _rbEnd;
        IActiveFunctionSoftKeyInfo _slotStart;
        IActiveFunctionSoftKeyInfo _slotEnd;
        IActiveFunctionSoftKeyInfo _epre;
        IOneOfNMenuSoftKeyInfo _modType;
        IActiveFunctionSoftKeyInfo _powerBoost;
        IOneOfNMenuSoftKeyInfo _cw1ModType;
        IActiveFunctionSoftKeyInfo _cw1PowerBoost;
        IOneOfNMenuSoftKeyInfo _frameIndex;
        IImmediateActionSoftKeyInfo _addAlloc;
        IImmediateActionSoftKeyInfo _deleteAlloc;

        /// <summary>
        /// AdjustButtonsEnabled switches Enabled on these parameter objects; only the Add and
        /// Delete keys are toggled through their soft-key handles.
        /// </summary>
        IIntParameter _rbStartParam;
        IIntParameter _rbEndParam;
        IIntParameter _slotStartParam;
        IIntParameter _slotEndParam;
        IRelativeAmplitudeParameter _epreParam;
        IEnumParameter _modTypeParam;
        IEnumParameter _frameIndexParam;
        IRelativeAmplitudeParameter _powerBoostParam;
        IEnumParameter _cw1ModTypeParam;
        IRelativeAmplitudeParameter _cw1PowerBoostParam;

        /// <summary>
        /// Read once in the constructor and never refreshed; it decides whether the frame index key
        /// is added at all.
        /// </summary>
        LteDuplexMode _duplexMode;

        #endregion

        #region Constructor

        public DlAllocParamPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Stays Fdd when there is no MeasViewContainer to ask.
            _duplexMode = LteDuplexMode.Fdd;

            if (this.MeasViewContainer != null)
            {
                _duplexMode = MeasViewContainer.DuplexMode;
            }

            // Each verbatim @"\n" inserts a backslash and an n between the codeword name and the
            // setting name.
            string modTypeLabel = LteResources.Codeword0 + @"\n" + LteResources.ModType;
            string powerBoostLabel = LteResources.Codeword0 + @"\n" + LteResources.PowerBoost;
            string cw1ModTypeLabel = LteResources.Codeword1 + @"\n" + LteResources.ModType;
            string cw1PowerBoostLabel = LteResources.Codeword1 + @"\n" + LteResources.PowerBoost;

            string idxText = LteResources.FrameIndex;

            _rbStartParam = CreateRbParameter("RBStart", LteResources.RbStart);
            _rbEndParam = CreateRbParameter("RBEnd", LteResources.RbEnd);
            _slotStartParam = CreateIntParameter("SlotStart", LteResources.SlotStart, 19, 0);
            _slotEndParam = CreateIntParameter("SlotEnd", LteResources.SlotEnd, 19, 0);
            _epreParam = CreatePowerBoostParameter("PerAntennaEPRE", LteResources.Epre);
            _modTypeParam = CreateEnumParameter("ModType", modTypeLabel, typeof(LteModFmt));
            _powerBoostParam = CreatePowerBoostParameter("PowerBoost", powerBoostLabel);
            _cw1ModTypeParam = CreateEnumParameter("CW1ModType", cw1ModTypeLabel, typeof(LteModFmt));
            _cw1PowerBoostParam = CreatePowerBoostParameter("CW1PowerBoost", cw1PowerBoostLabel);
            // The FrameIndex parameter is always created and listed in ShadowProperties, even
            // though its soft key exists only in TDD.
            _frameIndexParam = CreateEnumParameter("FrameIndex", idxText, typeof(LteFrameNum));

            // look to see if HOM is enabled
            bool i_bIsHomEnabled = ((IParameter<bool>)_dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled")).Value;

            // remove HOM modes for downlink PDCCH
            if (!i_bIsHomEnabled)
            {
                // UserHom is removed from both codeword modulation enums before their soft keys
                // are added below.
                _modTypeParam.Members.Remove(LteModFmt.UserHom);
                _cw1ModTypeParam.Members.Remove(LteModFmt.UserHom);
            }

            _rbStart = AddActiveFunctionSoftKey(LteResources.RbStart, _rbStartParam, MeasurementHelp.LteDlEdAllocRbStart);
            _rbEnd = AddActiveFunctionSoftKey(LteResources.RbEnd, _rbEndParam, MeasurementHelp.LteDlEdAllocRbEnd);
            _slotStart = AddActiveFunctionSoftKey(LteResources.SlotStart, _slotStartParam, MeasurementHelp.LteDlEdAllocSlotStart);
            _slotEnd = AddActiveFunctionSoftKey(LteResources.SlotEnd, _slotEndParam, MeasurementHelp.LteDlEdAllocSlotEnd);
            _epre = AddActiveFunctionSoftKey(LteResources.Epre, _epreParam, MeasurementHelp.LteDlAllocPerAntennaEPRE);
            _modType = AddOneOfNMenuSoftKey(modTypeLabel, _modTypeParam, MeasurementHelp.LteDlEdAllocModFmt, new int[] { MeasurementHelp.LteDlEdAllocModFmt0, MeasurementHelp.LteDlEdAllocModFmt1, MeasurementHelp.LteDlEdAllocModFmt2, MeasurementHelp.LteDlEdAllocModFmt3 });
            _modType.MenuTitle = LteResources.ModType;
            // Page 1 holds the RB, slot, EPRE and codeword 0 modulation keys; page 2 holds
            // codeword 0 power boost, the codeword 1 keys and, in TDD, the frame index; page 3
            // holds Add and Delete.
            AddPageBreak();

            _powerBoost = AddActiveFunctionSoftKey(powerBoostLabel, _powerBoostParam, MeasurementHelp.LteDlEdAllocPower);
            _cw1ModType = AddOneOfNMenuSoftKey(cw1ModTypeLabel, _cw1ModTypeParam, MeasurementHelp.LteDlAllocCW1ModFmt, new int[] { MeasurementHelp.LteDlEdAllocModFmt0, MeasurementHelp.LteDlEdAllocModFmt1, MeasurementHelp.LteDlEdAllocModFmt2, MeasurementHelp.LteDlEdAllocModFmt3 });
            _cw1ModType.MenuTitle = LteResources.ModType;
            _cw1PowerBoost = AddActiveFunctionSoftKey(cw1PowerBoostLabel, _cw1PowerBoostParam, MeasurementHelp.LteDlAllocCW1PowerBoost);
            if (_duplexMode == LteDuplexMode.Tdd)
            {
                _frameIndex = AddOneOfNMenuSoftKey(idxText, _frameIndexParam, MeasurementHelp.LteDlAllocFrameIndex, new int[] { MeasurementHelp.LteDlAllocFrameIndex, MeasurementHelp.LteDlAllocFrameIndex });
            }

            AddPageBreak();
            _addAlloc = AddImmediateActionSoftKey(LteResources.Add, new EventHandler(OnAddAllocClick), MeasurementHelp.LteDlAllocAdd);
            _deleteAlloc = AddImmediateActionSoftKey(LteResources.Delete, new EventHandler(OnDeleteAllocClick), MeasurementHelp.LteDlAllocDelete);
            // Sets the initial enable state; within this class it is recomputed only by the Add
            // and Delete handlers.
            AdjustButtonsEnabled();

            HelpContext = MeasurementHelp.LteDlAlloc;
            Title = LteResources.DownlinkAllocations;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each name must match one passed to a Create...Parameter call in the constructor.
        /// </summary>
        protected override string[] ShadowProperties
        {
            get
            {
                return new string[]
                {
                    "RBStart",
                    "RBEnd",
                    "SlotStart",
                    "SlotEnd",
                    "PerAntennaEPRE",
                    "ModType",
                    "PowerBoost",
                    "CW1ModType",
                    "CW1PowerBoost",
                    "FrameIndex"
                };
            }
        }

        protected override string FocusProperty
        {
            get
            {
                // Focus goes to RBStart only on page 1; every other page returns an empty string,
                // meaning no focus property.
                if (CurrentPage == 1)
                {
                    return GetFocusProperty("RBStart");
                }
                return string.Empty;
            }
        }

        #endregion

        #region Callbacks

        void OnAddAllocClick(object sender, EventArgs e)
        {
            // The allocation must be added first so that SelectedDLAlloc, read on the next line,
            // already refers to it; enablement is recomputed last because the count has changed.
            MeasViewContainer.RbEdit.AddAllocation();

            // set the context to the newly selected allocation so that the ActiveContext will refresh
            Context = SelectedDLAlloc as INotifyPropertyChanged;

            // these is needed to keep the parameters linked to the new allocation
            InitializeParameters();

            AdjustButtonsEnabled();
        }

        void OnDeleteAllocClick(object sender, EventArgs e)
        {
            // Deletion comes first so that SelectedDLAlloc afterwards yields the allocation that
            // remains selected.
            MeasViewContainer.RbEdit.DeleteAllocation();

            // set the context to the remaining selected allocation, or null if there is none
            Context = SelectedDLAlloc as INotifyPropertyChanged;

            // if the Context is null, select the user so that the input bubbles will refresh
            if (Context == null)
            {
                // With no allocation left, focus moves to the user's Allocations collection, with
                // an empty property name.
                MeasViewContainer.SetFocus(SelectedDLUser.Allocations, string.Empty);
            }

            // these is needed to keep the parameters linked to the new allocation
            InitializeParameters();

            AdjustButtonsEnabled();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Recomputes which controls can be used. With a null Description it returns at once and
        /// leaves the previous state.
        /// </summary>
        private void AdjustButtonsEnabled()
        {
            _DemodLTE o_aDemod = Description;

            if (o_aDemod == null)
            {
                return;
            }

            // With no selected user the count stays 0. Add is then enabled unless RB is automatic,
            // Delete is disabled, and every editing parameter is disabled.
            int i_cntDlAlloc = 0;
            _LteDownlinkUser o_aDlUser = SelectedDLUser;
            if (o_aDlUser != null)
            {
                i_cntDlAlloc = o_aDlUser.Allocations.Count;
            }

            // Both duplex modes give a limit of 250. Example: with 250 allocations, Add is
            // disabled.
            int maxAlloc = _duplexMode == LteDuplexMode.Fdd ? 250 : 250;

            _addAlloc.Enabled = !IsRbAuto && i_cntDlAlloc < maxAlloc;
            _deleteAlloc.Enabled = i_cntDlAlloc > 0;

            // Editing needs manual RB mode and at least one allocation; the checks below add the
            // codeword enables and the coupling flags.
            bool bEnabled = !IsRbAuto && i_cntDlAlloc > 0;
            // When UsePerAntennaEPRE is set, EPRE becomes editable unless it is coupled, and
            // codeword 0 power boost is locked; codeword 1 power boost does not check this flag.
            _epreParam.Enabled = bEnabled && o_aDlUser != null && o_aDemod.UsePerAntennaEPRE && !o_aDlUser.PerAntennaEPRECouple;
			_modTypeParam.Enabled = bEnabled && o_aDlUser != null && o_aDlUser.CW0Enable && !o_aDlUser.ModTypeCouple;
			_powerBoostParam.Enabled = bEnabled && o_aDlUser != null && o_aDlUser.CW0Enable && !o_aDlUser.PowerBoostCouple && !o_aDemod.UsePerAntennaEPRE;
			_cw1ModTypeParam.Enabled = bEnabled && o_aDlUser != null && o_aDlUser.CW1Enable && !o_aDlUser.CW1ModTypeCouple;
			_cw1PowerBoostParam.Enabled = bEnabled && o_aDlUser != null && o_aDlUser.CW1Enable && !o_aDlUser.CW1PowerBoostCouple;

            // The RB and slot range parameters follow bEnabled alone.
            foreach (IParameter o_aParam in new IParameter[] { _rbStartParam, _rbEndParam, _slotStartParam, _slotEndParam })
            {
                o_aParam.Enabled = bEnabled;
            }
        }

        #endregion
    }
}
