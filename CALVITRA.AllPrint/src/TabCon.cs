/*
 * Manages a TabControl in which each tab holds one details ListView of files, with the seven
 * columns set in the parallel arrays. It gives new tabs unique names, renames them in place
 * through a TextBox laid over the tab, and inserts, deletes and navigates tabs. It builds and
 * edits rows from FileInformation, with FileNo kept in each row's Tag. Every list method works on
 * the selected tab's first control, which AddTab sets to that tab's ListView. Clicking a header
 * sorts by that column through a shared ListViewItemComparer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using CALVITRA.CLib;

namespace CALVITRA.AllPrint
{
  public class TabCon
  {
    /// <summary>
    /// Holds the caller's TabControl; all tab and list operations act on it directly.
    /// </summary>
    private System.Windows.Forms.TabControl m_tCon;

    //ソート用の配列
    private ListViewItemComparer m_listVICom;

    private readonly string[] COLUMN_NAME   = {"ファイル名", "フォルダ名", "サイズ", "種類", "更新日時", "ページ", "印刷設定"};
    /// <summary>
    /// Index i in the three arrays describes the same column. A width of -2 tells WinForms to size
    /// the column to its header.
    /// </summary>
    private readonly int[] COLUMN_Width      = {180      , 80         , -2    , 100  , -2      ,  -2     , -2       };
    private readonly System.Windows.Forms.HorizontalAlignment[] COLUMN_Alignment 
      = {HorizontalAlignment.Left  , HorizontalAlignment.Left, 
      HorizontalAlignment.Right , HorizontalAlignment.Left,
      HorizontalAlignment.Left  , HorizontalAlignment.Right,
      HorizontalAlignment.Left };

    public TabCon (ref TabControl p_tcon)
    {
      this.m_tCon =  p_tcon;

      m_listVICom = new ListViewItemComparer();
      // Each mode lines up with the column of the same index, but ColumnClick only sorts columns 0
      // to 4.
      m_listVICom.ColumnModes = new ListViewItemComparer.ComparerMode[]{
        ListViewItemComparer.ComparerMode.String,
        ListViewItemComparer.ComparerMode.String,
        ListViewItemComparer.ComparerMode.Integer,
        ListViewItemComparer.ComparerMode.String,
        ListViewItemComparer.ComparerMode.DateTime,
        ListViewItemComparer.ComparerMode.String,
        ListViewItemComparer.ComparerMode.String,
        ListViewItemComparer.ComparerMode.String
      };
    }

    /// <summary>
    /// Only drops the reference to the TabControl; the control itself is not disposed.
    /// </summary>
    ~TabCon()
    {
      this.m_tCon = null;
    }

    /// <summary>
    /// Picks the smallest n from 1 up such that "無題(n)" is not already a tab name. With tabs 無題(1)
    /// and 無題(3), the new tab is 無題(2).
    /// </summary>
    public void AddTab()
    {
      int wTabNo = 0;
      if (this.m_tCon.TabCount == 0)
      {
        wTabNo = 1;
      }
      else
      {
        bool blnFlag = false;

        do
        {
          blnFlag = false;
          wTabNo++;
          foreach (TabPage tpgChk in this.m_tCon.TabPages)
          {
            if (tpgChk.Text.Equals("無題(" + wTabNo.ToString() + ")"))
            {
              blnFlag = true;
              break;
            }
          }

        } while (blnFlag);
      }
      AddTab("無題(" + wTabNo.ToString() + ")");
    }

    /// <summary>
    /// The ListView is the page's only control, which is what GetListView's Controls[0] relies on.
    /// The new tab becomes the selected one.
    /// </summary>
    public void AddTab(string p_strTabName)
    {
      ListView lvItem = f_IniListView();
      TabPage wPage = f_IniTabPage(p_strTabName);
      wPage.Controls.Add(lvItem);
      m_tCon.Controls.Add(wPage);
      m_tCon.SelectedTab = wPage;
    }

    /// <summary>
    /// p_tpg ends up at index p_iInsert because every tab from there on is taken off and added back
    /// after it. With A,B,C and index 1, the result is A,X,B,C. p_iInsert must be between 0 and
    /// TabCount.
    /// </summary>
    public void InsertTab(TabPage p_tpg , int p_iInsert)
    {
      //TabPageを挿入(最後へ-->指定のページNoへ)
      m_tCon.SuspendLayout();

      //移動する予定のタブページを格納する配列
      TabPage[] tabArray = new TabPage[m_tCon.TabCount - (p_iInsert)];

      for(int i = p_iInsert; i < m_tCon.TabCount ; i++)
      {
        //移動する予定のタブページを保持
        tabArray[i - (p_iInsert)] = m_tCon.TabPages[i];
      }
      for (int i = 0; i < tabArray.Length; i++)
      {
        //移動する予定のタブを削除
        m_tCon.TabPages.Remove(tabArray[i]);
      }

      //移動させたいタブを最後に追加
      m_tCon.TabPages.Add(p_tpg);
      if(tabArray.Length > 0)
      {
        //削除していたタブページを追加
        m_tCon.TabPages.AddRange(tabArray);
      }

      m_tCon.ResumeLayout();
    }

    public string GetTabName()
    {
      // With no tab selected, null is returned.
      if (this.m_tCon.SelectedIndex < 0)
        return null;
      TabPage wPage = this.m_tCon.SelectedTab;
      return wPage.Text;
    }

    /// <summary>
    /// Renames the tab at p_iIndex. A blank name is refused, and so is an exact, case-sensitive
    /// match with any other tab. The name is stored untrimmed; on refusal an error is shown and
    /// false is returned.
    /// </summary>
    public bool SetTabName(string p_strTabName, int p_iIndex)
    {
      bool blnTabNameExist = false;
      int wTabPosition = p_iIndex;

      if (p_strTabName.Trim().Length == 0)
      {
        CALVITRA.CLib.Msg.getInstance().ErrMsg(null,"タブ名を入力してください。");
        return false;
      }
      foreach (TabPage wPage in this.m_tCon.TabPages)
      {
        if ((wPage.Text.Equals(p_strTabName))
          && (! wPage.Equals(m_tCon.TabPages[wTabPosition])))
        {
          blnTabNameExist = true;
          break;
        }
      }

      if (blnTabNameExist)
      {
        CALVITRA.CLib.Msg.getInstance().ErrMsg(null,"同じタブ名があります。");
        return false;
      }
      else
      {
        TabPage wPage = m_tCon.TabPages[wTabPosition];
        wPage.Text = p_strTabName;
        return true;
      }
    }

    //タブ名の重複チェック
    public string f_ChangeTabName(string TabName)
    {
      //TabName =　チェックするタブ名
      string wTabName = TabName;

      //切り替えるべきタブ名
      if (m_tCon.TabCount > 0)
      {
        //重複があれば先頭から再チェック
        for (int i = 0; i < m_tCon.TabCount; i++)
        {
          // On a match, "~" is added and the scan starts over from the first tab. "A" with tabs A
          // and A~ becomes "A~~".
          if (m_tCon.TabPages[i].Text.Equals(wTabName))
          {
            wTabName = wTabName + "~";
            i = -1;
          }
        }
      }

      return wTabName;
    }

    /// <summary>
    /// Lays the TextBox over the selected tab's header and fills it with the current name. Tag
    /// keeps the tab index, so the typed name can later go to SetTabName. A tab must be selected.
    /// </summary>
    public void ChangeTabName(ref TextBox pTbx)
    {
      Rectangle r = new Rectangle();

      //現在の名称
      string wTabName = GetTabName();

      //現在のバーの領域
      r = this.m_tCon.GetTabRect(this.m_tCon.SelectedIndex);

      //入力フィールドの所有権を現在のタブへ移動
      pTbx.Visible = true;

      //入力フィールドのサイズを現在のタブのサイズにあわせる
      pTbx.Multiline = true;
      pTbx.Location = new Point(r.Left , r.Top);
      pTbx.Size = new Size(r.Right - r.Left, r.Bottom - r.Top);

      //現在のタブ名を入力フィールドにコピー
      //名称ではもう一度タブ名チェックを行う。
      pTbx.Text = wTabName;

      //入力フィールドを活性化し最前面に表示
      pTbx.Enabled = true;
      pTbx.BringToFront();

      //カレント位置保存
      pTbx.Tag = m_tCon.SelectedIndex;

      pTbx.Refresh();
      pTbx.Focus();
    }

    public TabPage GetTabPage()
    {
      if (this.m_tCon.SelectedIndex < 0)
      {
        return null;
      }
      else
      {
        return this.m_tCon.SelectedTab;
      }
    }

    public int DelTab()
    {
      //戻り値は存在するタブ
      int wSelIndex = m_tCon.SelectedIndex;
      // Deletes the selected tab; there must be one.
      return DelTab(wSelIndex);
    }
    
    public int DelTab(int pIndex)
    {
      // The left neighbour is selected before the removal, so the selection moves left. Removing
      // tab 0 leaves the choice to the control.
      if (pIndex > 0)
        m_tCon.SelectedIndex = pIndex - 1;

      m_tCon.TabPages.Remove(m_tCon.TabPages[pIndex]);
      m_tCon.Refresh();

      return m_tCon.TabCount;
    }

    /// <summary>
    /// p must be in the TabControl's client coordinates, as GetTabRect uses. Edges count as inside,
    /// so a point on a shared edge goes to the lower index. -1 means no tab is there.
    /// </summary>
    public int GetPointIndex(Point p)
    {
      int iTabMax = 0;
      int iCatchIndex = -1;
      int iLeft = 0, iRight = 0, iTop = 0, iBottom = 0;

      //クリックした時のタブのTab番号
      iTabMax = this.m_tCon.TabCount;

      //タブコンテロールの各領域(始点、終点)を取得するとき、矩形領域に対してマウス位置の比較をする
      for (int i = 0; i < iTabMax; i++)
      {
        iLeft = this.m_tCon.GetTabRect(i).Left;
        iRight = this.m_tCon.GetTabRect(i).Right;
        iTop = this.m_tCon.GetTabRect(i).Top;
        iBottom = this.m_tCon.GetTabRect(i).Bottom;

        if ((p.X >= iLeft && p.X <= iRight) && (p.Y >= iTop && p.Y <= iBottom))
        {
          iCatchIndex = i;
          break;
        }
      }

      return iCatchIndex;
    }

    /// <summary>
    /// Only the upper bound is checked; an index below 0 is passed on to the control.
    /// </summary>
    public void MoveTabForIndex(int pindex)
    {
      //指定したタブの位置へ移動する
      int wTabCount = this.m_tCon.TabCount;

      //指定タブ位置がタブ数以上場合は処理終了
      if (pindex >= wTabCount)
        return;

      this.m_tCon.SelectedIndex = pindex;
      this.m_tCon.Refresh();
    }

    //次のタブにフォーカスを移す
    public void NextTab()
    {
      // On the last tab it stays put and does not wrap around.
      int wNowIndex = 0;
      wNowIndex = this.m_tCon.SelectedIndex;

      //インデックスが－１以下なら処理終了
      if (wNowIndex < 0)
        return;

      //インデックスがタブ数－１以下なら次のタブにフォーカスを移す
      if (wNowIndex < this.m_tCon.TabCount - 1)
        this.m_tCon.SelectedIndex = wNowIndex + 1;

      this.m_tCon.Refresh();
    }

    //前のタブにフォーカスを移す
    public void BackTab()
    {
      // On the first tab it stays put.
      int wNowIndex = 0;
      wNowIndex = this.m_tCon.SelectedIndex;

      //インデックスが－１未満なら処理終了
      if (wNowIndex < 0)
        return;

      //インデックスが０以上なら前のタブにフォーカスを移す
      if (wNowIndex > 0)
        this.m_tCon.SelectedIndex = wNowIndex - 1;

      this.m_tCon.Refresh();
    }

    public ListView GetListView()
    {
      if (this.m_tCon.SelectedIndex < 0)
      {
        return null;
      }
      else
      {
        TabPage pList = GetTabPage();
        // Assumes the page's first control is the ListView that AddTab put there.
        ListView pListView = (ListView)pList.Controls[0];

        return pListView;
      }

    }

    public ListViewItem GetListViewItem()
    {
      // GetListView returns null when no tab is selected; there is no item then either.
      ListView pListView = GetListView();

      //リストビューにアイテムがなければ抜ける
      if (pListView == null || pListView.Items.Count == 0)
        return null;

      //最新のマウスのカーソル位置を取得し，クリック時の座標を取得
      Point MousePosition = Cursor.Position;
      // Cursor.Position is in screen coordinates and is converted to the list's own coordinates.
      // GetItemAt returns null when no row is under the cursor.
      Point MousePoint = pListView.PointToClient(MousePosition); 

      //リストのアイテムにクリック箇所に該当するアイテムの番号を取得する
      ListViewItem spotItem = pListView.GetItemAt(MousePoint.X, MousePoint.Y);

      return spotItem;
    }

    /// <summary>
    /// Adds a row to the selected tab's list and returns the new row count. The sub-items must
    /// follow COLUMN_NAME order. FileSize is shown as KB below 1000, so 500 gives "500 KB"; from
    /// 1000 up it is divided by 1000 and shown as MB. Tag keeps FileNo for GetFileNo.
    /// </summary>
    public int AddListItem(FileInfoList.FileInformation fi , bool p_blnSelect)
    {
      //Itemを作る
      ListViewItem wLvItem = new ListViewItem(System.IO.Path.GetFileName(fi.FileName));
      wLvItem.SubItems.Add(System.IO.Path.GetDirectoryName(fi.FileName));

      //サイズは1000KB以上はMBで
      if(fi.FileSize < 1000)
        wLvItem.SubItems.Add(fi.FileSize.ToString() + " KB");
      else
        wLvItem.SubItems.Add((fi.FileSize / 1000).ToString("0.0") + " MB");

      //その他
      wLvItem.SubItems.Add(fi.FileType);
      wLvItem.SubItems.Add(fi.UpdateTime.ToString());
      wLvItem.SubItems.Add(this.GetPageInfo(fi));
      wLvItem.SubItems.Add(CALVITRA.CLib.Lib.HashToString(fi.getShowPropertys()));

      //選択する
      wLvItem.Selected = p_blnSelect;

      //ファイル番号はタグに
      wLvItem.Tag = fi.FileNo;

      ListView pListView = this.GetListView();
      pListView.Items.Add(wLvItem);

      return pListView.Items.Count;
    }

    /// <summary>
    /// Rewrites an existing row in place using the same column layout as AddListItem. The return
    /// value counts the rows of the selected tab's list, not necessarily lvi's list.
    /// </summary>
    public int ReplaceListItem(FileInfoList.FileInformation fi,ListViewItem lvi)
    {
      //Itemを作る
      lvi.Text = System.IO.Path.GetFileName(fi.FileName);
      lvi.SubItems[1].Text = System.IO.Path.GetDirectoryName(fi.FileName);

      //サイズは1000KB以上はMBで
      if(fi.FileSize < 1000)
        lvi.SubItems[2].Text = fi.FileSize.ToString() + " KB";
      else
        lvi.SubItems[2].Text = (fi.FileSize / 1000).ToString("0.0") + " MB";

      //その他
      lvi.SubItems[3].Text = fi.FileType;
      lvi.SubItems[4].Text = fi.UpdateTime.ToString();
      lvi.SubItems[5].Text =  this.GetPageInfo(fi);
      lvi.SubItems[6].Text = CALVITRA.CLib.Lib.HashToString(fi.getShowPropertys());

      return GetListView().Items.Count;
    }

    public int DelListItem()
    {
      ListView pListView = GetListView();
      if (pListView == null)
        return -1;
      else
      {
        int[] wIndices = new int[pListView.SelectedIndices.Count];
        pListView.SelectedIndices.CopyTo(wIndices, 0);
        // Sorting and removing from the back keeps the earlier indices valid. With rows 1 and 3
        // selected, row 3 goes first, then row 1.
        Array.Sort(wIndices);
        //後ろから削除して位置のずれを防ぐ
        for (int i = wIndices.Length - 1; i >= 0; i--)
        {
          pListView.Items.RemoveAt(wIndices[i]);
        }
        return pListView.Items.Count;
      }
    }

    public int DelAllList()
    {
      ListView pListView = GetListView();
      if (pListView == null)
        return -1;
      else
      {
        pListView.BeginUpdate();
        // Goes over a copy, because removing items from the live collection would break its
        // enumerator.
        foreach (ListViewItem item in new System.Collections.ArrayList(pListView.Items))
        {
          item.Remove();
        }
        pListView.EndUpdate();

        return pListView.Items.Count;
      }
    }
    /// <summary>
    /// Puts every column back to its width from COLUMN_Width.
    /// </summary>
    public void ResizeList()
    {
      ListView pListView = GetListView();
      if (pListView == null)
        return;

      int col = 0;

      foreach (ColumnHeader wcHdr in pListView.Columns)
      {
        //幅を指定
        wcHdr.Width = this.COLUMN_Width[col];

        col++;
      }
    }

    /// <summary>
    /// Moves each selected row up one place by moving the row above it to just below it. A selected
    /// block that starts at row 0 stays put: with rows 0, 1 and 3 selected, 0 and 1 stay and row 3
    /// swaps with row 2.
    /// </summary>
    public void ItemMoveUp()
    {
      ListView pListView = GetListView();
      if (pListView == null)
        return;

      //選択順でのコレクションを取得
      bool wFlgKeepPos = false;
      int wBeforeIndex = -1;
      foreach (int wIndex in pListView.SelectedIndices)
      {
        if (wIndex > 0)
        {
          if (wFlgKeepPos && (wIndex - wBeforeIndex) == 1)
          {
            //座標一つ上の場合、上移動フラグはtrueのまま
            wBeforeIndex = wIndex;
            continue;
          }
          // The neighbour is put back as a clone, so the selected row keeps its own item and its
          // selection.
          ListViewItem itemUp = (ListViewItem)pListView.Items[wIndex - 1].Clone();
          pListView.Items.RemoveAt(wIndex - 1);
          pListView.Items.Insert(wIndex, itemUp);
          wFlgKeepPos = false;
        }
        else
        {
          wFlgKeepPos = true;
        }
        wBeforeIndex = wIndex;
      }
    }


    /// <summary>
    /// Moves selected rows down one place, working from the last selected index back to the first.
    /// A selected block at the bottom stays put: with 5 rows and rows 3 and 4 selected, nothing
    /// moves.
    /// </summary>
    public void ItemMoveDown()
    {
      ListView pListView = GetListView();
      if (pListView == null)
        return;

      //選択順でのコレクションを取得
      System.Collections.ArrayList wLstItem = new System.Collections.ArrayList();
      System.Collections.ArrayList wLstIndex = new System.Collections.ArrayList();
      foreach (int wIndex in pListView.SelectedIndices)
      {
        ListViewItem wItem = (ListViewItem)pListView.Items[wIndex].Clone();

        //複製ListViewItemと位置の保存
        wLstItem.Add(wItem);
        wLstIndex.Add(wIndex);
      }

      bool wFlgKeepPos = false;
      int wBeforeIndex = -1;
      for (int ii = wLstIndex.Count - 1; ii >= 0; ii--)
      {
        //lstIndexは先頭から末尾へ移動するので末尾から末尾へ処理を行う
        int wIndex = (int)wLstIndex[ii];
        if (wIndex < pListView.Items.Count - 1)
        {
          if (wFlgKeepPos && (wIndex - wBeforeIndex) == -1)
          {
            wBeforeIndex = wIndex;
            continue;
          }
          // The row below is cloned, removed and put back above the selected row, which then moves
          // down one place.
          ListViewItem itemDown = (ListViewItem)pListView.Items[wIndex + 1].Clone();
          pListView.Items.RemoveAt(wIndex + 1);
          pListView.Items.Insert(wIndex, itemDown);
          wFlgKeepPos = false;
        }
        else
        {
          wFlgKeepPos = true;
        }
        wBeforeIndex = wIndex;
      }

    }

    public string GetFileName(ListViewItem p_lvi)
    {
      //ファイル名をフルパスで戻す
      string wFullName = "";
      // Joins column 1 (folder) and column 0 (name): C:\docs and a.pdf give C:\docs\a.pdf. A null
      // row gives "".
      if(p_lvi != null)
        wFullName = p_lvi.SubItems[1].Text + "\\" + p_lvi.Text;

      return wFullName;
    }

    public int GetFileNo(ListViewItem p_lvi)
    {
      // The Tag holds the int FileNo set by AddListItem.
      return (int) p_lvi.Tag;
    }
    //----------------
    //private側
    //----------------
    private void ColumnClick(object sender, ColumnClickEventArgs e)
    {
      ListView list = (ListView)sender;
      // Columns from 5 on (page and print settings) are not sortable.
      if (e.Column >= 5)
        return;

      list.ListViewItemSorter = this.m_listVICom;
      m_listVICom.Column = e.Column;
      list.Sort();
      // Clearing the sorter after the sort lets rows added later stay in the order they were
      // added.
      list.ListViewItemSorter = null;
    }
    private TabPage f_IniTabPage(string p_strTabName)
    {
      TabPage wPage = new TabPage();
      wPage.SuspendLayout();
      // Every page gets the same Name; tabs are told apart by Text, which the name checks compare.
      wPage.Name = "tabPage1";
      wPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      wPage.Dock = System.Windows.Forms.DockStyle.Fill;
      wPage.TabIndex = 0;
      wPage.Text = p_strTabName;
      wPage.AllowDrop = true;
      wPage.ResumeLayout(false);

      return wPage;
    }

    private ListView f_IniListView()
    {
      //ファイルリスト生成
      ListView wLv = new ListView();
      ColumnHeader[] wHdr = new ColumnHeader[this.COLUMN_NAME.Length];
      for (int i = 0; i < wHdr.Length; i++)
      {
        wHdr[i] = new ColumnHeader();
        wHdr[i].Text = this.COLUMN_NAME[i];
        wHdr[i].Width = this.COLUMN_Width[i];
        wHdr[i].TextAlign = this.COLUMN_Alignment[i];
      }
      wLv.Dock = DockStyle.Fill;
      wLv.View = View.Details;
      wLv.Columns.AddRange(wHdr);
      wLv.FullRowSelect = true;
      wLv.HideSelection = false;
      wLv.AllowDrop = true;
      wLv.GridLines = true;
      wLv.HeaderStyle = ColumnHeaderStyle.Clickable;
      wLv.BorderStyle = System.Windows.Forms.BorderStyle.None;

      //各リストビューでソートが行われるように設定
      wLv.ColumnClick +=
        new ColumnClickEventHandler(ColumnClick);

      return wLv;
    }

    private string GetPageInfo(FileInfoList.FileInformation p_fi)
    {
      string wPageInfo = "";
      // A page count of 0 or less shows as an empty cell.
      if(p_fi.TotalPage > 0)
        wPageInfo = p_fi.TotalPage.ToString();

      return wPageInfo;
    }
    
    private string GetOtherInfo(FileInfoList.FileInformation p_fi)
    {
      System.Text.StringBuilder wOtherInfo = new System.Text.StringBuilder();

      // Always returns an empty string, since nothing is appended.
      return wOtherInfo.ToString();

    }

  }
}
