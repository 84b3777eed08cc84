/*
 * Builds a soft panel of five one-of-N keys, Off plus four fixed time-constant labels, for the
 * "Deemphasis" enum parameter in the data dictionary. The constructor looks up the parameter and
 * then calls AddKeys. AddKeys creates each key, tags it with a Deemphasis value cast from 0 to 4,
 * and wires its click to Previous(). It then groups all five keys in one OneOfNInfoList whose
 * BindParameter is that parameter. The group is what ties the keys to the value, since no click
 * handler writes the parameter itself.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Application.Remoting;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.PlatformTypesNative;
using Agilent.SA.FpgaData;
using Agilent.SA.Graph.DrawEngine;
using SystemColors = Agilent.SA.Graph.DrawEngine.SystemColors;
using SAColors = Agilent.SA.Graph.DrawEngine.SAColors;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Soft panel for selecting the de-emphasis time constant.
    /// </summary>
    internal class DeemphasisPanelInfo : SoftPanelInfo
    {
        #region Fields
        /// <summary>
        /// One key per de-emphasis choice, created by the factory in AddKeys; none of them is
        /// usable until AddKeys has run.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_deemOffBtn;
        private IOneOfNSelectionSoftKeyInfo m_deem25Btn;
        private IOneOfNSelectionSoftKeyInfo m_deem50Btn;
        private IOneOfNSelectionSoftKeyInfo m_deem75Btn;
        private IOneOfNSelectionSoftKeyInfo m_deem750Btn;

        private IEnumParameter m_deemphasis;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="data">Instrument Data Dictionary</param>
        public DeemphasisPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The 'as' cast yields null if the entry is missing or is not an IEnumParameter, and
            // the null is stored unchecked. The lookup must come before AddKeys, because AddKeys
            // hands this field to the list's BindParameter.
            m_deemphasis = _dataDictionary["Deemphasis"] as IEnumParameter;
            AddKeys();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Add the de-emphasis selection keys
        /// </summary>
        private void AddKeys()
        {
            Title = SoftpanelResources.DeEmphasisTitle;
            // Every key is created through the factory before any of its properties is set;
            // setting a property on a field still unassigned here would throw
            // NullReferenceException.
            m_deemOffBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_deemOffBtn);
            m_deem25Btn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_deem25Btn);
            m_deem50Btn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_deem50Btn);
            m_deem75Btn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_deem75Btn);
            m_deem750Btn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_deem750Btn);

            HelpContext = 3805;
            //HELP:Interlock HelpContextValue=3805 CustomHelp=3805.htm

            //Deemphasis Off button
            m_deemOffBtn.Name = "m_deemOffBtn";
            m_deemOffBtn.ButtonStyle = ImmediateActionStyle.Standard;
            // The Off label comes from the resource catalog, while the four time-constant labels
            // below are literal strings in microseconds.
            m_deemOffBtn.SetMultilineLabels(SoftpanelResources.Off);
            m_deemOffBtn.Click += delegate(object sender, EventArgs e)
            {
                // The handler only calls Previous() and writes no parameter; the key reaches the
                // Deemphasis value only through the OneOfNInfoList built at the end.
                Previous();
            };
            // ButtonData is the value this key stands for in the one-of-N group. Off carries
            // Deemphasis 0, and the next keys carry 1, 2, 3 and 4 in label order, so a label and
            // its cast must be changed together.
            m_deemOffBtn.ButtonData = (Deemphasis)0;
            Add(m_deemOffBtn);

            // 25 uS button
            m_deem25Btn.Name = "m_deem25Btn";
            m_deem25Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_deem25Btn.LabelText1 = "25 μs";
            m_deem25Btn.Click += delegate(object sender, EventArgs e)
            {
                Previous();
            };
            m_deem25Btn.ButtonData = (Deemphasis)1;
            Add(m_deem25Btn);


            // 50 uS button
            m_deem50Btn.Name = "m_deem50Btn";
            m_deem50Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_deem50Btn.LabelText1 = "50 μs";
            m_deem50Btn.Click += delegate(object sender, EventArgs e)
            {
                Previous();
            };
            m_deem50Btn.ButtonData = (Deemphasis)2;
            Add(m_deem50Btn);


            // 75 uS button
            m_deem75Btn.Name = "m_deem75Btn";
            m_deem75Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_deem75Btn.LabelText1 = "75 μs";
            m_deem75Btn.Click += delegate(object sender, EventArgs e)
            {
                Previous();
            };
            m_deem75Btn.ButtonData = (Deemphasis)3;
            Add(m_deem75Btn);


            // 750 uS button
            m_deem750Btn.Name = "m_deem750Btn";
            m_deem750Btn.ButtonStyle = ImmediateActionStyle.Standard;
            m_deem750Btn.LabelText1 = "750 μs";
            m_deem750Btn.Click += delegate(object sender, EventArgs e)
            {
                Previous();
            };
            m_deem750Btn.ButtonData = (Deemphasis)4;
            Add(m_deem750Btn);


            // Putting all five keys in one OneOfNInfoList makes them a single one-of-N set.
            // BindParameter links that set to the Deemphasis parameter, and adding it to
            // OneOfNInfoListCollection registers it with the panel.
            OneOfNInfoList deemOneOfNInfoList = new OneOfNInfoList(m_deemOffBtn, m_deem25Btn, m_deem50Btn, m_deem75Btn, m_deem750Btn);
            deemOneOfNInfoList.BindParameter = m_deemphasis;
            OneOfNInfoListCollection.Add(deemOneOfNInfoList);

        }
        #endregion

    }
}
