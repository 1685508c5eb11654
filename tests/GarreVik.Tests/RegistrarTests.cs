/*
 * Drives the windows that talk to the registrar stub FormTest starts with the demo account and
 * taken.com given as registered. Lookup, whois, price and registration run on the program's own
 * threads. Each test marks the controls those threads report to with OwnThreadOnly, and waits with
 * WaitFor until they show the result. OnUiThread then fails the test if any of them was changed
 * off its form's thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GarreVik.Tests
{
	//The jobs that go through the registrar's services, here the stand-in of stubs/
	public class RegistrarTests : FormTest
	{
		//Looks the names up with the checked suffixes .com and .cn, as the lookup tab does
		private List<string> Lookup(MainForm main, params string[] names)
		{
			// The file has a header and then one suffix,flag line per suffix. With .com and .cn
			// flagged 1, each name gives two results, hence names.Length * 2 below.
			File.WriteAllLines(WorkDir + "\\extconf.txt", new[] { "[DomainExtConf]", ".com,1", ".net,0", ".cn,1" });
			OwnThreadOnly(main.btnDomainLookup, main.btnDomainAdd, main.btnClearDomain, main.lblDomainProg);
			Raise(main, "OnActivated");
			// Clearing first keeps names from an earlier call on the same window out of the
			// results.
			Find<Button>(main, "btnClearDomain").PerformClick();
			foreach (string name in names)
			{
				Find<TextBox>(main, "txtDomainName").Text = name;
				main.btnDomainAdd.PerformClick();
			}
			main.btnDomainLookup.PerformClick();
			// The lookup counts as done only when every result is in, both buttons are enabled
			// again and the progress label is hidden.
			WaitFor(() => main.lstDomainRs.Items.Count == names.Length * 2 && main.btnDomainLookup.Enabled && main.btnDomainAdd.Enabled
				&& !main.lblDomainProg.Visible, "the lookup");
			// Sorted, so the assertions do not depend on the order in which results are added.
			return main.lstDomainRs.Items.Cast<string>().OrderBy(item => item).ToList();
		}

		[Fact]
		public void LookupShowsEachNameWithEachCheckedSuffixAndADoubleClickOpensItsRegistration()
		{
			OnUiThread(() =>
			{
				MainForm main = ShowMainForm();
				// " taken " is trimmed to taken, and only taken.com is registered, so taken.cn is
				// free. The underscore in bad_name draws the error result for both suffixes.
				Assert.Equal(new[] { "bad_name.cn  参数错误", "bad_name.com  参数错误", "freename.cn  可以注册", "freename.com  可以注册",
					"taken.cn  可以注册", "taken.com  已被注册" }, Lookup(main, "freename", " taken ", "bad_name"));
				main.lstDomainRs.SelectedItem = "freename.com  可以注册";
				Raise(main.lstDomainRs, "OnDoubleClick");
				Assert.Equal("freename.com", Find<TextBox>(WaitForForm<DomainReg>(), "txtDomainName").Text);
				main.lstDomainRs.SelectedItem = "taken.com  已被注册";
				Raise(main.lstDomainRs, "OnDoubleClick");
				// A registered domain shows a message instead of opening DomainReg.
				WaitForMessage("无法注册taken.com！");
			});
		}

		[Fact]
		public void LookupSaysItFailedWhenNoServiceAnswers()
		{
			// The stub is stopped before the window exists, so every query of the lookup finds no
			// service.
			Registrar.Stop();
			OnUiThread(() => Assert.Equal(new[] { "freename.cn  查询失败", "freename.com  查询失败" }, Lookup(ShowMainForm(), "freename")));
		}

		[Fact]
		public void WhoisShowsTheRecordOfARegisteredDomain()
		{
			OnUiThread(() =>
			{
				MainForm main = ShowMainForm();
				Find<TabControl>(main, "tabControl1").SelectedIndex = 1;
				OwnThreadOnly(Find<TextBox>(main, "txtWhoisRs"), Find<Button>(main, "btnWhoisLookup"), Find<Label>(main, "lblWhoisProg"));
				Find<TextBox>(main, "txtWhoisDme").Text = "taken.com";
				Find<Button>(main, "btnWhoisLookup").PerformClick();
				WaitFor(() => Find<Button>(main, "btnWhoisLookup").Enabled, "whois");
				// A registered domain's record starts with its name line, followed directly by the
				// registrant line.
				Assert.StartsWith("Domain Name: taken.com" + Environment.NewLine + "Registrant:", Find<TextBox>(main, "txtWhoisRs").Text);
			});
		}

		[Fact]
		public void DomainRegShowsThePriceOfTheYearsChosenOrThatItHasNone()
		{
			OnUiThread(() =>
			{
				DomainReg reg = ShowDomainReg("freename.com", Password);
				Label price = Find<Label>(reg, "lblShowPrice");
				// One year costs 60, and index 2 of the years list, three years, gives 180.
				WaitFor(() => price.Text == "60元", "the price of one year");
				Find<ComboBox>(reg, "comboRegYears").SelectedIndex = 2;
				WaitFor(() => price.Text == "180元", "the price of three years");
				// The stub has no price for .xyz, so the label shows the no-price text instead of
				// an amount.
				Label none = Find<Label>(ShowDomainReg("freename.xyz", Password), "lblShowPrice");
				WaitFor(() => none.Text == "无法获取价格！", "no price");
			});
		}

		[Fact]
		public void RegistrationNeedsTheRightPasswordAndThenTheDomainIsTaken()
		{
			OnUiThread(() =>
			{
				DomainReg reg = ShowDomainReg("newname.cn", "wrong");
				Button btnReg = Find<Button>(reg, "btnReg");
				btnReg.PerformClick();
				WaitForMessage("用户登陆失败！");
				// After a failed login the button is enabled again, so the user can retry with the
				// right password.
				WaitFor(() => btnReg.Enabled, "the button back");
				Find<TextBox>(reg, "txtUserPwd").Text = Password;
				btnReg.PerformClick();
				WaitForMessage("注册成功！");
				// After a success the button changes its text and stays disabled.
				WaitFor(() => btnReg.Text == "注册完成！", "the button's text");
				Assert.False(btnReg.Enabled);
				Assert.Contains("newname.cn  已被注册", Lookup(ShowMainForm(), "newname"));
			});
		}

		[Fact]
		public void RegTimerStartedByConfigTimerRegistersWhenTheTimeComesThoughTheMainWindowWasClosed()
		{
			OnUiThread(() =>
			{
				string regInfo = WriteRegistrantFile();
				// Everything runs from Load inside Application.Run, so RegTimer works with the
				// message loop of a real program run.
				MainForm main = new MainForm();
				main.Load += (sender, e) =>
				{
					ClickMenu(main, "定时注册", "设置");
					ConfigTimer conf = WaitForForm<ConfigTimer>();
					Find<TextBox>(conf, "txtDomainName").Text = "timed.com";
					// The submit time is one second ahead, so RegTimer fires while the loop runs
					// after the window has closed.
					FillConfigTimer(conf, regInfo, DateTime.Now.AddSeconds(1));
					Find<Button>(conf, "btnOK").PerformClick();
					main.Close();
				};
				//as MainForm.Main runs it: the program ends when RegTimer has registered
				Application.Run(main);
				Assert.Equal(new[] { "注册成功！" }, Messages);
				Assert.False(File.Exists("RegTimer"));
			});
			// A second OnUiThread starts with no forms open, and finds what the stub recorded for
			// the timed registration.
			OnUiThread(() =>
			{
				MainForm main = ShowMainForm();
				Assert.Contains("timed.com  已被注册", Lookup(main, "timed"));
				Find<TabControl>(main, "tabControl1").SelectedIndex = 1;
				Find<TextBox>(main, "txtWhoisDme").Text = "timed.com";
				Find<Button>(main, "btnWhoisLookup").PerformClick();
				// The record carries the registrant's English and Chinese owner from Registrant,
				// read back from the file that ConfigTimer was given.
				WaitFor(() => Find<TextBox>(main, "txtWhoisRs").Text.Contains("Registrant: Xinghe Network & Co (星河网络)"), "the record");
			});
		}

		[Fact]
		public void RegTimerTriesAgainAsOftenAsSetThenGivesUp()
		{
			OnUiThread(() =>
			{
				string regInfo = WriteRegistrantFile();
				//saved with no province chosen, as RegInfoForm lets it be
				File.WriteAllLines(regInfo, File.ReadAllLines(regInfo).Select(line => line.StartsWith("u_prv_txt=") ? "u_prv_txt=" : line));
				ClickMenu(ShowMainForm(), "定时注册", "设置");
				ConfigTimer conf = WaitForForm<ConfigTimer>();
				Find<TextBox>(conf, "txtDomainName").Text = "later.com";
				Find<CheckBox>(conf, "chkFailRetry").Checked = true;
				// One retry means two tries in all: the first submission and one retry, as
				// asserted below.
				Find<NumericUpDown>(conf, "numRetryCount").Value = 1;
				// A submit time of now makes RegTimer submit as soon as OK is pressed.
				FillConfigTimer(conf, regInfo, DateTime.Now);
				//in the registrar's place, a listener that counts the tries and closes each at once
				Registrar.Stop();
				// The listener takes the stub's port, so the proxy set in FormTest now leads every
				// request to it.
				TcpListener refuser = new TcpListener(IPAddress.Loopback, Registrar.Port);
				refuser.Start();
				int tries = 0;
				new Thread(() =>
				{
					try
					{
						while (true)
						{
							using (refuser.AcceptTcpClient())
								tries++;
						}
					}
					catch (Exception)
					{
						//refuser.Stop()
					}
				}) { IsBackground = true }.Start();
				Find<Button>(conf, "btnOK").PerformClick();
				WaitForMessage("注册信息提交完成，但注册失败！");
				// Stopping the listener makes AcceptTcpClient throw, which ends the counting
				// thread.
				refuser.Stop();
				Assert.Equal(2, tries);
				Assert.False(File.Exists("RegTimer"));
			});
		}
	}
}
