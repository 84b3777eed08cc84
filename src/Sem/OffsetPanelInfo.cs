/*
 * Builds a menu of one-of-N soft keys, one for each member of an enumerated offset parameter found
 * by the key name given to the constructor, labelled Offset A, Offset B and so on. The keys go
 * into a OneOfNInfoList bound to that parameter, and each key returns to the previous panel when
 * pressed.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Select Offset softpanel.
    /// </summary>
    internal class OffsetPanelInfo : SoftPanelInfo
    {
        #region Fields

        private readonly IOneOfNSelectionSoftKeyInfo[] _keys;
        private int _helpContext;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OffsetPanelInfo"/> class.
        /// </summary>
        /// <param name="dic">dic</param>
        /// <param name="help">The help.</param>
        /// <param name="selectedOffsetKeyName">Name of the selected offset key.</param>
        public OffsetPanelInfo(IDataDictionary dic, int help, string selectedOffsetKeyName)
            : base(dic, new object[] { dic, help, selectedOffsetKeyName })
        {
            // Stored before InitializePanel runs, because that method copies it onto every key and
            // onto the panel.
            _helpContext = help;

            var selectedOffsetParam = _dataDictionary.SafeGet<IEnumParameter>(selectedOffsetKeyName);
            int menuSize = (object)selectedOffsetParam != null ? selectedOffsetParam.Members.Count : 6;
            // One key per enum member, so an enum with four members gives keys Offset A to Offset
            // D.
            _keys = new IOneOfNSelectionSoftKeyInfo[menuSize];

            InitializePanel(((IDataObject)selectedOffsetParam).Value.GetType());

            var list = new OneOfNInfoList(_keys) { BindParameter = selectedOffsetParam };
            this.OneOfNInfoListCollection.Add(list);
        }
        #endregion Constructor

        #region Initializers

        /// <summary>
        /// Initializes the panel.
        /// </summary>
        private void InitializePanel(System.Type enumType)
        {
            for (int i = 0; i < _keys.Length; i++)
            {
                _keys[i] = SoftKeyInfoFactory.CreateInstance(_keys[i]);
                _keys[i].ButtonStyle = ImmediateActionStyle.Empty;
                // The letter is 'A' plus the key index, so index 0 gives Offset A and index 2
                // gives Offset C; the Name set below uses the same letter.
                _keys[i].SetMultilineLabels(SoftpanelResources.Offset + " " + (char)('A' + i));
                _keys[i].BranchContext = SoftPanelInfo.ReturnToPrevious;
                // Key i carries the enum value whose underlying integer is i, which pairs it with
                // a value of the bound parameter.
                _keys[i].ButtonData = Enum.ToObject(enumType, i);
                _keys[i].Enabled = true;
                _keys[i].KeyState = SoftKeyStates.Off;
                _keys[i].Name = "Offset " + (char)('A' + i);
                _keys[i].HelpContext = _helpContext;
            }

            foreach (IOneOfNSelectionSoftKeyInfo key in _keys)
            {
                this.Add(key);
            }
            this.Title = SoftpanelResources.SelectOffsetTitle;
            base.Name = "Select Offset";
            base.HelpContext = _helpContext;
        }

        #endregion  //Initializers
    }
}
