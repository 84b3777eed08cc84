/*
 * Builds a soft-key menu of twelve mutually exclusive marker keys and binds the group to
 * instrument data. The base class reads a string map of parameter names from the constructor
 * arguments, creates the keys, lays them out over two pages and attaches optional help IDs, in
 * that order, because each step uses the keys the step before made. SelectMarkerPanelInfo binds
 * the group once, in its constructor, to the parameter named under "SelectedMarker".
 * RelativeToPanelInfo instead rebinds the group whenever that parameter changes, to the matching
 * element of the "ReferenceTo" array, and disables the key of the selected marker itself.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using appAgt = Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements {
    /// <summary>
    /// Base for the marker menus; subclasses reach the keys and their group only through the
    /// protected properties below, and read data dictionary names from m_MarkerStrings.
    /// </summary>
    public class SelectMarkerPanelInfoBase : SoftPanelInfo {
        /// <summary>
        /// One field per key; each key's ButtonData holds its marker number, 1 for _marker1 through
        /// 12 for _marker12.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _marker1;
        private IOneOfNSelectionSoftKeyInfo _marker2;
        private IOneOfNSelectionSoftKeyInfo _marker3;
        private IOneOfNSelectionSoftKeyInfo _marker4;
        private IOneOfNSelectionSoftKeyInfo _marker5;
        private IOneOfNSelectionSoftKeyInfo _marker6;
        private IOneOfNSelectionSoftKeyInfo _marker7;
        private IOneOfNSelectionSoftKeyInfo _marker8;
        private IOneOfNSelectionSoftKeyInfo _marker9;
        private IOneOfNSelectionSoftKeyInfo _marker10;
        private IOneOfNSelectionSoftKeyInfo _marker11;
        private IOneOfNSelectionSoftKeyInfo _marker12;
        /// <summary>
        /// Groups all twelve keys as a single one-of-N selection; it is the only list this class
        /// adds to OneOfNInfoListCollection.
        /// </summary>
        private OneOfNInfoList _selections;

        /// <summary>
        /// Maps logical names such as "SelectedMarker" and "ReferenceTo" to data dictionary names;
        /// the subclasses index it directly, so a missing entry throws KeyNotFoundException.
        /// </summary>
        protected Dictionary<string, string> m_MarkerStrings;

        
        public SelectMarkerPanelInfoBase(IDataDictionary dictionary, params object[] args)
            : base(dictionary, args) {

            // Each argument is tried as the string map and overwrites the previous try, so only
            // the last argument counts: with args of { helpIDs, map } the map is kept, but if the
            // map is not last the field ends up null.
            foreach (object o in args) {
                m_MarkerStrings = o as Dictionary<string, string>;
            }
            // Key creation, layout and help assignment must run in this order, since each step
            // uses the keys made by the one before.
            AssertUtil.DebugAssert("SelectMarkerPanelInfoBase", m_MarkerStrings != null, "MarkerStrings cannot be null");
            CreateSoftKeys();
            InitializePanel();
            AssignHelpID();
        }

        /// <summary>
        /// Makes the twelve keys with identical settings apart from their number: a label from the
        /// MarkerFormat resource filled with that number (5 for _marker5), ButtonData equal to the
        /// number, and a ReturnToPrevious branch context.
        /// </summary>
        private void CreateSoftKeys() {
            //Create Softkeys
            _marker1 = SoftKeyInfoFactory.CreateInstance(_marker1);
            _marker1.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // ButtonData is the value RelativeToPanelInfo compares against the selected marker, so
            // it must stay equal to the marker number.
            _marker1.ButtonData = 1;
            _marker1.ButtonStyle = ImmediateActionStyle.Normal;
            _marker1.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 1));
            _marker1.Name = "_marker1";
            _marker1.UserEnabled = true;
            _marker2 = SoftKeyInfoFactory.CreateInstance(_marker2);
            _marker2.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker2.ButtonData = 2;
            _marker2.ButtonStyle = ImmediateActionStyle.Normal;
            _marker2.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 2));
            _marker2.Name = "_marker2";
            _marker2.UserEnabled = true;
            _marker3 = SoftKeyInfoFactory.CreateInstance(_marker3);
            _marker3.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker3.ButtonData = 3;
            _marker3.ButtonStyle = ImmediateActionStyle.Normal;
            _marker3.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 3));
            _marker3.Name = "_marker3";
            _marker3.UserEnabled = true;
            _marker4 = SoftKeyInfoFactory.CreateInstance(_marker4);
            _marker4.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker4.ButtonData = 4;
            _marker4.ButtonStyle = ImmediateActionStyle.Normal;
            _marker4.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 4));
            _marker4.Name = "_marker4";
            _marker4.UserEnabled = true;
            _marker5 = SoftKeyInfoFactory.CreateInstance(_marker5);
            _marker5.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker5.ButtonData = 5;
            _marker5.ButtonStyle = ImmediateActionStyle.Normal;
            _marker5.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 5));
            _marker5.Name = "_marker5";
            _marker5.UserEnabled = true;
            _marker6 = SoftKeyInfoFactory.CreateInstance(_marker6);
            _marker6.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker6.ButtonData = 6;
            _marker6.ButtonStyle = ImmediateActionStyle.Normal;
            _marker6.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 6));
            _marker6.Name = "_marker6";
            _marker6.UserEnabled = true;
            _marker7 = SoftKeyInfoFactory.CreateInstance(_marker7);
            _marker7.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker7.ButtonData = 7;
            _marker7.ButtonStyle = ImmediateActionStyle.Normal;
            _marker7.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 7));
            _marker7.Name = "_marker7";
            _marker7.UserEnabled = true;
            _marker8 = SoftKeyInfoFactory.CreateInstance(_marker8);
            _marker8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker8.ButtonData = 8;
            _marker8.ButtonStyle = ImmediateActionStyle.Normal;
            _marker8.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 8));
            _marker8.Name = "_marker8";
            _marker8.UserEnabled = true;
            _marker9 = SoftKeyInfoFactory.CreateInstance(_marker9);
            _marker9.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker9.ButtonData = 9;
            _marker9.ButtonStyle = ImmediateActionStyle.Normal;
            _marker9.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 9));
            _marker9.Name = "_marker9";
            _marker9.UserEnabled = true;
            _marker10 = SoftKeyInfoFactory.CreateInstance(_marker10);
            _marker10.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker10.ButtonData = 10;
            _marker10.ButtonStyle = ImmediateActionStyle.Normal;
            _marker10.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 10));
            _marker10.Name = "_marker10";
            _marker10.UserEnabled = true;
            _marker11 = SoftKeyInfoFactory.CreateInstance(_marker11);
            _marker11.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker11.ButtonData = 11;
            _marker11.ButtonStyle = ImmediateActionStyle.Normal;
            _marker11.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 11));
            _marker11.Name = "_marker11";
            _marker11.UserEnabled = true;
            _marker12 = SoftKeyInfoFactory.CreateInstance(_marker12);
            _marker12.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _marker12.ButtonData = 12;
            _marker12.ButtonStyle = ImmediateActionStyle.Normal;
            _marker12.SetMultilineLabels(string.Format(ResourceCatalog.SoftpanelResources.MarkerFormat, 12));
            _marker12.Name = "_marker12";
            _marker12.UserEnabled = true;
        }

        private void InitializePanel() {
            base.Add(_marker1);
            base.Add(_marker2);
            base.Add(_marker3);
            base.Add(_marker4);
            base.Add(_marker5);
            base.Add(_marker6);
            // Splits the keys into two pages of six: markers 1 to 6 on the first, 7 to 12 on the
            // second.
            this.AddPageBreak();
            base.Add(_marker7);
            base.Add(_marker8);
            base.Add(_marker9);
            base.Add(_marker10);
            base.Add(_marker11);
            base.Add(_marker12);


            this.Title = ResourceCatalog.SoftpanelResources.SelectMarkerTitle;
            this.Name = "SelectMarkerPanel";

            // The list's order matches the key numbers; RelativeToPanelInfo reads
            // OneOfNInfoListCollection[0] and expects it to be this list.
            _selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _marker1, _marker2, _marker3, _marker4, _marker5, _marker6, _marker7, _marker8, _marker9, _marker10, _marker11, _marker12 });
            OneOfNInfoListCollection.Add(_selections);
        }
        /// <summary>
        /// Help IDs come from the first constructor argument as an int array of at least 13
        /// entries: index 0 for the panel, 1 to 12 for the markers in order. A shorter array, or
        /// any other first argument, leaves every help context unchanged, so the whole set is
        /// applied or none of it.
        /// </summary>
        private void AssignHelpID() {
            if (this.ConstructorArgs != null && this.ConstructorArgs.Length > 0 && this.ConstructorArgs[0] is int[]) {
                // If valid int[] are not args, then do nothing 
                int[] helpIDs = this.ConstructorArgs[0] as int[];
                if (helpIDs != null && helpIDs.Length >= 13) {
                    this.HelpContext = helpIDs[0];
                    _marker1.HelpContext = helpIDs[1];
                    _marker2.HelpContext = helpIDs[2];
                    _marker3.HelpContext = helpIDs[3];
                    _marker4.HelpContext = helpIDs[4];
                    _marker5.HelpContext = helpIDs[5];
                    _marker6.HelpContext = helpIDs[6];
                    _marker7.HelpContext = helpIDs[7];
                    _marker8.HelpContext = helpIDs[8];
                    _marker9.HelpContext = helpIDs[9];
                    _marker10.HelpContext = helpIDs[10];
                    _marker11.HelpContext = helpIDs[11];
                    _marker12.HelpContext = helpIDs[12];
                }
            }
        }

        #region Properties

        protected IOneOfNSelectionSoftKeyInfo Marker1 {
            get { return _marker1; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker2 {
            get { return _marker2; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker3 {
            get { return _marker3; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker4 {
            get { return _marker4; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker5 {
            get { return _marker5; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker6 {
            get { return _marker6; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker7 {
            get { return _marker7; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker8 {
            get { return _marker8; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker9 {
            get { return _marker9; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker10 {
            get { return _marker10; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker11 {
            get { return _marker11; }
        }

        protected IOneOfNSelectionSoftKeyInfo Marker12 {
            get { return _marker12; }
        }

        /// <summary>
        /// Lets subclasses set what the twelve-key group is bound to.
        /// </summary>
        protected OneOfNInfoList ButtonCollection {
            get { return _selections; }
        }
        #endregion
    }

    /// <summary>
    /// Binds the group once, at construction, to the int parameter whose name is stored under
    /// "SelectedMarker"; the binding is not changed afterwards.
    /// </summary>
    public class SelectMarkerPanelInfo : SelectMarkerPanelInfoBase {

        public SelectMarkerPanelInfo(IDataDictionary dictionary, params object[] args)
            : base(dictionary, args) {

            ButtonCollection.BindParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>(m_MarkerStrings["SelectedMarker"]);
        }
    }

    /// <summary>
    /// Lets the user pick the marker that the currently selected marker is relative to; unlike
    /// SelectMarkerPanelInfo, its binding follows the selected marker while the panel's events are
    /// connected.
    /// </summary>
    public class RelativeToPanelInfo : SelectMarkerPanelInfoBase {

        public RelativeToPanelInfo(IDataDictionary dictionary, params object[] args)
                : base(dictionary, args) {
            
        }

        protected override void ConnectEvents() {
            base.ConnectEvents();
            // Looks the parameter up again rather than keeping a reference, so connect, disconnect
            // and the handler all resolve the same name through the dictionary.
            IIntParameter intParameter = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            if (intParameter != null) {
                intParameter.AfterValueChanged += new EventHandler(OnSelectedMarkerChanged);
            }
            // Calls the handler once right after subscribing, so the binding and the enabled keys
            // are correct from the start instead of waiting for the first change.
            OnSelectedMarkerChanged(this, null);
        }

        protected override void DisconnectEvents() {
            base.DisconnectEvents();
            IIntParameter intParameter = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            if (intParameter != null) {
                // Removing a newly built delegate works because delegates compare equal when they
                // share target and method.
                intParameter.AfterValueChanged -= new EventHandler(OnSelectedMarkerChanged);
            }
        }

        /// <summary>
        /// Rebinds the group to the selected marker's own reference-to entry and updates which keys
        /// can be pressed; does nothing if the selected-marker name does not resolve to an
        /// IIntParameter.
        /// </summary>
        private void OnSelectedMarkerChanged(object sender, EventArgs ea) {
            IIntParameter intParameter = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
            if (intParameter != null) {
                IIntParameterArray referenceTo = _dataDictionary.SafeGet(m_MarkerStrings["ReferenceTo"]) as IIntParameterArray;
                // Markers are numbered from 1 but the array from 0: with marker 3 selected, the
                // group binds to referenceTo[2].
                ButtonCollection.BindParameter = (IParameter)referenceTo[intParameter.Value - 1];
                OneOfNInfoList selections = this.OneOfNInfoListCollection[0];
                for (int i = 0; i < selections.Count; i++) {
                    ISoftKeyInfo info = selections[i] as ISoftKeyInfo;
                    // Disables only the key whose ButtonData equals the selected marker, so a
                    // marker cannot be chosen relative to itself; with marker 3 selected, _marker3
                    // is disabled and the other eleven are enabled.
                    info.Enabled = (int)((IOneOfNSelectionInfo)info).ButtonData == intParameter.Value ? false : true;
                }
            }
        }
    }
}
