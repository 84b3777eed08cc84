using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Waveform
{
  /// <summary>
  /// User interface code for the Waveform View Panel.
  /// </summary>
    /// <remarks>
    /// Class Users: Measurement code, UI Management (SoftPanel) Code.
    /// </remarks>
    public class WaveformViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        #region Members
        /// <summary>
        /// The two view keys form a one-of-N group bound to WAV_ViewType, so pressing one selects
        /// that view and deselects the other.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo
          _rfEnv,
          _iq;
        #endregion Members

        #region public WaveformViewDisplayPanelInfo(IDataDictionary data, object[] args)
        /// <summary>
        /// Constructor for the WaveformViewDisplayPanelInfo class.  This is a litte different from others that
        /// are in the DisplayWindow folder in that it is also specified as a name type in the mode data assembly.  
        /// The name type is how a given legacy operational guide maps to a given UI.  This is in the mode data
        /// assembly because Noise Figure also reuses this panel but calls it something different and maps to a 
        /// different SoftPanel class called NFSweptFamilyPanelInfo.cs.
        /// </summary>
        /// <remarks>
        /// This class can be invoked in two common ways.  Referencing the panel directly or referencing the 
        /// mode data name type. The camelcased name in this case would be waveform_panel_info or wavdsp_panel_info.
        /// </remarks>
        /// <param name="data"></param>
        public WaveformViewDisplayPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            ResourceManager res = new ResourceManager(typeof(WaveformViewDisplayPanelInfo));
            // The keys must exist before the constructor builds the one-of-N list from them, so
            // this call has to come first.
            InitializePanelViews(res);

            // We will support the display view being quick access to the rf env or iq data views
            var viewInfoList = new OneOfNInfoList(_rfEnv, _iq) { BindParameter = _dataDictionary.SafeGet<IParameter>("WAV_ViewType") };
            // Registering the list is what ties key selection to the parameter; without it the
            // keys would light but never change the view.
            OneOfNInfoListCollection.Add(viewInfoList);
        }
        #endregion public WaveformViewDisplayPanelInfo(IDataDictionary data, object[] args)

        #region private void InitializePanelViews(ResourceManager res)

        private void InitializePanelViews(ResourceManager res)
        {
            // Create instances of softkey binary and onoffn objects
            _rfEnv = SoftKeyInfoFactory.CreateInstance(_rfEnv);
            _iq = SoftKeyInfoFactory.CreateInstance(_iq);
           

            // Apply soft panel properties (like labels, help context, etc...)
            _rfEnv.ButtonStyle = AppCommon.ImmediateActionStyle.Normal;
            _rfEnv.Enabled = true;
            _rfEnv.HelpContext = 9519;
            _rfEnv.KeyState = 0;
            _rfEnv.Name = "_rfEnv";
            _rfEnv.SetMultilineLabels(SoftpanelResources.RfEnvelope);
            _rfEnv.UserEnabled = false;
            _rfEnv.Visible = true;
            // ButtonData is the value written to WAV_ViewType when this key is chosen, so it must
            // match the ViewType member that this key's label names.
            _rfEnv.ButtonData = ViewType.EnvelopeWaveform;

            _iq.ButtonStyle = AppCommon.ImmediateActionStyle.Normal;
            _iq.Enabled = true;
            _iq.HelpContext = 9520;
            _iq.KeyState = 0;
            _iq.Name = "_iq";
            _iq.SetMultilineLabels(SoftpanelResources.IQWaveform);
            _iq.UserEnabled = false;
            _iq.Visible = true;
            // This value and the one on _rfEnv must differ, or the bound parameter could not tell
            // the two keys apart.
            _iq.ButtonData = ViewType.IqWaveform;

            // The display's help context differs from the panel's help context.
            this.Display.HelpContext = 3440;
            this.HelpContext = 9518;

            // Add keys to soft panel
            Add(_rfEnv);
            // Keys appear in the order they are added, so RF envelope is shown above I/Q.
            Add(_iq);
        }
        #endregion private void InitializePanelViews(ResourceManager res)
    }
}
