/*
 * Builds a panel for choosing whether a custom mask applies to the first active slot or to all
 * active slots. The two keys form a one-of-N group bound to "PvT_ApplyCustomMask". InitializePanel
 * must run before the group is built, because it creates both keys and reads their labels and the
 * title from an embedded resource set. Clicking either key returns to the previous panel. Help
 * contexts are then adjusted by the mode of a PvTMeasurement passed as args[0].
 */
namespace Agilent.SA.Measurements.PvT
{
    #region Using Directives

    using System;
    using System.Text;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using Agilent.SA.Types;
    using GsmPvtAppCommon;

    #endregion

    public class CustomMaskPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _firstActiveSlot;
        private IOneOfNSelectionSoftKeyInfo _allActiveSlots;

        #region Constructor

        public CustomMaskPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            InitializePanel();

            OneOfNInfoList selections = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { _firstActiveSlot, _allActiveSlots });
            // The as cast leaves BindParameter null when the dictionary entry is not an
            // IParameter.
            selections.BindParameter = dic["PvT_ApplyCustomMask"] as IParameter;
            OneOfNInfoListCollection.Add(selections);

            // args is indexed without a null or length check. If args[0] is not a PvTMeasurement,
            // the panel keeps the 11567 help context set in InitializePanel and the keys keep
            // theirs unset.
            PvTMeasurement measurement = args[0] as PvTMeasurement;
            if (measurement != null)
            {
                switch (measurement.m_MeasMode)
                {
                    // PvtMobileW overrides the 11567 set in InitializePanel with 0 for the panel
                    // and both keys. Other modes leave the keys' help contexts unset.
                    case MeasMode.PvtMobileW:
                        this.HelpContext = 0;
                        _firstActiveSlot.HelpContext = 0;
                        _allActiveSlots.HelpContext = 0;
                        break;
                    case MeasMode.DQPSK:
                        this.HelpContext = 11567;
                        _firstActiveSlot.HelpContext = 11567;
                        _allActiveSlots.HelpContext = 11567;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Each key reads its label properties from the resource set under its own prefix, for
        /// example "CustomMask._firstActiveSlot.".
        /// </summary>
        private void InitializePanel()
        {
            System.Resources.ResourceManager res =
                new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.PvT.PvTWimax.SoftpanelInfos.Resources.CustomMaskPanelInfo",
                System.Reflection.Assembly.GetExecutingAssembly());

            //***************************
            //* Soft Keys
            //***************************

            //--- Instance allocation : begin ---
            _firstActiveSlot = SoftKeyInfoFactory.CreateInstance(_firstActiveSlot);
            _allActiveSlots = SoftKeyInfoFactory.CreateInstance(_allActiveSlots);
            //--- Instance allocation : end ---


            // Set Resources for Soft Key Label

            _firstActiveSlot.SetPropertiesFromResource("CustomMask._firstActiveSlot.", res);
            _allActiveSlots.SetPropertiesFromResource("CustomMask._allActiveSlots.", res);

            // Set SoftKey Properties here.

            _firstActiveSlot.ButtonStyle = ImmediateActionStyle.Standard;
            _firstActiveSlot.Enabled = true;
            _firstActiveSlot.KeyState = SoftKeyStates.None;
            _firstActiveSlot.Name = "_firstActiveSlot";
            _firstActiveSlot.UserEnabled = false;
            _firstActiveSlot.Visible = true;


            //set button data here for one of N

            _firstActiveSlot.ButtonData = GsmPvtCustomMaskType.First;
            _firstActiveSlot.Click += new EventHandler(OnClick);

            // Both keys use the Standard style, unlike the toggle-control keys on the burst sync
            // panel.
            _allActiveSlots.ButtonStyle = ImmediateActionStyle.Standard;
            _allActiveSlots.Enabled = true;
            _allActiveSlots.KeyState = SoftKeyStates.None;
            _allActiveSlots.Name = "_allActiveSlots";
            _allActiveSlots.UserEnabled = false;
            _allActiveSlots.Visible = true;

            //set button data here for one of N

            _allActiveSlots.ButtonData = GsmPvtCustomMaskType.All;
            _allActiveSlots.Click += new EventHandler(OnClick);

            //Add Button to Panel

            this.Add(_firstActiveSlot);
            this.Add(_allActiveSlots);
            // Five blanks after the two keys make seven positions in all, the same count the base
            // burst sync panel fills with three keys and four blanks.
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();
            this.Title = res.GetString("CustomMask.Title");
            this.Name = "TimeslotPanel";
            // Only the panel gets this default. The constructor may replace it by mode afterwards.
            this.HelpContext = 11567;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Previous() navigates back, so making a selection closes this panel.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            this.Previous();
        }

        #endregion
    }
}
