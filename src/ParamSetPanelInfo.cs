/*
 * Builds a three-key panel for choosing Pset1, Pset2 or Pset3 for one radio format on one carrier.
 * The constructor args, a format followed by the SelectCarrier parameter, decide which format's
 * param-set array is read from the data dictionary and which element of it is used. The three keys
 * form a one-of-N list bound to that element, and each key returns to the previous panel when
 * pressed.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Application panel for one of M soft key selection RADIO FORMAT PARAM SET
    /// </summary>
    public class ParamSetPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ParamSetPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ParamSetPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        { 
            // Without a dictionary, no keys are created and the panel stays empty.
            if (dic == null)
                return;

            // With fewer than two args the switch is skipped, so ParamSet stays null, yet the keys
            // are still built and the list is bound to that null.
            if (constructorArgs != null && constructorArgs.Length > 1)
            {
                // args[0] is cast directly, so a value of another type throws. args[1] uses "as",
                // so a value of the wrong type takes the early return instead.
                MsrRadioFormat format = (MsrRadioFormat)constructorArgs[0];
                IIntParameter selectIndex = constructorArgs[1] as IIntParameter;
                if (selectIndex == null)
                {
                    // This return comes before any key is created, which leaves the panel without
                    // keys.
                    return;
                }
                int index = selectIndex.Value - 1;
                // Each dictionary key here must match the one MsrRadioFormatPanelInfo.BindData
                // uses for the same format.
                switch(format)
                {
                    case MsrRadioFormat.LteFDD:
                        {
                            ParamSetArray = dic.SafeGet<IEnumParameterArray>("LteFddFormatParamSet");
                            break;
                        }
                    case MsrRadioFormat.WCDMA:
                        {
                            ParamSetArray = dic.SafeGet<IEnumParameterArray>("WcdmaFormatParamSet");
                            break;
                        }
                    case MsrRadioFormat.GSM:
                        {
                            ParamSetArray = dic.SafeGet<IEnumParameterArray>("GsmFormatParamSet");
                            break;
                        }
                    case MsrRadioFormat.CDMA2000:
                        {
                            ParamSetArray = dic.SafeGet<IEnumParameterArray>("Cdma2kFormatParamSet");
                            break;
                        }
                    case MsrRadioFormat.EVDO:
                        {
                            ParamSetArray = dic.SafeGet<IEnumParameterArray>("EvdoFormatParamSet");
                            break;
                        }
                    case MsrRadioFormat.LteTDD:
                        {
                            ParamSetArray = dic.SafeGet<IEnumParameterArray>("LteTddFormatParamSet");
                            break;
                        }
                    case MsrRadioFormat.TDSCDMA:
                        {
                            ParamSetArray = dic.SafeGet<IEnumParameterArray>("TdscdmaFormatParamSet");
                            break;
                        }
                    // None, or any format not listed above, has no param-set array, so the panel
                    // is left without keys.
                    default:
                        {
                            return; 
                        }
                }

                // For example, carrier 2 with WCDMA selects WcdmaFormatParamSet[1]. This is the
                // element whose changes update the WCDMA key's bracketed text on the radio format
                // panel.
                ParamSet = ParamSetArray[index];
            }

            Pset1Key = SoftKeyInfoFactory.CreateInstance(Pset1Key);
            Pset2Key = SoftKeyInfoFactory.CreateInstance(Pset2Key);
            Pset3Key = SoftKeyInfoFactory.CreateInstance(Pset3Key);

            // All three keys select immediately and close this panel, returning to the radio
            // format panel.
            Pset1Key.ButtonStyle = ImmediateActionStyle.SelectionKeyPress;
            Pset1Key.LabelText1 = EnumUtils.GetGuiName(MsrFormatParamSet.Pset1);
            Pset1Key.ButtonData = MsrFormatParamSet.Pset1;
            Pset1Key.BranchContext = ReturnToPrevious;
            Add(Pset1Key);

            Pset2Key.ButtonStyle = ImmediateActionStyle.SelectionKeyPress;
            Pset2Key.LabelText1 = EnumUtils.GetGuiName(MsrFormatParamSet.Pset2);
            Pset2Key.ButtonData = MsrFormatParamSet.Pset2;
            Pset2Key.BranchContext = ReturnToPrevious;
            Add(Pset2Key);

            Pset3Key.ButtonStyle = ImmediateActionStyle.SelectionKeyPress;
            Pset3Key.LabelText1 = EnumUtils.GetGuiName(MsrFormatParamSet.Pset3);
            Pset3Key.ButtonData = MsrFormatParamSet.Pset3;
            Pset3Key.BranchContext = ReturnToPrevious;
            Add(Pset3Key);
            
            // Binding the group to ParamSet ties the highlighted key to the chosen format's
            // element for the chosen carrier, with each key's ButtonData as its MsrFormatParamSet
            // value.
            OneOfNInfoList list = new OneOfNInfoList();
            list.BindParameter = ParamSet;
            list.Add(Pset1Key);
            list.Add(Pset2Key);
            list.Add(Pset3Key);
            OneOfNInfoListCollection.Add(list);
        }	

		#region Properties		
        /// <summary>
        /// Pset
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo Pset1Key { get; set; }

        /// <summary>
        /// Pset
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo Pset2Key { get; set; }

        /// <summary>
        /// Pset
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo Pset3Key { get; set; }

        /// <summary>
        /// Radio Format Parameter Array
        /// </summary>
        private IEnumParameterArray ParamSetArray { get; set; }

        /// <summary>
        /// Radio Format Parameter
        /// </summary>
        private IEnumParameter ParamSet { get; set; }
		#endregion // Properties
    }
}
