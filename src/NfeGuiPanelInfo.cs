/*
 * Builds a panel of mutually exclusive noise-correction keys and picks its layout from the data
 * dictionary. If "NoiseCorrectionsGui" resolves to an enum parameter, three keys (Full, Adaptive,
 * Off) carrying FullAdaptiveOff values are bound to it. Otherwise two keys (On, Off) carrying
 * OnOffValue values are bound to "NoiseCorrections". Every key returns to the previous panel when
 * chosen. The single group list built in whichever branch runs is registered at the end.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    public class NfeGuiPanelInfo : SoftPanelInfo
    {
        public NfeGuiPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = typeof(NfeGuiPanelInfo).Name;
            Title = SoftpanelResources.NFE;
            IOneOfNSelectionSoftKeyInfo NFE_ON;
            IOneOfNSelectionSoftKeyInfo NFE_OFF;
            OneOfNInfoList oneOfNInfo;
            // The as cast yields null for a missing entry or an entry of another type, and either
            // case sends construction into the two-key branch.
            IEnumParameter nfeGuiParam = data["NoiseCorrectionsGui"] as IEnumParameter;
            if (nfeGuiParam != null)
            {
                NFE_ON = new OneOfNSelectionSoftKeyInfo();
                NFE_ON.ButtonData = FullAdaptiveOff.Full;
                NFE_ON.Name = "_nfeOn";
                // ReturnToPrevious makes a selection also leave this panel and go back to the one
                // that opened it.
                NFE_ON.BranchContext = SoftPanelInfo.ReturnToPrevious;
                NFE_ON.SetMultilineLabels(SoftpanelResources.Full);

                IOneOfNSelectionSoftKeyInfo NFE_ADAPTIVE = new OneOfNSelectionSoftKeyInfo();
                NFE_ADAPTIVE.ButtonData = FullAdaptiveOff.Adaptive;
                NFE_ADAPTIVE.Name = "_nfeAdaptive";
                NFE_ADAPTIVE.BranchContext = SoftPanelInfo.ReturnToPrevious;
                NFE_ADAPTIVE.SetMultilineLabels(SoftpanelResources.Adaptive);

                NFE_OFF = new OneOfNSelectionSoftKeyInfo();
                NFE_OFF.ButtonData = FullAdaptiveOff.Off;
                NFE_OFF.Name = "_nfeOff";
                NFE_OFF.BranchContext = SoftPanelInfo.ReturnToPrevious;
                NFE_OFF.SetMultilineLabels(SoftpanelResources.Off);


                // ButtonData values must match the enum type of the bound parameter, which here is
                // FullAdaptiveOff.
                oneOfNInfo = new OneOfNInfoList(new IOneOfNSelectionInfo[] { NFE_ON, NFE_ADAPTIVE, NFE_OFF });
                oneOfNInfo.BindParameter = nfeGuiParam;

                Add(NFE_ON);
                Add(NFE_ADAPTIVE);
                Add(NFE_OFF);
            }
            else
            {
                NFE_ON = new OneOfNSelectionSoftKeyInfo();
                NFE_ON.ButtonData = OnOffValue.On;
                NFE_ON.Name = "_nfeOn";
                NFE_ON.BranchContext = SoftPanelInfo.ReturnToPrevious;
                NFE_ON.SetMultilineLabels(SoftpanelResources.On);

                NFE_OFF = new OneOfNSelectionSoftKeyInfo();
                NFE_OFF.ButtonData = OnOffValue.Off;
                NFE_OFF.Name = "_nfeOff";
                NFE_OFF.BranchContext = SoftPanelInfo.ReturnToPrevious;
                NFE_OFF.SetMultilineLabels(SoftpanelResources.Off);

                oneOfNInfo = new OneOfNInfoList(new IOneOfNSelectionInfo[] { NFE_ON, NFE_OFF });
                // This fallback binds the On and Off keys, whose ButtonData is OnOffValue, to the
                // plain noise-correction parameter.
                oneOfNInfo.BindParameter = data.SafeGet<IParameter>("NoiseCorrections");

                Add(NFE_ON);
                Add(NFE_OFF);

            }




            // oneOfNInfo is assigned in both branches, so exactly one group is registered
            // whichever layout was chosen.
            OneOfNInfoListCollection.Add(oneOfNInfo);



        }


    }
}
