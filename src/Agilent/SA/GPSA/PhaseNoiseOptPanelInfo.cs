/*
 * Offers an Auto key plus close-in, wide-offset and fast-tuning keys for LO phase noise
 * optimization. The keys are backed by the "Phase Noise Opt Auto" boolean and the "Phase Noise
 * Opt" integer parameter. The constructor reads both parameters and the platform database, whose
 * LO mapping supplies the readback text under each selection key. Only the three selection keys
 * form the one-of-N group bound to the integer; the Auto key sets the boolean directly. While
 * events are connected, changes to the integer move the key-down state through UpdatePhaseReadback
 * and UpdatePhaseSelection, and changes to the boolean refresh the Auto indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using Agilent.SA.PlatformDatabase;
using System.Collections;
using Agilent.SA.VSA.Util;
using Agilent.SA.Measurements;

namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    /// <summary>
    /// Soft panel for the LO phase noise optimization.
    /// </summary>
    internal class PhaseNoiseOptPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// Integer values of the Phase Noise Opt parameter. Each one is the ButtonData of one
        /// selection key and a case in the switches below, so all of these places must agree.
        /// </summary>
        private const int PhNoiseOptCloseIn = 1;
        private const int PhNoiseOptWideOffset = 2;
        private const int PhNoiseOptFastTuning = 3;

        private IAutoSoftKeyInfo m_auto;
        private IOneOfNSelectionSoftKeyInfo m_wide;
        private IOneOfNSelectionSoftKeyInfo m_fast;
        private IOneOfNSelectionSoftKeyInfo m_narrow;

        IBooleanParameter m_phaseNoiseOptAuto;
        IIntParameter m_phaseNoiseOpt;
        Hashtable _pdb;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="data">Instrument Data Dictionary</param>
        public PhaseNoiseOptPanelInfo(IDataDictionary data)
            : base(data)
        {
            m_phaseNoiseOptAuto = _dataDictionary["Phase Noise Opt Auto"] as IBooleanParameter;
            // Must be read before AddKeys, which takes the LO mapping and the availability flag
            // from this table.
            _pdb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_phaseNoiseOpt = _dataDictionary["Phase Noise Opt"] as IIntParameter;
            AddKeys();
        }
        #endregion

        #region Connect & disconnect methods
        /// <summary>
        /// ConnectEvents
        /// </summary>
        protected override void ConnectEvents()
        {
            // The handlers are attached and then run once, so key states and the Auto indicator
            // match the current values as soon as the panel connects.
            m_phaseNoiseOpt.AfterValueChanged += UpdatePhaseReadback;
            m_phaseNoiseOptAuto.AfterValueChanged += UpdatePhaseNAuto;
            base.ConnectEvents();
            this.UpdatePhaseReadback(this, EventArgs.Empty);
            this.UpdatePhaseNAuto(this, EventArgs.Empty);
        }

        
        /// <summary>
        /// DisconnectEvents
        /// </summary>
        protected override void DisconnectEvents()
        {
            m_phaseNoiseOpt.AfterValueChanged -= UpdatePhaseReadback;
            m_phaseNoiseOptAuto.AfterValueChanged -= UpdatePhaseNAuto;
            base.DisconnectEvents();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Add the auto and phase noise optimization selection keys
        /// </summary>
        private void AddKeys()
        {
            Title = SoftpanelResources.PhNoiseOptTitle;

            m_auto = SoftKeyInfoFactory.CreateInstance<IAutoSoftKeyInfo>(m_auto);
            m_narrow = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_narrow);
            m_wide = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_wide);
            m_fast = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_fast);

            //HELP:Interlock HelpContextValue=3213
            HelpContext = 3213;
            //HELP:Interlock HelpContextValue=3215
            m_auto.HelpContext = 3215;

            //HELP:Interlock HelpContextValue=3216
            m_narrow.HelpContext = 3216;

            //HELP:Interlock HelpContextValue=3217
            m_wide.HelpContext = 3217;

            //HELP:Interlock HelpContextValue=3218
            m_fast.HelpContext = 3218;

            m_auto.Name = "m_auto";
            m_auto.ButtonStyle = ImmediateActionStyle.Standard;
            m_auto.SetMultilineLabels(SoftpanelResources.Auto);               
            // Seeds the Auto indicator at build time; UpdatePhaseNAuto keeps it in step afterwards
            // while events are connected.
            m_auto.Auto = m_phaseNoiseOptAuto.Value;
            m_auto.Click += delegate(object sender, EventArgs e)
            {
                // This key can only set auto to true. It is not in the one-of-N group, so it does
                // not release the selection keys itself.
                m_phaseNoiseOptAuto.Value = true;
                Previous();
            };
            Add(m_auto);

            // Hashtable returns null for a missing key, which leaves mapping null. The (bool)
            // unboxing on the next line throws NullReferenceException if PhaseNoiseOptAvail is
            // absent, so the table needs that entry before the panel is built.
            ILoMapping mapping = (ILoMapping)_pdb["LOMapping"];
            bool available = (bool)(_pdb["PhaseNoiseOptAvail"]);

            string onText = SoftpanelResources.Offset.ToLower();

            m_narrow.Name = "m_narrow";
            m_narrow.ButtonStyle = ImmediateActionStyle.UpAndDownArrowWithDataLimit; 
            m_narrow.SetMultilineLabels(SoftpanelResources.BestCloseInPhNoise);
            // The supplemental readback under each selection key is derived from the LO mapping
            // once, at build time, and is not refreshed later.
            m_narrow.SetMultilineSupplemental(SoftPanelInfoUtils.GetNarrowReadBack(mapping));
            m_narrow.ButtonData = PhNoiseOptCloseIn;
            m_narrow.Click += delegate(object sender, EventArgs e)
            {
                Previous();
            };
            Add(m_narrow);

            m_wide.Name = "m_wide";
            m_wide.ButtonStyle = ImmediateActionStyle.UpAndDownArrowWithDataLimit;
            m_wide.SetMultilineLabels(SoftpanelResources.BestWideoffsetPhNoise);
            m_wide.SetMultilineSupplemental(SoftPanelInfoUtils.GetWideReadBack(mapping));
            m_wide.ButtonData = PhNoiseOptWideOffset;
            m_wide.Click += delegate(object sender, EventArgs e)
            {
                Previous();
            };
            Add(m_wide);

            string fastTuneRB = SoftPanelInfoUtils.GetFastTuneReadBack(mapping);
            m_fast.Name = "m_fast";

            m_fast.SetMultilineLabels(SoftpanelResources.FastTuning);
            // The number of spaces in the readback picks the layout. For the readback "a b c"
            // there are two spaces, LastIndexOf gives 3, and the lines become "a b" and "c". One
            // space shows the whole string as one supplemental line, and no space uses the
            // Standard style with no supplemental text.
            int spaces = fastTuneRB.Count(ch => ch == ' ');
            
            if (spaces > 1)
            {
                m_fast.ButtonStyle = ImmediateActionStyle.UpAndDownArrowWithDoubleLineData;
                int index = (fastTuneRB.LastIndexOf(' '));
                m_fast.SupplementalText = fastTuneRB.Substring(0,index);
                // A trailing space makes index + 1 equal Length, which gives an empty second line
                // rather than an exception.
                m_fast.SupplementalText2 = fastTuneRB.Substring(index + 1, fastTuneRB.Length - (index + 1));
            }
            else if (spaces > 0)
            {
                m_fast.ButtonStyle = ImmediateActionStyle.UpAndDownArrowWithTwoLines;
                m_fast.SupplementalText = fastTuneRB;
            }
            else
            
            {
                m_fast.ButtonStyle = ImmediateActionStyle.Standard;
            }
            m_fast.SetMultilineLabels(SoftpanelResources.FastTuning);
            m_fast.ButtonData = PhNoiseOptFastTuning;
            m_fast.Click += delegate(object sender, EventArgs e)
            {
                Previous();
            };
            Add(m_fast);

            // Only the three selection keys are grouped and bound to the integer parameter; their
            // ButtonData values 1 to 3 are what the group matches against.
            var m = new OneOfNInfoList(m_narrow, m_wide, m_fast);
            m.BindParameter = m_phaseNoiseOpt;
            OneOfNInfoListCollection.Add(m);
        }

        private void UpdatePhaseReadback(object sender, EventArgs args)
        {
            string buttonReadback;

            // Only 1 and 2 have their own cases; 3 and any other value fall to the fast-tuning
            // string.
            switch (m_phaseNoiseOpt.Value)
            {
                case PhNoiseOptCloseIn:
                    buttonReadback = SoftpanelResources.PhNoiseOpt_CloseIn;
                    break;
                case PhNoiseOptWideOffset:
                    buttonReadback = SoftpanelResources.PhNoiseOpt_WideOffset;
                    break;
                default:
                    buttonReadback = SoftpanelResources.PhNoiseOpt_FastTuning;
                    break;
            }
            // Key states are refreshed from here, so every change to the value also moves the
            // key-down state.
            this.UpdatePhaseSelection(sender, args);
        }

        private void UpdatePhaseSelection(object sender, EventArgs args)
        {

            // All three keys are released first so that at most one ends down; a value outside 1
            // to 3 leaves all three up.
            m_narrow.KeyState = SoftKeyStates.KeyUp;
            m_fast.KeyState = SoftKeyStates.KeyUp;
            m_wide.KeyState = SoftKeyStates.KeyUp;

            switch (m_phaseNoiseOpt.Value)
            {
                case PhNoiseOptCloseIn:
                    m_narrow.KeyState = SoftKeyStates.KeyDown;
                    break;
                case PhNoiseOptWideOffset:
                    m_wide.KeyState = SoftKeyStates.KeyDown;
                    break;
                case PhNoiseOptFastTuning:
                    m_fast.KeyState = SoftKeyStates.KeyDown;
                    break;
            }
        }

        private void UpdatePhaseNAuto(object sender, EventArgs e)
        {
            // Mirrors the boolean parameter onto the Auto key; runs on each change and once from
            // ConnectEvents.
            m_auto.Auto = m_phaseNoiseOptAuto.Value;
        }
        #endregion
    }
}
