/*
 * Tests the windows that work without the registrar. Each test runs its forms through OnUiThread
 * and drives them with menu clicks, PerformClick and field text. It checks what the forms show,
 * the files they write in the fresh working directory, and the message-box texts that FormTest's
 * watcher collects into Messages. A file dialog is answered with AnswerFileDialog before the click
 * that opens it, so the dialog finds its path ready.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GarreVik.Tests
{
	//The jobs that need no registrar: the windows, the suffix list, the registrant file, the timer's settings
	public class ProgramTests : FormTest
	{
		[Fact]
		public void MainWindowOpensWithItsIconAndAnEmptySuffixFile()
		{
			OnUiThread(() =>
			{
				MainForm main = ShowMainForm();
				Assert.Equal(Title, main.Text);
				Assert.Equal(16, main.Icon.Width);
				// The window is expected to create the suffix file on showing even when none was
				// saved, and then to list nothing from it.
				Assert.True(File.Exists(WorkDir + "\\extconf.txt"));
				Assert.Empty(Find<CheckedListBox>(main, "chklstDomainSuffix").Items);
			});
		}

		[Fact]
		public void SuffixesSavedByEditExtReachTheLookupWhenTheMainWindowIsActivated()
		{
			OnUiThread(() =>
			{
				MainForm main = ShowMainForm();
				ClickMenu(main, "设置", "编辑域名后缀列表");
				EditExt edit = WaitForForm<EditExt>();
				foreach (string suffix in new[] { ".com", ".net", ".cn" })
				{
					Find<TextBox>(edit, "txtExt").Text = suffix;
					Find<Button>(edit, "btnAdd").PerformClick();
				}
				CheckedListBox exts = Find<CheckedListBox>(edit, "chklstExt");
				// Worked through: .com, .net and .cn are added, .net is unchecked here and .cn is
				// deleted next, so the saved list is .com checked and .net unchecked.
				exts.SetItemChecked(1, false);
				exts.SelectedIndex = 2;
				Find<Button>(edit, "btnDelete").PerformClick();
				Find<Button>(edit, "btnSave").PerformClick();
				// Activation is what makes the main window read the saved suffixes, and Xvfb
				// activates nothing, so the handler is called by reflection.
				Raise(main, "OnActivated");
				CheckedListBox suffixes = Find<CheckedListBox>(main, "chklstDomainSuffix");
				// WaitFor pumps this thread's messages until the reloaded list holds the two saved
				// suffixes.
				WaitFor(() => suffixes.Items.Count == 2, "the saved suffixes");
				Assert.Equal(new object[] { ".com", ".net" }, new List<object>(suffixes.Items.Cast<object>()));
				Assert.Equal(new object[] { ".com" }, new List<object>(suffixes.CheckedItems.Cast<object>()));
				//what is checked in the main window stays when it is activated again
				suffixes.SetItemChecked(1, true);
				Raise(main, "OnActivated");
				// Both are checked: the second activation keeps the user's check of .net instead
				// of taking the unchecked state the file holds.
				Assert.Equal(2, suffixes.CheckedItems.Count);

				//opened again, it shows what it saved
				ClickMenu(main, "设置", "编辑域名后缀列表");
				exts = Find<CheckedListBox>(WaitForForm<EditExt>(), "chklstExt");
				Assert.Equal(new object[] { ".com", ".net" }, new List<object>(exts.Items.Cast<object>()));
				Assert.True(exts.GetItemChecked(0));
				Assert.False(exts.GetItemChecked(1));
			});
		}

		[Fact]
		public void RegInfoFormAndDomainRegReadEachOthersRegistrantFile()
		{
			OnUiThread(() =>
			{
				// fromInfo is written by RegInfoForm, fromReg by DomainReg, and again by
				// RegInfoForm once more, so both directions and the repeat are compared.
				string fromInfo = Path.Combine(WorkDir, "info.txt"), fromReg = Path.Combine(WorkDir, "reg.txt"), again = Path.Combine(WorkDir, "again.txt");
				ClickMenu(ShowMainForm(), "设置", "填写注册信息");
				RegInfoForm info = WaitForForm<RegInfoForm>();
				foreach (KeyValuePair<string, string> field in Registrant)
					Find<TextBox>(info, field.Key).Text = field.Value;
				Find<ComboBox>(info, "comboProvince").SelectedIndex = 4;
				// The path is set before the click, since the dialog opens inside the click and
				// the watcher answers it from pendingPath.
				AnswerFileDialog(info, "saveTxtDlg", fromInfo);
				Find<Button>(info, "btnSave").PerformClick();

				DomainReg reg = new DomainReg();
				reg.Show();
				AnswerFileDialog(reg, "openTxtDlg", fromInfo);
				ClickMenu(reg, "域名注册信息", "从文本文件读取");
				foreach (KeyValuePair<string, string> field in Registrant)
					Assert.Equal(field.Value, Find<TextBox>(reg, field.Key).Text);
				// The province travels through the file as well, so index 4 set in RegInfoForm
				// must come back as index 4.
				Assert.Equal(4, Find<ComboBox>(reg, "comboProvince").SelectedIndex);

				// DomainReg's edits must reach RegInfoForm. One field and the province are
				// changed, and an untouched field is checked as well, which shows the whole file
				// was read.
				Find<TextBox>(reg, "txtOwnerEn").Text = "Other Owner";
				Find<ComboBox>(reg, "comboProvince").SelectedIndex = 7;
				AnswerFileDialog(reg, "saveTxtDlg", fromReg);
				ClickMenu(reg, "域名注册信息", "另存为文本文件");
				AnswerFileDialog(info, "openTxtDlg", fromReg);
				Find<Button>(info, "btnLoad").PerformClick();
				Assert.Equal("Other Owner", Find<TextBox>(info, "txtOwnerEn").Text);
				Assert.Equal("张", Find<TextBox>(info, "txtFamilyNameCn").Text);
				Assert.Equal(7, Find<ComboBox>(info, "comboProvince").SelectedIndex);

				//what RegInfoForm writes is, line for line, what DomainReg writes
				AnswerFileDialog(info, "saveTxtDlg", again);
				Find<Button>(info, "btnSave").PerformClick();
				Assert.Equal(File.ReadAllLines(fromReg), File.ReadAllLines(again));
				// Nothing has been refused so far, so the one message expected later is the only
				// message of this test.
				Assert.Empty(Messages);

				//a line without "=" is an empty value, a key given twice keeps its last value, an empty file is refused
				File.AppendAllLines(fromReg, new[] { "u_fax", "u_cty_en=Beijing" });
				// Traced: the appended u_fax line has no "=", so txtFax becomes empty. The later
				// u_cty_en=Beijing overrides the Shanghai written earlier.
				AnswerFileDialog(reg, "openTxtDlg", fromReg);
				ClickMenu(reg, "域名注册信息", "从文本文件读取");
				Assert.Equal("", Find<TextBox>(reg, "txtFax").Text);
				Assert.Equal("Beijing", Find<TextBox>(reg, "txtCityEn").Text);
				File.WriteAllText(again, "");
				AnswerFileDialog(reg, "openTxtDlg", again);
				ClickMenu(reg, "域名注册信息", "从文本文件读取");
				// The empty file gives exactly one message and leaves the form as it was.
				Assert.Equal(new[] { "信息文件有误！" }, Messages);
				//a file it fails on is let go all the same
				File.WriteAllLines(again, new[] { "[DomainRegInfo]" });
				AnswerFileDialog(reg, "openTxtDlg", again);
				// A file holding only the header makes the read throw instead of showing a
				// message.
				Assert.ThrowsAny<Exception>(() => ClickMenu(reg, "域名注册信息", "从文本文件读取"));
				// An empty append is the check that the failed read released the file.
				File.AppendAllText(again, "");
			});
		}

		[Fact]
		public void ConfigTimerRefusesAnEmptyFieldThenWritesTheConfigThatStartsRegTimer()
		{
			OnUiThread(() =>
			{
				string regInfo = WriteRegistrantFile();
				// The extra lines, a key without "=" and a repeated key, must not make ConfigTimer
				// or RegTimer complain.
				File.AppendAllLines(regInfo, new[] { "u_fax", "u_cty_en=Beijing" });
				MainForm main = ShowMainForm();
				ClickMenu(main, "定时注册", "设置");
				ConfigTimer conf = WaitForForm<ConfigTimer>();
				// OK with no domain must refuse before anything is written, giving one message and
				// no RegTimer file.
				Find<Button>(conf, "btnOK").PerformClick();
				Assert.Equal(new[] { "请填写要注册的域名！" }, Messages);
				Assert.False(File.Exists("RegTimer"));

				DateTime submitTime = DateTime.Now.AddHours(1);
				// Opened from the main window, the domain field is editable, unlike when DomainReg
				// opens ConfigTimer with its own domain.
				Assert.False(Find<TextBox>(conf, "txtDomainName").ReadOnly);
				Find<TextBox>(conf, "txtDomainName").Text = "later.com";
				// Index 1 of the years list is written as conf_years=2, as asserted below.
				Find<ComboBox>(conf, "comboYears").SelectedIndex = 1;
				Find<CheckBox>(conf, "chkFailRetry").Checked = true;
				FillConfigTimer(conf, regInfo, submitTime);
				Find<Button>(conf, "btnOK").PerformClick();
				string[] lines = File.ReadAllLines("RegTimer");
				// Each line after the header is split at its first "=" only, so the value
				// "demo&12=3+" keeps its inner "=" as one password.
				Dictionary<string, string> config = lines.Skip(1).ToDictionary(l => l.Split('=')[0], l => l.Substring(l.IndexOf('=') + 1));
				Assert.Equal("[TimerConf]", lines[0]);
				Assert.Equal("later.com", config["conf_domain_name"]);
				Assert.Equal("2", config["conf_years"]);
				Assert.Equal("demo", config["conf_username"]);
				Assert.Equal(Password, config["conf_userpwd"]);
				Assert.Equal("mgmt_123", config["conf_mgmt_pwd"]);
				Assert.Equal(regInfo, config["conf_reginfofile"]);
				// Both sides are formatted to whole seconds, since the file does not keep the
				// fraction of a second.
				Assert.Equal(submitTime.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Parse(config["conf_submittime"]).ToString("yyyy-MM-dd HH:mm:ss"));
				Assert.Equal("1", config["conf_failretry"]);
				// Three retries are written although the test never sets a count, so this is the
				// form's default.
				Assert.Equal("3", config["conf_retrycount"]);
				//RegTimer read both files without a complaint and waits
				Assert.Single(Messages);
				// OnUiThread clears this flag after each test, so a later test starts with no
				// timer running.
				Assert.True(RunningTimer.boolIsTimerRunning);
				Assert.False(conf.Visible);

				//an empty registrant file is refused, and the RegTimer file with it
				File.WriteAllText(regInfo, "");
				ClickMenu(main, "定时注册", "设置");
				conf = WaitForForm<ConfigTimer>();
				Find<TextBox>(conf, "txtDomainName").Text = "later.com";
				FillConfigTimer(conf, regInfo, submitTime);
				Find<Button>(conf, "btnOK").PerformClick();
				Assert.Equal("信息文件有误！", Messages.Last());
				Assert.False(File.Exists("RegTimer"));
			});
		}

		[Fact]
		public void DomainRegRefusesToSendWhatCheckValueRejects()
		{
			OnUiThread(() =>
			{
				DomainReg reg = ShowDomainReg("newname.com", Password);
				Button btnReg = Find<Button>(reg, "btnReg");
				Find<CheckBox>(reg, "chkAgreement").Checked = false;
				btnReg.PerformClick();
				Find<CheckBox>(reg, "chkAgreement").Checked = true;
				string[][] cases =
				{
					new[] { "txtReMgmtPwd", "mgmt_124", "管理密码不匹配！" },
					new[] { "txtOwnerCn", "Xinghe", "域名所有者（中文）必需含有中文字符！" },
					new[] { "txtOwnerEn", "XingheNetwork", "域名所有者（英文）应该含有一个空格！" },
					new[] { "txtCityEn", "上海", "城市（英文）不能包含中文字符！" },
					new[] { "txtPostCode", "2000011", "邮编格式不正确！" },
					new[] { "txtFax", "+86.02112345678", "电话或传真格式不正确！" },
					new[] { "txtEmail", "zhang@example", "邮件格式不正确！" },
				};
				foreach (string[] bad in cases)
				{
					string good = Find<TextBox>(reg, bad[0]).Text;
					Find<TextBox>(reg, bad[0]).Text = bad[1];
					btnReg.PerformClick();
					Find<TextBox>(reg, bad[0]).Text = good;
				}
				// The agreement refusal comes first, then one message per case in list order, each
				// naming the one bad field.
				Assert.Equal(new[] { "请确认同意域名注册协议！" }.Concat(cases.Select(c => c[2])), Messages);
				// The button is still enabled and keeps its text, so no registration was started
				// by any of the refused clicks.
				Assert.True(btnReg.Enabled);
				Assert.Equal("注册域名！", btnReg.Text);
			});
		}

		[Fact]
		public void EveryMenuItemAndButtonOpensItsForm()
		{
			OnUiThread(() =>
			{
				MainForm main = ShowMainForm();
				ClickMenu(main, "帮助", "关于此软件");
				About about = WaitForForm<About>();
				Assert.Contains(about.Controls.Cast<Control>(), c => c.Text == Title);
				Find<Button>(about, "btnClose").PerformClick();
				// Close must dispose the window, not just hide it, or About would still be counted
				// among the open forms.
				Assert.Empty(OpenForms<About>());
				ClickMenu(main, "帮助", "域名注册信息填写规则");
				Assert.Contains("6-20位字母、数字和下划线", Find<TextBox>(WaitForForm<InfoReg>(), "txtRules").Text);

				DomainReg reg = new DomainReg();
				reg.DomainName = "mine.com";
				reg.Show();
				ClickMenu(reg, "帮助", "关于此软件");
				ClickMenu(reg, "帮助", "域名注册信息填写规则");
				Assert.Single(OpenForms<About>());
				// About was closed before and opens once, while the first InfoReg is still open,
				// so a second one joins it.
				Assert.Equal(2, OpenForms<InfoReg>().Count);
				Find<Button>(reg, "btnViewAgreement").PerformClick();
				Agreement agreement = WaitForForm<Agreement>();
				Assert.Contains("国际域名注册协议", Find<TextBox>(agreement, "txtAgreement").Text);
				Find<Button>(agreement, "btnClose").PerformClick();
				Assert.Empty(OpenForms<Agreement>());
				ClickMenu(reg, "设置", "域名定时注册设置");
				TextBox timerDomain = Find<TextBox>(WaitForForm<ConfigTimer>(), "txtDomainName");
				Assert.Equal("mine.com", timerDomain.Text);
				// ConfigTimer opened from DomainReg takes its domain and keeps it read-only.
				Assert.True(timerDomain.ReadOnly);
			});
		}
	}
}
