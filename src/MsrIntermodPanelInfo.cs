/*
 * Builds the "Intermod" soft-key panel of five keys, each bound to a parameter looked up by name
 * in the data dictionary. The constructor works in a fixed order. It reads the parameters, creates
 * the key objects through the factory and applies the shared defaults with InitializeSofkeyInfo.
 * It then sets each key's binding, style and labels before adding it, so keys appear in the order
 * they are added. A null dictionary stops the constructor right after the base constructor, which
 * leaves the panel with no title and no keys.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class MsrIntermodPanelInfo : SoftPanelInfo
    {
        IRotarySoftKeyInfo PwrPresentKey { get; set; }
        IActiveFunctionSoftKeyInfo FreqOffsetKey { set;get; }
        IActiveFunctionSoftKeyInfo SpanKey { set; get; }
        IRotarySoftKeyInfo OffsetSideKey { set; get; }
        IRotarySoftKeyInfo InterferenceRegionKey { set; get; }

        IBooleanParameter PwrPresent { get; set; }
        IFrequencyParameter FreqOffset { get; set; }
        IFrequencyParameter Span { get; set; }
        IEnumParameter OffsetSide { get; set; }
        IEnumParameter InterferenceRegion { get; set; }

        /// <summary>
        /// Delegates to the full constructor with no constructor arguments.
        /// </summary>
        public MsrIntermodPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public MsrIntermodPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // Without a dictionary there is nothing to bind, so every key and parameter property
            // stays null.
            if (dic == null)
            {
                return;
            }

            // basic info
            Title = "Intermod";
            // This is the same help context that the Radio panel assigns to its Intermod branch
            // key.
            HelpContext = 45051;

            // data dictionary items
            PwrPresent = dic.SafeGet<IBooleanParameter>("InterferencePwrPresent");
            FreqOffset = dic.SafeGet<IFrequencyParameter>("InterferenceFreqOffset");
            Span = dic.SafeGet<IFrequencyParameter>("InterferenceSpan");
            OffsetSide = dic.SafeGet<IEnumParameter>("InterferenceOffsetSide");
            InterferenceRegion = dic.SafeGet<IEnumParameter>("InterferenceRegion");

            // The argument is the still-null property, so its declared interface type selects
            // which factory overload builds the key.
            PwrPresentKey = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(PwrPresentKey);
            FreqOffsetKey = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(FreqOffsetKey);
            SpanKey = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(SpanKey);
            OffsetSideKey = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(OffsetSideKey);
            InterferenceRegionKey = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(InterferenceRegionKey);

			// The defaults must run after the keys exist, because the helper dereferences them,
			// and before the per-key settings, so that any later assignment overrides a default.
			InitializeSofkeyInfo(PwrPresentKey, 45052);
			InitializeSofkeyInfo(FreqOffsetKey, 45053);
			InitializeSofkeyInfo(SpanKey, 45054);
			InitializeSofkeyInfo(OffsetSideKey, 45055);
			InitializeSofkeyInfo(InterferenceRegionKey, 45096);

            // pwr present
            PwrPresentKey.SelectedBooleanParameter = PwrPresent;            
            // The YesNo style is paired with explicit "Yes" and "No" rotary texts that are bound
            // to the boolean parameter.
            PwrPresentKey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.YesNo;
            PwrPresentKey.RotaryTexts = new System.Collections.Generic.List<string> { "Yes", "No" };
            PwrPresentKey.LabelText1 = "Interference";
            PwrPresentKey.LabelText2 = "Pwr Present";
            Add(PwrPresentKey);

            // freq offset 
            FreqOffsetKey.SelectedDataParameter = FreqOffset;            
            FreqOffsetKey.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.AutoMan;
            FreqOffsetKey.LabelText1 = "Freq Offset";
            FreqOffsetKey.LabelText2 = "From Edge";
            Add(FreqOffsetKey);

            // span 
            SpanKey.SelectedDataParameter = Span;            
            SpanKey.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Normal;
            SpanKey.LabelText1 = "Span";
            Add(SpanKey);

            // offset side 
            OffsetSideKey.SelectedEnumParameter = OffsetSide;
            OffsetSideKey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Normal;
            OffsetSideKey.RotaryTexts = new System.Collections.Generic.List<string> { "Neg", "Pos" };
            // The enum values are added in the same order as the "Neg" and "Pos" texts above.
            OffsetSideKey.AddElement(Msr.InterferenceOffsetSide.Negative, Msr.InterferenceOffsetSide.Positive);
            OffsetSideKey.LabelText1 = "Offset Side";
            Add(OffsetSideKey);

            // interference region type 
            InterferenceRegionKey.SelectedEnumParameter = InterferenceRegion;
            // This key also uses the YesNo style but binds to an enum parameter; it gets no rotary
            // texts, only the NonContiguous and Aggregated elements.
            InterferenceRegionKey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.YesNo;
            InterferenceRegionKey.AddElement(Msr.InterferenceRegionType.NonContiguous, Msr.InterferenceRegionType.Aggregated);
            InterferenceRegionKey.LabelText1 = "Non-Contiguous";
            InterferenceRegionKey.LabelText2 = "Interfere Region";
            Add(InterferenceRegionKey);
        }
        /// <summary>
        /// Puts a key into an up, unselected state, sets its help topic, and makes it user-enabled,
        /// enabled and visible through one chained assignment.
        /// </summary>
        private static void InitializeSofkeyInfo(ISoftKeyInfo info, int helpContext)
        {
            info.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Upkey;
            info.HelpContext = helpContext;
            info.UserEnabled =
                info.Enabled =
                info.Visible = true;
            info.SelectedKeyState = false;
        }
    }
}
