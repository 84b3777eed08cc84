namespace Agilent.SA.Measurements.PvT
{
    #region Using Directives

    using System;
    using System.Text;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Keysight.SA.Data;
    using System.Resources;
    using System.Reflection;
    using GsmPvtAppCommon;
    using Agilent.SA.Utils;

    #endregion

    /// <summary>
    /// Soft-key panel that picks the burst synchronisation source from one of the Training, RF
    /// Amplitude and None keys, bound to a single parameter.
    /// </summary>
    public class BurstSyncPanelInfo : SoftPanelInfo
    {
        #region Protected Fields

        protected IOneOfNSelectionSoftKeyInfo _trainingSeq;
        protected IOneOfNSelectionSoftKeyInfo _rfAmptd;
        protected IOneOfNSelectionSoftKeyInfo _none;
        protected OneOfNInfoList _selections;

        #endregion

        #region Constructor

        public BurstSyncPanelInfo(IDataDictionary dic, object[] args)
        : base(dic, args)
        {
            // InitializePanel must run first, because SetupOneOfN puts the key fields into the
            // selection list. Both are virtual, so a subclass's overrides run here, before its own
            // constructor body.
            InitializePanel();
            SetupOneOfN();

            // A subclass whose AddKeys skips the training key leaves _trainingSeq null, so
            // SetupOneOfN builds _selections with only the two remaining keys.

            // args must hold at least one element, or this index throws. When args[0] is not a
            // PvTMeasurement, the help topics below are skipped and keep their defaults.
            PvTMeasurement measurement = args[0] as PvTMeasurement;
            if (measurement != null)
            {
                // Help topics are set only for these two modes. Every other mode returns early and
                // keeps the default help.
                switch (measurement.m_MeasMode)
                {
                    case MeasMode.PvtMobileW:
                        this.HelpContext = 15024;
                        if (_trainingSeq != null)
                            _trainingSeq.HelpContext = 15024;
                        _rfAmptd.HelpContext = 15024;
                        _none.HelpContext = 15024;
                        break;
                    case MeasMode.DQPSK:
                        this.HelpContext = 11524;
                        if (_trainingSeq != null)
                            _trainingSeq.HelpContext = 11524;
                        _rfAmptd.HelpContext = 11524;
                        _none.HelpContext = 11524;
                        break;
                    default:
                        return;
                }
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The base name must match the embedded resource name exactly. Otherwise the
        /// ResourceManager cannot find it when GetString is called.
        /// </summary>
        protected virtual void InitializePanel()
        {
            ResourceManager res = new ResourceManager("Agilent.SA.MeasPresentation.PvT.PvTWimax.SoftpanelInfos.Resources.BurstSyncPanelInfo", Assembly.GetExecutingAssembly());

            this.AddKeys(res);

            this.Title = res.GetString("BurstSync.Title");
            this.Name = "BurstSyncPanel";
        }

        /// <summary>
        /// Adds Soft Keys to this Panel
        /// </summary>
        /// <param name="res">Resource manager to get text for soft keys.</param>
        protected virtual void AddKeys(ResourceManager res)
        {
            // The call order fixes the key positions: Training, RF Amplitude, blank, None, then
            // three blanks, filling seven slots.
            AddTrainingKey(res);
            AddRfAmptdKey(res);
            this.AddBlankKey();
            AddNoneKey(res);
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();
        }

        protected virtual void AddNoneKey(ResourceManager res)
        {
            //Create Key Info
            _none = SoftKeyInfoFactory.CreateInstance(_none);

            // Set Resources for Soft Key Label
            _none.SetPropertiesFromResource("BurstSync._none.", res);

            // Set SoftKey Properties here.
            _none.ButtonStyle = ImmediateActionStyle.ToggleControl;
            _none.Enabled = true;
            _none.KeyState = SoftKeyStates.None;
            _none.Name = "_none";
            _none.UserEnabled = false;
            _none.Visible = true;

            //set button data here for one of N
            _none.ButtonData = GsmBurstSyncType.None;

            // Choosing None returns to the previous panel, the same as the other selection keys.
            _none.Click += new EventHandler(OnClick);
            //Add Button to Panel
            this.Add(_none);
        }

        protected virtual void AddTrainingKey(ResourceManager res)
        {
            //Create Key Info
            _trainingSeq = SoftKeyInfoFactory.CreateInstance(_trainingSeq);

            // Set Resources for Soft Key Label
            _trainingSeq.SetPropertiesFromResource("BurstSync._trainingSeq.", res);

            // Set SoftKey Properties here.
            _trainingSeq.ButtonStyle = ImmediateActionStyle.ToggleControl;
            _trainingSeq.Enabled = true;
            _trainingSeq.KeyState = SoftKeyStates.None;
            _trainingSeq.Name = "_trainingSeq";
            _trainingSeq.UserEnabled = false;
            _trainingSeq.Visible = true;

            //set button data here for one of N
            _trainingSeq.ButtonData = GsmBurstSyncType.Training;

            _trainingSeq.Click += new EventHandler(OnClick);
            //Add Button to Panel
            this.Add(_trainingSeq);
        }

        protected virtual void AddRfAmptdKey(ResourceManager res)
        {
            //Create Key Info
            _rfAmptd = SoftKeyInfoFactory.CreateInstance(_rfAmptd);

            // Set Resources for Soft Key Label
            _rfAmptd.SetPropertiesFromResource("BurstSync._rfAmptd.", res);

            // Set SoftKey Properties here.
            _rfAmptd.ButtonStyle = ImmediateActionStyle.ToggleControl;
            _rfAmptd.Enabled = true;
            _rfAmptd.KeyState = SoftKeyStates.None;
            _rfAmptd.Name = "_rfAmptd";
            _rfAmptd.UserEnabled = false;
            _rfAmptd.Visible = true;

            //set button data here for one of N
            _rfAmptd.ButtonData = GsmBurstSyncType.RfAmptd;

            _rfAmptd.Click += new EventHandler(OnClick);
            //Add Button to Panel
            this.Add(_rfAmptd);
        }

        protected virtual void SetupOneOfN()
        {
            // The list order follows the key order. The indexer result is cast with "as", so a
            // "Burst Sync" entry that is not an IParameter binds null.
            _selections = _trainingSeq == null
                ? new OneOfNInfoList(new IOneOfNSelectionInfo[] { _rfAmptd, _none })
                : new OneOfNInfoList(new IOneOfNSelectionInfo[] { _trainingSeq, _rfAmptd, _none });
            _selections.BindParameter = _dataDictionary["Burst Sync"] as IParameter;
            this.OneOfNInfoListCollection.Add(_selections);
        }
        #endregion

        #region Event Handlers

        private void OnClick(object sender, EventArgs e)
        {
            // Any selection closes this panel and goes back to the one it was opened from.
            this.Previous();
        }

        #endregion
    }
}
