/*
 * Wraps a multi-select OpenFileDialog for picking files, and also offers small helpers for paths,
 * subfolders and file existence. The constructor sets up the dialog with a title, a filter for
 * Office, text, PDF and all files, and multi-select. Callers can then change its start folder,
 * filter or title before showing it. After a successful pick, the dialog remembers the chosen
 * folder as its next starting point. Exceptions from showing the dialog or from the existence
 * check are reported through Msg and turned into null or false.
 */
using System;
using System.Collections;       //  配列格納
using System.Diagnostics;       //  プロセス起動  
using System.Collections.Generic;  //  汎用Collection 

using System.Runtime.InteropServices;
using System.Windows.Forms;     //  Screenクラスの参照取得
using System.IO;                //  ストリーム書き込み
using System.Text;              //  文字列書き込み

namespace CALVITRA.CLib{
    /// <summary>
    /// 外部ファイルの呼び出しを行う
    /// </summary>
    public partial class FileCon{
        private Lib lib;
        /// <summary>
        /// 開きなおき位置 
        /// </summary>
        private string m_defFolder;

        #region Sysデータ取り込み用
        /// <summary>
        /// OFD フォルダ選択ダイヤログ
        /// </summary>
        System.Windows.Forms.OpenFileDialog m_oFile = new System.Windows.Forms.OpenFileDialog();
        /// <summary>
        /// OFD 保存ダイヤログ
        /// </summary>
        System.Windows.Forms.SaveFileDialog m_sFile = new System.Windows.Forms.SaveFileDialog();

        #endregion

        #region API
        /*フォルダ選択*/
        [DllImport("shell32.dll")]
        private static extern int SHBrowseForFolder(ref BROWSEINFO lpbi);
        #endregion

        /// <summary>
        /// 初期化
        /// </summary>
        public FileCon(){
            lib = new Lib();            
            // Sets up the dialog once, so its settings last for the life of this instance.
            ini_openFileDlgStruct("");
        }

        /// <summary>
        /// 後処理
        /// </summary>
        ~FileCon(){      
        }

        /// <summary>
        /// デフォルトフォルダの変更
        /// </summary>
        public void ChengeStartFolder(string pstrFolder) {
            // A null folder leaves the current starting folder unchanged.
            f_chenge_openFileDlgStruct(pstrFolder);
        }

        /// <summary>
        /// openFileDialogを表示
        /// </summary>
        /// <returns>ファイル名配列</returns>
        public string[] openFileDlg() {
            // Returns null when the user cancels or when showing the dialog throws.
            return f_openFileDlg();
        }
        /// <summary>
        /// ofd　のFilterプロパティ変更
        /// </summary>
        /// <param name="psFilter"></param>
        public void openFileDlgStructFilter(string psFilter) {
            // The string must follow the dialog's "label|pattern" pair format. An invalid filter
            // makes the Filter setter throw.
            f_openFileDlgStructFilter(psFilter);
        }
        /// <summary>
        /// ofd　のTitleプロパティ変更
        /// </summary>
        /// <param name="psTitle"></param>
        public void openFileDlgStructTitle(string psTitle) {
            f_openFileDlgStructTitle(psTitle);
        }
        /// <summary>
        /// 指定したパスの拡張子なしファイル名を取得
        /// </summary>
        /// <param name="psPath"></param>
        /// <returns></returns>
        public string f_getFileNameNoExten(string psPath){
            return Path.GetFileNameWithoutExtension(psPath);
        }
        /// <summary>
        /// 指定したパスのファイル名を取得
        /// </summary>
        /// <param name="psPath"></param>
        /// <returns></returns>
        public string f_getFileName(string psPath) {
            return Path.GetFileName(psPath);
        }

        /// <summary>
        /// フォルダ内のフォルダ取得
        /// </summary>
        /// <param name="psFolder"></param>
        /// <returns>フォルダパス一覧</returns>
        public ArrayList GetFiles(string psFolder) {
            // Returns only the immediate subfolders of the given folder, not files and not deeper
            // levels.
            return f_DirFile(psFolder);
        }

        /// <summary>
        /// ファイル存在チェック
        /// </summary>
        /// <param name="psFileName"></param>
        /// <returns></returns>
        public bool FileExsist(string psFileName) 
        {
            // Returns false both for a missing file and for a path that cannot be parsed. In the
            // second case an error message is shown first.
            return f_CheckExsist(psFileName);
        }

        #region プライベート

