using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using AATS = Agilent.SA.Types.Annotations;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// SoftPanelInfo for the 802.11ac User Field Selection.
    /// </summary>
    internal class UserSelectPanelInfo : SoftPanelInfo
    {
        #region Members
        // The SoftKeys for this menu
        protected OneOfNInfoList userSelectField;
        #endregion

        #region Soft Keys
        // OneOfNFormat buttons on soft panel - listed in order
        protected IOneOfNSelectionSoftKeyInfo _SIG;
        protected IOneOfNSelectionSoftKeyInfo _SU;
        protected IOneOfNSelectionSoftKeyInfo _MU;
        #endregion

        #region Constructor
        /// <summary>
        /// UserSelectPanelInfo constructor.
        /// Calls another constructor that takes arguments.
        /// </summary>
        /// <param name="data">Class that contains the data dictionary.</param>
        public UserSelectPanelInfo(IDataDictionary data)
            : this(data, new Object[0])
        {
        }

        /// <summary>
        /// UserSelectPanelInfo constructor.
        /// Calls the base class constructor & sets up softkeys.
        /// </summary>
        /// <param name="data">Class that contains the data dictionary.</param>
        /// <param name="args">Arguments.</param>
        public UserSelectPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // This name identifies the panel, so changing it affects anything that looks the panel
            // up by name.
            Name = "UserSelect";
            Title = "Select User Field";
            // A value of -1 is used for the panel and for every key here.
            HelpContext = -1;

            // Create and add the softkeys
            CreateKeys(args);
            // AddKeys reads the fields CreateKeys assigns, so it must run second. Both are virtual
            // and called from this constructor, so an override runs before any derived constructor
            // body and sees that class's fields still at their defaults.
            AddKeys(args);
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// "virtual" method for creating UI widgets
        /// </summary>
        /// <param name="args">Object array</param>
        protected virtual void CreateKeys(object[] args)
        {
            // Create the collection for the 802.11ac  softkeys.
            userSelectField = new OneOfNInfoList(_SIG, _SU, _MU
                );
            // Bind to 11acUserSel parameter
            userSelectField.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("ofdm11acUserSel");

            // Create the "SIG Field" softkey
            _SIG = SoftKeyInfoFactory.CreateInstance(_SIG);
            _SIG.LabelText1 = "SIG Field";
            // Positions 0 to 2 set the on-screen key order. They must stay distinct within this
            // panel.
            _SIG.Position = 0;
            _SIG.HelpContext = -1;
            _SIG.ButtonStyle = ImmediateActionStyle.Fixed;
            // This value is what the bound ofdm11acUserSel parameter receives when the key is
            // pressed, so it must stay matched to this key's label.
            _SIG.ButtonData = AcUserSel.SIG; 
            // After a choice is made, the panel returns to the previous menu rather than staying
            // open.
            _SIG.BranchContext = ReturnToPrevious;
            // Adding the key to the list makes it one of the mutually exclusive choices tied to
            // the parameter.
            userSelectField.Add(_SIG);
   
            // Create the "Single User" softkey
            _SU = SoftKeyInfoFactory.CreateInstance(_SU);
            _SU.LabelText1 = "Single User";
            _SU.Position = 1;
            _SU.HelpContext = -1;
            _SU.ButtonStyle = ImmediateActionStyle.Fixed;
            _SU.ButtonData = AcUserSel.SU; 
            _SU.BranchContext = ReturnToPrevious;
            userSelectField.Add(_SU);

            // Create the "Multi User" softkey
            _MU = SoftKeyInfoFactory.CreateInstance(_MU);
            _MU.LabelText1 = "Multi User";
            _MU.Position = 2;
            _MU.HelpContext = -1;
            _MU.ButtonStyle = ImmediateActionStyle.Fixed;
            _MU.ButtonData = AcUserSel.MU; 
            _MU.BranchContext = ReturnToPrevious;
            userSelectField.Add(_MU);
        }

        /// <summary>
        /// "virtual" method for adding UI widgets
        /// </summary>
        /// <param name="args">Object array</param>
        protected virtual void AddKeys(object[] args)
        {
            // Add the collections to the hardkeys
            OneOfNInfoListCollection.Add(userSelectField);
            // Add the softkeys
            if (_SIG != null)
            {
                // Each key is added only if CreateKeys assigned it, so an override that skips a
                // key leaves that position empty.
                Add(_SIG);
            }
            if (_SU != null)
            {
                Add(_SU);
            }
            if (_MU != null)
            {
                Add(_MU);
            }
        }

        #endregion
    }
}
