/*
 * Final step of the open/short calibration, reached from EscOpenShortCalsPanelInfo2 with the same
 * parameter group. Done Cal saves the intermediate trace and then clears the intermediate traces.
 * Cancel clears them without saving. Both paths then go through ReturnToTrace3Panel. That method
 * clears the message line, sets the EscOpenCalcActive, EscShortCalcActive and
 * EscCalculatingOpenShort flags to false, and steps back three panels.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using System;
using System.Windows.Forms;
using System.Collections;


namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    public class EscOpenShortCalsPanelInfo3 : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo _escDoneCal;
        private IImmediateActionSoftKeyInfo _escCancelBtn3;
        private IMessageService _msgService;
        private Hashtable _theParamGroup;
        private UserTraceGroup _userTraceGrp;
        /// <summary>
        /// args[0] must be the Hashtable holding the UserTraceGroup under "UserTraceGroup". If that
        /// entry is missing or is another type, _userTraceGrp is null.
        /// </summary>
        public EscOpenShortCalsPanelInfo3(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _theParamGroup = (Hashtable)args[0];
            _userTraceGrp = _theParamGroup["UserTraceGroup"] as UserTraceGroup;
            _msgService = InstrumentServiceProvider.GetService<IMessageService>();
            CreateKeys();
        }
        void CreateKeys()
        {
            this.Name = "EscOpenShortCalsPanelInfo";
            this.Title = SoftpanelResources.OpenShortCalTitle;
            _escDoneCal = SoftKeyInfoFactory.CreateInstance(_escDoneCal);
            _escDoneCal.ButtonStyle = ImmediateActionStyle.Normal;
            _escDoneCal.SetMultilineLabels(SoftpanelResources.DoneCal);
            _escDoneCal.Enabled = true;
            _escDoneCal.KeyState = SoftKeyStates.Normal;
            _escDoneCal.Name = "m_escDoneCal";
            _escDoneCal.UserEnabled = false;
            _escDoneCal.Visible = true;
            _escDoneCal.Click += new EventHandler(OnEscDoneCalClick);
            _escDoneCal.Position = Position.Top1;
            _escDoneCal.BranchContext = ReturnToPrevious;   
            _escDoneCal.HelpContext = 3461;   
            _escCancelBtn3 = SoftKeyInfoFactory.CreateInstance(_escCancelBtn3);
            _escCancelBtn3.ButtonStyle = ImmediateActionStyle.Normal;
            _escCancelBtn3.SetMultilineLabels(SoftpanelResources.Cancel);
            _escCancelBtn3.Enabled = true;
            _escCancelBtn3.KeyState = SoftKeyStates.Normal;
            _escCancelBtn3.Name = "m_escCancelBtn3";
            _escCancelBtn3.UserEnabled = false;
            _escCancelBtn3.Visible = true;
            _escCancelBtn3.Click += new EventHandler(OnEscCancelBtn3Click);
            _escCancelBtn3.Position = Position.Top6;
            _escCancelBtn3.BranchContext = ReturnToPrevious;  
            _escCancelBtn3.HelpContext = 3462;   
            Add(_escDoneCal);
            Add(_escCancelBtn3);
        }
        /// <summary>
        /// Save comes before clear because ClearIntermTraces discards the intermediate traces that
        /// SaveIntermTrace stores.
        /// </summary>
        void OnEscDoneCalClick(object sender, EventArgs e)
        {
            _userTraceGrp.SaveIntermTrace();
            _userTraceGrp.ClearIntermTraces();
            ReturnToTrace3Panel();
        }
        /// <summary>
        /// Same exit as Done Cal, but the intermediate traces are dropped without saving.
        /// </summary>
        void OnEscCancelBtn3Click(object sender, EventArgs e)
        {
            _userTraceGrp.ClearIntermTraces();
            ReturnToTrace3Panel();
        }
        /// <summary>
        /// The flags are fetched by name here, each time this runs, instead of being kept in
        /// fields. Clearing all three leaves no calculation state behind for the earlier panels.
        /// </summary>
        private void ReturnToTrace3Panel()
        {
            _msgService.ClearMsgLine();
            IBooleanParameter _escOpenCalcActive = _dataDictionary.SafeGet<IBooleanParameter>("EscOpenCalcActive");
            IBooleanParameter _escShortCalcActive = _dataDictionary.SafeGet<IBooleanParameter>("EscShortCalcActive");
            IBooleanParameter _escCalculatingOpenShort = _dataDictionary.SafeGet<IBooleanParameter>("EscCalculatingOpenShort");
            _escOpenCalcActive.Value = false;
            _escShortCalcActive.Value = false;
            _escCalculatingOpenShort.Value = false;
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            AssertUtil.DebugAssert("SoftPanelContainer cannot be null", (container != null));
            if (container != null)
            {
                // Three steps back leaves this panel and also the two earlier calibration panels.
                container.Previous();
                container.Previous();
                container.Previous();
            }
        }
    }
}
