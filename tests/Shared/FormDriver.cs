using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Galnelin.Tests
{
	/// <summary>
	/// Drives forms as a user does: answers the modal windows an action opens and calls the forms'
	/// own event handlers.
	/// </summary>
	static class FormDriver
	{
		/// <summary>
		/// Runs action; every modal window it opens, message boxes too, goes once to answer.
		/// </summary>
		internal static void WithDialogs(Action action, Action<Form> answer)
		{
			List<Form> seen = new List<Form>(new ArrayList(Application.OpenForms).Cast<Form>());
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					if (f.Modal && !seen.Contains(f))
					{
						seen.Add(f);
						answer(f);
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
		}

		/// <summary>
		/// Runs action, answering its message boxes with result (OK unless given); gives their texts, which Mono's
		/// message box keeps in msgbox_text.
		/// </summary>
		internal static List<string> Messages(Action action, DialogResult result = DialogResult.OK)
		{
			List<string> texts = new List<string>();
			WithDialogs(action, f =>
			{
				texts.Add(Field<string>(f, "msgbox_text"));
				f.DialogResult = result;
			});
			return texts;
		}

		internal static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		/// <summary>
		/// Calls a form's event handler as its control would.
		/// </summary>
		internal static void Handler(object o, string name)
		{
			o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { null, EventArgs.Empty });
		}

		/// <summary>
		/// Clicks the middle of control as the mouse does: the click goes to the control shown at that
		/// point of its form, so one hidden or cut off by its parents is not reached.
		/// </summary>
		internal static void Click(Control control)
		{
			Point p = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
			Control at = control.FindForm();
			for (Control child; (child = at.GetChildAtPoint(at.PointToClient(p), GetChildAtPointSkip.Invisible)) != null; )
				at = child;
			at.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(at, new object[] { EventArgs.Empty });
		}
	}
}
