/*
 * Lets the user choose the screen mode for exported measurement results: off, flat color or 3D
 * color. The three OneShot keys are each explicitly user-enabled and form one exclusive group
 * bound to the screen mode enum parameter. The results panel's screen key mirrors that parameter
 * in its supplemental text. A click on any key returns to the previous panel if the parent is a
 * soft panel container.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class MeasResultScreenPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_off;
        private IOneOfNSelectionSoftKeyInfo m_flat;
        private IOneOfNSelectionSoftKeyInfo m_threeD;

        public MeasResultScreenPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
		{
            Name = "MeasResultScreenPanel";
			Title = SoftpanelResources.Screen;
			HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultScreen;

            m_off = AddOneOfnSelectionKey(ImmediateActionStyle.OneShot, SoftpanelResources.Off);
            m_off.ButtonData = MeasResultScreenMode.Off;
            m_off.UserEnabled = true;
            m_off.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultScreen;
            m_off.Position = 0;
            m_off.Click += OnClick;

            m_flat = AddOneOfnSelectionKey(ImmediateActionStyle.OneShot, SoftpanelResources.FlatColor);
            m_flat.ButtonData = MeasResultScreenMode.FlatColor;
            m_flat.UserEnabled = true;
            m_flat.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultScreen;
            m_flat.Position = 1;
            m_flat.Click += OnClick;

            m_threeD = AddOneOfnSelectionKey(ImmediateActionStyle.OneShot, SoftpanelResources.ThreeDColor);
            m_threeD.ButtonData = MeasResultScreenMode.ThreeDColor;
            m_threeD.UserEnabled = true;
            m_threeD.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultScreen;
            m_threeD.Position = 2;
            m_threeD.Click += OnClick;

            // List order matches positions 0 to 2. ButtonData ties each key to its
            // MeasResultScreenMode value, so selecting 3D color puts ThreeDColor into the bound
            // parameter.
            OneOfNInfoList selectionKeysInfoList = new OneOfNInfoList(m_off, m_flat, m_threeD);
            selectionKeysInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasResultScreenMode);
            OneOfNInfoListCollection.Add(selectionKeysInfoList);
        }

        /// <summary>
        /// Same back-navigation as the other mode panels: nothing happens unless ParentControl is a
        /// SoftPanelContainer.
        /// </summary>
        private void OnClick(object sender, System.EventArgs e)
        {
            var parent = ParentControl as SoftPanelContainer;
            if (parent != null)
                parent.Previous();
        }
    }
}
