using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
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
}
