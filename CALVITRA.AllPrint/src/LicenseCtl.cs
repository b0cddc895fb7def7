/*
 * Decides whether a license is present by reading the first line of a key file in the application
 * folder. It compares that line with the lowercase hex MD5 of each of five fixed edition strings,
 * and a match records an edition name plus the rest of the file as a comment. One instance is
 * created when the class loads, and its constructor already runs the check. CheckLicenseTab and
 * CheckLicenseFile call CheckKey again; only when no license is found do they show a message and
 * refuse counts at or above their limits.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;

using CALVITRA.CLib;

namespace CALVITRA.AllPrint
{
	/// <summary>
	/// ライセンス情報クラス
	/// </summary>
	public class LicenseCtl
	{
        private const string KEY_FILE = "AllPrint3.lic";
        private const string PAS_SINGLE = "AllPrint3_Single";
        private const string PAS_10USER = "AllPrint3_10User";
		private const string PAS_20USER = "AllPrint3_20User";
		private const string PAS_INFINITY = "AllPrint3_Infinity";
        private const string PAS_BETA = "AllPrint3_Beta";

		/// <summary>
		/// タブ最大処理ライセンス
		/// </summary>
		private const int C_LICENSE_MAX_TAB = 2;

		/// <summary>
		/// ファイル最大処理ライセンス
		/// </summary>
		private const int C_LICENSE_MAX_FILE = 10;

		/// <summary>ライセンス名称</summary>
		private string m_strName;
		/// <summary>コメント</summary>
		private string m_strComment;
		/// <summary>ライセンスインスタンス</summary>
		private static LicenseCtl license = new LicenseCtl();

		/// <summary>
		/// Constructor
		/// </summary>
		private LicenseCtl()
		{
			m_strName = "";
			m_strComment = "";
			// The result is ignored here. A successful check leaves m_strName non-empty, so every
			// later CheckKey call returns early without touching the file.
			CheckKey();
		}
		/// <summary>
		/// ライセンス名称
		/// </summary>
		public string LicenceName
		{
			get { return m_strName; }
		}
		/// <summary>
		/// コメント
		/// </summary>
		public string Comment
		{
			get { return m_strComment; }
		}
		/// <summary>
		/// LicenseCtlのインスタンス取得
		/// </summary>
		/// <returns>LicenseCtlのインスタンス</returns>
		public static LicenseCtl getInstance()
		{
			return license;
		}
        /// <summary>
        /// 選択方法からライセンスを持っているかチェック
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="p_TabCnt">選択中ファイルと登録ファイルのタブ数</param>
        /// <returns></returns>
        public bool CheckLicenseTab(IWin32Window owner, int p_TabCnt)
        {
            if (!CheckKey())
            {
                // The limit is inclusive: with C_LICENSE_MAX_TAB at 2, a count of 1 passes and a
                // count of 2 is refused.
                if (p_TabCnt >= C_LICENSE_MAX_TAB)
                {
                    Msg.getInstance().Infomation(owner, "タブを" + C_LICENSE_MAX_TAB.ToString() + "個以上処理するにはライセンスを購入する必要があります。");
                    return false;
                }
            }
            return true;
        }

        public bool CheckLicenseFile(IWin32Window owner, int p_FileCnt)
        {
            if (!CheckKey())
            {
                // Same inclusive rule as for tabs: when unlicensed, 9 files pass and 10 are
                // refused.
                if (p_FileCnt >= C_LICENSE_MAX_FILE)
                {
                    Msg.getInstance().Infomation(owner, "ファイルを" + C_LICENSE_MAX_FILE.ToString() + "以上処理するにはライセンスを購入する必要があります。");
                    return false;
                }
            }
            return true;
        }

		/// <summary>
		/// Key有無チェック
		/// </summary>
		/// <returns>ライセンス有無</returns>
		public bool CheckKey()
		{
			// A non-empty name means an earlier call already matched. An unmatched or missing key
			// is read from disk again on every call, so a key file placed while running is picked
			// up at the next check.
			if (!LicenceName.Equals(""))
			{
				return true;
			}

			string strPath = Lib.GetAppPath() + "\\" + KEY_FILE;
			if (!File.Exists(strPath))
			{
				return false;
			}

			string strKey = "";
			string strComment = "";
			using (StreamReader sr = new StreamReader(strPath, Encoding.Default))
			{
				// The first line is the key and everything after it becomes the comment. An empty
				// file makes ReadLine return null, which is handled below.
				strKey = sr.ReadLine();
				strComment = sr.ReadToEnd();
			}

			if (strKey == null)
			{
				return false;
			}

			// The match is an exact, case-sensitive string comparison with the 32-character
			// lowercase hex hash, so a key written in upper case or with trailing spaces does not
			// match.
			if (strKey.Equals(GetKeyData(PAS_SINGLE)))
			{
				m_strName = "Single";
			}
			else if (strKey.Equals(GetKeyData(PAS_10USER)))
			{
				m_strName = "10-User";
			}
			else if (strKey.Equals(GetKeyData(PAS_20USER)))
			{
				m_strName = "20-User";
			}
			else if (strKey.Equals(GetKeyData(PAS_INFINITY)))
			{
				m_strName = "Infinity";
			}
			else if (strKey.Equals(GetKeyData(PAS_BETA)))
			{
				m_strName = "BETA";
			}
			else
			{
				return false;
			}

			// The comment is stored only after a key matched, so an unlicensed instance keeps an
			// empty comment.
			m_strComment = strComment;
			return true;
		}

		/// <summary>
		/// KEYワード変換
		/// </summary>
		/// <param name="key">変換元文字列</param>
		/// <returns>変換後文字列</returns>
		private string GetKeyData(string key)
		{
			string strResult = "";
			try
			{
				// Hashes the UTF-8 bytes of the text with MD5 and appends each of the 16 bytes as
				// two lowercase hex digits ("x2"), giving a 32-character string.
				MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
				StringBuilder sb = new StringBuilder();
				foreach (byte b in hash)
				{
					sb.Append(b.ToString("x2"));
				}
				strResult = sb.ToString();
			}
			catch
			{
				strResult = "error";
			}
			return strResult;
		}
	}
}
