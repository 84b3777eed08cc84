/*
 * Runs a four-key, pick-one soft panel that sets two per-trace booleans, update and display, for
 * the trace named by the SelectedTrace parameter. The constructor fetches the three parameters
 * from the data dictionary before it builds and groups the keys. Clicking a key writes both
 * booleans for the selected trace and then returns to the previous panel. A change to the selected
 * trace, or to any element of either array, reruns UpdateViewBlankHighlight, which lights the one
 * key that matches the current pair. ConnectEvents and DisconnectEvents attach and detach that
 * same handler.
 */
using System;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;

using Agilent.SA.Graph;

using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
	/// <summary>
	/// The ViewBlankPanelInfo class defines the View/Blank soft panel.
	/// </summary>
	public class ViewBlankPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// SelectedTrace is read as 1-based: every array access subtracts one, so trace 1 maps to
		/// element 0.
		/// </summary>
		private IIntParameter				m_selectedTrace;
		/// <summary>
		/// Both arrays are indexed by trace, and each (update, display) pair maps to one key:
		/// true/true is TraceOn, false/true is View, false/false is Blank, true/false is
		/// Background.
		/// </summary>
		private IBooleanParameterArray		m_traceUpdate;
		private IBooleanParameterArray		m_traceDisplay;

		private IOneOfNSelectionSoftKeyInfo	m_traceOn;
		private IOneOfNSelectionSoftKeyInfo	m_view;
		private IOneOfNSelectionSoftKeyInfo	m_blank;
		private IOneOfNSelectionSoftKeyInfo m_background;

		/// <summary>
		/// Creates an instance of the view/blank soft panel.
		/// </summary>
		/// <param name="data">The data dictionary of this measurement.</param>
		public ViewBlankPanelInfo( IDataDictionary data ) : base( data )
		{
			// Set help context.
			HelpContext = 47629;

			// These fields are filled before InitializePanel and BindData run, so the handlers
			// those methods wire up can read them.
			m_selectedTrace		= _dataDictionary.SafeGet< IIntParameter >( "SelectedTrace" );
			m_traceDisplay		= _dataDictionary.SafeGet< Keysight.SA.Data.IBooleanParameterArray >( "Trace Display" );
			m_traceUpdate		= _dataDictionary.SafeGet< Keysight.SA.Data.IBooleanParameterArray >( "Trace Update" );
			
			InitializePanel();

			BindData();
		}

		private void InitializePanel()
		{
			// Each field is still null when it is passed to the factory; the keys use the instance
			// the factory returns.
			m_traceOn = SoftKeyInfoFactory.CreateInstance( m_traceOn );
			m_view = SoftKeyInfoFactory.CreateInstance( m_view );
			m_blank = SoftKeyInfoFactory.CreateInstance( m_blank );
			m_background = SoftKeyInfoFactory.CreateInstance( m_background );

			m_traceOn.ButtonStyle = ImmediateActionStyle.Above;
			m_traceOn.SetMultilineLabels( SoftpanelResources.TraceOn );
			m_traceOn.SetMultilineSupplemental( SoftpanelResources.UpdateOnDisplayOn );
			// ButtonData tags each key with its UpdateDisplayType, but OnSelectionClick identifies
			// the clicked key by its SoftKey, not by this tag.
			m_traceOn.ButtonData = UpdateDisplayType.TraceOn;
			m_traceOn.Click += new System.EventHandler(this.OnSelectionClick);
			// Positions 0 to 3 set the on-panel order: TraceOn, View, Blank, Background.
			m_traceOn.Position = 0;

			m_view.ButtonStyle = ImmediateActionStyle.Above;
			m_view.SetMultilineLabels( SoftpanelResources.View );
			m_view.SetMultilineSupplemental( SoftpanelResources.UpdateOffDisplayOn );
			m_view.ButtonData = UpdateDisplayType.View;
			m_view.Click += new System.EventHandler(this.OnSelectionClick);
			m_view.Position = 1;

			m_blank.ButtonStyle = ImmediateActionStyle.Above;
			m_blank.SetMultilineLabels( SoftpanelResources.Blank );
			m_blank.SetMultilineSupplemental( SoftpanelResources.UpdateOffDisplayOff );
			m_blank.ButtonData = UpdateDisplayType.BlockView;
			m_blank.Click += new System.EventHandler(this.OnSelectionClick);
			m_blank.Position = 2;

			m_background.ButtonStyle = ImmediateActionStyle.Above;
			m_background.SetMultilineLabels( SoftpanelResources.Background );
			m_background.SetMultilineSupplemental( SoftpanelResources.UpdateOnDisplayOff );
			m_background.ButtonData = UpdateDisplayType.Background;
			m_background.Click += new System.EventHandler(this.OnSelectionClick);
			m_background.Position = 3;

			Add(m_traceOn);
			Add(m_view);
			Add(m_blank);
			Add(m_background);

			// Name.
			Name = "ViewBlankPanelInfo";

			// Load the title for this softpanel.
			Title = SoftpanelResources.ViewBlankTitle;

			// Context for this soft panel.
			ActiveContext = new System.EventHandler(this.UpdateViewBlankHighlight);
		}

		/// <summary>
		/// Putting all four keys in one OneOfNInfoList makes them a single pick-one group.
		/// </summary>
		private void BindData()
		{
			// Create the view/blank group.
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList( new IOneOfNSelectionInfo[] { this.m_traceOn, this.m_view, this.m_blank, this.m_background} );
			OneOfNInfoListCollection.Add( oneOfNInfoList );
		}

		/// <summary>
		/// Connects to Events
		/// </summary>
		protected override void ConnectEvents()
		{
			// call base.
			base.ConnectEvents();

			// The same handler is attached to the selected-trace parameter and to every element of
			// both arrays, so a change from any of them relights the keys.
			m_selectedTrace.AfterValueChanged += new System.EventHandler(this.UpdateViewBlankHighlight);

			foreach ( IBooleanParameter arrayItem in m_traceUpdate )
			{
				arrayItem.AfterValueChanged += new System.EventHandler(this.UpdateViewBlankHighlight);
			}

			foreach ( IBooleanParameter arrayItem in m_traceDisplay )
			{
				arrayItem.AfterValueChanged += new System.EventHandler(this.UpdateViewBlankHighlight);
			}
		}


		/// <summary>
		/// Disconnects from Events
		/// </summary>
		protected override void DisconnectEvents()
		{
			// call base.
			base.DisconnectEvents();

			// Removing a new delegate for the same method and target detaches the one added in
			// ConnectEvents, because delegates compare equal by method and target.
			m_selectedTrace.AfterValueChanged -= new System.EventHandler(this.UpdateViewBlankHighlight);

			foreach ( IBooleanParameter arrayItem in m_traceUpdate )
			{
				arrayItem.AfterValueChanged -= new System.EventHandler(this.UpdateViewBlankHighlight);
			}

			foreach ( IBooleanParameter arrayItem in m_traceDisplay )
			{
				arrayItem.AfterValueChanged -= new System.EventHandler(this.UpdateViewBlankHighlight);
			}
		}

		/// <summary>
		/// Example: with SelectedTrace at 2, clicking View sets m_traceUpdate[1] to false and
		/// m_traceDisplay[1] to true. Previous() runs even if the sender is not a SoftKey or a
		/// parameter is null.
		/// </summary>
		private void OnSelectionClick(object sender, System.EventArgs e)
		{
			// when a IOneOfNSelectionSoftKeyInfo is clicked, set the selected element to the clicked
			// one.

			SoftKey softKeyClicked = sender as SoftKey;

			// set the right bool parameter
			if ( (softKeyClicked != null)  && (m_selectedTrace != null) && (m_traceUpdate != null) && (m_traceDisplay != null)  )
			{
				if ( (softKeyClicked == m_traceOn.SoftKey) )
				{
					m_traceUpdate[ m_selectedTrace.Value - 1].Value = true;
					m_traceDisplay[ m_selectedTrace.Value - 1].Value = true;
				}
				else if ( (softKeyClicked == m_view.SoftKey) )
				{
					m_traceUpdate[ m_selectedTrace.Value - 1].Value = false;
					m_traceDisplay[ m_selectedTrace.Value - 1].Value = true;
				}
				else if ( (softKeyClicked == m_blank.SoftKey) )
				{
					m_traceUpdate[ m_selectedTrace.Value - 1].Value = false;
					m_traceDisplay[ m_selectedTrace.Value - 1].Value = false;
				}
				else if ( (softKeyClicked == m_background.SoftKey) )
				{
					m_traceUpdate[ m_selectedTrace.Value - 1].Value = true;
					m_traceDisplay[ m_selectedTrace.Value - 1].Value = false;
				}
			}

			// pop the panel  
			Previous();
		}

		/// <summary>
		/// All four keys are unlit first, so exactly one ends up lit. The outer test reads update
		/// and the inner test reads display for the selected trace.
		/// </summary>
		private void UpdateViewBlankHighlight(object sender, System.EventArgs e)
		{
			// turn off all highlights
			m_traceOn.KeyState = SoftKeyStates.Unlit;
			m_view.KeyState = SoftKeyStates.Unlit;
			m_blank.KeyState = SoftKeyStates.Unlit;
			m_background.KeyState = SoftKeyStates.Unlit;

			// determine highlight state based on selected trace's settings
			if ( m_traceUpdate[ m_selectedTrace.Value - 1].Value  )
			{
				if ( m_traceDisplay[ m_selectedTrace.Value - 1].Value )
				{
					m_traceOn.KeyState = SoftKeyStates.Lit;
				}
				else
				{
					m_background.KeyState = SoftKeyStates.Lit;
				}
			}
			else
			{
				if ( m_traceDisplay[ m_selectedTrace.Value - 1].Value )
				{
					m_view.KeyState = SoftKeyStates.Lit;
				}
				else
				{
					m_blank.KeyState = SoftKeyStates.Lit;
				}
			}
		}

	}
}
