/*
 * Builds an optimization menu with an Auto key plus three one-of-N keys for the close-in,
 * wide-offset and fast-tuning choices. The constructor first decides from the dictionary which
 * keys to offer, then creates only those, then binds them: Auto to the "Phase Noise Opt Auto"
 * boolean and the three choices to the "Phase Noise Opt" int parameter. Supplemental readback
 * texts come from the ILoMapping entry in the shared "PlatformDatabase" table when it is present.
 * Optional constructor arguments replace the default help contexts afterwards.
 */
using System;
using System.Collections;
using System.Linq;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;

namespace Agilent.SA.Measurements
{

    /// <summary>
    /// This menu adds the Opt key to the nominal front panel key
    /// </summary>
    public class PhNoiseOptPanelInfo : SoftPanelInfo
    {
        #region Fields
        protected IAutoSoftKeyInfo _auto;
        protected IOneOfNSelectionSoftKeyInfo _closeIn;
        protected IOneOfNSelectionSoftKeyInfo _wideOffset;
        protected IOneOfNSelectionSoftKeyInfo _fastTuning;

        #endregion

        #region Constructors
        public PhNoiseOptPanelInfo(IDataDictionary dict)
            : this(dict, null)
        {
        }

        /// <summary>
        /// Field initializers run before the base constructor, so these flags start true when
        /// DetermineButtonState runs. That method only ever clears them, except the Auto flag,
        /// which it sets from the dictionary.
        /// </summary>
        protected bool _enableAutoButton = true;
        protected bool _enableCloseInButton = true;
        protected bool _enableWideOffsetButton = true;
        protected bool _enableFastTuningButton = true;

        public PhNoiseOptPanelInfo(IDataDictionary dict, object[] args)
            : base(dict, args)
        {
            // The order matters: the flags must be final before InitializePanel creates keys, and
            // the keys must exist before BindParameters binds them. Because DetermineButtonState
            // and BindParameters are virtual and called here, an override runs before any derived
            // constructor body.
            DetermineButtonState();

            InitializePanel();

            BindParameters();
            // args carries five help contexts in order: panel, Auto, close-in, wide-offset and
            // fast-tuning, each unboxed with (int). With fewer than five elements, every default
            // set in InitializePanel stays; keys that were not created are skipped.
            if (args != null && args.Length >= 5)
            {
                HelpContext = (int)args[0];
                if (_auto != null)
                {
                    _auto.HelpContext = (int)args[1];
                }
                if (_closeIn != null)
                {
                    _closeIn.HelpContext = (int)args[2];
                }
                if (_wideOffset != null)
                {
                    _wideOffset.HelpContext = (int)args[3];
                }
                if (_fastTuning != null)
                {
                    _fastTuning.HelpContext = (int)args[4];
                }
            }
        }
        #endregion

        private void InitializePanel()
        {
            // looking for supplemental texts
            ILoMapping lom = null;
            // Without the shared table or its LOMapping entry, lom stays null and every key is
            // shown without supplemental text.
            Hashtable sharedData = _dataDictionary.SafeGet(
                "PlatformDatabase") as Hashtable;
            if (sharedData != null)
            {
                lom = sharedData["LOMapping"] as ILoMapping;
            }

            // add one-of-N buttons
            if (_enableAutoButton)
            {
                _auto = SoftKeyInfoFactory.CreateInstance<IAutoSoftKeyInfo>(_auto);
                _auto.ButtonStyle = ImmediateActionStyle.Standard;
                _auto.BranchContext = ReturnToPrevious;
                _auto.Enabled = true;
                _auto.HelpContext = 3215;
                _auto.SetMultilineLabels(SoftpanelResources.Auto);
                _auto.Name = "_auto";
                _auto.Visible = true;
                Add(_auto);
            }

            if (_enableCloseInButton)
            {
                _closeIn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_closeIn);
                _closeIn.ButtonData = ((int)PhaseNoiseOpt.CloseIn);
                _closeIn.ButtonStyle = ImmediateActionStyle.StandardSupplemental;
                _closeIn.BranchContext = ReturnToPrevious;
                _closeIn.Enabled = true;
                _closeIn.HelpContext = 3216;

                _closeIn.SetMultilineLabels(SoftpanelResources.BestCloseInPhNoise);
                _closeIn.Name = "_closeIn";
                _closeIn.Visible = true;
                if (lom != null)
                {
                    _closeIn.SetMultilineSupplemental(SoftPanelInfoUtils.GetNarrowReadBack(lom));
                }
                Add(_closeIn);
            }

