/*
 * A set of static helpers shared by the forms. Path helpers store paths under the application
 * folder as ".\..." and turn them back into absolute paths. Character checks serve KeyPress
 * filters. Wrappers open shell dialogs, Explorer and file properties, and create shortcuts. Other
 * parts find an earlier instance of the program and bring its window forward, and read the archive
 * DLL list from ArchiveDll.config. The late-binding part finds a type by ProgID, falling back to a
 * cached search of assemblies for [ProgId], and calls members by name through InvokeMember, which
 * CreateShortCut uses.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CALVITRA.CLib
{
    /// <summary>
    /// 共通関数
    /// </summary>
    public class Lib
    {
        /// <summary>
        /// 圧縮・解凍DLL情報（ArchiveDll.config の1行）
        /// </summary>
        public class ArchiveDllInfo
        {
            /// <summary>
            /// GetArchiveDllInfo fills each public field from the config column of the same name,
            /// so a column that is missing leaves "". Any field added here must be a string.
            /// </summary>
            public string FileName = "";
            public string FunctionName = "";
            /// <summary>拡張子（"."付き）</summary>
            public string Exten = "";
            public string CmdToExtract = "";
            public string CmdToCompressFile = "";
            public string CmdToCompressFolder = "";
        }

        /// <summary>ArchiveDll.config（アプリケーションフォルダ）</summary>
        public const string ARCHIVE_DLL_CONFIG = "ArchiveDll.config";

        #region API
        [DllImport("user32")]
        private static extern bool IsIconic(IntPtr hWnd);
        [DllImport("user32")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [DllImport("user32")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SHObjectProperties(IntPtr hwnd, int shopObjectType, string pszObjectName, string pszPropertyPage);
        private const int SW_RESTORE = 9;
        private const int SHOP_FILEPATH = 2;
        #endregion

        public Lib()
        {
        }

        #region パス
        /// <summary>
        /// アプリケーションフォルダ（最後の "\" なし）
        /// </summary>
        public static string GetAppPath()
        {
            // BaseDirectory normally ends with a separator. For example "C:\App\" becomes
            // "C:\App".
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        /// <summary>
        /// アプリケーションフォルダ以下のパスを相対パスにする。フォルダ外はそのまま。
        /// </summary>
        public static string GetRelativePath(string absPath)
        {
            // With the application folder at "C:\App", "C:\App\data\a.txt" gives ".\data\a.txt".
            // "C:\app\" gives "." because the match ignores case. "C:\AppData\a.txt" is returned
            // as it is, because the character after the folder name must be a separator.
            string app = GetAppPath();
            if (absPath == null) return "";
            if (string.Compare(absPath.TrimEnd('\\', '/'), app, true) == 0) return ".";
            if (absPath.Length > app.Length && absPath.StartsWith(app, StringComparison.OrdinalIgnoreCase)
                && (absPath[app.Length] == '\\' || absPath[app.Length] == '/'))
            {
                return "." + absPath.Substring(app.Length);
            }
            return absPath;
        }

        /// <summary>
        /// GetRelativePath で作ったパスを絶対パスに戻す
        /// </summary>
        public static string GetAbsolutePath(string storedPath)
        {
            // Null, blank or "." give the application folder, and ".\data\a.txt" gives
            // "C:\App\data\a.txt". Any other path, such as an absolute one kept by
            // GetRelativePath, is returned unchanged.
            if (storedPath == null || storedPath.Trim().Length == 0 || storedPath == ".") return GetAppPath();
            if (storedPath.StartsWith(".\\") || storedPath.StartsWith("./")) return GetAppPath() + storedPath.Substring(1);
            return storedPath;
        }

        /// <summary>
        /// フォルダ以下の全ファイルを再帰で取得
        /// Depth-first: a folder's files are added before the files of its subfolders.
        /// </summary>
        public static void GetAllFiles(string folder, string searchPattern , ref ArrayList files)
        {

          //ファイルを追加
          String[] SubFiles;
          // An exception here, such as a missing folder or denied access, ends the whole
          // recursion. Files already added stay in the list, which must not be null.
          SubFiles = Directory.GetFiles(folder, searchPattern);
          files.AddRange(SubFiles);

          //サブフォルダに入る
          String[] Dirs = Directory.GetDirectories(folder);
          foreach(String dir in Dirs)
            GetAllFiles(dir, searchPattern , ref files);
        }

        /// <summary>
        /// ファイル名配列のソート
        /// </summary>
        public static string[] ArraySort(string[] files)
        {
            // Sorts a copy, so the caller's array is left in its order. Ordinal ignoring case puts
            // "a.txt" before "B.txt", with no culture rules.
            string[] result = (string[])files.Clone();
            Array.Sort(result, StringComparer.OrdinalIgnoreCase);
            return result;
        }
        #endregion

        #region 文字・数値チェック
        /// <summary>
        /// ファイル名に使える文字か（制御文字は通す）
        /// </summary>
        public static bool IsFileNameChar(char c)
        {
            // Control characters are allowed first, so keys such as Backspace reach a KeyPress
            // handler. The explicit list keeps the Windows set even where the platform's list is
            // shorter.
            if (char.IsControl(c)) return true;
            return Array.IndexOf(Path.GetInvalidFileNameChars(), c) < 0 && "\\/:*?\"<>|".IndexOf(c) < 0;
        }

        /// <summary>
        /// フォルダ名に使える文字か（"\" と ":" も可）
        /// </summary>
        public static bool IsFolderNameChar(char c)
        {
            // '\\' and ':' are added so paths such as "C:\dir" can be typed, while '/' and the
            // other invalid characters are still refused.
            return c == '\\' || c == ':' || IsFileNameChar(c);
        }

        /// <summary>
        /// 数字とBackSpaceのみ
        /// </summary>
        public static bool IsNumberChar(char c)
        {
            // '\b' lets Backspace through in a KeyPress filter. Other control characters, such as
            // those for Ctrl+C or Ctrl+V, are refused.
            return ('0' <= c && c <= '9') || c == '\b';
        }

        /// <summary>
        /// 範囲チェック（min、max を含む）
        /// </summary>
        public static bool chkNumberRange(int value, int min, int max)
        {
            // When min is greater than max nothing is in range.
            return min <= value && value <= max;
        }

        /// <summary>
        /// Hashtable の値を "," 区切りにする
        /// </summary>
        public static string HashToString(Hashtable ht)
        {
            // Keys are dropped and null values become "". Sorting, which uses the culture
            // comparer, makes the result independent of hash order: values "x" and "c" give "c,x",
            // and an empty table gives "".
            ArrayList values = new ArrayList();
            foreach (DictionaryEntry de in ht)
            {
                values.Add(de.Value == null ? "" : de.Value.ToString());
            }
            values.Sort();
            return string.Join(",", (string[])values.ToArray(typeof(string)));
        }
        #endregion

        #region ダイアログ・シェル
        /// <summary>
        /// フォルダ選択ダイアログ（キャンセル時は ""）
        /// </summary>
        public static string OpenFolderDialog(IWin32Window owner, string initialFolder)
        {
            return OpenFolderDialog(owner, initialFolder, "");
        }

        /// <summary>
        /// フォルダ選択ダイアログ（説明付き、キャンセル時は ""）
        /// </summary>
        public static string OpenFolderDialog(IWin32Window owner, string initialFolder, string description)
        {
            // A start folder that does not exist is ignored, so the dialog opens at its default.
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.Description = description;
                if (initialFolder != null && Directory.Exists(initialFolder)) dlg.SelectedPath = initialFolder;
                if (dlg.ShowDialog(owner) != DialogResult.OK) return "";
                return dlg.SelectedPath;
            }
        }

        /// <summary>
        /// エクスプローラでフォルダを開く
        /// </summary>
        public static void OpenExplorer(string path)
        {
            // A "\" before the closing quote would escape it, so a trailing "\" is doubled.
            Process.Start("explorer.exe", path.Length == 0 ? "" : "\"" + path + (path.EndsWith("\\") ? "\\" : "") + "\"");
        }

        /// <summary>
        /// ファイルのプロパティを表示
        /// </summary>
        public static void OpenFileProperty(string fileName)
        {
            // A zero window handle gives the property sheet no owner. The result is not checked.
            SHObjectProperties(IntPtr.Zero, SHOP_FILEPATH, fileName, null);
        }

        /// <summary>
        /// ショートカット作成（WScript.Shell）
        /// </summary>
        public static void CreateShortCut(string targetPath, string lnkPath, string arguments)
        {
            // Built from the late-binding helpers below, so it depends on CreateObject finding
            // "WScript.Shell". Save writes the .lnk file, and only then are the shortcut and shell
            // objects released.
            object shell = CreateObject("WScript.Shell");
            object lnk = doBindingMethod(shell, "CreateShortcut", new object[] { lnkPath });
            setBindingProperty(lnk, "TargetPath", targetPath);
            setBindingProperty(lnk, "Arguments", arguments);
            // The working folder is the target's folder.
            setBindingProperty(lnk, "WorkingDirectory", Path.GetDirectoryName(targetPath));
            doBindingMethod(lnk, "Save");
            ReleaseComObject(lnk);
            ReleaseComObject(shell);
        }
        #endregion

        #region 二重起動
        /// <summary>
        /// 同じ実行ファイルの既に起動しているプロセス
        /// </summary>
        public static Process GetPreviousProcess()
        {
            // Matching the full module path as well as the name means a copy of the program run
            // from another folder is not counted. The first match is returned, or null.
            Process cur = Process.GetCurrentProcess();
            foreach (Process p in Process.GetProcessesByName(cur.ProcessName))
            {
                if (p.Id != cur.Id && p.MainModule.FileName == cur.MainModule.FileName) return p;
            }
            return null;
        }

        /// <summary>
        /// ウィンドウを元に戻して前面に出す
        /// </summary>
        public static void WakeupWindow(IntPtr hWnd)
        {
            // SetForegroundWindow does not restore a minimized window, so it is restored first.
            // ShowWindowAsync does not wait for the restore.
            if (IsIconic(hWnd)) ShowWindowAsync(hWnd, SW_RESTORE);
            SetForegroundWindow(hWnd);
        }
        #endregion

        #region 圧縮・解凍DLL
        /// <summary>
        /// ArchiveDll.config（DataSet XML、テーブル ArchiveDll）を読む。ファイルがなければ空。
        /// </summary>
        public static ArchiveDllInfo[] GetArchiveDllInfo()
        {
            // Each row of table "ArchiveDll" becomes one entry, and the columns are mapped to
            // fields by name through reflection. ToString turns a null cell into "". A missing
            // file or table gives an empty array, while malformed XML throws from ReadXml.
            string file = Path.Combine(GetAppPath(), ARCHIVE_DLL_CONFIG);
            ArrayList list = new ArrayList();
            if (!File.Exists(file)) return new ArchiveDllInfo[0];
            DataSet ds = new DataSet();
            ds.ReadXml(file);
            if (ds.Tables.Contains("ArchiveDll"))
            {
                foreach (DataRow dr in ds.Tables["ArchiveDll"].Rows)
                {
                    ArchiveDllInfo info = new ArchiveDllInfo();
                    foreach (FieldInfo f in typeof(ArchiveDllInfo).GetFields())
                    {
                        if (dr.Table.Columns.Contains(f.Name)) f.SetValue(info, dr[f.Name].ToString());
                    }
                    list.Add(info);
                }
            }
            return (ArchiveDllInfo[])list.ToArray(typeof(ArchiveDllInfo));
        }
        #endregion

        #region COM 遅延バインディング
        /// <summary>
        /// ProgID から型を取得。Type.GetTypeFromProgID が使えない環境では、[ProgId] を持つ
        /// 読込済みアセンブリ・アプリケーションフォルダの *.dll の public クラス。なければ null。
        /// </summary>
        public static Type GetTypeFromProgID(string progId)
        {
            // Only NotImplementedException leads to the fallback. Where Type.GetTypeFromProgID
            // works but the ProgID is not registered, the result is null and no assembly search is
            // made.
            try
            {
                return Type.GetTypeFromProgID(progId);
            }
            catch (NotImplementedException)
            {
            }
            // Both hits and misses are cached under the lower-cased ProgID, so the folder is
            // searched only once for each ProgID.
            string key = progId.ToLower();
            if (!m_htProgIdTypes.ContainsKey(key)) m_htProgIdTypes[key] = FindProgIdType(progId);
            return (Type)m_htProgIdTypes[key];
        }

        /// <summary>ProgID（小文字）→ 型。見つからない ProgID は null を保持</summary>
        private static Hashtable m_htProgIdTypes = Hashtable.Synchronized(new Hashtable());

        private static Type FindProgIdType(string progId)
        {
            // Assemblies already loaded are searched before the *.dll files in the application
            // folder. Those files are loaded with LoadFrom and stay loaded. Files that fail to
            // load are skipped.
            ArrayList asms = new ArrayList(AppDomain.CurrentDomain.GetAssemblies());
            foreach (string dll in Directory.GetFiles(GetAppPath(), "*.dll"))
            {
                try { asms.Add(Assembly.LoadFrom(dll)); } catch { }
            }
            foreach (Assembly asm in asms)
            {
                Type[] types;
                // An assembly whose exported types cannot be listed is skipped.
                try { types = asm.GetExportedTypes(); } catch { continue; }
                foreach (Type t in types)
                {
                    ProgIdAttribute pa = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
                    // The first public type whose [ProgId] matches, ignoring case, is returned.
                    if (pa != null && string.Compare(pa.Value, progId, true) == 0) return t;
                }
            }
            return null;
        }

        /// <summary>
        /// GetTypeFromProgID(progId)。throwOnError のときは見つからなければ例外
        /// </summary>
        public static Type GetTypeFromProgID(string progId, bool throwOnError)
        {
            Type t = GetTypeFromProgID(progId);
            // The ProgID is the exception message.
            if (t == null && throwOnError) throw new TypeLoadException(progId);
            return t;
        }

        /// <summary>
        /// COMオブジェクトのインスタンスを生成する
        /// </summary>
        public static object CreateObject(string progId)
        {
            // When no type is found, CreateInstance gets null and throws ArgumentNullException.
            return Activator.CreateInstance(GetTypeFromProgID(progId));
        }

        /// <summary>
        /// COMオブジェクトのときだけ解放する
        /// </summary>
        public static int ReleaseComObject(object o)
        {
            // Returns the remaining reference count for a COM object and 0 for anything else, such
            // as a managed class found through [ProgId], so callers can release either kind.
            if (o != null && Marshal.IsComObject(o)) return Marshal.ReleaseComObject(o);
            return 0;
        }

        public static object getBindingProperty(object target, string name)
        {
            return getBindingProperty(target, name, null);
        }

        /// <summary>
        /// args are passed as the property's index arguments. Null means a plain property.
        /// </summary>
        public static object getBindingProperty(object target, string name, object[] args)
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, args);
        }

        public static void setBindingProperty(object target, string name, params object[] args)
        {
            // With SetProperty the last element of args is the new value, and any earlier elements
            // are index arguments.
            target.GetType().InvokeMember(name, BindingFlags.SetProperty, null, target, args);
        }

        public static object doBindingMethod(object target, string name)
        {
            return doBindingMethod(target, name, null);
        }

        public static object doBindingMethod(object target, string name, object[] args)
        {
            // Null args calls a method with no arguments.
            return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args);
        }

        public static object doBindingMethod(object target, string name, object[] args, string[] namedArgs)
        {
            // Each name in namedArgs labels the value at the same position in args.
            return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args, null, null, namedArgs);
        }
        #endregion
    }
}
