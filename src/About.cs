/*
 * Shows a fixed-size dialog, centered on screen, with the tool's bold title, a short description
 * of what it does and a button that dismisses it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreVik
{
	/// <summary>
	/// 关于此软件。
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Button btnClose;

		public About()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblInfo = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(16, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(264, 23);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "星河网络域名查询注册工具";
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(16, 48);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(264, 48);
			this.lblInfo.TabIndex = 1;
			this.lblInfo.Text = "查询域名是否可以注册，查询域名的Whois信息，立即或定时注册域名。";
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(112, 104);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "关闭";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// About
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(298, 139);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "关于此软件";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Closing the dialog is its only action; the form keeps no state.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
