/*
 * Adds shell and system printer operations to PrinterBase: opening a printer's properties dialog,
 * checking that a name is among the installed printers, and making a printer the system default.
 * The properties dialog goes through the SHInvokePrinterCommand import with a PrintAction code,
 * and a failure comes back as the ApplicationException built by ThrowError. The static members
 * need no open handle.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;

namespace CALVITRA.CLib
{
   public class PrinterCtl : PrinterBase
   {
      public PrinterCtl()
      {
      }

      /// <summary>
      /// [プリンタの構成]を開く(印判モードアップ)
      /// </summary>
      public void OpenProperties(IntPtr p_hWnd)
      {
         // With no name given, the default printer from PrinterBase.GetDefaultPrinterName is used.
         OpenProperties(p_hWnd, PrinterBase.GetDefaultPrinterName());
      }
      /// <summary>
      /// [プリンタの構成]を開く(印判モードアップ)
      /// </summary>
      public void OpenProperties(IntPtr p_hWnd, string p_strPrinterName)
      {
         // The last argument 1 asks for a modal dialog, and the second buffer is empty for this
         // action.
         bool result = SHInvokePrinterCommand(p_hWnd,
                           (uint)PrintAction.Properties, p_strPrinterName, "", 1);

         if (!result)
         {
            throw ThrowError(Marshal.GetLastWin32Error(), "プロパティを開けませんでした");
         }
      }

      /// <summary>
      /// プリンタチェック
      /// 引数のプリンタがWindowにあるかチェック
      /// </summary>
      /// <param name="p_strPrinterName"></param>
      /// <returns></returns>
      public static bool CheckPrinter(string p_strPrinterName)
      {
          bool rtPrName = false;

          foreach (string strPrinterName in PrinterSettings.InstalledPrinters)
          {
              // Equals is exact and case-sensitive, so a name that differs only in case gives
              // false; an empty installed list also gives false.
              if (strPrinterName.Equals(p_strPrinterName))
              {
                  rtPrName = true;
                  break;
              }
          }

          return rtPrName;
      }

      /// <summary>
      /// 指定プリンタをデフォルトプリンタに設定
      /// </summary>
      /// <param name="printerName"></param>
      public static void SetDefaultPrinter(string printerName)
      {
          // The WScript.Network object is created late-bound through its ProgID, and its
          // SetDefaultPrinter method is invoked by name with the printer name as its one argument.
          Type WSHtype = Lib.GetTypeFromProgID("WScript.Network");
          object WSHobject = Activator.CreateInstance(WSHtype);
          WSHtype.InvokeMember("SetDefaultPrinter", BindingFlags.InvokeMethod, null, WSHobject, new object[] { printerName });
      }
      #region EntryPoint
      /// <summary>
      /// Action codes are cast to uint for SHInvokePrinterCommand; within this class only
      /// Properties is used.
      /// </summary>
      private enum PrintAction : int
      {
         /// <summary>印刷キューを開く</summary>
         Open = 0,
         /// <summary>[プリンタの構成]を開く</summary>
         Properties = 1,
         /// <summary>
         /// ネットワーク プリンタのインストール。標準のユーザ インターフェイスの表示を表わすプリンタ短縮名は無効である。
         /// </summary>
         NetInstall = 2,
         /// <summary>ネットワーク プリンタ接続の作成</summary>
         NetInstallLink = 3,
         /// <summary>
         /// テスト印刷ページの表示。
         /// プリンタ短縮名は無効(nullを入れる)である。
         /// </summary>
         TestPage = 4,
         OpenNetPrn = 5,
         /// <summary>
         /// プリンタの [文書の初期設定] ダイアログ ボックスの表示。
         /// プリンタ短縮名は無効である。
         /// </summary>
         DocumentDefaults = 6,
         /// <summary>プリント サーバ プロパティのダイアログを表示する</summary>
         ServerProperties = 7
      }
      #endregion
   }
}
