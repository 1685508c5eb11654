/*
 * A Windows form that gathers everything needed to register one domain: purchase details, a login,
 * the owner, contact names, province, city, address and contact numbers. Changing the year count
 * starts a background thread that sends the domain and year count to a price service through
 * HTTPReq and writes the reply into the price label. The register button first runs checkValue,
 * then disables itself and runs sendRegistration on a worker thread. That thread reads the
 * controls through Invoke, sends a GB2312 URL-encoded body and reports the outcome back through
 * BeginInvoke. Menu items save and reload the contact fields as a key=value text file.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Web;

namespace GarreVik
{
	/// <summary>
	/// The form's only input for the domain is the DomainName setter, because the domain box is
	/// read-only and skipped by tabbing.
	/// </summary>
	public class DomainReg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblDomainName;
		private System.Windows.Forms.TextBox txtDomainName;
		private System.Windows.Forms.Label lblRegYears;
		private System.Windows.Forms.ComboBox comboRegYears;
		private System.Windows.Forms.Label lblMgmtPwd;
		private System.Windows.Forms.TextBox txtMgmtPwd;
		private System.Windows.Forms.Label lblPrice;
		private System.Windows.Forms.Label lblShowPrice;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblUserPwd;
		private System.Windows.Forms.TextBox txtUserPwd;
		private System.Windows.Forms.Label lblReMgmtPwd;
		private System.Windows.Forms.TextBox txtReMgmtPwd;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtOwnerCn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtOwnerEn;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtFamilyNameCn;
		private System.Windows.Forms.TextBox txtFamilyNameEn;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtFirstNameCn;
		private System.Windows.Forms.TextBox txtFirstNameEn;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.ComboBox comboProvince;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtCityCn;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtCityEn;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox txtAddressCn;
		private System.Windows.Forms.TextBox txtAddressEn;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox txtPostCode;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox txtTelePhone;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox txtFax;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.CheckBox chkAgreement;
		private System.Windows.Forms.Button btnViewAgreement;
		private System.Windows.Forms.Button btnReg;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.MainMenu menuDomainInfo;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.OpenFileDialog openTxtDlg;
		private System.Windows.Forms.SaveFileDialog saveTxtDlg;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		public DomainReg()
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
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DomainReg));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtReMgmtPwd = new System.Windows.Forms.TextBox();
            this.lblReMgmtPwd = new System.Windows.Forms.Label();
            this.lblShowPrice = new System.Windows.Forms.Label();
            this.lblPrice = new System.Windows.Forms.Label();
            this.txtMgmtPwd = new System.Windows.Forms.TextBox();
            this.lblMgmtPwd = new System.Windows.Forms.Label();
            this.comboRegYears = new System.Windows.Forms.ComboBox();
            this.lblRegYears = new System.Windows.Forms.Label();
            this.txtDomainName = new System.Windows.Forms.TextBox();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.txtUserPwd = new System.Windows.Forms.TextBox();
            this.lblUserPwd = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtOwnerEn = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtOwnerCn = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtFirstNameEn = new System.Windows.Forms.TextBox();
            this.txtFirstNameCn = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtFamilyNameEn = new System.Windows.Forms.TextBox();
            this.txtFamilyNameCn = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.comboProvince = new System.Windows.Forms.ComboBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.txtCityEn = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtCityCn = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.txtAddressEn = new System.Windows.Forms.TextBox();
            this.txtAddressCn = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtFax = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtTelePhone = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtPostCode = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.chkAgreement = new System.Windows.Forms.CheckBox();
            this.btnViewAgreement = new System.Windows.Forms.Button();
            this.btnReg = new System.Windows.Forms.Button();
            this.menuDomainInfo = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.openTxtDlg = new System.Windows.Forms.OpenFileDialog();
            this.saveTxtDlg = new System.Windows.Forms.SaveFileDialog();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.txtReMgmtPwd);
            this.groupBox1.Controls.Add(this.lblReMgmtPwd);
            this.groupBox1.Controls.Add(this.lblShowPrice);
            this.groupBox1.Controls.Add(this.lblPrice);
            this.groupBox1.Controls.Add(this.txtMgmtPwd);
            this.groupBox1.Controls.Add(this.lblMgmtPwd);
            this.groupBox1.Controls.Add(this.comboRegYears);
            this.groupBox1.Controls.Add(this.lblRegYears);
            this.groupBox1.Controls.Add(this.txtDomainName);
            this.groupBox1.Controls.Add(this.lblDomainName);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(216, 224);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "域名购买信息";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(152, 160);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(24, 23);
            this.label17.TabIndex = 10;
            this.label17.Text = "年";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtReMgmtPwd
            // 
            this.txtReMgmtPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtReMgmtPwd.Location = new System.Drawing.Point(104, 88);
            this.txtReMgmtPwd.Name = "txtReMgmtPwd";
            this.txtReMgmtPwd.PasswordChar = '*';
            this.txtReMgmtPwd.Size = new System.Drawing.Size(96, 21);
            this.txtReMgmtPwd.TabIndex = 1;
            this.txtReMgmtPwd.Text = "";
            // 
            // lblReMgmtPwd
            // 
            this.lblReMgmtPwd.Location = new System.Drawing.Point(8, 88);
            this.lblReMgmtPwd.Name = "lblReMgmtPwd";
            this.lblReMgmtPwd.Size = new System.Drawing.Size(96, 23);
            this.lblReMgmtPwd.TabIndex = 8;
            this.lblReMgmtPwd.Text = "管理密码确认：";
            this.lblReMgmtPwd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblShowPrice
            // 
            this.lblShowPrice.ForeColor = System.Drawing.Color.Blue;
            this.lblShowPrice.Location = new System.Drawing.Point(104, 192);
            this.lblShowPrice.Name = "lblShowPrice";
            this.lblShowPrice.Size = new System.Drawing.Size(104, 23);
            this.lblShowPrice.TabIndex = 7;
            this.lblShowPrice.Text = "暂无价格";
            this.lblShowPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPrice
            // 
            this.lblPrice.Location = new System.Drawing.Point(8, 192);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(72, 23);
            this.lblPrice.TabIndex = 6;
            this.lblPrice.Text = "购买价格：";
            this.lblPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMgmtPwd
            // 
            this.txtMgmtPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMgmtPwd.Location = new System.Drawing.Point(104, 56);
            this.txtMgmtPwd.Name = "txtMgmtPwd";
            this.txtMgmtPwd.PasswordChar = '*';
            this.txtMgmtPwd.Size = new System.Drawing.Size(96, 21);
            this.txtMgmtPwd.TabIndex = 0;
            this.txtMgmtPwd.Text = "";
            // 
            // lblMgmtPwd
            // 
            this.lblMgmtPwd.Location = new System.Drawing.Point(8, 56);
            this.lblMgmtPwd.Name = "lblMgmtPwd";
            this.lblMgmtPwd.Size = new System.Drawing.Size(72, 23);
            this.lblMgmtPwd.TabIndex = 4;
            this.lblMgmtPwd.Text = "管理密码：";
            this.lblMgmtPwd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboRegYears
            // 
            this.comboRegYears.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRegYears.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.comboRegYears.Location = new System.Drawing.Point(104, 160);
            this.comboRegYears.Name = "comboRegYears";
            this.comboRegYears.Size = new System.Drawing.Size(40, 20);
            this.comboRegYears.TabIndex = 3;
            this.comboRegYears.SelectedIndexChanged += new System.EventHandler(this.comboRegYears_SelectedIndexChanged);
            // 
            // lblRegYears
            // 
            this.lblRegYears.Location = new System.Drawing.Point(8, 160);
            this.lblRegYears.Name = "lblRegYears";
            this.lblRegYears.Size = new System.Drawing.Size(72, 23);
            this.lblRegYears.TabIndex = 2;
            this.lblRegYears.Text = "注册年限：";
            this.lblRegYears.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDomainName
            // 
            this.txtDomainName.BackColor = System.Drawing.Color.White;
            this.txtDomainName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDomainName.Location = new System.Drawing.Point(104, 24);
            this.txtDomainName.Name = "txtDomainName";
            this.txtDomainName.ReadOnly = true;
            this.txtDomainName.Size = new System.Drawing.Size(96, 21);
            this.txtDomainName.TabIndex = 1;
            this.txtDomainName.TabStop = false;
            this.txtDomainName.Text = "";
            // 
            // lblDomainName
            // 
            this.lblDomainName.Location = new System.Drawing.Point(8, 24);
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.Size = new System.Drawing.Size(96, 23);
            this.lblDomainName.TabIndex = 0;
            this.lblDomainName.Text = "要注册的域名：";
            this.lblDomainName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.linkLabel1);
            this.groupBox2.Controls.Add(this.txtUserPwd);
            this.groupBox2.Controls.Add(this.lblUserPwd);
            this.groupBox2.Controls.Add(this.txtUserName);
            this.groupBox2.Controls.Add(this.lblUserName);
            this.groupBox2.Location = new System.Drawing.Point(8, 240);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(216, 88);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "用户登陆信息";
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(176, 24);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(32, 23);
            this.linkLabel1.TabIndex = 4;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "注册";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // txtUserPwd
            // 
            this.txtUserPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserPwd.Location = new System.Drawing.Point(80, 56);
            this.txtUserPwd.Name = "txtUserPwd";
            this.txtUserPwd.PasswordChar = '*';
            this.txtUserPwd.Size = new System.Drawing.Size(96, 21);
            this.txtUserPwd.TabIndex = 3;
            this.txtUserPwd.Text = "";
            // 
            // lblUserPwd
            // 
            this.lblUserPwd.Location = new System.Drawing.Point(8, 56);
            this.lblUserPwd.Name = "lblUserPwd";
            this.lblUserPwd.Size = new System.Drawing.Size(72, 23);
            this.lblUserPwd.TabIndex = 2;
            this.lblUserPwd.Text = "登陆密码：";
            this.lblUserPwd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUserName
            // 
            this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserName.Location = new System.Drawing.Point(80, 24);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(96, 21);
            this.txtUserName.TabIndex = 1;
            this.txtUserName.Text = "";
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(8, 24);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(56, 23);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "用户名：";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.txtOwnerEn);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.txtOwnerCn);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(232, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(416, 112);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "域名所有者";
            // 
            // txtOwnerEn
            // 
            this.txtOwnerEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOwnerEn.Location = new System.Drawing.Point(64, 56);
            this.txtOwnerEn.Name = "txtOwnerEn";
            this.txtOwnerEn.Size = new System.Drawing.Size(336, 21);
            this.txtOwnerEn.TabIndex = 3;
            this.txtOwnerEn.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "（英文）";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOwnerCn
            // 
            this.txtOwnerCn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOwnerCn.Location = new System.Drawing.Point(64, 24);
            this.txtOwnerCn.Name = "txtOwnerCn";
            this.txtOwnerCn.Size = new System.Drawing.Size(336, 21);
            this.txtOwnerCn.TabIndex = 1;
            this.txtOwnerCn.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "（中文）";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtFirstNameEn);
            this.groupBox4.Controls.Add(this.txtFirstNameCn);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.txtFamilyNameEn);
            this.groupBox4.Controls.Add(this.txtFamilyNameCn);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Location = new System.Drawing.Point(232, 128);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(416, 88);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "联系人姓名";
            // 
            // txtFirstNameEn
            // 
            this.txtFirstNameEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFirstNameEn.Location = new System.Drawing.Point(208, 56);
            this.txtFirstNameEn.Name = "txtFirstNameEn";
            this.txtFirstNameEn.Size = new System.Drawing.Size(120, 21);
            this.txtFirstNameEn.TabIndex = 9;
            this.txtFirstNameEn.Text = "";
            // 
            // txtFirstNameCn
            // 
            this.txtFirstNameCn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFirstNameCn.Location = new System.Drawing.Point(208, 24);
            this.txtFirstNameCn.Name = "txtFirstNameCn";
            this.txtFirstNameCn.Size = new System.Drawing.Size(120, 21);
            this.txtFirstNameCn.TabIndex = 8;
            this.txtFirstNameCn.Text = "";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(176, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(32, 23);
            this.label8.TabIndex = 7;
            this.label8.Text = "名：";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(176, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(32, 23);
            this.label7.TabIndex = 6;
            this.label7.Text = "名：";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFamilyNameEn
            // 
            this.txtFamilyNameEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFamilyNameEn.Location = new System.Drawing.Point(96, 56);
            this.txtFamilyNameEn.Name = "txtFamilyNameEn";
            this.txtFamilyNameEn.Size = new System.Drawing.Size(72, 21);
            this.txtFamilyNameEn.TabIndex = 5;
            this.txtFamilyNameEn.Text = "";
            // 
            // txtFamilyNameCn
            // 
            this.txtFamilyNameCn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFamilyNameCn.Location = new System.Drawing.Point(96, 24);
            this.txtFamilyNameCn.Name = "txtFamilyNameCn";
            this.txtFamilyNameCn.Size = new System.Drawing.Size(72, 21);
            this.txtFamilyNameCn.TabIndex = 4;
            this.txtFamilyNameCn.Text = "";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(64, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 23);
            this.label6.TabIndex = 3;
            this.label6.Text = "姓：";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(64, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 23);
            this.label5.TabIndex = 2;
            this.label5.Text = "姓：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 23);
            this.label4.TabIndex = 1;
            this.label4.Text = "（英文）";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 23);
            this.label3.TabIndex = 0;
            this.label3.Text = "（中文）";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.comboProvince);
            this.groupBox5.Location = new System.Drawing.Point(232, 224);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(416, 56);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "省份";
            // 
            // comboProvince
            // 
            this.comboProvince.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboProvince.Items.AddRange(new object[] {
            "北京 | Beijing",
            "香港 | Hongkong",
            "澳门 | Aomen",
            "台湾 | Taiwan",
            "上海 | Shanghai",
            "广东 | Guangdong",
            "山东 | Shandong",
            "四川 | Sichuan",
            "福建 | Fujian",
            "江苏 | Jiangsu",
            "浙江 | Zhejiang",
            "天津 | Tianjin",
            "重庆 | Chongqing",
            "河北 | Hebei",
            "河南 | Henan",
            "黑龙江 | Heilongjiang",
            "吉林 | Jinlin",
            "辽宁 | Liaoning",
            "内蒙古 | Neimenggu",
            "海南 | Hainan",
            "山西 | Shanxi",
            "陕西 | Shanxi3",
            "安徽 | Anhu",
            "江西 | Jiangxi",
            "甘肃 | Gansu",
            "新疆 | Xinjiang",
            "湖北 | Hubei",
            "湖南 | Hunan",
            "云南 | Yunnan",
            "广西 | Guangxi",
            "宁夏 | Ningxia",
            "贵州 | Guizhou",
            "青海 | Qinghai",
            "西藏 | Xizang"});
            this.comboProvince.Location = new System.Drawing.Point(8, 24);
            this.comboProvince.Name = "comboProvince";
            this.comboProvince.Size = new System.Drawing.Size(320, 20);
            this.comboProvince.TabIndex = 0;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.txtCityEn);
            this.groupBox6.Controls.Add(this.label10);
            this.groupBox6.Controls.Add(this.txtCityCn);
            this.groupBox6.Controls.Add(this.label9);
            this.groupBox6.Location = new System.Drawing.Point(232, 288);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(416, 56);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "城市";
            // 
            // txtCityEn
            // 
            this.txtCityEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCityEn.Location = new System.Drawing.Point(224, 24);
            this.txtCityEn.Name = "txtCityEn";
            this.txtCityEn.TabIndex = 3;
            this.txtCityEn.Text = "";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(168, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 23);
            this.label10.TabIndex = 2;
            this.label10.Text = "（英文）";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCityCn
            // 
            this.txtCityCn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCityCn.Location = new System.Drawing.Point(64, 24);
            this.txtCityCn.Name = "txtCityCn";
            this.txtCityCn.TabIndex = 1;
            this.txtCityCn.Text = "";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 23);
            this.label9.TabIndex = 0;
            this.label9.Text = "（中文）";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.txtAddressEn);
            this.groupBox7.Controls.Add(this.txtAddressCn);
            this.groupBox7.Controls.Add(this.label12);
            this.groupBox7.Controls.Add(this.label11);
            this.groupBox7.Location = new System.Drawing.Point(232, 352);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(416, 88);
            this.groupBox7.TabIndex = 6;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "地址";
            // 
            // txtAddressEn
            // 
            this.txtAddressEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAddressEn.Location = new System.Drawing.Point(64, 56);
            this.txtAddressEn.Name = "txtAddressEn";
            this.txtAddressEn.Size = new System.Drawing.Size(336, 21);
            this.txtAddressEn.TabIndex = 3;
            this.txtAddressEn.Text = "";
            // 
            // txtAddressCn
            // 
            this.txtAddressCn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAddressCn.Location = new System.Drawing.Point(64, 24);
            this.txtAddressCn.Name = "txtAddressCn";
            this.txtAddressCn.Size = new System.Drawing.Size(336, 21);
            this.txtAddressCn.TabIndex = 2;
            this.txtAddressCn.Text = "";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 56);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 23);
            this.label12.TabIndex = 1;
            this.label12.Text = "（英文）";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 23);
            this.label11.TabIndex = 0;
            this.label11.Text = "（中文）";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label20);
            this.groupBox8.Controls.Add(this.txtEmail);
            this.groupBox8.Controls.Add(this.label16);
            this.groupBox8.Controls.Add(this.txtFax);
            this.groupBox8.Controls.Add(this.label15);
            this.groupBox8.Controls.Add(this.txtTelePhone);
            this.groupBox8.Controls.Add(this.label14);
            this.groupBox8.Controls.Add(this.txtPostCode);
            this.groupBox8.Controls.Add(this.label13);
            this.groupBox8.Location = new System.Drawing.Point(8, 336);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(216, 200);
            this.groupBox8.TabIndex = 7;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "其他信息";
            // 
            // txtEmail
            // 
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEmail.Location = new System.Drawing.Point(8, 168);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(192, 21);
            this.txtEmail.TabIndex = 7;
            this.txtEmail.Text = "";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 144);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 23);
            this.label16.TabIndex = 6;
            this.label16.Text = "电子邮件：";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFax
            // 
            this.txtFax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFax.Location = new System.Drawing.Point(64, 88);
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(136, 21);
            this.txtFax.TabIndex = 5;
            this.txtFax.Text = "";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 88);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(48, 23);
            this.label15.TabIndex = 4;
            this.label15.Text = "传真：";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTelePhone
            // 
            this.txtTelePhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTelePhone.Location = new System.Drawing.Point(64, 56);
            this.txtTelePhone.Name = "txtTelePhone";
            this.txtTelePhone.Size = new System.Drawing.Size(136, 21);
            this.txtTelePhone.TabIndex = 3;
            this.txtTelePhone.Text = "";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 56);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 23);
            this.label14.TabIndex = 2;
            this.label14.Text = "电话：";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPostCode
            // 
            this.txtPostCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPostCode.Location = new System.Drawing.Point(64, 24);
            this.txtPostCode.Name = "txtPostCode";
            this.txtPostCode.Size = new System.Drawing.Size(136, 21);
            this.txtPostCode.TabIndex = 1;
            this.txtPostCode.Text = "";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 24);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 23);
            this.label13.TabIndex = 0;
            this.label13.Text = "邮编：";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkAgreement
            // 
            this.chkAgreement.ForeColor = System.Drawing.Color.Blue;
            this.chkAgreement.Location = new System.Drawing.Point(240, 504);
            this.chkAgreement.Name = "chkAgreement";
            this.chkAgreement.Size = new System.Drawing.Size(152, 24);
            this.chkAgreement.TabIndex = 8;
            this.chkAgreement.Text = "同意国际域名注册协议";
            // 
            // btnViewAgreement
            // 
            this.btnViewAgreement.Location = new System.Drawing.Point(384, 504);
            this.btnViewAgreement.Name = "btnViewAgreement";
            this.btnViewAgreement.Size = new System.Drawing.Size(64, 23);
            this.btnViewAgreement.TabIndex = 9;
            this.btnViewAgreement.Text = "查看协议";
            this.btnViewAgreement.Click += new System.EventHandler(this.btnViewAgreement_Click);
            // 
            // btnReg
            // 
            this.btnReg.Location = new System.Drawing.Point(456, 504);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(192, 23);
            this.btnReg.TabIndex = 10;
            this.btnReg.Text = "注册域名！";
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // menuDomainInfo
            // 
            this.menuDomainInfo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem7,
            this.menuItem4});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuItem3});
            this.menuItem1.Text = "域名注册信息";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 0;
            this.menuItem2.Text = "另存为文本文件";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "从文本文件读取";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 1;
            this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem8});
            this.menuItem7.Text = "设置";
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 0;
            this.menuItem8.Text = "域名定时注册设置";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem5,
            this.menuItem6});
            this.menuItem4.Text = "帮助";
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 0;
            this.menuItem5.Text = "域名注册信息填写规则";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 1;
            this.menuItem6.Text = "关于此软件";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // openTxtDlg
            // 
            this.openTxtDlg.Filter = "文本文件(*.txt)|*.txt";
            this.openTxtDlg.Title = "打开域名注册信息文件";
            // 
            // saveTxtDlg
            // 
            this.saveTxtDlg.Filter = "文本文件(*.txt)|*.txt";
            this.saveTxtDlg.Title = "保存域名注册信息";
            // 
            // label18
            // 
            this.label18.ForeColor = System.Drawing.Color.Blue;
            this.label18.Location = new System.Drawing.Point(16, 120);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(184, 32);
            this.label18.TabIndex = 11;
            this.label18.Text = "管理密码由6-20位字母数字和下划线组成";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.ForeColor = System.Drawing.Color.Blue;
            this.label19.Location = new System.Drawing.Point(16, 88);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(384, 16);
            this.label19.TabIndex = 4;
            this.label19.Text = "英文名字中间必须有也只能有一个空格，cn域名请写公司名称。";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label20
            // 
            this.label20.ForeColor = System.Drawing.Color.Blue;
            this.label20.Location = new System.Drawing.Point(16, 120);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(184, 16);
            this.label20.TabIndex = 8;
            this.label20.Text = "电话和传真格式为02112345678。";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DomainReg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(658, 547);
            this.Controls.Add(this.btnReg);
            this.Controls.Add(this.btnViewAgreement);
            this.Controls.Add(this.chkAgreement);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.menuDomainInfo;
            this.Name = "DomainReg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "域名注册表单";
            this.Load += new System.EventHandler(this.DomainReg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		/// <summary>
		/// This property is write-only, so the caller must set it before the price lookup or
		/// registration reads the box. The settings form also receives this value from
		/// menuItem8_Click.
		/// </summary>
		public string DomainName{
			set {
				this.txtDomainName.Text = value;
			}
		}
		/// <summary>
		/// Moving the selection from -1 to 0 raises SelectedIndexChanged, so the first price lookup
		/// starts as soon as the form loads.
		/// </summary>
		private void DomainReg_Load(object sender, System.EventArgs e)
		{
			this.comboRegYears.SelectedIndex = 0;
		}

		/// <summary>
		/// Each click opens a new, non-modal agreement window.
		/// </summary>
		private void btnViewAgreement_Click(object sender, System.EventArgs e)
		{
			Agreement frmAgreement = new Agreement();
			frmAgreement.Show();
		}

		/// <summary>
		/// The label is changed to a waiting message here, on the UI thread, before the worker
		/// thread starts. Each change of selection starts its own thread.
		/// </summary>
		private void comboRegYears_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.lblShowPrice.Text = "正在获取价格...";
			Thread thGetDmePrice = new Thread(new ThreadStart(getDmePrc));
			thGetDmePrice.Start();
		}

		/// <summary>
		/// Runs on a worker thread. Invoke blocks until the UI thread has read the domain and year
		/// count into dmeContent, so the request below always sees the finished body. The reply is
		/// trimmed before use. If it starts with "ERR", a failure message is shown. Otherwise the
		/// trimmed text plus the yuan sign is shown, so a reply of " 55\r\n" becomes "55元".
		/// </summary>
		private void getDmePrc()
		{
			string sResponse = "";
			Regex regexErrorInfo = new Regex("^ERR");
			string dmeUrl = "http://www.registrar.example/dmeregsvc/getprc.asp";
			string dmeContent = "";
			//表单的控件只在界面线程上读写
			this.Invoke(new MethodInvoker(delegate
			{
				dmeContent = "d_dme=" + this.txtDomainName.Text + "&years=" + this.comboRegYears.SelectedItem.ToString();
			}));
			HTTPReq req = new HTTPReq(dmeUrl);
			sResponse = req.fetchHttpContent("GB2312", dmeContent);
			// BeginInvoke needs a window handle. If the form has no handle, the price result is
			// simply dropped.
			if (this.IsHandleCreated)
				this.BeginInvoke(new MethodInvoker(delegate
				{
					if (regexErrorInfo.IsMatch(sResponse.Trim()))
						this.lblShowPrice.Text = "无法获取价格！";
					else
						this.lblShowPrice.Text = sResponse.Trim() + "元";
				}));
		}

		private void sendRegistration()
		{
			// The phone and fax strings start with the country prefix, and the typed digits are
			// appended below. For example, 02112345678 becomes "+86.02112345678" before encoding.
			string userTelephone = "+86.";
			string userFax =  "+86.";
			string sResponse = "";
			string queryString = "";
			Regex regexErrorInfo = new Regex("^ERR");
			// A reply starting with "10000" counts as success, and one starting with "ERR" counts
			// as failure. Any other reply is shown to the user as raw text.
			Regex regexSucceedInfo = new Regex("^10000");
			Encoding encGB2312 = Encoding.GetEncoding("GB2312");
            
			string url = "https://www.registrar.example/dmeregsvc/dmeregsvc.asp";
			//表单的控件只在界面线程上读写；各项按 GB2312 编码
			this.Invoke(new MethodInvoker(delegate
			{
				string userProv = this.comboProvince.SelectedItem.ToString();
				// Each province item has the form "北京 | Beijing". Splitting on '|' gives "北京 " and
				// " Beijing", and the two trimmed halves are sent as u_prv_cn and u_prv_en.
				// checkValue has already made sure an item is selected.
				string[] userProvs = userProv.Split('|');
				queryString = "UserName=" + HttpUtility.UrlEncode(this.txtUserName.Text, encGB2312);
				queryString += "&UserPwd=" + HttpUtility.UrlEncode(this.txtUserPwd.Text, encGB2312);
				queryString += "&d_dme=" + HttpUtility.UrlEncode(this.txtDomainName.Text, encGB2312);
				// The year count is sent unencoded, because the combo holds only the digits 1 to
				// 5.
				queryString += "&years=" + this.comboRegYears.SelectedItem.ToString();
				queryString += "&d_pss=" + HttpUtility.UrlEncode(this.txtMgmtPwd.Text, encGB2312);
				queryString += "&u_copnme_cn=" + HttpUtility.UrlEncode(this.txtOwnerCn.Text, encGB2312);
				queryString += "&u_copnme_en=" + HttpUtility.UrlEncode(this.txtOwnerEn.Text, encGB2312);
				queryString += "&u_surnme_cn=" + HttpUtility.UrlEncode(this.txtFamilyNameCn.Text, encGB2312);
				queryString += "&u_surnme=" + HttpUtility.UrlEncode(this.txtFamilyNameEn.Text, encGB2312);
				queryString += "&u_nomin_cn=" + HttpUtility.UrlEncode(this.txtFirstNameCn.Text, encGB2312);
				queryString += "&u_nomin=" + HttpUtility.UrlEncode(this.txtFirstNameEn.Text, encGB2312);
				queryString += "&u_prv_cn=" + HttpUtility.UrlEncode(userProvs[0].Trim(), encGB2312);
				queryString += "&u_prv_en=" + HttpUtility.UrlEncode(userProvs[1].Trim(), encGB2312);
				queryString += "&u_cty_cn=" + HttpUtility.UrlEncode(this.txtCityCn.Text, encGB2312);
				queryString += "&u_cty_en=" + HttpUtility.UrlEncode(this.txtCityEn.Text, encGB2312);
				queryString += "&u_adr_cn=" + HttpUtility.UrlEncode(this.txtAddressCn.Text, encGB2312);
				queryString += "&u_adr_en=" + HttpUtility.UrlEncode(this.txtAddressEn.Text, encGB2312);
				queryString += "&u_cde=" + HttpUtility.UrlEncode(this.txtPostCode.Text, encGB2312);
				userTelephone += this.txtTelePhone.Text;
				queryString += "&u_tel=" + HttpUtility.UrlEncode(userTelephone, encGB2312); //+使用%2B转换
				userFax += this.txtFax.Text;
				queryString += "&u_fax=" + HttpUtility.UrlEncode(userFax, encGB2312);
				queryString += "&u_eml=" + HttpUtility.UrlEncode(this.txtEmail.Text, encGB2312);
			}));
			HTTPReq req = new HTTPReq(url);
			sResponse = req.fetchHttpContent("GB2312", queryString);
			// A failure reply that is exactly "ERR_LOG" gets a login-failure message, and any
			// other "ERR" reply gets a generic one. In both failure cases, and for an unrecognised
			// reply, the button is re-enabled so the user can retry. On success the button stays
			// disabled and is relabelled, so the same registration cannot be sent again from this
			// form.
			MethodInvoker showResult = delegate
			{
				if (regexErrorInfo.IsMatch(sResponse.Trim()))
				{
					string errorMessage = "注册过程中出现未知错误!";
					if (sResponse.Trim().Equals("ERR_LOG"))
					{
						errorMessage = "用户登陆失败！";
					}
					MessageBox.Show(errorMessage);
					this.btnReg.Text = "注册域名！";
					this.btnReg.Enabled = true;
				}
				else if (regexSucceedInfo.IsMatch(sResponse.Trim()))
				{
					MessageBox.Show("注册成功！");
					this.btnReg.Text = "注册完成！";
				}
				else
				{
					MessageBox.Show(sResponse);
					this.btnReg.Text = "注册域名！";
					this.btnReg.Enabled = true;
				}
			};
			//表单已关闭时仍在这里告诉用户结果
			if (this.IsHandleCreated)
				this.BeginInvoke(showResult);
			else
				showResult();
		}

		/// <summary>
		/// RestoreDirectory puts the process's current directory back after the dialog closes. A
		/// cancelled dialog or a blank file name writes nothing.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			saveTxtDlg.RestoreDirectory = true;
			if (saveTxtDlg.ShowDialog() == DialogResult.OK && !saveTxtDlg.FileName.Trim().Equals(""))
			{
				writeRegInfo(saveTxtDlg.FileName);
			}
		}

		/// <summary>
		/// This mirrors the save handler. Only a confirmed, non-blank file name is passed to
		/// loadRegInfo.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			openTxtDlg.RestoreDirectory = true;
			if (openTxtDlg.ShowDialog() == DialogResult.OK && !openTxtDlg.FileName.Trim().Equals(""))
			{
				loadRegInfo(openTxtDlg.FileName);
			}
		}

		/// <summary>
		/// The button is disabled before the thread starts, so a second click cannot start a second
		/// send while the first one is still running. sendRegistration re-enables it on failure.
		/// </summary>
		private void btnReg_Click(object sender, System.EventArgs e)
		{
			if (checkValue() == true)
			{
				this.btnReg.Enabled = false;
				this.btnReg.Text = "正在发送注册数据";
				Thread thDmeReg = new Thread(new ThreadStart(sendRegistration));
				thDmeReg.Start();
			}
		}

		/// <summary>
		/// Checks run in a fixed order: agreement, then required fields, then password match, then
		/// per-field format. The first failing rule shows its message and returns false, so the
		/// user sees only one problem at a time. Only a full pass returns true.
		/// </summary>
		private bool checkValue()
		{
			// This matches an empty string or one made only of whitespace, so a field holding only
			// spaces counts as unfilled.
			Regex regexEmpty = new Regex(@"^\s*$");
			Regex regexZh = new Regex(@"[\u4e00-\u9fa5]");
			// This passes when a whitespace character sits between two word characters somewhere
			// in the text. "Acme Ltd" passes, while "Acme" or "Acme " fails.
			Regex regexEnBlank = new Regex(@"\b\s\b");
			// These patterns are anchored to the whole text. Phone and fax need ten or more digits
			// and nothing else, so "02112345678" passes but "021-12345678" fails. A postcode needs
			// exactly six digits.
			Regex regexTelFax = new Regex(@"^[0-9]{10,}$");
			Regex regexPost = new Regex(@"^[0-9]{6}$");
			// This pattern is not anchored, so it succeeds if an address-like run appears anywhere
			// in the text.
			Regex regexMail = new Regex(@"\b[A-Za-z0-9._%-]+@(?:[A-Za-z0-9-]+\.)+[A-Za-z]{2,4}\b");
			if (!this.chkAgreement.Checked)
			{
				MessageBox.Show("请确认同意域名注册协议！");
				return false;
			}
			else if(regexEmpty.IsMatch(this.txtMgmtPwd.Text) || regexEmpty.IsMatch(this.txtReMgmtPwd.Text))
			{
				MessageBox.Show("请填写管理密码！");
				return false;
			}
			else if(regexEmpty.IsMatch(this.txtOwnerCn.Text) || regexEmpty.IsMatch(this.txtOwnerEn.Text))
			{
				MessageBox.Show("请填写域名所有者！");
				return false;
			}
			else if(regexEmpty.IsMatch(this.txtFamilyNameCn.Text) || regexEmpty.IsMatch(this.txtFamilyNameEn.Text) || 
				regexEmpty.IsMatch(this.txtFirstNameCn.Text) || regexEmpty.IsMatch(this.txtFirstNameEn.Text))
			{
				MessageBox.Show("请填写姓名！");
				return false;
			}
			else if(this.comboProvince.SelectedItem == null || regexEmpty.IsMatch(this.comboProvince.SelectedItem.ToString()))
			{
				MessageBox.Show("请选择省份！");
				return false;
			}
			else if(regexEmpty.IsMatch(this.txtCityCn.Text) || regexEmpty.IsMatch(this.txtCityEn.Text))
			{
				MessageBox.Show("请填写城市！");
				return false;
			}
			else if(regexEmpty.IsMatch(this.txtAddressCn.Text) || regexEmpty.IsMatch(this.txtAddressEn.Text))
			{
				MessageBox.Show("请填写地址！");
				return false;
			}
			else if(regexEmpty.IsMatch(this.txtPostCode.Text))
			{
				MessageBox.Show("请填写邮编！");
				return false;
			}
			else if(regexEmpty.IsMatch(this.txtTelePhone.Text))
			{
				MessageBox.Show("请填写电话！");
				return false;
			}
			else if(regexEmpty.IsMatch(this.txtFax.Text))
			{
				MessageBox.Show("请填写传真！");
				return false;
			}
			else if(regexEmpty.IsMatch(this.txtEmail.Text))
			{
				MessageBox.Show("请填写电子邮件！");
				return false;
			}
			else if(! this.txtMgmtPwd.Text.Equals(this.txtReMgmtPwd.Text))
			{
				MessageBox.Show("管理密码不匹配！");
				return false;
			}
			else if(! regexZh.IsMatch(this.txtOwnerCn.Text))
			{
				MessageBox.Show("域名所有者（中文）必需含有中文字符！");
				return false;
			}
			else if(regexZh.IsMatch(this.txtOwnerEn.Text))
			{
				MessageBox.Show("域名所有者（英文）不能包含中文字符！");
				return false;
			}
			else if(! regexEnBlank.IsMatch(this.txtOwnerEn.Text))
			{
				MessageBox.Show("域名所有者（英文）应该含有一个空格！");
				return false;
			}
			else if(! regexZh.IsMatch(this.txtFamilyNameCn.Text) || ! regexZh.IsMatch(this.txtFirstNameCn.Text) )
			{
				MessageBox.Show("中文姓名中必须包含中文字符！");
				return false;
			}
			else if(regexZh.IsMatch(this.txtFamilyNameEn.Text) || regexZh.IsMatch(this.txtFirstNameEn.Text))
			{
				MessageBox.Show("英文姓名中不能包含中文字符！");
				return false;
			}
			else if(! regexZh.IsMatch(this.txtCityCn.Text))
			{
				MessageBox.Show("城市（中文）必需含有中文字符！");
				return false;
			}
			else if(regexZh.IsMatch(this.txtCityEn.Text))
			{
				MessageBox.Show("城市（英文）不能包含中文字符！");
				return false;
			}
			else if(! regexZh.IsMatch(this.txtAddressCn.Text))
			{
				MessageBox.Show("地址（中文）必需含有中文字符！");
				return false;
			}
			else if(regexZh.IsMatch(this.txtAddressEn.Text))
			{
				MessageBox.Show("地址（英文）不能包含中文字符！");
				return false;
			}
			else if(! regexPost.IsMatch(this.txtPostCode.Text))
			{
				MessageBox.Show("邮编格式不正确！");
				return false;
			}
			else if(! regexTelFax.IsMatch(this.txtTelePhone.Text) || ! regexTelFax.IsMatch(this.txtFax.Text))
			{
				MessageBox.Show("电话或传真格式不正确！");
				return false;
			}
			else if(! regexMail.IsMatch(this.txtEmail.Text))
			{
				MessageBox.Show("邮件格式不正确！");
				return false;
			}
			else return true;
		}

		/// <summary>
		/// Writes a "[DomainRegInfo]" header and then one key=value line per field, using the same
		/// key names as the registration request. The login, passwords, domain and year count are
		/// not written. File.CreateText replaces any existing file.
		/// </summary>
		private void writeRegInfo(string sFileName)
		{
			StreamWriter swText = File.CreateText(sFileName);
			swText.WriteLine("[DomainRegInfo]");
			swText.WriteLine("u_copnme_cn=" + this.txtOwnerCn.Text);
			swText.WriteLine("u_copnme_en=" + this.txtOwnerEn.Text);
			swText.WriteLine("u_surnme_cn=" + this.txtFamilyNameCn.Text);
			swText.WriteLine("u_surnme=" + this.txtFamilyNameEn.Text);
			swText.WriteLine("u_nomin_cn=" + this.txtFirstNameCn.Text);
			swText.WriteLine("u_nomin=" + this.txtFirstNameEn.Text);
			// The province is stored both as its index and as its text. loadRegInfo reads back
			// only the index, which is -1 when nothing is selected.
			swText.WriteLine("u_prv=" + this.comboProvince.SelectedIndex.ToString());
			swText.WriteLine("u_prv_txt=" + (this.comboProvince.SelectedItem == null ? "" : this.comboProvince.SelectedItem.ToString()));
			swText.WriteLine("u_cty_cn=" + this.txtCityCn.Text);
			swText.WriteLine("u_cty_en=" + this.txtCityEn.Text);
			swText.WriteLine("u_adr_cn=" + this.txtAddressCn.Text);
			swText.WriteLine("u_adr_en=" + this.txtAddressEn.Text);
			swText.WriteLine("u_cde=" + this.txtPostCode.Text);
			swText.WriteLine("u_tel=" + this.txtTelePhone.Text);
			swText.WriteLine("u_fax=" + this.txtFax.Text);
			swText.WriteLine("u_eml=" + this.txtEmail.Text);
			swText.Close();
		}

		/// <summary>
		/// Reads the whole file, then requires the first line to equal the header exactly. If it
		/// does not, a message is shown and no field is changed.
		/// </summary>
		private void loadRegInfo(string sFileName)
		{
			string line = "";
			string firstLine = "";
			string[] lineSplit;
			Hashtable htSetInfo = new Hashtable();
			TextReader srText = new StringReader(File.ReadAllText(sFileName));
			firstLine=srText.ReadLine();
			if ("[DomainRegInfo]".Equals(firstLine))
			{
				while ((line = srText.ReadLine()) != null)
				{
					if (!line.Trim().Equals("")) 
					{
						// The line is split only at the first '=', so values may contain '='. For
						// example, "u_adr_en=Room 1=A" stores "Room 1=A". A line with no '='
						// stores an empty value, and a repeated key keeps its last value.
						lineSplit = line.Split(new char[] {'='}, 2);
						htSetInfo[lineSplit[0]] = lineSplit.Length > 1 ? lineSplit[1] : "";
					}
				}
				// Every key written by writeRegInfo must be present, since each one is read with
				// ToString on the table lookup. Values are trimmed before they are placed in the
				// boxes.
				this.txtOwnerCn.Text = htSetInfo["u_copnme_cn"].ToString().Trim();
				this.txtOwnerEn.Text = htSetInfo["u_copnme_en"].ToString().Trim();
				this.txtFamilyNameCn.Text = htSetInfo["u_surnme_cn"].ToString().Trim();
				this.txtFamilyNameEn.Text = htSetInfo["u_surnme"].ToString().Trim();
				this.txtFirstNameCn.Text = htSetInfo["u_nomin_cn"].ToString().Trim();
				this.txtFirstNameEn.Text = htSetInfo["u_nomin"].ToString().Trim();
				// The stored index goes straight to the combo. A value of -1 clears the selection,
				// and ComboBox rejects anything below -1 or past the last item.
				this.comboProvince.SelectedIndex = Convert.ToInt32(htSetInfo["u_prv"].ToString().Trim());
				this.txtCityCn.Text = htSetInfo["u_cty_cn"].ToString().Trim();
				this.txtCityEn.Text = htSetInfo["u_cty_en"].ToString().Trim();
				this.txtAddressCn.Text = htSetInfo["u_adr_cn"].ToString().Trim();
				this.txtAddressEn.Text = htSetInfo["u_adr_en"].ToString().Trim();
				this.txtPostCode.Text = htSetInfo["u_cde"].ToString().Trim();
				this.txtTelePhone.Text = htSetInfo["u_tel"].ToString().Trim();
				this.txtFax.Text = htSetInfo["u_fax"].ToString().Trim();
				this.txtEmail.Text = htSetInfo["u_eml"].ToString().Trim();
			}
			else
			{
				MessageBox.Show("信息文件有误！");
			}
			srText.Close();
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			About frmAbout = new About();
			frmAbout.Show();
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			InfoReg frmInfoReg = new InfoReg();
			frmInfoReg.Show();
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the account sign-up page in the system's default handler for the address.
			Process.Start("http://www.registrar.example/members/usr_reg.asp");
		}

		/// <summary>
		/// The settings form gets a copy of the current domain name. Changes made there do not flow
		/// back into this form.
		/// </summary>
		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			ConfigTimer frmConfigTimer = new ConfigTimer();
			frmConfigTimer.DomainName = this.txtDomainName.Text;
			frmConfigTimer.Show();
		}
	}
}
