/*
 * Builds the one-key "DUT NF" panel. Its variable-display key carries a two-line label and is
 * linked to the DUT noise-figure parameter, then becomes the panel's active function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class DutNFPanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        private Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_DutNFKey;
        public DutNFPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {
            Title = "DUT NF";
            HelpContext = 57047;//Help Topic for DUT Noise Figure

            // create softkeys
            m_DutNFKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_DutNFKey);
            m_DutNFKey.ButtonStyle = ActiveFunctionStyle.VarDisplay;
            m_DutNFKey.Name = "m_DutNFKey";
            m_DutNFKey.Position = 0;
            m_DutNFKey.SetMultilineLabels("DUT Noise\nFigure");
            // SafeGet looks up the entry under NameStrings.DUTNoiseFigure, and the key refers to
            // that shared parameter instead of holding its own value.
            m_DutNFKey.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.DUTNoiseFigure);
            m_DutNFKey.HelpContext = 57035;//DUT Noise Figure Proliferated Key Help
            Add(m_DutNFKey);

            this.ActiveFunction = m_DutNFKey;
        }
    }
}
