using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Soft panel for non-coontiguous measurement setup.
    /// </summary>
    public class MsrNonContiguousPanelInfo : SoftPanelInfo
    {
        /// <summary>Active function key used to enter Allocation break point value</summary>
        private IActiveFunctionSoftKeyInfo _allocBreakPointKey = null;

        /// <summary>
		/// Constructor Initializes the MsrNonContiguousPanelInfo class.
		/// </summary>
		/// <param name="dic">IDataDictionary</param>
        /// <param name="args">Constructor arguments for the panel</param>
		public MsrNonContiguousPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        /// <summary>
        /// Create softkeys for non-contiguous panel
        /// </summary>
        public override void InitializePanelInfo()
        {
            // The keys are built here rather than in the constructor, so they exist only after
            // InitializePanelInfo has run.
            base.InitializePanelInfo();
            this._allocBreakPointKey = SoftKeyInfoFactory.CreateInstance(this._allocBreakPointKey);
            this._allocBreakPointKey.ButtonStyle = ActiveFunctionStyle.AllStatesFlat;
            this._allocBreakPointKey.Enabled = true;
            this._allocBreakPointKey.HelpContext = (int)SAHelpIds.LteMeasSetupSoftkeysAllocationBreakPt;
            this._allocBreakPointKey.KeyState = SoftKeyStates.Normal;
            this._allocBreakPointKey.LabelText1 = "Allocation";
            this._allocBreakPointKey.LabelText2 = "Break Pt Carrier";
            this._allocBreakPointKey.Name = "_allocBreakPointKey";
            this._allocBreakPointKey.Position = 0;
            this._allocBreakPointKey.UserEnabled = true;
            this._allocBreakPointKey.Visible = true;
            // The "as" cast yields null if the entry is not an int parameter, and the key is then
            // left unbound.
            IIntParameter allocBreakPoint = this._dataDictionary.SafeGet(MeasParamNames.AllocationBreakPoint) as IIntParameter;
            this._allocBreakPointKey.SelectedDataParameter = allocBreakPoint;
            this.Add(this._allocBreakPointKey);

            // Name, title and help are set after the key is added; the panel Name is a fixed
            // string.
            this.Name = "NonContiguousPanel";
            this.Title = "Non-Contiguous";
            this.HelpContext = (int)SAHelpIds.LteMeasSetupSoftkeysNonContiguous;

        }
    } // class
} // namespace  
