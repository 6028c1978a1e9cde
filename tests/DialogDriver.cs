using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DominationTests
{
	/// <summary>
	/// Answers the program's modal windows for a test: a timer on the test's thread ticks inside
	/// every modal loop, records and answers each message box, and hands other open forms to the
	/// test's handler.
	/// </summary>
	public sealed class DialogDriver : IDisposable
	{
		private readonly Timer timer = new Timer();
		private readonly Action<Form> onForm;
		private readonly HashSet<Form> busy = new HashSet<Form>();
		public readonly List<string> Messages = new List<string>();
		public DialogResult Answer = DialogResult.OK;

		public DialogDriver(Action<Form> onForm = null)
		{
			this.onForm = onForm;
			timer.Interval = 100;
			timer.Tick += Tick;
			timer.Start();
		}

		private void Tick(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
			{
				if (!form.Visible || busy.Contains(form))
				{
					continue;
				}
				if (form.GetType().Name == "MessageBoxForm")
				{
					busy.Add(form);
					Messages.Add(Field<string>(form, "msgbox_text"));
					form.DialogResult = Answer;
				}
				else if (onForm != null)
				{
					// Run from the message loop, not inside this tick, so that a modal window the
					// handler opens gets ticks of its own.
					busy.Add(form);
					form.BeginInvoke(new Action(() =>
					{
						try
						{
							onForm(form);
						}
						finally
						{
							busy.Remove(form);
						}
					}));
				}
			}
		}

		/// <summary>Closes the splash once its count-down has shown Close.</summary>
		public static void CloseSplash(Form form)
		{
			Button close = Field<Button>(form, "cmdClose");
			if (close != null && close.Visible)
			{
				close.PerformClick();
			}
		}

		public static T Field<T>(object target, string name)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
				{
					return (T)field.GetValue(target);
				}
			}
			return default(T);
		}

		public static void Invoke(object target, string method, params object[] args)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (info != null)
				{
					info.Invoke(target, args);
					return;
				}
			}
			throw new MissingMethodException(method);
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