        /// <summary>
        /// OFD 初期化
        /// </summary>
        /// <param name="pstrStartFolder">開くフォルダ名</param>
        private void ini_openFileDlgStruct(string pstrStartFolder){
            //初期化
            m_oFile.Title = "ファイルを開く";
            // Holds four label/pattern pairs separated by '|', with the patterns inside one pair
            // separated by ';'.
            m_oFile.Filter = "OFFICE文書ファイル(*.xls, *.xlsx, *.xlsm, *.xlsd, *.doc, *.docx, *.docm, *.ppt, *.pptx, *.pptm, *.vsd)" +
                            "|*.xls;*.xlsx;*.xlsm;*.xlsd;*.doc;*.docx;*.docm;*.ppt;*.pptx;*.pptm;*.vsd" +
                            "|テキスト文書ファイル (*.txt)|*.txt" +
                            "|PDF文書ファイル (*.pdf)|*.pdf" +
                            "|すべてのファイル(*.*) | *.*";
            m_oFile.FilterIndex = 0;
            // With multi-select on, FileNames may hold several paths.
            m_oFile.Multiselect = true;
            m_oFile.FileName = "";
            m_oFile.AddExtension = true;
            m_oFile.DereferenceLinks = true;
            // RestoreDirectory is false, which together with the update after OK lets the next
            // dialog open where the last pick was made.
            m_oFile.RestoreDirectory = false;

            f_chenge_openFileDlgStruct(pstrStartFolder);
        }

        /// <summary>
        /// ofd　の初期フォルダ変更
        /// </summary>
        /// <param name="pstrStartFolder"></param>
        private void f_chenge_openFileDlgStruct(string pstrStartFolder) {
            // An empty string is still applied, but null is ignored.
            if(pstrStartFolder != null){
                m_oFile.InitialDirectory = pstrStartFolder;
            }
        }
        /// <summary>
        /// ofd　のFilterプロパティ変更
        /// </summary>
        /// <param name="psFilter"></param>
        private void f_openFileDlgStructFilter(string psFilter) {
            m_oFile.Filter = psFilter;
        }
        /// <summary>
        /// ofd　のTitleプロパティ変更
        /// </summary>
        /// <param name="psTitle"></param>
        private void f_openFileDlgStructTitle(string psTitle) {
            m_oFile.Title = psTitle;
        }

        /// <summary>
        /// ofd実行
        /// </summary>
        /// <returns></returns>
        private string[] f_openFileDlg() {
            string[] rtnStrings = null;            
            try{  
                m_oFile.ShowHelp = true;
                // Any result other than OK leaves rtnStrings as null.
                if (m_oFile.ShowDialog() == DialogResult.OK) {
                    // Stores the chosen file's folder as the next starting folder.
                    m_oFile.InitialDirectory = Path.GetDirectoryName(m_oFile.FileName);
                    m_defFolder = m_oFile.InitialDirectory;

                    // FileNames holds every selected path, even when only one file was chosen.
                    rtnStrings = m_oFile.FileNames;
                }
            } catch (Exception ex) {
                Msg.getInstance().ErrMsg(null, ex.Message);
            }
            return rtnStrings;
        }

        /// <summary>
        /// フォルダ内のフォルダ取得   
        /// </summary>
        /// <param name="psFolder"></param>
        /// <returns></returns>
        private ArrayList f_DirFile(string psFolder) {
            System.IO.FileAttributes attribute;
            ArrayList lis = new ArrayList();
            
                // GetAttributes throws for a missing path. This method does not catch that, so the
                // exception reaches the caller of GetFiles.
                attribute = File.GetAttributes(psFolder);
                // A file path yields an empty list instead of an error.
                if ((attribute & FileAttributes.Directory) == FileAttributes.Directory) {
                    foreach (string strtmp in Directory.GetDirectories(psFolder)) {
                        lis.Add(strtmp);
                    }
                }
            
            return lis;
        }

        /// <summary>
        /// ファイル存在チェック
        /// </summary>
        /// <param name="psFileName"></param>
        /// <returns></returns>
        private bool f_CheckExsist(string psFileName) {
            FileInfo info = null;
            bool rtnBool = false;
            try {
                info = new FileInfo(psFileName);


                // FileInfo.Exists is false for a directory, so a folder path returns false.
                if (info.Exists) {
                    rtnBool = true;
                }else{
                    rtnBool = false;
                }
            }catch (Exception ex) {
                // Reached for paths that FileInfo cannot accept. The message is shown and the
                // result is false.
                Msg.getInstance().ErrMsg(null, ex.Message);
                rtnBool = false;
            }finally{
                info = null;
            }

            return rtnBool;
        }
        #endregion
    }

    /// <summary>
    /// SHBrowseForFolder のパラメータ（Win32 BROWSEINFO）
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct BROWSEINFO
    {
        /// <summary>
        /// Field order and types follow the Win32 BROWSEINFO layout. Reordering or retyping them
        /// would break the SHBrowseForFolder call.
        /// </summary>
        public IntPtr hwndOwner;
        public IntPtr pidlRoot;
        public string pszDisplayName;
        public string lpszTitle;
        public uint ulFlags;
        public IntPtr lpfn;
        public IntPtr lParam;
        public int iImage;
    }
}
