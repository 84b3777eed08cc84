/*
 * Builds a six-key panel for choosing a trace. Each key carries its WhichTrace value, and a click
 * on any key returns to the previous panel. The keys form one selection group, bound to the given
 * enum parameter when one is supplied. The constructor order matters: AddKeys creates the key
 * fields that SetHelpIds and SetKeyEnabledStates dereference. Help ids and enabled states come
 * from optional arrays. Trace1Key lets subclasses adjust the first key after construction.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System;

namespace Agilent.SA.GPSA
{
	class WhichTracePanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo m_trace2;
		private IOneOfNSelectionSoftKeyInfo m_trace3;
		private IOneOfNSelectionSoftKeyInfo m_trace4;
		private IOneOfNSelectionSoftKeyInfo m_trace5;
		private IOneOfNSelectionSoftKeyInfo m_trace6;
		private IOneOfNSelectionSoftKeyInfo m_trace1;

		IEnumParameter _bindingParam = null;
		/// <summary>
		/// The array is kept from the constructor and read once, in SetKeyEnabledStates.
		/// </summary>
		bool[] _enabledStates;

		public WhichTracePanelInfo(IDataDictionary data, string title, int[] helpids, bool[] enabledstates, IEnumParameter binding)
			: base(data, new object[] { data, title, helpids, enabledstates, binding })
		{
			_bindingParam = binding;
			_enabledStates = enabledstates;
			Title = title;
			AddKeys();
			SetHelpIds(helpids);
			SetKeyEnabledStates();
		}

		private void SetKeyEnabledStates()
		{
			// Enabled states apply only when exactly six entries are given; null or any other
			// length leaves every key at its factory defaults.
			if (_enabledStates == null)
				return;

			if (_enabledStates.Length != 6)
				return;

			// Enabled and UserEnabled are set as opposites. For example, [true, false, …] gives
			// Trace 1 Enabled true with UserEnabled false, and Trace 2 Enabled false with
			// UserEnabled true.
			m_trace1.Enabled = _enabledStates[0];
			m_trace1.UserEnabled = !_enabledStates[0];
			m_trace2.Enabled = _enabledStates[1];
			m_trace2.UserEnabled = !_enabledStates[1];
			m_trace3.Enabled = _enabledStates[2];
			m_trace3.UserEnabled = !_enabledStates[2];
			m_trace4.Enabled = _enabledStates[3];
			m_trace4.UserEnabled = !_enabledStates[3];
			m_trace5.Enabled = _enabledStates[4];
			m_trace5.UserEnabled = !_enabledStates[4];
			m_trace6.Enabled = _enabledStates[5];
			m_trace6.UserEnabled = !_enabledStates[5];
		}

		private void SetHelpIds(int[] helpids)
		{
			if (helpids != null)
			{
				// Entry 0 is the panel's help id, and entry i goes to trace key i. For example, a
				// length-3 array {a, b, c} sets panel a, Trace 1 b and Trace 2 c, leaving Traces
				// 3–6 unchanged.
				switch (helpids.Length)
				{
					case 1:
						HelpContext = helpids[0];
						break;

					case 2:
						HelpContext = helpids[0];
						m_trace1.HelpContext = helpids[1];
						break;

					case 3:
						HelpContext = helpids[0];
						m_trace1.HelpContext = helpids[1];
						m_trace2.HelpContext = helpids[2];
						break;

					case 4:
						HelpContext = helpids[0];
						m_trace1.HelpContext = helpids[1];
						m_trace2.HelpContext = helpids[2];
						m_trace3.HelpContext = helpids[3];
						break;

					case 5:
						HelpContext = helpids[0];
						m_trace1.HelpContext = helpids[1];
						m_trace2.HelpContext = helpids[2];
						m_trace3.HelpContext = helpids[3];
						m_trace4.HelpContext = helpids[4];
						break;

					case 6:
						HelpContext = helpids[0];
						m_trace1.HelpContext = helpids[1];
						m_trace2.HelpContext = helpids[2];
						m_trace3.HelpContext = helpids[3];
						m_trace4.HelpContext = helpids[4];
						m_trace5.HelpContext = helpids[5];
						break;

					case 7:
						HelpContext = helpids[0];
						m_trace1.HelpContext = helpids[1];
						m_trace2.HelpContext = helpids[2];
						m_trace3.HelpContext = helpids[3];
						m_trace4.HelpContext = helpids[4];
						m_trace5.HelpContext = helpids[5];
						m_trace6.HelpContext = helpids[6];
						break;
                    // Arrays longer than seven set only the panel's help id, and the trace keys
                    // keep their defaults.
                    default:
                        HelpContext = helpids[0];
                        break;
				}
			}
		}

		private void AddKeys()
		{
			m_trace1 = SoftKeyInfoFactory.CreateInstance(m_trace1);
			m_trace2 = SoftKeyInfoFactory.CreateInstance(m_trace2);
			m_trace3 = SoftKeyInfoFactory.CreateInstance(m_trace3);
			m_trace4 = SoftKeyInfoFactory.CreateInstance(m_trace4);
			m_trace5 = SoftKeyInfoFactory.CreateInstance(m_trace5);
			m_trace6 = SoftKeyInfoFactory.CreateInstance(m_trace6);

			m_trace1.ButtonStyle = ImmediateActionStyle.Normal;
			m_trace2.ButtonStyle = ImmediateActionStyle.Normal;
			m_trace3.ButtonStyle = ImmediateActionStyle.Normal;
			m_trace4.ButtonStyle = ImmediateActionStyle.Normal;
			m_trace5.ButtonStyle = ImmediateActionStyle.Normal;
			m_trace6.ButtonStyle = ImmediateActionStyle.Normal;
			m_trace1.Name = "m_trace1";
			m_trace2.Name = "m_trace2";
			m_trace3.Name = "m_trace3";
			m_trace4.Name = "m_trace4";
			m_trace5.Name = "m_trace5";
			m_trace6.Name = "m_trace6";
			m_trace1.SetMultilineLabels(string.Format(Application.ResourceCatalog.SoftpanelResources.TraceFormat, 1));
			m_trace2.SetMultilineLabels(string.Format(Application.ResourceCatalog.SoftpanelResources.TraceFormat, 2));
			m_trace3.SetMultilineLabels(string.Format(Application.ResourceCatalog.SoftpanelResources.TraceFormat, 3));
			m_trace4.SetMultilineLabels(string.Format(Application.ResourceCatalog.SoftpanelResources.TraceFormat, 4));
			m_trace5.SetMultilineLabels(string.Format(Application.ResourceCatalog.SoftpanelResources.TraceFormat, 5));
			m_trace6.SetMultilineLabels(string.Format(Application.ResourceCatalog.SoftpanelResources.TraceFormat, 6));
			m_trace1.ButtonData = WhichTrace.Trace1;
			m_trace2.ButtonData = WhichTrace.Trace2;
			m_trace3.ButtonData = WhichTrace.Trace3;
			m_trace4.ButtonData = WhichTrace.Trace4;
			m_trace5.ButtonData = WhichTrace.Trace5;
			m_trace6.ButtonData = WhichTrace.Trace6;
			// Each click's only work here is stepping back to the previous panel; choosing a value
			// rests with the selection group built below.
			m_trace1.Click = new System.EventHandler((object sender, EventArgs e) => { Previous(); });
			m_trace2.Click = new System.EventHandler((object sender, EventArgs e) => { Previous(); });
			m_trace3.Click = new System.EventHandler((object sender, EventArgs e) => { Previous(); });
			m_trace4.Click = new System.EventHandler((object sender, EventArgs e) => { Previous(); });
			m_trace5.Click = new System.EventHandler((object sender, EventArgs e) => { Previous(); });
			m_trace6.Click = new System.EventHandler((object sender, EventArgs e) => { Previous(); });
			Add(m_trace1);
			Add(m_trace2);
			Add(m_trace3);
			Add(m_trace4);
			Add(m_trace5);
			Add(m_trace6);
			// The group order matches Trace 1–6. Without a binding parameter the group is still
			// registered, but it is tied to no parameter.
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_trace1, m_trace2, m_trace3, m_trace4, m_trace5, m_trace6 });
			if (_bindingParam != null)
			{
				oneOfNInfoList.BindParameter = _bindingParam;
			}
			OneOfNInfoListCollection.Add(oneOfNInfoList);
		}

		/// <summary>
		/// This gives subclasses such as CopyToTracelPanelInfo access to the first key, so they can
		/// override its enabled state after the base constructor has applied its array.
		/// </summary>
		protected IOneOfNSelectionSoftKeyInfo Trace1Key
		{
			get
			{
				return m_trace1;
			}
		}
	}
}
