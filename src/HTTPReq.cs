/*
 * Fetches the text at the URL given to the constructor. It sends a GET, or a form-encoded POST
 * when post data is given, and the same encoding both encodes the body and decodes the reply. Any
 * exception, including an unknown encoding name, comes back as a string starting with "ERR "
 * rather than being thrown, so callers must check for that prefix.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace GarreVik
{
	/// <summary>
	/// 读取网页内容：GET 或以表单方式 POST，返回按指定编码解码的内容，失败时返回以 ERR 开头的文本。
	/// </summary>
	public class HTTPReq
	{
		private string _sUrl;

		public HTTPReq(string sUrl)
		{
			_sUrl = sUrl;
		}

		public string fetchHttpContent(string sEncoding)
		{
			return fetchHttpContent(sEncoding, null);
		}

		public string fetchHttpContent(string sEncoding, string sPostData)
		{
			try
			{
				Encoding enc = Encoding.GetEncoding(sEncoding);
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(_sUrl);
				if (sPostData != null)
				{
					byte[] abData = enc.GetBytes(sPostData);
					req.Method = "POST";
					req.ContentType = "application/x-www-form-urlencoded";
					// The length is the byte count after encoding, not the character count; two
					// Chinese characters in GB2312 give 4.
					req.ContentLength = abData.Length;
					using (Stream stReq = req.GetRequestStream())
						stReq.Write(abData, 0, abData.Length);
				}
				using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
				using (StreamReader sr = new StreamReader(res.GetResponseStream(), enc))
					return sr.ReadToEnd();
			}
			catch (Exception ex)
			{
				return "ERR " + ex.Message;
			}
		}
	}
}
