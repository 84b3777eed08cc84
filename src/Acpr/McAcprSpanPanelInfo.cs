/*
 * Extends the ACPR span panel with a key that sets the span to a value from a span-calculation
 * object passed in the constructor arguments. The key is created during soft-key creation and
 * takes the place of the full-span key when the panel is initialized. It gets its help context
 * after the base help IDs are set, and clicking it writes the calculated span into the Span
 * parameter.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    public class McAcprSpanPanelInfo : AcprSpanPanelInfo
    {
        #region Fields

        private IImmediateActionSoftKeyInfo _adjustSpanToOffset;
        private IAcprSpanCalculation _acprSpanCalculation;

        #endregion

        #region Constructors

        public McAcprSpanPanelInfo(IDataDictionary dictionary, object[] args)
            : base(dictionary, args)
        {
            // The calculator comes from the second argument. With fewer than two arguments, or a
            // second argument of another type, it stays null and the key click changes nothing.
            if (args != null && args.Length > 1)
            {
                _acprSpanCalculation = args[1] as IAcprSpanCalculation;
            }
        }

        #endregion

        #region Methods

        protected override void CreateSoftKeys()
        {
            base.CreateSoftKeys();

            // The adjust key must exist before InitializePanel adds it and AssignHelpID sets its
            // help context.
            CreateAdjustSpanToOffset();
        }

        private void CreateAdjustSpanToOffset()
        {
            _adjustSpanToOffset = SoftKeyInfoFactory.CreateInstance(_adjustSpanToOffset);
            _adjustSpanToOffset.ButtonStyle = ImmediateActionStyle.ButtonAction;
            _adjustSpanToOffset.Click += OnAdjustSpanToOffsetClick;
            _adjustSpanToOffset.Enabled = true;
            _adjustSpanToOffset.KeyState = SoftKeyStates.Normal;
            _adjustSpanToOffset.SetMultilineLabels(
                LteAdvResources.AdjustSpanToOffsets);
            _adjustSpanToOffset.Name = "_adjustSpanToOffset";
            _adjustSpanToOffset.Visible = true;
            // Placed in key position 6.
            _adjustSpanToOffset.Position = 6;
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            // Full span is taken off the panel and the adjust key is added in its place.
            this.Remove(FullSpan);
            this.Add(AdjustSpanToOffset);
        }

        protected override void AssignHelpID()
        {
            base.AssignHelpID();

            AdjustSpanToOffset.HelpContext = 7113;
        }

        protected IImmediateActionSoftKeyInfo AdjustSpanToOffset
        {
            get { return _adjustSpanToOffset; }
        }

        /// <summary>
        /// Virtual so derived panels can change the click behavior; the Span parameter and the
        /// calculator must both be present, or nothing is written.
        /// </summary>
        protected virtual void OnAdjustSpanToOffsetClick(object sender, EventArgs e)
        {
            IFrequencyParameter span = _dataDictionary.SafeGet("Span") as IFrequencyParameter;

            if (span != null && _acprSpanCalculation != null)
            {
                span.Value = _acprSpanCalculation.RequiredSpan();
            }
        }

        #endregion

    }
}
