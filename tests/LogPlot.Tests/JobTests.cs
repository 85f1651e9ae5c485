/*
 * Runs Form1 end to end through FormDriver against sample.log. The tests cover opening by menu and
 * by drop, reading each scan family, the error messages, rereading the file, saving .dat and Igor
 * text, zooming by dragging, rounding with Marume, and filling the Excel sheet. Each test builds
 * and disposes its own driver. Tests that change or write files use GUID-named files in the temp
 * folder and delete them afterwards. The expected numbers are the values written in sample.log.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LogPlot.Tests
{
	public class JobTests
	{
		/// <summary>
		/// The working copy that Form1 makes of a log while reading it; it must be gone once the
		/// log is open.
		/// </summary>
		private static readonly string TempLog = Path.Combine(Directory.GetCurrentDirectory(), "temp_log.txt");

		/// <summary>
		/// Opens the log through the File menu handler and its open dialog, as a user would.
		/// </summary>
		private static FormDriver Opened(string log)
		{
			FormDriver driver = new FormDriver();
			driver.OpenLog(log);
			return driver;
		}

		/// <summary>
		/// Tests that rewrite the log work on this copy so that sample.log stays unchanged.
		/// </summary>
		private static string Copy(string log)
		{
			string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
			File.Copy(log, copy);
			return copy;
		}

		[Fact]
		public void FileOpen_ListsEveryScanAndRemovesTheTemporaryCopy()
		{
			using (FormDriver driver = Opened(FormDriver.SampleLog))
			{
				ComboBox list = driver.Get<ComboBox>("ComboBox1");
				// One list item for each of the ten scans: "Scan  n :  " followed by the scan's
				// command line.
				Assert.Equal(10, list.Items.Count);
				Assert.Equal("Scan  1 :  ascan  tth  10  20  10  1", list.Items[0]);
				Assert.StartsWith("Scan  10 :  mesh", (string) list.Items[9]);
				Assert.Equal("LogPlot_v1.2  " + FormDriver.SampleLog, driver.Form.Text);
				Assert.False(File.Exists(TempLog));
			}
		}

		[Fact]
		public void DroppedLog_ListsEveryScan()
		{
			using (FormDriver driver = new FormDriver())
			{
				DataObject data = new DataObject(DataFormats.FileDrop, new[] {FormDriver.SampleLog});
				// The form is the sender; the drop data holds only the path to the sample log.
				driver.Call("form1_DragDrop", driver.Form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
				ComboBox list = driver.Get<ComboBox>("ComboBox1");
				Assert.Equal(10, list.Items.Count);
				Assert.Equal("Scan  2 :  a2scan  th  5  7.5  tth  10  15", list.Items[1]);
			}
		}

		private static void AssertScan(FormDriver driver, int scan, string axis, double start, double end, int division, string detector, int point, double angle, double intensity)
		{
			driver.Pick(scan);
			Assert.Equal(axis, driver.Get("meas_condition.scan_axis1"));
			Assert.Equal(start, driver.Get("meas_condition.scan_axis1_start"));
			Assert.Equal(end, driver.Get("meas_condition.scan_axis1_end"));
			Assert.Equal(division, driver.Get("meas_condition.division_number"));
			Assert.Equal(detector, driver.Get("meas_condition.detector_mode"));
			// The point index selects one row. For scan 1 (10 to 20 in 10 divisions), point 5 is
			// at 10 + 5 × 1 = 15 degrees.
			Assert.Equal(angle, driver.Get<double[]>("meas_dataset.data_axis1")[point]);
			Assert.Equal(intensity, driver.Get<double[]>("meas_dataset.data_det_intensity")[point]);
			// The boxes are compared with the double's ToString, so 10 must show as "10", not
			// "10.0".
			Assert.Equal(start.ToString(), driver.Get<TextBox>("TextBox_start").Text);
			Assert.Equal(end.ToString(), driver.Get<TextBox>("TextBox_end").Text);
		}

		[Fact]
		public void PickedScan_IsReadByItsFamily()
		{
			using (FormDriver driver = Opened(FormDriver.SampleLog))
			{
				AssertScan(driver, 1, "tth", 10, 20, 10, "NaI", 5, 15, 9800);
				Assert.Equal(10050L, driver.Get<long[]>("meas_dataset.data_moni_intensity")[5]);

				// a2scan: tth, the second axis, is moved to the first
				AssertScan(driver, 2, "tth", 10, 15, 5, "NaI", 3, 13, 7000);
				Assert.Equal("th", driver.Get("meas_condition.scan_axis2"));
				Assert.Equal(6.5, driver.Get<double[]>("meas_dataset.data_axis2")[3]);

				AssertScan(driver, 3, "th", 5, 6, 4, "NaI", 2, 5.5, 6000);
				AssertScan(driver, 4, "th", 5, 6, 4, "NaI", 2, 5.5, 8000);
				Assert.Equal(10000L, driver.Get<long[]>("meas_dataset.data_moni_intensity")[2]);
				AssertScan(driver, 5, "ascan_dth1", -0.02, 0.02, 4, "NaI", 2, 0, 9000);

				// refscan: the raw rows above the Scan line are kept
				AssertScan(driver, 6, "refscan", 0.1, 0.9, 4, "NaI", 0, 0.1, 52000);
				string[] raw = driver.Get<string[]>("refscan_raw_data");
				Assert.Equal(new[] {"refscan raw data", "0 0.10 52000 10000"}, raw.Take(2));
				Assert.StartsWith("Scan 6", raw.Last());

				// oscpd_scan: centre 30, width 2; header and data further down
				AssertScan(driver, 8, "tth", 28, 32, 4, "DET", 2, 30, 7600);

				// a scan cut short by a blank line ends at its last point
				driver.Pick(9);
				Assert.Equal("23", driver.Get<TextBox>("TextBox_end").Text);
				Assert.Equal(1900, driver.Get<double[]>("meas_dataset.data_det_intensity")[3]);
			}

			// the last scan of a log still being written ends at its last line
			string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
			// Thirteen lines end the file at scan 1's sixth row (15.0, 9800), so the end box shows
			// 15.
			File.WriteAllLines(log, File.ReadAllLines(FormDriver.SampleLog).Take(13));
			using (FormDriver driver = Opened(log))
			{
				driver.Pick(1);
				Assert.Equal("15", driver.Get<TextBox>("TextBox_end").Text);
				Assert.Equal(9800, driver.Get<double[]>("meas_dataset.data_det_intensity")[5]);
			}
			// with no row yet, it keeps its planned end
			File.WriteAllLines(log, File.ReadAllLines(FormDriver.SampleLog).Take(7));
			using (FormDriver driver = Opened(log))
			{
				driver.Pick(1);
				Assert.Equal("20", driver.Get<TextBox>("TextBox_end").Text);
			}
			File.Delete(log);
		}

		[Fact]
		public void PickedScan_ErrorsAreSaid()
		{
			using (FormDriver driver = Opened(FormDriver.SampleLog))
			{
				// Scan 10 is a mesh scan, which the reader refuses with a message box.
				Assert.Equal("対応してません", driver.MessageFrom(() => driver.Pick(10)));
				TextBox number = driver.Get<TextBox>("TextBox2");
				number.Text = "99";
				// Button1 reads the scan number typed in TextBox2. Here 99 is not in the log, and
				// the empty text below gets the prompt to enter a number.
				Assert.Equal("Scan 99は見つかりません", driver.MessageFrom(() => driver.Click("Button1_Click")));
				number.Text = "";
				Assert.Equal("Scanﾅﾝﾊﾞｰを入力してください", driver.MessageFrom(() => driver.Click("Button1_Click")));
			}
		}

		[Fact]
		public void Refresh_RereadsTheChangedLog()
		{
			string log = Copy(FormDriver.SampleLog);
			using (FormDriver driver = Opened(log))
			{
				driver.Pick(1);
				// Only the detector count of scan 1's point 5 changes, from 9800 to 6000. Button3
				// must reread the file for the new value to appear.
				File.WriteAllText(log, File.ReadAllText(log).Replace("5 15.0 9800 10050 1", "5 15.0 6000 10050 1"));
				driver.Click("Button3_Click");
				Assert.Equal(6000, driver.Get<double[]>("meas_dataset.data_det_intensity")[5]);
			}
			File.Delete(log);
		}

		private static string[] Saved(string handler, string extension)
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
			using (FormDriver driver = Opened(FormDriver.SampleLog))
			{
				driver.Pick(1);
				// The handler opens SaveFileDialog1, which is given the temp path and accepted.
				// The file is read only after the driver is disposed.
				driver.WithFileDialog("SaveFileDialog1", file, () => driver.Click(handler));
			}
			string[] lines = File.ReadAllLines(file);
			File.Delete(file);
			return lines;
		}

		[Fact]
		public void DatButton_SavesTheRows()
		{
			string[] lines = Saved("Button5_Click", ".dat");
			// Eleven rows for the eleven points of scan 1, with no header. Each row holds the
			// angle to 4 decimals, the count to 2, the monitor count and the seconds.
			Assert.Equal(11, lines.Length);
			Assert.Equal("10.0000 120.00 10000 1", lines[0]);
			Assert.Equal("15.0000 9800.00 10050 1", lines[5]);
		}

		[Fact]
		public void IgorButton_SavesIgorText()
		{
			string[] lines = Saved("Button4_Click", ".itx");
			Assert.Equal(new[] {"IGOR", "WAVES/O angle_Scan1, det_Scan1 , Monitor_Scan1 , sec_Scan1", "BEGIN", "10.0000 120.000000000000 10000 1"}, lines.Take(4));
			Assert.Equal("20.0000 110.000000000000 10100 1", lines[13]);
			Assert.Equal(new[] {"END", "X Edit", "X appendtotable angle_Scan1, det_Scan1 , Monitor_Scan1 , sec_Scan1", "X Display det_Scan1 vs angle_Scan1"}, lines.Skip(14).Take(4));
			Assert.Equal("X Legend/C/N=text0/A=RC", lines.Last());
		}

		[Fact]
		public void DragOnGraph_ZoomsAndRightClickRestores()
		{
			using (FormDriver driver = Opened(FormDriver.SampleLog))
			{
				driver.Pick(1);
				// The pixel column of each data point on the linear graph.
				double[] x = driver.Get<double[]>("graph_point_position_X");
				// The drag runs from point 2 (12°) to 6 pixels past point 7 (17°), giving a range
				// of 12 to 17 in 5 divisions. The right click then restores 10 to 20 in 10
				// divisions.
				driver.Call("PictureBox1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, (int) x[2], 100, 0));
				driver.Call("PictureBox1_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, (int) x[7] + 6, 200, 0));
				driver.Call("PictureBox1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, (int) x[7] + 6, 200, 0));
				Assert.Equal("12", driver.Get<TextBox>("TextBox_start").Text);
				Assert.Equal("17", driver.Get<TextBox>("TextBox_end").Text);
				Assert.Equal(5.0, driver.Get("graph_region_division_number"));

				driver.Call("PictureBox1_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, 200, 100, 0));
				Assert.Equal("10", driver.Get<TextBox>("TextBox_start").Text);
				Assert.Equal("20", driver.Get<TextBox>("TextBox_end").Text);
				Assert.Equal(10.0, driver.Get("graph_region_division_number"));

				// dragged right to left, the log graph's scale has the steps of the linear graph's
				driver.Call("PictureBox1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, (int) x[7], 100, 0));
				driver.Call("PictureBox1_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, (int) x[2] + 6, 200, 0));
				driver.Call("PictureBox1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, (int) x[2] + 6, 200, 0));
				Assert.Equal("12", driver.Get<TextBox>("TextBox_end").Text);
				// Both surfaces must have dark label pixels in the same columns, so the log
				// graph's scale labels sit where the linear graph's do.
				Assert.Equal(ScaleColumns(driver.Get<Bitmap>("gPB1_DrawingSurface")), ScaleColumns(driver.Get<Bitmap>("gPB2_DrawingSurface")));
			}
		}

		// The columns where the labels under a graph's X axis are drawn dark.
		private static int[] ScaleColumns(Bitmap surface)
		{
			// Looks at the 10 pixel rows just under an axis drawn 30 pixels above the bottom. The
			// right 60 columns are left out, and brightness under 0.3 counts as dark.
			int axis = surface.Height - 30;
			return Enumerable.Range(0, surface.Width - 60).Where(column => Enumerable.Range(axis + 1, 10).Any(row => surface.GetPixel(column, row).GetBrightness() < 0.3)).ToArray();
		}

		[Fact]
		public void Marume_FloorsAfterAddingModeTenthsOfTheLastDecimal()
		{
			using (FormDriver driver = new FormDriver())
			{
				// 1.23451 + 9 × 0.00001 = 1.2346, floored to 4 places: 1.2346. Then 1.2345 +
				// 0.00009 = 1.23459 floors to 1.2345, and -0.01 + 0.00009 = -0.00991 floors to
				// -0.0100.
				Assert.Equal(1.2346m, driver.Form.Marume(1.23451, 4, 9));
				Assert.Equal(1.2345m, driver.Form.Marume(1.2345, 4, 9));
				Assert.Equal(-0.01m, driver.Form.Marume(-0.01, 4, 9));
			}
		}

		// The Excel stand-in prints the sheet when made visible: one tab-separated line a row.
		private static string[][] ExcelSheet(FormDriver driver, int scan)
		{
			driver.Pick(scan);
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				driver.Click("Button2_Click");
			}
			finally
			{
				// Restoring the console in finally keeps later tests writing to the real console
				// even when the handler throws.
				Console.SetOut(console);
			}
			// TrimEnd drops the final newline so that no empty row is added. Each line loses a
			// trailing \r, then splits at tabs.
			return output.ToString().TrimEnd().Split('\n').Select(line => line.TrimEnd('\r').Split('\t')).ToArray();
		}

		[Fact]
		public void ExcelButton_FillsTheSheet()
		{
			using (FormDriver driver = Opened(FormDriver.SampleLog))
			{
				string[][] rows = ExcelSheet(driver, 1);
				// A header row plus one row for each of the 11 points.
				Assert.Equal(12, rows.Length);
				Assert.Equal(new[] {"tth", "NaI", "Monitor", "Second", "", "", "", "Scan 1", "ascan tth 10 20 10 1"}, rows[0]);
				Assert.Equal(new[] {"15", "9800", "10050", "1", "", "", "", "スキャン軸終了角度2", "---"}, rows[6]);
				Assert.Equal(new[] {"20", "110", "10100", "1"}, rows[11]);
				// Column 8 of rows 1 to 9 holds the scan's settings, with "---" for fields this
				// scan does not use.
				Assert.Equal(new[] {"tth", "10", "20", "---", "---", "---", "10", "1", "NaI"}, rows.Skip(1).Take(9).Select(row => row[8]));
			}
		}

		[Fact]
		public void ExcelButton_RockscanColumnsAndRefscanRawRows()
		{
			using (FormDriver driver = Opened(FormDriver.SampleLog))
			{
				string[][] rows = ExcelSheet(driver, 7);
				Assert.Equal(new[] {"θ", "θ- 2θ", "θ/ 2θ", "NaI", "×sinθ", "Monitor", "Second", "Scan 7"}, rows[0].Take(8));
				double[] expected = {1, 1 - 0.5 * 3, 1 / 3.0, 800, 800 * Math.Sin(Math.PI / 180), 10000, 1};
				// For scan 7's first point, θ = 1 and 2θ = 3: θ − 2θ/2 = −0.5, θ/2θ = 1/3, and sin
				// takes degrees. Values are parsed with the current culture they are printed in
				// and rounded to 9 places, so print precision does not matter.
				Assert.Equal(expected.Select(value => Math.Round(value, 9)), rows[1].Take(7).Select(cell => Math.Round(Double.Parse(cell, CultureInfo.CurrentCulture), 9)));

				rows = ExcelSheet(driver, 6);
				Assert.Equal(new[] {"refscan", "NaI", "Monitor", "Second"}, rows[0].Take(4));
				// Column 11 carries the raw refscan lines from row 1 down; row 7 holds the Scan
				// line itself.
				Assert.Equal(new[] {"refscan raw data", "0 0.10 52000 10000", "1 0.30 21000 10000"}, rows.Skip(1).Take(3).Select(row => row[11]));
				Assert.StartsWith("Scan 6", rows[7][11]);
			}
		}
	}
}
