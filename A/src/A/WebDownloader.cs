/*
 * Downloads a web page and returns its text with every markup tag stripped. HttpGetCut fetches the
 * page synchronously; if the body span comes out empty, it cuts the raw page from a start tag
 * instead. HttpGet fetches asynchronously while a ProgressDialog runs; the two WebClient handlers
 * report through ScriptController.Current, and the completion handler leaves the page in
 * _strResult for HttpGet. In both methods, any exception shows a message box and yields an empty
 * string.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace A
{
	/// <summary>
	/// Summary description for WebDownloader.
	/// </summary>
	public sealed class WebDownloader
	{
		private string _strResult = string.Empty;
		private bool _bCancelled = false;

		public WebDownloader()
		{
		}

		public string HttpGetCut(string strUri,string strStartTag)
		{
			string strResult = string.Empty;

			try
			{
				WebClient wc = new WebClient();
				string page = wc.DownloadString(strUri);
				// Takes the first span from "<body" to "</body>". It is decoded before the
				// emptiness test, so a body that decodes to nothing also takes the fallback path.
				string strPage = VoiceTools.ExtractSpans("<body","</body>",page,false,false)[0];
				strPage = VoiceTools.HtmlDecode(strPage);

				if (strPage.Length == 0)
				{
					int style = strStartTag.IndexOf("<style");
					if (style != -1)
					{
						// The start tag is rebuilt only if the text after the '<' of "<style"
						// begins with the StringTable.G(25570) string. It then becomes that text,
						// then ".*", then the part before "<style".
						string text = strStartTag.Substring(style + 1).Trim();
						if (text.ToLower().StartsWith(StringTable.G(25570)))
						{
							string tag = strStartTag.Substring(0, style).Trim();
							strStartTag = text + ".*" + tag;
						}
					}
					bool loop = true;
					int pos = 0;
					int offset = 0;
					while (loop && (pos != -1))
					{
						// A case-insensitive search of the whole raw page. The loop ends after its
						// first pass, leaving pos at -1 when the tag is absent.
						pos = page.ToLower().IndexOf(strStartTag.ToLower(),offset);
						if (-1 != pos)
							loop = false;
						offset = pos + strStartTag.Length;
					}
					if (!loop)
					{
						// Keeps the page from the start tag up to the first "</table>" after it
						// and appends "</body>". If no table close follows, it keeps the rest of
						// the page.
						strPage = page.Substring(pos);
						int endPos = strPage.IndexOf("</table>");
						if (-1 != endPos)
							strPage = strPage.Substring(0,endPos + 7) + "</body>";
					}
				}
				// Removes each <...> tag and keeps the text between them, e.g. "<b>Hi</b> there"
				// becomes "Hi there".
				strResult = Regex.Replace(strPage,@"</?([^>]+)>",string.Empty);
			}
			catch
			{
				MessageBox.Show("Unable to download data from " + strUri);
			}

			return strResult;
		}

		/// <summary>
		/// Starts an asynchronous download and shows ProgressDialog modally. WebClient raises its events
		/// through the UI context, which the dialog's message loop pumps. The result is returned
		/// only when the dialog ends with OK.
		/// </summary>
		public string HttpGet(string strUri)
		{
			string strResult = string.Empty;
			try
			{
				WebClient wc = new WebClient();
				// Register a progress handler
				wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(wc_DownloadStringCompleted);
				wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wc_DownloadProgressChanged);
                Uri url = new Uri(strUri);
				wc.DownloadStringAsync(url);
				_strResult = string.Empty;
				_bCancelled = false;

				ProgressDialog progressDialog = new ProgressDialog();
				progressDialog.MessageText = string.Empty;
				if (DialogResult.OK == progressDialog.ShowDialog())
				{
                    _strResult = VoiceTools.HtmlDecode(_strResult);
					strResult = Regex.Replace(_strResult, @"</?([^>]+)>", string.Empty);
				}
				else
					_bCancelled = true;
			}
			catch
			{
				MessageBox.Show("Unable to download data from " + strUri);
			}

			return strResult;
		}

		private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			float percentComplete = e.ProgressPercentage;
			// Integer division to whole kilobytes: 1536 of 10240 bytes formats as "1/10 KB
			// Complete".
			Int64 bytesReceived = e.BytesReceived / 1024;
			Int64 recdtot = e.TotalBytesToReceive / 1024;
			string sfmt1 = string.Format("{0}", bytesReceived);
			string sfmt2 = string.Format("{0}", recdtot);
			ScriptController.Current.RaiseProgressChanged(this,"Download",sfmt1 + "/" + sfmt2 + " KB Complete",percentComplete);
		}

		private void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		{
			// A failed or cancelled download has no result and ends the dialog as cancelled.
			if (e.Error == null && !e.Cancelled)
				_strResult = e.Result;
			ScriptController.Current.RaiseOperationCompleted(this,_bCancelled || e.Error != null || e.Cancelled);
		}
	}
}
