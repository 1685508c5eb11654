/*
 * Reads a key=value config file named RegTimer and a registration info file into two hashtables
 * when constructed. Once runTimer starts it, a one-second Windows Forms timer calls doReg on each
 * tick. After conf_submittime has passed, doReg builds a GB2312-encoded form from both tables and
 * posts it through HTTPReq. A reply starting with 10000 counts as success; on success, or on
 * failure with no retries left, it stops the timer, shows a message, deletes RegTimer and exits.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace GarreVik
{
	/// <summary>
	/// Timer to wait service to be setup.
	/// </summary>
	public class RegTimer : Form
	{
		private System.Windows.Forms.Timer timerCount;

		//config parameters
		private Hashtable htConfParams;
		//registration infomation parameters
		private Hashtable htRegInfo;
		//Retry count
		private int iRetryCnt = 0;
		
		//constructor
		public RegTimer()
		{
			timerCount = new System.Windows.Forms.Timer();
			// Interval is in milliseconds, so the submit time is checked and retries happen about
			// once per second.
			timerCount.Interval = 1000;
			timerCount.Tick += new System.EventHandler(doReg);

			htConfParams = new Hashtable();
			htRegInfo = new Hashtable();

			string strTmp="";
			string strLine="";

			//check config file
			if(!File.Exists("RegTimer"))
			{
				MessageBox.Show("配置文件没有找到！");
				Application.Exit();
				return;
			}
			
			//read config file to htConfParams
			StreamReader sr = new StreamReader(File.OpenRead("RegTimer"));
			// The first line must equal the section header exactly, with no trimming, or the file
			// is rejected.
			strTmp = sr.ReadLine();
			if("[TimerConf]".Equals(strTmp))
			{
				while((strLine = sr.ReadLine()) != null)
				{
					if(!strLine.Trim().Equals(""))
					{
						string[] astrTmp = strLine.Split(new char[] {'='}, 2);
						// Splitting into at most two parts lets values contain '=': "a=b=c" gives
						// key "a" and value "b=c". A line without '=' maps its key to an empty
						// value, and a repeated key keeps the last value.
						htConfParams[astrTmp[0]] = astrTmp.Length > 1 ? astrTmp[1] : "";
					}
				}
			}
			else
			{
				MessageBox.Show("信息文件有误！");
				sr.Close();
				// On a bad header the config file is deleted, so a later launch stops at the
				// missing-file check.
				File.Delete("RegTimer");
				Application.Exit();
				return;
			}
			sr.Close();

			//check registration info file
			if(!File.Exists(htConfParams["conf_reginfofile"].ToString()))
			{
				MessageBox.Show("注册信息文件没有找到！");
				File.Delete("RegTimer");
				Application.Exit();
				return;
			}

			//read registration info file to htRegInfo
			StreamReader srReg = new StreamReader(File.OpenRead(htConfParams["conf_reginfofile"].ToString()));
			strTmp = srReg.ReadLine();
			if("[DomainRegInfo]".Equals(strTmp))
			{
				while((strLine = srReg.ReadLine()) != null)
				{
					if(!strLine.Trim().Equals(""))
					{
						string[] astrTmp = strLine.Split(new char[] {'='}, 2);
						htRegInfo[astrTmp[0]] = astrTmp.Length > 1 ? astrTmp[1] : "";
					}
				}
			}
			else
			{
				MessageBox.Show("信息文件有误！");
				srReg.Close();
				File.Delete("RegTimer");
				Application.Exit();
				return;
			}
			srReg.Close();
		}

		public void runTimer()
		{
			timerCount.Start();
			
		}

		public void doReg(Object sender, EventArgs eArgs)
		{
			// The submit time is parsed again on every tick and compared with local time, so
			// nothing is sent before it passes.
			DateTime dtSubmitTime = DateTime.Parse(htConfParams["conf_submittime"].ToString());
			if(DateTime.Now > dtSubmitTime)
			{
				//telephone standard format = +<country_code>.<area_code><phonenumber>
				string strTel="+86.";
				string strFax="+86.";
				string strRet="10001";

				string strPrv = htRegInfo["u_prv_txt"].ToString();
				//没有选省份时两项都为空
				string[] strPrvs = (strPrv + "|").Split('|');

				//use regular expersion to check the return messages
				Regex reg = new Regex(@"^10000");

				//entity of HTTPReq
				string strAddr = "https://www.registrar.example/dmeregsvc/dmeregsvc.asp";
				//各项按 GB2312 编码
				Encoding encGB2312 = Encoding.GetEncoding("GB2312");
				// Each value is percent-escaped with GB2312 bytes, matching the charset given to
				// fetchHttpContent below.
				string strParams = "UserName=" + HttpUtility.UrlEncode(htConfParams["conf_username"].ToString(), encGB2312);
				strParams += "&UserPwd=" + HttpUtility.UrlEncode(htConfParams["conf_userpwd"].ToString(), encGB2312);
				strParams += "&d_dme=" + HttpUtility.UrlEncode(htConfParams["conf_domain_name"].ToString(), encGB2312);
				// The years value is appended without URL encoding.
				strParams += "&years=" + htConfParams["conf_years"].ToString();
				strParams += "&d_pss=" + HttpUtility.UrlEncode(htConfParams["conf_mgmt_pwd"].ToString(), encGB2312);
				strParams += "&u_copnme_cn=" + HttpUtility.UrlEncode(htRegInfo["u_copnme_cn"].ToString(), encGB2312);
				strParams += "&u_copnme_en=" + HttpUtility.UrlEncode(htRegInfo["u_copnme_en"].ToString(), encGB2312);
				strParams += "&u_surnme_cn=" + HttpUtility.UrlEncode(htRegInfo["u_surnme_cn"].ToString(), encGB2312);
				strParams += "&u_surnme=" + HttpUtility.UrlEncode(htRegInfo["u_surnme"].ToString(), encGB2312);
				strParams += "&u_nomin_cn=" + HttpUtility.UrlEncode(htRegInfo["u_nomin_cn"].ToString(), encGB2312);
				strParams += "&u_nomin=" + HttpUtility.UrlEncode(htRegInfo["u_nomin"].ToString(), encGB2312);
				// Because "|" was appended before splitting, strPrvs always has at least two
				// elements: "A|B" gives "A", "B" and "".
				strParams += "&u_prv_cn=" + HttpUtility.UrlEncode(strPrvs[0].Trim(), encGB2312);
				strParams += "&u_prv_en=" + HttpUtility.UrlEncode(strPrvs[1].Trim(), encGB2312);
				strParams += "&u_cty_cn=" + HttpUtility.UrlEncode(htRegInfo["u_cty_cn"].ToString(), encGB2312);
				strParams += "&u_cty_en=" + HttpUtility.UrlEncode(htRegInfo["u_cty_en"].ToString(), encGB2312);
				strParams += "&u_adr_cn=" + HttpUtility.UrlEncode(htRegInfo["u_adr_cn"].ToString(), encGB2312);
				strParams += "&u_adr_en=" + HttpUtility.UrlEncode(htRegInfo["u_adr_en"].ToString(), encGB2312);
				strParams += "&u_cde=" + HttpUtility.UrlEncode(htRegInfo["u_cde"].ToString(), encGB2312);
				// The stored number follows the prefix, so "1012345678" becomes "+86.1012345678".
				strTel += htRegInfo["u_tel"].ToString();
				strParams += "&u_tel=" + HttpUtility.UrlEncode(strTel, encGB2312);
				strFax += htRegInfo["u_fax"].ToString();
				strParams += "&u_fax=" + HttpUtility.UrlEncode(strFax, encGB2312);
				strParams += "&u_eml=" + HttpUtility.UrlEncode(htRegInfo["u_eml"].ToString(), encGB2312);

				//post the reques
				HTTPReq req = new HTTPReq(strAddr);
				strRet = req.fetchHttpContent("GB2312", strParams);

				//check the result
				if(!reg.IsMatch(strRet.Trim()))
				{
					// A conf_failretry of "0" ends on the first failure. Otherwise, with
					// conf_retrycount 3, failures at counts 0, 1 and 2 only increment the count,
					// and the fourth failure ends the run.
					if(htConfParams["conf_failretry"].ToString().Equals("0") || iRetryCnt >= Convert.ToInt32(htConfParams["conf_retrycount"].ToString()))
					{
						// Stopping first keeps further ticks from running doReg again while the
						// message box is open.
						timerCount.Stop();
						MessageBox.Show("注册信息提交完成，但注册失败！");
						File.Delete("RegTimer");
						Application.Exit();
						return;
					}
					iRetryCnt++;
					return;
				}
				timerCount.Stop();
				MessageBox.Show("注册成功！");
				File.Delete("RegTimer");
				Application.Exit();
			}
		}

		protected override void Dispose( bool disposing )
		{
			// Stops the timer so no tick reaches doReg during or after disposal.
			timerCount.Stop();
			base.Dispose( disposing );
		}
	}

	public class RunningTimer
	{
		public static bool boolIsTimerRunning = false;
	}
}
