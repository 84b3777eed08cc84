/*
 * Builds the IF Gain soft-key panel for the Cdma1xev measurement setup. It has an Auto key and a
 * Low Gain/High Gain pair, which drive the boolean parameters IFGainAuto and IFGain from the data
 * dictionary. Construction binds both parameters, creates and configures the three keys, and
 * groups the two gain keys into one-of-N lists bound to IFGain. A click writes the parameters and
 * then calls Previous(). Parameter changes, while events are connected, and panel activation both
 * lead to UpdateKeyState, which recomputes which keys show as Active; throughout, IFGain true
 * means high gain and false means low gain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using ResCat = Agilent.SA.Application.ResourceCatalog;

/*
 * Cdma1xev - IF Gain
 */
namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	/// <summary>
	/// Key highlighting here mirrors two parameters rather than a single selection. In auto mode,
	/// both the Auto key and the gain key matching IFGain are Active at once.
	/// </summary>
	public class RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_IFGain_PanelInfo: SoftPanelInfo
	{
		#region Constructors
        /// <summary>
        /// The parameters are bound before InitializeSoftPanelInfo, and the one-of-N list is built
        /// after it. The order matters because the gain keys are only created inside that call and
        /// are null until it returns.
        /// </summary>
        public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_IFGain_PanelInfo(IDataDictionary data) : base(data)
		{
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
            _ifGainAutoMan = (IBooleanParameter)DicUtil.SafeBind((IDictionary)_dataDictionary, "IFGainAuto", typeof(IBooleanParameter));
            _ifGainState = (IBooleanParameter)DicUtil.SafeBind((IDictionary)_dataDictionary, "IFGain", typeof(IBooleanParameter));
            InitializeSoftPanelInfo(data);
		    HelpContext = 28686;
            OneOfNInfoList radiostatesList = new OneOfNInfoList(new IOneOfNSelectionInfo[]{_lowGainButton, _highGainButton});
            radiostatesList.BindParameter = _dataDictionary.SafeGet<IParameter>("IFGain");
            OneOfNInfoListCollection.Add(radiostatesList);
		}       
        /// <summary>
        /// Performs the same setup as the single-argument constructor; args are only forwarded to
        /// the base class.
        /// </summary>
        public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_IFGain_PanelInfo(IDataDictionary data, params object[] args) : base(data, args)
		{
			_res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
				System.Reflection.Assembly.GetExecutingAssembly());
		    _ifGainAutoMan = (IBooleanParameter)DicUtil.SafeBind((IDictionary)_dataDictionary, "IFGainAuto", typeof(IBooleanParameter));
		    _ifGainState = (IBooleanParameter)DicUtil.SafeBind((IDictionary)_dataDictionary, "IFGain", typeof(IBooleanParameter));
            InitializeSoftPanelInfo(data);
            HelpContext = 28686;
            OneOfNInfoList radiostatesList = new OneOfNInfoList(new IOneOfNSelectionInfo[]{_lowGainButton, _highGainButton});
            radiostatesList.BindParameter = _dataDictionary.SafeGet<IParameter>("IFGain");
            OneOfNInfoListCollection.Add(radiostatesList);
		}	//ctor
        private ResourceManager _res = null;
        #endregion

        #region Private CCl-Stuffs
        /// <summary>
        /// These key fields stay null until InitializeSoftPanelInfo creates them through
        /// SoftKeyInfoFactory. Each key's Click handler lives in the event-handler region below.
        /// </summary>
        private IImmediateActionSoftKeyInfo _AutoButton = null;
        private IOneOfNSelectionSoftKeyInfo _highGainButton = null;
        private IOneOfNSelectionSoftKeyInfo _lowGainButton = null;
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the three keys and sets their labels, states, positions and click handlers. It
        /// then adds them to the panel, names the panel and registers OnActiveContext.
        /// </summary>
        private void InitializeSoftPanelInfo(IDataDictionary data)
		{
            // Instantiate each CCL-item
            _AutoButton = SoftKeyInfoFactory.CreateInstance(_AutoButton);
            _highGainButton = SoftKeyInfoFactory.CreateInstance(_highGainButton);
            _lowGainButton = SoftKeyInfoFactory.CreateInstance(_lowGainButton);
            ((ISoftKeyInfo) _AutoButton).SetMultilineLabels(ResourceCatalog.SoftpanelResources.Auto);
            ((ISoftKeyInfo) _AutoButton).Enabled = (Boolean) (true);
            ((ISoftKeyInfo) _AutoButton).KeyState = (SoftKeyStates) (SoftKeyStates.Normal);
            ((ISoftKeyInfo) _AutoButton).Name = ResourceCatalog.SoftpanelResources.Auto;
            ((ISoftKeyInfo) _AutoButton).UserEnabled = (Boolean) (false);
            ((ISoftKeyInfo) _AutoButton).Visible = (Boolean) (true);
            ((ISoftKeyInfo) _AutoButton).Click = new System.EventHandler(OnClickAuto);
            ((ISoftKeyInfo) _AutoButton).HelpContext = (UInt32) (28652);
            ((ISoftKeyInfo) _AutoButton).Position = (Int32) (0); 
            ((ISoftKeyInfo) _highGainButton).SetMultilineLabels(ResourceCatalog.SoftpanelResources.HighGain);
            ((ISoftKeyInfo) _highGainButton).SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.BestNoiseLevelSupp);
            ((ISoftKeyInfo) _highGainButton).Enabled = (Boolean) (true);
            ((ISoftKeyInfo) _highGainButton).KeyState = (SoftKeyStates) (SoftKeyStates.Normal);
            ((ISoftKeyInfo) _highGainButton).Name = ResourceCatalog.SoftpanelResources.HighGain;
            ((ISoftKeyInfo) _highGainButton).UserEnabled = (Boolean) (false);
            ((ISoftKeyInfo) _highGainButton).Visible = (Boolean) (true);
            ((IOneOfNSelectionInfo) _highGainButton).ButtonData = (Object) (true);
            ((ISoftKeyInfo) _highGainButton).Click = new System.EventHandler(On_HighGainButton_Clicked);
            ((ISoftKeyInfo) _highGainButton).HelpContext = (UInt32) (28653);
            ((ISoftKeyInfo) _highGainButton).Position = (Int32) (2); 
            ((ISoftKeyInfo) _lowGainButton).SetMultilineLabels(ResourceCatalog.SoftpanelResources.LowGain);
            ((ISoftKeyInfo) _lowGainButton).SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.BestforLargeSignals);
            ((ISoftKeyInfo) _lowGainButton).Enabled = (Boolean) (true);
            ((ISoftKeyInfo) _lowGainButton).KeyState = (SoftKeyStates) (SoftKeyStates.Normal);
            ((ISoftKeyInfo) _lowGainButton).Name = ResourceCatalog.SoftpanelResources.LowGain;
            ((ISoftKeyInfo) _lowGainButton).UserEnabled = (Boolean) (false);
            ((ISoftKeyInfo) _lowGainButton).Visible = (Boolean) (true);
            ((IOneOfNSelectionInfo) _lowGainButton).ButtonData = (Object) (false);
            ((ISoftKeyInfo) _lowGainButton).Click = new System.EventHandler(On_LowGainButton_Clicked);
            ((ISoftKeyInfo) _lowGainButton).HelpContext = (UInt32) (28653);
            ((ISoftKeyInfo) _lowGainButton).Position = (Int32) (1);

            // Add the ccl-items to the Collection
            Add((ISoftKeyInfo) _AutoButton);
            // The keys are added in the order Auto, Low, High, which agrees with their Position
            // values 0, 1 and 2.
            Add((ISoftKeyInfo) _lowGainButton);
            Add((ISoftKeyInfo) _highGainButton);

            // Configure the Panel
            Name = ResourceCatalog.SoftpanelResources.IfGain;
            Title = ResourceCatalog.SoftpanelResources.IfGain;
            // Registered as the panel's ActiveContext handler, so key states are recomputed from
            // current parameter values.
            ActiveContext = new EventHandler(OnActiveContext);

            // OneOfN Floating Text Support
            OneOfNInfoList radiostatesList = new OneOfNInfoList();
            // Pairs the gain keys with IFGain through their ButtonData values: true for High Gain
            // and false for Low Gain, matching what the click handlers write.
            radiostatesList.Add(_highGainButton);
            radiostatesList.Add(_lowGainButton);
            radiostatesList.BindParameter = data.SafeGet<IParameter>("IFGain");
            OneOfNInfoListCollection.Add(radiostatesList);
		}    //InitializeSoftPanelInfo

		/// <summary>
		/// Refreshes highlighting synchronously from the current parameter values, so the panel
		/// does not depend on change events alone.
		/// </summary>
		private void OnActiveContext(object sender, EventArgs e)
		{ 
            UpdateKeyState();
		}	//OnActiveContext()
		
        /// <summary>
        /// Both parameters share one handler because UpdateKeyState always reads both values.
        /// DisconnectEvents must remove exactly the same subscriptions.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _ifGainAutoMan.AfterValueChanged += IfGainAutoManState_ValueChanged;
            _ifGainState.AfterValueChanged += IfGainAutoManState_ValueChanged;
        }
        /// <summary>
        /// Queues UpdateKeyState on ParentControl through SafeBeginInvoke instead of running it
        /// inside the parameter notification. The values are read when the queued call runs, not
        /// when the event fired.
        /// </summary>
        void IfGainAutoManState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
                {
                    UpdateKeyState();
                });

        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _ifGainAutoMan.AfterValueChanged -= IfGainAutoManState_ValueChanged;
            _ifGainState.AfterValueChanged -= IfGainAutoManState_ValueChanged;
        }
        #endregion

        #region Private CCl-Event handlers
        /// <summary>
        /// Switches to auto mode only and leaves IFGain unchanged, so the highlighted gain key
        /// still reflects the last gain value.
        /// </summary>
        private void OnClickAuto(object sender, EventArgs e)
        {
            _ifGainAutoMan.Value = true;
            Previous();
        }

        /// <summary>
        /// Manual selection: clears auto first, then sets IFGain true for high gain, then calls
        /// Previous().
        /// </summary>
        private void On_HighGainButton_Clicked(object sender, EventArgs e)
        {
            _ifGainAutoMan.Value = false;
            _ifGainState.Value = true;
            Previous();
        }
        /// <summary>
        /// Mirrors the high-gain handler but writes false to IFGain, for low gain.
        /// </summary>
        private void On_LowGainButton_Clicked(object sender, EventArgs e)
        {
            _ifGainAutoMan.Value = false;
            _ifGainState.Value = false;
            Previous();
        }
        
       
        #endregion

        #region private methods
        /// <summary>
        /// Maps the two booleans to key states. Auto is Active only when IFGainAuto is true, and
        /// exactly one gain key is Active, chosen by IFGain. Example: IFGainAuto true with IFGain
        /// false gives Auto Active, Low Active, High Normal. IFGainAuto false with IFGain true
        /// gives Auto Normal, Low Normal, High Active.
        /// </summary>
        private void UpdateKeyState()
        {
            if(_ifGainAutoMan.Value)
            {
                _AutoButton.KeyState = SoftKeyStates.Active;
                if(_ifGainState.Value)
                {
                    _lowGainButton.KeyState = SoftKeyStates.Normal;
                    _highGainButton.KeyState = SoftKeyStates.Active;
                }
                else
                {
                    _lowGainButton.KeyState = SoftKeyStates.Active;
                    _highGainButton.KeyState = SoftKeyStates.Normal;
                }
            }
            else
            {
                if(_ifGainState.Value)
                {
                    _AutoButton.KeyState = SoftKeyStates.Normal;
                    _lowGainButton.KeyState = SoftKeyStates.Normal;
                    _highGainButton.KeyState = SoftKeyStates.Active;
                }
                else
                {
                    _AutoButton.KeyState = SoftKeyStates.Normal;
                    _lowGainButton.KeyState = SoftKeyStates.Active;
                    _highGainButton.KeyState = SoftKeyStates.Normal;
                }
            }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// True while the gain is chosen automatically; all three click handlers write it.
        /// </summary>
        IBooleanParameter _ifGainAutoMan;
        /// <summary>
        /// True for high gain and false for low gain; only the two gain-key handlers write it.
        /// </summary>
        IBooleanParameter _ifGainState;
        #endregion
    }
}
