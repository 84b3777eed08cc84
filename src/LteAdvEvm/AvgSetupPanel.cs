/*
 * Builds a soft panel of three keys bound to averaging parameters in the data dictionary. These
 * are a one-of-N menu for average type, a horizontal On/Off rotary for fast averaging, and a
 * multiline active-function key that pairs an integer update count with a boolean. Each key is
 * created, configured, bound to its parameter and added to the base panel in that order, which
 * sets its position. The constructor also hooks the average-type parameter's AfterValueChanged
 * event so that a change to LogAvg is reverted to the prior value.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    public class AvgSetupPanel : SoftPanelInfo
    {
        IOneOfNMenuSoftKeyInfo _avgType;
        IRotarySoftKeyInfo _fastAvg;
        IActiveFunctionSoftKeyInfo _update;

        public AvgSetupPanel(InstInterfaces.IDataDictionary data)
            : base(data)
        {
            // Set the attributes of the panel
            HelpContext = 25899;            
            Name = LteAdvResources.AvgSetupPanel_Title;
            Title = LteAdvResources.AvgSetupPanel_Title;

            // Set the values of the items
            _avgType = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(_avgType);
            _avgType.ButtonStyle = AppCommon.OneOfNBranchStyle.Default;            
            // The "as" cast leaves Param null if the dictionary entry is missing or is not an
            // IEnumParameter.
            _avgType.Param = _dataDictionary[NameStringNewMeas.AvgType] as IEnumParameter;
            _avgType.SetMultilineLabels(LteAdvResources.AvgType);
            // Both menu choices share the key's own help context, 925783.
            _avgType.Add(AvgType.RmsAvg, LteAdvResources.RMS, null, null, 925783, null);
            _avgType.Add(AvgType.MaxMax, SoftpanelResources.Max, null, null, 925783, null);            
            _avgType.HelpContext = 925783;
            base.Add(_avgType);

            _fastAvg = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_fastAvg);
            _fastAvg.ButtonStyle = AppCommon.RotaryStyle.Horizontal;            
            _fastAvg.SetMultilineLabels(LteAdvResources.FastAvg);
            // Elements are added On first, then Off.
            _fastAvg.AddElement(SoftpanelResources.On, SoftpanelResources.Off);

            // Set the parameter.
            _fastAvg.SelectedBooleanParameter = _dataDictionary[NameStringMeas.AverageFast] as IBooleanParameter;            
            _fastAvg.HelpContext = 25784;                               
            base.Add(_fastAvg);

            // The update count is an int for the IF/Video; so this is similar to the Num_hold button
            _update = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_update);
            _update.ButtonStyle = AppCommon.ActiveFunctionStyle.MultiLine;            
            _update.SelectedDataParameter = _dataDictionary[NameStringMeas.AverageUpdate] as IIntParameter;
            _update.SetMultilineLabels(LteAdvResources.UpdateRate);
            // The same key carries both the integer count and this boolean, each read from its own
            // dictionary entry.
            _update.SelectedBooleanParameter = _dataDictionary[NameStringMeas.AverageUpdateIsCnt] as IBooleanParameter;
            _update.HelpContext = 25785;
            base.Add(_update);

            //Parameter change event hanlder for cancelling enum type change
            IEnumParameter enum_AvgType = _dataDictionary[NameStringNewMeas.AvgType] as IEnumParameter;
            // The average-type parameter is looked up again with the same key the menu uses, so
            // the handler watches the parameter the menu edits.
            AddEventInfo(enum_AvgType, new EventHandler(AvgTypeParam_ValueChanged), "AfterValueChanged", true);
        }

        private void AvgTypeParam_ValueChanged(object sender, EventArgs e)
        {
            IEnumParameter enum_AvgType = _dataDictionary[NameStringNewMeas.AvgType] as IEnumParameter;
            // Only LogAvg triggers a revert; any other value is left as set.
            if (enum_AvgType.Value.Equals(AvgType.LogAvg))
            {
                // The restored value comes from the sender's PreviousValue, the value just before
                // this change.
                enum_AvgType.Value = ((IEnumParameter)sender).PreviousValue;
            }
        }        
    } // public class AvgSetupPanel : SoftPanelInfo
} // namespace Agilent.SA.Measurements.LteAdvEvm
