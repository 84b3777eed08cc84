using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.TdEvm
{
    /// <summary>
    /// View selection panel: offers five views as a single one-of-N group bound to the "ViewSwitch"
    /// parameter.
    /// </summary>
    internal class EvmViewDisplayPanelInfo : ViewDisplayPanelInfo
    {

        private TdEvmViewContainer _parentView;
        private IOneOfNSelectionSoftKeyInfo _error;
        private IOneOfNSelectionSoftKeyInfo _numeric;
        private IOneOfNSelectionSoftKeyInfo _summary;
        private IOneOfNSelectionBranchSoftKeyInfo _iqPolar;
        private IOneOfNSelectionBranchSoftKeyInfo _cdp;
       
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">a reference to the data dictionary containing pertinent IParameter objects.</param>
        /// <param name="args">Any constructor arguments.</param>
        public EvmViewDisplayPanelInfo(IDataDictionary dict, object[] args)
            : base(dict, args)
        {
            // _parentView is read before InitializePanelInfo runs, because the code domain power
            // branch captures it; if it is null, that branch gets a null argument.
            if (args != null && args.Length > 0 && args[0] != null)
            {
                _parentView = args[0] as TdEvmViewContainer;
            }
            // The softkeys must exist before CreateSelections groups them.
            InitializePanelInfo();
            CreateSelections();
        }
        
        /// <summary>
        /// Initializes the panel info. Creates all of the softkeyinfo objects (besides any One-of-N SoftKeyInfo objects)
        /// and adds them to the panel info object. 
        /// </summary>
        private void InitializePanelInfo()
        {
            // Create all soft key info objects using the factory. These object exist independent of a specific panel.
            _error = SoftKeyInfoFactory.CreateInstance(_error);
            
            _numeric = SoftKeyInfoFactory.CreateInstance(_numeric);
            
            _summary = SoftKeyInfoFactory.CreateInstance(_summary);
            
            _iqPolar = SoftKeyInfoFactory.CreateInstance(_iqPolar);

            _cdp = SoftKeyInfoFactory.CreateInstance(_cdp);
            

            //  Initialize
            //
            // vsa-tdscdma 201-056 order the softkey's label string in proper order
            //
            _iqPolar.ButtonData = ViewSelect.IQPOLAR;
            // The branch keys open a settings panel; the immediate-action keys switch the view
            // directly.
            _iqPolar.ButtonStyle = BranchStyle.Stacked;
            _iqPolar.Enabled = true;
            _iqPolar.HelpContext = 26834;
            _iqPolar.KeyState = 0;
            _iqPolar.LabelText1 = "I/Q Measured";
            _iqPolar.LabelText2 = "Polar Graph";
            _iqPolar.Name = "_iqPolar";
            // Position sets the on-screen order: polar, error, code domain, summary, numeric.
            _iqPolar.Position = 1;
            _iqPolar.UserEnabled = true;
            _iqPolar.Visible = true;
            // The polar branch opens its settings panel with no constructor arguments.
            _iqPolar.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaIqPolarViewSettingsPanelInfo), new object[0]);
            
            _error.ButtonData = ViewSelect.ERROR;
            _error.ButtonStyle = ImmediateActionStyle.QuadView;
            _error.Enabled = true;
            _error.HelpContext = 26835;
            _error.KeyState = 0;
            _error.LabelText1 = "I/Q Error";
            _error.SupplementalText = "(Quad View)";
            _error.Name = "_error";
            _error.Position = 2;
            _error.UserEnabled = true;
            _error.Visible = true;

            _cdp.ButtonData = ViewSelect.CDP;
            _cdp.ButtonStyle = BranchStyle.Stacked;
            _cdp.Enabled = true;
            _cdp.HelpContext = 26923;
            _cdp.KeyState = 0;
            _cdp.LabelText1 = "Code Domain";
            _cdp.LabelText2 = "Power";
            _cdp.Name = "_cdp";
            _cdp.Position = 3;
            _cdp.UserEnabled = true;
            _cdp.Visible = true;
            // The code domain key opens the summary view settings panel, passing the parent view
            // as args[0].
            _cdp.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaSummaryViewSettingsPanelInfo), new object[]{_parentView});


            _summary.ButtonData = ViewSelect.SUMMARY;
            _summary.ButtonStyle = ImmediateActionStyle.VidBW;
            _summary.Enabled = true;
            _summary.HelpContext = 26927;
            _summary.KeyState = 0;
            _summary.LabelText1 = "Capture Time";
            _summary.LabelText2 = "Summary";
            _summary.Name = "_summary";
            _summary.Position = 4;
            _summary.UserEnabled = true;
            _summary.Visible = true;
        
            _numeric.ButtonData = ViewSelect.NUMERIC;
            _numeric.ButtonStyle = ImmediateActionStyle.VidBW;
            _numeric.Enabled = true;
            _numeric.HelpContext = 26928;
            _numeric.KeyState = 0;
            _numeric.LabelText1 = "Numeric";
            _numeric.LabelText2 = "Results";
            _numeric.Name = "_numeric";
            _numeric.Position = 5;
            _numeric.UserEnabled = true;
            _numeric.Visible = true;

            // Add softkey info's to panel
            Add(_iqPolar);
            Add(_error);
            Add(_summary);
            Add(_numeric);
            Add(_cdp);

            // This is the help topic for the panel as a whole, separate from the per-key topics.
            HelpContext = 26831;
        }
        
        /// <summary>
        /// Adds all of the One-of-N Selections to the panel.
        /// </summary>
        private void CreateSelections()
        {
            // The order of this list sets the one-of-N selection order and matches the Position
            // values.
            OneOfNInfoList vsaVsettingsList = new OneOfNInfoList(_iqPolar, _error, _cdp, _summary, _numeric);

            //
            // vsa-tdscdma 201-056 changed to iternal _viewSwitch parameter to bind
            // because it was with help property ViewSelect.SQIQ
            IEnumParameter viewSelectParam = _dataDictionary["ViewSwitch"] as IEnumParameter;
            // If "ViewSwitch" is absent or not an enum parameter, the group is added without a
            // binding.
            if (viewSelectParam != null)
            {
                vsaVsettingsList.BindParameter = viewSelectParam;
            }


            // Add the group to the panel
            OneOfNInfoListCollection.Add(vsaVsettingsList);
        }

    }
}
