/*
 * Builds the marker function soft panel: a select-marker branch key, four one-of-N keys that set
 * the band function (noise, band power, band density, off) of the selected marker, and a branch
 * key to the band adjust panel. The constructor runs a fixed sequence: it builds the
 * parameter-name map, reads help IDs from the constructor arguments, creates and adds the keys,
 * groups the four selection keys, and looks up the selected-marker and per-marker function
 * parameters. OnSelectedMarker_AfterValueChanged binds the group to the selected marker's function
 * parameter and enables Band Adjust only when that function is not Off.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Soft panel for selecting the band function of the selected marker.
    /// </summary>
    public class MarkerFunctionPanelInfo : SoftPanelInfo
    {
        protected IOneOfNBranchSoftKeyInfo _selectMarkerBtn;
        /// <summary>
        /// Groups the four band-function keys so they act as one one-of-N choice, bound to a single
        /// marker's function parameter at a time.
        /// </summary>
        protected OneOfNInfoList _selections;
        protected IOneOfNSelectionSoftKeyInfo _markerNoise;
        protected IOneOfNSelectionSoftKeyInfo _bandPowerBtn;
        protected IOneOfNSelectionSoftKeyInfo _bandDensityBtn;
        protected IOneOfNSelectionSoftKeyInfo _functionOffBtn;
        protected IBranchSoftKeyInfo _bandAdjustBtn;
        
        /// <summary>
        /// Maps logical parameter names to data-dictionary keys, and is also handed to the
        /// select-marker and band adjust sub-panels.
        /// </summary>
        protected Dictionary<string, string> m_MarkerStrings;
        protected IIntParameter m_selectedMarker;
        /// <summary>
        /// Holds one function parameter per marker; index 0 belongs to marker 1.
        /// </summary>
        protected IEnumParameterArray m_markerFunction;
        protected int[] _selectMarkerPanelHelpIDs;
        protected int[] _markerFunctionHelpIDs;
        protected int[] _bandAdjustHelpIDs;

        #region Constructors
        public MarkerFunctionPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
			// Must run first, because ExtractArgs asserts on this map and CreateKeys passes it to
			// the sub-panels.
			CreateMarkerStrings();
            Name = "MarkerFunctionPanelInfo";
            Title = ResourceCatalog.SoftpanelResources.MarkerFunctionTitle;
			// Must run before CreateKeys, since the key builders index into the help ID arrays
			// that are set here.
			ExtractArgs();
            CreateKeys(args);
            AddKeys(args);

            // Built only after CreateKeys, because the selection keys it groups do not exist
            // before then.
            _selections = new OneOfNInfoList(new IOneOfNSelectionInfo[]{_markerNoise, _bandPowerBtn, 
                    _bandDensityBtn, _functionOffBtn});
            this.OneOfNInfoListCollection.Add(_selections);
            m_selectedMarker = data.SafeGet<IIntParameter>(m_MarkerStrings["SelectedMarker"]);
            m_markerFunction = data.SafeGet<IEnumParameterArray>(m_MarkerStrings["MarkerFunction"]);
            // Runs the handler once so the binding and the Band Adjust enabled state match the
            // current marker before any change event fires.
            OnSelectedMarker_AfterValueChanged(this, EventArgs.Empty);
        }
        #endregion
        
        protected override void ConnectEvents()
		{
            base.ConnectEvents();
            // Lets the select-marker key show and change the selected marker number.
            _selectMarkerBtn.SelectedDataParameter = _dataDictionary[m_MarkerStrings["SelectedMarker"]] as IIntParameter;
            // The same handler is attached to the selected marker and to every marker's function
            // parameter, so the panel refreshes both when another marker is chosen and when a
            // marker's function changes.
            EventHandler handler = new EventHandler(OnSelectedMarker_AfterValueChanged);
            ((IDataObject)m_selectedMarker).AfterValueChanged += handler;
            foreach (IEnumParameter p in m_markerFunction)
            {
                ((IDataObject)p).AfterValueChanged += handler;
            }
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
            // A new delegate for the same instance method equals the one added in ConnectEvents,
            // so these removals detach the original subscriptions.
            EventHandler handler = new EventHandler(OnSelectedMarker_AfterValueChanged);
            ((IDataObject)m_selectedMarker).AfterValueChanged -= handler;
            foreach (IEnumParameter p in m_markerFunction)
            {
                ((IDataObject)p).AfterValueChanged -= handler;
            }
		}

        protected virtual void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
        {
            // Marker numbers are 1-based; for example, selected marker 3 reads
            // m_markerFunction[2].
            IEnumParameter selectedMarker = m_markerFunction[m_selectedMarker.Value-1];
            _selections.BindParameter = selectedMarker;
            // The enum parameter's value is converted to int and then to BandFunctionMode to
            // compare it with Off.
            BandFunctionMode mode = (BandFunctionMode)(int)selectedMarker.Value;
            if (mode == BandFunctionMode.Off)
            {
                _bandAdjustBtn.Enabled = false;
            }
            else
            {
                _bandAdjustBtn.Enabled = true;
            }
        }

        private void ExtractArgs()
		{
			// With fewer than three arguments, only a debug assert fires and no help ID array is
			// assigned.
			if(this.ConstructorArgs == null || this.ConstructorArgs.Length < 3)
			{
				AssertUtil.DebugAssert("At least 3 args are needed, Help IDs for selectMarkerPanel, MarkerFunctionPanel BandAdjustPanel.");
				return;
			}
            // Argument 0 holds at least five IDs: index 0 is this panel's help context, and
            // indexes 1 to 4 are for the noise, power, density and off keys.
            _markerFunctionHelpIDs = (int[])this.ConstructorArgs[0];
            HelpContext = _markerFunctionHelpIDs[0];
            _selectMarkerPanelHelpIDs = (int[])this.ConstructorArgs[1];
            _bandAdjustHelpIDs = (int[])this.ConstructorArgs[2];
			AssertUtil.DebugAssert("MarkerPanelInfo", m_MarkerStrings != null, "m_MarkerStrings cannot be null!");
        }

		/// <summary>
		/// Each name maps to itself here; an override can map the same logical names to other
		/// data-dictionary keys.
		/// </summary>
		protected virtual void CreateMarkerStrings()
		{
            m_MarkerStrings = new Dictionary<string, string>();
            m_MarkerStrings.Add("SelectedMarker", "SelectedMarker");
            m_MarkerStrings.Add("MarkerFunction", "MarkerFunction");
            m_MarkerStrings.Add("MarkerWidth", "MarkerWidth");
            m_MarkerStrings.Add("BandLeft", "BandLeft"); 
            m_MarkerStrings.Add("BandRight", "BandRight");
            m_MarkerStrings.Add("BandSpanAuto", "BandSpanAuto");
        }

        #region Keys

        /// <summary>
        /// Creates all keys
        /// </summary>
        protected virtual void CreateKeys(object[] args)
        {
            // The four selection keys must be created here, because the constructor places them in
            // _selections right after this returns.
            CreateSelectMarker();
            CreateMarkerNoise();
            CreateBandPower();
            CreateBandDensity();
            CreateBandFunctionOff();
            CreateBandAdjust();
        }

        private void CreateSelectMarker()
        {
            // The help IDs and name map are handed on as the select-marker panel's constructor
            // arguments.
            object[] selectMarkerPanelActivationInfoArgs = new object[] { _selectMarkerPanelHelpIDs, m_MarkerStrings };
            _selectMarkerBtn = SoftKeyInfoFactory.CreateInstance(_selectMarkerBtn); 
            _selectMarkerBtn.BranchContext = new SoftPanelActivationInfo(typeof(SelectMarkerPanelInfo), selectMarkerPanelActivationInfoArgs);
            _selectMarkerBtn.ButtonStyle = OneOfNBranchStyle.Regular;
            _selectMarkerBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SelectMarker);
            _selectMarkerBtn.Name = "_selectMarker";
        }

        protected void CreateMarkerNoise()
        {
            _markerNoise = SoftKeyInfoFactory.CreateInstance(_markerNoise);
            _markerNoise.ButtonData = GetMarkerNoise();
            _markerNoise.ButtonStyle = ImmediateActionStyle.Regular;
            _markerNoise.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MarkerNoise);
            _markerNoise.Name = "_markerNoise";
            _markerNoise.HelpContext = _markerFunctionHelpIDs[1];
        }

        protected void CreateBandPower()
        {
            _bandPowerBtn = SoftKeyInfoFactory.CreateInstance(_bandPowerBtn);
            _bandPowerBtn.ButtonData = GetBandPower();
            _bandPowerBtn.ButtonStyle = ImmediateActionStyle.MRU;
            _bandPowerBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.BandIntervalPower);
            _bandPowerBtn.Name = "_bandPowerBtn";
            _bandPowerBtn.HelpContext = _markerFunctionHelpIDs[2];
        }

        protected void CreateBandDensity()
        {
            _bandDensityBtn = SoftKeyInfoFactory.CreateInstance(_bandDensityBtn);
            _bandDensityBtn.ButtonData = GetBandDensity();
            _bandDensityBtn.ButtonStyle = ImmediateActionStyle.MRU;
            _bandDensityBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.BandIntervalDensity);
            _bandDensityBtn.Name = "_bandDensityBtn";
            _bandDensityBtn.HelpContext = _markerFunctionHelpIDs[3];
        }

        protected void CreateBandFunctionOff()
        {
            _functionOffBtn = SoftKeyInfoFactory.CreateInstance(_functionOffBtn);
            _functionOffBtn.ButtonData = GetBandFunctionOff();
            _functionOffBtn.ButtonStyle = ImmediateActionStyle.MRU;
            _functionOffBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MarkerFunctionOff);
            _functionOffBtn.Name = "_functionOffBtn";
            _functionOffBtn.HelpContext = _markerFunctionHelpIDs[4];
        }

        private void CreateBandAdjust()
        {
            object[] bandAdjustPanelActivationInfoArgs = new object[] { _bandAdjustHelpIDs, m_MarkerStrings };
            _bandAdjustBtn = SoftKeyInfoFactory.CreateInstance(_bandAdjustBtn);
            _bandAdjustBtn.BranchContext = new SoftPanelActivationInfo(typeof(BandAdjustPanelInfo), bandAdjustPanelActivationInfoArgs);
            _bandAdjustBtn.ButtonStyle = BranchStyle.Regular;
            _bandAdjustBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.BandAdjust);
            _bandAdjustBtn.Name = "_bandAdjustBtn";
        }

        /// <summary>
        /// Adds the keys to this panel
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            // The null checks let an override of CreateKeys leave out any key without breaking
            // this method.
            if (_selectMarkerBtn != null)
            {
                Add(_selectMarkerBtn);
            }
            if (_markerNoise != null)
            {
                Add(_markerNoise);
            }
            if (_bandPowerBtn != null)
            {
                Add(_bandPowerBtn);
            }
            if (_bandDensityBtn != null)
            {
                Add(_bandDensityBtn);
            }
            if (_functionOffBtn != null)
            {
                Add(_functionOffBtn);
            }
            if (_bandAdjustBtn != null)
            {
                Add(_bandAdjustBtn);
            }
        }

        /// <summary>
        /// GetMarkerNoise by virtual function which is easier for inheritance
        /// </summary>
        protected virtual object GetMarkerNoise()
        {
            // Each Get method supplies the ButtonData value that a key writes to the bound
            // function parameter, so an override can map a key to a different mode.
            return BandFunctionMode.Noise;
        }

        /// <summary>
        /// GetBandPower by virtual function which is easier for inheritance
        /// </summary>
        protected virtual object GetBandPower()
        {
            return BandFunctionMode.Power;
        }

        /// <summary>
        /// GetBandDensity by virtual function which is easier for inheritance
        /// </summary>
        protected virtual object GetBandDensity()
        {
            return BandFunctionMode.Density;
        }

        /// <summary>
        /// GetBandFunctionOff by virtual function which is easier for inheritance
        /// </summary>
        protected virtual object GetBandFunctionOff()
        {
            return BandFunctionMode.Off;
        }
        #endregion
    }
}
