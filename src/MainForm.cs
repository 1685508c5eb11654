/*
 * A two-tab window that checks many domain names for availability and shows raw whois text for one
 * domain. On the first tab, each listed name is joined with each checked suffix, and every
 * combination is queued on the thread pool as a DomainFinder that is given this form. On the
 * second tab, a worker thread fetches a whois page, keeps its pre block and hands the text back to
 * the UI thread with BeginInvoke. The suffix list comes from extconf.txt, which Load creates if it
 * is missing and Activated reloads whenever its write time changes. While
 * RunningTimer.boolIsTimerRunning is set, closing or disposing the form only hides it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading;

namespace GarreVik
{
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabDomainLookup;
		private System.Windows.Forms.TabPage tabWhoisLookup;
		private System.Windows.Forms.Label lblWhoisDme;
		private System.Windows.Forms.TextBox txtWhoisDme;
		private System.Windows.Forms.Button btnWhoisLookup;
		private System.Windows.Forms.Label lblWhoisProg;
		private System.Windows.Forms.TextBox txtWhoisRs;
		private System.Windows.Forms.TextBox txtDomainName;
		private System.Windows.Forms.CheckedListBox chklstDomainSuffix;
		public  System.Windows.Forms.Label lblDomainProg;
		public  System.Windows.Forms.Button btnDomainLookup;
		private System.Windows.Forms.ListBox lstDomainName;
		public  System.Windows.Forms.Button btnDomainAdd;
		public  System.Windows.Forms.Button btnClearDomain;
		/// <summary>
		/// Incremented once per queued domain-suffix pair, so 3 names with 2 checked suffixes add
		/// 6.
		/// </summary>
		public int iDomainLookupTrNum = 0;
		public  System.Windows.Forms.ListBox lstDomainRs;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// Passes the domain to getWhoisInfo through a field, because a ThreadStart delegate takes
		/// no argument.
		/// </summary>
		private string _sWhoisDomain;
		private string _sExtConf;
		/// <summary>
		/// Last write time seen for the suffix file; its default value differs from any real time,
		/// so the first activation always loads the list.
		/// </summary>
		private DateTime _dtExtConf;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// While the timer is running, components are not disposed and the window is only
			// hidden.
			if (!RunningTimer.boolIsTimerRunning)
			{
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}
			else
			{
				this.Hide();
			}
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabDomainLookup = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lstDomainName = new System.Windows.Forms.ListBox();
			this.txtDomainName = new System.Windows.Forms.TextBox();
			this.btnDomainAdd = new System.Windows.Forms.Button();
			this.btnClearDomain = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chklstDomainSuffix = new System.Windows.Forms.CheckedListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lstDomainRs = new System.Windows.Forms.ListBox();
			this.lblDomainProg = new System.Windows.Forms.Label();
			this.btnDomainLookup = new System.Windows.Forms.Button();
			this.tabWhoisLookup = new System.Windows.Forms.TabPage();
			this.txtWhoisRs = new System.Windows.Forms.TextBox();
			this.lblWhoisProg = new System.Windows.Forms.Label();
			this.btnWhoisLookup = new System.Windows.Forms.Button();
			this.txtWhoisDme = new System.Windows.Forms.TextBox();
			this.lblWhoisDme = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.tabControl1.SuspendLayout();
			this.tabDomainLookup.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabWhoisLookup.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabDomainLookup);
			this.tabControl1.Controls.Add(this.tabWhoisLookup);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(384, 488);
			this.tabControl1.TabIndex = 0;
			// 
			// tabDomainLookup
			// 
			this.tabDomainLookup.Controls.Add(this.groupBox3);
			this.tabDomainLookup.Controls.Add(this.groupBox2);
			this.tabDomainLookup.Controls.Add(this.groupBox1);
			this.tabDomainLookup.Controls.Add(this.lblDomainProg);
			this.tabDomainLookup.Controls.Add(this.btnDomainLookup);
			this.tabDomainLookup.Location = new System.Drawing.Point(4, 21);
			this.tabDomainLookup.Name = "tabDomainLookup";
			this.tabDomainLookup.Size = new System.Drawing.Size(376, 463);
			this.tabDomainLookup.TabIndex = 0;
			this.tabDomainLookup.Text = "域名查询";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lstDomainName);
			this.groupBox3.Controls.Add(this.txtDomainName);
			this.groupBox3.Controls.Add(this.btnDomainAdd);
			this.groupBox3.Controls.Add(this.btnClearDomain);
			this.groupBox3.Location = new System.Drawing.Point(8, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(160, 200);
			this.groupBox3.TabIndex = 13;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "要查询的域名";
			// 
			// lstDomainName
			// 
			this.lstDomainName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstDomainName.ItemHeight = 12;
			this.lstDomainName.Location = new System.Drawing.Point(8, 80);
			this.lstDomainName.Name = "lstDomainName";
			this.lstDomainName.Size = new System.Drawing.Size(144, 110);
			this.lstDomainName.TabIndex = 7;
			// 
			// txtDomainName
			// 
			this.txtDomainName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDomainName.Location = new System.Drawing.Point(8, 24);
			this.txtDomainName.Name = "txtDomainName";
			this.txtDomainName.Size = new System.Drawing.Size(144, 21);
			this.txtDomainName.TabIndex = 1;
			this.txtDomainName.Text = "";
			// 
			// btnDomainAdd
			// 
			this.btnDomainAdd.Location = new System.Drawing.Point(8, 48);
			this.btnDomainAdd.Name = "btnDomainAdd";
			this.btnDomainAdd.Size = new System.Drawing.Size(40, 23);
			this.btnDomainAdd.TabIndex = 8;
			this.btnDomainAdd.Text = "添加";
			this.btnDomainAdd.Click += new System.EventHandler(this.btnDomainAdd_Click);
			// 
			// btnClearDomain
			// 
			this.btnClearDomain.Location = new System.Drawing.Point(56, 48);
			this.btnClearDomain.Name = "btnClearDomain";
			this.btnClearDomain.Size = new System.Drawing.Size(40, 23);
			this.btnClearDomain.TabIndex = 9;
			this.btnClearDomain.Text = "清除";
			this.btnClearDomain.Click += new System.EventHandler(this.btnClearDomain_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chklstDomainSuffix);
			this.groupBox2.Location = new System.Drawing.Point(8, 216);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(160, 240);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "域名后缀";
			// 
			// chklstDomainSuffix
			// 
			this.chklstDomainSuffix.BackColor = System.Drawing.SystemColors.Control;
			this.chklstDomainSuffix.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.chklstDomainSuffix.CheckOnClick = true;
			this.chklstDomainSuffix.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chklstDomainSuffix.Location = new System.Drawing.Point(3, 17);
			this.chklstDomainSuffix.Name = "chklstDomainSuffix";
			this.chklstDomainSuffix.Size = new System.Drawing.Size(154, 208);
			this.chklstDomainSuffix.TabIndex = 2;
			this.chklstDomainSuffix.ThreeDCheckBoxes = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.lstDomainRs);
			this.groupBox1.Location = new System.Drawing.Point(176, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(192, 416);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "查询结果";
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.Color.Blue;
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 23);
			this.label2.TabIndex = 11;
			this.label2.Text = "提示：双击域名进行注册！";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lstDomainRs
			// 
			this.lstDomainRs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstDomainRs.ItemHeight = 12;
			this.lstDomainRs.Location = new System.Drawing.Point(8, 40);
			this.lstDomainRs.Name = "lstDomainRs";
			this.lstDomainRs.Size = new System.Drawing.Size(176, 362);
			this.lstDomainRs.TabIndex = 10;
			this.lstDomainRs.DoubleClick += new System.EventHandler(this.lstDomainRs_DoubleClick);
			// 
			// lblDomainProg
			// 
			this.lblDomainProg.ForeColor = System.Drawing.Color.Blue;
			this.lblDomainProg.Location = new System.Drawing.Point(216, 432);
			this.lblDomainProg.Name = "lblDomainProg";
			this.lblDomainProg.Size = new System.Drawing.Size(72, 23);
			this.lblDomainProg.TabIndex = 6;
			this.lblDomainProg.Text = "正在查询...";
			this.lblDomainProg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblDomainProg.Visible = false;
			// 
			// btnDomainLookup
			// 
			this.btnDomainLookup.Location = new System.Drawing.Point(296, 432);
			this.btnDomainLookup.Name = "btnDomainLookup";
			this.btnDomainLookup.TabIndex = 5;
			this.btnDomainLookup.Text = "开始查询";
			this.btnDomainLookup.Click += new System.EventHandler(this.btnDomainLookup_Click);
			// 
			// tabWhoisLookup
			// 
			this.tabWhoisLookup.Controls.Add(this.txtWhoisRs);
			this.tabWhoisLookup.Controls.Add(this.lblWhoisProg);
			this.tabWhoisLookup.Controls.Add(this.btnWhoisLookup);
			this.tabWhoisLookup.Controls.Add(this.txtWhoisDme);
			this.tabWhoisLookup.Controls.Add(this.lblWhoisDme);
			this.tabWhoisLookup.Location = new System.Drawing.Point(4, 21);
			this.tabWhoisLookup.Name = "tabWhoisLookup";
			this.tabWhoisLookup.Size = new System.Drawing.Size(376, 463);
			this.tabWhoisLookup.TabIndex = 1;
			this.tabWhoisLookup.Text = "Whois信息查询";
			// 
			// txtWhoisRs
			// 
			this.txtWhoisRs.BackColor = System.Drawing.Color.White;
			this.txtWhoisRs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWhoisRs.Location = new System.Drawing.Point(8, 40);
			this.txtWhoisRs.Multiline = true;
			this.txtWhoisRs.Name = "txtWhoisRs";
			this.txtWhoisRs.ReadOnly = true;
			this.txtWhoisRs.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtWhoisRs.Size = new System.Drawing.Size(360, 416);
			this.txtWhoisRs.TabIndex = 4;
			this.txtWhoisRs.Text = "";
			this.txtWhoisRs.WordWrap = false;
			// 
			// lblWhoisProg
			// 
			this.lblWhoisProg.ForeColor = System.Drawing.Color.Blue;
			this.lblWhoisProg.Location = new System.Drawing.Point(296, 8);
			this.lblWhoisProg.Name = "lblWhoisProg";
			this.lblWhoisProg.Size = new System.Drawing.Size(72, 24);
			this.lblWhoisProg.TabIndex = 3;
			this.lblWhoisProg.Text = "正在查询...";
			this.lblWhoisProg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblWhoisProg.Visible = false;
			// 
			// btnWhoisLookup
			// 
			this.btnWhoisLookup.Location = new System.Drawing.Point(232, 8);
			this.btnWhoisLookup.Name = "btnWhoisLookup";
			this.btnWhoisLookup.Size = new System.Drawing.Size(56, 23);
			this.btnWhoisLookup.TabIndex = 2;
			this.btnWhoisLookup.Text = "查询";
			this.btnWhoisLookup.Click += new System.EventHandler(this.btnWhoisLookup_Click);
			// 
			// txtWhoisDme
			// 
			this.txtWhoisDme.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWhoisDme.Location = new System.Drawing.Point(56, 8);
			this.txtWhoisDme.Name = "txtWhoisDme";
			this.txtWhoisDme.Size = new System.Drawing.Size(168, 21);
			this.txtWhoisDme.TabIndex = 1;
			this.txtWhoisDme.Text = "";
			// 
			// lblWhoisDme
			// 
			this.lblWhoisDme.Location = new System.Drawing.Point(8, 8);
			this.lblWhoisDme.Name = "lblWhoisDme";
			this.lblWhoisDme.Size = new System.Drawing.Size(48, 24);
			this.lblWhoisDme.TabIndex = 0;
			this.lblWhoisDme.Text = "域名：";
			this.lblWhoisDme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem4,
																					  this.menuItem7,
																					  this.menuItem1});
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 0;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem5,
																					  this.menuItem6});
			this.menuItem4.Text = "设置";
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "编辑域名后缀列表";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "填写注册信息";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem3});
			this.menuItem1.Text = "帮助";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "域名注册信息填写规则";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "关于此软件";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem8});
			this.menuItem7.Text = "定时注册";
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 0;
			this.menuItem8.Text = "设置";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(402, 503);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "星河网络域名查询注册工具";
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabDomainLookup.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabWhoisLookup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		private void btnWhoisLookup_Click(object sender, System.EventArgs e)
		{			
			txtWhoisRs.Text = "";
			lblWhoisProg.Visible = true;
			btnWhoisLookup.Enabled = false;
			// Read on the UI thread before the worker starts, so the worker never touches the text
			// box.
			_sWhoisDomain = txtWhoisDme.Text.Trim();
			System.Threading.Thread myThread = new Thread(new ThreadStart(getWhoisInfo));
			myThread.Start();
		}
		/// <summary>
		/// 获得whois信息
		/// </summary>
		private void getWhoisInfo()
		{
			string strRs = "";
			string strUrl = "http://whois.hichina.com/cgi-bin/whois?domain=" + _sWhoisDomain;
			HTTPReq httpReq = new HTTPReq(strUrl);
			strRs = httpReq.fetchHttpContent("GB2312");
			// Singleline lets the dot match newlines, and the greedy group runs from the first
			// <pre> to the last </pre>.
			Regex rePre = new Regex("<pre>(.*)</pre>", RegexOptions.Singleline);
			Match m = rePre.Match(strRs);
			// With no match, the group is empty, so the result box is cleared instead of showing
			// the whole page.
			strRs = m.Groups[1].ToString();
			// Converts bare \n and \r to Environment.NewLine, since a multiline TextBox breaks
			// lines only on the platform newline.
			Regex r = new Regex("\r\n|\n|\r");
			strRs = r.Replace(strRs, System.Environment.NewLine);
			//窗口的控件只在界面线程上改变
			if (this.IsHandleCreated)
				this.BeginInvoke(new MethodInvoker(delegate
				{
					txtWhoisRs.Text = strRs;
					lblWhoisProg.Visible = false;
					btnWhoisLookup.Enabled = true;
				}));
		}

		private void btnDomainAdd_Click(object sender, System.EventArgs e)
		{
			// Blank input is ignored; a duplicate is not added again, but the box is still
			// cleared.
			if (!txtDomainName.Text.Trim().Equals("")) 
			{
				if (!lstDomainName.Items.Contains(txtDomainName.Text.Trim()))
				{
					lstDomainName.Items.Add(txtDomainName.Text.Trim());
				}
				txtDomainName.Text = "";
				txtDomainName.Focus();
			}
		}

		private void btnDomainLookup_Click(object sender, System.EventArgs e)
		{
			// Without at least one name and one checked suffix, nothing happens and the buttons
			// stay enabled.
			if (lstDomainName.Items.Count > 0 && chklstDomainSuffix.CheckedItems.Count > 0)
			{
				lstDomainRs.Items.Clear();	
				// These controls are left disabled here; this method never enables them again.
				btnDomainLookup.Enabled = false;
				btnDomainAdd.Enabled = false;
				btnClearDomain.Enabled = false;
				lblDomainProg.Visible = true;
				for(int i=0;i<lstDomainName.Items.Count;i++)
				{
					for(int j=0;j<chklstDomainSuffix.CheckedItems.Count;j++)
					{
						// No separator is inserted, so the name "abc" with the suffix ".cn" gives
						// "abc.cn".
						string strDomain = lstDomainName.Items[i].ToString() + chklstDomainSuffix.CheckedItems[j].ToString();
						DomainFinder finder = new DomainFinder(strDomain,this);
						iDomainLookupTrNum++;
						System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(finder.checkDomain));
					}
				}
			}
		}

		private void btnClearDomain_Click(object sender, System.EventArgs e)
		{
			lstDomainName.Items.Clear();
		}

		private void lstDomainRs_DoubleClick(object sender, System.EventArgs e)
		{
			if(lstDomainRs.SelectedItem != null)
			{
				string strRs = lstDomainRs.SelectedItem.ToString();
				// For an item such as "abc.com 可以注册", the state is taken after the last space and
				// the name before the first space.
				string strState = strRs.Substring(strRs.LastIndexOf(" ") + 1);
				strRs = strRs.Substring(0,strRs.IndexOf(" "));
				// Only this exact state text opens the registration form.
				if (strState.Equals("可以注册"))
				{
					DomainReg regFrm = new DomainReg();
					regFrm.DomainName = strRs;
					regFrm.Show();
				}
				else
				{
					MessageBox.Show("无法注册" + strRs + "！");
				}
			}
			else
			{
				MessageBox.Show("没有选中的域名！");
			}
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			About AboutForm = new About();
			AboutForm.Show();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			InfoReg InfoRegForm = new InfoReg();
			InfoRegForm.Show();
		}

		// 加载可用域名后缀
		// 文件格式：首行为 [DomainExtConf]，其后每行为
		// 后缀,1（1 表示默认选中，其他值表示不选中）
		private void loadDomainExtension()
		{
			// Cleared first, so a missing file or a wrong header leaves the list empty.
			chklstDomainSuffix.Items.Clear();
			if (File.Exists(_sExtConf))
			{
				StreamReader sr = File.OpenText(_sExtConf);
				string strRow = sr.ReadLine();
				string strDomainSuffix = "";
				if (strRow != null && strRow.Equals("[DomainExtConf]"))
				{
					
					string[] strTemp;
					Regex re = new Regex(",");
					while ((strDomainSuffix = sr.ReadLine()) != null)
					{
						// Lines without a comma are skipped; fields after the second one are
						// ignored.
						if (re.IsMatch(strDomainSuffix))
						{
							strTemp = strDomainSuffix.Split(',');
							
							// "net,1" is added checked, while "org,0" or "org,yes" is added
							// unchecked.
							if (strTemp[1].Trim().Equals("1"))
							{
								chklstDomainSuffix.Items.Add(strTemp[0].Trim(),CheckState.Checked);
							}
							else
							{
								chklstDomainSuffix.Items.Add(strTemp[0].Trim(),CheckState.Unchecked);
							}	
						}
					}
				}
				sr.Close();
			}
		}

		// 被激活时：后缀文件改变过才重新加载，不丢掉用户的选择
		private void MainForm_Activated(object sender, System.EventArgs e)
		{
			DateTime dtWrite = File.GetLastWriteTime(_sExtConf);
			if (dtWrite != _dtExtConf)
			{
				_dtExtConf = dtWrite;
				this.loadDomainExtension();
			}
		}

		// 定时注册等待时，关闭窗口只隐藏（Mono 关闭主窗口即结束程序，不经过 Dispose）
		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only a close by the user is cancelled; other close reasons still end the form.
			if (RunningTimer.boolIsTimerRunning && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			EditExt ExtEdit = new EditExt();
			ExtEdit.ExtConf = _sExtConf;
			ExtEdit.Show();
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Built from the current directory, so it depends on where the program is started. An
			// empty file has no header, so the suffix list stays empty until EditExt writes one.
			_sExtConf = Directory.GetCurrentDirectory() + "\\extconf.txt";
			if (!File.Exists(_sExtConf))
			{
				StreamWriter sw = File.CreateText(_sExtConf);
				sw.Close();
			}
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			RegInfoForm frmRegInfo = new RegInfoForm();
			frmRegInfo.Show();
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			ConfigTimer formTimer = new ConfigTimer();
			formTimer.DomainLocked = false;
			formTimer.Show();
		}
	}
}
