/*
 * Builds a span panel with one active-function key, bound to the "Span" frequency parameter and
 * made the default editable value. A press on the key while it is disabled posts an advisory
 * message from the "EMIReceiver" resource manager. The multiple-range message is chosen when more
 * than one range is on and ranges are scanned in parallel; any other case gets the
 * measurement-running message.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// The SoftPanelInfo for the Span Softkeys panel
    /// </summary>
	public class SpanPanelInfo : SoftPanelInfo
	{
        protected IActiveFunctionSoftKeyInfo m_span;   //SPAN button is the only button                

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">the data dictionary</param>
        /// <param name="args">the panel arguments</param>
		public SpanPanelInfo(IDataDictionary data, object[] args)
            :base(data,args)
        {
            Name = "SpanPanelInfo";
            Title = SoftpanelResources.SpanTitle;
            HelpContext = 32367;

            // Span
            m_span                              = AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.Span);
            m_span.SelectedDataParameter        = _dataDictionary["Span"] as IFrequencyParameter;
            m_span.KeyState                     = SoftKeyStates.Normal;
            m_span.HelpContext                  = 33043;
            m_span.Position                     = 0;
            // Only the disabled press is handled here; editing while enabled goes through the
            // bound Span parameter.
            m_span.DisabledClick               += new EventHandler(OnButton_DisabledClick);

            ActiveFunction = m_span; //the default editable value
		}

        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            //Display a message when the disabled softkey is pressed
            ISAResourceManagerFactory resourcemanagerfactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager resourceManager = resourcemanagerfactory.GetResourceManager("EMIReceiver");
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            // With no message service available, the disabled press does nothing.
            if (messageService != null)
            {
                // Both conditions must hold. With RangeNumberStateOn at 2 and RangesInParallel,
                // the multiple-range message is posted. With 2 ranges under another sequence, or 1
                // range in parallel, the else branch posts the running message.
                if ((_dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn)).Value > 1 && ((ScanSequence)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence).Value == ScanSequence.RangesInParallel))
                {
                    messageService.PostAdvisoryMsg(resourceManager.GetMessage("EMIReceiver.MultipleRangeScanning"));
                    return;
                }
                else
                {
                    messageService.PostAdvisoryMsg(resourceManager.GetMessage("EMIReceiver.MeasurementRunning"));
                    return;
                }
            }
        }
	}
}
