/*
 * Writes one formatted line per call to a text log file through a single shared Log instance,
 * filtering each entry by a bit mask of enabled levels. Callers set FileName and Output, and
 * optionally Backup and LogSize, on the instance from getInstance, then call Out. When the file
 * has grown past LogSize, Out can first append its content to a ".bak" file, then deletes it and
 * starts a fresh one. All files are read and written as shift_jis.
 */
using System;
using System.IO;
using System.Text;

namespace CALVITRA.CLib
{
    public class Log
    {

        /// <summary>
        /// Kinds of entry passed to Out. These are not bit flags, and their numeric values do not
        /// match the Output mask constants below.
        /// </summary>
        public enum LogInfo
        {
            ERROR = 0,
            WARING = 1,
            INFO = 2,
            DEBUG = 3,
            /// <summary>詳細トレース（DEBUG の出力ビットで出力）</summary>
            TRACE = 4,
            /// <summary>アプリケーション例外（ERROR の出力ビットで出力）</summary>
            APPLICATION = 5,
            /// <summary>画面で捕まえた例外（WARING の出力ビットで出力）</summary>
            Exclamation = 6
        }
        /// <summary>
        /// Bit flags combined with | into Output. For example, ERROR|WARING = 3 writes ERROR,
        /// APPLICATION, WARING and Exclamation entries and drops INFO, DEBUG and TRACE.
        /// </summary>
        public const int ERROR = 1;
        public const int WARING = 2;
        public const int INFO = 4;
        public const int DEBUG = 8;

        private static Log m_Log = null;
        /// <summary>
        /// Out locks on this static object so that the size check, backup, delete and append for
        /// one entry finish before another thread's entry starts.
        /// </summary>
        private static Object lockObj = new Object();

        private int m_iLogSize;
        private string m_strFileName;
        private bool m_blnBackup;
        private int m_iOutput;

        /// <summary>
        /// With these defaults nothing is written until both FileName and a non-zero Output are
        /// set.
        /// </summary>
        private Log()
        {
            m_strFileName = "";
            m_blnBackup = false;
            m_iLogSize = 65536;
            m_iOutput = 0;
        }
        /// <summary>
        /// ファイル名を設定します。
        /// </summary>
        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        /// <summary>
        /// バックアップ処理を行う場合 true を設定します。
        /// </summary>
        public bool Backup
        {
            get { return m_blnBackup; }
            set { m_blnBackup = value; }
        }
        /// <summary>
        /// ログファイルのサイズを指定すします。
        /// デフォルト値は 65536 (64Kbyte)
        /// </summary>
        public int LogSize
        {
            get { return m_iLogSize; }
            set { m_iLogSize = value; }
        }
        /// <summary>
        /// ログの出力レベルを指定します。
        /// ・DEBUG以下のログを出力する場合、プロジェクトのビルド後イベントで、
        ///   それぞれの定数(例：INFO,DEBUG) を論理和で加えた値を指定します。
        /// ・何も出力しない場合は 0 を指定してください（デフォルト）
        /// </summary>
        public int Output
        {
            get { return m_iOutput; }
            set { m_iOutput = value; }
        }

        /// <summary>
        /// Returns the one shared instance, creating it on the first call, so every caller sees the
        /// same settings.
        /// </summary>
        public static Log getInstance()
        {
            if (m_Log == null)
            {
                m_Log = new Log();
            }
            return m_Log;
        }

