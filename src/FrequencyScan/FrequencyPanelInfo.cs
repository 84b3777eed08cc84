/*
 * Builds the frequency soft panel for the frequency scan. The constructor creates five
 * active-function keys and one rotary key, binds each to a data-dictionary parameter, and places
 * them at positions 0–4 and 6. Center frequency is made the initial active function. All five
 * active-function keys send disabled clicks to one handler, which posts an advisory message chosen
 * from the current range count and scan sequence. The resource manager resolved at the start of
 * the constructor supplies that handler's message text.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Core;
using Agilent.SA.Display.Trace;


namespace Agilent.SA.Measurements.FrequencyScan
{
    public class FrequencyPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo m_centerFreq;

        IActiveFunctionSoftKeyInfo m_midSpanFreq;

        IActiveFunctionSoftKeyInfo m_startFreq;

        IActiveFunctionSoftKeyInfo m_stopFreq;

        IActiveFunctionSoftKeyInfo m_metersIncr;

        IRotarySoftKeyInfo m_scaleType;

        /// <summary>
        /// Source of the advisory strings used by OnButton_DisabledClick; set once in the
        /// constructor, before any key exists.
        /// </summary>
        ISAResourceManager m_resources;

		ISAResourceManagerFactory factory;

        public FrequencyPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
			factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = factory.GetResourceManager("EMIReceiver");

            this.Name = "FrequencyPanel";
            this.Title = SoftpanelResources.FrequencyTitle;  //"Frequency";
            this.HelpContext = 0x7D0F;

            // Center Freq
            this.m_centerFreq = (IActiveFunctionSoftKeyInfo)this.AddActiveFunctionKey(ActiveFunctionStyle.Exponential,
				SoftpanelResources.Frequency);
            m_centerFreq.SetMultilineSupplemental(
                SoftpanelResources.MetersInBracket);

            // The `as` cast leaves the key's parameter null rather than throwing when the entry is
            // not an IFrequencyParameter.
            this.m_centerFreq.SelectedDataParameter =  data["Center Frequency UI"] as IFrequencyParameter;

			m_centerFreq.KeyState = SoftKeyStates.Normal;
            this.m_centerFreq.DisabledClick += new EventHandler(this.OnButton_DisabledClick);
            this.m_centerFreq.HelpContext = 0x7D10;
            this.m_centerFreq.Position = 0;

            // Mid Span Frequency
            this.m_midSpanFreq = (IActiveFunctionSoftKeyInfo)this.AddActiveFunctionKey(ActiveFunctionStyle.Linear,
                SoftpanelResources.MidspanFreq);
            m_midSpanFreq.SelectedDataParameter = data[NameStrings.MidSpanFrequency] as IFrequencyParameter;
            m_midSpanFreq.KeyState = SoftKeyStates.Normal;
            this.m_midSpanFreq.DisabledClick += new EventHandler(this.OnButton_DisabledClick);
            this.m_midSpanFreq.HelpContext = 33041;
            this.m_midSpanFreq.Position = 1;

            // Start Freq
            this.m_startFreq = (IActiveFunctionSoftKeyInfo)this.AddActiveFunctionKey(ActiveFunctionStyle.AutoManual,
                SoftpanelResources.StartFreq);

            this.m_startFreq.SelectedDataParameter = data["Start Frequency"] as IFrequencyParameter;
            // AutoManual keys take a second, boolean parameter for the Auto/Man state alongside
            // the frequency value; BinaryLeftText and BinaryRightText label its two states.
            this.m_startFreq.SelectedBooleanParameter = data[NameStrings.StartFrequencyState] as IBooleanParameter;
            m_startFreq.KeyState = SoftKeyStates.Normal;
            this.m_startFreq.HelpContext = 32213;
            m_startFreq.BinaryLeftText = SoftpanelResources.Auto;//Auto
            m_startFreq.BinaryRightText = SoftpanelResources.Man; //Man
            this.m_startFreq.DisabledClick += new EventHandler(this.OnButton_DisabledClick);
            this.m_startFreq.Position = 2;

            // Stop Freq
            this.m_stopFreq = (IActiveFunctionSoftKeyInfo)this.AddActiveFunctionKey(ActiveFunctionStyle.AutoManual,
				 SoftpanelResources.StopFreq);

            this.m_stopFreq.SelectedDataParameter = data["Stop Frequency"] as IFrequencyParameter;
            this.m_stopFreq.SelectedBooleanParameter = data[NameStrings.StopFrequencyState] as IBooleanParameter;
            m_stopFreq.KeyState = SoftKeyStates.Normal;
            this.m_stopFreq.HelpContext = 32214;
            m_stopFreq.BinaryLeftText = SoftpanelResources.Auto;//Auto
            m_stopFreq.BinaryRightText = SoftpanelResources.Man; //Man
            this.m_stopFreq.DisabledClick += new EventHandler(this.OnButton_DisabledClick);
            this.m_stopFreq.Position = 3;

            // Meters/Incr
            this.m_metersIncr = (IActiveFunctionSoftKeyInfo)this.AddActiveFunctionKey(ActiveFunctionStyle.AutoManual,
				SoftpanelResources.MetersIncr);

            // Meters/Incr edits the center frequency step value and its auto/manual state, not a
            // separate parameter.
            this.m_metersIncr.SelectedDataParameter = data["Center Frequency Step"] as IFrequencyParameter;
            this.m_metersIncr.SelectedBooleanParameter = data["Center Frequency Step State"] as IBooleanParameter;
            m_metersIncr.KeyState = SoftKeyStates.Normal;
            this.m_metersIncr.HelpContext = 32017;
            m_metersIncr.BinaryLeftText = SoftpanelResources.Auto;//Auto
            m_metersIncr.BinaryRightText = SoftpanelResources.Man; //Man
            this.m_metersIncr.DisabledClick += new EventHandler(this.OnButton_DisabledClick);
            this.m_metersIncr.Position = 4;

            //Scale Type
            this.m_scaleType = (IRotarySoftKeyInfo)this.AddRotaryKey(RotaryStyle.Normal, 
				SoftpanelResources.ScaleType);
            this.m_scaleType.SelectedEnumParameter = data[EMINameStrings.ScaleType] as IEnumParameter;
            m_scaleType.KeyState = SoftKeyStates.Normal;
            this.m_scaleType.HelpContext = 32215;
            // No key in this panel takes position 5.
            this.m_scaleType.Position = 6;


            // Set default
            this.ActiveFunction = m_centerFreq;

        }

        #region event handlers
        /// <summary>
        /// Shared by all five active-function keys; the scale type key has no disabled-click
        /// handler. When no message service is available, nothing is posted.
        /// </summary>
        private void OnButton_DisabledClick(object sender, System.EventArgs e)
        {
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
            if (ms != null)
            {
                // Example: with a range count of 3 and scan sequence All, the multiple-range
                // message is posted. With a count of 1, or any other sequence, the
                // measurement-running message is posted instead.
                if (_dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn).Value > 1
                        && (ScanSequence)((Keysight.SA.Data.IDataObject)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence)).Value == ScanSequence.All)
                {
                    ms.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MultipleRangeScanning")); //EMIReceiver.MultipleRangeScanning  Resource Strings
                    // Returning here keeps the measurement-running message from also being posted.
                    return;
                }
                ms.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning")); //EMIReceiver.MeasurementRunning  Resource String
            }
        }
        #endregion
    }
}
