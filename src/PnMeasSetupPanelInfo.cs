/*
 * Provides a Meas Setup panel and a set of virtual helpers. Each helper creates one key (averaging
 * count or mode, measurement-type menu, spot offset, table index, measurement preset or advanced
 * branch) and keeps it in a protected field. The constructor stores the measurement and calls
 * AddKeys, which here only sets the panel's name and title.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
    public class PnMeasSetupPanelInfo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo _avgNumber;
        protected IRotarySoftKeyInfo _avgMode;
        protected IOneOfNMenuSoftKeyInfo _measTypeMenu;
        protected IActiveFunctionSoftKeyInfo _spotOffset;
        protected IActiveFunctionSoftKeyInfo _tableIndex;
        protected IGreenSoftKeyInfo _measPreset;
        protected IBranchSoftKeyInfo _advanced;
        protected IMeasurement _theMeas;
        public PnMeasSetupPanelInfo(IDataDictionary data, IMeasurement theMeas)
            : base(data, new object[] { data, theMeas })
        {
            // Stored before the virtual AddKeys call so that an override can use _theMeas.
            _theMeas = theMeas;
            AddKeys();
        }

        /// <summary>
        /// As written this adds no keys; an override can call the helpers below in whatever order
        /// the panel needs.
        /// </summary>
        protected virtual void AddKeys()
        {
            Name = "_measSetup";
            Title = SoftpanelResources.MeasSetupTitle;
        }

        protected virtual void AddAdvanced()
        {
            _advanced = AddBranchKey(BranchStyle.Standard, SoftpanelResources.Advanced, null, null);
        }

        protected virtual void AddMeasPreset()
        {
            _measPreset = AddGreenKey(GreenButtonStyle.Standard, SoftpanelResources.MeasPreset);
        }

        protected virtual void AddAvgMode()
        {
            _avgMode = AddRotaryKey(RotaryStyle.Standard, SoftpanelResources.AverageMode);
            // Exp maps to ExpRepeat.EXP and Repeat to ExpRepeat.RPT, so the rotary key's two
            // elements carry those enum values.
            _avgMode.AddElement(SoftpanelResources.Exp,ExpRepeatParameter.ExpRepeat.EXP);
            _avgMode.AddElement(SoftpanelResources.Repeat,ExpRepeatParameter.ExpRepeat.RPT);
        }

        protected virtual void AddAvgNumber()
        {
            _avgNumber = AddActiveFunctionKey(ActiveFunctionStyle.IntDestructive, SoftpanelResources.AverageNumber1);
        }

        protected virtual void AddSpotOffset()
        {
            _spotOffset = AddActiveFunctionKey(ActiveFunctionStyle.Standard, SoftpanelResources.SpotOffset);
        }

        protected virtual void AddMeasType()
        {
            // Unlike the other helpers, this one builds the menu key through the factory from the
            // current field value rather than through an Add helper. It gives the key a fixed name
            // and the measurement-type menu title.
            _measTypeMenu = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(_measTypeMenu);
            _measTypeMenu.Name = "_meastype";
            _measTypeMenu.MenuTitle = SoftpanelResources.MeasTypeTitle;
            _measTypeMenu.ButtonStyle = OneOfNBranchStyle.Standard;
            _measTypeMenu.SetMultilineLabels(SoftpanelResources.MeasType);
        }

        protected virtual void AddTableIndex()
        {
            _tableIndex = AddActiveFunctionKey(ActiveFunctionStyle.ListDestructive, SoftpanelResources.TableIndex);
            _tableIndex.SetMultilineSupplemental(SoftpanelResources.ResultSupp);
        }





    }
}
