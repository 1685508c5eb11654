/*
 * Shows the domain registration agreement as read-only, scrollable text in a fixed dialog, with a
 * close button as its only action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreVik
{
	/// <summary>
	/// 国际域名注册协议。
	/// </summary>
	public class Agreement : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtAgreement;
		private System.Windows.Forms.Button btnClose;

		public Agreement()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// The agreement text is built into the form itself, so changing the terms means editing
		/// this string.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtAgreement = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtAgreement
			// 
			this.txtAgreement.BackColor = System.Drawing.Color.White;
			this.txtAgreement.Location = new System.Drawing.Point(8, 8);
			this.txtAgreement.Multiline = true;
			this.txtAgreement.Name = "txtAgreement";
			this.txtAgreement.ReadOnly = true;
			this.txtAgreement.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtAgreement.Size = new System.Drawing.Size(464, 224);
			this.txtAgreement.TabIndex = 0;
			this.txtAgreement.TabStop = false;
			this.txtAgreement.Text = "国际域名注册协议\r\n\r\n" +
				"1. 注册人保证所填写的注册信息真实、准确、完整，信息变更时及时更新。\r\n" +
				"2. 域名按提交的先后顺序注册，提交注册不保证一定注册成功。\r\n" +
				"3. 注册人应妥善保管管理密码，凭管理密码管理所注册的域名。\r\n" +
				"4. 注册人不得注册、使用侵犯他人合法权益或违反法律法规的域名。\r\n" +
				"5. 注册年限届满未续费的域名将被删除，可由他人重新注册。\r\n" +
				"6. 注册费用按注册时的价格和年限收取，注册成功后不予退还。\r\n" +
				"7. 因域名产生的争议，按域名注册管理机构的争议解决办法处理。";
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(200, 240);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "关闭";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// Agreement
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(480, 272);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.txtAgreement);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Agreement";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "国际域名注册协议";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
