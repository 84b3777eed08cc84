/*
 * Defines two soft panels that each offer a single choice from a set of keys, bound to a parameter
 * of a BandGroup: one for the RBW filter shape (Gaussian or Flattop) and one for the filter
 * bandwidth definition (3 dB, 6 dB, noise or impulse). Each constructor passes the data dictionary
 * and the group to the SoftPanelInfo base, stores the group, then calls AddKeys, which reads that
 * stored group to bind the keys. Each key carries its enum value in ButtonData, is added to the
 * panel, and is then placed in a OneOfNInfoList bound to the group's parameter. Every key's Click
 * handler only calls Previous, so choosing a key also leaves the panel.
 */
using System;
using Keysight.SA.Data;
using INST = Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;

namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    /// <summary>
    /// Panel with two keys in one one-of-N set, bound to the BandGroup's RbwShape parameter.
    /// </summary>
    internal class FilterTypePanelInfo : SoftPanelInfo
    {

        private IOneOfNSelectionSoftKeyInfo _gaussianBtn;
        private IOneOfNSelectionSoftKeyInfo _flattopBtn;

        /// <summary>
        /// Kept so that AddKeys can reach the RbwShape parameter when it builds the binding.
        /// </summary>
        private BandGroup _bandGroup;

        public FilterTypePanelInfo(INST.IDataDictionary data, BandGroup bandgrp) : base(data, data, bandgrp)
        {
            // Must be assigned before AddKeys runs, because AddKeys reads _bandGroup.RbwShape;
            // with the two lines swapped, that read would throw a NullReferenceException.
            _bandGroup = bandgrp;
            AddKeys();
        }

        private void AddKeys()
        {
            // Panel-level settings; each key below gets its own name, label and help context in
            // the same way.
            Title = SoftpanelResources.FilterTypeTitle;
            Name = "m_filterType";
            HelpContext = 3048;

            // Panel Buttons
            _gaussianBtn = SoftKeyInfoFactory.CreateInstance(_gaussianBtn);
            _gaussianBtn.Name = "m_gaussianBtn";
            // Only this first key of the set uses HighlightFloating and a supplemental label; the
            // Flattop key is plain Floating.
            _gaussianBtn.ButtonStyle = ImmediateActionStyle.HighlightFloating;
            _gaussianBtn.SetMultilineLabels(SoftpanelResources.Gaussian);
            _gaussianBtn.SetMultilineSupplemental(SoftpanelResources.NormalBraces);
            // ButtonData ties this key to the RbwShape.Gaussian value inside the one-of-N set
            // built at the end of AddKeys.
            _gaussianBtn.ButtonData = RbwShape.Gaussian;
            _gaussianBtn.HelpContext = 3049;
            // The handler writes no parameter itself; it only steps back to the previous panel.
            _gaussianBtn.Click = delegate(object sender, EventArgs args) { this.Previous(); };

            this.Add(_gaussianBtn);


            // Panel Buttons
            _flattopBtn = SoftKeyInfoFactory.CreateInstance(_flattopBtn);
            _flattopBtn.Name = "m_gaussianBtn";
            _flattopBtn.ButtonStyle = ImmediateActionStyle.Floating;
            _flattopBtn.SetMultilineLabels(SoftpanelResources.Flattop);
            _flattopBtn.ButtonData = RbwShape.Flattop;
            _flattopBtn.HelpContext = 3050;
            _flattopBtn.Click = delegate(object sender, EventArgs args) { this.Previous(); };
            this.Add(_flattopBtn);

            // Both keys were already added to the panel; this list groups them as one exclusive
            // set and, once added to OneOfNInfoListCollection, ties that set to the parameter.
            OneOfNInfoList ls = new OneOfNInfoList(_gaussianBtn, _flattopBtn);
            ls.BindParameter = (IParameter)_bandGroup.RbwShape;
            base.OneOfNInfoListCollection.Add(ls);
        }
    }

    /// <summary>
    /// Same pattern as FilterTypePanelInfo, but with four keys whose ButtonData values come from
    /// RbwFilterBw.
    /// </summary>
    internal class FilterBwPanelInfo : SoftPanelInfo
    {

        private IOneOfNSelectionSoftKeyInfo _threedBBtn;
        private IOneOfNSelectionSoftKeyInfo _sixdBBtn;
        private IOneOfNSelectionSoftKeyInfo _noiseBtn;
        private IOneOfNSelectionSoftKeyInfo _impulseBtn;

        private BandGroup _bandParam;

        public FilterBwPanelInfo(INST.IDataDictionary data, BandGroup bandParam) : base(data, data, bandParam)
        {
            // As in FilterTypePanelInfo, this field must be set before AddKeys, which reads
            // _bandParam.RbwFilterBw.
            _bandParam = bandParam;
            AddKeys();
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.FilterBandwidthTitle;
            Name = "m_filterBw";
            HelpContext = 3052;

            // Panel Buttons
            _threedBBtn = SoftKeyInfoFactory.CreateInstance(_threedBBtn);
            _threedBBtn.Name = "m_threedBBtn";
            // The first key, 3 dB, is the only one with HighlightFloating and the NormalBraces
            // supplemental label; the other three are Floating.
            _threedBBtn.ButtonStyle = ImmediateActionStyle.HighlightFloating;
            _threedBBtn.SetMultilineLabels(SoftpanelResources.ThreeDB);
            _threedBBtn.SetMultilineSupplemental(SoftpanelResources.NormalBraces);
            _threedBBtn.ButtonData = RbwFilterBw.ThreeDb;
            _threedBBtn.HelpContext = 3053;
            _threedBBtn.Click = delegate(object sender, EventArgs args) { this.Previous(); };
            this.Add(_threedBBtn);


            // Panel Buttons
            _sixdBBtn = SoftKeyInfoFactory.CreateInstance(_sixdBBtn);
            _sixdBBtn.Name = "m_sixdBBtn";
            _sixdBBtn.ButtonStyle = ImmediateActionStyle.Floating;
            _sixdBBtn.SetMultilineLabels(SoftpanelResources.SixDB);
            _sixdBBtn.ButtonData = RbwFilterBw.SixDb;
            _sixdBBtn.HelpContext = 3054;
            _sixdBBtn.Click = delegate(object sender, EventArgs args) { this.Previous(); };
            this.Add(_sixdBBtn);


            // Panel Buttons
            _noiseBtn = SoftKeyInfoFactory.CreateInstance(_noiseBtn);
            _noiseBtn.Name = "m_noiseBtn";
            _noiseBtn.ButtonStyle = ImmediateActionStyle.Floating;
            _noiseBtn.SetMultilineLabels(SoftpanelResources.Noise);
            _noiseBtn.ButtonData = RbwFilterBw.Noise;
            _noiseBtn.HelpContext = 3055;
            _noiseBtn.Click = delegate(object sender, EventArgs args) { this.Previous(); };
            this.Add(_noiseBtn);

            _impulseBtn = SoftKeyInfoFactory.CreateInstance(_impulseBtn);
            _impulseBtn.Name = "m_impulseBtn";
            _impulseBtn.ButtonStyle = ImmediateActionStyle.Floating;
            _impulseBtn.SetMultilineLabels(SoftpanelResources.Impulse);
            _impulseBtn.ButtonData = RbwFilterBw.Impulse;
            _impulseBtn.HelpContext = 3056;
            _impulseBtn.Click = delegate(object sender, EventArgs args) { this.Previous(); };
            this.Add(_impulseBtn);

            // The list holds all four keys in the order they were added (3 dB, 6 dB, noise,
            // impulse), bound to the RbwFilterBw parameter below.
            OneOfNInfoList ls = new OneOfNInfoList(_threedBBtn, _sixdBBtn, _noiseBtn, _impulseBtn);
            ls.BindParameter = (IParameter)_bandParam.RbwFilterBw;
            base.OneOfNInfoListCollection.Add(ls);
        }
    }
}
