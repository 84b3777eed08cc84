/*
 * Builds the Slot Phase soft panel, whose keys either edit slot phase parameters directly or open
 * the slot format and symbol boundary subpanels. The two branch keys have no parameter binding, so
 * their readback text is copied from the Slot Format and Symbol Boundary MS enum parameters, on
 * each AfterValueChanged and again through the ActiveContext callback. The constructor fetches
 * both parameters and creates the keys before wiring the handlers, because the handlers write into
 * those keys.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.MAC.PowerStep;

namespace Agilent.SA.Measurements.PowerStep
{
    /// <summary>
    /// Summary description for SlotPhasePanelInfo.
    /// </summary>
    internal class SlotPhasePanelInfo : SoftPanelInfo
    {
        #region Data Members
        IOneOfNBranchSoftKeyInfo m_SlotFormatBtn;
        IActiveFunctionSoftKeyInfo m_SyncStartSltBtn;
        IOneOfNBranchSoftKeyInfo m_SymbolBoundaryBtn;
        IActiveFunctionSoftKeyInfo m_MeasIntvlBtn;
        IRotarySoftKeyInfo m_TransientPeriodBtn;

        /// <summary>
        /// Both parameters are cached so the handlers can read current values without looking them
        /// up again.
        /// </summary>
        IEnumParameter _slotFormat;
        IEnumParameter _symbolBoundary;
        #endregion

        #region Constructor
        public SlotPhasePanelInfo(IDataDictionary data)
            : base(data)
        {
            // Both lookups come before AddKeys and event wiring, since the handlers read these
            // fields.
            _slotFormat       = data.SafeGet<IEnumParameter>("Slot Format");
            _symbolBoundary   = data.SafeGet<IEnumParameter>("Symbol Boundary MS");
            
            AddKeys();

            // A handler is registered only when its parameter was found.
            if( _slotFormat != null )
            {
                AddEventInfo(_slotFormat, OnSlotFormatChanged, "AfterValueChanged", true);
            }
            if (_symbolBoundary != null)
            {
                AddEventInfo(_symbolBoundary, OnSymbolBoundaryChanged, "AfterValueChanged", true);                
            }

            // Both readbacks are refreshed together. The handlers ignore sender and args, so
            // whatever ActiveContext passes is harmless.
            this.ActiveContext = ( sender, e ) =>
                                      {
                                          OnSlotFormatChanged(sender, e);
                                          OnSymbolBoundaryChanged(sender, e);
                                      };        
        }
        #endregion

        private void OnSymbolBoundaryChanged(object sender, EventArgs e)
        {
            // The readback is the enum value's ToString text.
            string val = _symbolBoundary.Value.ToString();
            m_SymbolBoundaryBtn.Readback1 = val;
        }

        private void OnSlotFormatChanged(object sender, EventArgs e)
        {
            // Readback text is set only for Auto and SF0 to SF5; any other value leaves the
            // previous readback unchanged.
            SlotFormatEnum format = ( SlotFormatEnum )_slotFormat.Value;
            switch ( format )
            {
                case SlotFormatEnum.Auto: m_SlotFormatBtn.Readback1  = "Auto"; break;
                case SlotFormatEnum.SF0:  m_SlotFormatBtn.Readback1  = "SF0"; break;
                case SlotFormatEnum.SF1:  m_SlotFormatBtn.Readback1  = "SF1"; break;
                case SlotFormatEnum.SF2:  m_SlotFormatBtn.Readback1  = "SF2"; break;
                case SlotFormatEnum.SF3:  m_SlotFormatBtn.Readback1  = "SF3"; break;
                case SlotFormatEnum.SF4:  m_SlotFormatBtn.Readback1  = "SF4"; break;
                case SlotFormatEnum.SF5:  m_SlotFormatBtn.Readback1  = "SF5"; break;
            }
        }

        private void AddKeys()
        {
            Title = "Slot Phase";
            Name = "_slotPhase";
            HelpContext = 16029;

            // Slot Format
            m_SlotFormatBtn = SoftKeyInfoFactory.CreateInstance(m_SlotFormatBtn);
            m_SlotFormatBtn.Name = "m_SlotFormatBtn";
            m_SlotFormatBtn.ButtonStyle = OneOfNBranchStyle.Spinner;
            m_SlotFormatBtn.LabelText1 = "Slot Format";
            m_SlotFormatBtn.HelpContext = 16024;
            // This is an initial readback, shown until OnSlotFormatChanged overwrites it.
            m_SlotFormatBtn.Readback1 = "SF0";
            // Pressing the key opens SlotFormatPanelInfo; this key's readback follows the Slot
            // Format parameter through the handler, not through a binding.
            m_SlotFormatBtn.BranchContext = new SoftPanelActivationInfo(typeof(SlotFormatPanelInfo));
            Add(m_SlotFormatBtn);

            // Sync Start Slot
            m_SyncStartSltBtn = SoftKeyInfoFactory.CreateInstance(m_SyncStartSltBtn);
            m_SyncStartSltBtn.Name = "m_SyncStartSltBtn";
            // The Binary key pairs an on/off boolean with an integer start slot.
            m_SyncStartSltBtn.ButtonStyle = ActiveFunctionStyle.Binary;
            m_SyncStartSltBtn.LabelText1 = "Sync Start Slt";
            m_SyncStartSltBtn.BinaryLeftText = "On";
            m_SyncStartSltBtn.BinaryRightText = "Off";
            m_SyncStartSltBtn.HelpContext = 16025;
            m_SyncStartSltBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Sync Start Slot State");
            m_SyncStartSltBtn.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Sync Start Slot");
            Add(m_SyncStartSltBtn);

            // Symbol Boundary
            m_SymbolBoundaryBtn = SoftKeyInfoFactory.CreateInstance(m_SymbolBoundaryBtn);
            m_SymbolBoundaryBtn.Name = "m_SymbolBoundaryBtn";
            m_SymbolBoundaryBtn.ButtonStyle = OneOfNBranchStyle.Drilldown;
            m_SymbolBoundaryBtn.LabelText1 = "Symbol";
            m_SymbolBoundaryBtn.LabelText2 = "Boundary";
            // This is an initial readback until OnSymbolBoundaryChanged runs.
            m_SymbolBoundaryBtn.Readback1 = "Auto";
            m_SymbolBoundaryBtn.HelpContext = 16043;
            // SymbolBoundaryPanelInfo writes the same Symbol Boundary MS parameter that this panel
            // listens to, so a choice made there comes back here as a readback.
            m_SymbolBoundaryBtn.BranchContext = new SoftPanelActivationInfo(typeof(SymbolBoundaryPanelInfo));
            Add(m_SymbolBoundaryBtn);
            // The blank key leaves an empty slot between the symbol boundary key and Meas Intvl.
            AddBlankKey();

            // Meas Intvl
            m_MeasIntvlBtn = SoftKeyInfoFactory.CreateInstance(m_MeasIntvlBtn);
            m_MeasIntvlBtn.Name = "m_MeasIntvlBtn";
            m_MeasIntvlBtn.ButtonStyle = ActiveFunctionStyle.EditAlwaysNoRb;
            m_MeasIntvlBtn.LabelText1 = "Meas Intvl";
            m_MeasIntvlBtn.HelpContext = 16096;
            // This key uses a parameter specific to slot phase, not a shared measurement interval.
            m_MeasIntvlBtn.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Meas Intvl Slot Phase");
            Add(m_MeasIntvlBtn);

            // Transient Period
            m_TransientPeriodBtn = SoftKeyInfoFactory.CreateInstance(m_TransientPeriodBtn);
            m_TransientPeriodBtn.Name = "m_TransientPeriodBtn";
            m_TransientPeriodBtn.ButtonStyle = RotaryStyle.PermanentVariableText;
            m_TransientPeriodBtn.LabelText1 = "Transient";
            m_TransientPeriodBtn.LabelText2 = "Period";
            // The two labels map to TransientType.Include and TransientType.Exclude in the
            // Transient Period enum parameter.
            m_TransientPeriodBtn.AddElement("Include", TransientType.Include);
            m_TransientPeriodBtn.AddElement("Exclude", TransientType.Exclude);
            m_TransientPeriodBtn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Transient Period");
            m_TransientPeriodBtn.HelpContext = 16097;
            Add(m_TransientPeriodBtn);
        }
    }
}
