/*
 * Runs the main form only when this process can take a named mutex. A second launch instead finds
 * the running copy of the same executable, restores its window if it is minimized, brings it to
 * the front, and then exits. The mutex is held for the whole Application.Run and is released after
 * the main form closes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace DBMask
{
	static class Program
	{
		private const  int SW_RESTORE = 9;
        private static string strAppConstName = "DBMask";

		private static Mutex mutexObject;

		[DllImport("User32")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);
		[DllImport("User32")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
		[DllImport("User32")]
		private static extern bool IsIconic(IntPtr hWnd);

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			OperatingSystem osInfo = System.Environment.OSVersion;

			// NT系 5.0以降の場合は、"Global\\" を付加する
			if (((osInfo.Platform == System.PlatformID.Win32NT)) && (osInfo.Version.Major >= 5))
			{
				Program.strAppConstName = "Global\\" + Program.strAppConstName;
			}

			// If the mutex cannot be created, for example when the existing object is not
			// accessible to this user, the application exits without showing anything.
			try
			{
				mutexObject = new Mutex(false, strAppConstName);
			}
			catch
			{
				//アクセス権がないユーザーは、ここまで来る
				return;
			}

			// A zero timeout returns at once: true means this process now owns the mutex, and
			// false means another instance holds it.
			if (mutexObject.WaitOne(0,false))
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new FrmMain());

				mutexObject.ReleaseMutex();
            }
            else
            {
                //すでに起動しているのでウィンドウをアクティブにして終了する
                Process uPrevProcess = GetPreviousProcess();
                if (uPrevProcess != null)
                {
                    // A zero handle means the other process has no main window to activate.
                    if (uPrevProcess.MainWindowHandle != IntPtr.Zero)
                    {
                        WakeupWindow(uPrevProcess.MainWindowHandle);
                    }
                }      
            }
		}

		public static void WakeupWindow(IntPtr hWnd)
		{
			// メインウィンドウが最小化されていたら元に戻す
			if (IsIconic(hWnd))
			{
				ShowWindowAsync(hWnd, SW_RESTORE);
			}

			// メインウィンドウを最前面に表示する
			SetForegroundWindow(hWnd);
		}

    	/// <summary>
    	/// Returns a process, other than this one (compared by Id), that has the same process name
    	/// and the same main-module path compared case-insensitively. Returns null when there is
    	/// none.
    	/// </summary>
    	public static Process GetPreviousProcess()
		{
			Process curr = Process.GetCurrentProcess();

			Process[] procs = Process.GetProcessesByName(curr.ProcessName);
			foreach (Process p in procs) 
			{
				if ((p.Id != curr.Id) && 
					(String.Compare(p.MainModule.FileName,
					curr.MainModule.FileName, true) == 0))
				{
					return p;
				}
			}
			return null;
		}
	}
}
