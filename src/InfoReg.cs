/*
 * Shows the rules for filling in domain registration details as read-only text that fills a
 * resizable window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreVik
{
	/// <summary>
	/// 域名注册信息填写规则。
	/// </summary>
	public class InfoReg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtRules;

		public InfoReg()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.txtRules = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtRules
			// 
			this.txtRules.BackColor = System.Drawing.Color.White;
			this.txtRules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtRules.Multiline = true;
			this.txtRules.Name = "txtRules";
			this.txtRules.ReadOnly = true;
			this.txtRules.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtRules.TabIndex = 0;
			this.txtRules.TabStop = false;
			this.txtRules.Text = "域名注册信息填写规则\r\n\r\n" +
				"1. 所有项目都必须填写。\r\n" +
				"2. 管理密码由6-20位字母、数字和下划线组成，两次填写必须一致。\r\n" +
				"3. 标明（中文）的项目必须含有中文字符，标明（英文）的项目不能含有中文字符。\r\n" +
				"4. 域名所有者（英文）中间必须有也只能有一个空格；cn域名的所有者请填写公司名称。\r\n" +
				"5. 邮编为6位数字。\r\n" +
				"6. 电话和传真格式为02112345678（区号加号码），程序会自动加上+86.。\r\n" +
				"7. 电子邮件必须是有效的邮件地址，如 name@example.com。";
			// 
			// InfoReg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(560, 200);
			this.Controls.Add(this.txtRules);
			this.Name = "InfoReg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "域名注册信息填写规则";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
