// Replaces Microsoft.VisualBasic.FileSystem of the Visual Basic runtime, which Debian's Mono
// does not ship: only the members LogPlot calls, working on real files by VB file number.
// Paths are written the Windows way ("\\temp_log.txt"), so a backslash is taken as a separator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.VisualBasic
{
	public enum OpenMode
	{
		Input = 1,
		Output = 2
	}

	public enum OpenAccess
	{
		Default = -1
	}

	public enum OpenShare
	{
		Default = -1
	}

	public enum FileAttribute
	{
		Normal = 0
	}

	public static class FileSystem
	{
		private static readonly Dictionary<int, IDisposable> openFiles = new Dictionary<int, IDisposable>();

		private static string NativePath(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}

		public static string CurDir()
		{
			return Directory.GetCurrentDirectory();
		}

		public static string Dir(string PathName, FileAttribute Attributes)
		{
			string path = NativePath(PathName);
			return File.Exists(path) ? Path.GetFileName(path) : "";
		}

		public static void FileCopy(string Source, string Destination)
		{
			File.Copy(NativePath(Source), NativePath(Destination), true);
		}

		public static void Kill(string PathName)
		{
			File.Delete(NativePath(PathName));
		}

		public static void FileOpen(int FileNumber, string FileName, OpenMode Mode, OpenAccess Access, OpenShare Share, int RecordLength)
		{
			Encoding encoding = new UTF8Encoding(false);
			if (Mode == OpenMode.Input)
				openFiles[FileNumber] = new StreamReader(NativePath(FileName), encoding);
			else
				openFiles[FileNumber] = new StreamWriter(NativePath(FileName), false, encoding);
		}

		public static bool EOF(int FileNumber)
		{
			return ((StreamReader) openFiles[FileNumber]).EndOfStream;
		}

		public static string LineInput(int FileNumber)
		{
			return ((StreamReader) openFiles[FileNumber]).ReadLine();
		}

		public static void Print(int FileNumber, params object[] Output)
		{
			StreamWriter writer = (StreamWriter) openFiles[FileNumber];
			foreach (object item in Output)
				writer.Write(item);
		}

		// With no numbers, closes every open file, as VB does.
		public static void FileClose(params int[] FileNumbers)
		{
			List<int> numbers = FileNumbers.Length == 0 ? new List<int>(openFiles.Keys) : new List<int>(FileNumbers);
			foreach (int number in numbers)
			{
				IDisposable file;
				if (openFiles.TryGetValue(number, out file))
				{
					file.Dispose();
					openFiles.Remove(number);
				}
			}
		}
	}
}
