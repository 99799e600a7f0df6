using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Dialog;
using Xunit;

namespace Valvinix.DL2.Tests
{
	/// <summary>
	/// Runs a form of the program on a thread of its own with a message loop, as the program does.
	/// </summary>
	internal sealed class UiThread : IDisposable
	{
		private readonly Thread thread;
		public Form Form;

		public UiThread(Func<Form> create)
		{
			var shown = new ManualResetEvent(false);
			thread = new Thread(() =>
			{
				Form = create();
				Form.Shown += (s, e) => shown.Set();
				Application.Run(Form);
			});
			thread.SetApartmentState(ApartmentState.STA);
			// A dialog left open by a failed test does not keep the test host alive.
			thread.IsBackground = true;
			thread.Start();
			Assert.True(shown.WaitOne(30000), "the form did not open");
		}

		/// <summary>
		/// Waits for a form that closes by itself.
		/// </summary>
		public void WaitUntilClosed()
		{
			Assert.True(thread.Join(60000), "the form did not close");
		}

		public T Call<T>(Func<T> function)
		{
			return (T)Form.Invoke(function);
		}

		public void Dispose()
		{
			if (Form.IsDisposed)
			{
				thread.Join(30000);
				return;
			}
			// A form that only hides itself on Close (the fixture manager) is disposed, which
			// ends the loop too.
			Form.Invoke(new MethodInvoker(() => { Form.Close(); if (!Form.IsDisposed) Form.Dispose(); }));
			thread.Join(30000);
		}

		public static IEnumerable<System.Windows.Forms.Control> AllControls(System.Windows.Forms.Control parent)
		{
			foreach (System.Windows.Forms.Control child in parent.Controls)
			{
				yield return child;
				foreach (System.Windows.Forms.Control grandChild in AllControls(child))
					yield return grandChild;
			}
		}
	}

	internal static class MessageBoxes
	{
		/// <summary>
		/// Runs a call that shows message boxes on this thread, answers each one, and returns
		/// their captions.
		/// </summary>
		public static List<string> Answer(Action action, DialogResult answer = DialogResult.Cancel)
		{
			var captions = new List<string>();
			using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						captions.Add(box.Text);
						box.DialogResult = answer;
						box.Close();
					}
				};
				timer.Start();
				action();
			}
			return captions;
		}
	}

	/// <summary>
	/// Shows a dialog of the program with ShowDialog on a thread of its own, as the program opens
	/// it, and acts on it like a user: buttons, message boxes and Mono's file dialogs.
	/// </summary>
	internal sealed class DialogThread : IDisposable
	{
		private readonly Thread thread;
		private readonly ManualResetEvent ended = new ManualResetEvent(false);
		public BaseDialog Dialog;

		public DialogThread(Func<BaseDialog> create)
		{
			var shown = new ManualResetEvent(false);
			thread = new Thread(() =>
			{
				Dialog = create();
				Dialog.Shown += (s, e) => shown.Set();
				Dialog.ShowDialog();
				ended.Set();
			});
			thread.SetApartmentState(ApartmentState.STA);
			// A dialog left open by a failed test does not keep the test host alive.
			thread.IsBackground = true;
			thread.Start();
			Assert.True(shown.WaitOne(30000), "the dialog did not open");
		}

		/// <summary>
		/// True once ShowDialog has returned (Finish, Close).
		/// </summary>
		public bool Ended()
		{
			return ended.WaitOne(30000);
		}

		public void Next()
		{
			Ui.Next(Dialog);
		}

		public void WaitForFinish()
		{
			Ui.WaitForFinish(Dialog);
		}

		public string Text(string field)
		{
			return Ui.Text(Dialog, field);
		}

		public void Dispose()
		{
			if (!ended.WaitOne(0))
				Dialog.BeginInvoke(new MethodInvoker(Dialog.Close));
			thread.Join(30000);
		}
	}

	internal static class Ui
	{
		public static T On<T>(Control control, Func<T> function)
		{
			return (T)control.Invoke(function);
		}

		/// <summary>
		/// Clicks a button without waiting, so that a box it opens can be answered.
		/// </summary>
		/// <summary>
		/// Clicks a button once it can be clicked: a window under a modal dialog is enabled again
		/// only after that dialog's loop has ended, and PerformClick does nothing before.
		/// </summary>
		public static void Press(Control form, Button button)
		{
			WaitUntil(() => On(form, () => button.Enabled), "the button " + button.Name);
			form.BeginInvoke(new MethodInvoker(button.PerformClick));
		}

		public static void Next(BaseDialog dialog)
		{
			Press(dialog, dialog.Footer2Button);
		}

		public static void WaitForFinish(BaseDialog dialog)
		{
			WaitUntil(() => On(dialog, () => dialog.Footer2ButtonText == "Finish" && dialog.Footer2Button.Enabled), "the last page");
		}

		public static string Text(Control form, string field)
		{
			return On(form, () => Field<Control>(form, field).Text);
		}

		/// <summary>
		/// Clicks a menu item of a window or control (its handler, by name), as the user does.
		/// </summary>
		public static void Menu(System.Windows.Forms.Control owner, string handler)
		{
			MethodInfo click = null;
			for (Type type = owner.GetType(); click == null; type = type.BaseType)
				click = type.GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			owner.BeginInvoke(new MethodInvoker(() => click.Invoke(owner, new object[] { null, EventArgs.Empty })));
		}

		public static void WaitUntil(Func<bool> condition, string what)
		{
			for (int i = 0; i < 600; i++)
			{
				if (condition())
					return;
				Thread.Sleep(100);
			}
			Assert.Fail("waited in vain for " + what);
		}

		public static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		public static Form WaitForForm(Func<Form, bool> match, string what)
		{
			Form found = null;
			WaitUntil(() =>
			{
				try
				{
					found = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.Visible && match(f));
				}
				catch (InvalidOperationException)
				{
				}
				return found != null;
			}, what);
			return found;
		}

		/// <summary>
		/// A form that is closed has lost its window, or is hidden.
		/// </summary>
		public static bool IsClosed(Form form)
		{
			try
			{
				return form.IsDisposed || !form.IsHandleCreated || !On(form, () => form.Visible);
			}
			catch (InvalidOperationException)
			{
				return true;
			}
		}

		private static void CloseBy(Form box, Button button)
		{
			box.Invoke(new MethodInvoker(button.PerformClick));
			WaitUntil(() => IsClosed(box), "the box to close");
		}

		/// <summary>
		/// Presses OK on the message box that is shown and returns its text.
		/// </summary>
		public static string AnswerMessageBox()
		{
			Form box = WaitForForm(f => f.GetType().Name == "MessageBoxForm", "a message box");
			string text = Field<string>(box, "msgbox_text");
			CloseBy(box, Field<Button[]>(box, "buttons").First(b => b != null && b.Text == "OK"));
			return text;
		}

		/// <summary>
		/// Types a path into the file dialog that is shown and presses Open, Save or OK.
		/// </summary>
		public static void AnswerFileDialog(string path)
		{
			Form dialog = WaitForForm(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm", "a file dialog");
			Button accept = On(dialog, () =>
			{
				List<System.Windows.Forms.Control> controls = UiThread.AllControls(dialog).ToList();
				ComboBox name = controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
				if (name != null)
					name.Text = path;
				return controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save" || b.Text == "OK");
			});
			CloseBy(dialog, accept);
		}
	}
}
