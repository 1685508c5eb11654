// 这是一个替身（stand-in），不是真正的域名注册商：它代替程序所调用的、在这里无法访问的注册商网络服务
// （域名查询 panda.www.net.cn、Whois 查询 whois.hichina.com、价格和注册 www.registrar.example），
// 只在 127.0.0.1 上监听，以 HTTP 代理的形式接收程序的请求（http_proxy=http://127.0.0.1:端口），
// 按请求的主机和路径分辨服务。注册经 https：替身在代理的 CONNECT 隧道里以自签的证书 registrar.pfx 握手，
// 运行程序的用户要先信任它的公开部分（cert-sync --user registrar.crt）。注册商账户和已注册的域名来自命令行，保存在内存里：
//   RegistrarStub.exe --port 8118 --account 用户名:密码 [--account ...] [--registered 域名 ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace RegistrarStub
{
	public class Registrar
	{
		private class Record
		{
			public string Owner, Email;
			public DateTime Created;
			public int Years;
		}

		//服务的后缀及每年的价格（元），长的后缀在前
		private static readonly string[] astrSuffixes = { ".com.cn", ".net.cn", ".com", ".net", ".org", ".cn", ".info" };
		private static readonly int[] aiYearlyPrices = { 30, 30, 60, 60, 60, 30, 50 };
		//注册时必须填写的项目
		private static readonly string[] astrRequired = { "d_dme", "years", "d_pss", "u_copnme_cn", "u_copnme_en", "u_surnme_cn",
			"u_surnme", "u_nomin_cn", "u_nomin", "u_prv_cn", "u_prv_en", "u_cty_cn", "u_cty_en", "u_adr_cn", "u_adr_en",
			"u_cde", "u_tel", "u_fax", "u_eml" };
		private static readonly Encoding gb2312 = Encoding.GetEncoding("GB2312");
		//替身自签的 www.registrar.example 证书（registrar.crt 是它的公开部分，要先让 Mono 信任它）
		private static readonly X509Certificate2 certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registrar.pfx"), "");

		private readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
		private readonly Dictionary<string, Record> domains = new Dictionary<string, Record>();
		private TcpListener listener;
		public int Port;

		public Registrar(string[] args)
		{
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port")
					Port = int.Parse(args[i + 1]);
				else if (args[i] == "--account")
					accounts[args[i + 1].Split(':')[0]] = args[i + 1].Substring(args[i + 1].IndexOf(':') + 1);
				else if (args[i] == "--registered")
					domains[args[i + 1].ToLower()] = new Record { Owner = "-", Email = "-", Created = DateTime.Now, Years = 1 };
				else
					throw new ArgumentException("unknown option " + args[i]);
			}
		}

		public static void Main(string[] args)
		{
			Registrar registrar = new Registrar(args);
			registrar.Start();
			Console.WriteLine("registrar stand-in listening on 127.0.0.1:" + registrar.Port);
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			listener = new TcpListener(IPAddress.Loopback, Port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Thread thAccept = new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient client = listener.AcceptTcpClient();
						new Thread(() =>
						{
							try
							{
								Serve(client);
							}
							catch (IOException)
							{
								//the client went away
							}
							catch (AuthenticationException)
							{
								//the client did not trust the stand-in's certificate
							}
						}) { IsBackground = true }.Start();
					}
				}
				catch (Exception)
				{
					//Stop() closed the listener
				}
			});
			thAccept.IsBackground = true;
			thAccept.Start();
		}

		public void Stop()
		{
			listener.Stop();
		}

		//请求头的各行；连接已关闭时为 null
		private static string[] ReadHead(Stream ns)
		{
			List<byte> head = new List<byte>();
			while (head.Count < 4 || gb2312.GetString(head.GetRange(head.Count - 4, 4).ToArray()) != "\r\n\r\n")
			{
				int b = ns.ReadByte();
				if (b < 0)
					return null;
				head.Add((byte)b);
			}
			return gb2312.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
		}

		private static void WriteAscii(Stream ns, string strText)
		{
			byte[] abText = Encoding.ASCII.GetBytes(strText);
			ns.Write(abText, 0, abText.Length);
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				Stream ns = client.GetStream();
				string strScheme = "http://";
				string[] astrLines = ReadHead(ns);
				//https 的请求经代理的 CONNECT 隧道到来：替身以 www.registrar.example 的证书与程序握手
				if (astrLines != null && astrLines[0].StartsWith("CONNECT "))
				{
					WriteAscii(ns, "HTTP/1.1 200 Connection established\r\n\r\n");
					SslStream ssl = new SslStream(ns);
					ssl.AuthenticateAsServer(certificate);
					ns = ssl;
					strScheme = "https://";
					astrLines = ReadHead(ns);
				}
				if (astrLines == null)
					return;
				string[] astrRequest = astrLines[0].Split(' ');
				string strHost = "";
				int iLength = 0;
				foreach (string strLine in astrLines)
				{
					string strName = strLine.Split(':')[0].Trim().ToLower();
					string strValue = strLine.Substring(strLine.IndexOf(':') + 1).Trim();
					if (strName == "host")
						strHost = strValue;
					else if (strName == "content-length")
						iLength = int.Parse(strValue);
					else if (strName == "expect" && strValue.ToLower() == "100-continue")
						WriteAscii(ns, "HTTP/1.1 100 Continue\r\n\r\n");
				}
				byte[] abBody = new byte[iLength];
				for (int iRead = 0; iRead < iLength; )
				{
					int n = ns.Read(abBody, iRead, iLength - iRead);
					if (n <= 0)
						return;
					iRead += n;
				}
				Uri uri = new Uri(astrRequest[1].StartsWith("http://") ? astrRequest[1] : strScheme + strHost + astrRequest[1]);
				Dictionary<string, string> form = ParseForm(uri.Query.TrimStart('?'));
				foreach (KeyValuePair<string, string> kv in ParseForm(gb2312.GetString(abBody)))
					form[kv.Key] = kv.Value;

				string strAnswer = Answer(uri.Scheme + "://" + uri.Host + uri.AbsolutePath, form);
				byte[] abAnswer = gb2312.GetBytes(strAnswer ?? "Not Found");
				string strHead = "HTTP/1.1 " + (strAnswer == null ? "404 Not Found" : "200 OK") + "\r\n"
					+ "Content-Type: text/html; charset=gb2312\r\nContent-Length: " + abAnswer.Length + "\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n";
				WriteAscii(ns, strHead);
				ns.Write(abAnswer, 0, abAnswer.Length);
			}
		}

		private static Dictionary<string, string> ParseForm(string strForm)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string strPair in strForm.Split('&'))
			{
				int iEq = strPair.IndexOf('=');
				if (iEq > 0)
					form[strPair.Substring(0, iEq)] = HttpUtility.UrlDecode(strPair.Substring(iEq + 1), gb2312);
			}
			return form;
		}

		private string Answer(string strService, Dictionary<string, string> form)
		{
			lock (domains)
			{
				switch (strService)
				{
					case "http://panda.www.net.cn/cgi-bin/check.cgi":
						return Check(Value(form, "area_domain"));
					case "http://whois.hichina.com/cgi-bin/whois":
						return Whois(Value(form, "domain"));
					//价格和注册的应答像网页一样以换行结束
					case "http://www.registrar.example/dmeregsvc/getprc.asp":
						return Price(Value(form, "d_dme"), Value(form, "years")) + "\r\n";
					case "https://www.registrar.example/dmeregsvc/dmeregsvc.asp":
						return Register(form) + "\r\n";
				}
				return null;
			}
		}

		private static string Value(Dictionary<string, string> form, string strKey)
		{
			string strValue;
			return form.TryGetValue(strKey, out strValue) ? strValue.Trim() : "";
		}

		//后缀在 astrSuffixes 里的序号；域名格式不对或后缀不提供服务时为 -1
		private static int SuffixIndex(string strDomain)
		{
			for (int i = 0; i < astrSuffixes.Length; i++)
			{
				if (strDomain.EndsWith(astrSuffixes[i]))
				{
					string strLabel = strDomain.Substring(0, strDomain.Length - astrSuffixes[i].Length);
					return Regex.IsMatch(strLabel, "^[a-z0-9]([a-z0-9-]{0,61}[a-z0-9])?$") ? i : -1;
				}
			}
			return -1;
		}

		private static int Years(string strYears)
		{
			int iYears;
			return int.TryParse(strYears, out iYears) && iYears >= 1 && iYears <= 10 ? iYears : 0;
		}

		private string Check(string strDomain)
		{
			strDomain = strDomain.ToLower();
			string strOriginal = SuffixIndex(strDomain) < 0 ? "212 : Domain name is invalid"
				: domains.ContainsKey(strDomain) ? "211 : Domain name is not available" : "210 : Domain name is available";
			return "<?xml version=\"1.0\" encoding=\"gb2312\"?>\r\n<property>\r\n<returncode>200</returncode>\r\n<key>" + strDomain
				+ "</key>\r\n<original>" + strOriginal + "</original>\r\n</property>\r\n";
		}

		private string Whois(string strDomain)
		{
			strDomain = strDomain.ToLower();
			Record rec;
			string strRecord = "No match for \"" + strDomain + "\".";
			if (domains.TryGetValue(strDomain, out rec))
			{
				strRecord = "Domain Name: " + strDomain + "\r\n"
					+ "Registrant: " + rec.Owner + "\r\n"
					+ "Registrant Email: " + rec.Email + "\r\n"
					+ "Registration Date: " + rec.Created.ToString("yyyy-MM-dd") + "\r\n"
					+ "Expiration Date: " + rec.Created.AddYears(rec.Years).ToString("yyyy-MM-dd");
			}
			return "<html>\r\n<head><title>Whois " + strDomain + "</title></head>\r\n<body>\r\n<pre>" + strRecord + "</pre>\r\n</body>\r\n</html>\r\n";
		}

		private string Price(string strDomain, string strYears)
		{
			int iSuffix = SuffixIndex(strDomain.ToLower());
			int iYears = Years(strYears);
			if (iSuffix < 0)
				return "ERR_DME";
			if (iYears == 0)
				return "ERR_YEARS";
			return (aiYearlyPrices[iSuffix] * iYears).ToString();
		}

		private string Register(Dictionary<string, string> form)
		{
			string strPwd;
			if (!accounts.TryGetValue(Value(form, "UserName"), out strPwd) || strPwd != Value(form, "UserPwd"))
				return "ERR_LOG";
			foreach (string strKey in astrRequired)
			{
				if (Value(form, strKey) == "")
					return "ERR_PARAM";
			}
			string strDomain = Value(form, "d_dme").ToLower();
			int iYears = Years(Value(form, "years"));
			if (SuffixIndex(strDomain) < 0)
				return "ERR_DME";
			if (iYears == 0)
				return "ERR_YEARS";
			if (domains.ContainsKey(strDomain))
				return "ERR_USED";
			domains[strDomain] = new Record
			{
				Owner = Value(form, "u_copnme_en") + " (" + Value(form, "u_copnme_cn") + ")",
				Email = Value(form, "u_eml"),
				Created = DateTime.Now,
				Years = iYears
			};
			return "10000 " + strDomain + " registered";
		}
	}
}
