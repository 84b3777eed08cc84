/*
 * Builds a settings panel of eight pilot-pattern soft keys, PP1 to PP8, and decides which of them
 * can be pressed. The constructor first creates and lays out the keys, then ties all eight to the
 * "Pilot Pattern" enum parameter through a one-of-N list. Each time the panel becomes the active
 * context, the enabled state of every key is worked out again. It reads four parameters from the
 * shared data dictionary: "Transmission Mode", "T2Profile", "GI" and "FFTSize". Pressing any key
 * only calls the inherited Previous method. The decision table in FFTSize_GI_ValueChanged holds
 * nearly all of the logic.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using System.Resources;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	/// <summary>
	/// Soft panel whose keys stand for the values of the enumPilotPattern enum. The keys are read
	/// back from _dataDictionary and written to it, but only in the shown methods and only after
	/// the constructor has run.
	/// </summary>
	internal class T2PilotPatternPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// The eight key fields are null until InitializeComponent assigns them. After that,
        /// BindData and the enable logic use them in the order PP1 to PP8. They are protected, so a
        /// subclass could replace them after construction. The list built in BindData would still
        /// hold the originals.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_PP1;
        protected IOneOfNSelectionSoftKeyInfo m_PP2;
        protected IOneOfNSelectionSoftKeyInfo m_PP3;
        protected IOneOfNSelectionSoftKeyInfo m_PP4;
        protected IOneOfNSelectionSoftKeyInfo m_PP5;
        protected IOneOfNSelectionSoftKeyInfo m_PP6;
        protected IOneOfNSelectionSoftKeyInfo m_PP7;
        /// <summary>
        /// PP8 sits on the second page with PP7. Every branch for a profile other than Base turns
        /// it off, whatever the guard interval or FFT size.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_PP8;

        /// <summary>
        /// The dictionary goes to the base class. Every later parameter lookup in this class goes
        /// through the inherited _dataDictionary, keyed by exact strings such as "GI" and
        /// "FFTSize".
        /// </summary>
        public T2PilotPatternPanelInfo(IDataDictionary data)
			:
			base(data)
		{
            // This must run before BindData. BindData puts m_PP1 to m_PP8 into the one-of-N list,
            // and before this call those fields are still null.
            InitializeComponent();

			// The enable states are not set here. They are first computed when the ActiveContext
			// event fires, so until then every key keeps whatever default Enabled value the
			// factory gives it.
			BindData();
		}

        /// <summary>
        /// Creates the eight keys from SoftKeyInfoFactory, passing each field while it is still
        /// null and storing the returned instance. Label text comes from the resource set of the
        /// EVMMeasSetupDemodPanelInfo type, using keys such as "PP1LabelText1". A missing resource
        /// entry therefore shows up as a missing label, not a build error. Every key gets the
        /// StandAlone style, UserEnabled set to true, its matching enumPilotPattern value as
        /// ButtonData, and Button_Clicked as its click handler. PP1 to PP6 take positions 0 to 5.
        /// After AddPageBreak, PP7 and PP8 restart at positions 0 and 1, so they fill the first two
        /// slots of the second page. Last, the panel subscribes OnActiveContext to its own
        /// ActiveContext event.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager R = new ResourceManager(typeof(EVMMeasSetupDemodPanelInfo));
            this.HelpContext = 41445;

            m_PP1 = SoftKeyInfoFactory.CreateInstance(m_PP1);
            m_PP2 = SoftKeyInfoFactory.CreateInstance(m_PP2);
            m_PP3 = SoftKeyInfoFactory.CreateInstance(m_PP3);
            m_PP4 = SoftKeyInfoFactory.CreateInstance(m_PP4);
            m_PP5 = SoftKeyInfoFactory.CreateInstance(m_PP5);
            m_PP6 = SoftKeyInfoFactory.CreateInstance(m_PP6);
            m_PP7 = SoftKeyInfoFactory.CreateInstance(m_PP7);
            m_PP8 = SoftKeyInfoFactory.CreateInstance(m_PP8);

            m_PP1.ButtonStyle = ImmediateActionStyle.StandAlone;
            m_PP1.LabelText1 = R.GetString("PP1LabelText1");
            m_PP1.Name = "PP1";
            m_PP1.UserEnabled = true;
            m_PP1.ButtonData = enumPilotPattern.PP1;
            m_PP1.Click += new EventHandler(Button_Clicked);
            m_PP1.Position = 0;

            m_PP2.ButtonStyle = ImmediateActionStyle.StandAlone;
            m_PP2.LabelText1 = R.GetString("PP2LabelText1");
            m_PP2.Name = "PP2";
            m_PP2.UserEnabled = true;
            m_PP2.ButtonData = enumPilotPattern.PP2;
            m_PP2.Click += new EventHandler(Button_Clicked);
            m_PP2.Position = 1;

            m_PP3.ButtonStyle = ImmediateActionStyle.StandAlone;
            m_PP3.LabelText1 = R.GetString("PP3LabelText1");
            m_PP3.Name = "PP3";
            m_PP3.UserEnabled = true;
            m_PP3.ButtonData = enumPilotPattern.PP3;
            m_PP3.Click += new EventHandler(Button_Clicked);
            m_PP3.Position = 2;

            m_PP4.ButtonStyle = ImmediateActionStyle.StandAlone;
            m_PP4.LabelText1 = R.GetString("PP4LabelText1");
            m_PP4.Name = "PP4";
            m_PP4.UserEnabled = true;
            m_PP4.ButtonData = enumPilotPattern.PP4;
            m_PP4.Click += new EventHandler(Button_Clicked);
            m_PP4.Position = 3;

            m_PP5.ButtonStyle = ImmediateActionStyle.StandAlone;
            m_PP5.LabelText1 = R.GetString("PP5LabelText1");
            m_PP5.Name = "PP5";
            m_PP5.UserEnabled = true;
            m_PP5.ButtonData = enumPilotPattern.PP5;
            m_PP5.Click += new EventHandler(Button_Clicked);
            m_PP5.Position = 4;

            m_PP6.ButtonStyle = ImmediateActionStyle.StandAlone;
            m_PP6.LabelText1 = R.GetString("PP6LabelText1");
            m_PP6.Name = "PP6";
            m_PP6.UserEnabled = true;
            m_PP6.ButtonData = enumPilotPattern.PP6;
            m_PP6.Click += new EventHandler(Button_Clicked);
            m_PP6.Position = 5;

            m_PP7.ButtonStyle = ImmediateActionStyle.StandAlone;
            m_PP7.LabelText1 = R.GetString("PP7LabelText1");
            m_PP7.Name = "PP7";
            m_PP7.UserEnabled = true;
            m_PP7.ButtonData = enumPilotPattern.PP7;
            m_PP7.Click += new EventHandler(Button_Clicked);
            m_PP7.Position = 0;

            m_PP8.ButtonStyle = ImmediateActionStyle.StandAlone;
            m_PP8.LabelText1 = R.GetString("PP8LabelText1");
            m_PP8.Name = "PP8"; 
            m_PP8.UserEnabled = true;
            m_PP8.ButtonData = enumPilotPattern.PP8;
            m_PP8.Click += new EventHandler(Button_Clicked);
            m_PP8.Position = 1;

            this.Add(m_PP1);
            this.Add(m_PP2);
            this.Add(m_PP3);
            this.Add(m_PP4);
            this.Add(m_PP5);
            this.Add(m_PP6);
            this.AddPageBreak();
            this.Add(m_PP7);
            this.Add(m_PP8);
            
            
            this.Title = R.GetString("PilotPatternTitle");
            this.Name = "PilotPattern";
            this.ActiveContext += new EventHandler(OnActiveContext);
        }

		/// <summary>
		/// Groups the eight keys into one OneOfNInfoList and binds that list to the enum parameter
		/// named "Pilot Pattern". The list then belongs to the panel's OneOfNInfoListCollection.
		/// </summary>
		private void BindData()
		{
            // The array order PP1 to PP8 matches the order the keys were added to the panel. Each
            // key's ButtonData already names its own enumPilotPattern value.
            OneOfNInfoList List = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_PP1, m_PP2, m_PP3, m_PP4, m_PP5, m_PP6, m_PP7, m_PP8 });
            // SafeGet looks the parameter up by its exact name. If "Pilot Pattern" is renamed
            // elsewhere, this binding no longer finds the same parameter.
            List.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Pilot Pattern");
            // Registering the list with the collection is what attaches the binding to this panel.
            // A list built but not added here would only be a local object.
            OneOfNInfoListCollection.Add(List);
		}

        /// <summary>
        /// Runs every time the panel becomes the active context. Within this class it is the only
        /// caller of FFTSize_GI_ValueChanged. If GI or FFTSize changes while the panel is already
        /// showing, the enable states stay as they were until the next activation.
        /// </summary>
        private void OnActiveContext(object sender, System.EventArgs e)
        {
            // Recomputes the Enabled flag of the keys from the current parameter values before the
            // user can press one.
            FFTSize_GI_ValueChanged();
            
        }

        /// <summary>
        /// Sets Enabled on PP1 to PP8 through a nested decision. The first test is whether
        /// "Transmission Mode" is SISO, which gives two halves. Inside each half, "T2Profile" is
        /// tested against Base. Inside each of the four resulting branches, a switch on "GI"
        /// chooses a case, and tests on the integer value of "FFTSize" choose the final set. The
        /// tests use both &lt;= ranges and exact == matches, so two cases with the same GI can
        /// split FFT sizes differently. When no branch matches, the method writes nothing, and keys
        /// keep their previous state.
        /// </summary>
        private void FFTSize_GI_ValueChanged()
        {
            // The transmission mode is compared with the SISO member of
            // StateFactoryDigitalVideoModeSetup.enumT2TransMode. Any other value goes to the
            // second half of the method, starting at the switch for the Base profile.
            if (_dataDictionary.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO))
            {
                // Inside SISO, Base profile. Every listed GI case here sets all eight keys in
                // every FFT branch, so only a GI value missing from the switch leaves states
                // untouched.
                if (_dataDictionary.SafeGet<IEnumParameter>("T2Profile").Value.Equals(enumProfile.Base))
                {
                    // The GI parameter's value is cast to enumGaurdInterval and compared against
                    // seven named members. Any other member falls through to default.
                    switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                    {
                        #region GI8192
                        // SISO, Base, TS8192. An FFT size up to 4096 enables PP1 alone, and a size
                        // from 4097 to 16384 enables PP1 and PP8. Anything larger enables nothing.
                        // For example, FFTSize 8192 fails the first test, passes the second, and
                        // leaves PP1 and PP8 on.
                        case enumGaurdInterval.TS8192:
                            {
                                // FFTSize is cast from its enum value to int and compared as a
                                // plain number, so the numeric values of that enum decide which
                                // branch runs.
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                                {
                                    m_PP1.Enabled = true;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = false;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                                {
                                    m_PP1.Enabled = true;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                else
                                {
                                    // Sizes above 16384 leave every key disabled for this guard
                                    // interval, so no pilot pattern can be picked from the panel.
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = false;
                                }
                                break;
                            }
                        #endregion
                        #region GI4864
                        // SISO, Base, TS4864. Up to 4096 nothing is enabled. From 4097 to 16384,
                        // PP2, PP3 and PP8 are enabled. Above 16384, only PP2 and PP8 remain. For
                        // example, FFTSize 32768 skips both tests and lands in the last branch.
                        case enumGaurdInterval.TS4864:
                            {
                                // FFTSize is read again in each test, so every comparison sees the
                                // dictionary's current value, not a saved copy.
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = false;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = true;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                else
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                break;
                            }
                        #endregion
                        #region GI4096
                        // SISO, Base, TS4096. Up to 4096 enables PP2 and PP3, and 4097 to 16384
                        // adds PP8 to them. Above 16384, PP3 is dropped, leaving PP2 and PP8.
                        case enumGaurdInterval.TS4096:
                            {
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = true;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = false;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = true;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                else
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                break;
                            }
                        #endregion
                        #region GI256
                        // SISO, Base, TS256. There are only two branches: up to 4096 enables
                        // nothing, and any larger FFT size enables PP7 alone.
                        case enumGaurdInterval.TS256:
                            {
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = false;
                                }
                                else
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = true;
                                    m_PP8.Enabled = false;
                                }
                                break;
                            }
                        #endregion

                        #region GI1024
                        // SISO, Base, TS1024. Exactly 1024 enables nothing. Any other size up to
                        // 8192 enables PP4 and PP7. Exactly 16384 enables PP4, PP6 and PP7. Every
                        // remaining size enables PP4 and PP6. For example, 2048 fails the == 1024
                        // test and passes <= 8192, so it gets PP4 and PP7. A value of 32768
                        // reaches the final branch.
                        case enumGaurdInterval.TS1024:
                            {
                                // The first test is an exact match on 1024, not a range, so 512
                                // would pass to the <= 8192 branch below.
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 1024)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = false;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 8192)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = true;
                                    m_PP8.Enabled = false;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 16384)
                                {
                                    // Only an exact 16384 reaches this branch. It is the one SISO
                                    // Base case where PP4, PP6 and PP7 are on together.
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = true;
                                    m_PP7.Enabled = true;
                                    m_PP8.Enabled = false;
                                }
                                else
                                {
                                    // Catches every size above 8192 except 16384, such as 32768.
                                    // It keeps PP4 and PP6 but turns PP7 off.
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = true;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = false;
                                }
                                break;
                            }
                        #endregion

                        #region GI2048
                        // SISO, Base, TS2048. Up to 4096 enables PP4 and PP5. Exactly 8192 adds
                        // PP8. Exactly 16384 also adds PP2, so PP2, PP4, PP5 and PP8 are on. Any
                        // other size enables PP2, PP4 and PP8. Because the middle tests are exact
                        // matches, a size between 4096 and 8192 that is not 8192 would fall into
                        // the final branch.
                        case enumGaurdInterval.TS2048:
                            {
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = true;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = false;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 8192)
                                {
                                    // Exactly 8192. Same as the smaller sizes with PP8 added.
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = true;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 16384)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = true;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                else
                                {
                                    // Final branch for TS2048. It covers sizes above 16384 and any
                                    // size above 4096 that is neither 8192 nor 16384. PP5 is off
                                    // here.
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                break;
                            }
                        #endregion

                        #region GI2432
                        // SISO, Base, TS2432. This follows the TS2048 table except that sizes up
                        // to 4096 enable nothing. For example, FFTSize 16384 gives PP2, PP4, PP5
                        // and PP8, exactly as TS2048 does.
                        case enumGaurdInterval.TS2432:
                            {
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = false;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 8192)
                                {
                                    // Exactly 8192: PP4, PP5 and PP8.
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = true;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 16384)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = true;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                else
                                {
                                    // Sizes above 4096 other than 8192 and 16384 give PP2, PP4 and
                                    // PP8.
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                    m_PP8.Enabled = true;
                                }
                                break;
                            }
                        #endregion

                        // A GI value not listed above changes no key, so the panel keeps the
                        // states from the last time this method ran, or the initial ones.
                        default:
                            break;
                    }
                    
                }
                else
                {
                    // SISO with a profile other than Base. PP8 is turned off once, before the
                    // switch, so the cases below only set PP1 to PP7. This holds even for a GI
                    // value that reaches default.
                    m_PP8.Enabled = false;
                    switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                    {
                        #region GI8192
                        // SISO, not Base, TS8192. PP1 is enabled whatever the FFT size, because
                        // FFTSize is not read in this case.
                        case enumGaurdInterval.TS8192:
                            {
                                m_PP1.Enabled = true;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                break;
                            }
                        #endregion
                        #region GI4864
                        // SISO, not Base, TS4864. Up to 4096 enables nothing, and 4097 to 16384
                        // enables PP2 and PP3. There is no final else, so a size above 16384
                        // writes nothing, and PP1 to PP7 keep their earlier states.
                        case enumGaurdInterval.TS4864:
                            {
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = true;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                }
                                // Reached whether or not either FFT branch matched.
                                break;
                            }
                        #endregion
                        #region GI4096
                        // SISO, not Base, TS4096. PP2 and PP3 are enabled whatever the FFT size.
                        case enumGaurdInterval.TS4096:
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = true;
                                m_PP3.Enabled = true;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                break;
                            }
                        #endregion
                        #region GI256
                        // SISO, not Base, TS256. Same split as the Base case: nothing up to 4096,
                        // PP7 alone above it. Here only seven keys are written, since PP8 was
                        // already turned off.
                        case enumGaurdInterval.TS256:
                            {
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                }
                                else
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = true;
                                }
                                break;
                            }
                        #endregion

                        #region GI1024
                        // SISO, not Base, TS1024. Unlike the Base case, 1024 has no branch of its
                        // own, so any size up to 8192, 1024 included, enables PP4 and PP7. Exactly
                        // 16384 enables PP6 and PP7. Other sizes above 8192, such as 32768, write
                        // nothing.
                        case enumGaurdInterval.TS1024:
                            {
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 8192)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = true;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 16384)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = true;
                                    m_PP7.Enabled = true;
                                }
                                break;
                            }
                        #endregion

                        #region GI2048
                        // SISO, not Base, TS2048. The states are set without branches. PP4 and PP5
                        // are always on, and PP2 is on only when FFTSize is exactly 16384. For
                        // example, 8192 gives PP4 and PP5, while 16384 gives PP2, PP4 and PP5.
                        case enumGaurdInterval.TS2048:
                            {
                                m_PP1.Enabled = false;
                                // The comparison result is assigned directly, so PP2 is written on
                                // every call in this case, both true and false.
                                m_PP2.Enabled = (int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 16384;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = true;
                                m_PP5.Enabled = true;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                break;
                            }
                        #endregion

                        #region GI2432
                        // SISO, not Base, TS2432. Up to 4096 enables nothing. Exactly 8192 enables
                        // PP4 and PP5, and exactly 16384 adds PP2. Any other size above 4096
                        // writes nothing, so those keys keep their earlier states.
                        case enumGaurdInterval.TS2432:
                            {
                                if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = false;
                                    m_PP5.Enabled = false;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 8192)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = false;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = true;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                }
                                else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 16384)
                                {
                                    m_PP1.Enabled = false;
                                    m_PP2.Enabled = true;
                                    m_PP3.Enabled = false;
                                    m_PP4.Enabled = true;
                                    m_PP5.Enabled = true;
                                    m_PP6.Enabled = false;
                                    m_PP7.Enabled = false;
                                }
                                break;
                            }
                        #endregion

                        // An unlisted GI in this branch leaves PP1 to PP7 untouched. PP8 has
                        // already been turned off above.
                        default:
                            break;
                    }
                }
            }
            else if (_dataDictionary.SafeGet<IEnumParameter>("T2Profile").Value.Equals(enumProfile.Base))
            {
                // Transmission mode is not SISO and the profile is Base. As in the SISO Base
                // branch, every listed case writes all eight keys in every FFT branch.
                switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                {
                    #region GI8192
                    // Not SISO, Base, TS8192. Every key is disabled whatever the FFT size, because
                    // FFTSize is not read in this case.
                    case enumGaurdInterval.TS8192:
                        {
                            m_PP1.Enabled = false;
                            m_PP2.Enabled = false;
                            m_PP3.Enabled = false;
                            m_PP4.Enabled = false;
                            m_PP5.Enabled = false;
                            m_PP6.Enabled = false;
                            m_PP7.Enabled = false;
                            m_PP8.Enabled = false;
                            break;
                        }
                    #endregion
                    #region GI4864
                    // Not SISO, Base, TS4864. Only the range 4097 to 16384 enables anything,
                    // namely PP1 and PP8. Sizes up to 4096 and above 16384 disable all eight.
                    case enumGaurdInterval.TS4864:
                        {
                            if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                            {
                                m_PP1.Enabled = true;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = true;
                            }
                            else
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = false;
                            }
                            break;
                        }
                    #endregion
                    #region GI4096
                    // Not SISO, Base, TS4096. Up to 4096 enables PP1, and 4097 to 16384 enables
                    // PP1 and PP8. Above 16384 nothing is enabled.
                    case enumGaurdInterval.TS4096:
                        {
                            if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                            {
                                m_PP1.Enabled = true;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                            {
                                m_PP1.Enabled = true;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = true;
                            }
                            else
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = false;
                            }
                            break;
                        }
                    #endregion
                    #region GI256
                    // Not SISO, Base, TS256. Up to 4096 nothing is enabled, and 4097 to 16384
                    // enables PP4, PP5 and PP8. Above that, PP5 is swapped for PP6, giving PP4,
                    // PP6 and PP8.
                    case enumGaurdInterval.TS256:
                        {
                            if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = true;
                                m_PP5.Enabled = true;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = true;
                            }
                            else
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = true;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = true;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = true;
                            }
                            break;
                        }
                    #endregion

                    #region GI1024
                    // Not SISO, Base, TS1024. Exactly 1024 enables nothing, and any other size up
                    // to 4096 enables PP4 and PP5. From 4097 to 16384, PP8 is added. Above that,
                    // the keys are PP4 and PP8 only. For example, 2048 fails the exact match and
                    // passes <= 4096, so it gets PP4 and PP5.
                    case enumGaurdInterval.TS1024:
                        {
                            if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value == 1024)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = true;
                                m_PP5.Enabled = true;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = true;
                                m_PP5.Enabled = true;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = true;
                            }
                            else
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = true;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = true;
                            }
                            break;
                        }
                    #endregion

                    #region GI2048
                    // Not SISO, Base, TS2048. Up to 4096 enables PP3 alone, and 4097 to 16384
                    // enables PP3 and PP8. Above 16384, PP3 is swapped for PP2, leaving PP2 and
                    // PP8.
                    case enumGaurdInterval.TS2048:
                        {
                            if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = true;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = true;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = true;
                            }
                            else
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = true;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = true;
                            }
                            break;
                        }
                    #endregion

                    #region GI2432
                    // Not SISO, Base, TS2432. Same as TS2048 except that sizes up to 4096 enable
                    // nothing, where TS2048 enables PP3.
                    case enumGaurdInterval.TS2432:
                        {
                            if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = true;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = true;
                            }
                            else
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = true;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                                m_PP8.Enabled = true;
                            }
                            break;
                        }
                    #endregion

                    // An unlisted GI leaves all eight keys as they were.
                    default:
                        break;
                }
            }
            else
            {
                // Not SISO and not Base. PP8 is turned off before the switch, so none of the cases
                // below touch it.
                m_PP8.Enabled = false;
                switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                {
                    #region GI8192
                    // Not SISO, not Base, TS8192. PP1 to PP7 are all disabled whatever the FFT
                    // size, so with PP8 already off no key is usable.
                    case enumGaurdInterval.TS8192:
                        {
                            m_PP1.Enabled = false;
                            m_PP2.Enabled = false;
                            m_PP3.Enabled = false;
                            m_PP4.Enabled = false;
                            m_PP5.Enabled = false;
                            m_PP6.Enabled = false;
                            m_PP7.Enabled = false;
                            break;
                        }
                    #endregion
                    #region GI4864
                    // Not SISO, not Base, TS4864. Up to 4096 enables nothing, and 4097 to 16384
                    // enables PP1. A size above 16384 writes nothing, so PP1 to PP7 keep their
                    // previous states.
                    case enumGaurdInterval.TS4864:
                        {
                            if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                            {
                                m_PP1.Enabled = true;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                            }
                            break;
                        }
                    #endregion
                    #region GI4096
                    // Not SISO, not Base, TS4096. PP1 is enabled whatever the FFT size.
                    case enumGaurdInterval.TS4096:
                        {
                            m_PP1.Enabled = true;
                            m_PP2.Enabled = false;
                            m_PP3.Enabled = false;
                            m_PP4.Enabled = false;
                            m_PP5.Enabled = false;
                            m_PP6.Enabled = false;
                            m_PP7.Enabled = false;
                            break;
                        }
                    #endregion
                    #region GI256
                    // Not SISO, not Base, TS256. Up to 4096 enables nothing, and 4097 to 16384
                    // enables PP4 and PP5. Larger sizes leave PP1 to PP7 unchanged.
                    case enumGaurdInterval.TS256:
                        {
                            if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = true;
                                m_PP5.Enabled = true;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                            }
                            break;
                        }
                    #endregion

                    #region GI1024
                    // Not SISO, not Base, TS1024. Any size up to 8192 enables PP4 and PP5, with no
                    // exception for 1024 here. From 8193 to 16384, only PP4 is enabled. Larger
                    // sizes write nothing.
                    case enumGaurdInterval.TS1024:
                        {
                            if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 8192)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = true;
                                m_PP5.Enabled = true;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = true;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                            }
                            break;
                        }
                    #endregion

                    #region GI2048
                    // Not SISO, not Base, TS2048. PP3 is enabled whatever the FFT size.
                    case enumGaurdInterval.TS2048:
                        {
                            m_PP1.Enabled = false;
                            m_PP2.Enabled = false;
                            m_PP3.Enabled = true;
                            m_PP4.Enabled = false;
                            m_PP5.Enabled = false;
                            m_PP6.Enabled = false;
                            m_PP7.Enabled = false;
                            break;
                        }
                    #endregion

                    #region GI2432
                    // Not SISO, not Base, TS2432. Up to 4096 enables nothing, and 4097 to 16384
                    // enables PP3. Larger sizes leave PP1 to PP7 unchanged.
                    case enumGaurdInterval.TS2432:
                        {
                            if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 4096)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = false;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                            }
                            else if ((int)_dataDictionary.SafeGet<IEnumParameter>("FFTSize").Value <= 16384)
                            {
                                m_PP1.Enabled = false;
                                m_PP2.Enabled = false;
                                m_PP3.Enabled = true;
                                m_PP4.Enabled = false;
                                m_PP5.Enabled = false;
                                m_PP6.Enabled = false;
                                m_PP7.Enabled = false;
                            }
                            break;
                        }
                    #endregion

                    // An unlisted GI here changes only PP8, which was already turned off above.
                    default:
                        break;
                }
                
            }
        }

        /// <summary>
        /// Shared click handler for all eight keys. It ignores sender and e, so every key leads to
        /// the same call. The chosen pilot pattern is not written here. That link comes from each
        /// key's ButtonData and the list bound in BindData.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            // Calls the inherited Previous method with no arguments.
            Previous();
        } 
  
    }
}
