using System;
using System.Resources;
using Keysight.SA.FrameworkInterface;  // Resource Catalog
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Summary description for JEITAStandardPanelInfo.
    /// </summary>
    public class JEITAStandardPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>Our JEITA standard menu items.</summary>
        protected IOneOfNSelectionSoftKeyInfo _AutoSenseButton;
        protected IOneOfNSelectionSoftKeyInfo _J30dBButton;
        protected IOneOfNSelectionSoftKeyInfo _J40dBButton;
        protected IOneOfNSelectionSoftKeyInfo _J50dBButton;
        #endregion

        /// <summary>
        /// Base constructor which takes only the data dictionary
        /// </summary>
        public JEITAStandardPanelInfo(IDataDictionary data) : base(data)
        {
            // The keys must be created in InitializeComponent before BindData assigns ButtonData
            // and adds them to the one-of-N list.
            InitializeComponent();
            AssignHelpMapIDs();
            BindData();
        }   // end constructor



        /// <summary>
        /// Create Soft keys using factory methods
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager mr = new ResourceManager(typeof(JEITAStandardPanelInfo));
            _AutoSenseButton = SoftKeyInfoFactory.CreateInstance(_AutoSenseButton);
            _J30dBButton = SoftKeyInfoFactory.CreateInstance(_J30dBButton);
            _J40dBButton = SoftKeyInfoFactory.CreateInstance(_J40dBButton);
            _J50dBButton = SoftKeyInfoFactory.CreateInstance(_J50dBButton);

            // AutoSenseButton
            _AutoSenseButton.ButtonStyle = ImmediateActionStyle.Normal;
            _AutoSenseButton.LabelText1 = mr.GetString("AutoSenseButtonLabelText1");
            _AutoSenseButton.SelectedKeyState = false; // boolean
            _AutoSenseButton.UserEnabled = false;
            _AutoSenseButton.BranchContext = ReturnToPrevious;
            _AutoSenseButton.Position = 0;
            // J30dBButton
            _J30dBButton.ButtonStyle = ImmediateActionStyle.Normal;
            _J30dBButton.LabelText1 = mr.GetString("J30dBButtonLabelText1");
            _J30dBButton.SelectedKeyState = false; // boolean
            _J30dBButton.UserEnabled = false;
            _J30dBButton.BranchContext = ReturnToPrevious;
            _J30dBButton.Position = 1;
            // J40dBButton
            _J40dBButton.ButtonStyle = ImmediateActionStyle.Normal;
            _J40dBButton.LabelText1 = mr.GetString("J40dBButtonLabelText1");
            _J40dBButton.SelectedKeyState = false; // boolean
            _J40dBButton.UserEnabled = false;
            _J40dBButton.BranchContext = ReturnToPrevious;
            _J40dBButton.Position = 2;
            // J50dBButton
            _J50dBButton.ButtonStyle = ImmediateActionStyle.Normal;
            _J50dBButton.LabelText1 = mr.GetString("J50dBButtonLabelText1");
            _J50dBButton.SelectedKeyState = false; // boolean
            _J50dBButton.UserEnabled = false;
            _J50dBButton.BranchContext = ReturnToPrevious;
            _J50dBButton.Position = 3;
            // Standard panel
            Add(_AutoSenseButton);
            Add(_J30dBButton);
            Add(_J40dBButton);
            Add(_J50dBButton);
            Title = mr.GetString("Title");
            Name = "Standard";
            ActiveContext = new EventHandler(this.OnActiveContext);
        }

        /// <summary>
        /// Assign key IDs
        /// </summary>
        private void AssignHelpMapIDs()
        {
        }

        /// <summary>
        /// This is the Active Context for the panel which will be SEM specific.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateKeyState();
        }

        /// <summary>
        /// Bind the data
        /// </summary>
        private void BindData()
        {
            // Each key's ButtonData is the enum value written to the JEITAStandard parameter when
            // that key is pressed.
            _AutoSenseButton.ButtonData = enumJEITAStandard.AutoSense;
            _J30dBButton.ButtonData = enumJEITAStandard.J30dB;
            _J40dBButton.ButtonData = enumJEITAStandard.J40dB;
            _J50dBButton.ButtonData = enumJEITAStandard.J50dB;

            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            oneOfNList.Add(_AutoSenseButton);
            oneOfNList.Add(_J30dBButton);
            oneOfNList.Add(_J40dBButton);
            oneOfNList.Add(_J50dBButton);

            // The bound parameter comes from the indexer with no null check, so this panel needs
            // JEITAStandard in the dictionary.
            oneOfNList.BindParameter =
                _dataDictionary["JEITAStandard"] as IParameter;

            // The list is registered here so that base.ConnectEvents can update the selected key
            // from the bound value.
            OneOfNInfoListCollection.Add(oneOfNList);
        }   //  end OnBindData

        protected override void ConnectEvents()
        {
            // be sure to do the OneOfn's Data Binding.  Don't assume that you can call this base method
            // after doing what you want to do in a panel.  This base class method will cause bound OneOfn keys
            // to update as per the bound state.  Therefore, call this base method first in ConnectEvents
            // implementations
            base.ConnectEvents();
        }   //  ConnectEvents

        /// <summary>
        /// The base call is made last, after any panel-specific teardown, in case teardown depends
        /// on base state.
        /// </summary>
        protected override void DisconnectEvents()
        {

            // Access Panel:  things bound within the OneOfNCollection are already automatically disconnected.
            // We call the base method last based on possible order dependency.
            // Therefore, call this base method last in DisconnectEvents implementations
            base.DisconnectEvents();
        }   //  DisconnectEvents

        /// <summary>
        /// Method to update the key state to reflect the mode the Analyzer is in
        /// </summary>
        private void UpdateKeyState()
        {
        }

        public Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo AutoSenseButton
        {
            get { return _AutoSenseButton; }
        }

        /// <summary>Termination 30dB [IOneOfNSelectionSoftKeyInfo]</summary>
        public Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo J30dBButton
        {
            get { return _J30dBButton; }
        }

        /// <summary>Termination 40dB [IOneOfNSelectionSoftKeyInfo]</summary>
        public Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo J40dBButton
        {
            get { return _J40dBButton; }
        }

        /// <summary>Termination 50dB [IOneOfNSelectionSoftKeyInfo]</summary>
        public Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo J50dBButton
        {
            get { return _J50dBButton; }
        }
    }   // class
} // namespace
