/*
 * Entry point of the print tool, with two modes. First it records the command line in the shared
 * ComObj object, loads settings, and registers archive DLLs by file extension. When a print option
 * is given, it collects files with PrintFileAdd, checks each one with CheckFile, unpacks archives
 * with extract, prints through PrintCtl and then deletes the temp folder, without opening a
 * window. Otherwise a named mutex allows only one GUI instance: the first one runs frmDocPrint,
 * and later ones wake the running window instead. GetFileList turns an XML file list into
 * FileInformation entries.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Collections;
using System.Threading;
using System.Drawing.Printing;
using CALVITRA.Print.Plugin;
using System.Runtime.InteropServices;

namespace CALVITRA.AllPrint
{
  /// <summary>
  /// m_setCtl is set in Main before any file is added, and PrintFileAdd reads it, so Main must load
  /// settings before either print path runs.
  /// </summary>
  public class Startup
  {
    //設定
    private static SettingsCtl m_setCtl;

    /// <summary>
    /// Windows Forms and its dialogs need a single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    static void Main( string[] CmdArgs)
    {
      //------------------
      //コマンドライン保存
      //------------------
      ComObj.getInstance().m_CmdLine = new CmdLine();
      ComObj.getInstance().m_CmdLine.setCommandLine(CmdArgs);
      // NoMsg is set right after the command line is parsed, so every message shown later through
      // Msg follows this option.
      CALVITRA.CLib.Msg.getInstance().NoMsg = ComObj.getInstance().m_CmdLine.IsParmNoMsg();


      // Only the open-list option below sets this back to true.
      ComObj.getInstance().m_DocListOpen = false;
      string strFile;

      //-------------------------------
      // -optfileの指定がある場合
      //-------------------------------
      if(ComObj.getInstance().m_CmdLine.IsParmPageIniFile())
      {
        //イニファイル指定あり
        strFile = ComObj.getInstance().m_CmdLine.upIniFile;
        // A name with no backslash is taken as relative to the current folder, so "page.xml" run
        // from C:\work becomes C:\work\page.xml, while "sub\page.xml" is kept as given.
        if(strFile.IndexOf("\\") < 0)
        {
          //指定がフルパスでないときはカレントフォルダをつける
          //XMLファイルはコマンドラインの指定のみ
          strFile = Path.Combine(Directory.GetCurrentDirectory(),strFile);
        }
        // A file that does not exist is ignored silently and m_XmlFile is left unchanged.
        if(File.Exists(strFile))
        {
          //ページ指定XMLファイルセットしておく
          ComObj.getInstance().m_XmlFile = strFile;
        }
      }

      //------------------
      //設定読み込み
      //------------------
      m_setCtl = CALVITRA.AllPrint.SettingsCtl.getInstance();
      // Settings must be loaded before the command-line print path, which reads PrintConfirmMsg,
      // ExtenFilter, WarringMsg and Link.PrintCmd.
      m_setCtl.LoadSettings();

      //-------------------------
      // アーカイブExtract対応DLL情報の取得
      //-------------------------
      ComObj.getInstance().m_CompressDll = new System.Collections.Hashtable();
      // Both tables are keyed by the lower-cased Exten. PrintFileAdd looks them up with
      // Path.GetExtension, which keeps the dot, so an entry only matches when its Exten has the
      // dot too.
      ComObj.getInstance().m_ExtractDll = new System.Collections.Hashtable();
      CALVITRA.CLib.Lib.ArchiveDllInfo[] AdllInfo = CALVITRA.CLib.Lib.GetArchiveDllInfo();
      if(AdllInfo != null)
      {
        for(int i=0; i < AdllInfo.Length; i++)
        {
          // Each DLL is probed through a short-lived ArchiveCtl, which is disposed at the end of
          // the using block; a DLL that reports version 0 is not registered.
          using(CALVITRA.CLib.ArchiveCtl clsAr = new CALVITRA.CLib.ArchiveCtl(AdllInfo[i].FileName,AdllInfo[i].FunctionName))
          {
            if(clsAr.GetVersion() > 0)
            {
              if(AdllInfo[i].CmdToExtract.Length > 0)
              {
                // Assigning through the indexer means a later DLL with the same extension replaces
                // an earlier one instead of throwing.
                ComObj.getInstance().m_ExtractDll[(AdllInfo[i].Exten.ToLower())] = AdllInfo[i];
              }
              // A DLL counts for compression only when it has both a file command and a folder
              // command.
              if(AdllInfo[i].CmdToCompressFile.Length > 0 && AdllInfo[i].CmdToCompressFolder.Length > 0)
              {
                ComObj.getInstance().m_CompressDll[(AdllInfo[i].Exten.ToLower())] = AdllInfo[i];
              }
            }
          }
        }
      }

      //------------------
      //起動コマンドによって分岐
      //------------------
      if(ComObj.getInstance().m_CmdLine.IsParm())
      {
        //起動コマンドあり
        if(ComObj.getInstance().m_CmdLine.IsParmOpenList())
        {
          //ドキュメントリストを開く
          ComObj.getInstance().m_DocListOpen = true;
        }
        else if(ComObj.getInstance().m_CmdLine.IsParmPrintFile() || 
                ComObj.getInstance().m_CmdLine.IsParmPrintList())
        {
          //-printfile、-printlistがあった場合

          //コマンドライン出力
          string strCmdline = "";
          // Each argument gets a trailing space, so "-printfile a.pdf" is logged as "-printfile
          // a.pdf ".
          foreach(string s in CmdArgs)
          {
            strCmdline = strCmdline + s + " ";
          }
          CALVITRA.CLib.Log.getInstance().Out(CALVITRA.CLib.Log.LogInfo.INFO, 
            MethodInfo.GetCurrentMethod().Name,strCmdline);
          

          // Answering No returns before printing and before the mutex, so nothing is printed and
          // the app just ends.
          if(SettingsCtl.getInstance().Document.PrintConfirmMsg)
          {
            //印刷を行いますか？
            if(CALVITRA.CLib.Msg.getInstance().MsgYesNo(null,"印刷を行いますか？") == DialogResult.No)
              return;
          }


          //コマンド印刷
          s_コマンド印刷();
          //印刷終了したらtempフォルダ削除
          if(Directory.Exists(ComObj.getInstance().m_TempFolder))
            Directory.Delete(ComObj.getInstance().m_TempFolder,true);

          // The command-line print returns before the mutex is checked, so it can run while a GUI
          // instance is open.
          return;
        }
      }
      //------------------       
      //mutex二重起動対応
      Mutex mutex1 = new Mutex(false, "AllPrint for .NET3");
      // A zero timeout does not block; false means another process already owns the named mutex.
      if(mutex1.WaitOne(0, false) == false)
      {
        //既にアプリケーションを起動している場合
        try
        {
          // Any failure while finding or waking the earlier process is swallowed, and this
          // instance then just exits.
          Process previousInstance = CALVITRA.CLib.Lib.GetPreviousProcess();
          CALVITRA.CLib.Lib.WakeupWindow(previousInstance.MainWindowHandle);
        }
        catch{}
      }
      else
      {
        Form frmDocPrint = new frmDocPrint();
        // Run blocks until the main form closes, and the mutex stays owned for all that time.
        Application.Run(frmDocPrint);
      }
      // Keeps the mutex reachable up to this point, so the GC cannot collect it while the form is
      // running.
      GC.KeepAlive(mutex1);

      Application.Exit();
    }

    //------------------
    //コマンドから印刷
    //------------------
    private static void s_コマンド印刷()
    {
      // Disposing PrintCtl at the end of the using block happens on every return path, including
      // cancel and a declined warning, and nothing is printed on those paths.
      using (PrintCtl p_pc = new PrintCtl(null))
      {
        //部数１
        p_pc.Copies = 1;

        //------------------
        //連携情報取得
        //------------------
        using (clsProgressDlg oProg = new clsProgressDlg())
        {
          oProg.Minimum = 0;
          // Maximum counts the command-line entries plus the list files, but Value only advances
          // for command-line entries.
          oProg.Maximum = ComObj.getInstance().m_CmdLine.upFile.Length + ComObj.getInstance().m_CmdLine.upPrintList.Length;
          oProg.Value   = 0;
          oProg.Title   = "読み込み中";
          oProg.ownerForm = null;
          if(ComObj.getInstance().m_CmdLine.IsParmPrintFile())
          {
            //コマンドラインから読み込む
            oProg.Show();
            foreach(string p_strName in ComObj.getInstance().m_CmdLine.upFile)
            {
              oProg.Message = p_strName + "を読み込み中";
              // Cancel is checked before each entry. Returning here skips printing, but Main still
              // deletes the temp folder afterwards.
              if(oProg.Canceled)
              {
                return;
              }
              //フォルダ以下のすべてのファイルをArrayFileに追加する
              //ファイルはファイル情報ビルド
              if(PrintFileAdd(p_strName,p_pc,ComObj.getInstance().m_CmdLine.upPage) == false)
              {
                // False only comes back when the user declines to continue after a warning, and
                // then the whole job is dropped.
                return;
              }
              oProg.Value++;
            }
          }
          if(ComObj.getInstance().m_CmdLine.IsParmPrintList())
          {
            //リストファイルから読み込む
            foreach(string p_strName in ComObj.getInstance().m_CmdLine.upPrintList)
            {
              FileList FL = new FileList();
              // The dialog is passed to FileList, and cancel is checked only after a whole list
              // file has been read.
              FL.getList(p_strName,oProg);
              if(oProg.Canceled)
              {
                return;
              }
              oProg.Message = "読み込みファイルを印刷データに設定中";
              // Files from a list are appended as they are, without the CheckFile filter or the
              // page range that command-line files go through.
              foreach(FileList.FILE_LIST Fl in FL.getData())
              {
                foreach(FileInfoList.FileInformation fi in Fl.files)
                {
                  p_pc.ArrayFile.Add(fi);
                }
              }
            }
          }

        }//using oprog


        //------------------
        //印刷する
        //------------------
        {
          PrintDocument pd = new PrintDocument();
          // A new PrintDocument starts on the system default printer, which is used unless
          // overridden below.
          p_pc.PrinterName = pd.PrinterSettings.PrinterName;
          
          // The printer option applies only if CheckPrinter accepts that name; otherwise the
          // default printer is kept and no message is shown.
          if(ComObj.getInstance().m_CmdLine.IsParmPrinter() && CALVITRA.CLib.PrinterCtl.CheckPrinter(ComObj.getInstance().m_CmdLine.upPrinter))
            p_pc.PrinterName = ComObj.getInstance().m_CmdLine.upPrinter;

          //印刷
          p_pc.PrintOut();
        }
      }//using p_pc PrintCtl

    }

    /// <summary>
    /// Adds one path to p_pc.ArrayFile: a folder or extracted archive recursively, a printable file
    /// directly. Returns false only when the user declines to continue, and true in every other
    /// case, including a path that is neither a file nor a folder.
    /// </summary>
    private static bool PrintFileAdd(string p_strName,PrintCtl p_pc, string p_strPage)
    {
      //拡張子取得
      string strExten = Path.GetExtension(p_strName).ToLower();

      // Example: "a.pdf" run from C:\work becomes C:\work\a.pdf; a name with any backslash is used
      // as given.
      if(p_strName.IndexOf("\\") < 0)
      {
        //フルパスでない場合はカレントフォルダを付与
        p_strName = Path.Combine(Directory.GetCurrentDirectory(),p_strName);
      }

      FileInfoList.FileInformation fi;

      if(Directory.Exists(p_strName))
      {
        //フォルダ名が渡された場合は再帰
        ArrayList arrFiles = new ArrayList();
        // Every file under the folder is collected and added with the same page range; the first
        // false stops the rest of the folder.
        CALVITRA.CLib.Lib.GetAllFiles(p_strName,"*.*",ref arrFiles);
        foreach(string p_filename in arrFiles)
        {
          //再帰
          if(PrintFileAdd(p_filename,p_pc,p_strPage) == false)
          {
            //戻り(エラー)
            return false;
          }
        }
      }
      else if(File.Exists(p_strName))
      {
        //後、圧縮の解凍対応
        if(ComObj.getInstance().m_ExtractDll.ContainsKey(strExten))
        {
          string strFronFolder;
          // An empty folder name means extraction failed and its message was already shown. The
          // archive is skipped and processing goes on. Declining to continue inside the archive
          // drops the whole job, as for any other file.
          extract(p_strName,out strFronFolder);
          // The extracted folder goes back through the folder branch, so an archive inside the
          // archive is unpacked again the same way.
          if(strFronFolder.Length > 0 && PrintFileAdd(strFronFolder,p_pc,p_strPage) == false) // 再帰
            return false;
        }
        else if(CheckFile(p_strName,out fi))
        {
          //ファイルであれば登録
          if(p_strPage.Equals("") == false)
            fi.setProperty("印刷範囲",p_strPage);
          // Files are appended in the order they are found: command-line order first, then folder
          // listing order.
          p_pc.ArrayFile.Add(fi);
        }
        else
        {
          //印刷できないファイル
          String wStrFiles = "印刷不可：" + p_strName;
          // The file is logged whether or not the warning dialog is turned on.
          CALVITRA.CLib.Log.getInstance().Out(CALVITRA.CLib.Log.LogInfo.INFO, 
            MethodInfo.GetCurrentMethod().Name,wStrFiles);

          // When warnings are off, the file is skipped silently and processing goes on.
          if(m_setCtl.Document.WarringMsg)
          {
            wStrFiles = "このファイルは扱えません。継続しますか？\n" + p_strName;
            if(CALVITRA.CLib.Msg.getInstance().MsgYesNo(null,wStrFiles) == 
              DialogResult.No)
              return false;
          }
        }
      }

      return true;
    }
    /// <summary>
    /// Reads an XML list and fills p_arrFI with one entry per File element. Any exception,
    /// including a failed value conversion, returns false, and p_arrFI keeps the entries read
    /// before the failure.
    /// </summary>
    private static bool GetFileList(string p_strName,out ArrayList p_arrFI)
    {

      p_arrFI = new ArrayList();
      XmlReader xr = null;

      try
      {
        XmlReaderSettings xset = new XmlReaderSettings();
        // DTD processing is allowed and the document is validated against its DTD.
        xset.ProhibitDtd = false;
        xset.ValidationType = ValidationType.DTD;
        xr = XmlReader.Create(p_strName,xset);
        // Starts with an object ready, so child elements that come before the first File do not
        // meet a null.
        FileInfoList.FileInformation fi = new FileInfoList.FileInformation();
        while (xr.Read())
        {
          switch(xr.NodeType)
          {
            case XmlNodeType.Element:
              switch(xr.Name)
              {
                case "File":
                  // Each File start element begins a new entry, and the matching end element below
                  // adds it to the list.
                  fi = new FileInfoList.FileInformation();
                  break;
                case "ファイル名":
                  fi.FileName = xr.ReadString();
                  break;
                case "確認":
                  fi.Confirm = Convert.ToBoolean(xr.ReadString());
                  break;
                case "TotalPage":
                  fi.TotalPage = Convert.ToInt32(xr.ReadString());
                  break;
                case "GetInfoTime":
                  fi.GetInfoTime = Convert.ToDateTime(xr.ReadString());
                  break;
                // Each child element of this block becomes a name/value property. Other end
                // elements are skipped, and the loop stops at the block's own closing tag.
                case "印刷設定":
                  if(xr.IsEmptyElement == false)
                  {
                    while(xr.Read())
                    {
                      if(xr.NodeType == XmlNodeType.EndElement)
                      {
                        if(xr.LocalName.Equals("印刷設定"))
                        {
                          break;
                        }
                        else
                        {
                          continue;
                        }
                      }

                      if(xr.NodeType == XmlNodeType.Element)
                      {
                        string strValue = xr.ReadString();
                        fi.setProperty(xr.Name,strValue);
                      }

                    }
                  }
                  break;
              }
              break;
            case XmlNodeType.EndElement:
              if(xr.Name.Equals("File"))
              {
                p_arrFI.Add(fi);
              }
              break;
          }
        }
        return true;
      }
      catch
      {
        return false;
      }
      finally
      {
        // The reader is closed on success and on failure alike.
        if(xr != null) xr.Close();
      }
    }
    //---------------------
    //印刷できるファイルかどうか
    //---------------------
    private static bool CheckFile(string p_strFileName,out FileInfoList.FileInformation fi)
    {
      string strExten = Path.GetExtension(p_strFileName);

      //条件を","で分解
      string strExtenFilter = SettingsCtl.getInstance().Document.ExtenFilter;

      fi = new FileInfoList.FileInformation();

      // An empty filter lets every extension pass. With "pdf,txt", a file named a.PDF gives
      // ".PDF", which matches "." + "PDF".
      if(strExtenFilter.Equals("") == false)
      {
        string[] strFilter = strExtenFilter.Split(',');

        //配列をひとつづつ調べる
        bool wFilter = false;
        for(int i=0;i < strFilter.Length ; i++)
        {
          if(strExten.ToUpper().Equals("." + strFilter[i].ToUpper()))
          {
            wFilter = true;
            break;
          }
        }
        if(wFilter == false)
        {
          //条件に合致する拡張子でない場合は戻る
          return false;
        }
      }

      // The Length check keeps Substring(1) valid for files with no extension. The key is the
      // extension without its dot, in lower case, such as "pdf".
      if(strExten.Length > 0 && SettingsCtl.getInstance().Link.PrintCmd.ContainsKey(strExten.Substring(1).ToLower()) == true)
      {
        //外部引数で印刷を実行する場合はここでがんばる
        fi = CALVITRA.AllPrint.FileInfoList.GetFileInfo(p_strFileName);
        return true;
      }

      //プラグイン初期化
      PrintPluginMng ppm = PrintPluginMng.getInstance();

      for(int i=0 ; i < ppm.Count; i++)
      {
        // A plugin is used only when ppm[ppm[i]] is true; its info is then looked up in m_Plugins
        // by the same key.
        if(ppm[ppm[i]])
        {
          //プラグイン情報
          PrintPluginInfo pinf = (PrintPluginInfo) ComObj.getInstance().m_Plugins[ppm[i]];

          // A new plugin instance is created for every file tested and disposed afterwards; a null
          // instance is skipped.
          using(IPrintPlugin pp = pinf.CreateInstance())
          {
            if(pp == null)
              continue;

            // Exten lists extensions separated by semicolons, and "*" matches any extension. The
            // first plugin whose isPrint returns true wins.
            string[] strExt = pp.Exten.Split(';');
            for (int j=0; j < strExt.Length;j++)
            {
              if(strExten.ToLower().Equals("." + strExt[j].ToLower()) || strExt[j].Equals("*"))
              {
                if(pp.isPrint(p_strFileName))
                {
                  //条件に合致した場合ファイル情報を取得
                  fi = CALVITRA.AllPrint.FileInfoList.GetFileInfo(p_strFileName);

                  //連携情報の取得
                  fi.TotalPage = pp.TotalPage;
                  // TotalPage and UpdateTime are read after isPrint.
                  fi.GetInfoTime = pp.UpdateTime;

                  //連携プロパティの取得
                  if(pp.PropertyOptNames != null)
                  {
                    foreach(string strProp in pp.PropertyOptNames)
                    {
                      fi.setProperty(strProp,pp.getOptProperty(strProp));
                    }
                  }

                  return true;
                }
              }
            }
          }
        }
      }

      // No plugin accepted the file.
      return false;

    }

    //解凍status
    private static void extract(string psFileName,out string strFronFolder)
    {
      strFronFolder = "";

      // The DLL entry is found by the lower-cased extension, so callers must check
      // m_ExtractDll.ContainsKey first.
      using(CLib.ArchiveCtl clsArcCtl = new CLib.ArchiveCtl(((CALVITRA.CLib.Lib.ArchiveDllInfo) ComObj.getInstance().m_ExtractDll[(Path.GetExtension(psFileName).ToLower())]).FileName , ((CALVITRA.CLib.Lib.ArchiveDllInfo) ComObj.getInstance().m_ExtractDll[(Path.GetExtension(psFileName).ToLower())]).FunctionName))
      {
        CALVITRA.CLib.Lib.ArchiveDllInfo Dllinfo = ((CALVITRA.CLib.Lib.ArchiveDllInfo) ComObj.getInstance().m_ExtractDll[(Path.GetExtension(psFileName).ToLower())]);

        //ちぇっくバージョン
        if(clsArcCtl.GetVersion() == 0)
        {
          CALVITRA.CLib.Msg.getInstance().ErrMsg(null,Dllinfo.FileName + "がインストールされていません。");
          return;
        }
        //ちぇっくステータス実行中はだめだよ
        if(clsArcCtl.GetRunning())
        {
          CALVITRA.CLib.Msg.getInstance().ErrMsg(null,Dllinfo.FileName + "は動作中です。");
          return;
        }

        if(!clsArcCtl.CheckArchive(psFileName))
        {
          CALVITRA.CLib.Msg.getInstance().ErrMsg(null,"対応書庫ではありません。");
          return;

        }

        //一時フォルダに解凍
        string currentDir = ComObj.getInstance().m_TempFolder;
        // The archive is unpacked into m_TempFolder using the DLL's extract command.
        if(!(clsArcCtl.ExtractMakeDir(Dllinfo.CmdToExtract,psFileName , currentDir)))
        {
          CALVITRA.CLib.Msg.getInstance().ErrMsg(null,"解凍に失敗しました。");
          clsArcCtl.Dispose();
          return;
        }

        strFronFolder = currentDir;
        // Adds a separator only when the temp path does not already end with one.
        if(strFronFolder.EndsWith("\\"))
        {
          strFronFolder = strFronFolder + Path.GetFileNameWithoutExtension(psFileName);
        }
        else
        {
          strFronFolder = strFronFolder + "\\" + Path.GetFileNameWithoutExtension(psFileName);
        }
      }
    }
  }
}
