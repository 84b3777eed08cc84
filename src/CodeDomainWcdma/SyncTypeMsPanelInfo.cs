namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;

    /// <summary>
    /// Sync Type panel Info.
    /// </summary>
    public class SyncTypeMsPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Title string of the panel.
        /// </summary>
        public const string TitleString = "Sync Type";

        /// <summary>
        /// Label text for DPCCH button.
        /// </summary>
        public const string LabelDPCCH = "DPCCH";

        /// <summary>
        /// Parameter of different sync type.
        /// </summary>
        private IEnumParameter _syncTypeMs;
        /// <summary>
        /// DPCCH key info.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _keyDpcch;
        /// <summary>
        /// Prach Message key info.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _keyPrachMessage;
        /// <summary>
        /// E-DPCCH Key info.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _keyEDpcch;

        /// <summary>
        /// Label text for PRACH Message1.
        /// </summary>
        public const string LabelPRACHMessage1 = "PRACH";

        /// <summary>
        /// Label text for PRACH Message2.
        /// </summary>
        public const string LabelPRACHMessage2 = "Message";

        /// <summary>
        /// LabelText for E-DPCCH button.
        /// </summary>
        public const string LabelEDPCCH1 = "E-DPCCH";

        /// <summary>
        /// LabelText for C8(1):I button.
        /// </summary>
        public const string LabelEDPCCH2 = "C8(1):I";

        /// <summary>
        /// Initializes a new instance of the SyncTypeMsPanelInfo class by IDataDictionay.
        /// </summary>
        /// <param name="dict">The dictionary to hold the data.</param>
        public SyncTypeMsPanelInfo(IDataDictionary dict) : this(dict, null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the SyncTypeMsPanelInfo class by IDataDictionary and argument list.
        /// </summary>
        /// <param name="data">The dictionary to hold the data.</param>
        /// <param name="args">The argument list of this panel.</param>
        public SyncTypeMsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The sync type parameter may be absent from the dictionary; the panel is still built,
            // just without a bound parameter.
            _syncTypeMs = data.SafeGet<IEnumParameter>(NameStrings.SyncTypeMs);

            // Keys must exist before the one-of-N list is built, since the list captures the key
            // references at construction.
            this.InitializePanel();
            // The order here sets the order of choices in the group: DPCCH, PRACH Message,
            // E-DPCCH.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _keyDpcch, _keyPrachMessage, _keyEDpcch });
            // Without a bound parameter the three keys still form one group but selecting one
            // writes nothing back.
            if (_syncTypeMs != null)
            {
                list.BindParameter = _syncTypeMs;
            }

            this.OneOfNInfoListCollection.Add(list);

            // The panel name is taken from ToString after setup, overwriting the name set in
            // InitializePanel with the same value.
            this.Name = this.ToString();

            //// When this function is invoked by preset system, no sender info is know.
            //// So set sender to this and event  pass EventArgs.Empty.
            if (args != null && args.Length > 0 && args[0] != null)
            {
                // Only an EventHandler in the first argument is invoked; any other object there is
                // ignored without error.
                EventHandler handler = args[0] as EventHandler;
                if (handler != null)
                {
                    // The handler runs after the panel is fully built, so it can read the keys and
                    // the bound list.
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Initialize context panel.
        /// </summary>
        private void InitializePanel()
        {
            // set IOneOfNSelectionSoftKeyInfo
            _keyDpcch = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_keyDpcch);
            // Each factory call receives the current field, which is still null on first
            // construction.
            _keyPrachMessage = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_keyPrachMessage);
            _keyEDpcch = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_keyEDpcch);

            //// dpcch
            _keyDpcch.ButtonStyle = ImmediateActionStyle.Normal;
            _keyDpcch.KeyState = SoftKeyStates.None;

            _keyDpcch.LabelText1 = LabelDPCCH;
            // The key name comes from the key's own ToString, so it depends on the factory's
            // implementation.
            _keyDpcch.Name = _keyDpcch.ToString();
            _keyDpcch.SelectedKeyState = false;
            _keyDpcch.UserEnabled = true;
            _keyDpcch.Visible = true;
            _keyDpcch.ButtonData = DemodSyncTypeMs.Dpcch;
            // All three sync type keys share the panel's help context, so help is the same
            // whichever key is focused.
            _keyDpcch.HelpContext = 16606;

            //// prach message
            _keyPrachMessage.ButtonStyle = ImmediateActionStyle.StackedText;
            _keyPrachMessage.KeyState = SoftKeyStates.None;
            _keyPrachMessage.LabelText1 = LabelPRACHMessage1;
            _keyPrachMessage.LabelText2 = LabelPRACHMessage2;
            _keyPrachMessage.Name = _keyPrachMessage.ToString();
            _keyPrachMessage.SelectedKeyState = false;
            _keyPrachMessage.UserEnabled = true;
            _keyPrachMessage.Visible = true;
            _keyPrachMessage.ButtonData = DemodSyncTypeMs.PrachMessage;
            _keyPrachMessage.HelpContext = 16606;

            //// E-DPCCH
            _keyEDpcch.ButtonStyle = ImmediateActionStyle.StackedText;
            _keyEDpcch.KeyState = SoftKeyStates.None;
            _keyEDpcch.LabelText1 = LabelEDPCCH1;
            _keyEDpcch.LabelText2 = LabelEDPCCH2;
            _keyEDpcch.Name = _keyEDpcch.ToString();
            _keyEDpcch.SelectedKeyState = false;
            _keyEDpcch.UserEnabled = true;
            _keyEDpcch.Visible = true;
            _keyEDpcch.ButtonData = DemodSyncTypeMs.EDpcch;
            _keyEDpcch.HelpContext = 16606;

            // Keys are added in the same order as the one-of-N list so screen position matches
            // selection order.
            Add(_keyDpcch);
            Add(_keyPrachMessage);
            Add(_keyEDpcch);

            ////set panel info
            Name = this.ToString();
            Title = TitleString;
            HelpContext = 16606;
        }

        /// <summary>
        /// Gets the value of DPCCH button.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo KeyDpcch
        { 
            get 
            { 
                return _keyDpcch; 
            } 
        }

        /// <summary>
        /// Gets PrachMessage key.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo KeyPrachMessage
        {
            get
            {
                return _keyPrachMessage;
            }
        }
        
        /// <summary>
        /// Gets E-DPCCH key.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo KeyEDpcch
        {
            get
            {
                return _keyEDpcch;
            }
        }
    }
}
