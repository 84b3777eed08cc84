/*
 * Builds a soft panel with an Auto key and a Custom key that form a one-of-N selection bound to
 * the "Symbol Boundary MS" enum parameter in the data dictionary. The constructor sets up the keys
 * and their binding first, then signals completion through an optional callback. The two keys are
 * exposed read-only so other code can reach the same instances.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

using Keysight.SA.Data;
using Keysight.SA.Infra.RT.Instrument;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
    public class SymbolBoundayMsPanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo _AutoKey;
        IOneOfNSelectionSoftKeyInfo _CustomKey;


        /// <summary>
        /// After the panel is built, args[0] is invoked once, with this panel as sender, if it is
        /// an EventHandler; null, empty or other arguments skip the callback.
        /// </summary>
        public SymbolBoundayMsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            InitializePanel();

            if (args != null && args.Length > 0 && args[0] != null)
            {
                EventHandler onCompleted = args[0] as EventHandler;
                if (onCompleted != null)
                    onCompleted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Initialize the UIs of the panel
        /// </summary>
        void InitializePanel()
        {

            _AutoKey = SoftKeyInfoFactory.CreateInstance(_AutoKey);
            _CustomKey = SoftKeyInfoFactory.CreateInstance(_CustomKey);

            _AutoKey.KeyState = SoftKeyStates.Normal;
            _AutoKey.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AutoDetect);
            _AutoKey.Name = "_AutoKey";
            // Both keys are created with UserEnabled set to false.
            _AutoKey.UserEnabled = false;
            _AutoKey.Visible = true;
            _AutoKey.BranchContext = ReturnToPrevious;

            _CustomKey.KeyState = SoftKeyStates.Normal;
            _CustomKey.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Custom);
            _CustomKey.Name = "_CustomButton";
            _CustomKey.SelectedKeyState = false;
            _CustomKey.UserEnabled = false;
            _CustomKey.Visible = true;
            _CustomKey.BranchContext = ReturnToPrevious;

            // These values are what the bound enum parameter stores for each key. Auto maps to the
            // None member and Custom to the WCDMA4DPCH member.
            _AutoKey.ButtonData = TestModel.TestModelWcdmaMsType.None;
            _CustomKey.ButtonData = TestModel.TestModelWcdmaMsType.WCDMA4DPCH;

            // Grouping both keys in one list makes them a single one-of-N choice tied to the bound
            // parameter through each key's ButtonData.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(_AutoKey, _CustomKey);
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Symbol Boundary MS");
            base.OneOfNInfoListCollection.Add(oneOfNInfoList);

            // The keys are added to the panel as well as to the selection list, which handles only
            // the binding.
            Add(_AutoKey);
            Add(_CustomKey);

            // set the softpanel's name
            this.Name = "SymbBoundary";

            //set the softpanel's title
            this.Title = SoftpanelResources.SymbBoundaryTitle;
        }


        /// <summary>
        /// Returns the instance created in InitializePanel; there is no setter.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo AutoKey
        {
            get
            {
                return this._AutoKey;
            }
        }

        public IOneOfNSelectionSoftKeyInfo CustomKey
        {
            get
            {
                return this._CustomKey;
            }
        }
    }
}
