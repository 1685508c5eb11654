/*
 * Collects the settings for a scheduled domain registration and starts it. The caller supplies the
 * domain through DomainName and can unlock the domain box with DomainLocked. Load then preselects
 * one registration year. On OK, the inputs are checked for blanks in a fixed order and written as
 * key=value lines under a [TimerConf] header to a file named RegTimer. A RegTimer object is then
 * run, RunningTimer.boolIsTimerRunning is set and the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace GarreVik
{
	/// <summary>
	/// 域名定时注册设置：写入配置文件 RegTimer 并启动定时注册。
	/// </summary>
	public class ConfigTimer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDomainName;
		private System.Windows.Forms.TextBox txtDomainName;
		private System.Windows.Forms.Label lblYears;
		private System.Windows.Forms.ComboBox comboYears;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblUserPwd;
		private System.Windows.Forms.TextBox txtUserPwd;
		private System.Windows.Forms.Label lblMgmtPwd;
		private System.Windows.Forms.TextBox txtMgmtPwd;
		private System.Windows.Forms.Label lblRegInfoFile;
		private System.Windows.Forms.TextBox txtRegInfoFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblSubmitTime;
		private System.Windows.Forms.DateTimePicker dtpSubmitTime;
		private System.Windows.Forms.CheckBox chkFailRetry;
		private System.Windows.Forms.Label lblRetryCount;
		private System.Windows.Forms.NumericUpDown numRetryCount;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog openTxtDlg;

		public ConfigTimer()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.lblDomainName = new System.Windows.Forms.Label();
			this.txtDomainName = new System.Windows.Forms.TextBox();
			this.lblYears = new System.Windows.Forms.Label();
			this.comboYears = new System.Windows.Forms.ComboBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblUserPwd = new System.Windows.Forms.Label();
			this.txtUserPwd = new System.Windows.Forms.TextBox();
			this.lblMgmtPwd = new System.Windows.Forms.Label();
			this.txtMgmtPwd = new System.Windows.Forms.TextBox();
			this.lblRegInfoFile = new System.Windows.Forms.Label();
			this.txtRegInfoFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblSubmitTime = new System.Windows.Forms.Label();
			this.dtpSubmitTime = new System.Windows.Forms.DateTimePicker();
			this.chkFailRetry = new System.Windows.Forms.CheckBox();
			this.lblRetryCount = new System.Windows.Forms.Label();
			this.numRetryCount = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.openTxtDlg = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.numRetryCount)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDomainName
			// 
			this.lblDomainName.Location = new System.Drawing.Point(8, 8);
			this.lblDomainName.Name = "lblDomainName";
			this.lblDomainName.Size = new System.Drawing.Size(96, 21);
			this.lblDomainName.TabIndex = 0;
			this.lblDomainName.Text = "要注册的域名：";
			this.lblDomainName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtDomainName
			// 
			this.txtDomainName.BackColor = System.Drawing.Color.White;
			this.txtDomainName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDomainName.Location = new System.Drawing.Point(104, 8);
			this.txtDomainName.Name = "txtDomainName";
			this.txtDomainName.ReadOnly = true;
			this.txtDomainName.Size = new System.Drawing.Size(200, 21);
			this.txtDomainName.TabIndex = 1;
			this.txtDomainName.Text = "";
			// 
			// lblYears
			// 
			this.lblYears.Location = new System.Drawing.Point(8, 36);
			this.lblYears.Name = "lblYears";
			this.lblYears.Size = new System.Drawing.Size(96, 21);
			this.lblYears.TabIndex = 2;
			this.lblYears.Text = "注册年限：";
			this.lblYears.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboYears
			// 
			this.comboYears.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboYears.Items.AddRange(new object[] {
															"1",
															"2",
															"3",
															"4",
															"5"});
			this.comboYears.Location = new System.Drawing.Point(104, 36);
			this.comboYears.Name = "comboYears";
			this.comboYears.Size = new System.Drawing.Size(64, 20);
			this.comboYears.TabIndex = 3;
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(8, 64);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(96, 21);
			this.lblUserName.TabIndex = 4;
			this.lblUserName.Text = "用户名：";
			this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtUserName
			// 
			this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUserName.Location = new System.Drawing.Point(104, 64);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(200, 21);
			this.txtUserName.TabIndex = 5;
			this.txtUserName.Text = "";
			// 
			// lblUserPwd
			// 
			this.lblUserPwd.Location = new System.Drawing.Point(8, 92);
			this.lblUserPwd.Name = "lblUserPwd";
			this.lblUserPwd.Size = new System.Drawing.Size(96, 21);
			this.lblUserPwd.TabIndex = 6;
			this.lblUserPwd.Text = "登陆密码：";
			this.lblUserPwd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtUserPwd
			// 
			this.txtUserPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUserPwd.Location = new System.Drawing.Point(104, 92);
			this.txtUserPwd.Name = "txtUserPwd";
			this.txtUserPwd.PasswordChar = '*';
			this.txtUserPwd.Size = new System.Drawing.Size(200, 21);
			this.txtUserPwd.TabIndex = 7;
			this.txtUserPwd.Text = "";
			// 
			// lblMgmtPwd
			// 
			this.lblMgmtPwd.Location = new System.Drawing.Point(8, 120);
			this.lblMgmtPwd.Name = "lblMgmtPwd";
			this.lblMgmtPwd.Size = new System.Drawing.Size(96, 21);
			this.lblMgmtPwd.TabIndex = 8;
			this.lblMgmtPwd.Text = "管理密码：";
			this.lblMgmtPwd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMgmtPwd
			// 
			this.txtMgmtPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMgmtPwd.Location = new System.Drawing.Point(104, 120);
			this.txtMgmtPwd.Name = "txtMgmtPwd";
			this.txtMgmtPwd.PasswordChar = '*';
			this.txtMgmtPwd.Size = new System.Drawing.Size(200, 21);
			this.txtMgmtPwd.TabIndex = 9;
			this.txtMgmtPwd.Text = "";
			// 
			// lblRegInfoFile
			// 
			this.lblRegInfoFile.Location = new System.Drawing.Point(8, 148);
			this.lblRegInfoFile.Name = "lblRegInfoFile";
			this.lblRegInfoFile.Size = new System.Drawing.Size(96, 21);
			this.lblRegInfoFile.TabIndex = 10;
			this.lblRegInfoFile.Text = "注册信息文件：";
			this.lblRegInfoFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtRegInfoFile
			// 
			this.txtRegInfoFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRegInfoFile.Location = new System.Drawing.Point(104, 148);
			this.txtRegInfoFile.Name = "txtRegInfoFile";
			this.txtRegInfoFile.Size = new System.Drawing.Size(144, 21);
			this.txtRegInfoFile.TabIndex = 11;
			this.txtRegInfoFile.Text = "";
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(256, 147);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(48, 23);
			this.btnBrowse.TabIndex = 12;
			this.btnBrowse.Text = "浏览";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// lblSubmitTime
			// 
			this.lblSubmitTime.Location = new System.Drawing.Point(8, 176);
			this.lblSubmitTime.Name = "lblSubmitTime";
			this.lblSubmitTime.Size = new System.Drawing.Size(96, 21);
			this.lblSubmitTime.TabIndex = 13;
			this.lblSubmitTime.Text = "提交时间：";
			this.lblSubmitTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtpSubmitTime
			// 
			this.dtpSubmitTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			this.dtpSubmitTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpSubmitTime.Location = new System.Drawing.Point(104, 176);
			this.dtpSubmitTime.Name = "dtpSubmitTime";
			this.dtpSubmitTime.ShowUpDown = true;
			this.dtpSubmitTime.Size = new System.Drawing.Size(200, 21);
			this.dtpSubmitTime.TabIndex = 14;
			// 
			// chkFailRetry
			// 
			this.chkFailRetry.Location = new System.Drawing.Point(8, 204);
			this.chkFailRetry.Name = "chkFailRetry";
			this.chkFailRetry.Size = new System.Drawing.Size(136, 21);
			this.chkFailRetry.TabIndex = 15;
			this.chkFailRetry.Text = "注册失败后重试";
			// 
			// lblRetryCount
			// 
			this.lblRetryCount.Location = new System.Drawing.Point(152, 204);
			this.lblRetryCount.Name = "lblRetryCount";
			this.lblRetryCount.Size = new System.Drawing.Size(72, 21);
			this.lblRetryCount.TabIndex = 16;
			this.lblRetryCount.Text = "重试次数：";
			this.lblRetryCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numRetryCount
			// 
			this.numRetryCount.Location = new System.Drawing.Point(224, 204);
			this.numRetryCount.Name = "numRetryCount";
			this.numRetryCount.Size = new System.Drawing.Size(80, 21);
			this.numRetryCount.TabIndex = 17;
			this.numRetryCount.Value = new System.Decimal(new int[] {
																		3,
																		0,
																		0,
																		0});
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(144, 240);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 18;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(229, 240);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// openTxtDlg
			// 
			this.openTxtDlg.Filter = "文本文件(*.txt)|*.txt";
			this.openTxtDlg.Title = "打开域名注册信息文件";
			// 
			// ConfigTimer
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(314, 275);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.numRetryCount);
			this.Controls.Add(this.lblRetryCount);
			this.Controls.Add(this.chkFailRetry);
			this.Controls.Add(this.dtpSubmitTime);
			this.Controls.Add(this.lblSubmitTime);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtRegInfoFile);
			this.Controls.Add(this.lblRegInfoFile);
			this.Controls.Add(this.txtMgmtPwd);
			this.Controls.Add(this.lblMgmtPwd);
			this.Controls.Add(this.txtUserPwd);
			this.Controls.Add(this.lblUserPwd);
			this.Controls.Add(this.txtUserName);
			this.Controls.Add(this.lblUserName);
			this.Controls.Add(this.comboYears);
			this.Controls.Add(this.lblYears);
			this.Controls.Add(this.txtDomainName);
			this.Controls.Add(this.lblDomainName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "ConfigTimer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "域名定时注册设置";
			this.Load += new System.EventHandler(this.ConfigTimer_Load);
			((System.ComponentModel.ISupportInitialize)(this.numRetryCount)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		//为 false 时可以填写域名，默认锁定
		public bool DomainLocked
		{
			// The property is write-only. True keeps the domain box read-only as designed, so the
			// caller must supply the domain; false lets the user type one.
			set
			{
				this.txtDomainName.ReadOnly = value;
			}
		}

		public string DomainName
		{
			set
			{
				// The text is shown as given and is trimmed only when it is saved.
				this.txtDomainName.Text = value;
			}
		}

		private void ConfigTimer_Load(object sender, System.EventArgs e)
		{
			// Preselects "1". The drop-down list style allows no typed value, so
			// comboYears.SelectedItem is not null when btnOK_Click reads it.
			this.comboYears.SelectedIndex = 0;
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// RestoreDirectory puts the process's current directory back after browsing. This
			// matters because the RegTimer file below is written by a relative path. A cancelled
			// dialog leaves the path box unchanged.
			openTxtDlg.RestoreDirectory = true;
			if (openTxtDlg.ShowDialog() == DialogResult.OK)
			{
				txtRegInfoFile.Text = openTxtDlg.FileName;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Matches empty text or whitespace-only text, so "  " counts as missing. The first
			// check that fails shows its message and leaves the form open with nothing written.
			Regex regexEmpty = new Regex(@"^\s*$");
			if (regexEmpty.IsMatch(this.txtDomainName.Text))
			{
				MessageBox.Show("请填写要注册的域名！");
			}
			else if (regexEmpty.IsMatch(this.txtUserName.Text) || regexEmpty.IsMatch(this.txtUserPwd.Text))
			{
				MessageBox.Show("请填写用户名和登陆密码！");
			}
			else if (regexEmpty.IsMatch(this.txtMgmtPwd.Text))
			{
				MessageBox.Show("请填写管理密码！");
			}
			else if (regexEmpty.IsMatch(this.txtRegInfoFile.Text))
			{
				MessageBox.Show("请选择注册信息文件！");
			}
			else
			{
				// The relative path creates or overwrites RegTimer in the current directory, so
				// saving again replaces the earlier settings.
				StreamWriter sw = File.CreateText("RegTimer");
				sw.WriteLine("[TimerConf]");
				// Only the domain is trimmed. User name, passwords and file path are written
				// exactly as typed.
				sw.WriteLine("conf_domain_name=" + this.txtDomainName.Text.Trim());
				sw.WriteLine("conf_years=" + this.comboYears.SelectedItem.ToString());
				sw.WriteLine("conf_username=" + this.txtUserName.Text);
				sw.WriteLine("conf_userpwd=" + this.txtUserPwd.Text);
				sw.WriteLine("conf_mgmt_pwd=" + this.txtMgmtPwd.Text);
				sw.WriteLine("conf_reginfofile=" + this.txtRegInfoFile.Text);
				// Uses the same pattern as the picker's CustomFormat; for example, a 2 PM pick is
				// written with 14:00:00 as its time part.
				sw.WriteLine("conf_submittime=" + this.dtpSubmitTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
				sw.WriteLine("conf_failretry=" + (this.chkFailRetry.Checked ? "1" : "0"));
				// For example, the default spinner value gives conf_retrycount=3. The count is
				// written even when retry is unchecked.
				sw.WriteLine("conf_retrycount=" + this.numRetryCount.Value.ToString());
				// Close flushes and releases the file before runTimer is called, so the file on
				// disk holds every line written above.
				sw.Close();
				RegTimer timer = new RegTimer();
				timer.runTimer();
				// Set only after runTimer returns without throwing.
				RunningTimer.boolIsTimerRunning = true;
				this.Close();
			}
		}
	}
}
