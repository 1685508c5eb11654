/*
 * Lets the user keep a list of domain suffixes, each with a checked flag, and stores it in the
 * file whose path is set through ExtConf. The path must be set before the form is shown, because
 * the Load handler reads the file then. Saving writes a "[DomainExtConf]" header, then one
 * "suffix,flag" line per item, where 1 means checked, and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace GarreVik
{
	/// <summary>
	/// 编辑域名后缀列表，保存为 MainForm 读取的格式。
	/// </summary>
	public class EditExt : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckedListBox chklstExt;
		private System.Windows.Forms.TextBox txtExt;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnSave;
		private string _sExtConf;

		public EditExt()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.chklstExt = new System.Windows.Forms.CheckedListBox();
			this.txtExt = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "后缀带点号，如.com；选中的默认查询。";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chklstExt
			// 
			this.chklstExt.CheckOnClick = true;
			this.chklstExt.Location = new System.Drawing.Point(8, 64);
			this.chklstExt.Name = "chklstExt";
			this.chklstExt.Size = new System.Drawing.Size(144, 196);
			this.chklstExt.TabIndex = 3;
			// 
			// txtExt
			// 
			this.txtExt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtExt.Location = new System.Drawing.Point(8, 36);
			this.txtExt.Name = "txtExt";
			this.txtExt.Size = new System.Drawing.Size(144, 21);
			this.txtExt.TabIndex = 1;
			this.txtExt.Text = "";
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(160, 36);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(56, 23);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = "添加";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(160, 64);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(56, 23);
			this.btnDelete.TabIndex = 4;
			this.btnDelete.Text = "删除";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(160, 236);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(56, 23);
			this.btnSave.TabIndex = 5;
			this.btnSave.Text = "保存";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// EditExt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(226, 271);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.txtExt);
			this.Controls.Add(this.chklstExt);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "EditExt";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "编辑域名后缀列表";
			this.Load += new System.EventHandler(this.EditExt_Load);
			this.ResumeLayout(false);
		}
		#endregion

		public string ExtConf
		{
			set
			{
				_sExtConf = value;
			}
		}

		private void EditExt_Load(object sender, System.EventArgs e)
		{
			if (File.Exists(_sExtConf))
			{
				StreamReader sr = File.OpenText(_sExtConf);
				string strRow = sr.ReadLine();
				// The file is read only if its first line is exactly the header; otherwise the
				// list stays empty.
				if (strRow != null && strRow.Equals("[DomainExtConf]"))
				{
					while ((strRow = sr.ReadLine()) != null)
					{
						string[] strTemp = strRow.Split(',');
						// Lines without a comma are skipped and only the first two fields count,
						// so ".com,1,x" adds ".com" checked.
						if (strTemp.Length > 1)
						{
							chklstExt.Items.Add(strTemp[0].Trim(), strTemp[1].Trim().Equals("1"));
						}
					}
				}
				sr.Close();
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			string strExt = txtExt.Text.Trim();
			// Blank input and suffixes already in the list are ignored, but the box is cleared
			// either way.
			if (!strExt.Equals("") && !chklstExt.Items.Contains(strExt))
			{
				chklstExt.Items.Add(strExt, true);
			}
			txtExt.Text = "";
			txtExt.Focus();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (chklstExt.SelectedIndex >= 0)
			{
				chklstExt.Items.RemoveAt(chklstExt.SelectedIndex);
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// File.CreateText replaces the whole file, so items removed from the list are gone
			// from it after saving.
			StreamWriter sw = File.CreateText(_sExtConf);
			sw.WriteLine("[DomainExtConf]");
			for (int i = 0; i < chklstExt.Items.Count; i++)
			{
				sw.WriteLine(chklstExt.Items[i].ToString() + "," + (chklstExt.GetItemChecked(i) ? "1" : "0"));
			}
			sw.Close();
			this.Close();
		}
	}
}
