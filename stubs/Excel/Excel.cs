// Stand-in for Microsoft Excel, a host program these machines lack. It holds only what LogPlot's
// Excel button reaches through late binding: Application.Workbooks and Visible, Workbooks.Add,
// Workbook.Worksheets(index) and Worksheet.Cells(row, column). Made visible, it writes the first
// sheet of each workbook to standard output as tab-separated rows, row 1 first, so the export can
// be seen. Interaction.CreateObject("Excel.Application", "") of the Visual Basic replacement
// creates it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Excel
{
	public class Application
	{
		private readonly Workbooks workbooks = new Workbooks();

		public Workbooks Workbooks
		{
			get
			{
				return workbooks;
			}
		}

		public bool Visible
		{
			set
			{
				if (value)
				{
					foreach (Workbook book in workbooks.Opened)
						book.Worksheets(1).WriteRows();
				}
			}
		}
	}

	public class Workbooks
	{
		internal readonly List<Workbook> Opened = new List<Workbook>();

		public Workbook Add()
		{
			Workbook book = new Workbook();
			Opened.Add(book);
			return book;
		}
	}

	public class Workbook
	{
		private readonly Worksheet[] sheets = {new Worksheet()};

		public Worksheet Worksheets(int index)
		{
			return sheets[index - 1];
		}
	}

	public class Worksheet
	{
		private readonly Dictionary<int, Dictionary<int, object>> rows = new Dictionary<int, Dictionary<int, object>>();

		[IndexerName("Cells")]
		public object this[int row, int column]
		{
			set
			{
				if (!rows.ContainsKey(row))
					rows[row] = new Dictionary<int, object>();
				rows[row][column] = value;
			}
		}

		internal void WriteRows()
		{
			int lastRow = rows.Count == 0 ? 0 : rows.Keys.Max();
			for (int row = 1; row <= lastRow; row++)
			{
				Dictionary<int, object> cells;
				if (!rows.TryGetValue(row, out cells))
					cells = new Dictionary<int, object>();
				int lastColumn = cells.Count == 0 ? 0 : cells.Keys.Max();
				string[] text = new string[lastColumn];
				for (int column = 1; column <= lastColumn; column++)
				{
					object value;
					text[column - 1] = cells.TryGetValue(column, out value) ? Convert.ToString(value) : "";
				}
				Console.WriteLine(String.Join("\t", text));
			}
		}
	}
}
