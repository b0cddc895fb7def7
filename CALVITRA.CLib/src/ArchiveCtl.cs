/*
 * Runs archive commands through a native archive library that is loaded by name. Each public
 * method builds a command-line string and hands it to one exported command function. Every call
 * resolves a fresh delegate through MethodGen, using the export prefix given to the constructor.
 * ExtractMakeDir first confirms that the library answers a version query, is not busy and
 * recognises the file as an archive, and only then creates the target folder. The list overload of
 * Compress copies the files into a temporary folder beside the assembly and passes them through a
 * response list.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace CALVITRA.CLib
{
    /// <summary>
    /// Archive の概要の説明です。
    /// Archive.dll専用
    /// </summary>
    public class ArchiveCtl : PInvokeMethodGen
    {
        /// <summary>
        /// Passed as the window-handle argument of every command call. It stays 0 until the ハンドル
        /// property sets it.
        /// </summary>
        int m_hWnd = 0;
        /// <summary>
        /// Prefix that is joined to export names such as "GetVersion". On its own, the prefix is
        /// the export name of the command function that DLL calls.
        /// </summary>
        string m_strLead = "";

        #region デリゲート
        private delegate ushort _GetVersion();
        private delegate bool _GetRunning();
        private delegate bool _CheckArchive(string szFileName, int iMode);
        private delegate Int32 _DLL(Int32 hwnd, string szCmdLine, string szOutput, Int32 dwSize);
        #endregion

        /// <summary>
        /// Initializes a new instance of the ArchiveCtl class.
        /// </summary>
        public ArchiveCtl(string p_strDllName, string p_strLead)
            : base(p_strDllName)
        {
            m_strLead = p_strLead;
        }

        #region プロパティ
        /// <summary>
        /// ウィンドウハンドル
        /// </summary>
        public int ハンドル
        {
            get { return m_hWnd; }
            set { m_hWnd = value; }
        }
        #endregion

        /// <summary>
        /// Archive.dllのバージョン取得
        /// Archive.dllが使用可能か確認する
        /// </summary>
        /// <returns></returns>
        public ushort GetVersion()
        {
            Type delegateType = typeof(_GetVersion);
            string methodName = m_strLead + "GetVersion";
            // Builds the delegate from the export named prefix + "GetVersion" each time this
            // method runs. Nothing is cached between calls.
            _GetVersion MyDel = (_GetVersion)MethodGen(delegateType, methodName);
            ushort retVal = 0;
            try
            {
                retVal = MyDel();
            }
            catch
            {
                // A call that throws gives 0, which ExtractMakeDir reads as "library not usable".
                retVal = 0;
            }
            return retVal;
        }

        /// <summary>
        /// Archive.dllが実行中かどうか取得
        /// 使用中出ない場合にDLL実行可能
        /// </summary>
        /// <returns>true:実行中 false:未実行</returns>
        public bool GetRunning()
        {
            Type delegateType = typeof(_GetRunning);
            string methodName = m_strLead + "GetRunning";
            _GetRunning MyDel = (_GetRunning)MethodGen(delegateType, methodName);
            // Defaults to true so that a failing call reports the library as busy. ExtractMakeDir
            // then stops instead of running a command.
            bool retVal = true;
            try
            {
                retVal = MyDel();
            }
            catch
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        ///  ファイル判定
        ///  指定アーカイブファイルかどうか判定
        ///    戻り値
        ///      TRUE   ：アーカイブファイルである
        ///      FALSE  ：アーカイブファイルでない
        /// <param name="p_strFileName">アーカイブファイル名</param>
        /// </summary>
        /// <returns></returns>
        public bool CheckArchive(string p_strFileName)
        {
            Type delegateType = typeof(_CheckArchive);
            // GetCurrentMethod().Name yields "CheckArchive", so the export looked up is prefix +
            // "CheckArchive".
            string methodName = m_strLead + MethodInfo.GetCurrentMethod().Name;
            _CheckArchive MyDel = (_CheckArchive)MethodGen(delegateType, methodName);
            bool retVal = false;
            try
            {
                // Passes 0 as the mode argument. An exception counts as "not an archive".
                retVal = MyDel(p_strFileName, 0);
            }
            catch
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// 圧縮ファイルを指定ディレクトリへ解凍する
        /// </summary>
        /// <param name="p_strCmd">-axコマンドを持つ解凍時に使用するコマンド文字列</param>
        /// <param name="p_strArchive">解凍対象のアーカイブファイルパス</param>
        /// <param name="p_strDir">解凍先のディレクトリパス</param>
        /// <returns>結果</returns>
        public bool ExtractMakeDir(string p_strCmd, string p_strArchive, string p_strDir)
        {
            // The folder name is the archive name without its extension. For example, archive
            // "C:\in\data.zip" with directory "C:\out" extracts into "C:\out\data".
            return this.ExtractMakeDir(p_strCmd, p_strArchive, p_strDir,
                System.IO.Path.GetFileNameWithoutExtension(p_strArchive));
        }

        /// <summary>
        /// 圧縮ファイルを指定したディレクトリの中の指定した名前のディレクトリへ解凍する
        /// </summary>
        /// <param name="p_strCmd">-axコマンドを持つ解凍時に使用するコマンド文字列</param>
        /// <param name="p_strArchive">解凍対象のアーカイブファイルパス</param>
        /// <param name="p_strDir">解凍先のディレクトリパス</param>
        /// <param name="p_strDirName">解凍先のディレクトリ名</param>
        /// <returns>結果</returns>
        public bool ExtractMakeDir(string p_strCmd, string p_strArchive, string p_strDir, string p_strDirName)
        {
            // The three checks run in this order and return false before any folder is created or
            // changed.
            if (this.GetVersion() == 0) return false;
            if (this.GetRunning()) return false;
            if (!this.CheckArchive(p_strArchive)) return false;

            // Joins the two parts with exactly one separator: "C:\out\" and "C:\out" both become
            // "C:\out\data".
            if (p_strDir.EndsWith("\\"))
            {//最後が \ だった場合は、\をつけない。
                p_strDir += p_strDirName;
            }
            else
            {
                p_strDir = p_strDir + "\\" + p_strDirName;
            }

            // Read before CreateDirectory, which also succeeds when the folder already exists. The
            // flag tells the failure branch whether the folder is new.
            bool blnExisted = Directory.Exists(p_strDir);
            Directory.CreateDirectory(p_strDir);

            if (!this.Extract(p_strCmd, p_strArchive, p_strDir))
            { //解凍失敗時削除
                // Only a folder made by this call is deleted on failure; one that already existed
                // keeps what was in it.
                if (!blnExisted) System.IO.Directory.Delete(p_strDir, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 圧縮ファイルを指定ディレクトリへ解凍する
        /// </summary>
        /// <param name="p_strCmd">-axコマンドを持つ解凍時に使用するコマンド文字列</param>
        /// <param name="p_strArchive">解凍対象のアーカイブファイルパス</param>
        /// <param name="p_strDir">解凍先のディレクトリパス</param>
        /// <returns>結果</returns>
        public bool Extract(string p_strCmd, string p_strArchive, string p_strDir)
        {
            // A path with a space past its first character is wrapped in double quotes so the
            // command line keeps it as one argument.
            if (p_strArchive.IndexOf(" ") > 0)
            {
                p_strArchive = "\"" + p_strArchive + "\"";
            }

            // The trailing backslash is added before quoting, so the quotes enclose it.
            if (!p_strDir.EndsWith("\\"))
            {
                p_strDir = p_strDir + "\\";
            }

            if (p_strDir.IndexOf(" ") > 0)
            {
                p_strDir = "\"" + p_strDir + "\"";
            }

            // p_strCmd is used as the format string, so any brace it already holds is read as a
            // placeholder. For example, "-ax", "C:\a.zip" and "C:\out" give "-ax C:\a.zip
            // C:\out\".
            p_strCmd = p_strCmd + " {0} {1}";

            string strCmd = string.Format(p_strCmd,
                                          p_strArchive,
                                          p_strDir);
            return DLL(strCmd);
        }

        /// <summary>
        /// 指定したファイルまたはディレクトリを圧縮ファイルに加える
        /// </summary>
        /// <param name="p_strCmd">-aコマンドを持つ解凍時に使用するコマンド文字列</param>
        /// <param name="p_strArchive">圧縮対象のアーカイブファイルパス</param>
        /// <param name="p_strFileName">圧縮するファイル名</param>
        /// <returns>結果</returns>
        public bool Compress(string p_strCmd, string p_strArchive, string p_strFileName)
        {
            // The archive and file paths are quoted separately when they hold a space, then placed
            // after the command text in that order.
            if (p_strArchive.IndexOf(" ") > 0)
            {
                p_strArchive = "\"" + p_strArchive + "\"";
            }

            if (p_strFileName.IndexOf(" ") > 0)
            {
                p_strFileName = "\"" + p_strFileName + "\"";
            }

            p_strCmd = p_strCmd + " {0} {1}";

            string strCmd = string.Format(p_strCmd,
                                          p_strArchive,
                                          p_strFileName);
            return DLL(strCmd);
        }

        /// <summary>
        /// 文字列リストで指定したファイルまたはディレクトリを圧縮ファイルに加える
        /// </summary>
        /// <param name="p_strCmd">-aコマンドを持つ解凍時に使用するコマンド文字列</param>
        /// <param name="p_strArchive">圧縮対象のアーカイブファイルパス</param>
        /// <param name="p_strArrFile">リスト</param>
        /// <returns>結果</returns>
        public bool Compress(string p_strCmd, string p_strArchive, string[] p_strArrFile)
        {
            FileInfo oAsmFile;

            // The temporary folder is always "tmp" under the directory of the executing assembly,
            // whatever the archive location is.
            oAsmFile = new FileInfo(Assembly.GetExecutingAssembly().Location);

            string strPath = oAsmFile.DirectoryName + "\\tmp";
            string strResponse = strPath + "\\response.lst";

            System.IO.StreamWriter sr = null;

            int i;

            try
            {
                System.IO.Directory.CreateDirectory(strPath);

                // The response list is written in Shift_JIS and replaces any earlier list, because
                // append is false.
                sr = new System.IO.StreamWriter(
                                strResponse,
                                false,
                                System.Text.Encoding.GetEncoding("Shift_JIS"));


                for (i = 0; i < p_strArrFile.Length; i++)
                {
                    // Only the bare file name is listed, because each file is copied flat into the
                    // temporary folder under that same name.
                    sr.WriteLine("\"" + System.IO.Path.GetFileName(p_strArrFile[i]) + "\"");

                    // Copying does not overwrite, so two inputs with the same file name make the
                    // method return false.
                    System.IO.File.Copy(
                        p_strArrFile[i],
                        strPath + "\\" + System.IO.Path.GetFileName(p_strArrFile[i]),
                        false);
                }
            }
            catch
            {
                // The list is closed and the temporary folder removed, so copies left by a failed
                // run never make a later run fail.
                if (sr != null) sr.Close();
                if (Directory.Exists(strPath)) Directory.Delete(strPath, true);
                return false;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
            // The base folder handed to the command ends with a backslash.
            strPath = strPath + "\\";

            strResponse = "@" + strPath + "\\" + "response.lst";

            if (p_strArchive.IndexOf(" ") > 0)
            {
                p_strArchive = "\"" + p_strArchive + "\"";
            }

            if (strPath.IndexOf(" ") > 0)
            {
                strPath = "\"" + strPath + "\"";
            }

            if (strResponse.IndexOf(" ") > 0)
            {
                strResponse = "\"" + strResponse + "\"";
            }

            // Three arguments follow the command: the archive, the temporary base folder and the
            // "@"-prefixed response list.
            p_strCmd = p_strCmd + " {0} {1} {2}";

            string strCmd = string.Format(p_strCmd,
                                          p_strArchive,
                                          strPath,
                                          strResponse);

            // The command's result is kept so the temporary folder can be removed first.
            bool blnResult = DLL(strCmd);

            // The path is rebuilt from the assembly folder because strPath may now carry quotes
            // and a trailing backslash. Cleanup runs whether the command succeeded or not.
            Directory.Delete(oAsmFile.DirectoryName + "\\tmp", true);

            return blnResult;
        }

        /// <summary>
        /// 指定したフォルダを圧縮ファイルに加える
        /// </summary>
        /// <param name="p_strCmd">-aコマンドを持つ解凍時に使用するコマンド文字列</param>
        /// <param name="p_strArchive">圧縮対象のアーカイブファイルパス</param>
        /// <param name="p_strFolderName">圧縮するフォルダ名</param>
        /// <param name="p_strWildeName">圧縮ファイルフィルター</param>
        /// <returns>結果</returns>
        public bool Compress(string p_strCmd, string p_strArchive, string p_strFolderName, string p_strWildeName)
        {
            if (p_strArchive.IndexOf(" ") > 0)
            {
                p_strArchive = "\"" + p_strArchive + "\"";
            }

            // The folder and the filter are joined with one backslash. For example, "C:\src" and
            // "*.txt" give "C:\src\*.txt". The whole pattern is quoted if it holds a space.
            if (!p_strFolderName.EndsWith("\\"))
            {
                p_strFolderName = p_strFolderName + "\\";
            }
            p_strFolderName = p_strFolderName + p_strWildeName;
            if (p_strFolderName.IndexOf(" ") > 0)
            {
                p_strFolderName = "\"" + p_strFolderName + "\"";
            }

            p_strCmd = p_strCmd + " {0} {1}";

            string strCmd = string.Format(p_strCmd,
                                          p_strArchive,
                                          p_strFolderName);
            return DLL(strCmd);
        }

        #region private メソッド
        /// <summary>
        /// 指定されたコマンドを実行します。
        /// -a -ax -e -j -dコマンドを実行できます。
        /// </summary>
        /// <param name="p_strCmd">実行したいコマンド</param>
        private bool DLL(string p_strCmd)
        {
            // Every command goes through this method. Only here is the export named by the prefix
            // alone.
            Type delegateType = typeof(_DLL);
            string methodName = m_strLead;
            _DLL MyDel = (_DLL)MethodGen(delegateType, methodName);
            bool retVal = false;
            try
            {
                // Passes no output buffer and a size of 0, so any text output is discarded. A
                // return value of 0 means success, and an exception also counts as failure.
                retVal = (MyDel(m_hWnd, p_strCmd, null, 0) == 0);
            }
            catch
            {
                retVal = false;
            }
            return retVal;
        }
        #endregion
    }
}
