/*
 * Collects registrant details in paired Chinese and English text boxes plus a province list. It
 * saves or loads them as a text file that starts with "[DomainRegInfo]" and holds one key=value
 * line per field. astrKeys and atxtInfo are parallel arrays, so index i links a file key to its
 * text box, and both save and load walk them together. The province is stored apart from them, as
 * its list index and its display text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections;

namespace GarreVik
{
	/// <summary>
	/// 填写注册信息，保存为定时注册和域名注册表单读取的文本文件。
	/// </summary>
	public class RegInfoForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtOwnerCn;
		private System.Windows.Forms.TextBox txtOwnerEn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtFamilyNameCn;
		private System.Windows.Forms.TextBox txtFamilyNameEn;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtFirstNameCn;
		private System.Windows.Forms.TextBox txtFirstNameEn;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboProvince;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtCityCn;
		private System.Windows.Forms.TextBox txtCityEn;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtAddressCn;
		private System.Windows.Forms.TextBox txtAddressEn;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtPostCode;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtTelePhone;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtFax;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Button btnLoad;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.OpenFileDialog openTxtDlg;
		private System.Windows.Forms.SaveFileDialog saveTxtDlg;
		//文件中的键，与 atxtInfo 的文本框一一对应
		private string[] astrKeys = {"u_copnme_cn", "u_copnme_en", "u_surnme_cn", "u_surnme", "u_nomin_cn", "u_nomin",
			"u_cty_cn", "u_cty_en", "u_adr_cn", "u_adr_en", "u_cde", "u_tel", "u_fax", "u_eml"};
		/// <summary>
		/// Holds the text boxes in the same order as astrKeys. It is filled in the constructor
		/// after InitializeComponent has created the boxes, so a new field must be added to both
		/// arrays at the same position.
		/// </summary>
		private System.Windows.Forms.TextBox[] atxtInfo;

		public RegInfoForm()
		{
			InitializeComponent();
			atxtInfo = new System.Windows.Forms.TextBox[] {txtOwnerCn, txtOwnerEn, txtFamilyNameCn, txtFamilyNameEn, txtFirstNameCn, txtFirstNameEn,
				txtCityCn, txtCityEn, txtAddressCn, txtAddressEn, txtPostCode, txtTelePhone, txtFax, txtEmail};
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtOwnerCn = new System.Windows.Forms.TextBox();
			this.txtOwnerEn = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtFamilyNameCn = new System.Windows.Forms.TextBox();
			this.txtFamilyNameEn = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtFirstNameCn = new System.Windows.Forms.TextBox();
			this.txtFirstNameEn = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.comboProvince = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtCityCn = new System.Windows.Forms.TextBox();
			this.txtCityEn = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtAddressCn = new System.Windows.Forms.TextBox();
			this.txtAddressEn = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtPostCode = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtTelePhone = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtFax = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.btnLoad = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.openTxtDlg = new System.Windows.Forms.OpenFileDialog();
			this.saveTxtDlg = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(88, 8);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(160, 21);
			this.label11.TabIndex = 1;
			this.label11.Text = "（中文）";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(256, 8);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(160, 21);
			this.label12.TabIndex = 2;
			this.label12.Text = "（英文）";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 21);
			this.label1.TabIndex = 3;
			this.label1.Text = "域名所有者：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtOwnerCn
			// 
			this.txtOwnerCn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOwnerCn.Location = new System.Drawing.Point(88, 32);
			this.txtOwnerCn.Name = "txtOwnerCn";
			this.txtOwnerCn.Size = new System.Drawing.Size(160, 21);
			this.txtOwnerCn.TabIndex = 4;
			this.txtOwnerCn.Text = "";
			// 
			// txtOwnerEn
			// 
			this.txtOwnerEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOwnerEn.Location = new System.Drawing.Point(256, 32);
			this.txtOwnerEn.Name = "txtOwnerEn";
			this.txtOwnerEn.Size = new System.Drawing.Size(160, 21);
			this.txtOwnerEn.TabIndex = 5;
			this.txtOwnerEn.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 21);
			this.label2.TabIndex = 6;
			this.label2.Text = "姓：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtFamilyNameCn
			// 
			this.txtFamilyNameCn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFamilyNameCn.Location = new System.Drawing.Point(88, 60);
			this.txtFamilyNameCn.Name = "txtFamilyNameCn";
			this.txtFamilyNameCn.Size = new System.Drawing.Size(160, 21);
			this.txtFamilyNameCn.TabIndex = 7;
			this.txtFamilyNameCn.Text = "";
			// 
			// txtFamilyNameEn
			// 
			this.txtFamilyNameEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFamilyNameEn.Location = new System.Drawing.Point(256, 60);
			this.txtFamilyNameEn.Name = "txtFamilyNameEn";
			this.txtFamilyNameEn.Size = new System.Drawing.Size(160, 21);
			this.txtFamilyNameEn.TabIndex = 8;
			this.txtFamilyNameEn.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 21);
			this.label3.TabIndex = 9;
			this.label3.Text = "名：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtFirstNameCn
			// 
			this.txtFirstNameCn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFirstNameCn.Location = new System.Drawing.Point(88, 88);
			this.txtFirstNameCn.Name = "txtFirstNameCn";
			this.txtFirstNameCn.Size = new System.Drawing.Size(160, 21);
			this.txtFirstNameCn.TabIndex = 10;
			this.txtFirstNameCn.Text = "";
			// 
			// txtFirstNameEn
			// 
			this.txtFirstNameEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFirstNameEn.Location = new System.Drawing.Point(256, 88);
			this.txtFirstNameEn.Name = "txtFirstNameEn";
			this.txtFirstNameEn.Size = new System.Drawing.Size(160, 21);
			this.txtFirstNameEn.TabIndex = 11;
			this.txtFirstNameEn.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 116);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 21);
			this.label4.TabIndex = 12;
			this.label4.Text = "省份：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.comboProvince.Location = new System.Drawing.Point(88, 116);
			this.comboProvince.Name = "comboProvince";
			this.comboProvince.Size = new System.Drawing.Size(200, 20);
			this.comboProvince.TabIndex = 13;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 21);
			this.label5.TabIndex = 14;
			this.label5.Text = "城市：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtCityCn
			// 
			this.txtCityCn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCityCn.Location = new System.Drawing.Point(88, 144);
			this.txtCityCn.Name = "txtCityCn";
			this.txtCityCn.Size = new System.Drawing.Size(160, 21);
			this.txtCityCn.TabIndex = 15;
			this.txtCityCn.Text = "";
			// 
			// txtCityEn
			// 
			this.txtCityEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCityEn.Location = new System.Drawing.Point(256, 144);
			this.txtCityEn.Name = "txtCityEn";
			this.txtCityEn.Size = new System.Drawing.Size(160, 21);
			this.txtCityEn.TabIndex = 16;
			this.txtCityEn.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 172);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 21);
			this.label6.TabIndex = 17;
			this.label6.Text = "地址：";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtAddressCn
			// 
			this.txtAddressCn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtAddressCn.Location = new System.Drawing.Point(88, 172);
			this.txtAddressCn.Name = "txtAddressCn";
			this.txtAddressCn.Size = new System.Drawing.Size(160, 21);
			this.txtAddressCn.TabIndex = 18;
			this.txtAddressCn.Text = "";
			// 
			// txtAddressEn
			// 
			this.txtAddressEn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtAddressEn.Location = new System.Drawing.Point(256, 172);
			this.txtAddressEn.Name = "txtAddressEn";
			this.txtAddressEn.Size = new System.Drawing.Size(160, 21);
			this.txtAddressEn.TabIndex = 19;
			this.txtAddressEn.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 200);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 21);
			this.label7.TabIndex = 20;
			this.label7.Text = "邮编：";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPostCode
			// 
			this.txtPostCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPostCode.Location = new System.Drawing.Point(88, 200);
			this.txtPostCode.Name = "txtPostCode";
			this.txtPostCode.Size = new System.Drawing.Size(200, 21);
			this.txtPostCode.TabIndex = 21;
			this.txtPostCode.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 228);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 21);
			this.label8.TabIndex = 22;
			this.label8.Text = "电话：";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtTelePhone
			// 
			this.txtTelePhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtTelePhone.Location = new System.Drawing.Point(88, 228);
			this.txtTelePhone.Name = "txtTelePhone";
			this.txtTelePhone.Size = new System.Drawing.Size(200, 21);
			this.txtTelePhone.TabIndex = 23;
			this.txtTelePhone.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 256);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 21);
			this.label9.TabIndex = 24;
			this.label9.Text = "传真：";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtFax
			// 
			this.txtFax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFax.Location = new System.Drawing.Point(88, 256);
			this.txtFax.Name = "txtFax";
			this.txtFax.Size = new System.Drawing.Size(200, 21);
			this.txtFax.TabIndex = 25;
			this.txtFax.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 284);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(80, 21);
			this.label10.TabIndex = 26;
			this.label10.Text = "电子邮件：";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtEmail
			// 
			this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEmail.Location = new System.Drawing.Point(88, 284);
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(200, 21);
			this.txtEmail.TabIndex = 27;
			this.txtEmail.Text = "";
			// 
			// label13
			// 
			this.label13.ForeColor = System.Drawing.Color.Blue;
			this.label13.Location = new System.Drawing.Point(88, 312);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(200, 21);
			this.label13.TabIndex = 28;
			this.label13.Text = "电话和传真格式为02112345678。";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnLoad
			// 
			this.btnLoad.Location = new System.Drawing.Point(264, 344);
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.TabIndex = 29;
			this.btnLoad.Text = "读取";
			this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(344, 344);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 30;
			this.btnSave.Text = "保存";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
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
			// RegInfoForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(434, 375);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnLoad);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.txtFax);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.txtTelePhone);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.txtPostCode);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.txtAddressEn);
			this.Controls.Add(this.txtAddressCn);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtCityEn);
			this.Controls.Add(this.txtCityCn);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.comboProvince);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtFirstNameEn);
			this.Controls.Add(this.txtFirstNameCn);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtFamilyNameEn);
			this.Controls.Add(this.txtFamilyNameCn);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtOwnerEn);
			this.Controls.Add(this.txtOwnerCn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label11);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "RegInfoForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "填写注册信息";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			saveTxtDlg.RestoreDirectory = true;
			if (saveTxtDlg.ShowDialog() == DialogResult.OK && !saveTxtDlg.FileName.Trim().Equals(""))
			{
				//格式与 DomainReg.writeRegInfo 相同
				StreamWriter swText = File.CreateText(saveTxtDlg.FileName);
				swText.WriteLine("[DomainRegInfo]");
				for (int i = 0; i < astrKeys.Length; i++)
				{
					// The two province lines are written just before the Chinese city line. With
					// nothing selected the index is written as -1 and the text is empty.
					if (astrKeys[i].Equals("u_cty_cn"))
					{
						swText.WriteLine("u_prv=" + this.comboProvince.SelectedIndex.ToString());
						swText.WriteLine("u_prv_txt=" + (this.comboProvince.SelectedItem == null ? "" : this.comboProvince.SelectedItem.ToString()));
					}
					swText.WriteLine(astrKeys[i] + "=" + atxtInfo[i].Text);
				}
				swText.Close();
			}
		}

		private void btnLoad_Click(object sender, System.EventArgs e)
		{
			openTxtDlg.RestoreDirectory = true;
			if (openTxtDlg.ShowDialog() == DialogResult.OK && !openTxtDlg.FileName.Trim().Equals(""))
			{
				string line = "";
				Hashtable htSetInfo = new Hashtable();
				TextReader srText = new StringReader(File.ReadAllText(openTxtDlg.FileName));
				if ("[DomainRegInfo]".Equals(srText.ReadLine()))
				{
					while ((line = srText.ReadLine()) != null)
					{
						// Splitting into at most two parts keeps any '=' inside a value, so
						// "u_eml=a=b" gives the value "a=b". Lines without '=' are ignored, and a
						// repeated key keeps its last value.
						string[] lineSplit = line.Split(new char[] {'='}, 2);
						if (lineSplit.Length > 1)
						{
							htSetInfo[lineSplit[0]] = lineSplit[1].Trim();
						}
					}
					for (int i = 0; i < astrKeys.Length; i++)
					{
						// A key missing from the file clears its box instead of leaving earlier
						// text.
						atxtInfo[i].Text = htSetInfo[astrKeys[i]] == null ? "" : htSetInfo[astrKeys[i]].ToString();
					}
					// Convert.ToInt32 turns a missing u_prv into 0, which selects the first
					// province. A non-numeric value throws, and so does an index outside -1 to 33
					// for the 34 listed provinces.
					this.comboProvince.SelectedIndex = Convert.ToInt32(htSetInfo["u_prv"]);
				}
				else
				{
					MessageBox.Show("信息文件有误！");
				}
				srText.Close();
			}
		}
	}
}
