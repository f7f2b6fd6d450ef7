using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace TrendConverter
{
	/// <summary>
	/// Writes what the program prints to the console into the Output box
	/// </summary>
	public class StringRedir : TextWriter
	{
		private RichTextBox outBox;

		public StringRedir(ref RichTextBox box)
		{
			outBox = box;
		}

		public override void Write(char value)
		{
			Write(value.ToString());
		}

		public override void Write(string value)
		{
			outBox.AppendText(value);
		}

		public override Encoding Encoding
		{
			get { return Encoding.Unicode; }
		}
	}
}