            if (_enableWideOffsetButton)
            {
                _wideOffset = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_wideOffset);
                _wideOffset.ButtonData = ((int)PhaseNoiseOpt.WideOffset);
                _wideOffset.ButtonStyle = ImmediateActionStyle.StandardSupplemental;
                _wideOffset.BranchContext = ReturnToPrevious;
                _wideOffset.Enabled = true;
                _wideOffset.HelpContext = 3217;

                _wideOffset.SetMultilineLabels(SoftpanelResources.BestWideoffsetPhNoise);
                _wideOffset.Name = "_wideOffset";
                _wideOffset.Visible = true;
                if (lom != null)
                {
                    _wideOffset.SetMultilineSupplemental(SoftPanelInfoUtils.GetWideReadBack(lom));
                }
                Add(_wideOffset);
            }

            if (_enableFastTuningButton)
            {
                _fastTuning = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_fastTuning);
                _fastTuning.ButtonData = ((int)PhaseNoiseOpt.FastTune);
                _fastTuning.ButtonStyle = ImmediateActionStyle.StandardTwoLineSupplemental;
                _fastTuning.BranchContext = ReturnToPrevious;
                _fastTuning.Enabled = true;
                _fastTuning.HelpContext = 3218;

                _fastTuning.SetMultilineLabels(SoftpanelResources.FastTuning);
                _fastTuning.Name = "_fastTuning";
                _fastTuning.Visible = true;
                if (lom != null)
                {
                    string fastTuneMW = SoftPanelInfoUtils.GetFastTuneReadBack(lom);
                    // The readback is split only when it has two or more spaces. For example, "a b
                    // c" has two spaces, so the last space at index 3 gives SupplementalText "a b"
                    // and SupplementalText2 "c". With zero or one space, the whole string goes on
                    // one line.
                    int spaces = fastTuneMW.Count(ch => ch == ' ');
                    if (spaces > 1)
                    {
                        // text is too long to fit into single button text box
                        // it needs to be displayed at two lines
                        int LFIndex = fastTuneMW.LastIndexOf(' ');
                        _fastTuning.SupplementalText = fastTuneMW.Substring(0, LFIndex);
                        _fastTuning.SupplementalText2 = fastTuneMW.Substring(LFIndex + 1,
                                                                             fastTuneMW.Length - (LFIndex + 1));
                    }
                    else
                    {
                        _fastTuning.SupplementalText = fastTuneMW;
                    }
                }
                Add(_fastTuning);
            }

            // These panel defaults are set last inside InitializePanel; the constructor may still
            // replace HelpContext from args[0].
            Name = "PhNoiseOptPanel";
            Title = SoftpanelResources.PhaseNoiseOptionTitle;
            HelpContext = 3213;
        }

        #region Virtual Methods
        protected virtual void DetermineButtonState()
        {
            // Auto is offered only when the dictionary has the "Phase Noise Opt Auto" key at all;
            // its value plays no part here.
            _enableAutoButton = _dataDictionary.Contains("Phase Noise Opt Auto");

            IIntParameter phNoiseOpt = _dataDictionary.SafeGet(
                "Phase Noise Opt") as IIntParameter;

            // hide or disable buttons
            if (phNoiseOpt != null)
            {
                // The range checks compare the parameter's MinValue and MaxValue with option
                // values and only ever clear flags, so several can fire together. When the
                // parameter is absent, all three choices stay enabled.
                if (phNoiseOpt.MinValue == (int)PhaseNoiseOpt.WideOffset)
                {
                    _enableCloseInButton = false;
                }
                if (phNoiseOpt.MaxValue == (int)PhaseNoiseOpt.WideOffset)
                {
                    _enableFastTuningButton = false;
                }
                if (phNoiseOpt.MinValue == (int)PhaseNoiseOpt.FastTune)
                {
                    _enableCloseInButton = false;
                    _enableWideOffsetButton = false;
                }
                if (phNoiseOpt.MaxValue == (int)PhaseNoiseOpt.CloseIn)
                {
                    _enableWideOffsetButton = false;
                    _enableFastTuningButton = false;
                }
            }
        }

        protected virtual void BindParameters()
        {
            if (_enableAutoButton)
            {
                // _auto is non-null here because the same flag controlled its creation in
                // InitializePanel.
                _auto.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
            }

            IIntParameter phNoiseOpt = _dataDictionary.SafeGet("Phase Noise Opt") as IIntParameter;
            if (phNoiseOpt != null)
            {
                // The three keys, whose ButtonData hold their PhaseNoiseOpt values, are grouped
                // into one OneOfNInfoList bound to phNoiseOpt. The group is registered only when
                // the int parameter exists.
                var soft = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _closeIn, _wideOffset, _fastTuning })
                               {
                                   BindParameter = phNoiseOpt
                               };

                OneOfNInfoListCollection.Add(soft);                
            }
        }
        #endregion
    }
}
