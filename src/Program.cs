/*
 * Starts the desktop application: it turns on DPI awareness on Windows 10 or later, opens or
 * creates a per-user registry key, and sets the UI culture from its Language value, falling back
 * to English. It then installs exception handlers and runs Module_Main until that form closes,
 * after which it closes ModuleKey.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace SolriRo
{
	static class Program
	{
		public const string SolriRo = "IB 3";

		public const string ModuleKeyPath = @"Software\Zendalix\IB_3-KPU";

		public static string ConfigName = null;

		public static RegistryKey ModuleKey = null;

		public static System.Drawing.Image ConfigImage = Properties.Resources.IB_3_Small;

		[DllImport("SHCore.dll", SetLastError = true)]
		private static extern bool SetProcessDpiAwareness(PROCESS_DPI_AWARENESS awareness);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool SetProcessDPIAware();

		private enum PROCESS_DPI_AWARENESS
		{
			Process_DPI_Unaware = 0,
			Process_System_DPI_Aware = 1,
			Process_Per_Monitor_DPI_Aware = 2
		}

		/// <summary>
		/// Matches by name prefix, so de-AT or nl-BE pass while fr-FR does not.
		/// </summary>
		public static bool SupportedLanguage(CultureInfo ci)
		{
			if (ci.Name.StartsWith("en")) return true;
			if (ci.Name.StartsWith("de")) return true;
			if (ci.Name.StartsWith("nl")) return true;

			return false;
		}

		public static string[] Args
		{
			get;
			set;
		}

		 [STAThread]
		static void Main(string[] args)
		{
			if (Environment.OSVersion.Version.Major >= 10)
			{
				SetProcessDPIAware();
				SetProcessDpiAwareness(PROCESS_DPI_AWARENESS.Process_System_DPI_Aware);
			}

			Args = args;

			// The key is opened writable; on first run it is created with the current UI culture
			// name as Language, then closed and reopened writable.
			ModuleKey = Registry.CurrentUser.OpenSubKey(ModuleKeyPath, true);
			if (ModuleKey == null)
			{
				ModuleKey = Registry.CurrentUser.CreateSubKey(ModuleKeyPath);
				ModuleKey.SetValue("Language", Thread.CurrentThread.CurrentUICulture.Name);
				ModuleKey.Close();
				ModuleKey = Registry.CurrentUser.OpenSubKey(ModuleKeyPath, true);
			}

			CultureInfo ci = new CultureInfo(ModuleKey.GetValue("Language") as string);
			// For example, a stored fr-FR fails SupportedLanguage, so the UI uses neutral English
			// instead.
			Thread.CurrentThread.CurrentUICulture = SupportedLanguage(ci) ? ci : new CultureInfo("en");

			// Both handlers ignore ObjectDisposedException; any other exception is shown in a
			// message box and the application exits.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.Automatic);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Module_Main());
			
			// This runs only after the message loop ends, so ModuleKey stays open for the whole
			// run.
			ModuleKey.Close();
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			if (e.ExceptionObject is ObjectDisposedException) return;
			MessageBox.Show(e.ExceptionObject.ToString());
			Application.Exit();
		}

		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			if (e.Exception is ObjectDisposedException) return;
			MessageBox.Show(e.Exception.ToString());
			Application.Exit();
		}
	}
}