        /// <summary>
        /// ログにメッセージを書き込みます。
        /// </summary>
        /// <param name="logInfo">ログの種別</param>
        /// <param name="method">メソッド名</param>
        /// <param name="msg">メッセージ</param>
        public void Out(LogInfo logInfo, string method, string msg)
        {
            lock (lockObj)
            {

                // A zero mask, or a null, empty or whitespace file name, silently discards the
                // message.
                if (m_iOutput == 0) { return; }
                if (m_strFileName == null) { return; }
                if (m_strFileName.Trim().Length == 0) { return; }
                StringBuilder sb = new StringBuilder();
                // The timestamp uses the current culture's default DateTime format.
                sb.AppendFormat("[{0}]", DateTime.Now);
                // A LogInfo value outside the seven named ones, such as (LogInfo)7, matches no
                // branch. It is written with no level tag whenever Output is non-zero.
                if (logInfo == LogInfo.TRACE)
                {
                    if ((m_iOutput & DEBUG) == 0) { return; }
                    sb.Append("[TRACE]");
                }
                else if (logInfo == LogInfo.APPLICATION)
                {
                    if ((m_iOutput & ERROR) == 0) { return; }
                    sb.Append("[APPLICATION]");
                }
                else if (logInfo == LogInfo.Exclamation)
                {
                    if ((m_iOutput & WARING) == 0) { return; }
                    sb.Append("[Exclamation]");
                }
                else if (logInfo == LogInfo.DEBUG)
                {
                    if ((m_iOutput & DEBUG) == 0) { return; }
                    sb.Append("[DEBUG]");
                }
                else if (logInfo == LogInfo.ERROR)
                {
                    if ((m_iOutput & ERROR) == 0) { return; }
                    sb.Append("[ERROR]");
                }
                else if (logInfo == LogInfo.INFO)
                {
                    if ((m_iOutput & INFO) == 0) { return; }
                    sb.Append("[INFO]");
                }
                else if (logInfo == LogInfo.WARING)
                {
                    if ((m_iOutput & WARING) == 0) { return; }
                    sb.Append("[WARING]");
                }
                // The resulting line looks like "[timestamp][LEVEL]【method】msg". A null msg
                // appends nothing.
                sb.AppendFormat("【{0}】", method);
                sb.Append(msg);

                //
                // バックアップの処理
                //
                StreamWriter writer = null;
                // Rotation starts only when the file is strictly larger than LogSize bytes. With
                // the default 65536, a 65537-byte file is rotated and a 65536-byte file is not.
                if (m_blnBackup && File.Exists(m_strFileName))
                {
                    FileInfo fileInfo = new FileInfo(m_strFileName);
                    if (fileInfo.Length > m_iLogSize)
                    {
                        String strContent = "";
                        StreamReader reader = null;
                        try
                        {
                            reader = new
                                StreamReader(m_strFileName,
                                           Encoding.GetEncoding("shift_jis"));
                            // If reading fails, strContent stays empty, and only a blank line
                            // reaches the .bak file before the original is deleted below.
                            strContent = reader.ReadToEnd();
                        }
                        catch
                        {

                        }
                        finally
                        {
                            if (reader != null)
                            {
                                reader.Close();
                                reader = null;
                            }
                        }
                        try
                        {
                            // The .bak file is opened in append mode, so each rotation adds the
                            // old content after that of earlier rotations.
                            writer = new StreamWriter(m_strFileName + ".bak",
                                                      true, Encoding.GetEncoding("shift_jis"));
                            writer.WriteLine(strContent);
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            if (writer != null)
                            {
                                writer.Close();
                                writer = null;
                            }
                        }
                    }
                }
                // This check runs whether or not Backup is set, so with Backup false an oversized
                // file is simply deleted. File.Delete sits outside any try, so a failure here
                // propagates to the caller.
                if (File.Exists(m_strFileName))
                {
                    FileInfo fileInfo = new FileInfo(m_strFileName);
                    if (fileInfo.Length > m_iLogSize)
                    {
                        File.Delete(m_strFileName);
                    }
                }
                try
                {
                    // Append mode creates the file when it is missing. Write failures are
                    // swallowed, so the entry is dropped rather than thrown.
                    writer = new StreamWriter(m_strFileName, true,
                                              Encoding.GetEncoding("shift_jis"));
                    writer.WriteLine(sb.ToString());
                }
                catch (Exception)
                {

                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Close();
                        writer = null;
                    }
                }
            }

        }
    }
}
