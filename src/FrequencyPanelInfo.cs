/*
 * Builds the frequency soft panel. It has a center-frequency key and a center-frequency-step key
 * with an Auto/Man toggle, each bound to a parameter looked up by name in the data dictionary.
 * Constructor arguments are read first, so an optional help context and a custom step label are
 * set before the keys are built. The center-frequency key ends up as the active function.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ModelGenerator;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	public class FrequencyPanelInfo : SoftPanelInfo
	{
		protected IActiveFunctionSoftKeyInfo m_centerFreq;
		protected IActiveFunctionSoftKeyInfo m_CFStep;
        string _cfStepLabel = "";

		public FrequencyPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
            // Must run before InitializePanel, because the step key's label is taken from
            // _cfStepLabel while the keys are created.
            ExtractArgs();
			InitializePanel();
		}

		protected virtual void InitializePanel()
		{
            Title = SoftpanelResources.Frequency;

            m_CFStep = SoftKeyInfoFactory.CreateInstance(m_CFStep);

			m_centerFreq = AddActiveFunctionKey(
                ActiveFunctionStyle.Frequency
                , SoftpanelResources.Frequency);
            m_centerFreq.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_centerFreq.Position = 0;
            m_centerFreq.HelpContext = 32016;

            //Create a Center Freq Step Active Function Key
            if (_cfStepLabel != "")
            {
                m_CFStep = AddActiveFunctionKey(
                    ActiveFunctionStyle.FreqBinary
                    , _cfStepLabel);
            }
            else
            {
                m_CFStep = AddActiveFunctionKey(
                    ActiveFunctionStyle.FreqBinary
                    , SoftpanelResources.FreqIncr);
            }
            m_CFStep.BinaryLeftText = SoftpanelResources.Auto;
            m_CFStep.BinaryRightText = SoftpanelResources.Man;
            // The binary key carries two bindings: the step value, and a boolean state shown as
            // Auto or Man.
            m_CFStep.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CFStep.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_CFStep.Position = 3;
            m_CFStep.HelpContext = 32017;

			ActiveFunction = m_centerFreq;
		}
        protected virtual void ExtractArgs()
        {
            // Index 0 is cast to int as the panel help context, and index 1 to string as the step
            // label. For example, { 5, "Step" } sets HelpContext to 5 and labels the step key
            // "Step". A null entry or a shorter array leaves that setting unchanged.
            if(ConstructorArgs != null)
            {
                if(ConstructorArgs.Length > 0 && ConstructorArgs[0] != null)
                {
                    this.HelpContext = (int)ConstructorArgs[0];
                }

                if(ConstructorArgs.Length > 1 && ConstructorArgs[1] != null)
                {
                    _cfStepLabel = (string)ConstructorArgs[1];
                }                
            }
        }
	}
}
