/*
 * Builds an IF gain panel with an auto key bound to the boolean "IFGainAuto" and three selection
 * keys: autorange, low gain and high gain. Each selection key carries an AutoIfGainState value.
 * The constructor first creates and styles the keys, then runs an optional custom initializer from
 * args[0]. It then reads a parameter name from args[1] and groups the three selection keys into a
 * OneOfNInfoList bound to that parameter. The auto key stays outside that group.
 */
using System;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class AutoIfGainPanelInfo  : SoftPanelInfo
    {
        #region Private 
        
        /// <summary>
        /// Name of the parameter the selection group binds to; set only from args[1].
        /// </summary>
        private string _ifGainKey;
        private IAutoSoftKeyInfo _ifGainAuto;
        private IOneOfNSelectionSoftKeyInfo _autorange;
        private IOneOfNSelectionSoftKeyInfo _lowGain;
        private IOneOfNSelectionSoftKeyInfo _highGain;
        #endregion Private

        #region Constructor
        public AutoIfGainPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            InitializePanel();
            
            //args[0] is the method to handle the custom initialization
            if (args != null && args.Length > 0 && args[0] != null)
            {
                // The initializer runs after every key exists but before the selection group is
                // built, so it can restyle the keys that are grouped next.
                EventHandler customInitMethod = args[0] as EventHandler;
                if (customInitMethod != null)
                {
                    customInitMethod(this, EventArgs.Empty);
                }
            }
            if (args != null && args.Length>1 && args[1] != null)
            {
                // A missing or non-string args[1] leaves the name null, and that null is what
                // SafeGet is given next.
                _ifGainKey = args[1] as string;
            }
            // The order here is autorange, low gain and high gain; the auto key takes no part in
            // this selection.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[]{_autorange,_lowGain,_highGain});
            oneOfNInfoList.BindParameter = dic.SafeGet<IParameter>(_ifGainKey); 
            this.OneOfNInfoListCollection.Add(oneOfNInfoList as OneOfNInfoList);
        }
        /// <summary>
        /// This constructor skips InitializePanel, so every key field stays null.
        /// </summary>
        private AutoIfGainPanelInfo(IDataDictionary dic)
            : base(dic, null)
        {
        }
        #endregion Constructor

        #region Initialized Methods
        /// <summary>
        /// Called from InitializePanel right after the four keys are created. An override therefore
        /// runs before a derived class's constructor body. InitializePanel sets the low and high
        /// gain ButtonStyle again afterwards, so a style changed here is overwritten; labels and
        /// supplemental texts are kept.
        /// </summary>
        protected virtual void GetResources()
        {
            _ifGainAuto.SetMultilineLabels(SoftpanelResources.Auto); 
            
            _lowGain.ButtonStyle = ImmediateActionStyle.Tab;
            _lowGain.SetMultilineLabels(SoftpanelResources.LowGain);
            _lowGain.SetMultilineSupplemental(SoftpanelResources.IfGainBestForLargeSignals);
            
            _highGain.ButtonStyle = ImmediateActionStyle.HighlightItem;
            _highGain.SetMultilineLabels(SoftpanelResources.HighGain);
            _highGain.SetMultilineSupplemental(SoftpanelResources.BestNoiseLevelSupp);
            
            Title = SoftpanelResources.IfGainTitle;			
        }		
        private void InitializePanel()
        {
            // All four keys must exist before GetResources, which dereferences them.
            _ifGainAuto = SoftKeyInfoFactory.CreateInstance(_ifGainAuto);

            _autorange = SoftKeyInfoFactory.CreateInstance(_autorange);

            _lowGain = SoftKeyInfoFactory.CreateInstance(_lowGain);

            _highGain = SoftKeyInfoFactory.CreateInstance(_highGain);

            GetResources();

            _ifGainAuto.ButtonStyle = ImmediateActionStyle.Normal; //<---Normal button style
            _ifGainAuto.Enabled = true;
            _ifGainAuto.KeyState = SoftKeyStates.Normal;
            _ifGainAuto.Name = "_ifGainAuto";
            _ifGainAuto.UserEnabled = false;
            _ifGainAuto.Visible = true;
            _ifGainAuto.BranchContext = SoftPanelInfo.ReturnToPrevious;

            // Attach the boolean parameter
            _ifGainAuto.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            // _autorange is auto restart
            _autorange.ButtonStyle = ImmediateActionStyle.HighlightItem; 
            _autorange.Enabled = true;
            _autorange.KeyState = SoftKeyStates.Normal;
            _autorange.Name = "_autorange";
            _autorange.SetMultilineLabels(SoftpanelResources.Autorange);
            _autorange.SetMultilineSupplemental(SoftpanelResources.OnRestart);
            _autorange.UserEnabled = false;
            _autorange.Visible = true;
            // Each selection key's ButtonData is the AutoIfGainState it stands for within the
            // selection group built in the constructor.
            _autorange.ButtonData = AutoIfGainState.AutoRestart; 
            _autorange.BranchContext = SoftPanelInfo.ReturnToPrevious;

            // _lowGain is normal auto, best for large signal
            _lowGain.ButtonStyle = ImmediateActionStyle.Tab; 
            _lowGain.Enabled = true;
            _lowGain.KeyState = SoftKeyStates.Normal;
            _lowGain.Name = "_lowGain";
            _lowGain.UserEnabled = false;
            _lowGain.Visible = true;
            _lowGain.ButtonData = AutoIfGainState.AutoFixed; 
            _lowGain.BranchContext = SoftPanelInfo.ReturnToPrevious;

            // _highGain is normal auto, optimize for noise
            _highGain.ButtonStyle = ImmediateActionStyle.HighlightItem; 
            _highGain.Enabled = true;
            _highGain.KeyState = SoftKeyStates.Normal;
            _highGain.Name = "_highGain";
            _highGain.UserEnabled = false;
            _highGain.Visible = true;
            _highGain.ButtonData = AutoIfGainState.ManualHighGain; 
            _highGain.BranchContext = SoftPanelInfo.ReturnToPrevious;

            // Add the _ifGainAuto first, in order it will be on the top.
            Add(_ifGainAuto);
            Add(_autorange);
            Add(_lowGain);
            Add(_highGain);
            
            // Set after the keys are added.
            Name = "IfGainPanel";             			
        }
        #endregion Initialized Methods

        #region Public Properites

        /// <summary>
        /// Returns the auto gain setting control.
        /// </summary>
        public IAutoSoftKeyInfo IfGainAuto
        {
            get
            {
                return _ifGainAuto;
            }
        }

        /// <summary>
        /// Returns the gain low setting control.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo LowGain
        {
            get
            {
                return _lowGain;
            }
        }

        /// <summary>
        /// Returns the  gain high setting control.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo HighGain
        {
            get
            {
                return _highGain;
            }
        }
        
        /// <summary>
        /// Returns the gain Auto-Restart setting control.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Autorange
        {
            get
            {
                return _autorange;
            }
        }
        #endregion Public Properites

    }
}
