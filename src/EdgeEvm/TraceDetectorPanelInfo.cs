/*
 * Builds a two-key trace-detector panel whose keys switch the MaxHoldState and MinHoldState
 * boolean parameters in the data dictionary. InitializePanel creates both rotary keys from
 * resource strings, gives each an On/Off pair tied to true/false, binds it to its parameter and
 * adds the max key before the min key. The two read-only properties expose the keys. Unlike the
 * limit panel, the bindings are set once, and no event handler rebinds them afterwards.
 */
using System.Text;
using System.Xml.Serialization;

using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AcpData;
using Agilent.SA.AcpPresentation;
using Agilent.SA.MeasCommon;
using Agilent.SA.Resources;
using Agilent.SA.Utils;
using Agilent.SA.IO;
using Agilent.SA.Dsp;
using System.Resources;
using Agilent.SA.Application;
using Keysight.SA.Data;




namespace Agilent.SA.Measurements.EdgeEvm
{
	public class TraceDetectorPanelInfo : SoftPanelInfo
	{
		IRotarySoftKeyInfo _maxHoldState;
        IRotarySoftKeyInfo _minHoldState;
		//------------------------------
		//
		//  Constructors
		//
		/// <summary>
		/// Constructs a TraceDetectorPanelInfo instance.
		/// </summary>
		public TraceDetectorPanelInfo(IDataDictionary dic)
			: base(dic)
		{
			// Populate the soft panel with SoftKeyInfo objects
			InitializePanel();
		}

        //------------------------------
        //
        //  Methods
        //
        void InitializePanel()
		{
			ResourceManager resManager = new ResourceManager("Agilent.SA.MeasPresentation.Evm.EdgeEvm.Resources.TraceDetectorPanelInfo", System.Reflection.Assembly.GetExecutingAssembly());

            // Both fields are null when they are passed in. The returned instances must exist
            // before the resource and property calls that follow.
            _maxHoldState = SoftKeyInfoFactory.CreateInstance(_maxHoldState);
            _minHoldState = SoftKeyInfoFactory.CreateInstance(_minHoldState);

			 _maxHoldState.SetPropertiesFromResource("TraceDetector.MaxHoldState.", resManager);
            _minHoldState.SetPropertiesFromResource("TraceDetector.MinHoldState.", resManager);

			_maxHoldState.ButtonStyle = RotaryStyle.OptionsRotary;
			_maxHoldState.Enabled = true;
			_maxHoldState.HelpContext = 10580;
			_maxHoldState.KeyState = SoftKeyStates.Normal;
			_maxHoldState.Name = "_maxHoldState";
			_maxHoldState.UserEnabled =false;
			_maxHoldState.Visible = true;
            // On is paired with true and Off with false, in that order, so the rotary's options
            // map directly onto the boolean parameter's two values.
            _maxHoldState.AddElement("On", true);
            _maxHoldState.AddElement("Off", false);
            // The parameter is fetched by name with SafeGet, so the string must match the
            // dictionary entry exactly.
            _maxHoldState.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MaxHoldState");

            _minHoldState.ButtonStyle = RotaryStyle.OptionsRotary;
            _minHoldState.Enabled = true;
            _minHoldState.HelpContext = 10581;
            _minHoldState.KeyState = SoftKeyStates.Normal;
            _minHoldState.Name = "_minHoldState";
            _minHoldState.UserEnabled = false;
            _minHoldState.Visible = true;
            _minHoldState.AddElement("On", true);
            _minHoldState.AddElement("Off", false);
            _minHoldState.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MinHoldState");

            // The keys appear in the order they are added, max hold first.
            Add(_maxHoldState);
			Add(_minHoldState);

			Title = resManager.GetString("TraceDetector.Title");
			Name = "TraceDetectorPanel";
			HelpContext = 10566;
		}

		public IRotarySoftKeyInfo MaxHoldStateButton
		{
			get
			{
				return _maxHoldState;
			}
		}

        public IRotarySoftKeyInfo MinHoldStateButton
        {
            get
            {
                return _minHoldState;
            }
        }
    }
}
