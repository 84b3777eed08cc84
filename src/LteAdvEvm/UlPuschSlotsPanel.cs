/*
 * Builds the softkey panel that edits the PUSCH allocations of the selected uplink user, following
 * the same pattern as the PUCCH subframe panel. The constructor creates the field parameters and
 * pages of keys, and hides the HomQam16 modulation unless the carrier enables it. The add, delete
 * and move handlers call MeasViewContainer.RbEdit, rebind Context to the selected PUSCH
 * allocation, and refresh key states through AdjustButtonsEnabled. That method also runs when a
 * connected allocation list reports a new SelectedIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Metadata;
using Agilent.SA.TM.Lte;
using Agilent.Vsa.LTE;
using Keysight.SA.Data;
using ObjModel=Agilent.SA.Vsa.LTE.ObjectModel;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	internal class UlPuschSlotsPanel : EditMappingBase
	{
        private IActiveFunctionSoftKeyInfo _rbStart;
        private IActiveFunctionSoftKeyInfo _rbEnd;
        private IOneOfNMenuSoftKeyInfo _modType;
        private IActiveFunctionSoftKeyInfo _powerBoost;
        private IActiveFunctionSoftKeyInfo _dmrsGroup;
        private IActiveFunctionSoftKeyInfo _dmrsSeq;
        private IActiveFunctionSoftKeyInfo _dmrsCyclicShift;
        private IActiveFunctionSoftKeyInfo _dmrsPowerBoost;
        private IRotarySoftKeyInfo _mirroring;
        private IImmediateActionSoftKeyInfo _addSlot;
        private IImmediateActionSoftKeyInfo _deleteSlot;
        private IImmediateActionSoftKeyInfo _moveDown;
        private IImmediateActionSoftKeyInfo _moveUp;
        private IIntParameter _rbStartParam;
        private IIntParameter _rbEndParam;
        private IEnumParameter _modTypeParam;
        private IRelativeAmplitudeParameter _powerBoostParam;
        private IIntParameter _dmrsGroupParam;
        private IIntParameter _dmrsSeqParam;
        private IIntParameter _dmrsCyclicShiftParam;
        private IRelativeAmplitudeParameter _dmrsPowerBoostParam;
        private IEnumParameter _mirroringParam;
        /// <summary>
        /// Cached so DisconnectEvents unsubscribes from the same collection that ConnectEvents
        /// subscribed to.
        /// </summary>
        private LteAllocations _allocations;
        /// <summary>
        /// Compared against the list's SelectedIndex so only real selection changes cause a
        /// refresh.
        /// </summary>
        private int _selectedAllocIndex = -1;

		public UlPuschSlotsPanel(IDataDictionary data,
            object[] args) : base(data, args)
		{            
            _rbStartParam = CreateRbParameter("RBStart", LteResources.RbStart);
            _rbEndParam = CreateRbParameter("RBEnd", LteResources.RbEnd);
            _modTypeParam = CreateEnumParameter("ModType", LteResources.ModType, typeof(LteModFmt));
            _powerBoostParam = CreatePowerBoostParameter("PowerBoost", LteResources.Power);
                       
            _dmrsGroupParam = CreateIntParameter("DmrsGroup", LteResources.DmrsGroup);
            _dmrsSeqParam = CreateIntParameter("DmrsSeq", LteResources.DmrsSeq);
            _dmrsCyclicShiftParam = CreateIntParameter("DmrsCyclicShift", LteResources.DmrsCyclicShift);
            _dmrsPowerBoostParam = CreatePowerBoostParameter("DmrsPowerBoost", LteResources.DmrsPower);

            _mirroringParam = CreateEnumParameter("Mirroring", LteResources.Mirroring,
                typeof(LtePuschMirroring));

            // HomQam16 stays in the modulation choices only when the carrier's DemodLTEHOMEnabled
            // flag is true.
            bool homEnabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled").Value;
            if (!homEnabled)
                _modTypeParam.Members.Remove(LteModFmt.HomQam16);

            _rbStart = AddActiveFunctionSoftKey(LteResources.RbStart, _rbStartParam,
                929300);
            _rbEnd = AddActiveFunctionSoftKey(LteResources.RbEnd, _rbEndParam, 
                929301);
            _modType = AddOneOfNMenuSoftKey(LteResources.ModType, _modTypeParam, 929302,
				929164,
				929358,
				929166,
				55058);
            _powerBoost = AddActiveFunctionSoftKey(LteResources.Power, _powerBoostParam,
                929306);            
            // Page 1 holds RB start, RB end, modulation and power. Page 2 holds the DMRS keys and
            // mirroring, and page 3 the actions. FocusProperty depends on this layout.
            AddPageBreak();
                        
            _dmrsGroup = AddActiveFunctionSoftKey(LteResources.DmrsGroup, _dmrsGroupParam,
                929303);
            _dmrsSeq = AddActiveFunctionSoftKey(LteResources.DmrsSeq, _dmrsSeqParam,
                929304);
            _dmrsCyclicShift = AddActiveFunctionSoftKey(LteResources.DmrsCyclicShiftKeyLabel, _dmrsCyclicShiftParam,
                929305);
            _dmrsPowerBoost = AddActiveFunctionSoftKey(LteResources.DmrsPower, _dmrsPowerBoostParam, 
                930779);
            
            // The radio rotary key maps the Even label to EvenOdd and Odd to OddEven, bound to
            // _mirroringParam.
            _mirroring = SoftKeyInfoFactory.CreateInstance(_mirroring);
			_mirroring.ButtonStyle = RotaryStyle.Radio;
			_mirroring.LabelText1 =  LteResources.CurrTxNb;
			_mirroring.HelpContext = 940886;
			_mirroring.AddElement(LteResources.Even, LtePuschMirroring.EvenOdd);
			_mirroring.AddElement(LteResources.Odd, LtePuschMirroring.OddEven);
			_mirroring.SelectedEnumParameter = _mirroringParam;
			Add(_mirroring);

            AddPageBreak();
			_addSlot = AddImmediateActionSoftKey(LteResources.Add, 
				OnAddAllocClick, 929298);            
			_deleteSlot = AddImmediateActionSoftKey(LteResources.Delete, 
				OnDeleteAllocClick, 929299);
			_moveUp = AddImmediateActionSoftKey(LteResources.MoveUp, 
				OnMoveSlotUp, 930778);
			_moveDown = AddImmediateActionSoftKey(LteResources.MoveDown, 
				OnMoveSlotDown, 930777);            
			// This may return without doing anything, since AdjustButtonsEnabled needs both
			// Description and a selected user.
			AdjustButtonsEnabled();

            HelpContext = 940885;
            Title = LteResources.PuschSlots;
		}

        #region Private Methods

        /// <summary>
        /// If the cast to LteAllocations fails, no handler is attached and selection changes will
        /// not refresh the keys.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            _LteUplinkUser user = SelectedULUser;
            if (user != null)
            {
                _allocations = user.PUSCH.Allocations as LteAllocations;
                if (_allocations != null)
                {
                    _allocations.PropertyChanged += new PropertyChangedEventHandler(OnAllocations_PropertyChanged);
                    _selectedAllocIndex = _allocations.SelectedIndex;
                }
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_allocations != null)
                _allocations.PropertyChanged -= new PropertyChangedEventHandler(OnAllocations_PropertyChanged);
        }

        /// <summary>
        /// AddAllocation is called with no count check. The 20-allocation limit is applied only
        /// through _addSlot.Enabled.
        /// </summary>
        private void OnAddAllocClick(object sender, EventArgs e)
		{
            MeasViewContainer.RbEdit.AddAllocation();

            Context = SelectedULAlloc as INotifyPropertyChanged;
            InitializeParameters();             
            AdjustButtonsEnabled();
		}

		/// <summary>
		/// Deletion is unconditional here; whether the key can be pressed is governed by
		/// _deleteSlot.Enabled.
		/// </summary>
		private void OnDeleteAllocClick(object sender, EventArgs e)
		{		
            MeasViewContainer.RbEdit.DeleteAllocation();
            
            Context = SelectedULAlloc as INotifyPropertyChanged;
            // With no allocation left selected, focus moves to the user's PUSCH allocation list.
            if (Context == null && SelectedULUser != null)
                MeasViewContainer.SetFocus(SelectedULUser.PUSCH.Allocations, string.Empty);

            InitializeParameters();
            AdjustButtonsEnabled();
		}

		private void OnMoveSlotDown(object sender, EventArgs e)
		{            
            MeasViewContainer.RbEdit.MoveSlotDown();

            Context = SelectedULAlloc as INotifyPropertyChanged;
            AdjustButtonsEnabled();            
		}

		private void OnMoveSlotUp(object sender, EventArgs e)
		{            
            MeasViewContainer.RbEdit.MoveSlotUp();

            Context = SelectedULAlloc as INotifyPropertyChanged;
            AdjustButtonsEnabled();            
		}

        /// <summary>
        /// Only a SelectedIndex that differs from the cached value triggers a refresh.
        /// </summary>
        private void OnAllocations_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedIndex" && _selectedAllocIndex != _allocations.SelectedIndex)
            {
                _selectedAllocIndex = _allocations.SelectedIndex;
                AdjustButtonsEnabled();
            }
        }

        private void AdjustButtonsEnabled()
        {
            // Without a Description or a selected user, every key keeps its current state.
            if (this.Description == null || this.SelectedULUser == null)
                return;            

            _LteUplinkUser ulUser = this.SelectedULUser;
            int allocCount = ulUser.PUSCH.Allocations.Count;
            // Add needs manual RB mode, fewer than 20 allocations and a non-negative
            // NextUnusedSlot(true,true). Each move key needs at least one allocation and a
            // NextUnusedSlot result other than -1.
            _addSlot.Enabled = !IsRbAuto && (allocCount < 20) && !(ulUser.PUSCH.Allocations.NextUnusedSlot(true,true) < 0);
            _deleteSlot.Enabled = (allocCount > 0);
            _moveDown.Enabled  = (allocCount > 0) && !(ulUser.PUSCH.Allocations.NextUnusedSlot(false,true) == -1);
            _moveUp.Enabled  = (allocCount > 0) && !(ulUser.PUSCH.Allocations.NextUnusedSlot(true,false) == -1);

            //
            // Enable/Disable the available parameter panel choices based on the current allocation.
            //                
            bool allocationExists = !IsRbAuto && (allocCount > 0);
            // Unlike the PUCCH panel, RB start here does not depend on the selected index. Each
            // field needs manual RB mode, at least one allocation and its own couple flag cleared.
            _rbStartParam.Enabled = allocationExists && !ulUser.PUSCH.RBStartCouple;
            _rbEndParam.Enabled = allocationExists && !ulUser.PUSCH.RBEndCouple;
            _modTypeParam.Enabled = allocationExists && !ulUser.PUSCH.ModTypeCouple;
            _powerBoostParam.Enabled = allocationExists && !ulUser.PUSCH.PowerBoostCouple;            
            _dmrsGroupParam.Enabled = allocationExists && !ulUser.PUSCH.DmrsGroupCouple;
            _dmrsSeqParam.Enabled = allocationExists && !ulUser.PUSCH.DmrsSeqCouple;
            _dmrsCyclicShiftParam.Enabled = allocationExists && !ulUser.PUSCH.DmrsCyclicShiftCouple;
            _dmrsPowerBoostParam.Enabled = allocationExists && !ulUser.PUSCH.DmrsPowerBoostCouple;
            _mirroringParam.Enabled = allocationExists && !ulUser.PUSCH.MirroringCouple;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The names match the parameter names given to the Create calls in the constructor, and a
        /// fresh array is returned on every read.
        /// </summary>
        protected override string[] ShadowProperties
        {
            get
            {
                string[] properties =
                {
                    "RBStart", "RBEnd", "ModType", "PowerBoost",
                    "DmrsGroup", "DmrsSeq", "DmrsCyclicShift", "DmrsPowerBoost",
                    "Mirroring"
                };

                return properties;
            }
        }

        protected override string FocusProperty
        {
            // Page 1 focuses RBStart and page 2 DmrsGroup. The action page gets an empty string.
            get
            {
                switch (CurrentPage)
                {
                    case 1: return GetFocusProperty("RBStart");
                    case 2: return GetFocusProperty("DmrsGroup");
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Base-class lookups of the selected allocation resolve to the PUSCH one, which the
        /// handlers assign to Context.
        /// </summary>
        protected override _LteAllocation SelectedULAlloc
        {
            get
            {
                return SelectedULPuschAlloc;
            }
        }
        #endregion
    }
}
