/*
 * Shows six color-palette keys as one one-of-N group bound to the RtsaColorPalette parameter; the
 * Density panel's palette branch opens it. The constructor reads the parameter, then AddKeys
 * builds every key. Each key carries one RtsaColorPalette value as ButtonData and calls Previous
 * when clicked.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Rtsa
{
    public class RtsaPalettesPanelInfo : SoftPanelInfo
    {
        #region Fields

        private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_cold;
        private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_hot;
        private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_greyscale;
        private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_radar;
        private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_fire;
        private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_frost;

        /// <summary>
        /// Read in the constructor before AddKeys runs, because AddKeys binds the one-of-N group to
        /// this field.
        /// </summary>
        private IEnumParameter m_palettesParm;

        #endregion

        /// <summary>
        /// Creates an instance of the RtsaPalettesPanelInfo.
        /// </summary>
        /// <param name="data">The IDataDictionary to be associated with this ISoftKeyInfo and its branches.</param>
        public RtsaPalettesPanelInfo(IDataDictionary data)
            : base(data, new object[] { data })
        {
            m_palettesParm = data.SafeGet<IEnumParameter>("RtsaColorPalette");
            AddKeys();
        }

        private void AddKeys()
        {
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Color + " " + SoftpanelResources.Palettes;
            Name = "palettes";
            HelpContext = 52055;

            #region Variable declarations

            // Field names do not match the labels: m_cold carries Cool and m_hot carries Warm.
            // When mapping a key, search by its RtsaColorPalette value.
            m_cold = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_cold);
            m_cold.Name = "m_cold";
            m_cold.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ResetState;
            m_cold.SetMultilineLabels(SoftpanelResources.Cool);
            m_cold.ButtonData = RtsaColorPalette.Cool;
            m_cold.HelpContext = 52056;
            // Click is assigned with '=', replacing any handler already attached rather than
            // adding to it. All six keys do the same and call Previous.
            m_cold.Click = delegate(object sender, EventArgs e)
            {
                Previous();
            };
            Add(m_cold);

            m_hot = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_hot);
            m_hot.Name = "m_hot";
            m_hot.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ResetState;
            m_hot.SetMultilineLabels(SoftpanelResources.Warm);
            m_hot.ButtonData = RtsaColorPalette.Warm;
            m_hot.HelpContext = 52057;
            m_hot.Click = delegate(object sender, EventArgs e)
            {
                Previous();
            };
            Add(m_hot);

            m_greyscale = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_greyscale);
            m_greyscale.Name = "m_greyscale";
            m_greyscale.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ResetState;
            m_greyscale.SetMultilineLabels(SoftpanelResources.Grayscale);
            m_greyscale.ButtonData = RtsaColorPalette.Grayscale;
            m_greyscale.HelpContext = 52058;
            m_greyscale.Click = delegate(object sender, EventArgs args)
            {
                Previous();
            };
            Add(m_greyscale);

            m_radar = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_radar);
            m_radar.Name = "m_radar";
            m_radar.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ResetState;
            m_radar.SetMultilineLabels(SoftpanelResources.Radar);
            m_radar.ButtonData = RtsaColorPalette.Radar;
            m_radar.HelpContext = 52059;
            m_radar.Click = delegate(object sender, EventArgs args)
            {
                Previous();
            };
            Add(m_radar);

            m_fire = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_fire);
            m_fire.Name = "m_fire";
            m_fire.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ResetState;
            m_fire.SetMultilineLabels(SoftpanelResources.Fire);
            m_fire.ButtonData = RtsaColorPalette.Fire;
            m_fire.HelpContext = 52060;
            m_fire.Click = delegate(object sender, EventArgs args)
            {
                Previous();
            };
            Add(m_fire);

            m_frost = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_frost);
            m_frost.Name = "m_frost";
            m_frost.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ResetState;
            m_frost.SetMultilineLabels(SoftpanelResources.Frost);
            m_frost.ButtonData = RtsaColorPalette.Frost;
            m_frost.HelpContext = 52061;
            m_frost.Click = delegate(object sender, EventArgs args)
            {
                Previous();
            };
            Add(m_frost);

            // The array fixes the group's members. A new RtsaColorPalette value gets no key here
            // unless a key is created, added with Add and listed in this array.
            Agilent.SA.Application.OneOfNInfoList oneOfNInfoList = new Agilent.SA.Application.OneOfNInfoList(
                new Agilent.SA.Application.IOneOfNSelectionInfo[] { m_cold, m_hot, m_greyscale, m_radar, m_fire, m_frost }
            ) { BindParameter = m_palettesParm };

            // Only this one group is added. The collection is not cleared first, unlike in
            // PvtViewDisplayPanelInfo.
            this.OneOfNInfoListCollection.Add(oneOfNInfoList);
            #endregion

        }

    }
}
