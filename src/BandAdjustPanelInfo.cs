/*
 * Builds a panel of three numeric keys that edit the band span, band left edge and band right edge
 * of whichever marker is selected. Parameter names come from a string dictionary in the
 * constructor arguments, and help IDs from an int array at args[0]. Each key is bound to element
 * selected marker minus one of a double parameter array. While events are connected, a change of
 * selected marker rebinds the keys. A change of the selected marker or of any marker's function
 * enables or disables every added key, depending on whether the selected marker's band function is
 * OFF.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// SoftPanel for the Band Adjust parameters
    /// </summary>
    internal class BandAdjustPanelInfo : SoftPanelInfo
    {
        #region Private/Protected Data Members

        /// <summary>
        /// Each key field stays null if an overriding CreateKeys skips it, which is why AddKeys and
        /// the rebinding handler check for null.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _bandSpanBtn;
        protected IActiveFunctionSoftKeyInfo _bandLeftBtn;
        protected IActiveFunctionSoftKeyInfo _bandRightBtn;

        /// <summary>
        /// Holds only the keys AddKeys actually added, so the enable logic never touches a null
        /// key.
        /// </summary>
        protected List<ISoftKeyInfo> _softKeysList;
        /// <summary>
        /// Index 0 is the panel's help context and indexes 1 to 3 are the span, left and right
        /// keys, so the array needs at least four elements.
        /// </summary>
        protected int[] _bandAdjustHelpIDs;

        // Pass in a dictionary of marker parameter names that will be used to access each marker's band
        // parameters.  The names that should be in the dictionary are:
        //      "SelectedMarker" - the string of the Marker  parameter name  
        //      "MarkerFunction" - the string of the Marker Function parameter name
        //      "MarkerWidth" - the string of the Marker's Width parameter name 
        //      "BandLeft" - the string of the Marker's Band Left parameter name
        //      "BandRight" - the string of the Marker's Band Right parameter name 
        // see override constructor for details on how this is used
        protected Dictionary<string, string> m_MarkerStrings; 
        /// <summary>
        /// A 1-based marker number, while the band arrays are indexed from 0.
        /// </summary>
        protected IIntParameter m_selectedMarker;
        protected IEnumParameterArray m_markerFuncArray;
        #endregion Private/Protected Data Members

        #region Constructors

        public BandAdjustPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Every element is tried, so the last element decides: with args { helpIds, dict },
            // the dictionary is kept, but a trailing non-dictionary leaves the field null. A null
            // args makes foreach throw.
            foreach (object o in args)
            {
                m_MarkerStrings = o as Dictionary<string, string>;
            }
            AssertUtil.DebugAssert("BandAdjustPanelInfo", m_MarkerStrings != null, "MarkerStrings cannot be null");
            Name = "BandAdjustPanelInfo";
            Title = SoftpanelResources.BandAdjustTitle;

            // MarkerStrings is set above, before this constructor so that we can assume it is not null here.
            m_selectedMarker = data[m_MarkerStrings["SelectedMarker"]] as IIntParameter;
            m_markerFuncArray = data[m_MarkerStrings["MarkerFunction"]] as IEnumParameterArray;

            // Must run before CreateKeys, because the key builders index _bandAdjustHelpIDs[1] to
            // [3].
            ExtractArgs();

            CreateKeys(args);
            AddKeys(args);
        }

        private void ExtractArgs()
        {
            if (ConstructorArgs == null || ConstructorArgs.Length < 1)
            {
                AssertUtil.DebugAssert("At least 1 args are needed, Help IDs for the BandAdjustPanel.", false, "","");
                return;
            }
            // Reads the base's ConstructorArgs rather than the args parameter; a first element
            // that is not an int[] makes the cast throw.
            _bandAdjustHelpIDs = (int[])ConstructorArgs[0];
            HelpContext = _bandAdjustHelpIDs[0];

            AssertUtil.DebugAssert("BandAdjustPanelInfo", m_MarkerStrings != null, "m_MarkerStrings cannot be null!");
            
        }

        /// <summary>
        /// The base ignores args; an override can build a different key set, which AddKeys then
        /// picks up.
        /// </summary>
        protected virtual void CreateKeys(object[] args)
        {
            CreateBandSpan();
            CreateBandLeft();
            CreateBandRight();
        }

        private void CreateBandSpan()
        {
            _bandSpanBtn = SoftKeyInfoFactory.CreateInstance(_bandSpanBtn);
            _bandSpanBtn.ButtonStyle = ActiveFunctionStyle.NumberFollowsButton;
            _bandSpanBtn.SetMultilineLabels(SoftpanelResources.BandIntervalSpan);
            _bandSpanBtn.Name = "_bandSpanBtn";
            _bandSpanBtn.HelpContext = _bandAdjustHelpIDs[1];

            // The array is looked up by its name from the marker strings dictionary.
            IDoubleParameterArray bandSpanArray = _dataDictionary.SafeGet<IDoubleParameterArray>(m_MarkerStrings["MarkerWidth"]);
            // Marker 1 maps to index 0. The binding is refreshed when the selected marker
            // changes.
            _bandSpanBtn.SelectedDataParameter = bandSpanArray[m_selectedMarker.Value-1];
        }

        private void CreateBandLeft()
        {
            _bandLeftBtn = SoftKeyInfoFactory.CreateInstance(_bandLeftBtn);
            _bandLeftBtn.ButtonStyle = ActiveFunctionStyle.NumberFollowsButton;
            _bandLeftBtn.SetMultilineLabels(SoftpanelResources.BandIntervalLeft);
            _bandLeftBtn.Name = "_bandLeftBtn";
            _bandLeftBtn.HelpContext = _bandAdjustHelpIDs[2];

            IDoubleParameterArray bandLeftArray = _dataDictionary.SafeGet<IDoubleParameterArray>(m_MarkerStrings["BandLeft"]);
            _bandLeftBtn.SelectedDataParameter = bandLeftArray[m_selectedMarker.Value - 1];
        }

        private void CreateBandRight()
        {
            _bandRightBtn = SoftKeyInfoFactory.CreateInstance(_bandRightBtn);
            _bandRightBtn.ButtonStyle = ActiveFunctionStyle.NumberFollowsButton;
            _bandRightBtn.SetMultilineLabels(SoftpanelResources.BandIntervalRight);
            _bandRightBtn.Name = "_bandRightBtn";
            _bandRightBtn.HelpContext = _bandAdjustHelpIDs[3];

            IDoubleParameterArray bandRightArray = _dataDictionary.SafeGet<IDoubleParameterArray>(m_MarkerStrings["BandRight"]);
            _bandRightBtn.SelectedDataParameter = bandRightArray[m_selectedMarker.Value - 1];
        }

        /// <summary>
        /// Fetches each array again by name and rebinds the keys to the new marker. For example,
        /// selecting marker 2 binds element 1 of the width, left and right arrays.
        /// </summary>
        private void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
        {
            int index = m_selectedMarker.Value - 1;
            if (_bandSpanBtn != null)
                _bandSpanBtn.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>(m_MarkerStrings["MarkerWidth"])[index];
            if (_bandLeftBtn != null)
                _bandLeftBtn.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>(m_MarkerStrings["BandLeft"])[index];
            if (_bandRightBtn != null)
                _bandRightBtn.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>(m_MarkerStrings["BandRight"])[index];
        }


        protected virtual void AddKeys(object[] args)
        {
            // A fresh list on each call, filled in the same span, left, right order as the panel
            // keys.
            _softKeysList = new List<ISoftKeyInfo>();
            
            if (_bandSpanBtn != null)
            {
                Add(_bandSpanBtn);
                _softKeysList.Add(_bandSpanBtn);
            }
            if (_bandLeftBtn != null)
            {
                Add(_bandLeftBtn);
                _softKeysList.Add(_bandLeftBtn);
            }
            if (_bandRightBtn != null)
            {
                Add(_bandRightBtn);
                _softKeysList.Add(_bandRightBtn);
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Kept in a local so one handler goes on the selected-marker parameter and on every
            // marker function.
            EventHandler handler = OnMarkerFunc_AfterValueChanged;
            // Binds the keys to the current marker before any change arrives.
            OnSelectedMarker_AfterValueChanged(this, EventArgs.Empty);
            // Multicast delegates run in subscription order, so on a marker change the keys are
            // rebound before their enabled state is updated.
            m_selectedMarker.AfterValueChanged += OnSelectedMarker_AfterValueChanged;
            m_selectedMarker.AfterValueChanged += handler;

            // Every marker's function is watched, though the handler reads only the selected
            // marker's function.
            foreach (IEnumParameter mrkrFuncParam in m_markerFuncArray)
            {
                mrkrFuncParam.AfterValueChanged += handler;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            EventHandler handler = OnMarkerFunc_AfterValueChanged;
            m_selectedMarker.AfterValueChanged -= OnSelectedMarker_AfterValueChanged;
            m_selectedMarker.AfterValueChanged -= handler;

            // Detaches the same handler from each marker function, mirroring ConnectEvents.
            foreach (IEnumParameter mrkrFuncParam in m_markerFuncArray)
            {
                mrkrFuncParam.AfterValueChanged -= handler;
            }
        }

        protected virtual void OnMarkerFunc_AfterValueChanged(object sender, EventArgs e)
        {
            // With marker 3 selected, element 2 of the function array decides; an OFF value
            // disables every listed key, and any other mode enables them all.
            BandFunctionMode bandFunction = (BandFunctionMode)m_markerFuncArray[m_selectedMarker.Value - 1].Value;
            if (bandFunction == BandFunctionMode.OFF)
            {
                foreach (ISoftKeyInfo keyInfo in _softKeysList)
                {
                    keyInfo.Enabled = false;
                }
            }
            else
            {
                foreach (ISoftKeyInfo keyInfo in _softKeysList)
                {
                    keyInfo.Enabled = true;
                }
            }
        }

        #endregion Constructors

        public IActiveFunctionSoftKeyInfo BandSpan
        {
            get
            {
                return _bandSpanBtn;
            }
        }

        public IActiveFunctionSoftKeyInfo BandLeft
        {
            get
            {
                return _bandLeftBtn;
            }
        }

        public IActiveFunctionSoftKeyInfo BandRight
        {
            get
            {
                return _bandRightBtn;
            }
        }
    }
}
