/*
 * Reads a plain-text measurement log, indexes every line that starts with "Scan", parses one
 * chosen scan's command line and data rows, and plots detector intensity against the first scan
 * axis: linearly in PictureBox1 and as log10 in PictureBox2. Opening or dropping a file copies the
 * log to temp_log.txt in the current directory, AllScanSearch loads it into Linestrings and
 * Scan_list, and the copy is deleted. Button1click then finds the scan, picks a reader by scan
 * mode and redraws. Parsing fills meas_condition, meas_dataset and the graph_region fields, which
 * drawing and mouse zooming share. Results export to .itx, .dat or a spreadsheet.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace LogPlot_v1._2._2
{
	public class Form1 : Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
	
		#region Winuthモジュール
		private FileSystemWatcher watcher;
		#endregion

		#region 変数定義
		//Picturebox1.Image内のグラフ描画エリアの座標を取得
		private Bitmap gPB1_DrawingSurface;
		/// <summary>
		/// Offscreen bitmaps for the linear plot (gPB1_DrawingSurface, above) and the log plot.
		/// Every axis, label and marker is drawn into these, and the Paint handlers only copy them
		/// to the screen, so a plot survives repaints until Draw_Graph_Axis or Draw_Graph_Axis2
		/// clears it.
		/// </summary>
		private Bitmap gPB2_DrawingSurface;

		/// <summary>
		/// Corners of the linear plot frame in PictureBox1 pixels, recomputed by Draw_Graph_Axis:
		/// origin is bottom-left, hor_endpoint bottom-right, ver_endpoint top-left and
		/// cross_endpoint top-right. With the 395 × 320 box set in Form1_Load they are (50,290),
		/// (375,290), (50,20) and (375,20). All scale, marker and mouse math is measured from these
		/// points.
		/// </summary>
		private Point origin_point;
		private Point hor_endpoint;
		private Point ver_endpoint;
		private Point cross_endpoint;

		/// <summary>
		/// The same four frame corners for the log plot in PictureBox2, set by Draw_Graph_Axis2
		/// with the same 50/30/20 pixel margins.
		/// </summary>
		private Point origin_point2;
		private Point hor_endpoint2;
		private Point ver_endpoint2;
		private Point cross_endpoint2;

		/// <summary>
		/// Set to true before ScanSearch runs and cleared by it when the scan number is not found;
		/// Button1click parses and draws only while it is still true.
		/// </summary>
		private bool Scan_number_error_flag1 = false;
		/// <summary>
		/// Becomes true once Draw_Graph_Point has placed a marker; the PictureBox1 mouse handlers
		/// do nothing until then, and both MouseDown handlers also require it.
		/// </summary>
		private bool Graph_flag1 = false;
		/// <summary>
		/// Horizontal pixels between neighbouring markers (plot width divided by
		/// graph_region_division_number). The vertical factor below it is pixels per intensity
		/// unit, chosen so the largest intensity sits 20 px below the top of the frame.
		/// </summary>
		private double def_hor_axis;
		private double coef_ver_axis;

		private bool Scan_number_error_flag2 = false;
		/// <summary>
		/// Graph_flag2 enables the PictureBox2 mouse handlers once Draw_Graph_Point2 has drawn. The
		/// factors below are the log plot's pixels per marker and pixels per decade.
		/// </summary>
		private bool Graph_flag2 = false;
		private double def_hor_axis2;
		private double coef_ver_axis2;

		/// <summary>
		/// Top-left pixel of each drawn marker, indexed like graph_meas_dataset. The mouse handlers
		/// hit-test against these arrays, so they stay valid only until the next redraw rebuilds
		/// them.
		/// </summary>
		private double[] graph_point_position_X;
		private double[] graph_point_position_Y;
		private double[] graph_point_position_X2;
		private double[] graph_point_position_Y2;

		/// <summary>
		/// logFile is the log being read and temp_logFile the working copy that is deleted after
		/// each read. Linestrings holds every line of the log as loaded by the last AllScanSearch,
		/// plus one null entry at the end.
		/// </summary>
		private string logFile;
		private string temp_logFile;
		private string[] Linestrings;

		/// <summary>
		/// Number of lines AllScanSearch counted; Linestrings has one more slot than this.
		/// </summary>
		private int lineCounter;

		private string CurrentFolder;
		private int waittime = 1;


		/// <summary>
		/// Settings of the selected scan, parsed from the line after its "Scan" header. scan_line
		/// is that header's index in Linestrings, and every reader finds the detector line and the
		/// data rows at fixed offsets from it. integration_time keeps the raw token text and is
		/// copied verbatim into every export row.
		/// </summary>
		public struct measurement_condition
		{
			public int scan_number;
			public int scan_line;
			public string scan_command;

			public string scan_mode;
			public string scan_axis1;
			public double scan_axis1_start;
			public double scan_axis1_end;
			public string scan_axis2;
			public double scan_axis2_start;
			public double scan_axis2_end;
			public int division_number;
			public object integration_time;
			public string detector_mode;
			public double dark_current;
			public double multiply_factor;

		}
		private measurement_condition meas_condition;


		/// <summary>
		/// Parallel arrays with one entry per data row; the readers allocate division_number + 1
		/// entries, so rows missing from the log stay zero.
		/// </summary>
		public struct dataset
		{
			public int[] data_number;
			public double[] data_axis1;
			public double[] data_axis2;
			public double[] data_det_intensity;
			public long[] data_moni_intensity;

		}
		/// <summary>
		/// meas_dataset holds every parsed row of the scan. graph_meas_dataset holds only the rows
		/// whose axis value lies inside the current graph region and is rebuilt by each
		/// Draw_Graph_Point call.
		/// </summary>
		private dataset meas_dataset;
		private dataset graph_meas_dataset;


		/// <summary>
		/// Log lines from the block above the selected header, copied by refscan_read_raw_data; the
		/// spreadsheet export writes them into column 12.
		/// </summary>
		private string[] refscan_raw_data;
		private int refscan_raw_data_number;

		/// <summary>
		/// Reader family chosen in Button1click (for example "rockscan" maps to "refscan"); the
		/// spreadsheet export checks it for the raw-line column.
		/// </summary>
		private string temp_scan_mode;


		/// <summary>
		/// Axis range currently plotted and the last index of the points inside it (point count
		/// minus one). Readers set these from the scan command, mouse drags change start and end,
		/// and Draw_Graph_Point resets the division number to what it actually selected.
		/// </summary>
		private double graph_region_start;
		private double graph_region_end;
		private double graph_region_division_number;

		/// <summary>
		/// Snapshot of the region taken after parsing; a right click in PictureBox1 restores the
		/// plot to it.
		/// </summary>
		private double initial_graph_region_start;
		private double initial_graph_region_end;
		private double initial_graph_region_division_number;

		/// <summary>
		/// Graph_flag3 is set after the first linear plot and gates zoom selection. mouse_down_flag
		/// is true only between a left press and its release, which switches MouseMove from point
		/// readout to dragging the region end, and mouse_down_position is the pixel where the drag
		/// began.
		/// </summary>
		private bool Graph_flag3 = false;
		private bool mouse_down_flag = false;
		private Point mouse_down_position = new Point();

		/// <summary>
		/// Row m of Scan_list holds the Linestrings index of the m-th "Scan" header in column 0 and
		/// its scan number in column 1. It has 10001 rows, so a log with more headers throws
		/// IndexOutOfRangeException in AllScanSearch. TTL_number_scan counts the rows filled.
		/// </summary>
		private int[,] Scan_list;
		private int TTL_number_scan;
		#endregion

		/// <summary>
		/// Each control property below has the same setter: it detaches this form's handlers from
		/// the control being replaced, stores the new one and attaches the handlers to it. The
		/// assignments in InitializeComponent are therefore what wires the events, and the
		/// synchronized attribute locks the form instance during the swap.
		/// </summary>
		internal virtual Button Button4
		{
			get
			{
				return _Button4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Button4 != null)
				{
					_Button4.Click -= Button4_Click;
				}
				_Button4 = value;
				if (_Button4 != null)
				{
					_Button4.Click += Button4_Click;
				}
			}
		}
		internal virtual Button Button3
		{
			get
			{
				return _Button3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Button3 != null)
				{
					_Button3.Click -= Button3_Click;
				}
				_Button3 = value;
				if (_Button3 != null)
				{
					_Button3.Click += Button3_Click;
				}
			}
		}
		internal virtual Button Button5
		{
			get
			{
				return _Button5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Button5 != null)
				{
					_Button5.Click -= Button5_Click;
				}
				_Button5 = value;
				if (_Button5 != null)
				{
					_Button5.Click += Button5_Click;
				}
			}
		}
		internal virtual Label Label_date
		{
			get
			{
				return _Label_date;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Label_date != null)
				{
				}
				_Label_date = value;
				if (_Label_date != null)
				{
				}
			}
		}
		/// <summary>
		/// PictureBox2 receives the log plot's paint handler and the same hover, drag and reset
		/// mouse handlers as PictureBox1.
		/// </summary>
		internal virtual PictureBox PictureBox2
		{
			get
			{
				return _PictureBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_PictureBox2 != null)
				{
					_PictureBox2.Paint -= PictureBox2_Paint;
					_PictureBox2.MouseMove -= PictureBox2_MouseMove;
					_PictureBox2.MouseUp -= PictureBox2_MouseUp;
					_PictureBox2.MouseDown -= PictureBox2_MouseDown;
				}
				_PictureBox2 = value;
				if (_PictureBox2 != null)
				{
					_PictureBox2.Paint += PictureBox2_Paint;
					_PictureBox2.MouseMove += PictureBox2_MouseMove;
					_PictureBox2.MouseUp += PictureBox2_MouseUp;
					_PictureBox2.MouseDown += PictureBox2_MouseDown;
				}
			}
		}
		internal virtual TextBox TextBox_division_number
		{
			get
			{
				return _TextBox_division_number;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_TextBox_division_number != null)
				{
				}
				_TextBox_division_number = value;
				if (_TextBox_division_number != null)
				{
				}
			}
		}
		internal virtual MenuItem MenuItem3
		{
			get
			{
				return _MenuItem3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_MenuItem3 != null)
				{
				}
				_MenuItem3 = value;
				if (_MenuItem3 != null)
				{
				}
			}
		}
		internal virtual MenuItem MenuItem4
		{
			get
			{
				return _MenuItem4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_MenuItem4 != null)
				{
					_MenuItem4.Click -= MenuItem4_Click;
				}
				_MenuItem4 = value;
				if (_MenuItem4 != null)
				{
					_MenuItem4.Click += MenuItem4_Click;
				}
			}
		}
		internal virtual Button Button_graph_redraw
		{
			get
			{
				return _Button_graph_redraw;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Button_graph_redraw != null)
				{
					_Button_graph_redraw.Click -= Button_graph_redraw_Click;
				}
				_Button_graph_redraw = value;
				if (_Button_graph_redraw != null)
				{
					_Button_graph_redraw.Click += Button_graph_redraw_Click;
				}
			}
		}
		internal virtual MenuItem MenuItem2
		{
			get
			{
				return _MenuItem2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_MenuItem2 != null)
				{
					_MenuItem2.Click -= MenuItem2_Click;
				}
				_MenuItem2 = value;
				if (_MenuItem2 != null)
				{
					_MenuItem2.Click += MenuItem2_Click;
				}
			}
		}
		internal virtual TextBox TextBox_end
		{
			get
			{
				return _TextBox_end;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_TextBox_end != null)
				{
				}
				_TextBox_end = value;
				if (_TextBox_end != null)
				{
				}
			}
		}
		internal virtual MenuItem MenuItem1
		{
			get
			{
				return _MenuItem1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_MenuItem1 != null)
				{
				}
				_MenuItem1 = value;
				if (_MenuItem1 != null)
				{
				}
			}
		}
		/// <summary>
		/// Choosing an entry in the scan list parses the scan number out of the entry text and
		/// plots that scan at once.
		/// </summary>
		internal virtual ComboBox ComboBox1
		{
			get
			{
				return _ComboBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_ComboBox1 != null)
				{
					_ComboBox1.SelectedIndexChanged -= ComboBox1_SelectedIndexChanged;
				}
				_ComboBox1 = value;
				if (_ComboBox1 != null)
				{
					_ComboBox1.SelectedIndexChanged += ComboBox1_SelectedIndexChanged;
				}
			}
		}
		internal virtual TextBox TextBox_start
		{
			get
			{
				return _TextBox_start;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_TextBox_start != null)
				{
				}
				_TextBox_start = value;
				if (_TextBox_start != null)
				{
				}
			}
		}
		internal virtual MainMenu MainMenu1
		{
			get
			{
				return _MainMenu1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_MainMenu1 != null)
				{
				}
				_MainMenu1 = value;
				if (_MainMenu1 != null)
				{
				}
			}
		}
		internal virtual CheckBox CheckBox1
		{
			get
			{
				return _CheckBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_CheckBox1 != null)
				{
				}
				_CheckBox1 = value;
				if (_CheckBox1 != null)
				{
				}
			}
		}
		/// <summary>
		/// PictureBox1 is wired for painting the linear bitmap, showing values under the cursor and
		/// choosing a zoom range by dragging.
		/// </summary>
		internal virtual PictureBox PictureBox1
		{
			get
			{
				return _PictureBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_PictureBox1 != null)
				{
					_PictureBox1.Paint -= PictureBox1_Paint;
					_PictureBox1.MouseEnter -= PictureBox1_MouseEnter;
					_PictureBox1.MouseMove -= PictureBox1_MouseMove;
					_PictureBox1.MouseUp -= PictureBox1_MouseUp;
					_PictureBox1.MouseDown -= PictureBox1_MouseDown;
				}
				_PictureBox1 = value;
				if (_PictureBox1 != null)
				{
					_PictureBox1.Paint += PictureBox1_Paint;
					_PictureBox1.MouseEnter += PictureBox1_MouseEnter;
					_PictureBox1.MouseMove += PictureBox1_MouseMove;
					_PictureBox1.MouseUp += PictureBox1_MouseUp;
					_PictureBox1.MouseDown += PictureBox1_MouseDown;
				}
			}
		}
		internal virtual OpenFileDialog OpenFileDialog1
		{
			get
			{
				return _OpenFileDialog1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_OpenFileDialog1 != null)
				{
				}
				_OpenFileDialog1 = value;
				if (_OpenFileDialog1 != null)
				{
				}
			}
		}
		internal virtual TextBox TextBox1
		{
			get
			{
				return _TextBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_TextBox1 != null)
				{
				}
				_TextBox1 = value;
				if (_TextBox1 != null)
				{
				}
			}
		}
		internal virtual SaveFileDialog SaveFileDialog1
		{
			get
			{
				return _SaveFileDialog1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_SaveFileDialog1 != null)
				{
				}
				_SaveFileDialog1 = value;
				if (_SaveFileDialog1 != null)
				{
				}
			}
		}
		internal virtual Button Button2
		{
			get
			{
				return _Button2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Button2 != null)
				{
					_Button2.Click -= Button2_Click;
				}
				_Button2 = value;
				if (_Button2 != null)
				{
					_Button2.Click += Button2_Click;
				}
			}
		}
		[STAThread]
		public static void Main()
		{
			Application.Run(new Form1());
		}


		internal virtual Label Label2
		{
			get
			{
				return _Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Label2 != null)
				{
				}
				_Label2 = value;
				if (_Label2 != null)
				{
				}
			}
		}
		internal virtual TextBox TextBox2
		{
			get
			{
				return _TextBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_TextBox2 != null)
				{
				}
				_TextBox2 = value;
				if (_TextBox2 != null)
				{
				}
			}
		}
		internal virtual Button Button1
		{
			get
			{
				return _Button1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Button1 != null)
				{
					_Button1.Click -= Button1_Click;
				}
				_Button1 = value;
				if (_Button1 != null)
				{
					_Button1.Click += Button1_Click;
				}
			}
		}//of Dim
		
		
		/// <summary>
		/// Hooks drag-and-drop and Load before InitializeComponent so the handlers are in place
		/// before the form is shown, and allocates the fixed 10001-row scan index.
		/// </summary>
		public Form1()
		{
			DragEnter += form1_DragEnter;
			DragDrop += form1_DragDrop;
			Load += Form1_Load;

			watcher = new FileSystemWatcher();
			Scan_number_error_flag1 = false;
			Graph_flag1 = false;
			Scan_number_error_flag2 = false;
			Graph_flag2 = false;
			waittime = 1;
			Graph_flag3 = false;
			mouse_down_flag = false;
			Scan_list =new int[ 10000+1, 2] ;

			//
			// Windowsフォーム デザイナ サポートに必要です
			//
			InitializeComponent();
		}
		#region 
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		 protected override void  Dispose(bool disposing)
		{
			// Releases designer components only on an explicit Dispose; the bitmaps and the
			// watcher are left to the base class and the garbage collector.
			if (disposing) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		
		#region Windows フォーム デザイナで生成されたコード 		
		private Button _Button4;
		private Button _Button3;
		private Button _Button5;
		private Label _Label_date;
		private PictureBox _PictureBox2;
		private TextBox _TextBox_division_number;
		private MenuItem _MenuItem3;
		private MenuItem _MenuItem4;
		private Button _Button_graph_redraw;
		private MenuItem _MenuItem2;
		private TextBox _TextBox_end;
		private MenuItem _MenuItem1;
		private ComboBox _ComboBox1;
		private TextBox _TextBox_start;
		private MainMenu _MainMenu1;
		private CheckBox _CheckBox1;
		private PictureBox _PictureBox1;
		private OpenFileDialog _OpenFileDialog1;
		private TextBox _TextBox1;
		private SaveFileDialog _SaveFileDialog1;
		private Button _Button2;
		private Label _Label2;
		private TextBox _TextBox2;
		private Button _Button1;

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (Form1));
			TextBox1 = new TextBox();
			PictureBox1 = new PictureBox();
			MainMenu1 = new MainMenu();
			MenuItem1 = new MenuItem();
			MenuItem2 = new MenuItem();
			MenuItem3 = new MenuItem();
			MenuItem4 = new MenuItem();
			OpenFileDialog1 = new OpenFileDialog();
			Label2 = new Label();
			TextBox2 = new TextBox();
			Button1 = new Button();
			Button2 = new Button();
			ComboBox1 = new ComboBox();
			PictureBox2 = new PictureBox();
			Button3 = new Button();
			Button4 = new Button();
			SaveFileDialog1 = new SaveFileDialog();
			CheckBox1 = new CheckBox();
			TextBox_start = new TextBox();
			TextBox_end = new TextBox();
			TextBox_division_number = new TextBox();
			Button_graph_redraw = new Button();
			Label_date = new Label();
			Button5 = new Button();
			SuspendLayout();
			//
			//TextBox1
			//
			TextBox1.Location = new System.Drawing.Point(30, 64);
			TextBox1.Multiline = true;
			TextBox1.Name = "TextBox1";
			TextBox1.ScrollBars = ScrollBars.Vertical;
			TextBox1.Size = new System.Drawing.Size(350, 280);
			TextBox1.TabIndex = 0;
			TextBox1.Text = "";
			//
			//PictureBox1
			//
			PictureBox1.BackColor = Color.FromArgb(192, 255, 255);
			PictureBox1.Location = new System.Drawing.Point(0, 30);
			PictureBox1.Name = "PictureBox1";
			PictureBox1.Size = new System.Drawing.Size(400, 320);
			PictureBox1.TabIndex = 1;
			PictureBox1.TabStop = false;
			//
			//MainMenu1
			//
			MainMenu1.MenuItems.AddRange(new MenuItem[] {MenuItem1});
			//
			//MenuItem1
			//
			MenuItem1.Index = 0;
			MenuItem1.MenuItems.AddRange(new MenuItem[] {MenuItem2, MenuItem3, MenuItem4});
			MenuItem1.Text = "File";
			//
			//MenuItem2
			//
			MenuItem2.Index = 0;
			MenuItem2.Text = "Open";
			//
			//MenuItem3
			//
			MenuItem3.Index = 1;
			MenuItem3.Text = "-";
			//
			//MenuItem4
			//
			MenuItem4.Index = 2;
			MenuItem4.Text = "Exit";
			//
			//Label2
			//
			Label2.Location = new System.Drawing.Point(8, 10);
			Label2.Name = "Label2";
			Label2.Size = new System.Drawing.Size(100, 20);
			Label2.TabIndex = 3;
			Label2.Text = "Label2";
			//
			//TextBox2
			//
			TextBox2.Location = new System.Drawing.Point(110, 5);
			TextBox2.Multiline = true;
			TextBox2.Name = "TextBox2";
			TextBox2.Size = new System.Drawing.Size(60, 20);
			TextBox2.TabIndex = 4;
			TextBox2.Text = "";
			//
			//Button1
			//
			Button1.Location = new System.Drawing.Point(144, 8);
			Button1.Name = "Button1";
			Button1.Size = new System.Drawing.Size(80, 20);
			Button1.TabIndex = 5;
			Button1.Text = "Button1";
			//
			//Button2
			//
			Button2.BackColor = Color.White;
			Button2.Image = ((Image) (resources.GetObject("Button2.Image")));
			Button2.Location = new System.Drawing.Point(500, 1);
			Button2.Name = "Button2";
			Button2.Size = new System.Drawing.Size(28, 28);
			Button2.TabIndex = 6;
			//
			//ComboBox1
			//
			ComboBox1.Location = new System.Drawing.Point(20, 5);
			ComboBox1.MaxDropDownItems = 20;
			ComboBox1.Name = "ComboBox1";
			ComboBox1.Size = new System.Drawing.Size(364, 20);
			ComboBox1.TabIndex = 8;
			ComboBox1.Text = "Scan List";
			//
			//PictureBox2
			//
			PictureBox2.BackColor = Color.FromArgb(255, 224, 192);
			PictureBox2.Location = new System.Drawing.Point(400, 32);
			PictureBox2.Name = "PictureBox2";
			PictureBox2.Size = new System.Drawing.Size(400, 320);
			PictureBox2.TabIndex = 9;
			PictureBox2.TabStop = false;
			//
			//Button3
			//
			Button3.BackColor = Color.White;
			Button3.Location = new System.Drawing.Point(400, 5);
			Button3.Name = "Button3";
			Button3.Size = new System.Drawing.Size(50, 20);
			Button3.TabIndex = 10;
			Button3.Text = "更新";
			//
			//Button4
			//
			Button4.BackColor = Color.White;
			Button4.Image = ((Image) (resources.GetObject("Button4.Image")));
			Button4.Location = new System.Drawing.Point(550, 1);
			Button4.Name = "Button4";
			Button4.Size = new System.Drawing.Size(28, 28);
			Button4.TabIndex = 11;
			//
			//SaveFileDialog1
			//
			SaveFileDialog1.FileName = "doc1";
			//
			//CheckBox1
			//
			CheckBox1.Location = new System.Drawing.Point(580, 5);
			CheckBox1.Name = "CheckBox1";
			CheckBox1.Size = new System.Drawing.Size(76, 24);
			CheckBox1.TabIndex = 12;
			CheckBox1.Text = "igor起動";
			//
			//TextBox_start
			//
			TextBox_start.Location = new System.Drawing.Point(24, 352);
			TextBox_start.Name = "TextBox_start";
			TextBox_start.Size = new System.Drawing.Size(64, 19);
			TextBox_start.TabIndex = 13;
			TextBox_start.Text = "";
			//
			//TextBox_end
			//
			TextBox_end.Location = new System.Drawing.Point(96, 352);
			TextBox_end.Name = "TextBox_end";
			TextBox_end.Size = new System.Drawing.Size(64, 19);
			TextBox_end.TabIndex = 14;
			TextBox_end.Text = "";
			//
			//TextBox_division_number
			//
			TextBox_division_number.Location = new System.Drawing.Point(168, 352);
			TextBox_division_number.Name = "TextBox_division_number";
			TextBox_division_number.Size = new System.Drawing.Size(64, 19);
			TextBox_division_number.TabIndex = 15;
			TextBox_division_number.Text = "";
			//
			//Button_graph_redraw
			//
			Button_graph_redraw.Location = new System.Drawing.Point(152, 384);
			Button_graph_redraw.Name = "Button_graph_redraw";
			Button_graph_redraw.TabIndex = 16;
			Button_graph_redraw.Text = "変更";
			Button_graph_redraw.Visible = false;
			//
			//Label_date
			//
			Label_date.BackColor = Color.White;
			Label_date.Location = new System.Drawing.Point(240, 352);
			Label_date.Name = "Label_date";
			Label_date.Size = new System.Drawing.Size(456, 24);
			Label_date.TabIndex = 17;
			//
			//Button5
			//
			Button5.BackColor = Color.White;
			Button5.Font = new System.Drawing.Font("MS UI Gothic", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (128)));
			Button5.Location = new System.Drawing.Point(650, 1);
			Button5.Name = "Button5";
			Button5.Size = new System.Drawing.Size(28, 28);
			Button5.TabIndex = 18;
			Button5.Text = "dat";
			//
			//Form1
			//
			AllowDrop = true;
			AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			BackColor = Color.FromArgb(255, 192, 192);
			ClientSize = new System.Drawing.Size(792, 345);
			Controls.AddRange(new Control[] {Button5, Label_date, Button_graph_redraw, TextBox_division_number, TextBox_end, TextBox_start, CheckBox1, Button4, Button3, PictureBox2, ComboBox1, Button2, Button1, TextBox2, Label2, PictureBox1, TextBox1});
			MaximizeBox = false;
			Menu = MainMenu1;
			Name = "Form1";
			Text = "Form1";
			ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Overrides the InitializeComponent layout at startup: sets an 800 × 400 form, splits it
		/// into two equal plot boxes and hides every control that is useful only after a log is
		/// opened or a scan is chosen. It finishes by creating both bitmaps and drawing empty
		/// frames.
		/// </summary>
		private void Form1_Load(Object sender, EventArgs e)
		{
			Text = "LogPlot_v1.2";
			Width = 800;
			Height = 400;
			TextBox TB1 = TextBox1;
			TB1.Text = "";
			TB1.Multiline = true;
			TB1.ScrollBars = ScrollBars.Vertical;
			TB1.Width = 350;
			TB1.Height = Height - 150;
			// The log text box is placed at x = 800, the form's own width; status text still
			// builds up in it.
			TB1.Left = 800;
			TB1.Top = 80;
			TB1.Visible = true;

			PictureBox PB1 = PictureBox1;
			PB1.Left = 0;
			PB1.Top = 30;
			// Each plot box is round(800 / 2 + 5 − 10) = 395 px wide and 400 − 80 = 320 px high,
			// and PictureBox2 starts at x = 400.
			PB1.Width = (int) System.Math.Round(Width/2.0+5 - 10.0);
			PB1.Height = Height-80;


			PictureBox PB2 = PictureBox2;
			PB2.Left = (int) System.Math.Round(Width/2.0);
			PB2.Top = 30;
			PB2.Width = (int) System.Math.Round(Width/2.0+5 - 10.0);
			PB2.Height = Height-80;

			Label La1 = Label2;
			La1.Left = 8;
			La1.Top = 10;
			La1.Width = 100;
			La1.Height = 20;
			La1.Text = "";
			La1.Visible = false;

			Button B1 = Button1;
			B1.Left = 180;
			B1.Top = 5;
			B1.Width = 60;
			B1.Height = 20;
			B1.Text = "";
			B1.Visible = false;

			Button B2 = Button2;
			B2.Left = 480;
			B2.Top = 1;
			B2.Width = 28;
			B2.Height = 28;
			B2.Text = "";
			B2.Visible = false;



			Button B3 = Button3;
			B3.Left = 400;
			B3.Top = 5;
			B3.Width = 50;
			B3.Height = 20;
			B3.Text = "";
			B3.Visible = false;


			Button B4 = Button4;
			B4.Left = 530;
			B4.Top = 1;
			B4.Width = 28;
			B4.Height = 28;
			B4.Text = "";
			B4.Visible = false;



			Button B5 = Button5;
			B5.Left = 650;
			B5.Top = 1;
			B5.Width = 28;
			B5.Height = 28;
			B5.Text = "";
			B5.Visible = false;


			CheckBox CB1 = CheckBox1;
			CB1.Left = 560;
			CB1.Top = 5;
			CB1.Visible = false;


			TextBox TB2 = TextBox2;
			TB2.Left = 110;
			TB2.Top = 5;
			TB2.Width = 60;
			TB2.Height = 20;
			TB2.Text = "";
			TB2.Visible = false;

			ComboBox CB2 = ComboBox1;
			CB2.Visible = false;
			CB2.Left = 20;
			CB2.Top = 5;


			// Both bitmaps take PictureBox1's client size, which equals PictureBox2's because both
			// boxes were just given the same 395 × 320 size.
			gPB1_DrawingSurface =
				new Bitmap(PictureBox1.ClientRectangle.Width, PictureBox1.ClientRectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
			gPB2_DrawingSurface =
				new Bitmap(PictureBox1.ClientRectangle.Width, PictureBox1.ClientRectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);

			// Draws empty frames so the first Paint has something to copy and the corner fields
			// are set before any mouse event can read them.
			Draw_Graph_Axis();
			Draw_Graph_Axis2();

		}
		/// <summary>
		/// Copies the finished bitmap; drawing methods call Refresh after changing the bitmap so
		/// this runs again.
		/// </summary>
		private void PictureBox1_Paint(Object sender, PaintEventArgs e)
		{
			e.Graphics.DrawImage(gPB1_DrawingSurface, 0, 0, gPB1_DrawingSurface.Width, gPB1_DrawingSurface.Height);
		}
		private void PictureBox2_Paint(Object sender, PaintEventArgs e)
		{
			e.Graphics.DrawImage(gPB2_DrawingSurface, 0, 0, gPB2_DrawingSurface.Width, gPB2_DrawingSurface.Height);
		}

		/// <summary>
		/// Clears the linear bitmap and draws an empty frame. Every call recomputes the corner
		/// fields from PictureBox1's current size, and all later label, scale, marker and hit-test
		/// code reads them, so this must run before any other drawing on the bitmap;
		/// Draw_Graph_Frame calls it first.
		/// </summary>
		private void Draw_Graph_Axis()
		{
			Graphics DrawAxisGraphics;

			Pen BlackPen = new Pen(Color.Black, 1);
			DrawAxisGraphics = Graphics.FromImage(gPB1_DrawingSurface);
			DrawAxisGraphics.Clear(Color.FromArgb(255, 192, 255, 255));
			origin_point = new Point(50, PictureBox1.Height - 30);
			hor_endpoint = new Point(PictureBox1.Width - 20, PictureBox1.Height - 30);
			ver_endpoint = new Point(50, 20);
			cross_endpoint = new Point(PictureBox1.Width - 20, 20);
			DrawAxisGraphics.DrawLine(BlackPen, origin_point, hor_endpoint);
			DrawAxisGraphics.DrawLine(BlackPen, origin_point, ver_endpoint);
			DrawAxisGraphics.DrawLine(BlackPen, ver_endpoint, cross_endpoint);
			DrawAxisGraphics.DrawLine(BlackPen, hor_endpoint, cross_endpoint);
			SolidBrush FillBrush = new SolidBrush(Color.FromArgb(200, 255, 255, 128));
			// The fill starts one pixel inside the frame and is one pixel shorter, so the black
			// border stays visible: for the 395 × 320 box the fill is 324 × 269 px at (51,21).
			DrawAxisGraphics.FillRectangle(FillBrush, origin_point.X + 1,
			                               ver_endpoint.Y + 1, hor_endpoint.X - origin_point.X - 1, origin_point.Y - ver_endpoint.Y - 1);
			FillBrush.Dispose();
			BlackPen.Dispose();
			DrawAxisGraphics.Dispose();

		}

		/// <summary>
		/// Same as Draw_Graph_Axis for PictureBox2 and gPB2_DrawingSurface, with a different
		/// background colour.
		/// </summary>
		private void Draw_Graph_Axis2()
		{
			Graphics DrawAxisGraphics;

			Pen BlackPen = new Pen(Color.Black, 1);
			DrawAxisGraphics = Graphics.FromImage(gPB2_DrawingSurface);
			DrawAxisGraphics.Clear(Color.FromArgb(255, 190, 200, 255));
			origin_point2 = new Point(50, PictureBox2.Height - 30);
			hor_endpoint2 = new Point(PictureBox2.Width - 20, PictureBox2.Height - 30);
			ver_endpoint2 = new Point(50, 20);
			cross_endpoint2 = new Point(PictureBox2.Width - 20, 20);
			DrawAxisGraphics.DrawLine(BlackPen, origin_point2, hor_endpoint2);
			DrawAxisGraphics.DrawLine(BlackPen, origin_point2, ver_endpoint2);
			DrawAxisGraphics.DrawLine(BlackPen, ver_endpoint2, cross_endpoint2);
			DrawAxisGraphics.DrawLine(BlackPen, hor_endpoint2, cross_endpoint2);
			SolidBrush FillBrush = new SolidBrush(Color.FromArgb(200, 255, 255, 128));
			DrawAxisGraphics.FillRectangle(FillBrush, origin_point2.X + 1,
			                               ver_endpoint2.Y + 1, hor_endpoint2.X - origin_point2.X - 1, origin_point2.Y - ver_endpoint2.Y - 1);
			FillBrush.Dispose();
			BlackPen.Dispose();
			DrawAxisGraphics.Dispose();

		}

		/// <summary>
		/// File &gt; Open: shows the dialog and returns on Cancel, then resets the title, scan
		/// list, text and both plots before building the scan list from a fresh copy of the log.
		/// </summary>
		private void MenuItem2_Click(System.Object sender, System.EventArgs e)
		{
			OpenFileDialog1.Filter = "Logファイル|*.*";
			DialogResult dialogResult = OpenFileDialog1.ShowDialog();
			if (dialogResult == DialogResult.OK)
				logFile = OpenFileDialog1.FileName;
			else if (dialogResult == DialogResult.Cancel)
				return;

			Text = "LogPlot_v1.2";
			Text = Text + "  " + logFile;

			Label2.Visible = true;
			Label2.Text = "";
			Button1.Text = "入力";

			ComboBox1.Visible = true;

			TextBox2.Text = "";
			TextBox1.Clear();
			ComboBox1.Items.Clear();
			ComboBox1.Text = "Scan List";
			Draw_Graph_Axis();
			Draw_Graph_Axis2();
			Refresh();

			// The temporary copy goes in the process's current directory as it is when this line
			// runs, so the same path must be rebuilt wherever the copy is made or deleted.
			CurrentFolder = FileSystem.CurDir();
			temp_logFile = CurrentFolder + "\\temp_log.txt";

			// Dir returns only the file name part of logFile, so the log box shows the name
			// without its folder.
			TextBox1.Text = TextBox1.Text + FileSystem.Dir(logFile, FileAttribute.Normal) + "\r\n";
			// Order matters: AllScanSearch reads temp_logFile rather than logFile, so the copy
			// must exist first, and Kill removes it afterwards; the original log is only ever read
			// by the copy.
			CopyLogFile();
			AllScanSearch();
			FileSystem.Kill(temp_logFile);

		}
		/// <summary>
		/// Accepts only file drops and shows the copy cursor; other data keeps the default effect
		/// of None, so DragDrop is not raised for it.
		/// </summary>
		private void form1_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{

			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;

			}

		}
		/// <summary>
		/// Uses only the first dropped file and then runs the same reset and load sequence as File
		/// &gt; Open; the path appended to the log box is wiped by the Clear a few lines later.
		/// </summary>
		private void form1_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			string[] droppedFiles = (string[]) e.Data.GetData(DataFormats.FileDrop);
			TextBox1.Text = TextBox1.Text + droppedFiles[0];
			logFile = droppedFiles[0];

			Text = "LogPlot_v1.2";
			Text = Text + "  " + logFile;

			Label2.Visible = true;
			Label2.Text = "";
			Button1.Text = "入力";

			ComboBox1.Visible = true;

			TextBox2.Text = "";
			TextBox1.Clear();
			ComboBox1.Items.Clear();
			ComboBox1.Text = "Scan List";
			Draw_Graph_Axis();
			Draw_Graph_Axis2();
			Refresh();

			CurrentFolder = FileSystem.CurDir();
			temp_logFile = CurrentFolder + "\\temp_log.txt";

			TextBox1.Text = TextBox1.Text + FileSystem.Dir(logFile, FileAttribute.Normal) + "\r\n";
			CopyLogFile();
			AllScanSearch();
			FileSystem.Kill(temp_logFile);

		}


		private void OnChanged(System.Object source, FileSystemEventArgs e)
		{
		}


		/// <summary>
		/// Reloads the log and replots the scan number still in TextBox2, so rows written to the
		/// log since the last load appear. The scan list is cleared first because AllScanSearch
		/// only appends entries.
		/// </summary>
		private void Button3_Click(System.Object sender, System.EventArgs e)
		{
			ComboBox1.Items.Clear();
			CopyLogFile();
			AllScanSearch();
			FileSystem.Kill(temp_logFile);
			TextBox1.Text = TextBox1.Text + " ファイルサイズ変更\r\n";

			Button1click();
		}


		/// <summary>
		/// Saves the current scan as an .itx text file named "Scan" plus the scan number by
		/// default: a header, a WAVES line naming four waves (for scan 12, angle_Scan12,
		/// det_Scan12, Monitor_Scan12 and sec_Scan12), one data row per point between BEGIN and
		/// END, then "X" command lines that build a table and a styled graph.
		/// </summary>
		private void Button4_Click(System.Object sender, System.EventArgs e)
		{
			string SaveFileName = "";
			SaveFileDialog1.FileName = "Scan" + (meas_condition.scan_number);
			SaveFileDialog1.Filter = "itxファイル(*.itx)|*.itx";
			if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
				SaveFileName = SaveFileDialog1.FileName;
			if ((SaveFileName != ""))
			{
				int i;
				try
				{
					// File number 1 is also used by AllScanSearch; the finally block closes it
					// whether or not writing fails.
					FileSystem.FileOpen(1, SaveFileName, OpenMode.Output, OpenAccess.Default, OpenShare.Default, -1);
					FileSystem.Print(1, "IGOR" + "\r\n");
					FileSystem.Print(1, new object[] {"WAVES/O angle_Scan" + meas_condition.scan_number + ", det_Scan" + meas_condition.scan_number + " , Monitor_Scan" + meas_condition.scan_number + " , sec_Scan" + meas_condition.scan_number + "\r\n"});
					FileSystem.Print(1, "BEGIN" + "\r\n");
					// Writes all division_number + 1 entries, so when the reader stopped early at
					// an empty log line the unread rows are written as zeros. The axis is written
					// with 4 decimals and the intensity with 12.
					for (i = 0; i <= meas_condition.division_number; i++)
					{
						FileSystem.Print(1, Strings.Format(meas_dataset.data_axis1[i], "0.0000") + " " + Strings.Format(meas_dataset.data_det_intensity[i], "0.000000000000") + " " + Conversions.ToString(meas_dataset.data_moni_intensity[i]) + " " + meas_condition.integration_time + "\r\n");
					}
					FileSystem.Print(1, "END" + "\r\n");
					FileSystem.Print(1, "X Edit" + "\r\n");
					FileSystem.Print(1, new object[] {"X appendtotable angle_Scan" + meas_condition.scan_number + ", det_Scan" + meas_condition.scan_number + " , Monitor_Scan" + meas_condition.scan_number + " , sec_Scan" + meas_condition.scan_number + "\r\n"});
					FileSystem.Print(1, new object[] {"X Display det_Scan" + meas_condition.scan_number + " vs angle_Scan" + meas_condition.scan_number + "\r\n"});
					FileSystem.Print(1, "X ModifyGraph mode=4" + "\r\n");
					FileSystem.Print(1, "X ModifyGraph marker=19" + "\r\n");
					FileSystem.Print(1, "X ModifyGraph gfSize=18" + "\r\n");
					FileSystem.Print(1, "X ModifyGraph width=340,height=227" + "\r\n");
					FileSystem.Print(1, "X ModifyGraph tick=2,btLen=5" + "\r\n");
					FileSystem.Print(1, "X ModifyGraph mirror=1" + "\r\n");
					FileSystem.Print(1, "X ModifyGraph marker=8,rgb=(0,15872,65280)" + "\r\n");
					FileSystem.Print(1, "X Legend/C/N=text0/A=RC" + "\r\n");


				}
				catch (Exception exc) 
				{ProjectData.SetProjectError(exc);
					Interaction.MsgBox("書き込みエラーです。", 0, null);
					ProjectData.ClearProjectError();

				}
				finally
				{
					FileSystem.FileClose(new int[]{1});
				}
			}
			// When the checkbox is ticked, opens the saved file with whatever program the system
			// associates with .itx.
			if (CheckBox1.Checked == true && SaveFileName != "")
			{
				System.Diagnostics.Process.Start(SaveFileName);
			}

		}
		private void Button1_Click(System.Object sender, System.EventArgs e)
		{
			Button1click();
		}
		/// <summary>
		/// Main pipeline for one scan: takes the number from TextBox2, shows the export and reload
		/// controls, finds the scan's header, reads its mode and dispatches to the matching
		/// condition and data readers, then draws both plots. A non-numeric TextBox2 makes
		/// Conversions.ToInteger throw.
		/// </summary>
		private void Button1click()
		{
			if (TextBox2.Text == "")
				Interaction.MsgBox("Scanﾅﾝﾊﾞｰを入力してください", 0, null);
			else
			{

				meas_condition.scan_number = Conversions.ToInteger(TextBox2.Text);
				Button2.Visible = true;
				Button2.Text = "";
				Button3.Visible = true;
				Button3.Text = "更新";
				Button4.Visible = true;
				Button4.Text = "";
				Button5.Visible = true;
				Button5.Text = "dat";
				CheckBox1.Visible = true;

				meas_condition.dark_current = 100.0;
				meas_condition.multiply_factor = 10000;

				CurrentFolder = FileSystem.CurDir();
				temp_logFile = CurrentFolder + "\\temp_log.txt";
				// ScanSearch and every reader work on Linestrings as loaded by the last
				// AllScanSearch, so rows appended to the log since then are seen only after
				// Button3 or reopening the file.
				Scan_number_error_flag1 = true;
				CopyLogFile();
				ScanSearch();

				// ReadScanmode must follow ScanSearch because it splits the scan_command that
				// ScanSearch sets.
				ReadScanmode();
				FileSystem.Kill(temp_logFile);



				if (Scan_number_error_flag1 == true)
				{

					TextBox1.Text = TextBox1.Text + "Scanモード　：　" + meas_condition.scan_mode + "\r\n";

					//Scanﾓｰﾄﾞの読み出し
					switch (meas_condition.scan_mode)
					{
						case "ascan":
							temp_scan_mode = "ascan";
							break;
						case "ascan_s1hor":
						case "ascan_s1ver":
							temp_scan_mode = "ascan";
							break;
						case "ascan_s2hor":
						case "ascan_s2ver":
							temp_scan_mode = "ascan";
							break;
						case "ascan_s3hor":
						case "ascan_s3ver":
							temp_scan_mode = "ascan";
							break;
						case "a2scan":
							temp_scan_mode = "a2scan";
							break;
						case "a3scan":
							temp_scan_mode = "a3scan";
							break;
						case "a4scan":
							temp_scan_mode = "a4scan";
							break;
						case "ascan_dth1":
							temp_scan_mode = "ascan_dth1";
							break;
						case "dth1scan":
							temp_scan_mode = "ascan_dth1";
							break;
						case "ascan_x2":
							temp_scan_mode = "ascan_dth1";
							break;
						case "ascan_gap":
							temp_scan_mode = "ascan_dth1";
							break;
						case "refscan":
							temp_scan_mode = "refscan";
							break;
						case "rockscan":
							temp_scan_mode = "refscan";
							break;
						case "GISAXS_H":
							temp_scan_mode = "refscan";
							break;
						case "refsax":
							temp_scan_mode = "refscan";
							break;
						case "GISAXS_V":
							temp_scan_mode = "refscan";
							break;
						case "ascanmono":
							temp_scan_mode = "ascan";
							break;
						case "oscpd_scan":
							temp_scan_mode = "oscpd_scan";
							break;
						case "oscpd_fscan":
							temp_scan_mode = "oscpd_scan";
							break;
						default:
							Interaction.MsgBox("対応してません", 0, null);
							return;
					}//EOC
					// Each branch runs the condition reader before the data reader because the
					// data reader sizes its arrays from division_number and finds the rows
					// relative to scan_line. It then draws frames before points because the frame
					// methods clear the bitmaps.
					if (temp_scan_mode == "ascan")
					{
						ReadMeascondition_ascan();
						readdata_ascan();
						Draw_Graph_Frame();
						Draw_Graph_Frame2();
						Draw_Graph_Point();
						Draw_Graph_Point2();
					}
					else if (temp_scan_mode == "a2scan")
					{
						ReadMeascondition_a2scan();
						readdata_a2scan();
						Draw_Graph_Frame();
						Draw_Graph_Frame2();
						Draw_Graph_Point();
						Draw_Graph_Point2();
					}
					else if (temp_scan_mode == "a3scan")
					{
						ReadMeascondition_a3scan();
						readdata_a3scan();
						Draw_Graph_Frame();
						Draw_Graph_Frame2();
						Draw_Graph_Point();
						Draw_Graph_Point2();

					}
					else if (temp_scan_mode == "a4scan")
					{
						ReadMeascondition_a4scan();
						readdata_a4scan();
						Draw_Graph_Frame();
						Draw_Graph_Frame2();
						Draw_Graph_Point();
						Draw_Graph_Point2();
					}
					else if (temp_scan_mode == "ascan_dth1")
					{
						// The dth1 family has its own command layout but the same data-row columns
						// as ascan, so it shares readdata_ascan.
						ReadMeascondition_ascan_dth1();
						readdata_ascan();
						Draw_Graph_Frame();
						Draw_Graph_Frame2();
						Draw_Graph_Point();
						Draw_Graph_Point2();
					}
					else if (temp_scan_mode == "refscan")
					{
						// Here the frames are drawn before readdata_ascan, so the X scale uses the
						// full command range even if the data reader then shortens
						// graph_region_end. The raw block above the header is captured afterwards
						// for the spreadsheet export.
						ReadMeascondition_ascan();
						Draw_Graph_Frame();
						Draw_Graph_Frame2();
						readdata_ascan();
						refscan_read_raw_data();
						Draw_Graph_Point();
						Draw_Graph_Point2();

					}
					else if (temp_scan_mode == "oscpd_scan")
					{
						ReadMeascondition_oscpd();
						readdata_oscpd();
						Draw_Graph_Frame();
						Draw_Graph_Frame2();
						Draw_Graph_Point();
						Draw_Graph_Point2();

					}

				}//of If scn_err=True
			}

		}
		private void CopyLogFile()
		{
			FileSystem.FileCopy(logFile, temp_logFile);
		}

		private void ScanSearch()
		{
			//Scanﾅﾝﾊﾞｰのｻｰﾁ
			int Counter, j, i, len;
			string tempLineStr_01 = null;

			bool EXEflag = false;
			int cutpoint = 0;
			string[] tmpstring;
			int m;
			// When a number appears under several headers, the last matching row of Scan_list sets
			// the starting line.
			for (m = 0; m <= TTL_number_scan; m++)
			{
				if (Scan_list[m, 1] == meas_condition.scan_number)
				{
					cutpoint = Scan_list[m, 0];
					TextBox1.Text = TextBox1.Text + meas_condition.scan_number + "\t" + Scan_list[m, 0] + "\t" + Scan_list[m, 1] + "\r\n";
					TextBox1.Text = TextBox1.Text + "ScanStartLine :  " + cutpoint + "\r\n";
				}
			}
			for (Counter = cutpoint; Counter <= lineCounter - 1; Counter++)
			{
				// InStr is 1-based, so a result of 1 means the line begins with "Scan".
				len = Strings.InStr(Linestrings[Counter], "Scan", CompareMethod.Binary);
				if ((len == 1))
				{
					// The second non-empty field is taken twice, first splitting on spaces and
					// then on tabs, and the tab result wins if it has one. For "Scan 12" the tab
					// split yields a single field, so "12" from the space split stands; for
					// "Scan\t12" only the tab split finds it.
					tmpstring = Strings.Split(Linestrings[Counter], " ", -1, CompareMethod.Binary);
					j = 0;
					for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
					{
						if (Strings.Len(tmpstring[i]) != 0)
						{
							if (j == 1)
							{
								tempLineStr_01 = tmpstring[i];
							}
							j = j + 1;
						}
					}
					tmpstring = Strings.Split(Linestrings[Counter], "\t", -1, CompareMethod.Binary);
					j = 0;
					for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
					{
						if ((String.CompareOrdinal(tmpstring[i], "") != 0))
						{
							if (j == 1)
							{
								tempLineStr_01 = tmpstring[i];
							}
							j = j + 1;
						}
					}
				}
				// tempLineStr_01 keeps the last header's number across the lines that follow it,
				// but since the loop breaks at the first match, the matching line is always that
				// header itself.
				if (Conversions.ToDouble(tempLineStr_01) == meas_condition.scan_number)
				{
					TextBox1.Text = TextBox1.Text + "*************************************************\r\n";
					// Shows the line three above the header and puts the header line in
					// Label_date; a header within the first three lines of the log throws here.
					TextBox1.Text = TextBox1.Text + Linestrings[Counter - 3] + "\r\n";
					Label_date.Text = Linestrings[Counter];


					TextBox1.Text = TextBox1.Text + "Scan " + meas_condition.scan_number + "\r\n";
					meas_condition.scan_command = (Linestrings[Counter + 1]);
					TextBox1.Text = TextBox1.Text + meas_condition.scan_command + "\r\n";
					meas_condition.scan_line = Counter;
					EXEflag = true;

					break;

				}
			}
			if (EXEflag == false)
			{
				Interaction.MsgBox("Scan " + meas_condition.scan_number + "は見つかりません", 0, null);
				Scan_number_error_flag1 = false;
			}

		}
		/// <summary>
		/// Loads the working copy into Linestrings in two passes (count the lines, then allocate
		/// and read them) and then indexes every line that starts with "Scan". For each header it
		/// records the line index and scan number in Scan_list and adds a summary entry to
		/// ComboBox1 built from the header's number and the words of the following command line.
		/// </summary>
		private void AllScanSearch()
		{
			FileSystem.FileOpen(1, temp_logFile, OpenMode.Input, OpenAccess.Default, OpenShare.Default, -1);
			// First pass only counts: LineInput's return value is discarded and lineCounter is
			// left equal to the number of lines.
			for (lineCounter = 0; !FileSystem.EOF(1); lineCounter++)
			{
				FileSystem.LineInput(1);
			}
			string[] tmpstring;
			string command_word4 = "", command_word3 = "", command_word2 = "", command_word5 = "", command_word1 = "", command_word6 = "", scan_mode_word = "", scan_number_word = "";
			string[] tmpstring1;
			int len, Counter, a;
			int c;
			FileSystem.FileClose(new int[]{1});
			//ﾗｲﾝﾎﾞｯｸ用の配列(動的配列)
			Linestrings = new string[(lineCounter + 1)];
			FileSystem.FileOpen(1, temp_logFile, OpenMode.Input, OpenAccess.Default, OpenShare.Default, -1);
			//Log ﾌｧｲﾙの読み出し
			for (Counter = 0; Counter <= lineCounter - 1; Counter++)
			{
				Linestrings[Counter] = FileSystem.LineInput(1);
			}
			FileSystem.FileClose(new int[]{1});

			TextBox1.Text = TextBox1.Text + lineCounter + "\r\n";

			TTL_number_scan = 0;
			for (Counter = 0; Counter <= lineCounter - 1; Counter++)
			{
				len = Strings.InStr(Linestrings[Counter], "Scan", CompareMethod.Binary);
				if ((len == 1))
				{
					tmpstring = Strings.Split(Linestrings[Counter], " ", -1, CompareMethod.Binary);
					c = 0;
					for (a = 0; a <= Information.UBound(tmpstring, 1); a++)
					{
						if (Strings.Len(tmpstring[a]) != 0)
						{
							if (c == 1)
							{
								scan_number_word = tmpstring[a];
							}
							c = c + 1;
						}
					}
					// The word after a header is taken as the scan mode and up to six further
					// words are kept for the summary text.
					tmpstring1 = Strings.Split(Linestrings[Counter + 1], " ", -1, CompareMethod.Binary);
					c = 0;
					for (a = 0; a <= Information.UBound(tmpstring1, 1); a++)
					{
						if (Strings.Len(tmpstring1[a]) != 0)
						{
							switch (c)
							{
								case 0:
									scan_mode_word = tmpstring1[a];
									break;
								case 1:
									command_word1 = tmpstring1[a];
									break;
								case 2:
									command_word2 = tmpstring1[a];
									break;
								case 3:
									command_word3 = tmpstring1[a];
									break;
								case 4:
									command_word4 = tmpstring1[a];
									break;
								case 5:
									command_word5 = tmpstring1[a];
									break;
								case 6:
									command_word6 = tmpstring1[a];
									break;
							}
							c = c + 1;
						}
					}
					// The summary shows six command words for a2scan, four for ascan_dth1 and five
					// for every other mode.
					if (String.CompareOrdinal(scan_mode_word, "a2scan") == 0)
					{
						ComboBox1.Items.Add("Scan  " + scan_number_word + " :  " + scan_mode_word + "  " + command_word1 + "  " + command_word2 + "  " + command_word3 + "  " + command_word4 + "  " + command_word5 + "  " + command_word6);
					}
					else if ((String.CompareOrdinal(scan_mode_word, "ascan_dth1") == 0))
					{
						ComboBox1.Items.Add("Scan  " + scan_number_word + " :  " + scan_mode_word + "  " + command_word1 + "  " + command_word2 + "  " + command_word3 + "  " + command_word4);
						//cf)ascanでは積算時間の前が空欄([]にはいっていない)
					}
					else
					{ ComboBox1.Items.Add("Scan  " + scan_number_word + " :  " + scan_mode_word + "  " + command_word1 + "  " + command_word2 + "  " + command_word3 + "  " + command_word4 + "  " + command_word5); }
					// Entries go in file order, so Scan_list row m matches ComboBox1 item m. A
					// second field that is not an integer makes ToInteger throw and stops the
					// indexing.
					Scan_list[TTL_number_scan, 0] = Counter;
					Scan_list[TTL_number_scan, 1] = Conversions.ToInteger(scan_number_word);
					TTL_number_scan = TTL_number_scan + 1;
				}
			}


		}
		/// <summary>
		/// The mode is the text before the first space of the command line; a command that starts
		/// with a space gives an empty mode, which Button1click rejects as unsupported.
		/// </summary>
		private void ReadScanmode()
		{
			//Scanﾓｰﾄﾞの読み出し
			string[] tmpstring;
			tmpstring = Strings.Split(meas_condition.scan_command, " ", -1, CompareMethod.Binary);
			meas_condition.scan_mode = tmpstring[0];
		}
		/// <summary>
		/// Parses one-axis commands. For ascan and ascanmono the fields are mode, axis, start, end,
		/// divisions and time. Every other mode sent here is read one field earlier, so the mode
		/// word itself becomes the axis name: "refscan 0 5 100 1" gives axis "refscan", range 0 to
		/// 5 and 100 divisions. The detector is the third field of the line three below the header.
		/// </summary>
		private void ReadMeascondition_ascan()
		{
			//Scan condition等の読み出し(Ascan等の１次元ｽｷｬﾝの場合)
			int i, j;
			string[] tmpstring;
			tmpstring = Strings.Split(meas_condition.scan_command, " ", -1, CompareMethod.Binary);
			if ((meas_condition.scan_mode == "ascan" | meas_condition.scan_mode == "ascanmono"))
			{
				j = 0;
				for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
				{
					if ((String.CompareOrdinal(tmpstring[i], "") != 0))
					{
						switch (j)
						{
							case 0:
								meas_condition.scan_mode = tmpstring[i];
								break;
							case 1:
								meas_condition.scan_axis1 = tmpstring[i];
								break;
							case 2:
								meas_condition.scan_axis1_start = Conversions.ToDouble(tmpstring[i]);
								break;
							case 3:
								meas_condition.scan_axis1_end = Conversions.ToDouble(tmpstring[i]);
								break;
							case 4:
								meas_condition.division_number = Conversions.ToInteger(tmpstring[i]);
								break;
							case 5:
								meas_condition.integration_time = tmpstring[i];
								break;
						}

						j = j + 1;
					}
				}
			}
			else
			{

				j = 0;
				for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
				{
					if ((String.CompareOrdinal(tmpstring[i], "") != 0))
					{
						switch (j)
						{
							case 0:
								meas_condition.scan_axis1 = tmpstring[i];
								break;
							case 1:
								meas_condition.scan_axis1_start = Conversions.ToDouble(tmpstring[i]);
								break;
							case 2:
								meas_condition.scan_axis1_end = Conversions.ToDouble(tmpstring[i]);
								break;
							case 3:
								meas_condition.division_number = Conversions.ToInteger(tmpstring[i]);
								break;
							case 4:
								meas_condition.integration_time = tmpstring[i];
								break;
						}
						j = j + 1;
					}
				}
			}

			//検出器情報を得る

			tmpstring = Strings.Split(Linestrings[meas_condition.scan_line + 3], " ", -1, CompareMethod.Binary);
			meas_condition.detector_mode = null;
			j = 0;
			for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
			{
				if ((String.CompareOrdinal(tmpstring[i], "") != 0))
				{
					switch (j)
					{
						case 0:
							break;
						case 1:
							break;
						case 2:
							meas_condition.detector_mode = tmpstring[i];
							break;
						case 3:
							break;
					}
					j = j + 1;
				}
			}

			//Scan軸が逆転してようがまともなデータ列になるよう変換する
			if (meas_condition.scan_axis1_end >= 0 & meas_condition.scan_axis1_start > meas_condition.scan_axis1_end)
			{
				double temp_meas_scan_axis1 = meas_condition.scan_axis1_end;
				meas_condition.scan_axis1_end = meas_condition.scan_axis1_start;
				meas_condition.scan_axis1_start = temp_meas_scan_axis1;
			}

			TextBox1.Text = TextBox1.Text + "    　　　　Scan軸 ： " + meas_condition.scan_axis1 + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸開始角度 ： " + meas_condition.scan_axis1_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸終了角度 ： " + meas_condition.scan_axis1_end + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　　　分割数 ： " + meas_condition.division_number + "\r\n";
			TextBox1.Text = TextBox1.Text + " 　　　　積算時間 ： " + meas_condition.integration_time + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　　　検出器 ： " + meas_condition.detector_mode + "\r\n";
			TextBox1.Text = TextBox1.Text + "*************************************************\r\n";
			// Moves the caret to the end so the text box scrolls to the newest lines.
			TextBox1.SelectionStart = TextBox1.Text.Length;
			TextBox1.ScrollToCaret();

			//グラフの領域初期化処理
			graph_region_start = meas_condition.scan_axis1_start;
			graph_region_end = meas_condition.scan_axis1_end;
			graph_region_division_number = meas_condition.division_number;

			TextBox_start.Text = graph_region_start.ToString();
			TextBox_end.Text = graph_region_end.ToString();
			TextBox_division_number.Text = graph_region_division_number.ToString();

			initial_graph_region_start = graph_region_start;
			initial_graph_region_end = graph_region_end;
			initial_graph_region_division_number = graph_region_division_number;

		}
		/// <summary>
		/// Parses two-axis commands: mode, axis 1, start 1, end 1, axis 2, start 2, end 2,
		/// divisions and time. The detector is the fourth field of the line three below the header.
		/// The plot range is set later by readdata_a2scan, after it decides whether to swap the
		/// axes.
		/// </summary>
		private void ReadMeascondition_a2scan()
		{
			//Scan condition等の読み出し(A2scan等の２次元ｽｷｬﾝの場合)
			int i;
			string[] tmpstring;
			tmpstring = Strings.Split(meas_condition.scan_command, " ", -1, CompareMethod.Binary);
			int j;
			j = 0;
			for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
			{
				if ((String.CompareOrdinal(tmpstring[i], "") != 0))
				{
					switch (j)
					{
						case 0:
							meas_condition.scan_mode = tmpstring[i];
							break;
						case 1:
							meas_condition.scan_axis1 = tmpstring[i];
							break;
						case 2:
							meas_condition.scan_axis1_start = Conversions.ToDouble(tmpstring[i]);
							break;
						case 3:
							meas_condition.scan_axis1_end = Conversions.ToDouble(tmpstring[i]);
							break;
						case 4:
							meas_condition.scan_axis2 = tmpstring[i];
							break;
						case 5:
							meas_condition.scan_axis2_start = Conversions.ToDouble(tmpstring[i]);
							break;
						case 6:
							meas_condition.scan_axis2_end = Conversions.ToDouble(tmpstring[i]);
							break;
						case 7:
							meas_condition.division_number = Conversions.ToInteger(tmpstring[i]);
							break;
						case 8:
							meas_condition.integration_time = tmpstring[i];
							break;
					}

					j = j + 1;
				}
			}

			tmpstring = Strings.Split(Linestrings[meas_condition.scan_line + 3], " ", -1, CompareMethod.Binary);
			meas_condition.detector_mode = null;
			j = 0;
			for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
			{
				if ((String.CompareOrdinal(tmpstring[i], "") != 0))
				{
					switch (j)
					{
						case 0:
							break;
						case 1:
							break;
						case 2:
							break;
						case 3:
							meas_condition.detector_mode = tmpstring[i];
							break;
						case 4:
							break;
					}

					j = j + 1;
				}
			}

			TextBox1.Text = TextBox1.Text + "　　　　    Scan軸1 ： " + meas_condition.scan_axis1 + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸開始角度1 ： " + meas_condition.scan_axis1_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸終了角度1 ： " + meas_condition.scan_axis1_end + "\r\n";

			TextBox1.Text = TextBox1.Text + "　　　　    Scan軸2 ： " + meas_condition.scan_axis2 + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸開始角度2 ： " + meas_condition.scan_axis2_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸終了角度2 ： " + meas_condition.scan_axis2_end + "\r\n";

			TextBox1.Text = TextBox1.Text + "　　　　　　  分割数 ： " + meas_condition.division_number + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　 　積算時間 ： " + meas_condition.integration_time + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　  　　検出器 ：" + meas_condition.detector_mode + "\r\n";

			TextBox1.Text = TextBox1.Text + "*************************************************\r\n";
			TextBox1.SelectionStart = TextBox1.Text.Length;
			TextBox1.ScrollToCaret();
		}
		/// <summary>
		/// Parses three-axis commands in the same order as a2scan, with a third axis triple before
		/// the divisions and time; the third axis is kept only in locals for display. The detector
		/// is the fifth field of the line three below the header.
		/// </summary>
		private void ReadMeascondition_a3scan()
		{
			//Scan condition等の読み出し(A3scan等の3次元ｽｷｬﾝの場合)
			int i;
			string scan_axis3 = default(string);
			double scan_axis3_start = default(double), scan_axis3_end = default(double);
			string[] tmpstring;
			tmpstring = Strings.Split(meas_condition.scan_command, " ", -1, CompareMethod.Binary);
			int j;
			j = 0;
			for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
			{
				if ((String.CompareOrdinal(tmpstring[i], "") != 0))
				{
					switch (j)
					{
						case 0:
							meas_condition.scan_mode = tmpstring[i];
							break;
						case 1:
							meas_condition.scan_axis1 = tmpstring[i];
							break;
						case 2:
							meas_condition.scan_axis1_start = Conversions.ToDouble(tmpstring[i]);
							break;
						case 3:
							meas_condition.scan_axis1_end = Conversions.ToDouble(tmpstring[i]);
							break;
						case 4:
							meas_condition.scan_axis2 = tmpstring[i];
							break;
						case 5:
							meas_condition.scan_axis2_start = Conversions.ToDouble(tmpstring[i]);
							break;
						case 6:
							meas_condition.scan_axis2_end = Conversions.ToDouble(tmpstring[i]);
							break;
						case 7:
							scan_axis3 = tmpstring[i];
							break;
						case 8:
							scan_axis3_start = Conversions.ToDouble(tmpstring[i]);
							break;
						case 9:
							scan_axis3_end = Conversions.ToDouble(tmpstring[i]);
							break;
						case 10:
							meas_condition.division_number = Conversions.ToInteger(tmpstring[i]);
							break;
						case 11:
							meas_condition.integration_time = tmpstring[i];
							break;
					}
					j = j + 1;
				}
			}

			tmpstring = Strings.Split(Linestrings[meas_condition.scan_line + 3], " ", -1, CompareMethod.Binary);
			string detectorSTR, detectorMNT, detectorTRG;
			meas_condition.detector_mode = null;
			j = 0;
			for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
			{
				if ((String.CompareOrdinal(tmpstring[i], "") != 0))
				{
					switch (j)
					{
						case 0:
							detectorSTR = tmpstring[i];
							break;
						case 1:
							detectorMNT = tmpstring[i];
							break;
						case 2:
							detectorTRG = tmpstring[i];
							break;
						case 3:
							break;
						case 4:
							meas_condition.detector_mode = tmpstring[i];
							break;
						case 5:
							break;
					}
					j = j + 1;
				}
			}
			TextBox1.Text = TextBox1.Text + "　　　　    Scan軸1 ： " + meas_condition.scan_axis1 + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸開始角度1 ： " + meas_condition.scan_axis1_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸終了角度1 ： " + meas_condition.scan_axis1_end + "\r\n";

			TextBox1.Text = TextBox1.Text + "　　　　    Scan軸2 ： " + meas_condition.scan_axis2 + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸開始角度2 ： " + meas_condition.scan_axis2_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸終了角度2 ： " + meas_condition.scan_axis2_end + "\r\n";

			TextBox1.Text = TextBox1.Text + "　　　　    Scan軸3 ： " + scan_axis3 + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸開始角度3 ： " + scan_axis3_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸終了角度3 ： " + scan_axis3_end + "\r\n";

			TextBox1.Text = TextBox1.Text + "　　　　　　  分割数 ： " + meas_condition.division_number + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　 　積算時間 ： " + meas_condition.integration_time + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　  　　検出器 ：" + meas_condition.detector_mode + "\r\n";

			TextBox1.Text = TextBox1.Text + "*************************************************\r\n";
			TextBox1.SelectionStart = TextBox1.Text.Length;
			TextBox1.ScrollToCaret();

			//グラフの領域初期化処理
			graph_region_start = meas_condition.scan_axis1_start;
			graph_region_end = meas_condition.scan_axis1_end;
			graph_region_division_number = meas_condition.division_number;

			TextBox_start.Text = graph_region_start.ToString();
			TextBox_end.Text = graph_region_end.ToString();
			TextBox_division_number.Text = graph_region_division_number.ToString();

			initial_graph_region_start = graph_region_start;
			initial_graph_region_end = graph_region_end;
			initial_graph_region_division_number = graph_region_division_number;

		}

		/// <summary>
		/// Parses four-axis commands, with third and fourth axis triples before the divisions and
		/// time. Only the first two axes reach meas_condition and the summary, and the detector is
		/// the sixth field of the line three below the header.
		/// </summary>
		private void ReadMeascondition_a4scan()
		{
			//Scan condition等の読み出し(A4scan等の4次元ｽｷｬﾝの場合)
			int i;
			string scan_axis3, scan_axis4;
			double scan_axis3_start = default(double), scan_axis3_end = default(double), scan_axis4_start = default(double), scan_axis4_end = default(double);
			string[] tmpstring;
			tmpstring = Strings.Split(meas_condition.scan_command, " ", -1, CompareMethod.Binary);
			int j;
			j = 0;
			for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
			{
				if ((String.CompareOrdinal(tmpstring[i], "") != 0))
				{
					switch (j)
					{
						case 0:
							meas_condition.scan_mode = tmpstring[i];
							break;
						case 1:
							meas_condition.scan_axis1 = tmpstring[i];
							break;
						case 2:
							meas_condition.scan_axis1_start = Conversions.ToDouble(tmpstring[i]);
							break;
						case 3:
							meas_condition.scan_axis1_end = Conversions.ToDouble(tmpstring[i]);
							break;
						case 4:
							meas_condition.scan_axis2 = tmpstring[i];
							break;
						case 5:
							meas_condition.scan_axis2_start = Conversions.ToDouble(tmpstring[i]);
							break;
						case 6:
							meas_condition.scan_axis2_end = Conversions.ToDouble(tmpstring[i]);
							break;
						case 7:
							scan_axis3 = tmpstring[i];
							break;
						case 8:
							scan_axis3_start = Conversions.ToDouble(tmpstring[i]);
							break;
						case 9:
							scan_axis3_end = Conversions.ToDouble(tmpstring[i]);
							break;
						case 10:
							scan_axis4 = tmpstring[i];
							break;
						case 11:
							scan_axis4_start = Conversions.ToDouble(tmpstring[i]);
							break;
						case 12:
							scan_axis4_end = Conversions.ToDouble(tmpstring[i]);
							break;
						case 13:
							meas_condition.division_number = Conversions.ToInteger(tmpstring[i]);
							break;
						case 14:
							meas_condition.integration_time = tmpstring[i];
							break;
					}
					j = j + 1;
				}
			}

			tmpstring = Strings.Split(Linestrings[meas_condition.scan_line + 3], " ", -1, CompareMethod.Binary);
			string detectorSTR = default(string), detectorMNT, detectorTRG;
			meas_condition.detector_mode = null;
			j = 0;
			for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
			{
				if ((String.CompareOrdinal(tmpstring[i], "") != 0))
				{
					switch (j)
					{
						case 0:
							detectorSTR = tmpstring[i];
							break;
						case 1:
							detectorMNT = tmpstring[i];
							break;
						case 2:
							detectorTRG = tmpstring[i];
							break;
						case 3:
							break;
						case 4:
							break;
						case 5:
							meas_condition.detector_mode = tmpstring[i];
							break;
						case 6:
							break;
					}
					j = j + 1;
				}
			}
			TextBox1.Text = TextBox1.Text + "　　　　    Scan軸1 ： " + meas_condition.scan_axis1 + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸開始角度1 ： " + meas_condition.scan_axis1_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸終了角度1 ： " + meas_condition.scan_axis1_end + "\r\n";

			TextBox1.Text = TextBox1.Text + "　　　　    Scan軸2 ： " + meas_condition.scan_axis2 + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸開始角度2 ： " + meas_condition.scan_axis2_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸終了角度2 ： " + meas_condition.scan_axis2_end + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　　　  分割数 ： " + meas_condition.division_number + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　 　積算時間 ： " + meas_condition.integration_time + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　  　　検出器 ：" + meas_condition.detector_mode + "\r\n";

			TextBox1.Text = TextBox1.Text + "*************************************************\r\n";
			TextBox1.SelectionStart = TextBox1.Text.Length;
			TextBox1.ScrollToCaret();

			//グラフの領域初期化処理
			graph_region_start = meas_condition.scan_axis1_start;
			graph_region_end = meas_condition.scan_axis1_end;
			graph_region_division_number = meas_condition.division_number;

			TextBox_start.Text = graph_region_start.ToString();
			TextBox_end.Text = graph_region_end.ToString();
			TextBox_division_number.Text = graph_region_division_number.ToString();

			initial_graph_region_start = graph_region_start;
			initial_graph_region_end = graph_region_end;
			initial_graph_region_division_number = graph_region_division_number;

		}
		/// <summary>
		/// Parses commands that have no axis word: mode, start, end, divisions and time. The mode
		/// doubles as the axis name, so "dth1scan -0.1 0.1 200 1" plots from −0.1 to 0.1 over 200
		/// divisions under the label "dth1scan". The detector is the third field of the line three
		/// below the header.
		/// </summary>
		private void ReadMeascondition_ascan_dth1()
		{
			//Scan condition等の読み出し(Ascan等の１次元ｽｷｬﾝの場合)
			int i;
			string[] tmpstring;
			tmpstring = Strings.Split(meas_condition.scan_command, " ", -1, CompareMethod.Binary);
			int j;
			j = 0;
			for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
			{
				if ((String.CompareOrdinal(tmpstring[i], "") != 0))
				{
					switch (j)
					{
						case 0:
							meas_condition.scan_mode = tmpstring[i];
							break;
						case 1:
							meas_condition.scan_axis1_start = Conversions.ToDouble(tmpstring[i]);
							break;
						case 2:
							meas_condition.scan_axis1_end = Conversions.ToDouble(tmpstring[i]);
							break;
						case 3:
							meas_condition.division_number = Conversions.ToInteger(tmpstring[i]);
							break;
						case 4:
							meas_condition.integration_time = tmpstring[i];
							break;
					}

					j = j + 1;
				}
			}
			meas_condition.scan_axis1 = meas_condition.scan_mode;

			//検出器情報を得る

			tmpstring = Strings.Split(Linestrings[meas_condition.scan_line + 3], " ", -1, CompareMethod.Binary);
			string detectorMNT = default(string), detectorSTR, detectorTRG;
			meas_condition.detector_mode = null;
			j = 0;
			for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
			{
				if ((String.CompareOrdinal(tmpstring[i], "") != 0))
				{
					switch (j)
					{
						case 0:
							detectorMNT = tmpstring[i];
							break;
						case 1:
							detectorTRG = tmpstring[i];
							break;
						case 2:
							meas_condition.detector_mode = tmpstring[i];
							break;
						case 3:
							detectorSTR = tmpstring[i];
							break;
					}

					j = j + 1;
				}
			}

			TextBox1.Text = TextBox1.Text + "    　　　　Scan軸 ： " + meas_condition.scan_axis1 + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸開始角度 ： " + meas_condition.scan_axis1_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸終了角度 ： " + meas_condition.scan_axis1_end + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　　　分割数 ： " + meas_condition.division_number + "\r\n";
			TextBox1.Text = TextBox1.Text + " 　　　　積算時間 ： " + meas_condition.integration_time + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　　　検出器 ： " + meas_condition.detector_mode + "\r\n";
			TextBox1.Text = TextBox1.Text + "*************************************************\r\n";
			TextBox1.SelectionStart = TextBox1.Text.Length;
			TextBox1.ScrollToCaret();

			//グラフの領域初期化処理
			graph_region_start = meas_condition.scan_axis1_start;
			graph_region_end = meas_condition.scan_axis1_end;
			graph_region_division_number = meas_condition.division_number;

			TextBox_start.Text = graph_region_start.ToString();
			TextBox_end.Text = graph_region_end.ToString();
			TextBox_division_number.Text = graph_region_division_number.ToString();



		}//of Sub

		/// <summary>
		/// Parses the oscpd modes (the ascan branch is never taken for them, since Button1click
		/// sends only oscpd modes here). The axis is fixed to "tth", field 2 is a centre and field
		/// 3 a half-width, so centre 40 and width 2 give 38 to 42. Fields 6 and 7 give divisions
		/// and time. The detector line sits 9 or 10 lines below the header depending on the mode.
		/// </summary>
		private void ReadMeascondition_oscpd()
		{
			int i;

			//OSCPD test 2007/8/25
			double temp_meas_scan_axis1;
			string[] tmpstring;
			tmpstring = Strings.Split(meas_condition.scan_command, " ", -1, CompareMethod.Binary);
			int j;
			if ((meas_condition.scan_mode == "ascan" | meas_condition.scan_mode == "ascanmono"))
			{
				j = 0;
				for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
				{
					if ((String.CompareOrdinal(tmpstring[i], "") != 0))
					{
						switch (j)
						{
							case 0:
								meas_condition.scan_mode = tmpstring[i];
								break;
							case 1:
								meas_condition.scan_axis1 = tmpstring[i];
								break;
							case 2:
								meas_condition.scan_axis1_start = Conversions.ToDouble(tmpstring[i]);
								break;
							case 3:
								meas_condition.scan_axis1_end = Conversions.ToDouble(tmpstring[i]);
								break;
							case 4:
								meas_condition.division_number = Conversions.ToInteger(tmpstring[i]);
								break;
							case 5:
								meas_condition.integration_time = tmpstring[i];
								break;
						}

						j = j + 1;
					}
				}
			}
			else
			{
				j = 0;
				for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
				{
					if ((String.CompareOrdinal(tmpstring[i], "") != 0))
					{
						switch (j)
						{
							case 0:
								meas_condition.scan_axis1 = "tth";
								break;
							case 1:
								break;
							case 2:
								meas_condition.scan_axis1_start = Conversions.ToDouble(tmpstring[i]);
								meas_condition.scan_axis1_end = Conversions.ToDouble(tmpstring[i]);
								break;
							case 3:
								meas_condition.scan_axis1_start = meas_condition.scan_axis1_start - Conversions.ToDouble(tmpstring[i]);
								meas_condition.scan_axis1_end = meas_condition.scan_axis1_end + Conversions.ToDouble(tmpstring[i]);
								break;
							case 6:
								meas_condition.division_number = Conversions.ToInteger(tmpstring[i]);
								break;
							case 7:
								meas_condition.integration_time = tmpstring[i];
								break;
						}
						j = j + 1;
					}
				}
			}
			//検出器情報を得る

			if ((meas_condition.scan_mode == "oscpd_scan"))
			{
				tmpstring = Strings.Split(Linestrings[meas_condition.scan_line + 9], " ", -1, CompareMethod.Binary);
			}
			else
			{
				tmpstring = Strings.Split(Linestrings[meas_condition.scan_line + 10], " ", -1, CompareMethod.Binary);
			}
			string detectorSTR = default(string), detectorMNT, detectorTRG;
			j = 0;
			for (i = 0; i <= Information.UBound(tmpstring, 1); i++)
			{
				if ((String.CompareOrdinal(tmpstring[i], "") != 0))
				{
					switch (j)
					{
						case 0:
							detectorMNT = tmpstring[i];
							break;
						case 1:
							detectorTRG = tmpstring[i];
							break;
						case 2:
							detectorSTR = "DET";
							break;
						case 3:
							break;
					}

					j = j + 1;
				}
			}
			// detector_mode becomes "DET" when that line has at least three fields and null
			// otherwise; the fields themselves are not kept.
			meas_condition.detector_mode = detectorSTR;

			//Scan軸が逆転してようがまともなデータ列になるよう変換する
			if (meas_condition.scan_axis1_start > meas_condition.scan_axis1_end)
			{
				temp_meas_scan_axis1 = meas_condition.scan_axis1_end;
				meas_condition.scan_axis1_end = meas_condition.scan_axis1_start;
				meas_condition.scan_axis1_start = temp_meas_scan_axis1;
			}


			TextBox1.Text = TextBox1.Text + "    　　　　Scan軸 ： " + meas_condition.scan_axis1 + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸開始角度 ： " + meas_condition.scan_axis1_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "Scan軸終了角度 ： " + meas_condition.scan_axis1_end + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　　　分割数 ： " + meas_condition.division_number + "\r\n";
			TextBox1.Text = TextBox1.Text + " 　　　　積算時間 ： " + meas_condition.integration_time + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　　　検出器 ： " + meas_condition.detector_mode + "\r\n";
			TextBox1.Text = TextBox1.Text + "*************************************************\r\n";
			TextBox1.SelectionStart = TextBox1.Text.Length;
			TextBox1.ScrollToCaret();
			//グラフの領域初期化処理
			graph_region_start = meas_condition.scan_axis1_start;
			graph_region_end = meas_condition.scan_axis1_end;
			graph_region_division_number = meas_condition.division_number;

			TextBox_start.Text = graph_region_start.ToString();
			TextBox_end.Text = graph_region_end.ToString();
			TextBox_division_number.Text = graph_region_division_number.ToString();

			initial_graph_region_start = graph_region_start;
			initial_graph_region_end = graph_region_end;
			initial_graph_region_division_number = graph_region_division_number;


		}//OSC PD作成へ増やした分


		/// <summary>
		/// Reads one row per point from four lines below the header: index, axis, detector and
		/// monitor, with further fields ignored. The first empty or missing line ends the scan
		/// early: the region end becomes the last axis value read and the method returns before the
		/// normal region reset, so a scan of 100 divisions with 40 rows plots up to data_axis1[39]
		/// with rows 40 to 100 left at zero.
		/// </summary>
		private void readdata_ascan()
		{
			//ﾃﾞｰﾀ情報を得る
			int i;
			meas_dataset.data_number = new int[meas_condition.division_number + 1];
			meas_dataset.data_axis1 = new double[meas_condition.division_number + 1];
			meas_dataset.data_det_intensity = new double[meas_condition.division_number + 1];
			meas_dataset.data_moni_intensity = new long[meas_condition.division_number + 1];

			for (i = 0; i <= meas_condition.division_number; i++)
			{
				string[] tmpstring=Strings.Split(Linestrings[meas_condition.scan_line + 4 + i], " ", -1, CompareMethod.Binary);

				if (String.IsNullOrEmpty(Linestrings[meas_condition.scan_line + 4 + i]))
				{
					graph_region_end = i > 0 ? meas_dataset.data_axis1[i - 1] : meas_condition.scan_axis1_end;
					TextBox_end.Text = graph_region_end.ToString();
					initial_graph_region_end = graph_region_end;
					return;
				}
				else
				{
					int j;
					j = 0;
					for (int k = 0; k <= Information.UBound(tmpstring, 1); k++)
					{
						if ((String.CompareOrdinal(tmpstring[k], "") != 0))
						{
							switch (j)
							{
								case 0:
									meas_dataset.data_number[i] = Conversions.ToInteger(tmpstring[k]);
									break;
								case 1:
									meas_dataset.data_axis1[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 2:
									meas_dataset.data_det_intensity[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 3:
									meas_dataset.data_moni_intensity[i] = Conversions.ToLong(tmpstring[k]);
									break;
								case 4:
									break;
							}
							j = j + 1;
						}
					}
				}
			}

			//グラフの領域初期化処理
			graph_region_start = meas_condition.scan_axis1_start;
			graph_region_end = meas_condition.scan_axis1_end;
			graph_region_division_number = meas_condition.division_number;

			TextBox_start.Text = graph_region_start.ToString();
			TextBox_end.Text = graph_region_end.ToString();
			TextBox_division_number.Text = graph_region_division_number.ToString();

			initial_graph_region_start = graph_region_start;
			initial_graph_region_end = graph_region_end;
			initial_graph_region_division_number = graph_region_division_number;

		}

		/// <summary>
		/// Reads two-axis rows: index, axis 1, axis 2, detector and monitor. When axis 2 is "tth"
		/// or "tthz", the axis names, ranges and per-row values are swapped so that one is plotted
		/// on X. A truncated scan swaps only the rows read so far and ends the region at the last
		/// value read; a complete scan swaps every row and prints the summary.
		/// </summary>
		private void readdata_a2scan()
		{
			string scan_axis_swap;
			meas_dataset.data_number = new int[meas_condition.division_number + 1];
			meas_dataset.data_axis1 = new double[meas_condition.division_number + 1];
			meas_dataset.data_axis2 = new double[meas_condition.division_number + 1];
			meas_dataset.data_det_intensity = new double[meas_condition.division_number + 1];
			meas_dataset.data_moni_intensity = new long[meas_condition.division_number + 1];
			int i;
			for (i = 0; i <= meas_condition.division_number; i++)
			{
				string[] tmpstring=Strings.Split(Linestrings[meas_condition.scan_line + 4 + i], " ", -1, CompareMethod.Binary);

				if (String.IsNullOrEmpty(Linestrings[meas_condition.scan_line + 4 + i]))
				{
					//次行が空欄になったら途中でﾌﾞﾚｲｸする(a3scanでは後半が空白になることはない)

					//2θω、2θχ、2θφ　で回折角2θをｽｷｬﾝするときのみ
					//軸交換していないので後半が空欄になるため、下記処理追加
					if ((String.CompareOrdinal(meas_condition.scan_axis2, "tth") == 0 | String.CompareOrdinal(meas_condition.scan_axis2, "tthz") == 0))
					{
						//意味のある値(ここでは2θ)を縦軸にもってくる
						scan_axis_swap = meas_condition.scan_axis2;
						meas_condition.scan_axis2 = meas_condition.scan_axis1;
						meas_condition.scan_axis1 = scan_axis_swap;
						//上記は文字列、下記は数値↓
						scan_axis_swap = (meas_condition.scan_axis2_start).ToString();
						meas_condition.scan_axis2_start = meas_condition.scan_axis1_start;
						meas_condition.scan_axis1_start = Conversions.ToDouble(scan_axis_swap);
						scan_axis_swap = (meas_condition.scan_axis2_end).ToString();
						meas_condition.scan_axis2_end = meas_condition.scan_axis1_end;
						meas_condition.scan_axis1_end = Conversions.ToDouble(scan_axis_swap);
						int j;
						// The loop includes index i, the empty row, whose values are still zero.
						for (j = 0; j <= i; j++)
						{
							scan_axis_swap = (meas_dataset.data_axis2[j]).ToString();
							meas_dataset.data_axis2[j] = meas_dataset.data_axis1[j];
							meas_dataset.data_axis1[j] = Conversions.ToDouble(scan_axis_swap);
						}
						//グラフの領域座標の初期化処理
						graph_region_start = meas_condition.scan_axis1_start;
						graph_region_end = i > 0 ? meas_dataset.data_axis1[i - 1] : meas_condition.scan_axis1_end;
						graph_region_division_number = meas_condition.division_number;//本来ならi - 1にすべき、あえて分割数ぴったりにしておき、領域を上書きしたときに１点少ないだけで済むようにしている。
						TextBox_start.Text = graph_region_start.ToString();
						TextBox_end.Text = graph_region_end.ToString();
						TextBox_division_number.Text = graph_region_division_number.ToString();

						initial_graph_region_start = graph_region_start;
						initial_graph_region_end = graph_region_end;
						initial_graph_region_division_number = graph_region_division_number;
					}
					//2θω、2θχ、2θφ　以外のときの処理
					else
					{
						//グラフの領域座標の初期化処理
						graph_region_start = meas_condition.scan_axis1_start;
						graph_region_end = i > 0 ? meas_dataset.data_axis1[i - 1] : meas_condition.scan_axis1_end;
						graph_region_division_number = meas_condition.division_number;//本来ならi - 1にすべき、あえて分割数ぴったりにしておき、領域を上書きしたときに１点少ないだけで済むようにしている。
						TextBox_start.Text = graph_region_start.ToString();
						TextBox_end.Text = graph_region_end.ToString();
						TextBox_division_number.Text = graph_region_division_number.ToString();

						initial_graph_region_start = graph_region_start;
						initial_graph_region_end = graph_region_end;
						initial_graph_region_division_number = graph_region_division_number;
					}

					return;
				}

				else
				{
					int j;
					j = 0;
					for (int k = 0; k <= Information.UBound(tmpstring, 1); k++)
					{
						if ((String.CompareOrdinal(tmpstring[k], "") != 0))
						{
							switch (j)
							{
								case 0:
									meas_dataset.data_number[i] = Conversions.ToInteger(tmpstring[k]);
									break;
								case 1:
									meas_dataset.data_axis1[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 2:
									meas_dataset.data_axis2[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 3:
									meas_dataset.data_det_intensity[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 4:
									meas_dataset.data_moni_intensity[i] = Conversions.ToLong(tmpstring[k]);
									break;
							}
							j = j + 1;
						}
					}
				}

			}


			//ω、χ、φスキャンで交換していなかったら上記条件がひっかかる
			//ω、χ、φスキャンで交換していた場合も含めて、２θ込みで交換するルーチン
			if ((String.CompareOrdinal(meas_condition.scan_axis2, "tth") == 0 | String.CompareOrdinal(meas_condition.scan_axis2, "tthz") == 0))
			{
				scan_axis_swap = meas_condition.scan_axis2;
				meas_condition.scan_axis2 = meas_condition.scan_axis1;
				meas_condition.scan_axis1 = scan_axis_swap;
				scan_axis_swap = (meas_condition.scan_axis2_start).ToString();
				meas_condition.scan_axis2_start = meas_condition.scan_axis1_start;
				meas_condition.scan_axis1_start = Conversions.ToDouble(scan_axis_swap);
				scan_axis_swap = (meas_condition.scan_axis2_end).ToString();
				meas_condition.scan_axis2_end = meas_condition.scan_axis1_end;
				meas_condition.scan_axis1_end = Conversions.ToDouble(scan_axis_swap);
				int j;
				for (j = 0; j <= meas_condition.division_number; j++)
				{
					scan_axis_swap = (meas_dataset.data_axis2[j]).ToString();
					meas_dataset.data_axis2[j] = meas_dataset.data_axis1[j];
					meas_dataset.data_axis1[j] = Conversions.ToDouble(scan_axis_swap);
				}
			}


			TextBox1.Text = TextBox1.Text + "　　　　スキャン軸1 : " + meas_condition.scan_axis1 + "\r\n";
			TextBox1.Text = TextBox1.Text + "スキャン軸開始角度1 : " + meas_condition.scan_axis1_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "スキャン軸終了角度1 : " + meas_condition.scan_axis1_end + "\r\n";

			TextBox1.Text = TextBox1.Text + "　　　　スキャン軸2 : " + meas_condition.scan_axis2 + "\r\n";
			TextBox1.Text = TextBox1.Text + "スキャン軸開始角度2 : " + meas_condition.scan_axis2_start + "\r\n";
			TextBox1.Text = TextBox1.Text + "スキャン軸終了角度2 : " + meas_condition.scan_axis2_end + "\r\n";

			TextBox1.Text = TextBox1.Text + "　　　　　　分割数 : " + meas_condition.division_number + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　　積算時間 : " + meas_condition.integration_time + "\r\n";
			TextBox1.Text = TextBox1.Text + "　　　　　　検出器 : " + meas_condition.detector_mode + "\r\n";

			//グラフの領域初期化処理
			graph_region_start = meas_condition.scan_axis1_start;
			graph_region_end = meas_condition.scan_axis1_end;
			graph_region_division_number = meas_condition.division_number;

			TextBox_start.Text = graph_region_start.ToString();
			TextBox_end.Text = graph_region_end.ToString();
			TextBox_division_number.Text = graph_region_division_number.ToString();

			initial_graph_region_start = graph_region_start;
			initial_graph_region_end = graph_region_end;
			initial_graph_region_division_number = graph_region_division_number;

		}//of Sub

		/// <summary>
		/// Reads three-axis rows: index, axis 1 and axis 2, then skips the fourth field, so the
		/// detector is the fifth field and the monitor the sixth. An empty line stops reading and
		/// ends the plot region at the last axis value read; initial_graph_region_end keeps the
		/// command's end.
		/// </summary>
		private void readdata_a3scan()
		{
			meas_dataset.data_number = new int[meas_condition.division_number + 1];
			meas_dataset.data_axis1 = new double[meas_condition.division_number + 1];
			meas_dataset.data_axis2 = new double[meas_condition.division_number + 1];
			meas_dataset.data_det_intensity = new double[meas_condition.division_number + 1];
			meas_dataset.data_moni_intensity = new long[meas_condition.division_number + 1];


			int i;
			for (i = 0; i <= meas_condition.division_number; i++)
			{
				string[] tmpstring=Strings.Split(Linestrings[meas_condition.scan_line + 4 + i], " ", -1, CompareMethod.Binary);

				if (String.IsNullOrEmpty(Linestrings[meas_condition.scan_line + 4 + i]))
				{
					graph_region_end = i > 0 ? meas_dataset.data_axis1[i - 1] : meas_condition.scan_axis1_end;
					TextBox_end.Text = graph_region_end.ToString();
					break;
				}

				else
				{
					int j;
					j = 0;
					for (int k = 0; k <= Information.UBound(tmpstring, 1); k++)
					{
						if ((String.CompareOrdinal(tmpstring[k], "") != 0))
						{
							switch (j)
							{
								case 0:
									meas_dataset.data_number[i] = Conversions.ToInteger(tmpstring[k]);
									break;
								case 1:
									meas_dataset.data_axis1[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 2:
									meas_dataset.data_axis2[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 4:
									meas_dataset.data_det_intensity[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 5:
									meas_dataset.data_moni_intensity[i] = Conversions.ToLong(tmpstring[k]);
									break;
								default:
									break;
							}
							j = j + 1;
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads four-axis rows: index, axis 1 and axis 2, then skips two fields, so the detector
		/// is the sixth field and the monitor the seventh. Stops at the first empty line as
		/// readdata_a3scan does.
		/// </summary>
		private void readdata_a4scan()
		{
			meas_dataset.data_number = new int[meas_condition.division_number + 1];
			meas_dataset.data_axis1 = new double[meas_condition.division_number + 1];
			meas_dataset.data_axis2 = new double[meas_condition.division_number + 1];
			meas_dataset.data_det_intensity = new double[meas_condition.division_number + 1];
			meas_dataset.data_moni_intensity = new long[meas_condition.division_number + 1];


			int i;
			for (i = 0; i <= meas_condition.division_number; i++)
			{
				string[] tmpstring=Strings.Split(Linestrings[meas_condition.scan_line + 4 + i], " ", -1, CompareMethod.Binary);

				if (String.IsNullOrEmpty(Linestrings[meas_condition.scan_line + 4 + i]))
				{
					graph_region_end = i > 0 ? meas_dataset.data_axis1[i - 1] : meas_condition.scan_axis1_end;
					TextBox_end.Text = graph_region_end.ToString();
					break;
				}

				else
				{
					int j;
					j = 0;
					for (int k = 0; k <= Information.UBound(tmpstring, 1); k++)
					{
						if ((String.CompareOrdinal(tmpstring[k], "") != 0))
						{
							switch (j)
							{
								case 0:
									meas_dataset.data_number[i] = Conversions.ToInteger(tmpstring[k]);
									break;
								case 1:
									meas_dataset.data_axis1[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 2:
									meas_dataset.data_axis2[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 5:
									meas_dataset.data_det_intensity[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 6:
									meas_dataset.data_moni_intensity[i] = Conversions.ToLong(tmpstring[k]);
									break;

							}
							j = j + 1;
						}
					}
				}
			}


		}
		/// <summary>
		/// Reads oscpd rows starting 10 lines below the header for oscpd_scan and 11 for
		/// oscpd_fscan, one line after the detector line chosen by ReadMeascondition_oscpd. The
		/// axis is the second field, the detector the sixth and the monitor the seventh.
		/// </summary>
		private void readdata_oscpd()
		{
			meas_dataset.data_number = new int[meas_condition.division_number + 1];
			meas_dataset.data_axis1 = new double[meas_condition.division_number + 1];
			meas_dataset.data_det_intensity = new double[meas_condition.division_number + 1];
			meas_dataset.data_moni_intensity = new long[meas_condition.division_number + 1];
			int i;
			for (i = 0; i <= meas_condition.division_number; i++)
			{
				string[] tmpstring;
				if ((meas_condition.scan_mode == "oscpd_scan"))
				{
					tmpstring = Strings.Split(Linestrings[meas_condition.scan_line + 10 + i], " ", -1, CompareMethod.Binary);
				}
				else
				{
					tmpstring = Strings.Split(Linestrings[meas_condition.scan_line + 11 + i], " ", -1, CompareMethod.Binary);
				}

				if (String.IsNullOrEmpty(Linestrings[meas_condition.scan_line + (meas_condition.scan_mode == "oscpd_scan" ? 10 : 11) + i]))
				{
					graph_region_end = i > 0 ? meas_dataset.data_axis1[i - 1] : meas_condition.scan_axis1_end;
					TextBox_end.Text = graph_region_end.ToString();
					break;
				}
				else
				{
					int j;
					j = 0;
					for (int k = 0; k <= Information.UBound(tmpstring, 1); k++)
					{
						if ((String.CompareOrdinal(tmpstring[k], "") != 0))
						{
							switch (j)
							{
								case 0:
									meas_dataset.data_number[i] = Conversions.ToInteger(tmpstring[k]);
									break;
								case 1:
									meas_dataset.data_axis1[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 5:
									meas_dataset.data_det_intensity[i] = Conversions.ToDouble(tmpstring[k]);
									break;
								case 6:
									meas_dataset.data_moni_intensity[i] = Conversions.ToLong(tmpstring[k]);
									break;
								case 7:
									break;
							}
							j = j + 1;
						}
					}
				}

			}

		}
		//refscanの場合は、ｽｷｬﾝの最後の方の書き込みが【URALOG:DIGITAL(XXXX)】のようになっている為、専用の読み込みルーチンを作成
		private void refscan_read_raw_data()
		{
			int i, j;
			string first_word = default(string);
			int startpoint = 0;
			//Scanﾏﾝﾄﾞ行から上方向に向かって、先頭の値が”0”になる行を探し、それを開始点とする。
			i = 0;
			do
			{
				// first_word is not reset per line, so a blank line keeps the previous line's
				// first field. Looking more lines back than the header's index reaches a negative
				// Linestrings index and throws.
				string[] tmpstring=Strings.Split(Linestrings[meas_condition.scan_line + i], " ", -1, CompareMethod.Binary);
				j = 0;
				for (int k = 0; k <= Information.UBound(tmpstring, 1); k++)
				{
					if ((String.CompareOrdinal(tmpstring[k], "") != 0))
					{
						if ((j == 0))
						{
							first_word = tmpstring[k];
						}
						j = j + 1;
					}
				}
				if ((String.CompareOrdinal(first_word, "0") == 0))
				{
					startpoint = meas_condition.scan_line + i - 1;
					refscan_raw_data_number = meas_condition.scan_line - startpoint;
					break;
				}
				i = i - 1;
			} while ((i >= -10000));
			//ﾃﾞｰﾀ配列の再設定
			refscan_raw_data = new string[refscan_raw_data_number + 1];
			for (i = 0; i <= refscan_raw_data_number; i++)
			{
				refscan_raw_data[i] = Linestrings[startpoint + i];
			}
		}


		/// <summary>
		/// Redraws the linear frame from scratch: the empty axes, a title of "Scan", number and
		/// command at the top, the detector name at the top-left corner, the axis name under the
		/// right end, and the X scale for the current graph region. The bitmap is cleared first, so
		/// points are redrawn afterwards by Draw_Graph_Point.
		/// </summary>
		private void Draw_Graph_Frame()
		{
			Draw_Graph_Axis();
			Font ScanAxisFont;
			int FontSize;
			Graphics LabelGraphics;
			LabelGraphics = Graphics.FromImage(gPB1_DrawingSurface);
			FontSize = 9;
			ScanAxisFont = new Font("Arial", FontSize, FontStyle.Bold | FontStyle.Italic);
			Point LabelPoint = new Point();
			LabelPoint.X = 50;
			LabelPoint.Y = 5;
			LabelGraphics.DrawString("Scan" + meas_condition.scan_number + "  " + meas_condition.scan_command, ScanAxisFont, Brushes.Black, LabelPoint.X, LabelPoint.Y);

			FontSize = 8;
			ScanAxisFont = new Font("Times New Roman", FontSize, FontStyle.Bold);
			LabelPoint.X = 0;
			LabelPoint.Y = 2;
			LabelGraphics.DrawString(meas_condition.detector_mode, ScanAxisFont, Brushes.Black, LabelPoint.X, LabelPoint.Y);


			FontSize = 9;
			ScanAxisFont = new Font("Times New Roman", FontSize, FontStyle.Bold);
			// Label positions come from the corners that Draw_Graph_Axis has just recomputed.
			LabelPoint.X = hor_endpoint.X - 30;
			LabelPoint.Y = hor_endpoint.Y + 12;
			LabelGraphics.DrawString(meas_condition.scan_axis1, ScanAxisFont, Brushes.Black, LabelPoint.X, LabelPoint.Y);

			draw_X_scale();
			Refresh();
			LabelGraphics.Dispose();
		}
		/// <summary>
		/// Same as Draw_Graph_Frame for the log plot, using the second bitmap and corner set.
		/// </summary>
		private void Draw_Graph_Frame2()
		{
			Draw_Graph_Axis2();
			Font ScanAxisFont;
			int FontSize;
			Graphics LabelGraphics2;
			LabelGraphics2 = Graphics.FromImage(gPB2_DrawingSurface);
			FontSize = 9;
			ScanAxisFont = new Font("Arial", FontSize, FontStyle.Bold | FontStyle.Italic);
			Point LabelPoint = new Point();
			LabelPoint.X = 50;
			LabelPoint.Y = 5;
			LabelGraphics2.DrawString("Scan" + meas_condition.scan_number + "  " + meas_condition.scan_command, ScanAxisFont, Brushes.Black, LabelPoint.X, LabelPoint.Y);

			FontSize = 8;
			ScanAxisFont = new Font("Times New Roman", FontSize, FontStyle.Bold);
			LabelPoint.X = 0;
			LabelPoint.Y = 2;
			LabelGraphics2.DrawString(meas_condition.detector_mode, ScanAxisFont, Brushes.Black, LabelPoint.X, LabelPoint.Y);


			FontSize = 9;
			ScanAxisFont = new Font("Times New Roman", FontSize, FontStyle.Bold);
			LabelPoint.X = hor_endpoint2.X - 30;
			LabelPoint.Y = hor_endpoint2.Y + 12;
			LabelGraphics2.DrawString(meas_condition.scan_axis1, ScanAxisFont, Brushes.Black, LabelPoint.X, LabelPoint.Y);

			draw_X_scale2();
			Refresh();
			LabelGraphics2.Dispose();
		}

		/// <summary>
		/// Copies the points whose axis value lies inside the graph region, in either direction,
		/// into graph_meas_dataset, then plots them linearly. X spacing is by index, not by axis
		/// value: with the 325 px frame and 51 points, markers are 6.5 px apart, and the value
		/// scale lines up with them only when the points are evenly spaced.
		/// </summary>
		private void Draw_Graph_Point()
		{
			Graphics DrawPointGraphics;
			int coef_x = 0, i = 0;
			double draw_scale_max_inteisity = 0;
			double draw_scale_min_inteisity = 1000000;
			graph_meas_dataset.data_axis1 = new double[(int) Math.Round(graph_region_division_number + 1) + 1];
			graph_meas_dataset.data_det_intensity = new double[(int) Math.Round(graph_region_division_number + 1) + 1];

			if (graph_region_start < graph_region_end)
			{
				for (int i_tmp = 0; i_tmp <= meas_condition.division_number; i_tmp++)
				{
					//graph_region_start～endの間で配列に加える
					if ((meas_dataset.data_axis1[i_tmp] >= graph_region_start & meas_dataset.data_axis1[i_tmp] <= graph_region_end))
					{
						graph_meas_dataset.data_axis1[i] = meas_dataset.data_axis1[i_tmp];
						graph_meas_dataset.data_det_intensity[i] = meas_dataset.data_det_intensity[i_tmp];
						i = i + 1;
					}
				}
			}
			else
			{
				for (int i_tmp = 0; i_tmp <= meas_condition.division_number; i_tmp++)
				{
					//graph_region_start～endの間で配列に加える
					if (meas_dataset.data_axis1[i_tmp] >= graph_region_end & meas_dataset.data_axis1[i_tmp] <= graph_region_start)
					{
						graph_meas_dataset.data_axis1[i] = meas_dataset.data_axis1[i_tmp];
						graph_meas_dataset.data_det_intensity[i] = meas_dataset.data_det_intensity[i_tmp];
						i = i + 1;
					}
				}
			}

			// The division number becomes the selected count minus one; with no points in range it
			// is −1 and the drawing loops below run zero times.
			graph_region_division_number = i - 1;

			TextBox_division_number.Text = graph_region_division_number.ToString();


			graph_point_position_X = new double[(int) Math.Round(graph_region_division_number + 1) + 1];
			graph_point_position_Y = new double[(int) Math.Round(graph_region_division_number + 1) + 1];
			//-----------
			DrawPointGraphics = Graphics.FromImage(gPB1_DrawingSurface);
			Pen LinePen = new Pen(Color.Aqua, 1);
			Point PointCircle = new Point();
			Point pOld = new Point();
			int DiameterPoint = 6;
			// The int width divided by the double division number gives a fractional pixel step.
			def_hor_axis = (hor_endpoint.X - origin_point.X) / graph_region_division_number;//X軸方向のかさ上げ率(Pixel)初期化処理
			for (coef_x = 0; coef_x <= (int) Math.Round(graph_region_division_number); coef_x++)
			{
				if (graph_meas_dataset.data_det_intensity[coef_x] > draw_scale_max_inteisity) draw_scale_max_inteisity = graph_meas_dataset.data_det_intensity[coef_x];
				if (graph_meas_dataset.data_det_intensity[coef_x] < draw_scale_min_inteisity) draw_scale_min_inteisity = graph_meas_dataset.data_det_intensity[coef_x];
				// Places the largest intensity 20 px below the top: with the 290 and 20 px corners
				// the factor is 250 / max, so a maximum of 5000 gives 0.05 px per count. Since the
				// running maximum starts at 0, an all-zero scan leaves it at 0.
				coef_ver_axis = (origin_point.Y - (ver_endpoint.Y + 20)) / draw_scale_max_inteisity;
			}
			for (coef_x = 0; coef_x <= (int) Math.Round(graph_region_division_number); coef_x++)
			{
				Graph_flag1 = true;
				// Markers are 6 px circles whose top-left is stored for hit-testing, while lines
				// join their centres, hence the ±3 px shifts.
				PointCircle.X = (int) Math.Round(origin_point.X + def_hor_axis * coef_x - DiameterPoint / 2.0);
				PointCircle.Y = (int) Math.Round(origin_point.Y - graph_meas_dataset.data_det_intensity[coef_x] * coef_ver_axis - DiameterPoint / 2.0);
				DrawPointGraphics.FillEllipse(new SolidBrush(Color.FromArgb(255, 0, 0, 255)), PointCircle.X, PointCircle.Y, DiameterPoint, DiameterPoint);
				graph_point_position_X[coef_x] = PointCircle.X;
				graph_point_position_Y[coef_x] = PointCircle.Y;

				if (coef_x != 0)
				{
					PointCircle.X = (int) Math.Round(PointCircle.X + DiameterPoint / 2.0);
					PointCircle.Y = (int) Math.Round(PointCircle.Y + DiameterPoint / 2.0);
					DrawPointGraphics.DrawLine(LinePen, pOld, PointCircle);
					pOld = PointCircle;
				}
				else
				{
					pOld.X = (int) Math.Round(PointCircle.X + DiameterPoint / 2.0);
					pOld.Y = (int) Math.Round(PointCircle.Y + DiameterPoint / 2.0);
				}
				draw_Y_scale((long) Math.Round(draw_scale_max_inteisity));
			}

			Refresh();
			DrawPointGraphics.Dispose();
			// Mouse zoom selection stays disabled until this first linear plot is done.
			Graph_flag3 = true;//maussu wo keisan kadouni sitasai 2008 03 10
		}


		/// <summary>
		/// Draws the log plot from the points Draw_Graph_Point selected, so it must run after it
		/// and shares its graph_region_division_number. For scan_mode exactly "ascan" or "a2scan"
		/// the height is log10(I); every other mode, including "ascan_s1hor", plots log10(I /
		/// smallest non-zero I), so the weakest point sits on the baseline. Zero intensities are
		/// drawn on the baseline in both cases.
		/// </summary>
		private void Draw_Graph_Point2()
		{
			Graphics DrawPointGraphics2;
			int i;
			// Starting the maximum at 0.0001 rather than 0 keeps the first scale factor finite.
			double draw_scale_max_inteisity = 0.0001;
			double draw_scale_min_inteisity = 10000000;
			graph_point_position_X2 = new double[(int) Math.Round(graph_region_division_number + 1) + 1];
			graph_point_position_Y2 = new double[(int) Math.Round(graph_region_division_number + 1) + 1];
			//-----------
			DrawPointGraphics2 = Graphics.FromImage(gPB2_DrawingSurface);
			Pen LinePen = new Pen(Color.RosyBrown, 1);
			Point PointCircle = new Point();
			Point pOld = new Point();
			int DiameterPoint = 6;

			def_hor_axis2 = (hor_endpoint2.X - origin_point2.X) / graph_region_division_number;//X軸方向のかさ上げ率(Pixel)初期化処理
			//ascan=0 or a2scanのときと3,4次元ｽｷｬﾝのときでは別に計算する 2008/08/XX


			for (i = 0; i <= (int) Math.Round(graph_region_division_number); i++)
			{
				if (graph_meas_dataset.data_det_intensity[i] < draw_scale_min_inteisity & !(graph_meas_dataset.data_det_intensity[i] == 0))
					draw_scale_min_inteisity = graph_meas_dataset.data_det_intensity[i];
			}
			if (String.CompareOrdinal(meas_condition.scan_mode, "ascan") == 0 | String.CompareOrdinal(meas_condition.scan_mode, "a2scan") == 0)
			{
				for (i = 0; i <= (int) Math.Round(graph_region_division_number); i++)
				{
					if (Math.Log10(graph_meas_dataset.data_det_intensity[i]) > draw_scale_max_inteisity)
					{
						draw_scale_max_inteisity = Math.Log10(graph_meas_dataset.data_det_intensity[i]);
						// With the same 250 px of usable height, a maximum of 1e5 counts gives
						// log10 = 5 and 50 px per decade, so I = 100 is drawn with its top-left at
						// y = 290 − 2 × 50 − 3 = 187.
						coef_ver_axis2 = (origin_point2.Y - (ver_endpoint2.Y + 20)) / draw_scale_max_inteisity;
					}
				}
			}
			else
			{
				for (i = 0; i <= (int) Math.Round(graph_region_division_number); i++)
				{
					if (Math.Log10(graph_meas_dataset.data_det_intensity[i] / draw_scale_min_inteisity) > draw_scale_max_inteisity)
					{
						draw_scale_max_inteisity = Math.Log10(graph_meas_dataset.data_det_intensity[i] / draw_scale_min_inteisity);
						coef_ver_axis2 = (origin_point2.Y - (ver_endpoint2.Y + 20)) / draw_scale_max_inteisity;
					}
				}
			}


			for (i = 0; i <= (int) Math.Round(graph_region_division_number); i++)
			{

				Graph_flag2 = true;
				PointCircle.X = (int) Math.Round(origin_point2.X + def_hor_axis2 * i - DiameterPoint / 2.0);
				//ascan=0 or a2scanのときと3,4次元ｽｷｬﾝのときでは別に計算する
				if (String.CompareOrdinal(meas_condition.scan_mode, "ascan") == 0 | String.CompareOrdinal(meas_condition.scan_mode, "a2scan") == 0)
				{
					if (graph_meas_dataset.data_det_intensity[i] != 0)
					{
						PointCircle.Y = (int) Math.Round(origin_point2.Y - (Math.Log10(graph_meas_dataset.data_det_intensity[i])) * coef_ver_axis2 - DiameterPoint / 2.0);
					}
					else
					{
						PointCircle.Y = (int) Math.Round(origin_point2.Y - 0 * coef_ver_axis2 - DiameterPoint / 2.0);
					}
				}
				else
				{
					if (graph_meas_dataset.data_det_intensity[i] != 0)
					{
						PointCircle.Y = (int) Math.Round(origin_point2.Y - Math.Log10(graph_meas_dataset.data_det_intensity[i] / draw_scale_min_inteisity) * coef_ver_axis2 - DiameterPoint / 2.0);
					}
					else
					{
						PointCircle.Y = (int) Math.Round(origin_point2.Y - 0 * coef_ver_axis2 - DiameterPoint / 2.0);
					}
				}


				DrawPointGraphics2.FillEllipse(new SolidBrush(Color.FromArgb(255, 255, 0, 0)), PointCircle.X, PointCircle.Y, DiameterPoint, DiameterPoint);

				graph_point_position_X2[i] = PointCircle.X;
				graph_point_position_Y2[i] = PointCircle.Y;
				if (i != 0)
				{
					PointCircle.X = (int) Math.Round(PointCircle.X + DiameterPoint / 2.0);
					PointCircle.Y = (int) Math.Round(PointCircle.Y + DiameterPoint / 2.0);
					DrawPointGraphics2.DrawLine(LinePen, pOld, PointCircle);
					pOld = PointCircle;
				}
				else
				{
					pOld.X = (int) Math.Round(PointCircle.X + DiameterPoint / 2.0);
					pOld.Y = (int) Math.Round(PointCircle.Y + DiameterPoint / 2.0);
				}
				// The argument is the largest decade count rounded to a whole number, not an
				// intensity.
				draw_Y_scale2((long) Math.Round(draw_scale_max_inteisity));
			}

			Refresh();
			DrawPointGraphics2.Dispose();
		}

		/// <summary>
		/// Draws value grid lines and labels for the linear plot. The step is picked from the
		/// maximum (3200 gives 500, 80 gives 10), and up to 20 multiples of it are drawn while they
		/// stay below the top of the frame. Maxima of 1e10 or more leave the step at 0, so every
		/// label reads 0 at the baseline.
		/// </summary>
		private void draw_Y_scale(long draw_scale_max_inteisity)
		{
			Font ScanAxisFont;
			int FontSize;
			Graphics LabelGraphics;
			LabelGraphics = Graphics.FromImage(gPB1_DrawingSurface);
			int coef;
			Pen PointPen = new Pen(Color.Black, 1);
			FontSize = 8;
			ScanAxisFont = new Font("Times New Roman", FontSize, FontStyle.Bold | FontStyle.Italic);
			double scale_step = 0;
			if (draw_scale_max_inteisity < 10)
			{
				scale_step = 1;
			}
			else if ((draw_scale_max_inteisity < 25))
			{
				scale_step = 2;
			}
			else if ((draw_scale_max_inteisity < 50))
			{
				scale_step = 5;
			}
			else if ((draw_scale_max_inteisity < 100))
			{
				scale_step = 10;
			}
			else if ((draw_scale_max_inteisity < 250))
			{
				scale_step = 25;
			}
			else if ((draw_scale_max_inteisity < 500))
			{
				scale_step = 50;
			}
			else if ((draw_scale_max_inteisity < 1000))
			{
				scale_step = 100;
			}
			else if ((draw_scale_max_inteisity < 2500))
			{
				scale_step = 250;
			}
			else if ((draw_scale_max_inteisity < 5000))
			{
				scale_step = 500;
			}
			else if ((draw_scale_max_inteisity < 10000))
			{
				scale_step = 1000;
			}
			else if ((draw_scale_max_inteisity < 25000))
			{
				scale_step = 2500;
			}
			else if ((draw_scale_max_inteisity < 50000))
			{
				scale_step = 5000;
			}
			else if ((draw_scale_max_inteisity < 100000))
			{
				scale_step = 10000;
			}
			else if ((draw_scale_max_inteisity < 250000))
			{
				scale_step = 25000;
			}
			else if ((draw_scale_max_inteisity < 500000))
			{
				scale_step = 50000;
			}
			else if ((draw_scale_max_inteisity < 1000000))
			{
				scale_step = 100000;
			}
			else if ((draw_scale_max_inteisity < 2500000))
			{
				scale_step = 250000;
			}
			else if ((draw_scale_max_inteisity < 5000000))
			{
				scale_step = 500000;
			}
			else if ((draw_scale_max_inteisity < 10000000))
			{
				scale_step = 1000000;
			}
			else if ((draw_scale_max_inteisity < 25000000))
			{
				scale_step = 2500000.0;
			}
			else if ((draw_scale_max_inteisity < 50000000))
			{
				scale_step = 5000000;
			}
			else if ((draw_scale_max_inteisity < 100000000))
			{
				scale_step = 10000000;
			}
			else if ((draw_scale_max_inteisity < 250000000))
			{
				scale_step = 25000000;
			}
			else if ((draw_scale_max_inteisity < 500000000))
			{
				scale_step = 50000000;
			}
			else if ((draw_scale_max_inteisity < 1000000000))
			{
				scale_step = 100000000;
			}
			else if ((draw_scale_max_inteisity < 2500000000))
			{
				scale_step = 250000000;
			}
			else if ((draw_scale_max_inteisity < 5000000000.0))
			{
				scale_step = 500000000;
			}
			else if ((draw_scale_max_inteisity < 10000000000.0))
			{
				scale_step = 1000000000;
			}
			coef = 1;
			Point LabelPoint = new Point();
			do
			{
				LabelPoint.X = origin_point.X - 5;
				LabelPoint.Y = (int) Math.Round(origin_point.Y - scale_step * coef * coef_ver_axis);
				if (LabelPoint.Y > ver_endpoint.Y)
				{
					LabelGraphics.DrawString((scale_step * coef).ToString(), ScanAxisFont, Brushes.Black, LabelPoint.X - 45, LabelPoint.Y - 10);
					LabelGraphics.DrawLine(PointPen, LabelPoint.X + 5, LabelPoint.Y, hor_endpoint.X, LabelPoint.Y);
				}
				coef = coef + 1;
			} while (coef <= 20);
			LabelGraphics.Dispose();
			PointPen.Dispose();
			ScanAxisFont.Dispose();
		}
		/// <summary>
		/// Draws the decade grid for the log plot. The argument is a decade count (for example 5),
		/// so the step is 1 and the labels read "1E1" to "1E5", one decade apart. In the ratio
		/// modes these count decades above the smallest non-zero intensity rather than absolute
		/// values.
		/// </summary>
		private void draw_Y_scale2(long draw_scale_max_inteisity)
		{
			Font ScanAxisFont;
			int FontSize;
			Graphics LabelGraphics;
			LabelGraphics = Graphics.FromImage(gPB2_DrawingSurface);
			int coef;
			Pen PointPen = new Pen(Color.Black, 1);
			FontSize = 8;
			ScanAxisFont = new Font("Times New Roman", FontSize, FontStyle.Bold | FontStyle.Italic);

			double scale_step = 0;
			if (draw_scale_max_inteisity < 10)
			{
				scale_step = 1;
			}
			else if ((draw_scale_max_inteisity < 25))
			{
				scale_step = 2;
			}
			else if ((draw_scale_max_inteisity < 50))
			{
				scale_step = 5;
			}
			else if ((draw_scale_max_inteisity < 100))
			{
				scale_step = 10;
			}
			else if ((draw_scale_max_inteisity < 250))
			{
				scale_step = 25;
			}
			else if ((draw_scale_max_inteisity < 500))
			{
				scale_step = 50;
			}
			else if ((draw_scale_max_inteisity < 1000))
			{
				scale_step = 100;
			}
			else if ((draw_scale_max_inteisity < 2500))
			{
				scale_step = 250;
			}
			else if ((draw_scale_max_inteisity < 5000))
			{
				scale_step = 500;
			}
			else if ((draw_scale_max_inteisity < 10000))
			{
				scale_step = 1000;
			}
			else if ((draw_scale_max_inteisity < 25000))
			{
				scale_step = 2500;
			}
			else if ((draw_scale_max_inteisity < 50000))
			{
				scale_step = 5000;
			}
			else if ((draw_scale_max_inteisity < 100000))
			{
				scale_step = 10000;
			}
			else if ((draw_scale_max_inteisity < 250000))
			{
				scale_step = 25000;
			}
			else if ((draw_scale_max_inteisity < 500000))
			{
				scale_step = 50000;
			}
			else if ((draw_scale_max_inteisity < 1000000))
			{
				scale_step = 100000;
			}
			else if ((draw_scale_max_inteisity < 2500000))
			{
				scale_step = 250000;
			}
			else if ((draw_scale_max_inteisity < 5000000))
			{
				scale_step = 500000;
			}
			else if ((draw_scale_max_inteisity < 10000000))
			{
				scale_step = 1000000;
			}
			else if ((draw_scale_max_inteisity < 50000000))
			{
				scale_step = 5000000;
			}
			else if ((draw_scale_max_inteisity < 100000000))
			{
				scale_step = 10000000;
			}
			coef = 1;
			Point LabelPoint = new Point();
			do
			{
				LabelPoint.X = origin_point2.X - 5;
				LabelPoint.Y = (int) Math.Round(origin_point2.Y - scale_step * coef * coef_ver_axis2);
				if (LabelPoint.Y > ver_endpoint2.Y)
				{
					LabelGraphics.DrawString("1E" + (scale_step * coef).ToString(), ScanAxisFont, Brushes.Black, LabelPoint.X - 30, LabelPoint.Y - 10);
					LabelGraphics.DrawLine(PointPen, LabelPoint.X + 5, LabelPoint.Y, hor_endpoint2.X, LabelPoint.Y);
				}
				coef = coef + 1;
			} while (coef <= 20);
			LabelGraphics.Dispose();
			PointPen.Dispose();
			ScanAxisFont.Dispose();
		}
		/// <summary>
		/// Draws X grid lines and value labels for the linear plot. The tick spacing comes from the
		/// region width (a width of 4 gives 0.5), the first tick is the first multiple of that
		/// spacing past graph_region_start, and ticks continue until they pass the right edge.
		/// Pixels per unit is the frame width divided by end − start, so it is negative for a
		/// descending region.
		/// </summary>
		private void draw_X_scale()
		{
			double i;
			double total_range;
			Font ScanAxisFont;
			int FontSize;
			double TempCoefficientOfGraphRegionDivision;
			double TempStarttPoint = 0;
			Graphics LabelGraphics;
			LabelGraphics = Graphics.FromImage(gPB1_DrawingSurface);
			int coef;
			Pen PointPen = new Pen(Color.Black, 1);
			FontSize = 8;
			ScanAxisFont = new Font("Times New Roman", FontSize, FontStyle.Bold | FontStyle.Italic);
			total_range = Math.Abs(graph_region_end - graph_region_start);
			double bunkaiseki = 0;
			if (total_range <= 0.001)
			{
				bunkaiseki = 0.0001;
			}
			else if ((total_range <= 0.005))
			{
				bunkaiseki = 0.0005;
			}
			else if ((total_range <= 0.01))
			{
				bunkaiseki = 0.001;
			}
			else if ((total_range <= 0.05))
			{
				bunkaiseki = 0.005;
			}
			else if ((total_range <= 0.1))
			{
				bunkaiseki = 0.01;
			}
			else if ((total_range <= 0.5))
			{
				bunkaiseki = 0.05;
			}
			else if ((total_range <= 1))
			{
				bunkaiseki = 0.1;
			}
			else if ((total_range <= 2.5))
			{
				bunkaiseki = 0.25;
			}
			else if ((total_range <= 5))
			{
				bunkaiseki = 0.5;
			}
			else if ((total_range <= 10))
			{
				bunkaiseki = 1;
			}
			else if ((total_range <= 50))
			{
				bunkaiseki = 5;
			}
			else if ((total_range <= 100))
			{
				bunkaiseki = 10;
			}
			else if ((total_range <= 200))
			{
				bunkaiseki = 20;
			}
			else if ((total_range <= 500))
			{
				bunkaiseki = 50;
			}
			else if ((total_range <= 1000))
			{
				bunkaiseki = 100;
			}
			else if ((total_range <= 2000))
			{
				bunkaiseki = 200;
			}
			else if ((total_range <= 5000))
			{
				bunkaiseki = 500;
			}
			else if ((total_range <= 10000))
			{
				bunkaiseki = 1000;
			}
			TempCoefficientOfGraphRegionDivision = (hor_endpoint.X - origin_point.X) / (graph_region_end - graph_region_start);
			Point LabelPoint = new Point();
			// Both bounds negative with the end further from zero means a descending negative
			// range such as −1 to −5. There the first tick is searched downward from 10000 and the
			// ticks step downward, which with the negative scale still moves them rightwards.
			if (graph_region_end < 0 & graph_region_start < 0 & (Math.Abs(graph_region_end) > Math.Abs(graph_region_start)))
			{
				for (i = 10000; i >= -10000; i += (-1 * bunkaiseki))
				{
					if (i < graph_region_start)
					{
						TempStarttPoint = i;
						break;
					}
				}
			}
			else
			{
				// Ascending search from −10000: for start 1.2 and spacing 0.5 the first tick is
				// 1.5, then 2.0, 2.5 and so on.
				for (i = -10000; i <= 100000; i += bunkaiseki)
				{
					if (i > graph_region_start)
					{
						TempStarttPoint = i;
						break;
					}
				}
			}
			if (graph_region_end < 0 & graph_region_start < 0 & (Math.Abs(graph_region_end) > Math.Abs(graph_region_start)))
			{
				for (coef = 0; coef <= 20; coef++)
				{
					LabelPoint.X = (int) Math.Round(origin_point.X + (TempStarttPoint - graph_region_start) * TempCoefficientOfGraphRegionDivision - bunkaiseki * coef * TempCoefficientOfGraphRegionDivision);
					LabelPoint.Y = origin_point.Y;
					if (LabelPoint.X < hor_endpoint.X + 1)
					{
						// Tick values come from repeated floating-point additions, so Marume
						// rounds them to 4 decimals before display.
						LabelGraphics.DrawString(Marume((TempStarttPoint - bunkaiseki * coef), 4, 9).ToString(), ScanAxisFont, Brushes.Black, LabelPoint.X - 10, LabelPoint.Y + 2);
						LabelGraphics.DrawLine(PointPen, LabelPoint.X, LabelPoint.Y, LabelPoint.X, ver_endpoint.Y);
					}
				}
			}
			else
			{
				for (coef = 0; coef <= 20; coef++)
				{
					LabelPoint.X = (int) Math.Round(origin_point.X + (TempStarttPoint - graph_region_start) * TempCoefficientOfGraphRegionDivision + bunkaiseki * coef * TempCoefficientOfGraphRegionDivision);
					LabelPoint.Y = origin_point.Y;
					if (LabelPoint.X < hor_endpoint.X + 1)
					{
						LabelGraphics.DrawString(Marume((TempStarttPoint + bunkaiseki * coef), 4, 9).ToString(), ScanAxisFont, Brushes.Black, LabelPoint.X - 10, LabelPoint.Y + 2);
						LabelGraphics.DrawLine(PointPen, LabelPoint.X, LabelPoint.Y, LabelPoint.X, ver_endpoint.Y);
					}
				}
			}
			LabelGraphics.Dispose();
			PointPen.Dispose();
			ScanAxisFont.Dispose();
		}
		/// <summary>
		/// The log plot's X scale uses the same spacing table but only the ascending search,
		/// starting at −1000, and it has no descending branch.
		/// </summary>
		private void draw_X_scale2()
		{
			double i;
			double total_range;
			Font ScanAxisFont;
			int FontSize;
			double TempCoefficientOfGraphRegionDivision;
			double TempStarttPoint = 0;
			Graphics LabelGraphics;
			LabelGraphics = Graphics.FromImage(gPB2_DrawingSurface);
			int coef;
			Pen PointPen = new Pen(Color.Black, 1);
			FontSize = 8;
			ScanAxisFont = new Font("Times New Roman", FontSize, FontStyle.Bold | FontStyle.Italic);
			total_range = Math.Abs(graph_region_end - graph_region_start);
			double bunkaiseki = 0;
			if (total_range <= 0.001)
			{
				bunkaiseki = 0.0001;
			}
			else if ((total_range <= 0.005))
			{
				bunkaiseki = 0.0005;
			}
			else if ((total_range <= 0.01))
			{
				bunkaiseki = 0.001;
			}
			else if ((total_range <= 0.05))
			{
				bunkaiseki = 0.005;
			}
			else if ((total_range <= 0.1))
			{
				bunkaiseki = 0.01;
			}
			else if ((total_range <= 0.5))
			{
				bunkaiseki = 0.05;
			}
			else if ((total_range <= 1))
			{
				bunkaiseki = 0.1;
			}
			else if ((total_range <= 2.5))
			{
				bunkaiseki = 0.25;
			}
			else if ((total_range <= 5))
			{
				bunkaiseki = 0.5;
			}
			else if ((total_range <= 10))
			{
				bunkaiseki = 1;
			}
			else if ((total_range <= 50))
			{
				bunkaiseki = 5;
			}
			else if ((total_range <= 100))
			{
				bunkaiseki = 10;
			}
			else if ((total_range <= 200))
			{
				bunkaiseki = 20;
			}
			else if ((total_range <= 500))
			{
				bunkaiseki = 50;
			}
			else if ((total_range <= 1000))
			{
				bunkaiseki = 100;
			}
			else if ((total_range <= 2000))
			{
				bunkaiseki = 200;
			}
			else if ((total_range <= 5000))
			{
				bunkaiseki = 500;
			}
			else if ((total_range <= 10000))
			{
				bunkaiseki = 1000;
			}
			TempCoefficientOfGraphRegionDivision = (hor_endpoint2.X - origin_point2.X) / (graph_region_end - graph_region_start);
			for (i = -1000; i <= 100000; i += bunkaiseki)
			{
				if (i > graph_region_start)
				{
					TempStarttPoint = i;
					break;
				}
			}
			Point LabelPoint = new Point();
			for (coef = 0; coef <= 20; coef++)
			{
				LabelPoint.X = (int) Math.Round(origin_point2.X + (TempStarttPoint - graph_region_start) * TempCoefficientOfGraphRegionDivision + bunkaiseki * coef * TempCoefficientOfGraphRegionDivision);
				LabelPoint.Y = origin_point2.Y;
				if (LabelPoint.X < hor_endpoint2.X + 1)
				{
					LabelGraphics.DrawString(Marume((TempStarttPoint + bunkaiseki * coef), 4, 9).ToString(), ScanAxisFont, Brushes.Black, LabelPoint.X - 10, LabelPoint.Y + 2);
					LabelGraphics.DrawLine(PointPen, LabelPoint.X, LabelPoint.Y, LabelPoint.X, ver_endpoint2.Y);
				}
			}
			LabelGraphics.Dispose();
			PointPen.Dispose();
			ScanAxisFont.Dispose();
		}

		/// <summary>
		/// While hovering over the linear plot, shows values next to the cursor; while dragging,
		/// moves the region end. Refresh and Update first repaint the bitmap, which wipes the
		/// previous overlay, and the overlay is then drawn on the control's own Graphics, so it is
		/// never saved in the bitmap.
		/// </summary>
		private void PictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			if (Graph_flag1 == true)
			{
				Refresh();
				PictureBox1.Update();
				Graphics GraphPlotPictureBoxGraphics;
				GraphPlotPictureBoxGraphics = PictureBox1.CreateGraphics();
				double distance;
				int distance_num = 0;
				double distance_min = 100;
				int num_temp;
				Font ScanAxisFont;
				num_temp = 12;

				ScanAxisFont = new Font("Times New Roman", num_temp, FontStyle.Bold);
				if (mouse_down_flag == false)
				{
					if (Graph_flag1 == true & (e.X > origin_point.X & e.X < hor_endpoint.X & e.Y > ver_endpoint.Y & e.Y < origin_point.Y))
					{
						Cursor.Current = Cursors.Cross;
						// Finds the nearest marker within 100 px, measuring from each stored
						// top-left corner plus 6 px; within 6 px the point's own axis and
						// intensity are shown in red.
						for (int i = 0; i <= (int) Math.Round(graph_region_division_number); i++)
						{
							distance = Math.Sqrt(Math.Pow((graph_point_position_X[i] + num_temp / 2.0 - e.X), 2.0) + Math.Pow((graph_point_position_Y[i] + num_temp / 2.0 - e.Y), 2.0));
							if (distance < distance_min)
							{
								distance_min = distance;
								distance_num = i;
							}
						}
						if (distance_min < 6)
						{
							ScanAxisFont.Dispose();
							ScanAxisFont = new Font("Times New Roman", num_temp, FontStyle.Bold);
							GraphPlotPictureBoxGraphics.DrawString((graph_meas_dataset.data_axis1[distance_num]) + " , " + (graph_meas_dataset.data_det_intensity[distance_num]), ScanAxisFont, Brushes.Red, e.X + 5, e.Y - 15);
						}
						else
						{
							// Otherwise converts the cursor back to data units: with a region of 0
							// to 10 over 325 px, x = 212.5 gives 0 + 10 / 325 × 162.5 = 5.0, and
							// the intensity is the pixel height divided by coef_ver_axis,
							// truncated by Int.
							double angle_temp = graph_region_start + ((graph_region_end - graph_region_start) / (hor_endpoint.X - origin_point.X)) * (e.X - origin_point.X);
							double inte_temp = (origin_point.Y - e.Y) / coef_ver_axis;
							GraphPlotPictureBoxGraphics.DrawString(Strings.Format(angle_temp, "0.0000") + " , " + (Conversion.Int(inte_temp)), ScanAxisFont, Brushes.Black, e.X + 5, e.Y - 15);
						}
					}
				}
				else
				{
					//左クリックしながら(mouse_down_flag = True)
					for (int i = 0; i <= (int) Math.Round(graph_region_division_number); i++)
					{
						// Dragging uses horizontal distance only, and the region end snaps to the
						// nearest marker's axis value; with no marker within 100 px it snaps to
						// point 0.
						distance = Math.Sqrt(Math.Pow((graph_point_position_X[i] + num_temp / 2.0 - e.X), 2.0));
						if (distance < distance_min)
						{
							distance_min = distance;
							distance_num = i;
						}
					}
					graph_region_end = graph_meas_dataset.data_axis1[distance_num];
					TextBox_end.Text = graph_region_end.ToString();
					GraphPlotPictureBoxGraphics.DrawRectangle(new Pen(Color.MediumSeaGreen, 2), mouse_down_position.X, mouse_down_position.Y, (e.X - mouse_down_position.X), (e.Y - mouse_down_position.Y));

				}
				ScanAxisFont.Dispose();
				GraphPlotPictureBoxGraphics.Dispose();
			}
		}
		/// <summary>
		/// Same as PictureBox1_MouseMove for the log plot, except that the free-cursor intensity is
		/// shown as 10 to the power of the pixel height divided by coef_ver_axis2; in the ratio
		/// modes that is relative to the smallest intensity.
		/// </summary>
		private void PictureBox2_MouseMove(object sender, MouseEventArgs e)
		{
			if (Graph_flag2 != true)
				return;
			Refresh();
			PictureBox2.Update();
			Graphics GraphPlotPictureBoxGraphics;
			GraphPlotPictureBoxGraphics = PictureBox2.CreateGraphics();
			double distance;
			int distance_num = 0;
			double distance_min = 100;
			int num_temp;
			Font ScanAxisFont;
			num_temp = 12;

			ScanAxisFont = new Font("Times New Roman", num_temp, FontStyle.Bold);
			if (mouse_down_flag == false)
			{
				if (Graph_flag2 == true & (e.X > origin_point2.X & e.X < hor_endpoint2.X & e.Y > ver_endpoint2.Y & e.Y < origin_point2.Y))
				{
					Cursor.Current = Cursors.Cross;
					for (int i = 0; i <= (int) Math.Round(graph_region_division_number); i++)
					{
						distance = Math.Sqrt(Math.Pow((graph_point_position_X2[i] + num_temp / 2.0 - e.X), 2.0) + Math.Pow((graph_point_position_Y2[i] + num_temp / 2.0 - e.Y), 2.0));
						if (distance < distance_min)
						{
							distance_min = distance;
							distance_num = i;
						}
					}
					if (distance_min < 6)
					{
						ScanAxisFont.Dispose();
						ScanAxisFont = new Font("Times New Roman", num_temp, FontStyle.Bold);
						GraphPlotPictureBoxGraphics.DrawString((graph_meas_dataset.data_axis1[distance_num]) + " , " + (graph_meas_dataset.data_det_intensity[distance_num]), ScanAxisFont, Brushes.Red, e.X + 5, e.Y - 15);
					}
					else
					{
						double angle_temp = graph_region_start + ((graph_region_end - graph_region_start) / (hor_endpoint.X - origin_point.X)) * (e.X - origin_point.X);
						double inte_temp = (origin_point.Y - e.Y) / coef_ver_axis2;
						GraphPlotPictureBoxGraphics.DrawString(Strings.Format(angle_temp, "0.0000") + " , " + Strings.Format(Math.Pow(10, inte_temp), "0.00"), ScanAxisFont, Brushes.Black, e.X + 5, e.Y - 15);
					}
				}
			}
			else
			{
				//左クリックしながら(mouse_down_flag = True)
				for (int i = 0; i <= (int) Math.Round(graph_region_division_number); i++)
				{
					distance = Math.Sqrt(Math.Pow((graph_point_position_X[i] + num_temp / 2.0 - e.X), 2.0));
					if (distance < distance_min)
					{
						distance_min = distance;
						distance_num = i;
					}
				}
				graph_region_end = graph_meas_dataset.data_axis1[distance_num];
				TextBox_end.Text = graph_region_end.ToString();
				GraphPlotPictureBoxGraphics.DrawRectangle(new Pen(Color.MediumSeaGreen, 2), mouse_down_position.X, mouse_down_position.Y, (e.X - mouse_down_position.X), (e.Y - mouse_down_position.Y));
			}
			ScanAxisFont.Dispose();
			GraphPlotPictureBoxGraphics.Dispose();

		}

		private void PictureBox1_MouseEnter(Object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Cross;
		}

		private void sWaitTime(long st)
		{
			for (long rt = Environment.TickCount; Environment.TickCount - rt < st; Thread.Sleep(10))
				Application.DoEvents();
		}

		private void MenuItem4_Click(System.Object sender, System.EventArgs e)
		{
			// Ends the whole application at once instead of closing the form.
			ProjectData.EndApp();
		}
		/// <summary>
		/// Starts the spreadsheet application through COM automation by its ProgID, adds a
		/// workbook, takes its first worksheet, fills it and only then makes the application
		/// visible.
		/// </summary>
		private void Button2_Click(System.Object sender, System.EventArgs e)
		{
			object xlsApp = Interaction.CreateObject("Excel.Application", "");
			object xlsBook = NewLateBinding.LateGet(NewLateBinding.LateGet(xlsApp, null, "Workbooks", new object[0], null, null, null), null, "Add", new object[0], null, null, null);
			object xlsSheet = NewLateBinding.LateGet(xlsBook, null, "Worksheets", new object[] {1}, null, null, null);
			SendData2Excel(xlsBook, xlsSheet);
			NewLateBinding.LateSet(xlsApp, null, "Visible", new object[] {true}, null, null);
		}
		/// <summary>
		/// Writes the scan into the worksheet by late-bound Cells(row, column) assignments. Row 1
		/// holds headers and row i + 1 holds point i − 1, for division_number + 1 rows. Columns 8
		/// and 9 hold a label/value summary of the scan conditions, and the refscan family's raw
		/// lines go into column 12.
		/// </summary>
		private void SendData2Excel(object xlsbook, object xlsSheet)
		{
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 1, meas_condition.scan_axis1}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 2, meas_condition.detector_mode}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 3, "Monitor"}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 4, "Second"}, null, null);

			// rockscan gets seven columns instead of four. Column 2 is the axis minus half of the
			// last row's axis value, column 3 the axis divided by it, and column 5 the intensity
			// times sin(axis), with the axis taken in degrees: for a last axis of 4, an axis of 1
			// gives −1 and 0.25, and an intensity of 100 at 30° gives 50.
			if ((String.CompareOrdinal(meas_condition.scan_mode, "rockscan") == 0))
			{
				NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 1, "θ"}, null, null);// Chr(952)
				NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 2, "θ- 2θ"}, null, null);
				NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 3, "θ/ 2θ"}, null, null);
				NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 4, this.meas_condition.detector_mode}, null, null);
				NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 5, "×sinθ"}, null, null);
				NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 6, "Monitor"}, null, null);
				NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 7, "Second"}, null, null);
				int i;
				for (i = 1; i <= this.meas_condition.division_number + 1; i++)
				{
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 1, meas_dataset.data_axis1[(i - 1)]}, null, null);
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 2, meas_dataset.data_axis1[(i - 1)]
					                            - 0.5 * (meas_dataset.data_axis1[this.meas_condition.division_number])}, null, null);
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 3, meas_dataset.data_axis1[(i - 1)]
					                            / meas_dataset.data_axis1[this.meas_condition.division_number]}, null, null);
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 4, meas_dataset.data_det_intensity[(i - 1)]}, null, null);
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 5, meas_dataset.data_det_intensity[(i - 1)]
					                               * System.Math.Sin((System.Math.PI*meas_dataset.data_axis1[i - 1])/180.0)}, null, null);
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 6, meas_dataset.data_moni_intensity[(i - 1)]}, null, null);
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 7, this.meas_condition.integration_time}, null, null);
				}
			}
			else
			{
				int i;
				for (i = 1; i <= this.meas_condition.division_number + 1; i++)
				{
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 1, meas_dataset.data_axis1[(i - 1)]}, null, null);
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 2, meas_dataset.data_det_intensity[(i - 1)]}, null, null);
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 3, meas_dataset.data_moni_intensity[(i - 1)]}, null, null);
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 4, this.meas_condition.integration_time}, null, null);
				}
			}
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 8, "Scan " + this.meas_condition.scan_number}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {2, 8, "スキャン軸1"}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {3, 8, "スキャン軸開始角度1"}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {4, 8, "スキャン軸終了角度1"}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {5, 8, "スキャン軸2"}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {6, 8, "スキャン軸開始角度2"}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {7, 8, "スキャン軸終了角度2"}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {8, 8, "分割数"}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {9, 8, "積算時間"}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {10, 8, "検出器"}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {1, 9, this.meas_condition.scan_command}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {2, 9, this.meas_condition.scan_axis1}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {3, 9, this.meas_condition.scan_axis1_start}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {4, 9, this.meas_condition.scan_axis1_end}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {5, 9, this.meas_condition.scan_axis2}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {6, 9, this.meas_condition.scan_axis2_start}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {7, 9, this.meas_condition.scan_axis2_end}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {8, 9, this.meas_condition.division_number}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {9, 9, meas_condition.integration_time}, null, null);
			NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {10, 9, this.meas_condition.detector_mode}, null, null);
			// Only a2scan has a second axis worth showing; for other modes its three value cells
			// are overwritten with dashes.
			if ((String.CompareOrdinal(this.meas_condition.scan_mode, "a2scan") != 0))
			{
				NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {5, 9, "---"}, null, null);
				NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {6, 9, "---"}, null, null);
				NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {7, 9, "---"}, null, null);
			}
			if ((String.CompareOrdinal(this.temp_scan_mode, "refscan") == 0))
			{
				int i;
				for (i = 1; i <= this.refscan_raw_data_number + 1; i++)
					NewLateBinding.LateSet(xlsSheet, null, "Cells", new object[] {i + 1, 12, this.refscan_raw_data[i - 1]}, null, null);
			}
		}

		/// <summary>
		/// Saves the current scan as a plain .dat text file with one line per point: axis to 4
		/// decimals, intensity to 2, monitor and integration time. Like the .itx export it writes
		/// all division_number + 1 rows.
		/// </summary>
		private void Button5_Click(object sender, EventArgs e)
		{
			string SaveFileName = "";
			SaveFileDialog1.FileName = "Scan" + (meas_condition.scan_number);
			SaveFileDialog1.Filter = "datファイル(*.dat)|*.dat";
			if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
				SaveFileName = SaveFileDialog1.FileName;
			if ((SaveFileName != ""))
			{
				int i;
				try
				{
					FileSystem.FileOpen(1, SaveFileName, OpenMode.Output, OpenAccess.Default, OpenShare.Default, -1);
					for (i = 0; i <= meas_condition.division_number; i++)
					{
						FileSystem.Print(1, Strings.Format(meas_dataset.data_axis1[i], "0.0000") + " " + Strings.Format(meas_dataset.data_det_intensity[i], "0.00") + " " + Conversions.ToString(meas_dataset.data_moni_intensity[i]) + " " + meas_condition.integration_time + "\r\n");
					}
				}
				catch (Exception exc) 
				{ProjectData.SetProjectError(exc);
					Interaction.MsgBox("書き込みエラーです。", 0, null);
					ProjectData.ClearProjectError();

				}
				finally
				{
					FileSystem.FileClose(new int[]{1});
				}
			}
		}
		/// <summary>
		/// Rounds num to keta decimals by scaling to one extra digit, adding mode in that digit and
		/// flooring: the result is Int((num × 10^(keta+1) + mode) / 10) / 10^keta. With mode 9 a
		/// value drifted to 1.49999999 gives Int(15000.8999) / 10^4 = 1.5, and 1.23451 gives 12346
		/// / 10^4 = 1.2346. Int floors, so negative values round toward negative infinity.
		/// </summary>
		public Object Marume(Object num, Object keta, Object mode)
		{
			//num = 丸める数
			//keta = 小数点以下第何位で丸めるとするか
			decimal number = Convert.ToDecimal(num);
			decimal MaximumNumber = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(keta) + 1));
			return Conversion.Int((number * MaximumNumber + Convert.ToDecimal(mode)) / 10m) / (MaximumNumber / 10m);
		}

		private void ComboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// List entries read "Scan  12 :  ascan …" with two spaces after "Scan", so splitting
			// on single spaces gives "Scan", "", "12", and element 2 is the scan number.
			string[] tmpstring = Strings.Split(ComboBox1.Text, " ", -1, CompareMethod.Binary);
			TextBox2.Text = (tmpstring[2]);
			Button1click();
		}

		private void Button_graph_redraw_Click(object sender, EventArgs e)
		{
			Button_graph_redraw_Click1();
		}

		/// <summary>
		/// Full redraw order: frames first, because they clear the bitmaps; then the linear points,
		/// which rebuild graph_meas_dataset; then the log points, which read it.
		/// </summary>
		private void Button_graph_redraw_Click1()
		{
			Draw_Graph_Frame();
			Draw_Graph_Frame2();
			Draw_Graph_Point();
			Draw_Graph_Point2();
		}

		/// <summary>
		/// A left press in the linear plot starts a zoom drag and snaps the region start to the
		/// axis value of the marker nearest in X. A right press restores the region saved after
		/// parsing and redraws both plots.
		/// </summary>
		private void PictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			if (Graph_flag1 == true & Graph_flag3 == true)
			{
				if (e.Button == MouseButtons.Left)
				{
					double distance;
					double distance_min = 100;
					int distance_num = 0;
					Refresh();
					mouse_down_flag = true;
					mouse_down_position.X = e.X;
					mouse_down_position.Y = e.Y;
					for (int i = 0; i <= (int) Math.Round(graph_region_division_number); i++)
					{
						distance = Math.Sqrt(Math.Pow((graph_point_position_X[i] - e.X), 2.0));
						if (distance < distance_min)
						{
							distance_min = distance;
							distance_num = i;
						}
					}
					graph_region_start = graph_meas_dataset.data_axis1[distance_num];
					TextBox_start.Text = graph_region_start.ToString();
				}
				if (e.Button == MouseButtons.Right)
				{
					graph_region_start = initial_graph_region_start;
					graph_region_end = initial_graph_region_end;

					TextBox_start.Text = graph_region_start.ToString();
					TextBox_end.Text = graph_region_end.ToString();

					graph_region_division_number = initial_graph_region_division_number;

					Button_graph_redraw_Click1();

				}
			}
		}
		/// <summary>
		/// Same as PictureBox1_MouseDown, but it still checks Graph_flag1 and hit-tests against the
		/// linear plot's marker positions, and a right press restores the command's range and
		/// division number from meas_condition instead of the initial_ values.
		/// </summary>
		private void PictureBox2_MouseDown(object sender, MouseEventArgs e)
		{
			if (Graph_flag1 == true & Graph_flag3 == true)
			{
				if (e.Button == MouseButtons.Left)
				{
					double distance;
					double distance_min = 100;
					int distance_num = 0;
					Refresh();
					mouse_down_flag = true;
					mouse_down_position.X = e.X;
					mouse_down_position.Y = e.Y;
					for (int i = 0; i <= (int) Math.Round(graph_region_division_number); i++)
					{
						distance = Math.Sqrt(Math.Pow((graph_point_position_X[i] - e.X), 2.0));
						if (distance < distance_min)
						{
							distance_min = distance;
							distance_num = i;
						}
					}
					graph_region_start = graph_meas_dataset.data_axis1[distance_num];
					TextBox_start.Text = graph_region_start.ToString();

				}
				if (e.Button == MouseButtons.Right)
				{
					graph_region_start = meas_condition.scan_axis1_start;
					graph_region_end = meas_condition.scan_axis1_end;

					TextBox_start.Text = graph_region_start.ToString();
					TextBox_end.Text = graph_region_end.ToString();

					graph_region_division_number = meas_condition.division_number;

					Button_graph_redraw_Click1();

				}
			}

		}
		/// <summary>
		/// Releasing the left button ends the drag and redraws with the chosen start and end;
		/// Draw_Graph_Point accepts them in either order, so dragging from right to left also
		/// works.
		/// </summary>
		private void PictureBox1_MouseUp(object sender, MouseEventArgs e)
		{
			if (Graph_flag1 == true)
			{
				mouse_down_flag = false;
				if (e.Button == MouseButtons.Left)
					Button_graph_redraw_Click1();
			}

		}
		/// <summary>
		/// Same as PictureBox1_MouseUp for the log plot, gated by Graph_flag2; both plots are
		/// redrawn.
		/// </summary>
		private void PictureBox2_MouseUp(object sender, MouseEventArgs e)
		{
			if (Graph_flag2 == true)
			{
				mouse_down_flag = false;
				if (e.Button == MouseButtons.Left)
					Button_graph_redraw_Click1();
			}

		}



	}//of Form1

}//of NameSpace
