/*
 * Lets the user pick one of six data registers as a user-defined filter source and shows whether
 * each register can be used. ExtractArgs takes the parameter name and help context.
 * InitializePanel creates six keys carrying Register1 to Register6, and ConnectEvents binds them
 * as a one-of-N group to the named enum parameter. ConnectEvents also subscribes to register
 * changes from the measurement and refreshes every key once, marking each key as empty, invalid,
 * or usable with its measure time. Pressing a usable key returns to the previous panel.
 */
namespace Agilent.SA.Measurements.DemodDig
{
    #region Using directives
    using System;
    using System.Resources;
    using System.Text;

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.UI.VSA.Common;

    using TallalorVsaDataLib;

    #endregion

    internal class FilterSelectionPanel
        : VsaPanelBase
    {
        /// <summary>
        /// Dictionary name of the enum parameter that the keys select; it is set only through
        /// args[0].
        /// </summary>
        private string _paramName;
        private IOneOfNSelectionSoftKeyInfo _regD1;
        private IOneOfNSelectionSoftKeyInfo _regD2;
        private IOneOfNSelectionSoftKeyInfo _regD3;
        private IOneOfNSelectionSoftKeyInfo _regD4;
        private IOneOfNSelectionSoftKeyInfo _regD5;
        private IOneOfNSelectionSoftKeyInfo _regD6;
        /// <summary>
        /// Help context taken from args[1]; it stays -1 when no second argument is given.
        /// </summary>
        private int _helpContext = -1;

        #region Constructors
        public FilterSelectionPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }
        #endregion

        #region Arg Processing
        /// <summary>
        /// Both casts throw InvalidCastException if the caller passes another type; the
        /// DemodSetupPanel callers pass a string and then an int.
        /// </summary>
        protected override void ExtractArgs(object[] args)
        {
            base.ExtractArgs(args);

            // Extract our args, if any
            if (args.Length > 0)
                _paramName = (string)args[0];
            if (args.Length > 1)
                _helpContext = (int)args[1];
        }
        #endregion

        #region Panel Initialization
        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager res = ResourceMgr;
            // A single delegate instance is shared by all six keys.
            EventHandler onClick = new EventHandler(this.OnButtonClick);

            HelpContext = _helpContext;

            _regD1.ButtonStyle = default(ImmediateActionStyle);
            _regD1.ButtonData = RegisterNum.Register1;
            _regD1.Click = onClick;
            this.Add(_regD1);

            _regD2.ButtonStyle = default(ImmediateActionStyle);
            _regD2.ButtonData = RegisterNum.Register2;
            _regD2.Click = onClick;
            this.Add(_regD2);

            _regD3.ButtonStyle = default(ImmediateActionStyle);
            _regD3.ButtonData = RegisterNum.Register3;
            _regD3.Click = onClick;
            this.Add(_regD3);

            _regD4.ButtonStyle = default(ImmediateActionStyle);
            _regD4.ButtonData = RegisterNum.Register4;
            _regD4.Click = onClick;
            this.Add(_regD4);

            _regD5.ButtonStyle = default(ImmediateActionStyle);
            _regD5.ButtonData = RegisterNum.Register5;
            _regD5.Click = onClick;
            this.Add(_regD5);

