/*
 * Builds a sweep-type menu with an Auto key plus Swept and FFT keys. The constructor reads the
 * sweep-type enum parameter, its auto flag and a help context from the args array, creates the
 * keys, and then keeps the Auto key's indicator in step with the auto flag. Swept and FFT form a
 * one-of-N list bound to the sweep-type parameter. Every key press sets or clears the auto flag
 * and returns to the previous panel.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Softpanel Info Class for SemSweepType.
    /// </summary>
    internal class SemSweepTypePanelInfo : SoftPanelInfo
    {
        #region Fields

        private IAutoSoftKeyInfo _autoBtn;
        private IOneOfNSelectionSoftKeyInfo _sweptBtn;
        private IOneOfNSelectionSoftKeyInfo _fftBtn;

        #endregion // Fields

        #region Properties

        private IEnumParameter _sweepType;
        private IBooleanParameter _sweepTypeAuto;

        #endregion // Properties

        #region Constructor, etc...

        /// <summary>
        /// Initializes a new instance of the <see cref="SemSweepTypePanelInfo"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="args">The args.</param>
        public SemSweepTypePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Must run before AddKeys, which copies HelpContext onto the keys and whose click
            // handlers use the extracted parameters.
            ExtractArgs(args);

            AddKeys();

            // The same handler is set as the active context and also subscribed to the auto flag's
            // AfterValueChanged event.
            ActiveContext = SweepTypeAutoChanged;
            AddEventInfo(_sweepTypeAuto, SweepTypeAutoChanged, "AfterValueChanged", true);
        }

        /// <summary>
        /// Extracts the arguments for use in constructing the softpanel.
        /// </summary>
        /// <param name="args">The array of arguments.</param>
        private void ExtractArgs(object[] args)
        {
            // The expected order is the sweep-type enum parameter, the auto boolean, then a value
            // convertible to an int help context; a null array or fewer than three entries throws.
            if ((args == null) || (args.Length < 3))
            {
                throw new System.ArgumentException();
            }

            // The as casts give null rather than throwing when an entry has another type.
            _sweepType = args[0] as IEnumParameter;
            _sweepTypeAuto = args[1] as IBooleanParameter;
            HelpContext = System.Convert.ToInt32(args[2]);
        }

        #endregion // Constructor, etc...

        #region Instantiate and Arrange Objects

        /// <summary>
        /// Sets up the soft keys.
        /// </summary>
        private void AddKeys()
        {
            Title = SoftpanelResources.SweepTypeTitle;

            _autoBtn = SoftKeyInfoFactory.CreateInstance(_autoBtn);
            _sweptBtn = SoftKeyInfoFactory.CreateInstance(_sweptBtn);
            _fftBtn = SoftKeyInfoFactory.CreateInstance(_fftBtn);
            
            _autoBtn.HelpContext = HelpContext;
            _sweptBtn.HelpContext = HelpContext;
            _fftBtn.HelpContext = HelpContext;

            _autoBtn.Name = "_autoBtn";
            _autoBtn.ButtonStyle = ImmediateActionStyle.Empty;
            _autoBtn.SetMultilineLabels(SoftpanelResources.Auto);
            _autoBtn.Click = delegate(object a, System.EventArgs c)
            {
                // Auto only sets the flag; it is not in the one-of-N list, so it does not pick a
                // sweep type itself.
                _sweepTypeAuto.Value = true;
                Previous();
            };
            Add(_autoBtn);

            _sweptBtn.Name = "_sweptBtn";
            _sweptBtn.ButtonStyle = ImmediateActionStyle.Empty;
            _sweptBtn.SetMultilineLabels(SoftpanelResources.Swept);
            _sweptBtn.Click = delegate(object a, System.EventArgs c)
            {
                // Choosing Swept or FFT turns auto off, so the manual choice made through the
                // bound list applies.
                _sweepTypeAuto.Value = false;
                Previous();
            };
            _sweptBtn.ButtonData = SemSweepType.Swept;
            Add(_sweptBtn);

            _fftBtn.Name = "_fftBtn";
            _fftBtn.ButtonStyle = ImmediateActionStyle.Empty;
            _fftBtn.SetMultilineLabels(SoftpanelResources.FFT);
            _fftBtn.Click = delegate(object a, System.EventArgs c)
            {
                _sweepTypeAuto.Value = false;
                Previous();
            };
            _fftBtn.ButtonData = SemSweepType.FFT;
            // Pressing FFT while it is disabled posts the disabled-error message held for the FFT
            // member of the sweep-type parameter, if a message service is available.
            _fftBtn.DisabledClick = delegate(object a, System.EventArgs c)
            {
                IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
                if (message != null)
                { 
                    message.PostAdvisoryMsg(_sweepType.GetEnumMemberInfo(SemSweepType.FFT).DisabledErrorMessage);;
                }
            };
            Add(_fftBtn);

            // Only Swept and FFT are bound, and their ButtonData values tie each key to its
            // sweep-type member.
            var oneOfNList = new OneOfNInfoList(_sweptBtn, _fftBtn) { BindParameter = _sweepType };
            this.OneOfNInfoListCollection.Add(oneOfNList);
        }

        #endregion // Instantiate and Arrange Objects

        #region Event Handlers

        /// <summary>
        /// Handles the Sweep Type Auto changed event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SweepTypeAutoChanged(object sender, System.EventArgs e)
        {
            _autoBtn.Auto = _sweepTypeAuto.Value;
        }

        #endregion // Event Handlers
    } // class SemSweepTypePanelInfo
} // namespace Agilent.SA.Measurements.Sem
