using System;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class SoftPanelUtilities
    {
        /// <summary>
        /// A true value maps to Position1 and false to Position2.
        /// </summary>
        public static BinaryToggle GetInitialPosition2(IBooleanParameter boolParam)
        {
            if (boolParam.Value)
                return BinaryToggle.Position1;
            else
                return BinaryToggle.Position2;
        }

        /// <summary>
        /// The returned position is the index of the current value among the enum members, for
        /// example the second member gives (BinaryToggle)1. If nothing matches, the result is
        /// Position1.
        /// </summary>
        public static BinaryToggle GetInitialPosition2(IEnumParameter enumParam)
        {
            BinaryToggle initialPosition = BinaryToggle.Position1;
            EnumMemberInfo[] infos = enumParam.Members.GetEnumMemberInfo();
            for (int i = 0; i < infos.Length; i++)
            {
                if (infos[i].EnumValue.Equals(enumParam.Value))
                {
                    // An index beyond the defined toggle positions is cast without a range check.
                    initialPosition = (BinaryToggle)i;
                    break;
                }
            }
            return initialPosition;
        }

        /// <summary>
        /// Same index mapping as the binary form, for a three-way toggle. If nothing matches, the
        /// result is Position1.
        /// </summary>
        public static Rotary3Toggle GetInitialPosition3(IEnumParameter enumParam)
        {
            Rotary3Toggle initialPosition = Rotary3Toggle.Position1;
            EnumMemberInfo[] infos = enumParam.Members.GetEnumMemberInfo();
            for (int i = 0; i < infos.Length; i++)
            {
                if (infos[i].EnumValue.Equals(enumParam.Value))
                {
                    initialPosition = (Rotary3Toggle)i;
                    break;
                }
            }
            return initialPosition;
        }

        /// <summary>
        /// Explicitly update the appearance of the associated soft key 
        /// when the quick select soft key is pressed.
        /// </summary>
        public static void UpdateSelection(object sender, EventArgs args = null)
        {
            // Does nothing unless the sender is a SoftKey whose parent is a SoftPanel.
            SoftKey button = sender as SoftKey;

            if (button != null)
            {
                SoftPanel panel = button.Parent as SoftPanel;
                if (panel != null)
                {
                    // find the associated oneOfN group wtihin the panel and
                    // update the selected button appearance to match the 'selected'
                    // quick select soft key.

                    // loop through all the oneOfN groups in the panel
                    for (int j = 0; j < panel.OneOfNButtonList.Count; j++)
                    {
                        // Entries that are not button collections are skipped.
                        OneOfNButtonCollection groupButtons =
                            panel.OneOfNButtonList[j] as OneOfNButtonCollection;
                        if (groupButtons != null && GroupContains(groupButtons, button))
                        {
                            // iterate through each group and set the lit state for only
                            // the selected button in the oneOfN group.
                            for (int i = 0; i < groupButtons.Count; i++)
                            {
                                SoftKey groupBtn = groupButtons[i] as SoftKey;
                                if (groupBtn != null)
                                {
                                    // The sender is lit in whichever group holds it, and every
                                    // other key in that group is unlit. Groups that do not hold
                                    // the sender are left as they are.
                                    if (groupBtn.Equals(button))
                                    {
                                        groupBtn.KeyState = SoftKeyStates.Enabled_Lit;
                                        groupBtn.SelectedKeyState = true;
                                    }
                                    else
                                    {
                                        groupBtn.KeyState = SoftKeyStates.Enabled_NotLit;
                                        groupBtn.SelectedKeyState = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private static bool GroupContains(OneOfNButtonCollection group, SoftKey button)
        {
            for (int i = 0; i < group.Count; i++)
            {
                if (button.Equals(group[i] as SoftKey))
                    return true;
            }
            return false;
        }
    }
}
