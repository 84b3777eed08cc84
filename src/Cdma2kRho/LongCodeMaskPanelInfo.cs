/*
 * Lets the user pick one of two fixed values for the long code mask, a double parameter in the
 * data dictionary. The constructor fetches the parameter, builds the two keys, and on every
 * activation highlights the key that matches the current value. Clicking a key writes that key's
 * value when the parameter exists and then returns to the previous panel. The same two keys are
 * also grouped in a OneOfNInfoList bound to the parameter, with each key's ButtonData holding the
 * value its click writes.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    class LongCodeMaskPanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo m_0Button;
        IOneOfNSelectionSoftKeyInfo m_2Button;

        /// <summary>
        /// Every use is guarded by a null check, so the panel still builds and navigates back when
        /// the dictionary has no such parameter.
        /// </summary>
        IDoubleParameter _longCodeMask = null;

        public LongCodeMaskPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            _longCodeMask = _dataDictionary.SafeGet<IDoubleParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.LongCodeMask);

            AddKeys();

            // Both keys are reset to Regular before one is highlighted, so exactly one key ends up
            // highlighted after each activation.
            ActiveContext += delegate
            {
                if (_longCodeMask != null)
                {
                    m_2Button.KeyState = SoftKeyStates.Regular;
                    m_0Button.KeyState = SoftKeyStates.Regular;
                    // The cast truncates toward zero, so a value of 0.5 becomes 0 and highlights
                    // m_0Button. Any other nonzero value, not only the exact constant, highlights
                    // m_2Button.
                    long iVal = (long)_longCodeMask.Value;
                    if (iVal != 0)
                    {
                        m_2Button.KeyState = SoftKeyStates.Highlight;
                    }
                    else
                    {
                        m_0Button.KeyState = SoftKeyStates.Highlight;
                    }

                }
            }; 

        }

        void AddKeys()
        {
            Title = "Long Code Mask";
            Name = "_longcodemask";

            m_2Button = AddOneOfN("m_2Button", "20000000000");
            m_0Button = AddOneOfN("m_0Button", "00000000000");

            // Previous() runs even when the parameter is missing, so the key still navigates back.
            m_2Button.Click += delegate(object sender, EventArgs e)
                                    {
                            if (_longCodeMask != null)
                            {
                                _longCodeMask.Value = 2199023255552;
                                    }
                                    Previous();
                                };

            m_0Button.Click += delegate(object sender, EventArgs e)
                                  {
                                      if (_longCodeMask != null)
                                      {
                                          _longCodeMask.Value = 0;
                                      }
                                      Previous();
                                  };


            // These must equal the constants written in the click handlers above, so the bound
            // list and the handlers agree on which key means which value.
            m_0Button.ButtonData = 0;
            m_2Button.ButtonData = 2199023255552L;

            this.HelpContext = 26377;
            m_2Button.HelpContext = 26377;
            m_0Button.HelpContext = 26377;

            var oneOfNSelectionInfoCollection = new OneOfNInfoList(new[] { m_2Button, m_0Button });
            oneOfNSelectionInfoCollection.BindParameter = _dataDictionary.SafeGet<IDoubleParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.LongCodeMask);
            OneOfNInfoListCollection.Add(oneOfNSelectionInfoCollection);
        }

        /// <summary>
        /// A null label2 gives a single-label Regular key, otherwise a TwoLabel key. Every call in
        /// this panel passes one label. Keys are added in creation order, so m_2Button comes before
        /// m_0Button.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);

            key.Name = name;
            if (label2 == null)
            {
                key.ButtonStyle = AppCommon.ImmediateActionStyle.Regular;
                key.LabelText1 = label;
            }
            else
            {
                key.ButtonStyle = AppCommon.ImmediateActionStyle.TwoLabel;
                key.LabelText1 = label;
                key.LabelText2 = label2;
            }

            Add(key);

            return key;
        }
    }
}
