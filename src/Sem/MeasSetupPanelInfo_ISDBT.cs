/*
 * Builds the ISDB-T version of the SEM measurement setup menu. It adds a Limit Type branching key
 * to the inherited keys and spreads them over two softkey pages. It also keeps that key's two
 * readback lines in step with the "LimitTypeForISDBT" and "JEITAStandard" parameters. The
 * constructor only creates and styles the key. BindData sets where the offset-limits and
 * limit-type keys branch and subscribes UpdateLimitType to changes of both parameters.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using ProgramLimitState = Agilent.SA.MAC.Sem.LimitState;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// The MeasSetupPanelInfo panel (low level)
    /// </summary>
    internal class MeasSetupPanelInfo_ISDBT : MeasSetupPanelInfo
    {
        #region private member variable

        //! limit type button
        private readonly IOneOfNBranchSoftKeyInfo _limitTypeButton;

        #endregion

        #region public member function


        /// <summary>
        /// Ctor
        /// </summary>
        public MeasSetupPanelInfo_ISDBT(IDataDictionary data, object[] args)
            :base(data, args)
        {
            // Create Soft Keys
            _limitTypeButton = SoftKeyInfoFactory.CreateInstance(_limitTypeButton); 

            // Setup each SoftKey
            _limitTypeButton.ButtonStyle = OneOfNBranchStyle.BranchingWithData;
            // Uses the same help topic number that MenuLimitTypePanelInfo_ISDBT sets on its own
            // panel, so the key and the submenu it opens share help.
            _limitTypeButton.HelpContext = 9079; 
            _limitTypeButton.KeyState = SoftKeyStates.Normal;
            _limitTypeButton.LabelText1 = "Limit Type";
            _limitTypeButton.SelectedKeyState = false;
            _limitTypeButton.UserEnabled = false;

        }

        #endregion

        #region override function

        /// <summary>
        /// BindData
        /// </summary>
        protected override void BindData()
        {
            // Call base class function
            base.BindData();

            // Points the inherited offset-limits key at the ISDB-T derived offset limits panel,
            // handing it Meas as its only argument.
            OffsetLimitsButton.BranchContext = new SoftPanelActivationInfo(typeof(ISDBTDerivedOffsetLimitsPanelInfo), new object[] { Meas });

            // Pressing Limit Type opens MenuLimitTypePanelInfo_ISDBT. Its constructor passes the
            // four -1 arguments on to its base and never reads them itself.
            this._limitTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(MenuLimitTypePanelInfo_ISDBT), new object[] { -1,-1,-1,-1});

            // Both parameters shape the readback: the limit type picks the first line, and the
            // JEITA standard picks the second line when the type is JEITA. A change to either one
            // must therefore refresh the key.
            AddEventInfo(_dataDictionary["LimitTypeForISDBT"], new EventHandler(UpdateLimitType), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary["JEITAStandard"], new EventHandler(UpdateLimitType), "AfterValueChanged", true);

        }

        /// <summary>
        /// Add Soft Keys to the panel
        /// </summary>
        protected override void AddSoftkeys()
        {
            // Add order sets the key positions. Five keys fill the first page, and the page break
            // starts a second page.
            Add(AvgHoldNumButton);
            Add(MeasTypeButton);
            Add(RefChannelButton);
            Add(OffsetLimitsButton);
            Add(_limitTypeButton);
            AddPageBreak();
            // Blank keys hold empty slots, so RRC filter and filter alpha land in the third and
            // fourth positions of page two and Meas Preset lands in the sixth.
            AddBlankKey();
            AddBlankKey();
            Add(RrcFilterButton);
            Add(FilterAlphaButton);
            AddBlankKey();
            Add(MeasPresetButton);
        }

        /// <summary>
        /// Updates the readback of the limit type button
        /// </summary>
        private void UpdateLimitType(object sender, EventArgs ea)
        {
            IEnumParameter limitType = _dataDictionary.SafeGet<IEnumParameter>("LimitTypeForISDBT");
            IEnumParameter jeitaStandard = _dataDictionary.SafeGet<IEnumParameter>("JEITAStandard");
            // Example: JEITA with Mask40dB shows "JEITA " over "40dB Mask". Manual and ISDB-Tsb
            // set the second line to null. A limit-type value outside the six cases leaves both
            // lines as they were.
            switch ((LimitTypeForISDBT)limitType.Value)
            {
                case LimitTypeForISDBT.Manual:
                    _limitTypeButton.Readback1 = "Manual ";
                    _limitTypeButton.Readback2 = null;
                    break;
                case LimitTypeForISDBT.JEITA:
                    _limitTypeButton.Readback1 = "JEITA ";
                    switch ((enumJEITAStandard)jeitaStandard.Value)
                    {
                        case enumJEITAStandard.Auto:
                            _limitTypeButton.Readback2 = "Auto Sense";
                            break;
                        case enumJEITAStandard.Mask30dB:
                            _limitTypeButton.Readback2 = "30dB Mask";
                            break;
                        case enumJEITAStandard.Mask40dB:
                            _limitTypeButton.Readback2 = "40dB Mask";
                            break;
                        case enumJEITAStandard.Mask50dB:
                            _limitTypeButton.Readback2 = "50dB Mask";
                            break;
                        // Any JEITA standard outside the four listed values shows "---" as the
                        // second line.
                        default:
                            _limitTypeButton.Readback2 = "---";
                            break;
                    }
                    break;
                case LimitTypeForISDBT.ABNTNonCritical:
                    _limitTypeButton.Readback1 = "ABNT ";
                    _limitTypeButton.Readback2 = "Non-Critical";
                    break;
                case LimitTypeForISDBT.ABNTSubCritical:
                    _limitTypeButton.Readback1 = "ABNT ";
                    _limitTypeButton.Readback2 = "Sub-Critical";
                    break;
                case LimitTypeForISDBT.ABNTCritical:
                    _limitTypeButton.Readback1 = "ABNT ";
                    _limitTypeButton.Readback2 = "Critical";
                    break;
                case LimitTypeForISDBT.ISDBTsb:
                    _limitTypeButton.Readback1 = "ISDB-Tsb";
                    _limitTypeButton.Readback2 = null;
                    break;
            }
        }
        #endregion
    }
}
