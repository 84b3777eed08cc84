/*
 * Shows a noise figure uncertainty calculator whose fields are bound to parameters looked up in
 * the supplied data dictionary: a noise source model combo box, DUT and instrument input boxes, a
 * read-only RSS uncertainty box and read-only contributor value labels. The constructor first
 * builds the layout, then binds each control to its named parameter, then wires events; binding
 * needs InitializeComponent to have created the controls. Key characters typed into the input
 * boxes are swallowed, except Tab. When an input gains focus, the parent view's soft panel is
 * switched to a matching panel info and, for text boxes, that field's softkey is made active. Tab
 * is overridden so focus wraps between the combo box and the DUT output match box instead of
 * leaving this control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.NoiseFigure
{
	[DesignerCategory("")]
	public class UncertaintyCalculatorControl : ResultControl

	{                                          
		/// <summary>
		/// Dictionary that every bound control's parameter is fetched from by name; it is only read
		/// in the two Connect methods.
		/// </summary>
		private IDataDictionary m_data;
		/// <summary>
		/// Owning view; the GotFocus handlers use its PanelBase to change the soft panel context
		/// and active softkey.
		/// </summary>
		private MeasurementViewContainer parentView;
		/// <summary>
		/// Control whose contents FocusChanged selects. It starts as the combo box and is
		/// reassigned only in ProcessTabKey, so it need not be the control that just raised
		/// GotFocus.
		/// </summary>
		private Control currentControl;
		/// <summary>
		/// Disposed in Dispose only when non-null.
		/// </summary>
		private IContainer components;
		private ParameterComboBox NoiseSourceComboBox;
		private ParameterTextBox DUTGainBox;
		private ParameterTextBox DUTInputMatchBox;
		private ParameterTextBox DUTNoiseFigureBox;
		private ParameterTextBox DUTOutputMatchBox;
		private ParameterTextBox ENRUncertaintyBox;
		private ParameterTextBox InstrGainUncertaintyBox;
		private ParameterTextBox InstrInputMatchBox;
		private ParameterTextBox InstrNoiseFigureUncertaintyBox;
		private ParameterTextBox InstrNoiseFigureBox;
		private ParameterTextBox NoiseSourceMatchBox;
		/// <summary>
		/// Result display: set ReadOnly and out of the tab order in InitializeComponent, and it
		/// gets neither a KeyPress nor a GotFocus handler.
		/// </summary>
		private ParameterTextBox RSSNoiseFigureUncertaintyBox;
		private GroupBox ContributorsGroupBox;
		private GroupBox NFGroupBox;
		private GroupBox NoiseSourceGroupBox;
		private GroupBox RSSNoiseFigUncertaintyGroupBox;
		private Label Asterisklabel;
		private Label DUTGainLabel;
		private Label DUTlabel;
		private Label DUTNoiseFiguredBLabel;
		private Label ENRUncertaintydBLabel;
		private Label ENRUncertaintylabel;
		private Label F12label;
		private Label F12label2;
		private Label F1G1label;
		private Label F1G1label2;
		private Label F1G1label3;
		private Label F1label;
		private Label F1label2;
		private Label F2Label;
		private Label F2label2;
		private Label F2minus1Label;
		private Label GainLabel;
		private Label GainUncertaintyLabel;
		private Label InputMatchLabel;
		private Label InstrGainUncertaintydBLabel;
		private Label Instrlabel;
		private Label InstrNoiseFiguredBLabel;
		private Label InstrNoiseFigureUncertaintydBLabel;
		private Label Matchlabel;
		private Label Minuslabel2;
		private Label NoiseFigureLabel;
		private Label NoiseFigureUncertaintyLabel;
		private Label NoiseSourceModellabel;
		private Label OutputMatchLabel;
		private Label NoiseSourceDUTMismatchLabel;
		/// <summary>
		/// This and the other three ParameterLabel fields show computed contributor values in dB;
		/// they are display-only and take no focus handlers.
		/// </summary>
		private ParameterLabel NoiseSourceDUTMismatchValueLabel;
		private Label NoiseSourceMXAMismatchLabel;
		private ParameterLabel NoiseSourceMXAMismatchValueLabel;
		private Label MXAGainMeasUncertLabel;
		private ParameterLabel MXAGainMeasUncertValueLabel;
		private Label NoiseSourceENRUncertLabel;
		private ParameterLabel NoiseSourceENRUncertValueLabel;

		#region // Constructor

		/// <summary>
		/// Construction order matters: InitializeComponent must run before currentControl and the
		/// Connect calls, which all dereference controls it creates.
		/// </summary>
		public UncertaintyCalculatorControl(IDataDictionary dd, MeasurementViewContainer view)
		{
			m_data = dd;
			parentView = view; //store this for focus setting.

			InitializeComponent();
			// Seeds currentControl so FocusChanged has a control to act on before any Tab has been
			// processed.
			currentControl = NoiseSourceComboBox;
			ConnectComboBox();
			ConnectTextBox();
			ConnectEvents();
		}
		#endregion

		#region // Parameter connection 

		// This function connects all the ComboBoxes. In this control, only one
		// GUI control has to be connected to a parameter. Connecting the GUI control
		// to the parameter enables the control to send data to, and receive data from,
		// the parameter. 

		private void ConnectComboBox()
		{
			//connect the NoiseSourceComboBox
			NoiseSourceComboBox.Parameter = m_data.SafeGet<IEnumParameter>(NameStrings.NoiseSourceModel);
            // Items come from the enum's values, so the list holds one entry per NoiseSourceModel
            // member in declaration order.
            NoiseSourceComboBox.DataSource = System.Enum.GetValues(typeof(NoiseFigureEnums.NoiseSourceModel));
		}

		// This function connects all the TextBoxes.
		private void ConnectTextBox()
		{
			// Each input box is bound to the parameter with the matching name, so the box shows
			// and edits that parameter's value.
			ENRUncertaintyBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.ENRUncertainty);
			// The match boxes use five decimal places because, per the asterisk note, they accept
			// return loss, VSWR or reflection coefficient; NumberDecimalPlaces is set ahead of the
			// Parameter binding for each of them.
			NoiseSourceMatchBox.NumberDecimalPlaces = 5;
			NoiseSourceMatchBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.NoiseSourceMatch);
			DUTNoiseFigureBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.DUTNoiseFigure);
			InstrNoiseFigureBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.InstrNoiseFigure);
			InstrNoiseFigureUncertaintyBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.InstrNoiseFigureUncertainty);
			DUTGainBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.DUTGain);
			InstrGainUncertaintyBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.InstrGainUncertainty);
			DUTInputMatchBox.NumberDecimalPlaces = 5;
			DUTInputMatchBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.DUTInputMatch);
			InstrInputMatchBox.NumberDecimalPlaces = 5;
			InstrInputMatchBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.InstrInputMatch);
			DUTOutputMatchBox.NumberDecimalPlaces = 5;
			DUTOutputMatchBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.DUTOutputMatch);
			// Output fields show their terminator, so the RSS box and the contributor labels
			// display their unit ("dB" for the labels, as set in InitializeComponent) next to the
			// number.
			RSSNoiseFigureUncertaintyBox.ShowTerminator = true;
			RSSNoiseFigureUncertaintyBox.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.RSSNoiseFigureUncertainty);
			// The four contributor labels are bound the same way as the boxes, but only display
			// the values.
			NoiseSourceDUTMismatchValueLabel.ShowTerminator = true;
			NoiseSourceDUTMismatchValueLabel.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.NoiseSourceDUTMismatch);
			NoiseSourceMXAMismatchValueLabel.ShowTerminator = true;
			NoiseSourceMXAMismatchValueLabel.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.NoiseSourceMXAMismatch);
			MXAGainMeasUncertValueLabel.ShowTerminator = true;
			MXAGainMeasUncertValueLabel.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.MXAGainMeasUncert);
			NoiseSourceENRUncertValueLabel.ShowTerminator = true;
			NoiseSourceENRUncertValueLabel.Parameter = m_data.SafeGet<IDoubleParameter>(NameStrings.NoiseSourceENRUncert);
		}
        #endregion

        // This Function connects the KeyPress and GotFocus events to GUI controls.
        //
        // GotFocus is part of Control class.  This fires when a control gains input
        // focus (via programmatically or user keys) and highlights sub-panels based upon the
        // currently selected GUI parameter.
        private void ConnectEvents()
		{
            // Following connections are used to disable KeyPress event for text boxes except Tab key.
            ENRUncertaintyBox.KeyPress += new KeyPressEventHandler(IgnoreKeyStrokes);
            // The same handler is attached to every input text box; the combo box and the
            // read-only RSS box are left out.
            NoiseSourceMatchBox.KeyPress += new KeyPressEventHandler(IgnoreKeyStrokes);
            DUTNoiseFigureBox.KeyPress += new KeyPressEventHandler(IgnoreKeyStrokes);
            InstrNoiseFigureBox.KeyPress += new KeyPressEventHandler(IgnoreKeyStrokes);
            InstrNoiseFigureUncertaintyBox.KeyPress += new KeyPressEventHandler(IgnoreKeyStrokes);
            DUTGainBox.KeyPress += new KeyPressEventHandler(IgnoreKeyStrokes);
            InstrGainUncertaintyBox.KeyPress += new KeyPressEventHandler(IgnoreKeyStrokes);
            DUTInputMatchBox.KeyPress += new KeyPressEventHandler(IgnoreKeyStrokes);
            InstrInputMatchBox.KeyPress += new KeyPressEventHandler(IgnoreKeyStrokes);
            DUTOutputMatchBox.KeyPress += new KeyPressEventHandler(IgnoreKeyStrokes);

            // Following connections are used to enable the soft panel transition
            // whenever another GUI control is entered.
            NoiseSourceComboBox.GotFocus += new EventHandler(NoiseSourceComboBox_GotFocus);
            // Each text box gets its own handler, because each one selects a different panel info
            // type, page rule and softkey.
            ENRUncertaintyBox.GotFocus += new EventHandler(ENRUncertaintyBox_GotFocus);
            NoiseSourceMatchBox.GotFocus += new EventHandler(NoiseSourceMatchBox_GotFocus);
            DUTNoiseFigureBox.GotFocus += new EventHandler(DUTNoiseFigureBox_GotFocus);
            InstrNoiseFigureBox.GotFocus += new EventHandler(InstrNoiseFigureBox_GotFocus);
            InstrNoiseFigureUncertaintyBox.GotFocus += new EventHandler(InstrNoiseFigureUncertaintyBox_GotFocus);
            DUTGainBox.GotFocus += new EventHandler(DUTGainBox_GotFocus);
            InstrGainUncertaintyBox.GotFocus += new EventHandler(InstrGainUncertaintyBox_GotFocus);
            DUTInputMatchBox.GotFocus += new EventHandler(DUTInputMatchBox_GotFocus);
            InstrInputMatchBox.GotFocus += new EventHandler(InstrInputMatchBox_GotFocus);
            DUTOutputMatchBox.GotFocus += new EventHandler(DUTOutputMatchBox_GotFocus);
        }

        /// <summary>
        /// Public entry point that puts focus on the combo box, which is also where a forward Tab
        /// wraps to.
        /// </summary>
        public void FocusFirstControl()
		{
            // To make focus happy on Return (only) key presses.
			NoiseSourceComboBox.Focus();
		}

		// Do nothing when a keystroke is pressed when cursor in text box.
		private void IgnoreKeyStrokes(Object sender, KeyPressEventArgs e)
		{
			// Keys.Tab cast to char is the tab character, so Tab is the only key character that
			// still reaches the box; everything else is marked handled and never changes the text.
			if (e.KeyChar != (char)Keys.Tab) 
				e.Handled = true;
		}

		// Override this prevents the tabbing out of this control.
		protected override bool ProcessTabKey(bool forward)
		{
			// The base returns false when it finds no further control in the requested direction.
			// With this tab order that happens after the DUT output match box going forward, or
			// before the combo box going backward.
			bool didProcess = base.ProcessTabKey(forward);
			// Recorded after the base has moved focus, so on a normal Tab this is the newly active
			// control.
			currentControl = this.ActiveControl;
            // nothing to process (tab past end of list)
            // so force it to the next converter
			if (forward)
			{
				if (didProcess == false)
				{
					// Forward wrap: focus returns to the combo box, which has the lowest tab
					// index, and true is returned so the key does not leave this control.
					NoiseSourceComboBox.Focus();
					return true;	// we handled it.
				}
			}
			else // backwards
			{
				if (didProcess == false)
				{
                    // Backward wrap: the DUT output match box has the highest tab index among the
                    // focusable inputs (30, inside NFGroupBox), because the RSS box is not a tab
                    // stop.
                    DUTOutputMatchBox.Focus();
					return true;	// we handled it.
				}
			}
			// When the base moved focus itself, its own result is passed through.
			return didProcess;
		}

		// This method is fired when a GUI control gets input focus, and
		// prevents the new control from being left with a single character of data
		// to the throw away control to left of new control.
		//
		private void FocusChanged(Object sender, EventArgs e)
		{
			// Compares the exact runtime type, so a subclass of ParameterComboBox would take the
			// TextBox branch. Any other control is cast to TextBox, which holds for every control
			// currentControl is set to in the shown tab order.
			if( currentControl.GetType() == typeof(Agilent.SA.Application.Controls.ParameterComboBox) )
			{
				((ParameterComboBox) currentControl).SelectAll();
			}
			else //text box or date control
			{
				((TextBox) currentControl).SelectAll();
			}
		}

		#region // GotFocus event handlers

        /// <summary>
        /// The combo box only switches the context to the noise source panel info; unlike the text
        /// boxes, it sets no active function.
        /// </summary>
        private void NoiseSourceComboBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            // FocusChanged runs first, and only then is the panel context switched.
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorNoiseSourcePanelInfo)));
        }
        /// <summary>
        /// This and the noise source match handler use the user-defined panel info type; the later
        /// handlers use UncertaintyCalculatorPanelInfo.
        /// </summary>
        private void ENRUncertaintyBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            // The cast on the ActiveFunction line relies on this SetContext having made the
            // current information an UncertaintyCalculatorUserDefinedPanelInfo; a different type
            // there would make the cast throw.
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorUserDefinedPanelInfo)));
            // To activate the softkey if this control is the first time got the focus
            if ((parentView.PanelBase.GetCurrentInformation()).CurrentPage == 2)
            {
                (parentView.PanelBase.GetCurrentInformation()).NextPage();
            }
            (parentView.PanelBase.GetCurrentInformation()).ActiveFunction = ((UncertaintyCalculatorUserDefinedPanelInfo)(parentView.PanelBase.GetCurrentInformation())).ENRUncertaintyKey;
        }
        private void NoiseSourceMatchBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorUserDefinedPanelInfo)));
            // To activate the softkey if this control is the first time got the focus
            if ((parentView.PanelBase.GetCurrentInformation()).CurrentPage == 2)
            {
                (parentView.PanelBase.GetCurrentInformation()).NextPage();
            }
            (parentView.PanelBase.GetCurrentInformation()).ActiveFunction = ((UncertaintyCalculatorUserDefinedPanelInfo)(parentView.PanelBase.GetCurrentInformation())).NSMatchKey;
        }
        /// <summary>
        /// The five DUT and instrument noise figure and gain handlers page forward when the current
        /// page is 2. For example, if the panel shows page 2 when the DUT gain box gets focus,
        /// NextPage is called before DUTGainKey is made active.
        /// </summary>
        private void DUTNoiseFigureBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorPanelInfo)));
            // To activate the softkey if this control is the first time got the focus
            if ((parentView.PanelBase.GetCurrentInformation()).CurrentPage == 2)
            {
                (parentView.PanelBase.GetCurrentInformation()).NextPage();
            }
            (parentView.PanelBase.GetCurrentInformation()).ActiveFunction = ((UncertaintyCalculatorPanelInfo)(parentView.PanelBase.GetCurrentInformation())).DUTNoiseFigureKey;
        }
        private void InstrNoiseFigureBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorPanelInfo)));
            // To activate the softkey if this control is the first time got the focus
            if ((parentView.PanelBase.GetCurrentInformation()).CurrentPage == 2)
            {
                (parentView.PanelBase.GetCurrentInformation()).NextPage();
            }
            (parentView.PanelBase.GetCurrentInformation()).ActiveFunction = ((UncertaintyCalculatorPanelInfo)(parentView.PanelBase.GetCurrentInformation())).InstrNoiseFigureKey;
        }
        private void InstrNoiseFigureUncertaintyBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorPanelInfo)));
            // To activate the softkey if this control is the first time got the focus
            if ((parentView.PanelBase.GetCurrentInformation()).CurrentPage == 2)
            {
                (parentView.PanelBase.GetCurrentInformation()).NextPage();
            }
            (parentView.PanelBase.GetCurrentInformation()).ActiveFunction = ((UncertaintyCalculatorPanelInfo)(parentView.PanelBase.GetCurrentInformation())).InstrNoiseFigureUncertKey;
        }
        private void DUTGainBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorPanelInfo)));
            // To activate the softkey if this control is the first time got the focus
            if ((parentView.PanelBase.GetCurrentInformation()).CurrentPage == 2)
            {
                (parentView.PanelBase.GetCurrentInformation()).NextPage();
            }
            (parentView.PanelBase.GetCurrentInformation()).ActiveFunction = ((UncertaintyCalculatorPanelInfo)(parentView.PanelBase.GetCurrentInformation())).DUTGainKey;
        }
        private void InstrGainUncertaintyBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorPanelInfo)));
            // To activate the softkey if this control is the first time got the focus
            if ((parentView.PanelBase.GetCurrentInformation()).CurrentPage == 2)
            {
                (parentView.PanelBase.GetCurrentInformation()).NextPage();
            }
            (parentView.PanelBase.GetCurrentInformation()).ActiveFunction = ((UncertaintyCalculatorPanelInfo)(parentView.PanelBase.GetCurrentInformation())).InstrGainUncertKey;
        }
        /// <summary>
        /// The three match handlers test for page 1 instead of page 2 before calling NextPage, so
        /// these keys are reached from the other side of the page boundary.
        /// </summary>
        private void DUTInputMatchBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorPanelInfo)));
            // To activate the softkey if this control is the first time got the focus
            if ((parentView.PanelBase.GetCurrentInformation()).CurrentPage == 1)
            {
                (parentView.PanelBase.GetCurrentInformation()).NextPage();
            }
            (parentView.PanelBase.GetCurrentInformation()).ActiveFunction = ((UncertaintyCalculatorPanelInfo)(parentView.PanelBase.GetCurrentInformation())).DUTInputMatchKey;
        }
        private void InstrInputMatchBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorPanelInfo)));
            // To activate the softkey if this control is the first time got the focus
            if ((parentView.PanelBase.GetCurrentInformation()).CurrentPage == 1)
            {
                (parentView.PanelBase.GetCurrentInformation()).NextPage();
            }
            (parentView.PanelBase.GetCurrentInformation()).ActiveFunction = ((UncertaintyCalculatorPanelInfo)(parentView.PanelBase.GetCurrentInformation())).InstrInputMatchKey;
        }
        /// <summary>
        /// DUTOutputMatchBox is also the backward Tab wrap target, so this handler runs on that
        /// wrap as well.
        /// </summary>
        private void DUTOutputMatchBox_GotFocus(Object sender, EventArgs e)
        {
            // To deal with the other situation where the combo box is flashing,
            // unsticky lamp. Click on text box and can't change it.
            FocusChanged(sender, e);
            parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorPanelInfo)));
            // To activate the softkey if this control is the first time got the focus
            if ((parentView.PanelBase.GetCurrentInformation()).CurrentPage == 1)
            {
                (parentView.PanelBase.GetCurrentInformation()).NextPage();
            }
            (parentView.PanelBase.GetCurrentInformation()).ActiveFunction = ((UncertaintyCalculatorPanelInfo)(parentView.PanelBase.GetCurrentInformation())).DUTOutputMatchKey;
        }

        #endregion

		/// <summary>
		/// Releases the component container when disposing, then lets the base class release the
		/// rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout in four group boxes: noise source, DUT/instrument inputs, RSS result
		/// and contributors. Layout is suspended on each container while the controls are created
		/// and added, then resumed and performed at the end. Each SetChildIndex(x, 0) brings x to
		/// the front, so the last call leaves _border frontmost, followed by the asterisk label and
		/// then the group boxes in reverse order of those calls. TabIndex values here set the order
		/// that ProcessTabKey walks. ENRUncertaintyBox and NoiseSourceMatchBox start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			Asterisklabel = new Label();
			ContributorsGroupBox = new GroupBox();
			Minuslabel2 = new Label();
			F1G1label3 = new Label();
			F2label2 = new Label();
			F12label2 = new Label();
			NoiseSourceDUTMismatchLabel = new Label();
			NoiseSourceMXAMismatchLabel = new Label();
			MXAGainMeasUncertLabel = new Label();
			NoiseSourceENRUncertLabel = new Label();
			NoiseSourceDUTMismatchValueLabel = new ParameterLabel();
			F1label2 = new Label();
			NoiseSourceMXAMismatchValueLabel = new ParameterLabel();
			MXAGainMeasUncertValueLabel = new ParameterLabel();
			F1G1label2 = new Label();
			NoiseSourceENRUncertValueLabel = new ParameterLabel();
			F12label = new Label();
			F2minus1Label = new Label();
			F1label = new Label();
			F1G1label = new Label();
			F2Label = new Label();
			DUTGainBox = new ParameterTextBox();
			DUTGainLabel = new Label();
			DUTInputMatchBox = new ParameterTextBox();
			DUTlabel = new Label();
			DUTNoiseFigureBox = new ParameterTextBox();
			DUTNoiseFiguredBLabel = new Label();
			DUTOutputMatchBox = new ParameterTextBox();
			ENRUncertaintyBox = new ParameterTextBox();
			ENRUncertaintydBLabel = new Label();
			ENRUncertaintylabel = new Label();
			GainLabel = new Label();
			GainUncertaintyLabel = new Label();
			InputMatchLabel = new Label();
			InstrGainUncertaintyBox = new ParameterTextBox();
			InstrGainUncertaintydBLabel = new Label();
			InstrInputMatchBox = new ParameterTextBox();
			Instrlabel = new Label();
			InstrNoiseFigureBox = new ParameterTextBox();
			InstrNoiseFiguredBLabel = new Label();
			InstrNoiseFigureUncertaintyBox = new ParameterTextBox();
			InstrNoiseFigureUncertaintydBLabel = new Label();
			Matchlabel = new Label();
			NFGroupBox = new GroupBox();
			NoiseFigureUncertaintyLabel = new Label();
			NoiseFigureLabel = new Label();
			OutputMatchLabel = new Label();
			NoiseSourceComboBox = new ParameterComboBox();
			NoiseSourceGroupBox = new GroupBox();
			NoiseSourceModellabel = new Label();
			NoiseSourceMatchBox = new ParameterTextBox();
			RSSNoiseFigUncertaintyGroupBox = new GroupBox();
			RSSNoiseFigureUncertaintyBox = new ParameterTextBox();
			ContributorsGroupBox.SuspendLayout();
			NFGroupBox.SuspendLayout();
			NoiseSourceGroupBox.SuspendLayout();
			RSSNoiseFigUncertaintyGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _border
			// 
			_border.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			_border.Margin = new Padding(4, 5, 4, 5);
			_border.Size = new Size(855, 640);
			// 
			// Asterisklabel
			// 
			Asterisklabel.AutoSize = true;
			Asterisklabel.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			Asterisklabel.Location = new Point(104, 610);
			Asterisklabel.Margin = new Padding(4, 0, 4, 0);
			Asterisklabel.Name = "Asterisklabel";
			Asterisklabel.Size = new Size(511, 17);
			Asterisklabel.TabIndex = 53;
			Asterisklabel.Text = "* May be entered as Return Loss (-xx.x dB), VSWR or Refl Coefficient";
			// 
			// ContributorsGroupBox
			// 
			ContributorsGroupBox.Controls.Add(Minuslabel2);
			ContributorsGroupBox.Controls.Add(F1G1label3);
			ContributorsGroupBox.Controls.Add(F2label2);
			ContributorsGroupBox.Controls.Add(F12label2);
			ContributorsGroupBox.Controls.Add(NoiseSourceDUTMismatchLabel);
			ContributorsGroupBox.Controls.Add(NoiseSourceMXAMismatchLabel);
			ContributorsGroupBox.Controls.Add(MXAGainMeasUncertLabel);
			ContributorsGroupBox.Controls.Add(NoiseSourceENRUncertLabel);
			ContributorsGroupBox.Controls.Add(NoiseSourceDUTMismatchValueLabel);
			ContributorsGroupBox.Controls.Add(F1label2);
			ContributorsGroupBox.Controls.Add(NoiseSourceMXAMismatchValueLabel);
			ContributorsGroupBox.Controls.Add(MXAGainMeasUncertValueLabel);
			ContributorsGroupBox.Controls.Add(F1G1label2);
			ContributorsGroupBox.Controls.Add(NoiseSourceENRUncertValueLabel);
			ContributorsGroupBox.Controls.Add(F12label);
			ContributorsGroupBox.Controls.Add(F2minus1Label);
			ContributorsGroupBox.Controls.Add(F1label);
			ContributorsGroupBox.Controls.Add(F1G1label);
			ContributorsGroupBox.Controls.Add(F2Label);
			ContributorsGroupBox.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			ContributorsGroupBox.ForeColor = SystemColors.ControlText;
			ContributorsGroupBox.Location = new Point(315, 344);
			ContributorsGroupBox.Name = "ContributorsGroupBox";
			ContributorsGroupBox.Size = new Size(531, 263);
			ContributorsGroupBox.TabIndex = 33;
			ContributorsGroupBox.TabStop = false;
			ContributorsGroupBox.Text = "Contributors";
			// 
			// Minuslabel2
			// 
			Minuslabel2.AutoSize = true;
			Minuslabel2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			Minuslabel2.ForeColor = SystemColors.ControlText;
			Minuslabel2.Location = new Point(61, 221);
			Minuslabel2.Margin = new Padding(4, 0, 4, 0);
			Minuslabel2.Name = "Minuslabel2";
			Minuslabel2.Size = new Size(15, 20);
			Minuslabel2.TabIndex = 48;
			Minuslabel2.Text = "-";
			// 
			// F1G1label3
			// 
			F1G1label3.AutoSize = true;
			F1G1label3.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			F1G1label3.ForeColor = SystemColors.ControlText;
			F1G1label3.Location = new Point(74, 235);
			F1G1label3.Margin = new Padding(4, 0, 4, 0);
			F1G1label3.Name = "F1G1label3";
			F1G1label3.Size = new Size(59, 20);
			F1G1label3.TabIndex = 50;
			F1G1label3.Text = " F1G1";
			// 
			// F2label2
			// 
			F2label2.AutoSize = true;
			F2label2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
			F2label2.ForeColor = SystemColors.ControlText;
			F2label2.Location = new Point(72, 214);
			F2label2.Margin = new Padding(4, 0, 4, 0);
			F2label2.Name = "F2label2";
			F2label2.Size = new Size(65, 20);
			F2label2.TabIndex = 49;
			F2label2.Text = "   F2    ";
			// 
			// F12label2
			// 
			F12label2.AutoSize = true;
			F12label2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
			F12label2.ForeColor = SystemColors.ControlText;
			F12label2.Location = new Point(4, 214);
			F12label2.Margin = new Padding(4, 0, 4, 0);
			F12label2.Name = "F12label2";
			F12label2.Size = new Size(60, 20);
			F12label2.TabIndex = 46;
			F12label2.Text = "  F12  ";
			// 
			// NoiseSourceDUTMismatchLabel
			// 
			NoiseSourceDUTMismatchLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			NoiseSourceDUTMismatchLabel.ForeColor = SystemColors.ControlText;
			NoiseSourceDUTMismatchLabel.Location = new Point(137, 26);
			NoiseSourceDUTMismatchLabel.Margin = new Padding(4, 0, 4, 0);
			NoiseSourceDUTMismatchLabel.Name = "NoiseSourceDUTMismatchLabel";
			NoiseSourceDUTMismatchLabel.Size = new Size(276, 42);
			NoiseSourceDUTMismatchLabel.TabIndex = 36;
			NoiseSourceDUTMismatchLabel.Text = "Noise Source -> DUT Mismatch SA Noise Figure Meas Uncert";
			// 
			// NoiseSourceMXAMismatchLabel
			// 
			NoiseSourceMXAMismatchLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			NoiseSourceMXAMismatchLabel.ForeColor = SystemColors.ControlText;
			NoiseSourceMXAMismatchLabel.Location = new Point(137, 78);
			NoiseSourceMXAMismatchLabel.Margin = new Padding(4, 0, 4, 0);
			NoiseSourceMXAMismatchLabel.Name = "NoiseSourceMXAMismatchLabel";
			NoiseSourceMXAMismatchLabel.Size = new Size(276, 42);
			NoiseSourceMXAMismatchLabel.TabIndex = 40;
			NoiseSourceMXAMismatchLabel.Text = "Noise Source -> SA Mismatch SA Noise Figure Meas Uncert";
			// 
			// MXAGainMeasUncertLabel
			// 
			MXAGainMeasUncertLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			MXAGainMeasUncertLabel.ForeColor = SystemColors.ControlText;
			MXAGainMeasUncertLabel.Location = new Point(137, 130);
			MXAGainMeasUncertLabel.Margin = new Padding(4, 0, 4, 0);
			MXAGainMeasUncertLabel.Name = "MXAGainMeasUncertLabel";
			MXAGainMeasUncertLabel.Size = new Size(276, 85);
			MXAGainMeasUncertLabel.TabIndex = 44;
			MXAGainMeasUncertLabel.Text = "Noise Source -> DUT Mismatch Noise Source -> SA Mismatch DUT -> SA Mismatch SA\nGain Meas Uncert";
			// 
			// NoiseSourceENRUncertLabel
			// 
			NoiseSourceENRUncertLabel.AutoSize = true;
			NoiseSourceENRUncertLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			NoiseSourceENRUncertLabel.ForeColor = SystemColors.ControlText;
			NoiseSourceENRUncertLabel.Location = new Point(137, 225);
			NoiseSourceENRUncertLabel.Margin = new Padding(4, 0, 4, 0);
			NoiseSourceENRUncertLabel.Name = "NoiseSourceENRUncertLabel";
			NoiseSourceENRUncertLabel.Size = new Size(217, 20);
			NoiseSourceENRUncertLabel.TabIndex = 51;
			NoiseSourceENRUncertLabel.Text = "Noise Source ENR Uncert";
			// 
			// NoiseSourceDUTMismatchValueLabel
			// 
			NoiseSourceDUTMismatchValueLabel.AutoSize = true;
			NoiseSourceDUTMismatchValueLabel.CustomFormat = "{0:F2}";
			NoiseSourceDUTMismatchValueLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			NoiseSourceDUTMismatchValueLabel.ForeColor = SystemColors.ControlText;
			NoiseSourceDUTMismatchValueLabel.Location = new Point(425, 35);
			NoiseSourceDUTMismatchValueLabel.Margin = new Padding(4, 0, 4, 0);
			NoiseSourceDUTMismatchValueLabel.Name = "NoiseSourceDUTMismatchValueLabel";
			NoiseSourceDUTMismatchValueLabel.NumberDecimalPlaces = 4;
			NoiseSourceDUTMismatchValueLabel.Parameter = null;
			NoiseSourceDUTMismatchValueLabel.ShowEngineeringFormat = false;
			NoiseSourceDUTMismatchValueLabel.ShowTerminator = true;
			NoiseSourceDUTMismatchValueLabel.Size = new Size(71, 24);
			NoiseSourceDUTMismatchValueLabel.TabIndex = 37;
			NoiseSourceDUTMismatchValueLabel.Terminator = "dB";
			NoiseSourceDUTMismatchValueLabel.Text = "0.1336";
			NoiseSourceDUTMismatchValueLabel.UseCustomFormat = false;
			// 
			// F1label2
			// 
			F1label2.AutoSize = true;
			F1label2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			F1label2.ForeColor = SystemColors.ControlText;
			F1label2.Location = new Point(18, 235);
			F1label2.Margin = new Padding(4, 0, 4, 0);
			F1label2.Name = "F1label2";
			F1label2.Size = new Size(35, 20);
			F1label2.TabIndex = 47;
			F1label2.Text = " F1";
			// 
			// NoiseSourceMXAMismatchValueLabel
			// 
			NoiseSourceMXAMismatchValueLabel.AutoSize = true;
			NoiseSourceMXAMismatchValueLabel.CustomFormat = "{0:F2}";
			NoiseSourceMXAMismatchValueLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			NoiseSourceMXAMismatchValueLabel.ForeColor = SystemColors.ControlText;
			NoiseSourceMXAMismatchValueLabel.Location = new Point(425, 87);
			NoiseSourceMXAMismatchValueLabel.Margin = new Padding(4, 0, 4, 0);
			NoiseSourceMXAMismatchValueLabel.Name = "NoiseSourceMXAMismatchValueLabel";
			NoiseSourceMXAMismatchValueLabel.NumberDecimalPlaces = 4;
			NoiseSourceMXAMismatchValueLabel.Parameter = null;
			NoiseSourceMXAMismatchValueLabel.ShowEngineeringFormat = false;
			NoiseSourceMXAMismatchValueLabel.ShowTerminator = true;
			NoiseSourceMXAMismatchValueLabel.Size = new Size(71, 24);
			NoiseSourceMXAMismatchValueLabel.TabIndex = 41;
			NoiseSourceMXAMismatchValueLabel.Terminator = "dB";
			NoiseSourceMXAMismatchValueLabel.Text = "0.0030";
			NoiseSourceMXAMismatchValueLabel.UseCustomFormat = false;
			// 
			// MXAGainMeasUncertValueLabel
			// 
			MXAGainMeasUncertValueLabel.AutoSize = true;
			MXAGainMeasUncertValueLabel.CustomFormat = "{0:F2}";
			MXAGainMeasUncertValueLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			MXAGainMeasUncertValueLabel.ForeColor = SystemColors.ControlText;
			MXAGainMeasUncertValueLabel.Location = new Point(425, 160);
			MXAGainMeasUncertValueLabel.Margin = new Padding(4, 0, 4, 0);
			MXAGainMeasUncertValueLabel.Name = "MXAGainMeasUncertValueLabel";
			MXAGainMeasUncertValueLabel.NumberDecimalPlaces = 4;
			MXAGainMeasUncertValueLabel.Parameter = null;
			MXAGainMeasUncertValueLabel.ShowEngineeringFormat = false;
			MXAGainMeasUncertValueLabel.ShowTerminator = true;
			MXAGainMeasUncertValueLabel.Size = new Size(71, 24);
			MXAGainMeasUncertValueLabel.TabIndex = 45;
			MXAGainMeasUncertValueLabel.Terminator = "dB";
			MXAGainMeasUncertValueLabel.Text = "0.0071";
			MXAGainMeasUncertValueLabel.UseCustomFormat = false;
			// 
			// F1G1label2
			// 
			F1G1label2.AutoSize = true;
			F1G1label2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			F1G1label2.ForeColor = SystemColors.ControlText;
			F1G1label2.Location = new Point(32, 172);
			F1G1label2.Margin = new Padding(4, 0, 4, 0);
			F1G1label2.Name = "F1G1label2";
			F1G1label2.Size = new Size(59, 20);
			F1G1label2.TabIndex = 43;
			F1G1label2.Text = " F1G1";
			// 
			// NoiseSourceENRUncertValueLabel
			// 
			NoiseSourceENRUncertValueLabel.AutoSize = true;
			NoiseSourceENRUncertValueLabel.CustomFormat = "{0:F2}";
			NoiseSourceENRUncertValueLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			NoiseSourceENRUncertValueLabel.ForeColor = SystemColors.ControlText;
			NoiseSourceENRUncertValueLabel.Location = new Point(425, 223);
			NoiseSourceENRUncertValueLabel.Margin = new Padding(4, 0, 4, 0);
			NoiseSourceENRUncertValueLabel.Name = "NoiseSourceENRUncertValueLabel";
			NoiseSourceENRUncertValueLabel.NumberDecimalPlaces = 4;
			NoiseSourceENRUncertValueLabel.Parameter = null;
			NoiseSourceENRUncertValueLabel.ShowEngineeringFormat = false;
			NoiseSourceENRUncertValueLabel.ShowTerminator = true;
			NoiseSourceENRUncertValueLabel.Size = new Size(71, 24);
			NoiseSourceENRUncertValueLabel.TabIndex = 52;
			NoiseSourceENRUncertValueLabel.Terminator = "dB";
			NoiseSourceENRUncertValueLabel.Text = "0.1990";
			NoiseSourceENRUncertValueLabel.UseCustomFormat = false;
			// 
			// F12label
			// 
			F12label.AutoSize = true;
			F12label.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
			F12label.ForeColor = SystemColors.ControlText;
			F12label.Location = new Point(33, 28);
			F12label.Margin = new Padding(4, 0, 4, 0);
			F12label.Name = "F12label";
			F12label.Size = new Size(60, 20);
			F12label.TabIndex = 34;
			F12label.Text = "  F12  ";
			// 
			// F2minus1Label
			// 
			F2minus1Label.AutoSize = true;
			F2minus1Label.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
			F2minus1Label.ForeColor = SystemColors.ControlText;
			F2minus1Label.Location = new Point(30, 151);
			F2minus1Label.Margin = new Padding(4, 0, 4, 0);
			F2minus1Label.Name = "F2minus1Label";
			F2minus1Label.Size = new Size(66, 20);
			F2minus1Label.TabIndex = 42;
			F2minus1Label.Text = "  F2-1  ";
			// 
			// F1label
			// 
			F1label.AutoSize = true;
			F1label.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			F1label.ForeColor = SystemColors.ControlText;
			F1label.Location = new Point(43, 49);
			F1label.Margin = new Padding(4, 0, 4, 0);
			F1label.Name = "F1label";
			F1label.Size = new Size(35, 20);
			F1label.TabIndex = 35;
			F1label.Text = " F1";
			// 
			// F1G1label
			// 
			F1G1label.AutoSize = true;
			F1G1label.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			F1G1label.ForeColor = SystemColors.ControlText;
			F1G1label.Location = new Point(32, 100);
			F1G1label.Margin = new Padding(4, 0, 4, 0);
			F1G1label.Name = "F1G1label";
			F1G1label.Size = new Size(59, 20);
			F1G1label.TabIndex = 39;
			F1G1label.Text = " F1G1";
			// 
			// F2Label
			// 
			F2Label.AutoSize = true;
			F2Label.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
			F2Label.ForeColor = SystemColors.ControlText;
			F2Label.Location = new Point(31, 79);
			F2Label.Margin = new Padding(4, 0, 4, 0);
			F2Label.Name = "F2Label";
			F2Label.Size = new Size(65, 20);
			F2Label.TabIndex = 38;
			F2Label.Text = "   F2    ";
			// 
			// DUTGainBox
			// 
			DUTGainBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			DUTGainBox.Location = new Point(350, 112);
			DUTGainBox.Name = "DUTGainBox";
			DUTGainBox.NumberDecimalPlaces = 2;
			DUTGainBox.Parameter = null;
			DUTGainBox.ShowTerminator = false;
			DUTGainBox.Size = new Size(150, 26);
			DUTGainBox.TabIndex = 21;
			DUTGainBox.Text = "20.00";
			// 
			// DUTGainLabel
			// 
			DUTGainLabel.AutoSize = true;
			DUTGainLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			DUTGainLabel.Location = new Point(507, 115);
			DUTGainLabel.Margin = new Padding(4, 0, 4, 0);
			DUTGainLabel.Name = "DUTGainLabel";
			DUTGainLabel.Size = new Size(31, 20);
			DUTGainLabel.TabIndex = 22;
			DUTGainLabel.Text = "dB";
			// 
			// DUTInputMatchBox
			// 
			DUTInputMatchBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			DUTInputMatchBox.Location = new Point(350, 182);
			DUTInputMatchBox.Name = "DUTInputMatchBox";
			DUTInputMatchBox.NumberDecimalPlaces = 5;
			DUTInputMatchBox.Parameter = null;
			DUTInputMatchBox.ShowTerminator = false;
			DUTInputMatchBox.Size = new Size(150, 26);
			DUTInputMatchBox.TabIndex = 27;
			DUTInputMatchBox.Text = "1.50000";
			// 
			// DUTlabel
			// 
			DUTlabel.AutoSize = true;
			DUTlabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			DUTlabel.Location = new Point(350, 14);
			DUTlabel.Margin = new Padding(4, 0, 4, 0);
			DUTlabel.Name = "DUTlabel";
			DUTlabel.Size = new Size(51, 24);
			DUTlabel.TabIndex = 10;
			DUTlabel.Text = "DUT";
			// 
			// DUTNoiseFigureBox
			// 
			DUTNoiseFigureBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			DUTNoiseFigureBox.Location = new Point(350, 42);
			DUTNoiseFigureBox.Name = "DUTNoiseFigureBox";
			DUTNoiseFigureBox.NumberDecimalPlaces = 2;
			DUTNoiseFigureBox.Parameter = null;
			DUTNoiseFigureBox.ShowTerminator = false;
			DUTNoiseFigureBox.Size = new Size(150, 26);
			DUTNoiseFigureBox.TabIndex = 13;
			DUTNoiseFigureBox.Text = "3.00";
			// 
			// DUTNoiseFiguredBLabel
			// 
			DUTNoiseFiguredBLabel.AutoSize = true;
			DUTNoiseFiguredBLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			DUTNoiseFiguredBLabel.Location = new Point(507, 45);
			DUTNoiseFiguredBLabel.Margin = new Padding(4, 0, 4, 0);
			DUTNoiseFiguredBLabel.Name = "DUTNoiseFiguredBLabel";
			DUTNoiseFiguredBLabel.Size = new Size(31, 20);
			DUTNoiseFiguredBLabel.TabIndex = 14;
			DUTNoiseFiguredBLabel.Text = "dB";
			// 
			// DUTOutputMatchBox
			// 
			DUTOutputMatchBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			DUTOutputMatchBox.Location = new Point(350, 217);
			DUTOutputMatchBox.Name = "DUTOutputMatchBox";
			DUTOutputMatchBox.NumberDecimalPlaces = 5;
			DUTOutputMatchBox.Parameter = null;
			DUTOutputMatchBox.ShowTerminator = false;
			DUTOutputMatchBox.Size = new Size(150, 26);
			DUTOutputMatchBox.TabIndex = 30;
			DUTOutputMatchBox.Text = "0.24000";
			// 
			// ENRUncertaintyBox
			// 
			ENRUncertaintyBox.Enabled = false;
			ENRUncertaintyBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			ENRUncertaintyBox.ForeColor = SystemColors.ControlText;
			ENRUncertaintyBox.Location = new Point(510, 30);
			ENRUncertaintyBox.Margin = new Padding(4, 5, 4, 5);
			ENRUncertaintyBox.Name = "ENRUncertaintyBox";
			ENRUncertaintyBox.NumberDecimalPlaces = 2;
			ENRUncertaintyBox.Parameter = null;
			ENRUncertaintyBox.ShowTerminator = false;
			ENRUncertaintyBox.Size = new Size(100, 26);
			ENRUncertaintyBox.TabIndex = 5;
			ENRUncertaintyBox.Text = "0.20";
			// 
			// ENRUncertaintydBLabel
			// 
			ENRUncertaintydBLabel.AutoSize = true;
			ENRUncertaintydBLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			ENRUncertaintydBLabel.Location = new Point(608, 33);
			ENRUncertaintydBLabel.Margin = new Padding(4, 0, 4, 0);
			ENRUncertaintydBLabel.Name = "ENRUncertaintydBLabel";
			ENRUncertaintydBLabel.Size = new Size(31, 20);
			ENRUncertaintydBLabel.TabIndex = 17;
			ENRUncertaintydBLabel.Text = "dB";
			// 
			// ENRUncertaintylabel
			// 
			ENRUncertaintylabel.AutoSize = true;
			ENRUncertaintylabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			ENRUncertaintylabel.ForeColor = SystemColors.ControlText;
			ENRUncertaintylabel.Location = new Point(359, 33);
			ENRUncertaintylabel.Margin = new Padding(4, 0, 4, 0);
			ENRUncertaintylabel.Name = "ENRUncertaintylabel";
			ENRUncertaintylabel.Size = new Size(148, 20);
			ENRUncertaintylabel.TabIndex = 4;
			ENRUncertaintylabel.Text = "ENR Uncertainty:";
			// 
			// GainLabel
			// 
			GainLabel.AutoSize = true;
			GainLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			GainLabel.Location = new Point(44, 113);
			GainLabel.Margin = new Padding(4, 0, 4, 0);
			GainLabel.Name = "GainLabel";
			GainLabel.Size = new Size(59, 24);
			GainLabel.TabIndex = 20;
			GainLabel.Text = "Gain:";
			// 
			// GainUncertaintyLabel
			// 
			GainUncertaintyLabel.AutoSize = true;
			GainUncertaintyLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			GainUncertaintyLabel.Location = new Point(44, 148);
			GainUncertaintyLabel.Margin = new Padding(4, 0, 4, 0);
			GainUncertaintyLabel.Name = "GainUncertaintyLabel";
			GainUncertaintyLabel.Size = new Size(169, 24);
			GainUncertaintyLabel.TabIndex = 23;
			GainUncertaintyLabel.Text = "Gain Uncertainty:";
			// 
			// InputMatchLabel
			// 
			InputMatchLabel.AutoSize = true;
			InputMatchLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			InputMatchLabel.Location = new Point(44, 183);
			InputMatchLabel.Margin = new Padding(4, 0, 4, 0);
			InputMatchLabel.Name = "InputMatchLabel";
			InputMatchLabel.Size = new Size(132, 24);
			InputMatchLabel.TabIndex = 26;
			InputMatchLabel.Text = "Input Match*:";
			// 
			// InstrGainUncertaintyBox
			// 
			InstrGainUncertaintyBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			InstrGainUncertaintyBox.Location = new Point(620, 147);
			InstrGainUncertaintyBox.Name = "InstrGainUncertaintyBox";
			InstrGainUncertaintyBox.NumberDecimalPlaces = 2;
			InstrGainUncertaintyBox.Parameter = null;
			InstrGainUncertaintyBox.ShowTerminator = false;
			InstrGainUncertaintyBox.Size = new Size(150, 26);
			InstrGainUncertaintyBox.TabIndex = 24;
			InstrGainUncertaintyBox.Text = "0.15";
			// 
			// InstrGainUncertaintydBLabel
			// 
			InstrGainUncertaintydBLabel.AutoSize = true;
			InstrGainUncertaintydBLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			InstrGainUncertaintydBLabel.Location = new Point(779, 150);
			InstrGainUncertaintydBLabel.Margin = new Padding(4, 0, 4, 0);
			InstrGainUncertaintydBLabel.Name = "InstrGainUncertaintydBLabel";
			InstrGainUncertaintydBLabel.Size = new Size(31, 20);
			InstrGainUncertaintydBLabel.TabIndex = 25;
			InstrGainUncertaintydBLabel.Text = "dB";
			// 
			// InstrInputMatchBox
			// 
			InstrInputMatchBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			InstrInputMatchBox.Location = new Point(620, 182);
			InstrInputMatchBox.Name = "InstrInputMatchBox";
			InstrInputMatchBox.NumberDecimalPlaces = 5;
			InstrInputMatchBox.Parameter = null;
			InstrInputMatchBox.ShowTerminator = false;
			InstrInputMatchBox.Size = new Size(150, 26);
			InstrInputMatchBox.TabIndex = 28;
			InstrInputMatchBox.Text = "1.60000";
			// 
			// Instrlabel
			// 
			Instrlabel.AutoSize = true;
			Instrlabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			Instrlabel.Location = new Point(620, 14);
			Instrlabel.Margin = new Padding(4, 0, 4, 0);
			Instrlabel.Name = "Instrlabel";
			Instrlabel.Size = new Size(107, 24);
			Instrlabel.TabIndex = 11;
			Instrlabel.Text = "Instrument";
			// 
			// InstrNoiseFigureBox
			// 
			InstrNoiseFigureBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			InstrNoiseFigureBox.Location = new Point(620, 42);
			InstrNoiseFigureBox.Name = "InstrNoiseFigureBox";
			InstrNoiseFigureBox.NumberDecimalPlaces = 2;
			InstrNoiseFigureBox.Parameter = null;
			InstrNoiseFigureBox.ShowTerminator = false;
			InstrNoiseFigureBox.Size = new Size(150, 26);
			InstrNoiseFigureBox.TabIndex = 15;
			InstrNoiseFigureBox.Text = "9.00";
			// 
			// InstrNoiseFiguredBLabel
			// 
			InstrNoiseFiguredBLabel.AutoSize = true;
			InstrNoiseFiguredBLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			InstrNoiseFiguredBLabel.Location = new Point(779, 45);
			InstrNoiseFiguredBLabel.Margin = new Padding(4, 0, 4, 0);
			InstrNoiseFiguredBLabel.Name = "InstrNoiseFiguredBLabel";
			InstrNoiseFiguredBLabel.Size = new Size(31, 20);
			InstrNoiseFiguredBLabel.TabIndex = 16;
			InstrNoiseFiguredBLabel.Text = "dB";
			// 
			// InstrNoiseFigureUncertaintyBox
			// 
			InstrNoiseFigureUncertaintyBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			InstrNoiseFigureUncertaintyBox.Location = new Point(620, 77);
			InstrNoiseFigureUncertaintyBox.Name = "InstrNoiseFigureUncertaintyBox";
			InstrNoiseFigureUncertaintyBox.NumberDecimalPlaces = 3;
			InstrNoiseFigureUncertaintyBox.Parameter = null;
			InstrNoiseFigureUncertaintyBox.ShowTerminator = false;
			InstrNoiseFigureUncertaintyBox.Size = new Size(150, 26);
			InstrNoiseFigureUncertaintyBox.TabIndex = 18;
			InstrNoiseFigureUncertaintyBox.Text = "0.05";
			// 
			// InstrNoiseFigureUncertaintydBLabel
			// 
			InstrNoiseFigureUncertaintydBLabel.AutoSize = true;
			InstrNoiseFigureUncertaintydBLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			InstrNoiseFigureUncertaintydBLabel.Location = new Point(780, 80);
			InstrNoiseFigureUncertaintydBLabel.Margin = new Padding(4, 0, 4, 0);
			InstrNoiseFigureUncertaintydBLabel.Name = "InstrNoiseFigureUncertaintydBLabel";
			InstrNoiseFigureUncertaintydBLabel.Size = new Size(31, 20);
			InstrNoiseFigureUncertaintydBLabel.TabIndex = 19;
			InstrNoiseFigureUncertaintydBLabel.Text = "dB";
			// 
			// Matchlabel
			// 
			Matchlabel.AutoSize = true;
			Matchlabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			Matchlabel.ForeColor = SystemColors.ControlText;
			Matchlabel.Location = new Point(674, 33);
			Matchlabel.Margin = new Padding(4, 0, 4, 0);
			Matchlabel.Name = "Matchlabel";
			Matchlabel.Size = new Size(70, 20);
			Matchlabel.TabIndex = 7;
			Matchlabel.Text = "Match*:";
			// 
			// NFGroupBox
			// 
			NFGroupBox.Controls.Add(DUTNoiseFiguredBLabel);
			NFGroupBox.Controls.Add(InstrNoiseFiguredBLabel);
			NFGroupBox.Controls.Add(InstrNoiseFigureUncertaintydBLabel);
			NFGroupBox.Controls.Add(Instrlabel);
			NFGroupBox.Controls.Add(DUTGainLabel);
			NFGroupBox.Controls.Add(DUTlabel);
			NFGroupBox.Controls.Add(InstrGainUncertaintydBLabel);
			NFGroupBox.Controls.Add(InstrNoiseFigureBox);
			NFGroupBox.Controls.Add(DUTNoiseFigureBox);
			NFGroupBox.Controls.Add(InstrNoiseFigureUncertaintyBox);
			NFGroupBox.Controls.Add(DUTGainBox);
			NFGroupBox.Controls.Add(InstrGainUncertaintyBox);
			NFGroupBox.Controls.Add(DUTInputMatchBox);
			NFGroupBox.Controls.Add(InstrInputMatchBox);
			NFGroupBox.Controls.Add(DUTOutputMatchBox);
			NFGroupBox.Controls.Add(NoiseFigureUncertaintyLabel);
			NFGroupBox.Controls.Add(NoiseFigureLabel);
			NFGroupBox.Controls.Add(GainLabel);
			NFGroupBox.Controls.Add(GainUncertaintyLabel);
			NFGroupBox.Controls.Add(InputMatchLabel);
			NFGroupBox.Controls.Add(OutputMatchLabel);
			NFGroupBox.Location = new Point(8, 86);
			NFGroupBox.Name = "NFGroupBox";
			NFGroupBox.Size = new Size(838, 252);
			NFGroupBox.TabIndex = 9;
			NFGroupBox.TabStop = false;
			// 
			// NoiseFigureUncertaintyLabel
			// 
			NoiseFigureUncertaintyLabel.AutoSize = true;
			NoiseFigureUncertaintyLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			NoiseFigureUncertaintyLabel.Location = new Point(44, 78);
			NoiseFigureUncertaintyLabel.Margin = new Padding(4, 0, 4, 0);
			NoiseFigureUncertaintyLabel.Name = "NoiseFigureUncertaintyLabel";
			NoiseFigureUncertaintyLabel.Size = new Size(247, 24);
			NoiseFigureUncertaintyLabel.TabIndex = 17;
			NoiseFigureUncertaintyLabel.Text = "Noise Figure Uncertainty:";
			// 
			// NoiseFigureLabel
			// 
			NoiseFigureLabel.AutoSize = true;
			NoiseFigureLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			NoiseFigureLabel.Location = new Point(44, 43);
			NoiseFigureLabel.Margin = new Padding(4, 0, 4, 0);
			NoiseFigureLabel.Name = "NoiseFigureLabel";
			NoiseFigureLabel.Size = new Size(137, 24);
			NoiseFigureLabel.TabIndex = 12;
			NoiseFigureLabel.Text = "Noise Figure:";
			// 
			// OutputMatchLabel
			// 
			OutputMatchLabel.AutoSize = true;
			OutputMatchLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			OutputMatchLabel.Location = new Point(44, 218);
			OutputMatchLabel.Margin = new Padding(4, 0, 4, 0);
			OutputMatchLabel.Name = "OutputMatchLabel";
			OutputMatchLabel.Size = new Size(148, 24);
			OutputMatchLabel.TabIndex = 29;
			OutputMatchLabel.Text = "Output Match*:";
			// 
			// NoiseSourceComboBox
			// 
			NoiseSourceComboBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			NoiseSourceComboBox.ForeColor = SystemColors.ControlText;
			NoiseSourceComboBox.FormattingEnabled = true;
			NoiseSourceComboBox.Location = new Point(186, 29);
			NoiseSourceComboBox.Name = "NoiseSourceComboBox";
			NoiseSourceComboBox.Parameter = null;
			NoiseSourceComboBox.Size = new Size(147, 28);
			NoiseSourceComboBox.TabIndex = 3;
			// 
			// NoiseSourceGroupBox
			// 
			NoiseSourceGroupBox.Controls.Add(ENRUncertaintydBLabel);
			NoiseSourceGroupBox.Controls.Add(NoiseSourceModellabel);
			NoiseSourceGroupBox.Controls.Add(NoiseSourceComboBox);
			NoiseSourceGroupBox.Controls.Add(ENRUncertaintyBox);
			NoiseSourceGroupBox.Controls.Add(ENRUncertaintylabel);
			NoiseSourceGroupBox.Controls.Add(Matchlabel);
			NoiseSourceGroupBox.Controls.Add(NoiseSourceMatchBox);
			NoiseSourceGroupBox.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			NoiseSourceGroupBox.ForeColor = SystemColors.ControlText;
			NoiseSourceGroupBox.Location = new Point(8, 8);
			NoiseSourceGroupBox.Name = "NoiseSourceGroupBox";
			NoiseSourceGroupBox.Size = new Size(838, 72);
			NoiseSourceGroupBox.TabIndex = 1;
			NoiseSourceGroupBox.TabStop = false;
			NoiseSourceGroupBox.Text = "Noise Source";
			// 
			// NoiseSourceModellabel
			// 
			NoiseSourceModellabel.AutoSize = true;
			NoiseSourceModellabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			NoiseSourceModellabel.ForeColor = SystemColors.ControlText;
			NoiseSourceModellabel.Location = new Point(7, 33);
			NoiseSourceModellabel.Margin = new Padding(4, 0, 4, 0);
			NoiseSourceModellabel.Name = "NoiseSourceModellabel";
			NoiseSourceModellabel.Size = new Size(174, 20);
			NoiseSourceModellabel.TabIndex = 2;
			NoiseSourceModellabel.Text = "Noise Source Model:";
			// 
			// NoiseSourceMatchBox
			// 
			NoiseSourceMatchBox.Enabled = false;
			NoiseSourceMatchBox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			NoiseSourceMatchBox.ForeColor = SystemColors.ControlText;
			NoiseSourceMatchBox.Location = new Point(745, 30);
			NoiseSourceMatchBox.Margin = new Padding(4, 5, 4, 5);
			NoiseSourceMatchBox.Name = "NoiseSourceMatchBox";
			NoiseSourceMatchBox.NumberDecimalPlaces = 5;
			NoiseSourceMatchBox.Parameter = null;
			NoiseSourceMatchBox.ShowTerminator = false;
			NoiseSourceMatchBox.Size = new Size(70, 26);
			NoiseSourceMatchBox.TabIndex = 8;
			NoiseSourceMatchBox.Text = "1.15000";
			// 
			// RSSNoiseFigUncertaintyGroupBox
			// 
			RSSNoiseFigUncertaintyGroupBox.Controls.Add(RSSNoiseFigureUncertaintyBox);
			RSSNoiseFigUncertaintyGroupBox.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			RSSNoiseFigUncertaintyGroupBox.ForeColor = SystemColors.ControlText;
			RSSNoiseFigUncertaintyGroupBox.Location = new Point(8, 344);
			RSSNoiseFigUncertaintyGroupBox.Name = "RSSNoiseFigUncertaintyGroupBox";
			RSSNoiseFigUncertaintyGroupBox.Size = new Size(303, 263);
			RSSNoiseFigUncertaintyGroupBox.TabIndex = 31;
			RSSNoiseFigUncertaintyGroupBox.TabStop = false;
			RSSNoiseFigUncertaintyGroupBox.Text = "RSS Noise Figure Uncertainty";
			// 
			// RSSNoiseFigureUncertaintyBox
			// 
			RSSNoiseFigureUncertaintyBox.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
			RSSNoiseFigureUncertaintyBox.ForeColor = SystemColors.ControlText;
			RSSNoiseFigureUncertaintyBox.Location = new Point(93, 41);
			RSSNoiseFigureUncertaintyBox.Margin = new Padding(4, 5, 4, 5);
			RSSNoiseFigureUncertaintyBox.Name = "RSSNoiseFigureUncertaintyBox";
			RSSNoiseFigureUncertaintyBox.NumberDecimalPlaces = 2;
			RSSNoiseFigureUncertaintyBox.Parameter = null;
			RSSNoiseFigureUncertaintyBox.ReadOnly = true;
			RSSNoiseFigureUncertaintyBox.ShowTerminator = true;
			RSSNoiseFigureUncertaintyBox.Size = new Size(150, 29);
			RSSNoiseFigureUncertaintyBox.TabIndex = 32;
			RSSNoiseFigureUncertaintyBox.TabStop = false;
			RSSNoiseFigureUncertaintyBox.Text = "0.20 dB";
			// 
			// UncertaintyCalculatorControl
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.AutoSize = true;
			this.Controls.Add(Asterisklabel);
			this.Controls.Add(NoiseSourceGroupBox);
			this.Controls.Add(RSSNoiseFigUncertaintyGroupBox);
			this.Controls.Add(NFGroupBox);
			this.Controls.Add(ContributorsGroupBox);
			this.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new Padding(4, 5, 4, 5);
			this.Name = "UncertaintyCalculatorControl";
			this.Size = new Size(855, 640);
			this.Controls.SetChildIndex(ContributorsGroupBox, 0);
			this.Controls.SetChildIndex(NFGroupBox, 0);
			this.Controls.SetChildIndex(RSSNoiseFigUncertaintyGroupBox, 0);
			this.Controls.SetChildIndex(NoiseSourceGroupBox, 0);
			this.Controls.SetChildIndex(Asterisklabel, 0);
			this.Controls.SetChildIndex(_border, 0);
			ContributorsGroupBox.ResumeLayout(false);
			ContributorsGroupBox.PerformLayout();
			NFGroupBox.ResumeLayout(false);
			NFGroupBox.PerformLayout();
			NoiseSourceGroupBox.ResumeLayout(false);
			NoiseSourceGroupBox.PerformLayout();
			RSSNoiseFigUncertaintyGroupBox.ResumeLayout(false);
			RSSNoiseFigUncertaintyGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
