/*
 * Builds the soft-key panel for editing the noise figure frequency list. It has a key that
 * branches to the table editor, keys that fill the list from start and stop frequencies or clear
 * it, and a key that branches to the choice of which list is edited. The constructor reads three
 * parameters from the data dictionary, builds the keys, and then sets the list key's readback from
 * the current selection. While events are connected, changes to the selected-list parameter
 * refresh that readback.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class EditFreqListPanelInfo : SoftPanelInfo
    {
        private IBranchSoftKeyInfo m_EditKey = null;
        private IImmediateActionSoftKeyInfo m_FillUsingStartStopFreqKey = null;
        private IImmediateActionSoftKeyInfo m_ClearTableKey = null;
        private IOneOfNBranchSoftKeyInfo m_SelectedFreqListKey = null;

        private IListParameter m_DisplayFrequencyList;
        private IEnumParameter m_SelectedFreqList;
        private IEnumParameter m_Dut;
        private NoiseFigureViewContainer m_ViewContainer;

        /// <summary>
        /// args[0] must be the NoiseFigureViewContainer, since it is cast directly and InitEditKey
        /// asks it for the table editor. The parameters are fetched before the keys are built
        /// because InitEditKey reads the display list's name and InitSelectedFreqListKey reads the
        /// DUT value.
        /// </summary>
        public EditFreqListPanelInfo(IDataDictionary dd, object[] args) : base(dd, args)
        {
            m_ViewContainer = (NoiseFigureViewContainer)args[0];
            m_DisplayFrequencyList = _dataDictionary.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
            m_SelectedFreqList = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedFreqList);
            m_Dut = _dataDictionary.SafeGet<IEnumParameter>("DUT");
            InitEditKey();
            InitImmediateActionKeys();
            InitSelectedFreqListKey();
            // This runs after InitSelectedFreqListKey because it writes to that key, replacing the
            // "RF" default with the actual selection.
            UpdataSelectedFreqListKey();            
            
            this.Name = "EditFreqListPanel";
            Title = SoftpanelResources.EditFreqListTitle;
            HelpContext = 27509;
        }

        private void InitEditKey()
        {
            m_EditKey = SoftKeyInfoFactory.CreateInstance(m_EditKey);
            m_EditKey.Name = "EditKey";
            m_EditKey.Position = 4;
            m_EditKey.SetMultilineLabels(SoftpanelResources.Edit);
            IBooleanParameter freqtableeditorchooser = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFFreqTableEditorState);
            TableEditorControl freqtableeditor = m_ViewContainer.GetTableEditorResult();
            // The same boolean parameter drives the editor control here and is handed to the
            // branch context below, together with that control and the list's display name.
            freqtableeditor.BindStateSource(freqtableeditorchooser);
            m_EditKey.BranchContext = new SoftPanelActivationInfo(typeof(NFFreqTableEditorPanelInfo), freqtableeditorchooser, freqtableeditor, m_DisplayFrequencyList.DisplayName);
            m_EditKey.HelpContext = 27596;
            this.Add(m_EditKey);
        }

        private void InitImmediateActionKeys()
        {
            m_FillUsingStartStopFreqKey = SoftKeyInfoFactory.CreateInstance(m_FillUsingStartStopFreqKey);
            m_FillUsingStartStopFreqKey.ButtonStyle = ImmediateActionStyle.NoPop;
            m_FillUsingStartStopFreqKey.Name = "FillUsingStartStopFreqKey";
            m_FillUsingStartStopFreqKey.Position = 2;
            m_FillUsingStartStopFreqKey.SetMultilineLabels(SoftpanelResources.FillUsingStartAndStopFreq);
            m_FillUsingStartStopFreqKey.Click = OnFillUsingStartStopFreqKeyClick;
            m_FillUsingStartStopFreqKey.HelpContext = 27514;
            this.Add(m_FillUsingStartStopFreqKey);
            
            m_ClearTableKey = SoftKeyInfoFactory.CreateInstance(m_ClearTableKey);
            m_ClearTableKey.ButtonStyle = ImmediateActionStyle.Normal;
            m_ClearTableKey.Name = "ClearTableKey";
            m_ClearTableKey.Position = 6;
            m_ClearTableKey.SetMultilineLabels(SoftpanelResources.ClearTable);
            m_ClearTableKey.Click = OnClearTableClick;
            m_ClearTableKey.HelpContext = 27515;
            this.Add(m_ClearTableKey);            
        }

        private void InitSelectedFreqListKey()
        {
            m_SelectedFreqListKey = SoftKeyInfoFactory.CreateInstance(m_SelectedFreqListKey);
            m_SelectedFreqListKey.Name = "SelectedFreqListKey";
            m_SelectedFreqListKey.Position = 0;            
            m_SelectedFreqListKey.ButtonStyle = OneOfNBranchStyle.Generic;
            m_SelectedFreqListKey.Readback1 = "RF";
            m_SelectedFreqListKey.SetMultilineLabels(SoftpanelResources.SelectedFreqList);
            m_SelectedFreqListKey.BranchContext = new SoftPanelActivationInfo(typeof(SelectedFreqListPanelInfo));

            // The selected-list key is usable only when the DUT is a downconverter. This is
            // checked once, at construction, and no handler here re-checks it when the DUT
            // changes.
            if ((DUTTypes)m_Dut.Value != DUTTypes.Downconverter)
            {
                m_SelectedFreqListKey.Enabled = false;
            }
            m_SelectedFreqListKey.HelpContext = 28038;
            this.Add(m_SelectedFreqListKey);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();            
            // The readback follows the selection only while this subscription exists, and
            // DisconnectEvents removes the same handler.
            m_SelectedFreqList.AfterValueChanged += OnSelectedFreqListChanged;            
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_SelectedFreqList.AfterValueChanged -= OnSelectedFreqListChanged;                     
        }

        private void OnFillUsingStartStopFreqKeyClick(object sender, EventArgs e)
        {
            NoiseFigureFunctions.FillFreqListFromStartStop(_dataDictionary);
        }

        private void OnClearTableClick(object sender, EventArgs e)
        {
            // Clears whichever user list is currently selected, not the displayed list held in
            // m_DisplayFrequencyList.
            IListParameter selectedlist = NoiseFigureFunctions.GetSelectedUserFreqList(_dataDictionary);
            NoiseFigureFunctions.ClearTable(_dataDictionary, selectedlist);
        }

		private void OnSelectedFreqListChanged(object sender, EventArgs e)
		{
			UpdataSelectedFreqListKey();	
		}

        private void UpdataSelectedFreqListKey()
        {
            // Maps the selection to a readback: RFFrequencyList gives "RF", LOFrequencyList gives
            // "LO", and any other value falls through to "IF".
            if ((NoiseFigureEnums.SelectedFreqList)m_SelectedFreqList.Value == NoiseFigureEnums.SelectedFreqList.RFFrequencyList)
            {
                m_SelectedFreqListKey.Readback1 = "RF";
            }
            else if ((NoiseFigureEnums.SelectedFreqList)m_SelectedFreqList.Value == NoiseFigureEnums.SelectedFreqList.LOFrequencyList)
            {
                m_SelectedFreqListKey.Readback1 = "LO";
            }
            else
            {
                m_SelectedFreqListKey.Readback1 = "IF";
            }
        }
    }
}
