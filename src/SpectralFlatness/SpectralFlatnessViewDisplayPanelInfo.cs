/*
 * Extends the view/display panel with a Limit Line rotary key that switches the on/off parameter
 * named by NameStrings.LimitLineName, and sets help topics for the panel and its Display member.
 */
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.IQData;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpectralFlatness
{
    /// <summary>
    /// Summary description for SpectralFlatnessViewDisplayPanelInfo.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    public class SpectralFlatnessViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        // Declare SoftKeys
        private IRotarySoftKeyInfo _LimitLine;

        /// <summary>
        /// SpectralFlatnessViewDisplayPanelInfo constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args"></param>
        public SpectralFlatnessViewDisplayPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            var res = new ResourceManager(typeof(SpectralFlatnessViewDisplayPanelInfo));
            InitializePanelViews(res);
        }

        private void InitializePanelViews(ResourceManager res)
        {
            _LimitLine = SoftKeyInfoFactory.CreateInstance(_LimitLine);

            _LimitLine.LabelText1 = "Limit Line";
            _LimitLine.Position = 4;
            // The key is bound to the dictionary parameter, and its two elements map the labels On
            // and Off to OnOffValue.On and OnOffValue.Off.
            _LimitLine.SelectedEnumParameter =
                _dataDictionary.SafeGet<IOnOffParameter>(NameStrings.LimitLineName);
            _LimitLine.ButtonStyle = RotaryStyle.ValueAction;
            _LimitLine.AddElement("On", OnOffValue.On);
            _LimitLine.AddElement("Off", OnOffValue.Off);
            _LimitLine.HelpContext = (int)HelpCatalog.ViewDisplayLimits;

            // Display is a member inherited from the base panel; only its help topic is changed
            // here.
            Display.HelpContext = (int)HelpCatalog.DisplayMenuHelp;
            HelpContext = (int)HelpCatalog.ViewDisplayMenu;

            // Adding rotary soft keys to the panel
            Add(_LimitLine);
        }
    }
}
