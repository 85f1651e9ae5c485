/*
 * Gives tests one handle on a live Form1. The constructor starts a watcher that closes message
 * boxes and keeps their text, then shows the form. Tests call handlers by name, read state by
 * dotted path, and wrap actions that open a file dialog or a message box so that the dialog is
 * answered without a user. The watcher runs until Dispose, while each file dialog gets its own
 * timer that stops after one click.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LogPlot_v1._2._2;
using Xunit;

// The file numbers of the VB file functions are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LogPlot.Tests
{
	// Drives Form1 as the program joins it: the form is shown so that Form1_Load runs, its private
	// handlers and fields are reached by reflection, and the modal dialogs they open are answered
	// by a WinForms timer that finds the open dialog (Mono's dialogs, by their private fields).
	internal sealed class FormDriver : IDisposable
	{
		/// <summary>
		/// Public is included so that Get also reaches public controls and properties, not only
		/// private fields.
		/// </summary>
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		public static readonly string SampleLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.log");

		public readonly Form1 Form = new Form1();

		// Every message box is closed as soon as it shows, so that a test never waits on one.
		private readonly Timer messageBoxes = new Timer {Interval = 50};
		/// <summary>
		/// The texts of every box closed since MessageFrom last cleared the list.
		/// </summary>
		private readonly List<string> messages = new List<string>();

		public FormDriver()
		{
			messageBoxes.Tick += (sender, e) =>
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
				if (box != null && box.Visible)
				{
					// The text is read before the box closes, because setting DialogResult ends
					// the modal loop and returns control to the handler that opened it.
					messages.Add((string) box.GetType().GetField("msgbox_text", Private).GetValue(box));
					box.DialogResult = DialogResult.OK;
				}
			};
			messageBoxes.Start();
			Form.Show();
			// Lets Form1_Load and the first paint finish before any test step runs.
			Application.DoEvents();
		}

		public void Call(string handler, params object[] arguments)
		{
			// GetMethod gives null for an unknown name, so a mistyped handler fails with a
			// NullReferenceException rather than being skipped.
			typeof(Form1).GetMethod(handler, Private).Invoke(Form, arguments);
		}

		public void Click(string handler)
		{
			// The null sender and EventArgs.Empty fit handlers of the usual (object, EventArgs)
			// shape.
			Call(handler, null, EventArgs.Empty);
		}

		// A field or control of Form1; "meas_condition.scan_axis1" reaches into a structure.
		public object Get(string path)
		{
			object value = Form;
			foreach (string name in path.Split('.'))
			{
				Type type = value.GetType();
				FieldInfo field = type.GetField(name, Private);
				// Fields are tried before properties, and a name that is neither throws. A
				// structure field comes back boxed, so each later step reads from that copy.
				value = field != null ? field.GetValue(value) : type.GetProperty(name, Private).GetValue(value);
			}
			return value;
		}

		public T Get<T>(string path)
		{
			return (T) Get(path);
		}

		public void OpenLog(string path)
		{
			WithFileDialog("OpenFileDialog1", path, () => Click("MenuItem2_Click"));
		}

		// Picks a scan in the Scan List, as a user does.
		public void Pick(int scan)
		{
			ComboBox list = Get<ComboBox>("ComboBox1");
			// The two spaces and the colon keep scan 1 from matching "Scan  10 :". When nothing
			// matches, FindIndex gives -1, which clears the selection.
			list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(item => item.StartsWith("Scan  " + scan + " :"));
		}

		// Runs the action; the save or open dialog it shows is given the path and accepted.
		public void WithFileDialog(string dialog, string path, Action action)
		{
			FileDialog fileDialog = Get<FileDialog>(dialog);
			ComboBox name = (ComboBox) typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(fileDialog);
			Button accept = (Button) typeof(FileDialog).GetField("openSaveButton", Private).GetValue(fileDialog);
			using (Timer timer = new Timer {Interval = 50})
			{
				timer.Tick += (sender, e) =>
				{
					// The action blocks in ShowDialog, so these ticks run inside the dialog's own
					// loop. Waiting until the name box is visible makes sure the dialog is up
					// before it is filled in.
					if (name.Visible)
					{
						timer.Stop();
						name.Text = path;
						accept.PerformClick();
					}
				};
				timer.Start();
				action();
			}
		}

		// Runs the action and returns the text of the one message box it shows.
		public string MessageFrom(Action action)
		{
			messages.Clear();
			action();
			// Single throws when the action showed no box or more than one.
			return messages.Single();
		}

		public void Dispose()
		{
			messageBoxes.Dispose();
			Form.Dispose();
		}
	}
}