            _regD6.ButtonStyle = default(ImmediateActionStyle);
            _regD6.ButtonData = RegisterNum.Register6;
            _regD6.Click = onClick;
            this.Add(_regD6);
        }

        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }
        #endregion

        //---------- Event Connections and Handlers ----------//
        #region Event Connections and Handlers

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // The key order matches the register order, so the group's i-th key carries
            // Register(i+1).
            IOneOfNSelectionInfo[] keys = new IOneOfNSelectionInfo[]{ _regD1, _regD2, _regD3, _regD4, _regD5, _regD6 };
            OneOfNInfoList list = new OneOfNInfoList(keys);
            list.BindParameter = _dataDictionary[_paramName] as IEnumParameter;
            this.OneOfNInfoListCollection.Add(list);

            // Without a measurement, no register subscription or refresh happens, and the keys
            // keep the styles set in InitializePanel.
            if (Measurement != null)
            {
                this.Measurement.DataRegisters.OnChange += new Agilent.SA.Measurements.VSA.DataRegisters.ChangedHandler(OnRegisterChange);
            }

            if (Measurement != null)
                this.OnRegisterChange(-1);  // -1 means update all.
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // The register subscription is removed only when both the measurement and its register
            // set still exist.
            if (Measurement != null && Measurement.DataRegisters != null)
                this.Measurement.DataRegisters.OnChange -= new Agilent.SA.Measurements.VSA.DataRegisters.ChangedHandler(OnRegisterChange);
        }

        /// <summary>
        /// A register qualifies only when it holds real, non-empty vector data and a state whose
        /// DataValid item is true and whose XDomain item is 0 or 2; the first failed check returns
        /// false.
        /// </summary>
        private bool IsRegisterValid(DataRegister dataRegister)
        {
            VsaDataVector data;
            data = dataRegister.Data;
            if (data == null)
                return false;

            if (data.Points <= 0)
                return false;

            if (data.Complex)
                return false;

            TallalorVsaDataLib.IState state;
            state = dataRegister.State;
            if (state == null)
                return false;

            if (state.get_BoolItem("DataValid", true) == false)
                return false;

            int xDomain = state.get_ShrtItem("XDomain", (short) 0);
            switch (xDomain)
            {
                case 0:
                case 2:
                    break;
                default:
                    return false;
            }

            return true;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            this.Previous();
        }

        private void OnRegisterChange(int index0)
        {
            // A negative index refreshes every key; otherwise only that one is refreshed. For
            // example, index0 = 3 gives start 3 and stop 4, while -1 gives 0 to InfoList.Count.
            // Key i is paired with DataRegisters[i], so the key order and register order must
            // agree.
            int start = index0 < 0 ? 0 : index0;
            int stop  = index0 < 0 ? InfoList.Count : index0 + 1;

            ResourceManager res = ResourceMgr;
            IVsaMeasurementBase measBase = this.Measurement;

            for (int i = start; i < stop; i++)
            {
                IOneOfNSelectionSoftKeyInfo key = this.InfoList[i] as IOneOfNSelectionSoftKeyInfo;

                EventHandler disableClick1 = new EventHandler(this.OnRegisterEmptyClick);
                EventHandler disableClick2 = new EventHandler(this.OnRegisterInvalidClick);

                // Empty and invalid registers leave the key disabled but user-enabled and attach a
                // DisabledClick handler that posts the matching advisory message.
                if (measBase.DataRegisters[i].IsEmpty)
                {
                    key.ButtonStyle = ImmediateActionStyle.TextDisabledNoBackground;
                    key.SupplementalText = res.GetString("EmptyRegister");
                    key.UserEnabled = true;
                    key.Enabled = false;
                    key.DisabledClick = disableClick1;
                }
                else if (IsRegisterValid(measBase.DataRegisters[i]) == false)
                {
                    key.ButtonStyle = ImmediateActionStyle.TextDisabledNoBackground;
                    key.SupplementalText = res.GetString("InvalidRegister");
                    key.UserEnabled = true;
                    key.Enabled = false;
                    key.DisabledClick = disableClick2;
                }
                else
                {
                    DateTime timeStamp = measBase.DataRegisters[i].MeasureTime;

                    key.ButtonStyle = ImmediateActionStyle.TextWithTwoSmallBottomTextLines;
                    // The date goes on the first text line, after the LastRegister resource text,
                    // and the time with a closing bracket goes on the second line.
                    key.SupplementalText = res.GetString("LastRegister") + timeStamp.ToShortDateString();
                    key.SupplementalText2 = timeStamp.ToShortTimeString() + "]";
                    key.UserEnabled = false;
                    key.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Posts the empty-register advisory only when the instrument exposes an IMessageService;
        /// otherwise the press has no effect.
        /// </summary>
        private void OnRegisterEmptyClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                msgService.PostAdvisoryMsg(ResourceMgr, "EmptyRegisterWarning");
            }
        }

        private void OnRegisterInvalidClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                msgService.PostAdvisoryMsg(ResourceMgr, "InvalidRegisterWarning");
            }
        }
        #endregion
    }
}
