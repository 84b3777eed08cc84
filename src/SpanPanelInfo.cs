/*
 * Builds the span soft-key menu: a key that edits the "Span" frequency parameter, a full-span key
 * that sets it to its maximum and a last-span key that restores its previous value. The
 * constructor runs argument extraction, key creation, layout and help assignment in that order;
 * all four are virtual, so a subclass's overrides run before that subclass's own constructor body.
 * The span key is attached to the data parameter only between ConnectEvents and DisconnectEvents,
 * while the two action keys look the parameter up on every click.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using appAgt = Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements {
    public class SpanPanelInfo : SoftPanelInfo {
        /// <summary>
        /// Protected so subclasses can build or replace it; InitializePanel accepts it being null.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _span;
        private IImmediateActionSoftKeyInfo _fullSpan;
        private IImmediateActionSoftKeyInfo _lastSpan;
        /// <summary>
        /// Taken from the first constructor argument; null if that argument is absent or of another
        /// type, and exposed only through ViewContainer.
        /// </summary>
        private MeasurementViewContainer _viewContainer;

        public SpanPanelInfo(IDataDictionary dictionary, params object[] args)
                : base(dictionary, args) {
            ExtractArgs();
            CreateSoftKeys();
            InitializePanel();
            AssignHelpID();
        }

        /// <summary>
        /// Runs before key creation, so an overriding CreateSoftKeys can already use the view
        /// container.
        /// </summary>
        protected virtual void ExtractArgs() {
            if (this.ConstructorArgs != null && this.ConstructorArgs.Length > 0) {
                _viewContainer = this.ConstructorArgs[0] as MeasurementViewContainer;
            }
        }

        /// <summary>
        /// Subclasses may override this to create fewer keys; any field left null is replaced by a
        /// blank key in InitializePanel.
        /// </summary>
        protected virtual void CreateSoftKeys() {
            CreateSpan();
            CreateFullSpan();
            CreateLastSpan();
        }

        private void CreateSpan() {
            //Create Span ASK
            _span = SoftKeyInfoFactory.CreateInstance(_span);
            _span.Enabled = true;
            _span.KeyState = SoftKeyStates.Normal;
            _span.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Span);
            _span.Name = "_span";
            _span.Visible = true;
            // Positions 0, 2 and 4 match the slots InitializePanel fills, with blank keys in slots
            // 1 and 3.
            _span.Position = 0;
        }

        private void CreateFullSpan() {
            _fullSpan = SoftKeyInfoFactory.CreateInstance(_fullSpan);
            _fullSpan.ButtonStyle = ImmediateActionStyle.Normal;
            _fullSpan.Click = new EventHandler(OnFullSpanClick);
            _fullSpan.Enabled = true;
            _fullSpan.KeyState = SoftKeyStates.Normal;
            _fullSpan.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FullSpan);
            _fullSpan.Name = "_fullSpan";
            _fullSpan.Visible = true;
            _fullSpan.Position = 2; //2
        }

        private void CreateLastSpan() {
            _lastSpan = SoftKeyInfoFactory.CreateInstance(_lastSpan);
            _lastSpan.ButtonStyle = ImmediateActionStyle.Normal;
            _lastSpan.Click = new EventHandler(OnLastSpanClick);
            _lastSpan.Enabled = true;
            _lastSpan.KeyState = SoftKeyStates.Normal;
            _lastSpan.SetMultilineLabels(ResourceCatalog.SoftpanelResources.LastSpan);
            _lastSpan.Name = "_lastSpan";
            _lastSpan.Visible = true;
            _lastSpan.Position = 4; //4
        }

        /// <summary>
        /// Fills a fixed layout of five slots: span, blank, full span, blank, last span; a missing
        /// key becomes a blank so the remaining keys keep their slots.
        /// </summary>
        protected virtual void InitializePanel() {
            if (_span != null) {
                Add(_span);
            }
            else {
                AddBlankKey();
            }

            AddBlankKey();
            if (_fullSpan != null) {
                Add(_fullSpan);
            }
            else {
                AddBlankKey();
            }

            AddBlankKey();
            if (_lastSpan != null) {
                Add(_lastSpan);
            }
            else {
                AddBlankKey();
            }

            Name = "SpanPanel";
            Title = ResourceCatalog.SoftpanelResources.SpanTitle;

            // The span key becomes the active function only when it exists.
            if (_span != null) {
                ActiveFunction = _span;
            }
        }

        /// <summary>
        /// Help IDs come from the second constructor argument as an int array, each entry optional
        /// by length: index 0 sets the panel, 1 the span key, 2 full span, 3 last span. An array of
        /// two entries, for example, sets only the panel and span help.
        /// </summary>
        protected virtual void AssignHelpID() {
            if (this.ConstructorArgs != null && this.ConstructorArgs.Length > 1 && this.ConstructorArgs[1] is int[]) {
                // If valid int[] are not args, then do nothing 
                int[] helpIDs = this.ConstructorArgs[1] as int[];
                if (helpIDs.Length > 0) {
                    this.HelpContext = helpIDs[0];
                }
                if (helpIDs.Length > 1) {
                    _span.HelpContext = helpIDs[1];
                }
                if (helpIDs.Length > 2) {
                    _fullSpan.HelpContext = helpIDs[2];
                }
                if (helpIDs.Length > 3) {
                    _lastSpan.HelpContext = helpIDs[3];
                }
            }
        }

        #region Properties

        protected IActiveFunctionSoftKeyInfo Span {
            get { return _span; }

        }

        protected IImmediateActionSoftKeyInfo FullSpan {
            get { return _fullSpan; }

        }

        protected IImmediateActionSoftKeyInfo LastSpan {
            get { return _lastSpan; }

        }

        protected MeasurementViewContainer ViewContainer {
            get { return _viewContainer; }
        }
        #endregion

        #region virtual methods
        /// <summary>
        /// Binds the span key to the "Span" parameter when the panel connects; DisconnectEvents
        /// clears it again, so the key holds no parameter while disconnected.
        /// </summary>
        protected override void ConnectEvents() {
            base.ConnectEvents();
            if (_span != null) {
                _span.SelectedDataParameter = _dataDictionary.SafeGet("Span") as IFrequencyParameter;
            }
        }

        protected override void DisconnectEvents() {
            base.DisconnectEvents();
            if (_span != null) {
                _span.SelectedDataParameter = null;
            }
        }

        /// <summary>
        /// Sets the span to its maximum; nothing happens if "Span" is missing or is not a frequency
        /// parameter.
        /// </summary>
        protected virtual void OnFullSpanClick(object sender, EventArgs e) {
            IFrequencyParameter span = _dataDictionary.SafeGet("Span") as IFrequencyParameter;
            if (span != null) {
                span.Value = span.MaxValue;
            }
        }

        /// <summary>
        /// Restores the span held in PreviousValue, with the same silent no-op when the parameter
        /// cannot be found.
        /// </summary>
        protected virtual void OnLastSpanClick(object sender, EventArgs e) {
            IFrequencyParameter span = _dataDictionary.SafeGet("Span") as IFrequencyParameter;
            if (span != null) {
                span.Value = span.PreviousValue;
            }
        }
        #endregion
    }
}
