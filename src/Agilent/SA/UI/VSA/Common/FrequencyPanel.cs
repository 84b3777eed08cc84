/*
 * Builds the frequency soft-key panel. A blank key leads, followed by center frequency, which
 * becomes the initial active function, then start and stop frequency. Last comes the center
 * frequency step key, which carries both a step value and its auto toggle. Every key is bound once
 * to a measurement parameter, and none is rebound later.
 */
using System.Resources;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Measurements.VSA;

namespace Agilent.SA.UI.VSA.Common
{
    /// <summary>
    /// Panel for managing Frequency
    /// </summary>
    public class FrequencyPanel : VsaPanelBase
    {
        // Panel items:
        IActiveFunctionSoftKeyInfo _cf;
        IActiveFunctionSoftKeyInfo _start;
        IActiveFunctionSoftKeyInfo _stop;
        IActiveFunctionSoftKeyInfo _step;

        public FrequencyPanel(IDataDictionary data)
            : base(data)
        {
            // do nothing
        }

        /// <summary>
        /// Called when the panel is created
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = ResourceMgr;

            this.HelpContext = 25889;
            // The blank key occupies the first slot, so center frequency sits in the second.
            AddBlankKey();

            // CF
            _cf.ButtonStyle = ActiveFunctionStyle.Style0;
            _cf.SelectedDataParameter = _dataDictionary[NameStringMeas.InputCenter] as IParameter;
            _cf.HelpContext = 25793;
            Add(_cf);
            ActiveFunction = _cf;

            // Start Freq
            _start.ButtonStyle = ActiveFunctionStyle.Style0;
            _start.SelectedDataParameter = _dataDictionary[NameStringNewMeas.StartFrequency] as IParameter;
            _start.HelpContext = 25794;
            Add(_start);

            // Stop Freq
            _stop.ButtonStyle = ActiveFunctionStyle.Style0;
            _stop.SelectedDataParameter = _dataDictionary[NameStringNewMeas.StopFrequency] as IParameter;
            _stop.HelpContext = 25795;
            Add(_stop);

            // CF Step
            _step.ButtonStyle = ActiveFunctionStyle.Style5;
            _step.SelectedDataParameter = _dataDictionary[NameStringMeas.InputCenterStep] as IParameter;
            // The step key binds two parameters: the step value and a boolean that switches
            // automatic stepping.
            _step.SelectedBooleanParameter = _dataDictionary[NameStringMeas.InputCenterStepAuto] as IBooleanParameter; 
            _step.HelpContext = 25796;
            Add(_step);
        }
    }
}
