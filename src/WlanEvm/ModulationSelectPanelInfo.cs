#region Using Directives

using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

#endregion // Using Directives

namespace Agilent.SA.Measurements.WlanEvm
{

	/// <summary>
	/// - This is the modulation choice panel which is displayed by some commands 
	///   that need a modulation of choosen.
	/// - The choosen modulation is highlighted on the soft panel, this means that
	///   changes to the one modulation parameter in the data dictionary will 
	///   reflect on the softpanel.
	/// - Changes to the soft panel will also change the modulation in the data dictionary.
	/// </summary>
	class ModulationSelectPanelInfo : SoftPanelInfo
	{
        #region Data Members

        /// <summary>
        /// The enumeration of valid modulations.
        /// </summary>
        readonly IOneOfNSelectionSoftKeyInfo[] _keys;

        /// <summary>
        /// Specify the help id for the softpanel.
        /// </summary>
        private int _helpContext;


        #endregion Data Members

        #region Construction and Initialisation

        /// <summary>
        /// Default constructor for the panel.
        /// </summary>
        /// <param name="dic"> The global data dictionary..</param>
        public ModulationSelectPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, int help)
            : base(dic, new object[] { dic, help })
        {
            // The help id is stored before InitializePanel, because every key and the panel copy
            // it.
            _helpContext = help;

            IEnumParameter param = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ModulationSelection);
            // One key per modulation value 0 to 15; the count must not exceed the number of
            // LimitModulation values and members of the bound enum.
            int NumOfModulationKeys = 16;

            _keys = new IOneOfNSelectionSoftKeyInfo[NumOfModulationKeys];

            // The runtime type of the parameter value gives the enum type for each key's
            // ButtonData, so a selection writes a value of the parameter's own type.
            InitializePanel(param.Value.GetType());

            // Binding the keys as one group highlights the key whose ButtonData equals the current
            // modulation and writes the pressed key's value back to the parameter.
            OneOfNInfoList info = new OneOfNInfoList(_keys) { BindParameter = param };
            OneOfNInfoListCollection.Add(info);
        }

        private void InitializePanel(Type enumType)
        {
            for (int i = 0; i < _keys.Length; ++i)
            {
                _keys[i] = SoftKeyInfoFactory.CreateInstance(_keys[i]);
                _keys[i].ButtonStyle = ImmediateActionStyle.Default;
                // Key i is labelled from LimitModulation value i and carries enum value i, so both
                // enums must list modulations in the same order.
                _keys[i].SetMultilineLabels(Utilities.GetLimitModulation((LimitModulation)i));
                // Choosing a modulation returns to the panel that opened this one.
                _keys[i].BranchContext = ReturnToPrevious;
                _keys[i].ButtonData = Enum.ToObject(enumType, i);
                _keys[i].Enabled = true;
                _keys[i].KeyState = SoftKeyStates.Active;
                _keys[i].Name = "modulation " + (char)i;
                _keys[i].HelpContext = _helpContext;
            }

            foreach (IOneOfNSelectionSoftKeyInfo key in _keys)
            {
                Add(key);
            }
            Title = "Modulation";
            Name = "Select Modulation";
            HelpContext = _helpContext;
        }

        #endregion Construction and Initialisation
    }
}
