/*
 * Shows three parameter-set keys for one radio format. The caller supplies, in order, a title, an
 * array of format/parameter-set values, and a help context. The keys are bound to the shared
 * selection parameter, so pressing one stores its value and returns to the previous panel.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Utils;
using Agilent.SA.Msr;

namespace Agilent.SA.Measurements
{
    internal class MsrImportExportDataParameterSetPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo[] _paramSetKeys;

        public MsrImportExportDataParameterSetPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Fewer than three arguments throws. The casts that follow also throw if the arguments
            // are not of the expected types.
            if (args == null || args.Length < 3)
            {
                throw new ArgumentException();
            }

            var title = args[0].ToString();
            var buttonData = (MsrRadioFormatAndPSet[])args[1];
            var helpContext = (int)args[2];

            // Exactly three keys are always built, so buttonData needs at least three entries or
            // the indexing below throws.
            _paramSetKeys = new IOneOfNSelectionSoftKeyInfo[3];
            for (int i = 0; i < 3; i++)
            {
                _paramSetKeys[i] = SoftKeyInfoFactory.CreateInstance(_paramSetKeys[i]);

                // ReturnToPrevious makes any selection close this panel immediately.
                _paramSetKeys[i].BranchContext = ReturnToPrevious;
                _paramSetKeys[i].ButtonData = buttonData[i];
                _paramSetKeys[i].ButtonStyle = ImmediateActionStyle.Normal;
                _paramSetKeys[i].HelpContext = helpContext;
                _paramSetKeys[i].LabelText1 = buttonData[i].GetParamSet().GetGuiName();

                Add(_paramSetKeys[i]);
            }

            var oneOfNInfoList = new OneOfNInfoList(_paramSetKeys);
            // This binding is what makes a choice visible to the radio-format panel and the import
            // panel.
            oneOfNInfoList.BindParameter = MsrImportExportDataPanelInfoBase.GetParameterSetSelectionParameter(dic);
            OneOfNInfoListCollection.Add(oneOfNInfoList);

            SkipLogging = true;
            Title = title;
            HelpContext = helpContext;
        }
    }
}
