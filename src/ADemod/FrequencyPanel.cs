/*
 * Builds the frequency soft panel for the ADemod measurement with four active-function soft keys
 * for center frequency, its step, and AF start and stop frequency, each bound by name to a numeric
 * parameter in the data dictionary. The constructor also hooks the panel's ActiveContext event, so
 * that on an activation whose args are not flagged IsPrevious the center frequency key becomes the
 * active function again.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
	internal class FrequencyPanel : Agilent.SA.Application.SoftPanelInfo
	{
        // soft keys
		protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_centerFreq;
        protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_cfStep;
        protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_afStartFreq;
        protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_afStopFreq;


        /* constructor *******************************************************/
        public FrequencyPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {

            Name = "FrequencyPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FrequencyTitle;
            this.HelpContext = 27140;

            // Center Frequency Button
            m_centerFreq = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_centerFreq);
            m_centerFreq.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CenterFreq);
            // Casting the result of as INumericParameter back to IParameter yields null rather
            // than an exception when the entry is missing or not numeric.
            m_centerFreq.SelectedDataParameter = (IParameter)(data["Center Frequency"] as INumericParameter);
            m_centerFreq.HelpContext = 27141;
            m_centerFreq.Position = 1;
            this.Add(m_centerFreq);

            // Center Frequency Step
            m_cfStep = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_cfStep);
            // This is the only key here that carries a boolean alongside its value, and the binary
            // style displays that boolean as a two-state toggle.
            m_cfStep.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Binary;
            m_cfStep.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CFStep);
            m_cfStep.SelectedDataParameter = (IParameter)(data["Center Frequency Step"] as INumericParameter);
            m_cfStep.SelectedBooleanParameter = data["Center Frequency Step State"] as IBooleanParameter;
            m_cfStep.HelpContext = 27142;
            m_cfStep.Position = 2;
            this.Add(m_cfStep);

            // AFStart Frequency Button
            m_afStartFreq = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_afStartFreq);
            m_afStartFreq.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AFStartFreq);
            m_afStartFreq.SelectedDataParameter = (IParameter)(data["AFStartFreq"] as INumericParameter);
            m_afStartFreq.HelpContext = 27143;
            // The AF keys sit at positions 4 and 5; positions 0 and 3 are not assigned in this
            // panel.
            m_afStartFreq.Position = 4;
            this.Add(m_afStartFreq);

            // AFStop Frequency Button
            m_afStopFreq = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_afStopFreq);
            m_afStopFreq.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AFStopFreq);
            m_afStopFreq.SelectedDataParameter = (IParameter)(data["AFStopFreq"] as INumericParameter);
            m_afStopFreq.HelpContext = 27144;
            m_afStopFreq.Position = 5;
            this.Add(m_afStopFreq);


            ActiveContext = new EventHandler(OnActiveContext);

		}

        private void OnActiveContext(Object sender, EventArgs e)
        {
            // The as cast filters out plain EventArgs, and only activation args whose IsPrevious
            // flag is false reset the active function. Other activations leave the user's current
            // key selected.
            Agilent.SA.Application.ActiveContextEventArgs args = e as Agilent.SA.Application.ActiveContextEventArgs;
            if (args != null && !args.IsPrevious)
            {
                ActiveFunction = m_centerFreq;
            }
        }


    }

}
