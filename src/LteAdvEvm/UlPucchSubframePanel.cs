/*
 * Builds the softkey panel that edits the PUCCH allocations of the selected uplink user on the
 * selected component carrier. The constructor creates one parameter per allocation field, puts
 * them on softkey pages, and adds keys to add, delete and move allocations. Each action key calls
 * MeasViewContainer.RbEdit, rebinds Context to whatever allocation is then selected, and calls
 * AdjustButtonsEnabled. AdjustButtonsEnabled recomputes which keys are enabled from the allocation
 * count, the selected index, the auto-RB mode and the per-field couple flags. Between
 * ConnectEvents and DisconnectEvents, a change to the allocation list's SelectedIndex also
 * triggers that recompute.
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
using ObjModel = Agilent.SA.Vsa.LTE.ObjectModel;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	internal class UlPucchSubframePanel : EditMappingBase
	{
        /// <summary>
        /// Softkeys shown on the panel; each is paired below with the parameter it edits.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _rbStart;
        private IOneOfNMenuSoftKeyInfo _format;
        private IActiveFunctionSoftKeyInfo _cyclicShift;
        private IOneOfNMenuSoftKeyInfo _os;
        private IActiveFunctionSoftKeyInfo _powerBoost;
        private IActiveFunctionSoftKeyInfo _dmrsGroup;
        private IActiveFunctionSoftKeyInfo _dmrsPowerBoost;
        private IActiveFunctionSoftKeyInfo _n1Pucch;
        private IActiveFunctionSoftKeyInfo _n3Pucch;
        private IImmediateActionSoftKeyInfo _addSlot;
        private IImmediateActionSoftKeyInfo _deleteSlot;
        private IImmediateActionSoftKeyInfo _moveDown;
        private IImmediateActionSoftKeyInfo _moveUp;
        private IIntParameter _rbStartParam;
        private IEnumParameter _formatParam;
        private IIntParameter _cyclicShiftParam;
        private IEnumParameter _osParam;
        private IRelativeAmplitudeParameter _powerBoostParam;
        private IIntParameter _dmrsGroupParam;
        private IRelativeAmplitudeParameter _dmrsPowerBoostParam;
        private IIntParameter _n1PucchParam;
        private IIntParameter _n3PucchParam;
        /// <summary>
        /// Collection cached by ConnectEvents so DisconnectEvents can unsubscribe from the same
        /// instance.
        /// </summary>
        private LteAllocations _allocations;
        /// <summary>
        /// Last SelectedIndex seen, so the handler only reacts to a real change in selection.
        /// </summary>
        private int _selectedAllocIndex = -1;

		public UlPucchSubframePanel(IDataDictionary data, object[] args) : base(data, args)
		{
            // The selected carrier enum's value indexes LteAdvParamSet to pick that carrier's data
            // dictionary, and the PUCCH format parameter is read from there.
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            IEnumParameter pucchFormat = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTE_Auto_UL_U1_PUCCH_PucchFormat");

			_rbStartParam = CreateRbParameter("RBStart", LteResources.RbStart);
			_formatParam = CreateEnumParameter("Format", LteResources.Format, typeof(LtePucchFormatType));
            // The panel's format choices are trimmed to match the carrier: FormatFs2na and
            // FormatFs2a are removed when the carrier's own format parameter has them disabled.
            if (!pucchFormat.Members[LteAFormatType.FormatFs2na].Enabled)
                _formatParam.Members.Remove(LtePucchFormatType.FormatFs2na);
            if (!pucchFormat.Members[LteAFormatType.FormatFs2a].Enabled)
                _formatParam.Members.Remove(LtePucchFormatType.FormatFs2a);
			_cyclicShiftParam = CreateIntParameter("CyclicShift", LteResources.CyclicShift);		
			_osParam = CreateEnumParameter("OS", LteResources.Os, typeof(LteOsIndexType));
            _powerBoostParam = CreatePowerBoostParameter("PowerBoost", LteResources.Power);
			_dmrsGroupParam = CreateIntParameter("DmrsGroup", LteResources.DmrsGroup);	
			_dmrsPowerBoostParam = CreatePowerBoostParameter("DmrsPowerBoost", LteResources.DmrsPower);
			_n1PucchParam = CreateIntParameter("N1", LteResources.N1Pucch);
			_n3PucchParam = CreateIntParameter("N3", LteResources.N3Pucch);
            
			_rbStart = AddActiveFunctionSoftKey(LteResources.RbStart, _rbStartParam,
				929335);
            _format = AddOneOfNMenuSoftKey(LteResources.Format,_formatParam,929340,
				929341,
				929342,
				929343,
				929344,
				929345,
				929346,
				940823,
				940824,
				940825,
				55013,
				55014 );
			_cyclicShift = AddActiveFunctionSoftKey(LteResources.CyclicShift, _cyclicShiftParam,
				930791);			
            _os = AddOneOfNMenuSoftKey(LteResources.Os, _osParam, 929339,
				930792,
				930793,
				930794);
			
            _powerBoost = AddActiveFunctionSoftKey(LteResources.Power, _powerBoostParam,
                929347);
            // The page breaks split the keys into three pages: RB start through power, DMRS group
            // through N3, then the allocation actions. FocusProperty relies on this order.
            AddPageBreak();
			
            _dmrsGroup = AddActiveFunctionSoftKey(LteResources.DmrsGroup, _dmrsGroupParam,
                929337);			
            _dmrsPowerBoost = AddActiveFunctionSoftKey(LteResources.DmrsPower, _dmrsPowerBoostParam, 
                930795);			
            _n1Pucch = AddActiveFunctionSoftKey(LteResources.N1Pucch, _n1PucchParam,
                929248);
            _n3Pucch = AddActiveFunctionSoftKey(LteResources.N3Pucch, _n3PucchParam,
				55027);
            AddPageBreak();
			
            _addSlot = AddImmediateActionSoftKey(LteResources.Add, 
				OnAddAllocClick, 929333);            
			_deleteSlot = AddImmediateActionSoftKey(LteResources.Delete, 
				OnDeleteAllocClick, 929334);
			_moveUp = AddImmediateActionSoftKey(LteResources.MoveUp, 
				OnMoveSlotUp, 930790);
			_moveDown = AddImmediateActionSoftKey(LteResources.MoveDown, 
				OnMoveSlotDown, 930789);
			// Runs once at construction; it does nothing if no uplink user is selected yet.
			AdjustButtonsEnabled();

            HelpContext = 940903;
            Title = LteResources.PucchSubframe;
		}

        #region Private Methods

        /// <summary>
        /// If the user's allocation collection is not an LteAllocations, nothing is subscribed and
        /// selection changes will not refresh the keys.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            _LteUplinkUser user = SelectedULUser;
            if (user != null)
            {
                _allocations = user.PUCCH.Allocations as LteAllocations;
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

            // _allocations is not cleared here, so the next ConnectEvents simply replaces it.
            if (_allocations != null)
                _allocations.PropertyChanged -= new PropertyChangedEventHandler(OnAllocations_PropertyChanged);
        }

        /// <summary>
        /// Allows at most 20 allocations, the same limit AdjustButtonsEnabled uses. With no user
        /// selected the count stays 0, so AddAllocation is still called.
        /// </summary>
        private void OnAddAllocClick(object sender, EventArgs e)
		{            			
            _LteUplinkUser ulUser = SelectedULUser;
            int allocCount = 0;
            if (ulUser != null)
                allocCount = ulUser.PUCCH.Allocations.Count;

            if (allocCount < 20)
            {
                MeasViewContainer.RbEdit.AddAllocation();
                // Context is rebound to the newly selected allocation before InitializeParameters,
                // so the parameters load its values.
                Context = SelectedULAlloc as INotifyPropertyChanged;
                InitializeParameters(); 
            }
            AdjustButtonsEnabled();            
		}

		/// <summary>
		/// Deletion only happens when at least one allocation exists. The rebinding and refresh run
		/// either way.
		/// </summary>
		private void OnDeleteAllocClick(object sender, EventArgs e)
		{			
            _LteUplinkUser ulUser = SelectedULUser;
			int allocCount = 0;
            if (ulUser != null)
                allocCount = ulUser.PUCCH.Allocations.Count;

            if (allocCount > 0)            
                MeasViewContainer.RbEdit.DeleteAllocation();

            Context = SelectedULAlloc as INotifyPropertyChanged;
            // After deleting the last allocation nothing is selected, so focus moves to the
            // allocation list itself.
            if (Context == null && SelectedULUser != null)
                MeasViewContainer.SetFocus(SelectedULUser.PUCCH.Allocations, string.Empty);
            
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
        /// Other property changes and repeated notifications of the same index are ignored.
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
            _LteUplinkUser ulUser = SelectedULUser;
            if (ulUser == null)
                return;
            
            _LtePUCCH pucch = ulUser.PUCCH;
            _LteAllocations allocations = pucch.Allocations;
            int allocCount = allocations.Count;
            bool hasAlloc = allocCount > 0;
			int selectedIndex = allocations.SelectedIndex;

            // Add needs manual RB mode, fewer than 20 allocations and a non-negative
            // NextUnusedSlot(true,true). The move keys need at least one allocation and a
            // NextUnusedSlot result other than -1 for their argument pair.
            _addSlot.Enabled = !IsRbAuto && (allocCount < 20) && !(allocations.NextUnusedSlot(true,true) < 0);
            _deleteSlot.Enabled = hasAlloc;
            _moveDown.Enabled  = hasAlloc && !(allocations.NextUnusedSlot(false,true) == -1);
            _moveUp.Enabled  = hasAlloc && !(allocations.NextUnusedSlot(true,false) == -1);

			// While RB start is locked, its displayed value is copied from the selected
			// allocation. The parameter is briefly enabled around the write and disabled again.
			if (selectedIndex >= 0 && !_rbStartParam.Enabled)
			{
				int rbStart = allocations.Item(selectedIndex).RBStart;
				if (_rbStartParam.Value != rbStart)
				{
					_rbStartParam.Enabled = true;					
					_rbStartParam.Value = rbStart;
					_rbStartParam.Enabled = false;
				}
			}

            // Enable/Disable the parameter panel choices based on the current allocation.
            _rbStartParam.Enabled = !IsRbAuto & hasAlloc && selectedIndex % 2 == 0 && !pucch.RBStartCouple;
            _formatParam.Enabled = !IsRbAuto & hasAlloc && !pucch.FormatCouple;
            _cyclicShiftParam.Enabled = !IsRbAuto & hasAlloc && !pucch.CyclicShiftCouple;
            _osParam.Enabled = !IsRbAuto & hasAlloc && !pucch.OSCouple;
            _powerBoostParam.Enabled = !IsRbAuto & hasAlloc && !pucch.PowerBoostCouple;
            _dmrsGroupParam.Enabled = !IsRbAuto & hasAlloc && !pucch.DmrsGroupCouple;
            _dmrsPowerBoostParam.Enabled = !IsRbAuto & hasAlloc && !pucch.DmrsPowerBoostCouple;
            _n1PucchParam.Enabled = !IsRbAuto & hasAlloc && !pucch.N1Couple;
            _n3PucchParam.Enabled = !IsRbAuto & hasAlloc && !pucch.N3Couple;
		}

        #endregion

        #region Protected Methods

        /// <summary>
        /// These names match the parameter names passed to the Create calls in the constructor. A
        /// new array is built on each read.
        /// </summary>
        protected override string[] ShadowProperties
        {
            get
            {
                string[] properties =
                {
                    "RBStart", "Format", "CyclicShift", "OS", "PowerBoost",
                    "DmrsGroup", "DmrsPowerBoost", "N1", "N3"
                };

                return properties;
            }
        }

        // Get the property whose focus should be set.
        protected override string FocusProperty
        {
            // Page 1 focuses RBStart and page 2 DmrsGroup, the first key on each page. The action
            // page returns an empty string.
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
        /// Base-class lookups of the selected allocation resolve to the PUCCH one, which is what
        /// the handlers bind Context to.
        /// </summary>
        protected override _LteAllocation SelectedULAlloc
        {
            get
            {
                return SelectedULPucchAlloc;
            }
        }
        #endregion
    }
}
