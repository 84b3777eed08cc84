using System;


using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// lists the softkeys that are in the Mod Scheme Normal soft panel
    /// </summary>
    public class ModSchemeNormalPanelInfo : SoftPanelInfo
    {
        #region instance members
        private IAutoSoftKeyInfo		        _autoDetect;
        private IOneOfNSelectionSoftKeyInfo     _gmsk;
        private IOneOfNSelectionSoftKeyInfo     _epsk;
        private IOneOfNSelectionSoftKeyInfo		_qam16;
        private IOneOfNSelectionSoftKeyInfo		_qam32;
        private IOneOfNSelectionSoftKeyInfo		_alphaQpsk;
        #endregion //instance members

        #region constructors
        /// <summary>
        /// A constructor that simply calls the other constructor without constructor arguments.
        /// </summary>
        public ModSchemeNormalPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public ModSchemeNormalPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            this.InitializePanel();
            // This overrides the 5527 that InitializePanel has just set, so the panel ends up with
            // 5526.
            HelpContext = 5526;

            // The array order is the order the selection list holds; auto-detect is kept out of it
            // because it binds its own boolean parameter rather than a value of ModScheme.
            OneOfNInfoList OneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _gmsk, _epsk, _qam16, _qam32, _alphaQpsk });
            OneOfNInfoList.BindParameter = dic.SafeGet<IParameter>("ModScheme");
            OneOfNInfoListCollection.Add(OneOfNInfoList);
            // the first constructor argument, when given, is the SelectNextPanel handler
            if (constructorArgs != null)
            {
                if (constructorArgs.Length != 0)
                {
                    if (constructorArgs[0] != null)
                    {
                        // If the first argument is not an EventHandler the cast yields null and
                        // the call throws, so callers must pass a handler or null there.
                        EventHandler SelectNextPanel = constructorArgs[0] as EventHandler;
                        // The handler runs inside the constructor, before UpdateEdgeEvoSoftkeys,
                        // so it sees the softkeys with their visibility not yet set.
                        SelectNextPanel(this, EventArgs.Empty);
                    }
                }
            }

            // Sets the starting visibility from the current enable value; the change handler only
            // reacts to later changes.
            UpdateEdgeEvoSoftkeys();
        }
        #endregion //constructors


        #region private methods
        /// <summary>
        /// Every softkey must be created here before the constructor builds the selection list,
        /// which holds whatever the fields contain at that moment.
        /// </summary>
        private void InitializePanel()
        {
            // construct the important softkeys
            _autoDetect = SoftKeyInfoFactory.CreateInstance(_autoDetect);
            _gmsk = SoftKeyInfoFactory.CreateInstance(_gmsk);
            _epsk = SoftKeyInfoFactory.CreateInstance(_epsk);
            _qam16 = SoftKeyInfoFactory.CreateInstance(_qam16);
            _qam32 = SoftKeyInfoFactory.CreateInstance(_qam32);
            _alphaQpsk = SoftKeyInfoFactory.CreateInstance(_alphaQpsk);

            //set up the AutoDetect State Button
            _autoDetect.Name = _autoDetect.LabelText1 = SoftpanelResources.AutoDet;
            _autoDetect.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _autoDetect.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ModSchemeAuto");

            //set up the ModScheme button for GMSK
            _gmsk.Name = _gmsk.LabelText1 = EnumUtils.GetGuiName(GsmModSchemeType.Gmsk, null);
            _gmsk.ButtonData = GsmModSchemeType.Gmsk;
            _gmsk.BranchContext = SoftPanelInfo.ReturnToPrevious;

            //set up the ModScheme button for EPSK
            _epsk.Name = _epsk.LabelText1 = EnumUtils.GetGuiName(GsmModSchemeType.Epsk, null);
            _epsk.ButtonData = GsmModSchemeType.Epsk;
            _epsk.BranchContext = SoftPanelInfo.ReturnToPrevious;

            //set up the ModScheme button for 16-QAM
            _qam16.Name = _qam16.LabelText1 = EnumUtils.GetGuiName(GsmModSchemeType._16Qam, null);
            _qam16.ButtonData = GsmModSchemeType._16Qam;
            _qam16.BranchContext = SoftPanelInfo.ReturnToPrevious;

            //set up the ModScheme button for 32-QAM

            _qam32.Name = _qam32.LabelText1 = EnumUtils.GetGuiName(GsmModSchemeType._32Qam, null);
            _qam32.ButtonData = GsmModSchemeType._32Qam;
            _qam32.BranchContext = SoftPanelInfo.ReturnToPrevious;

            //set up the modScheme button for the "Alpha QPSK
            _alphaQpsk.Name = _alphaQpsk.LabelText1 = EnumUtils.GetGuiName(GsmModSchemeType.AlphaQpsk, null);
            _alphaQpsk.ButtonData = GsmModSchemeType.AlphaQpsk;
            _alphaQpsk.BranchContext = SoftPanelInfo.ReturnToPrevious;


            // Softkeys appear on the panel in the order they are added.
            this.Add(_autoDetect);
            this.Add(_gmsk);
            this.Add(_epsk);
            this.Add(_qam16);
            this.Add(_qam32);
            this.Add(_alphaQpsk);

            this.Title = this.Name = SoftpanelResources.NormalNB;
            HelpContext = 5527;
        }
        #endregion //private methods

        /// <summary>
        /// Subscribes to the same parameter that DisconnectEvents unsubscribes from, so the two
        /// must look up the same name.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (_dataDictionary != null)
            {
                IBooleanParameter enableParam = _dataDictionary.SafeGet<IBooleanParameter>("Edge Evo Enable");
                if (enableParam != null)
                    enableParam.AfterValueChanged += OnEdgeEvoEnableValueChanged;
            }
        }

        #region disconnect events

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_dataDictionary != null)
            {
                IBooleanParameter enableParam = _dataDictionary.SafeGet<IBooleanParameter>("Edge Evo Enable");
                if (enableParam != null)
                    enableParam.AfterValueChanged -= OnEdgeEvoEnableValueChanged;
            }
        }
        #endregion //disconnect events

        #region code to show and hide 32QAM and Alpha QPSK softkeys when edge evolution is enabled/disabled
        /// <summary>
        /// Handle the event fired when the value of the EdgeEvolutionEnable binary parameter changes.
        /// </summary>
        private void OnEdgeEvoEnableValueChanged(object sender, EventArgs e)
        {
            // The parameter event may arrive on a thread other than the UI thread, so the
            // visibility change is posted to the parent control instead of being made here.
            System.Windows.Forms.MethodInvoker updateLayout = delegate
            {
                UpdateEdgeEvoSoftkeys();
            };
            ControlsHelper.SafeBeginInvoke(this.ParentControl, updateLayout);
        }

        /// <summary>
        /// Method to show or hide EdgeEvo specific softkeys.
        /// </summary>
        private void UpdateEdgeEvoSoftkeys()
        {
            if (_dataDictionary != null)
            {
                // Unlike ConnectEvents, this does not check for null, so the data dictionary must
                // hold "Edge Evo Enable" whenever it is not null.
                IBooleanParameter edgeEvoParam = _dataDictionary.SafeGet<IBooleanParameter>("Edge Evo Enable");
                // Shows or hides 16-QAM, 32-QAM and Alpha QPSK together; GMSK and EPSK are always
                // visible. With no data dictionary, visibility is left as it was.
                if (edgeEvoParam.Value == true)
                {
                    // If enabled, make sure they're shown.
                    _qam16.Visible = true;
                    _qam32.Visible = true;
                    _alphaQpsk.Visible = true;
                }
                else
                {
                    //hide them so can't use them
                    _qam16.Visible = false;
                    _qam32.Visible = false;
                    _alphaQpsk.Visible = false;
                }
            }
        }
        #endregion code to show and hide 32QAM and Alpha QPSK softkeys when edge evolution is enabled/disabled

        #region properties
        /// <summary>
        /// IBranchInfo that is bound with IDataDictionary when AutoDetect button is pressed 
        /// </summary>
        public IAutoSoftKeyInfo AutoDetect
        {
            get { return _autoDetect; }
        }

        /// <summary>
        /// IBranchInfo that is bound with IDataDictionary when Gmsk button is pressed 
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Gmsk
        {
            get { return _gmsk; }
        }
        
        /// <summary>
        /// IBranchInfo that is bound with IDataDictionary when Epsk button is pressed
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Epsk
        {
            get { return _epsk; }
        }

        /// <summary>
        /// IBranchInfo that is bound with IDataDictionary when _16 button is pressed
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Qam16
        {
            get { return _qam16; }
        }

        /// <summary>
        /// IBranchInfo that is bound with IDataDictionary when _32 button is pressed
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Qam32
        {
            get { return _qam32; }
        }

        /// <summary>
        /// IBranchInfo that is bound with IDataDictionary when AlphaQpsk button is pressed
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Aqpsk
        {
            get { return _alphaQpsk; }
        }

        #endregion //properties
    }

}
