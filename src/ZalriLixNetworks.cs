/*
 * Passes text to and from other programs through fixed text files on the C: drive. A WinForms
 * timer checks every 500 ms for the file that matches this instance's kind; when that file holds
 * text, it is deleted and the text is handed to the callback. WriteText overwrites a separate
 * outgoing file, and errors in both directions are swallowed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
	public class ZalriLixNetworks
	{
		public enum KindOfWrite
		{
			Jupsu,
			Jinchal,
			Optometry
		}

		public delegate void delegate_read(string text);

		private readonly KindOfWrite kind;

		private string filePath_read;

		private Timer timer_read;

		public ZalriLixNetworks(KindOfWrite kind, delegate_read delegateOfRead)
		{
			this.kind = kind;
			// Must run after kind is set, since the path depends on it: Jupsu reads C:\Click.txt,
			// Jinchal reads C:\Click_1.txt and Optometry reads C:\Click_2.txt.
			SetPath_ReadFile();
			delegateRead = delegateOfRead;
			timer_read = new Timer
			{
				Interval = 500
			};
			timer_read.Tick += timer_read_Tick;
			timer_read.Start();
		}
		public void WriteText(string sPrmMsg)
		{
			try
			{
                // With append set to false the file is truncated, so each call replaces the
                // previous message instead of adding to it.
                StreamWriter streamWriter = new StreamWriter(@"C:\CRM.txt", append: false);
				try
				{
					streamWriter.Write(sPrmMsg);
				}
				finally
				{
					streamWriter.Dispose();
				}
			}
			catch (Exception projectError)
			{
				ProjectData.SetProjectError(projectError);
				ProjectData.ClearProjectError();
			}
		}

		public void Dispose()
		{
			if (timer_read != null)
			{
				timer_read.Stop();
				timer_read.Dispose();
			}
		}
		private void SetPath_ReadFile()
		{
			filePath_read = null;
			string text = null;
			switch (kind)
			{
			case KindOfWrite.Jupsu:
				text = "Click";
				break;
			case KindOfWrite.Jinchal:
				text = "Click_1";
				break;
			case KindOfWrite.Optometry:
				text = "Click_2";
				break;
			}
			filePath_read = string.Format(@"C:\{0}.txt", text);
		}

		private void timer_read_Tick(object? sender, EventArgs e)
		{
			try
			{
				FileInfo fileInfo = new FileInfo(filePath_read);
				if (fileInfo.Exists)
				{
                    string text = File.ReadAllText(fileInfo.FullName);
					// An empty file is left in place and read again on every tick; only non-empty
					// text is taken.
					if (Operators.CompareString(text, "", false) != 0)
					{
						// The file is deleted before the callback runs, so the next tick cannot
						// find it and deliver the same message twice.
						fileInfo.Delete();
						delegateRead?.Invoke(text);
					}
				}
			}
			catch (Exception projectError)
			{
				ProjectData.SetProjectError(projectError);
				ProjectData.ClearProjectError();
			}
		}

		private delegate_read delegateRead;
	}
}
