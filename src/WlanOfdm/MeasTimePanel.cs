/*
 * Builds the measurement-time soft-key panel for the WLAN OFDM measurement. It binds five keys, in
 * display order, to the search length, result length, maximum result length, measurement offset
 * and measurement interval parameters in the data dictionary. InitializePanel sets each key's
 * style, bound parameter and help context, then adds the key to the panel.
 */
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.WlanOfdm
{
    internal class MeasTimePanel : VsaPanelBase
    {
        IActiveFunctionSoftKeyInfo sSearchLen;
        IActiveFunctionSoftKeyInfo sResultLen;
        IActiveFunctionSoftKeyInfo sMaxResLen;
        IActiveFunctionSoftKeyInfo sMeasOffset;
        IActiveFunctionSoftKeyInfo sMeasInt;

        public MeasTimePanel(IDataDictionary data): base(data) { }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = ResourceMgr;
            this.HelpContext = 27695;

            sSearchLen.ButtonStyle = ActiveFunctionStyle.DataEditDown;
            sSearchLen.SelectedDataParameter = _dataDictionary[NameStringWlanOfdm.SearchLen] as INumericParameter;
            sSearchLen.HelpContext = 27696;
            Add(sSearchLen);

            // Result length is bound to two parameters: ResultLenAuto (a boolean toggle with left
            // and right labels from resources) and ResultLen (the numeric value). Both parameters
            // are read from the dictionary, and the key's style expects both of them.
            sResultLen.ButtonStyle = ActiveFunctionStyle.BinaryValueAutoDataParameter;
            sResultLen.BinaryLeftText = ResString(rm, "_resultLen_LeftLabel");
            sResultLen.BinaryRightText = ResString(rm, "_resultLen_RightLabel");
            sResultLen.SelectedBooleanParameter = _dataDictionary[NameStringWlanOfdm.ResultLenAuto] as IBooleanParameter;
            sResultLen.SelectedDataParameter = _dataDictionary[NameStringWlanOfdm.ResultLen] as INumericParameter;
            sResultLen.HelpContext = 27697;
            Add(sResultLen);

            sMaxResLen.ButtonStyle = ActiveFunctionStyle.DataEditUp;
            sMaxResLen.SelectedDataParameter = _dataDictionary[NameStringWlanOfdm.MaxResultLen] as INumericParameter;
            sMaxResLen.HelpContext = 27698;
            Add(sMaxResLen);

            sMeasOffset.ButtonStyle = ActiveFunctionStyle.DataEditDown;
            sMeasOffset.SelectedDataParameter = _dataDictionary[NameStringWlanOfdm.MeasOffset] as INumericParameter;
            sMeasOffset.HelpContext = 27699;
            Add(sMeasOffset);

            sMeasInt.ButtonStyle = ActiveFunctionStyle.DataEditDown;
            sMeasInt.SelectedDataParameter = _dataDictionary[NameStringWlanOfdm.MeasInterval] as INumericParameter;
            sMeasInt.HelpContext = 27700;
            Add(sMeasInt);
        }

        /// <summary>
        /// Keyed on MeasSetupPanel rather than this class, so the "_resultLen" label strings come
        /// from the same resource table as the setup sub-panels.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }
    }
}
