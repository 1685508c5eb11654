using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarreVik.Tests
{
	/// <summary>
	/// Runs a test's forms on a thread of its own, in a fresh working directory, with the registrar
	/// stand-in of stubs/ reached through the HTTP proxy. Message boxes are closed and their text kept
	/// in Messages; a file dialog is answered with the path given to AnswerFileDialog.
	/// </summary>
	public abstract class FormTest : IDisposable
	{
		protected const string Title = "星河网络域名查询注册工具";
		//A registrar password as users choose them, with characters that a form's encoding must keep
		protected const string Password = "demo&12=3+";
		protected readonly List<string> Messages = new List<string>();
		//Controls that a thread other than their form's own changed
		private readonly List<string> changedOffThread = new List<string>();
		protected readonly RegistrarStub.Registrar Registrar;
		protected readonly string WorkDir;
		private readonly string oldDir = Directory.GetCurrentDirectory();
		/// <summary>
		/// A new folder for each test; Dispose deletes it with everything the test wrote.
		/// </summary>
		private readonly string root = Path.Combine(Path.GetTempPath(), "garrevik-" + Guid.NewGuid().ToString("N"));
		private readonly HashSet<Form> closedBoxes = new HashSet<Form>();
		private FileDialog pendingDialog;
		private string pendingPath;

		protected FormTest()
		{
			WorkDir = Directory.CreateDirectory(Path.Combine(root, "work")).FullName;
			Directory.SetCurrentDirectory(WorkDir);
			// taken.com is registered from the start, so a check of it answers not available and a
			// registration of it gives ERR_USED.
			Registrar = new RegistrarStub.Registrar(new[] { "--port", "0", "--account", "demo:" + Password, "--registered", "taken.com" });
			Registrar.Start();
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Registrar.Port);
		}

		public void Dispose()
		{
			Registrar.Stop();
			// The current directory is moved back out of root before root is deleted.
			Directory.SetCurrentDirectory(oldDir);
			Directory.Delete(root, true);
		}

		protected void OnUiThread(Action test)
		{
			// Rethrowing through ExceptionDispatchInfo keeps the stack of the test thread, not
			// this one.
			ExceptionDispatchInfo error = null;
			ManualResetEvent done = new ManualResetEvent(false);
			Thread watcher = new Thread(() =>
			{
				// Polls every 50 ms until the test thread sets done; that is also why the watcher
				// must be started and joined together with it.
				while (!done.WaitOne(50))
				{
					try
					{
						Watch();
					}
					catch (Exception)
					{
						//the forms changed while they were read: look again
					}
				}
			});
			Thread thread = new Thread(() =>
			{
				try
				{
					test();
				}
				catch (Exception ex)
				{
					error = ExceptionDispatchInfo.Capture(ex);
				}
				// Forms are disposed on the thread that created them, after the watcher has been
				// told to stop.
				done.Set();
				RunningTimer.boolIsTimerRunning = false;
				foreach (Form form in OpenForms<Form>())
					form.Dispose();
			});
			// WinForms and its dialogs need a single-threaded apartment.
			thread.SetApartmentState(ApartmentState.STA);
			watcher.Start();
			thread.Start();
			thread.Join();
			watcher.Join();
			if (error != null)
				error.Throw();
			// Checked only after a test error has been rethrown, so that error is reported first.
			Assert.Empty(changedOffThread);
		}

		//Notes each change of the controls that comes from another thread than the one creating them here
		protected void OwnThreadOnly(params Control[] controls)
		{
			// Must be called on the thread that creates the controls; each handler runs on the
			// thread that made the change.
			Thread owner = Thread.CurrentThread;
			foreach (Control control in controls)
			{
				EventHandler check = (sender, e) =>
				{
					if (Thread.CurrentThread != owner)
						lock (changedOffThread)
							changedOffThread.Add(control.Name);
				};
				control.TextChanged += check;
				control.EnabledChanged += check;
				control.VisibleChanged += check;
			}
		}

		//Runs beside the test, as a user would: each form's own thread does what it does
		private void Watch()
		{
			foreach (Form form in OpenForms<Form>())
			{
				if (form.GetType().Name == "MessageBoxForm" && form.IsHandleCreated && !closedBoxes.Contains(form))
				{
					lock (Messages)
						Messages.Add((string)Field(form, "msgbox_text"));
					// Kept so a box is recorded once, though it stays open until its queued Close
					// runs on its own thread.
					closedBoxes.Add(form);
					form.BeginInvoke(new MethodInvoker(form.Close));
				}
			}
			// Read once into a local, since the test thread can set pendingDialog again at any
			// time.
			FileDialog dialog = pendingDialog;
			Form dialogForm = dialog == null ? null : (Form)Field(dialog, "form");
			if (dialogForm != null && dialogForm.Visible && dialogForm.IsHandleCreated)
			{
				string path = pendingPath;
				// Cleared before the answer is queued, so a dialog is answered only once.
				pendingDialog = null;
				dialogForm.BeginInvoke(new MethodInvoker(() =>
				{
					((ComboBox)Field(dialog, "fileNameComboBox")).Text = path;
					((Button)Field(dialog, "openSaveButton")).PerformClick();
				}));
			}
		}

		protected static object Field(object owner, string name)
		{
			// The field must be declared on the type or a base type; otherwise the loop reaches a
			// null type and throws.
			for (Type type = owner.GetType(); ; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
					return field.GetValue(owner);
			}
		}

		//Xvfb has no window manager to activate a window, or to pass a double click on
		protected static void Raise(Control control, string onEvent)
		{
			// onEvent names a non-public method of the control that takes one EventArgs.
			control.GetType().GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
		}

		protected void AnswerFileDialog(object owner, string dialogField, string path)
		{
			// Must run before the dialog opens: Watch answers it only once it is visible.
			pendingPath = path;
			pendingDialog = (FileDialog)Field(owner, dialogField);
			//Mono's dialog would start in the folder of a test before, deleted since
			pendingDialog.InitialDirectory = WorkDir;
		}

		protected static List<T> OpenForms<T>() where T : Form
		{
			List<T> forms = new List<T>();
			for (int i = 0; i < Application.OpenForms.Count; i++)
			{
				T form = Application.OpenForms[i] as T;
				if (form != null)
					forms.Add(form);
			}
			return forms;
		}

		//Pumps this thread's messages while it waits: the program's threads hand their results to it
		protected static void WaitFor(Func<bool> condition, string what)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!condition())
			{
				// Fails the test after 20 seconds.
				Assert.True(DateTime.Now < end, "timed out waiting for " + what);
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		protected T WaitForForm<T>() where T : Form
		{
			WaitFor(() => OpenForms<T>().Count > 0, typeof(T).Name);
			return OpenForms<T>()[OpenForms<T>().Count - 1];
		}

		protected void WaitForMessage(string text)
		{
			WaitFor(() => { lock (Messages) return Messages.Contains(text); }, "the message " + text);
		}

		protected static T Find<T>(Control parent, string name) where T : Control
		{
			// Throws when no control has that name.
			return (T)parent.Controls.Find(name, true)[0];
		}

		protected static void ClickMenu(Form form, string top, string item)
		{
			// Only items one level below the top menu are searched.
			foreach (MenuItem topItem in form.Menu.MenuItems)
				foreach (MenuItem menuItem in topItem.MenuItems)
					if (topItem.Text == top && menuItem.Text == item)
					{
						menuItem.PerformClick();
						return;
					}
			throw new ArgumentException(top + "→" + item);
		}

		protected static MainForm ShowMainForm()
		{
			MainForm main = new MainForm();
			main.Show();
			Application.DoEvents();
			return main;
		}

		//Valid registrant information for DomainReg, as its checkValue asks for it
		protected static readonly Dictionary<string, string> Registrant = new Dictionary<string, string>
		{
			{ "txtOwnerCn", "星河网络" }, { "txtOwnerEn", "Xinghe Network & Co" },
			{ "txtFamilyNameCn", "张" }, { "txtFamilyNameEn", "Zhang" }, { "txtFirstNameCn", "三" }, { "txtFirstNameEn", "San" },
			{ "txtCityCn", "上海" }, { "txtCityEn", "Shanghai" }, { "txtAddressCn", "南京路1号" }, { "txtAddressEn", "Room 3=B, 1 Nanjing Road" },
			{ "txtPostCode", "200001" }, { "txtTelePhone", "02112345678" }, { "txtFax", "02112345679" }, { "txtEmail", "zhang@example.com" }
		};

		protected DomainReg ShowDomainReg(string domain, string userPwd)
		{
			DomainReg reg = new DomainReg();
			reg.DomainName = domain;
			OwnThreadOnly(Find<Label>(reg, "lblShowPrice"), Find<Button>(reg, "btnReg"));
			reg.Show();
			foreach (KeyValuePair<string, string> field in Registrant)
				Find<TextBox>(reg, field.Key).Text = field.Value;
			Find<ComboBox>(reg, "comboProvince").SelectedIndex = 4;
			Find<TextBox>(reg, "txtUserName").Text = "demo";
			Find<TextBox>(reg, "txtUserPwd").Text = userPwd;
			Find<TextBox>(reg, "txtMgmtPwd").Text = "mgmt_123";
			Find<TextBox>(reg, "txtReMgmtPwd").Text = "mgmt_123";
			Find<CheckBox>(reg, "chkAgreement").Checked = true;
			//the price is asked for on a thread of its own, which sets its label
			Label price = Find<Label>(reg, "lblShowPrice");
			// The label leaves its loading text once the price thread has answered.
			WaitFor(() => price.Text != "正在获取价格...", "the price");
			return reg;
		}

		//A registrant file, written by DomainReg's 另存为文本文件
		protected string WriteRegistrantFile()
		{
			string path = Path.Combine(WorkDir, "registrant.txt");
			DomainReg reg = ShowDomainReg("", Password);
			// Set up before the menu click, which opens the dialog and waits on it.
			AnswerFileDialog(reg, "saveTxtDlg", path);
			ClickMenu(reg, "域名注册信息", "另存为文本文件");
			reg.Close();
			return path;
		}

		protected void FillConfigTimer(ConfigTimer conf, string regInfoFile, DateTime submitTime)
		{
			Find<TextBox>(conf, "txtUserName").Text = "demo";
			Find<TextBox>(conf, "txtUserPwd").Text = Password;
			Find<TextBox>(conf, "txtMgmtPwd").Text = "mgmt_123";
			// Set up before btnBrowse is clicked, for the same reason.
			AnswerFileDialog(conf, "openTxtDlg", regInfoFile);
			Find<Button>(conf, "btnBrowse").PerformClick();
			Find<DateTimePicker>(conf, "dtpSubmitTime").Value = submitTime;
		}
	}
}
