/*
 * Event handlers for a keyword screen and a set of embedded browser pages. One part exports the
 * rows of the dvYzs grid to CSV or text files. Another builds and edits the keyword list held in
 * txtNoising: merging from grids, importing from a file, removing duplicates, filtering and
 * exporting. A third reads a cid value and level1 names after a page loads in one of the browsers.
 * The grid exports treat the last grid row as the blank new-entry row, and they read the text of
 * the yzsQx cell as the tick, which ckYzsQx_CheckedChanged writes for every row. Each
 * DocumentCompleted handler sets the shared MfDLType field from the page address before it chooses
 * which request to send, then hands any names it found to fLmBind.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace GoodsSystem
{
    /// <summary>
    /// 主界面
    /// </summary>
    public partial class Form1 : skinLibrary.skinBaseForm
    {
        /// <summary>
        /// 一键式导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnYzsDCXz_Click(object sender, EventArgs e)
        {
            // Count == 1 means the grid holds only its blank new-entry row, so there is nothing to
            // export and the handler stops before counting ticks or opening a dialog.
            if (dvYzs.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                return;
            }
            // Counts ticked rows across the whole grid, the last row included; the count is only
            // compared with zero, so a single tick is enough to go on.
            int iQxCount = 0;
            for (int i = 0; i < dvYzs.Rows.Count; i++)
            {
                // The yzsQx cell is compared as text against "True", the same string
                // ckYzsQx_CheckedChanged writes, so a row counts as ticked only when its value
                // reads exactly that.
                if (YingLuo.Common.ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsQx"].Value) == "True")
                {
                    iQxCount++;
                }
            }
            if (iQxCount == 0)
            {
                MessageBox.Show("至少选择一项！", "提示",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                return;
            }
            try
            {
                // Filter, title and file name are set on sd before it is shown. The default name
                // is 一键式_, then the trimmed txtYzsGjc text if there is any, then .csv: with abc
                // typed it becomes 一键式_abc.csv, and with the box blank it becomes 一键式_.csv.
                sd.Filter = "(*.csv)|*.csv";
                sd.Title = "导出文件保存路径";
                sd.FileName = "一键式_";
                if (txtYzsGjc.Text.Trim() != "")
                {
                    sd.FileName = sd.FileName + txtYzsGjc.Text.Trim();
                }
                sd.FileName = sd.FileName + ".csv";
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    string path = sd.FileName;
                    // FileMode.Create replaces an existing file of the same name, so each export
                    // starts from an empty file rather than adding to an old one.
                    System.IO.FileStream fs = System.IO.File.Open(path, System.IO.FileMode.Create);
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.Default);
                    // The header names seven columns: a running number, then grid cells 2 to 7 in
                    // order. Cells 0 and 1 are not written.
                    string csv = "序列,关键词,搜索量,宝贝数量,转化率(%),直通车,逐鹿推荐指数\r\n";
                    // index counts ticked rows in grid order starting at 1, so the first column
                    // gives the position among ticked rows, not the grid row number.
                    int index = 0;
                    for (int i = 0; i < dvYzs.Rows.Count; i++)
                    {
                        if (YingLuo.Common.ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsQx"].Value) == "True")
                        {
                            index = index + 1;
                            // A ticked row whose cell 0 has no value is left out of the file.
                            if (dvYzs.Rows[i].Cells[0].Value != null)
                            {
                                // Each value is written as text, joined to the next by a bare
                                // comma with no quoting.
                                csv = csv + PELDEREN.PubData.getString(index) + ",";
                                csv = csv + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[2].Value) + ",";
                                csv = csv + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[3].Value) + ",";
                                csv = csv + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[4].Value) + ",";
                                csv = csv + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[5].Value) + ",";
                                csv = csv + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[6].Value) + ",";
                                csv = csv + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[7].Value);
                                csv = csv + "\r\n";
                            }
                        }
                    }
                    // The whole CSV is built in memory as one string and written in a single call.
                    // The writer is closed before the stream it wraps.
                    sw.Write(csv);
                    sw.Close();
                    sw.Dispose();
                    fs.Close();
                    fs.Dispose();
                    MessageBox.Show("数据已经成功导出!", "提示",
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Information);
                }
            }
            catch (Exception Err)
            {
                // An exception from the dialog, the file or a cell read is shown as a message. If
                // it happens before the success message, that message does not appear.
                MessageBox.Show(Err.Message, "错误提示");
            }
        }

        /// <summary>
        /// 一键式导出关键词
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnYzsDcGjc_Click(object sender, EventArgs e)
        {
            // This uses the same empty-grid test as the CSV export. The export needs no tick, so
            // no tick count follows.
            if (dvYzs.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                return;
            }
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "导出Txt (*.txt)|*.txt";
                dialog.FilterIndex = 0;
                dialog.RestoreDirectory = true;
                // CreatePrompt asks before creating a file that does not exist yet, and
                // RestoreDirectory puts the working directory back after the dialog closes.
                dialog.CreatePrompt = true;
                dialog.Title = "导出文件保存路径";
                // The default name is 导出, then the trimmed txtYzsGjc text if there is any, then
                // 关键词.txt: with abc typed it becomes 导出abc关键词.txt.
                dialog.FileName = "导出";
                if (txtYzsGjc.Text.Trim() != "")
                {
                    dialog.FileName = dialog.FileName + txtYzsGjc.Text.Trim();
                }
                dialog.FileName = dialog.FileName + "关键词.txt";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string path = dialog.FileName;
                    if (path.Length != 0)
                    {
                        System.IO.StreamWriter sw;
                        // Passing false for append overwrites an existing file. Keywords are
                        // written in UTF-8, one per line.
                        sw = new System.IO.StreamWriter(path, false, Encoding.UTF8);
                        sw.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                        // This export ignores the ticks and writes cell 2 of every row above the
                        // blank new-entry row.
                        for (int i = 0; i < dvYzs.Rows.Count - 1; i++)
                        {
                            // Cell 2 is the column written second in the CSV export, under its 关键词
                            // header.
                            sw.WriteLine(YingLuo.Common.ConvertHelper.GetString(dvYzs.Rows[i].Cells[2].Value));
                        }
                        // Flush and Close write out the buffered text before the success message
                        // is shown.
                        sw.Flush();
                        sw.Close();
                        MessageBox.Show("数据已经成功导出!", "提示",
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "错误提示");
            }
        }

        /// <summary>
        /// 一键式导出选中关键词
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e"></param>
        private void btnYzsDcXzGjc_Click(object sender, EventArgs e)
        {
            if (dvYzs.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                return;
            }
            // These are the same two checks as the CSV export: an empty grid or no ticked row
            // stops the handler before a dialog opens.
            int iQxCount = 0;
            for (int i = 0; i < dvYzs.Rows.Count; i++)
            {
                if (YingLuo.Common.ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsQx"].Value) == "True")
                {
                    iQxCount++;
                }
            }
            if (iQxCount == 0)
            {
                MessageBox.Show("至少选择一项！", "提示",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                return;
            }
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "导出Txt (*.txt)|*.txt";
                dialog.FilterIndex = 0;
                dialog.RestoreDirectory = true;
                dialog.Title = "导出文件保存路径";
                // The default name is 一键式_, then the search text, then .txt, so it matches the CSV
                // default apart from the extension.
                dialog.FileName = "一键式_";
                if (txtYzsGjc.Text.Trim() != "")
                {
                    dialog.FileName = dialog.FileName + txtYzsGjc.Text.Trim();
                }
                dialog.FileName = dialog.FileName + ".txt";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string path = dialog.FileName;
                    if (path.Length != 0)
                    {
                        System.IO.StreamWriter sw;
                        sw = new System.IO.StreamWriter(path, false, Encoding.UTF8);
                        sw.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                        // This loop stops before the last row, while the tick count above includes
                        // it, so the blank new-entry row never produces a line even when
                        // select-all has ticked it.
                        for (int i = 0; i < dvYzs.Rows.Count - 1; i++)
                        {
                            if (YingLuo.Common.ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsQx"].Value) == "True")
                            {
                                sw.WriteLine(YingLuo.Common.ConvertHelper.GetString(dvYzs.Rows[i].Cells[2].Value));
                            }
                        }
                        sw.Flush();
                        sw.Close();
                        MessageBox.Show("数据已经成功导出!", "提示",
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "错误提示");
            }
        }

        /// <summary>
        /// 一键式全选反选关键词
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckYzsQx_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the string "True" or "False" into yzsQx on every row, the blank last row
            // included. Checking the box ticks everything and unchecking it clears everything; the
            // exports compare against these same strings.
            if (ckYzsQx.Checked)
            {
                for (int i = 0; i < dvYzs.Rows.Count; i++)
                {
                    dvYzs.Rows[i].Cells["yzsQx"].Value = "True";
                }
            }
            if (!ckYzsQx.Checked)
            {
                for (int i = 0; i < dvYzs.Rows.Count; i++)
                {
                    dvYzs.Rows[i].Cells["yzsQx"].Value = "False";
                }
            }
        }

        /// <summary>
        /// 导入转换词
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e"></param>
        private void btnSxDR_Click(object sender, EventArgs e)
        {
            // Replaces the box contents instead of appending to them. The new contents are cell 2
            // of the data rows of dtZTC, then dvMofang, then dtTaoCi, each value trimmed and
            // followed by CRLF.
            txtNoising.Text = "";
            // Count > 1 skips a grid that holds only its blank last row, and each loop stops
            // before that row.
            if (dtZTC.Rows.Count > 1)
            {
                for (int i = 0; i < dtZTC.Rows.Count - 1; i++)
                {
                    // Each += rebuilds the whole Text. Duplicates across the three grids are kept
                    // until btnClearRepeat_Click removes them.
                    txtNoising.Text += dtZTC.Rows[i].Cells[2].Value.ToString().Trim() + "\r\n";
                }
            }
            if (dvMofang.Rows.Count > 1)
            {
                for (int i = 0; i < dvMofang.Rows.Count - 1; i++)
                {
                    txtNoising.Text += dvMofang.Rows[i].Cells[2].Value.ToString().Trim() + "\r\n";
                }
            }
            if (dtTaoCi.Rows.Count > 1)
            {
                for (int i = 0; i < dtTaoCi.Rows.Count - 1; i++)
                {
                    txtNoising.Text += dtTaoCi.Rows[i].Cells[2].Value.ToString().Trim() + "\r\n";
                }
            }
        }

        /// <summary>
        /// 导入关键词
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // The filter offers .txt files first, then all files.
            openFileDialog1.Filter = "(*.txt)|*.txt|(*.*)|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Lines are decoded as GB2312 and appended after whatever the box already holds,
                // each followed by CRLF, so importing the same file twice doubles its lines until
                // they are deduplicated.
                System.IO.StreamReader m_streamReader =
                    new System.IO.StreamReader(openFileDialog1.FileName, Encoding.GetEncoding("GB2312"));
                string strLine;
                // ReadLine returns null at the end of the file. Blank lines in the file come
                // through as empty entries, which the dedupe step later drops.
                while ((strLine = m_streamReader.ReadLine()) != null)
                {
                    txtNoising.Text += strLine + "\r\n";
                }
                m_streamReader.Close();
            }
        }

        /// <summary>
        /// 关键词去重
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearRepeat_Click(object sender, EventArgs e)
        {
            //把换行符替换成特殊字符根据特殊字符分割
            string Texts = System.Text.RegularExpressions.Regex.Replace(txtNoising.Text.Trim().Replace("\r\n", "@"), @"[@+]", "@");
            // The regex also turns each '+' into '@', so "a\r\nb+c\r\na" becomes "a@b@c@a" and
            // splits into a, b, c, a. A keyword that contains '@' or '+' is cut into pieces here.
            string[] keyWord = Texts.Split(new Char[] { '@' });
            if (keyWord.Length > 0)
            {
                // Keeps the first copy of each entry in its original order and drops the empty
                // entries left by doubled separators. The match is exact, so entries that differ
                // only in case or inner spaces both stay; the example above gives a, b, c.
                ArrayList arrNew = new ArrayList();
                foreach (string str in keyWord)
                {
                    if (!arrNew.Contains(str) && !string.IsNullOrEmpty(str))
                        arrNew.Add(str);
                }
                // After refilling, the box ends with a CRLF, which the Trim at the start of the
                // next split removes.
                txtNoising.Clear();
                //转换分割的关键词为换行模式
                for (int i = 0; i < arrNew.Count; i++)
                {
                    txtNoising.Text += YingLuo.Common.ConvertHelper.GetString(arrNew[i]) + "\r\n";
                }
            }
        }

        /// <summary>
        /// 清空筛选框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSxQk_Click(object sender, EventArgs e)
        {
            // Empties only the keyword box; the grids it was filled from keep their rows.
            txtNoising.Text = "";
        }

        /// <summary>
        /// 筛选按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNoising_Click(object sender, EventArgs e)
        {
            // Each '+'-separated term in txtNosingKey removes every keyword that contains it
            // anywhere as a substring: the key red+hat removes both "red shoe" and "blue hat".
            string text = txtNosingKey.Text.Trim();
            string[] xzCiText = text.Split(new Char[] { '+' });//用来筛选词

            // An empty key box leaves the list unchanged, and empty terms, such as the one between
            // two adjacent '+' signs, are skipped.
            if (!string.IsNullOrEmpty(text))
            {
                for (int i = 0; i < xzCiText.Length; i++)
                {
                    if (!string.IsNullOrEmpty(xzCiText[i]))
                    {
                        // The box is split afresh for each term, so each pass works on what the
                        // previous term left. With entries red shoe, blue hat and red hat and the
                        // key red+hat, the first pass leaves blue hat and the second leaves
                        // nothing.
                        string Texts = System.Text.RegularExpressions.Regex.Replace(txtNoising.Text.Trim().Replace("\r\n", "@"), @"[@+]", "@");
                        String[] keyWord = Texts.Split(new Char[] { '@' });
                        if (keyWord.Length > 0)
                        {
                            for (int j = 0; j < keyWord.Length; j++)
                            {
                                // The match is case-sensitive, so the term Red does not remove red
                                // shoe.
                                if (YingLuo.Common.ConvertHelper.GetString(keyWord[j]).IndexOf(xzCiText[i]) > -1)
                                {
                                    // Matches are set to null. The rebuild below writes only
                                    // entries that come back non-empty from GetString, which also
                                    // drops the empty entries left by blank lines.
                                    keyWord[j] = null;
                                }
                            }
                            txtNoising.Clear();
                            for (int k = 0; k < keyWord.Length; k++)
                            {
                                if (!string.IsNullOrEmpty(YingLuo.Common.ConvertHelper.GetString(keyWord[k])))
                                {
                                    txtNoising.Text += YingLuo.Common.ConvertHelper.GetString(keyWord[k]) + "\r\n";
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 导出筛选结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDaoChu_Click(object sender, EventArgs e)
        {
            try
            {
                // A blank box ends the handler at once, with no dialog and no message.
                if (txtNoising.Text.Trim() == "")
                {
                    return;
                }
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "导出Txt (*.txt)|*.txt";
                dialog.FilterIndex = 0;
                dialog.RestoreDirectory = true;
                dialog.Title = "导出文件保存路径";
                dialog.FileName = "筛选";
                // The default name is fixed as 筛选关键词.txt; unlike the grid exports, no search text
                // is added.
                dialog.FileName = dialog.FileName + "关键词.txt";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string path = dialog.FileName;
                    if (path.Length != 0)
                    {
                        System.IO.StreamWriter sw;
                        sw = new System.IO.StreamWriter(path, false, Encoding.UTF8);
                        sw.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                        // The box is split the same way as in the dedupe step, so a '+' inside an
                        // entry starts a new line in the file.
                        string text = System.Text.RegularExpressions.Regex.Replace(txtNoising.Text.Trim().Replace("\r\n", "@"), @"[@+]", "@");
                        string[] keyWord = text.Split(new Char[] { '@' });
                        if (keyWord.Length > 0)
                        {
                            for (int i = 0; i < keyWord.Length; i++)
                            {
                                // Entries are written as they are, with no empty check, so doubled
                                // separators in the box become blank lines in the file.
                                sw.WriteLine(keyWord[i]);
                            }
                        }
                        sw.Flush();
                        sw.Close();
                        MessageBox.Show("数据已经成功导出!", "提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "错误提示");
            }
        }

        /// <summary>
        /// Switches tbGjcSX to its first page and highlights sib1. The handlers for sib2 to sib7
        /// below follow the same pattern, each with the next page.
        /// </summary>
        private void sib1_MouseClick(object sender, MouseEventArgs e)
        {
            tbGjcSX.SelectedIndex = 0;
            setChecked(1);
        }

        /// <summary>
        /// All ten are cleared first, so exactly one stays selected. A number outside 1 to 10 leaves
        /// none selected. Callers pass the tab index plus one.
        /// </summary>
        private void setChecked(int number)
        {
            sib1.Selected = false;
            sib2.Selected = false;
            sib3.Selected = false;
            sib4.Selected = false;
            sib5.Selected = false;
            sib6.Selected = false;
            sib7.Selected = false;
            sib8.Selected = false;
            sib9.Selected = false;
            sib10.Selected = false;
            switch (number)
            {
                case 1: sib1.Selected = true; break;
                case 2: sib2.Selected = true; break;
                case 3: sib3.Selected = true; break;
                case 4: sib4.Selected = true; break;
                case 5: sib5.Selected = true; break;
                case 6: sib6.Selected = true; break;
                case 7: sib7.Selected = true; break;
                case 8: sib8.Selected = true; break;
                case 9: sib9.Selected = true; break;
                case 10: sib10.Selected = true; break;
            }
        }

        private void sib2_MouseClick(object sender, MouseEventArgs e)
        {
            tbGjcSX.SelectedIndex = 1;
            setChecked(2);
        }

        private void sib3_MouseClick(object sender, MouseEventArgs e)
        {
            tbGjcSX.SelectedIndex = 2;
            setChecked(3);
        }

        private void sib4_MouseClick(object sender, MouseEventArgs e)
        {
            tbGjcSX.SelectedIndex = 3;
            setChecked(4);
        }

        private void sib5_MouseClick(object sender, MouseEventArgs e)
        {
            tbGjcSX.SelectedIndex = 4;
            setChecked(5);
        }

        private void sib6_MouseClick(object sender, MouseEventArgs e)
        {
            tbGjcSX.SelectedIndex = 5;
            setChecked(6);
        }

        private void sib7_MouseClick(object sender, MouseEventArgs e)
        {
            tbGjcSX.SelectedIndex = 6;
            setChecked(7);
        }
        #region 数据魔方登录

        /// <summary>
        /// 选择数据魔方选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMfBb_Click(object sender, EventArgs e)
        {
            // One handler serves several buttons and branches on the trimmed caption of the button
            // that was clicked.
            Button cb = (Button)sender;
            string value = cb.Text.Trim();
            if (value == "数据魔方标准版")
            {
                // Loads the /s path into loginMfWeb and shows it in place of loginweb; the loaded
                // page is then handled by loginMfWeb_DocumentCompleted.
                loginMfWeb.Navigate("http://mofang.taobao.com/s");
                loginMfWeb.Visible = true;
                loginweb.Visible = false;
            }
            else if (value == "数据魔方专业版")
            {
                // The second caption does the same with the /p path.
                loginMfWeb.Navigate("http://mofang.taobao.com/p");
                loginMfWeb.Visible = true;
                loginweb.Visible = false;
            }
            else
            {
                // Any other caption hides loginMfWeb and brings loginweb back.
                loginMfWeb.Visible = false;
                loginweb.Visible = true;
            }
        }

        private void loginMfWeb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Setting overflow hidden on the body hides the page's scroll bars. This runs for
            // every page that finishes loading, before the address test.
            loginMfWeb.Document.Body.Style = "overflow: hidden";

            string strOne = "http://mofang.taobao.com/s/";
            string strTwo = "http://mofang.taobao.com/p/";

            // The address is tested for the /s/ and /p/ paths. MfDLType is set by the test that
            // matches, and the /p/ test runs second, so it wins if both paths appear.
            string strURL = loginMfWeb.Url.ToString();

            //前者是否包含后者:-1未包含 大于-1为包含关系
            int Flag1 = strURL.IndexOf(strOne);
            int Flag2 = strURL.IndexOf(strTwo);
            if (Flag1 > -1)
            {
                MfDLType = "s";
            }
            if (Flag2 > -1)
            {
                MfDLType = "p";
            }
            // A page under neither path stops here, leaving MfDLType at its earlier value, so only
            // those two areas go on to the cid step.
            if (Flag1 <= -1 && !(Flag2 > -1))
            {
                return;
            }

            HtmlDocument hd = loginMfWeb.Document;
            string strHTML = hd.Body.InnerHtml;

            string string1 = "cid";
            string string2 = "cname";
            // The cid is read from the first "cid" and the first "cname" in the body HTML. Take a
            // body holding cid: '50010', cname. The text between the two is trimmed to ":
            // '50010',", Substring(3) drops ": '", and the text is cut at the next quote, leaving
            // 50010. A page without that text (either word missing, cname before cid, or no quote
            // after it), such as a login or error page, ends the handler here.
            int ob1 = strHTML.IndexOf(string1);
            int ob2 = strHTML.IndexOf(string2);

            int cha = ob2 - (ob1 + 3);
            if (ob1 < 0 || cha < 0) return;
            string Cid = strHTML.Substring(ob1 + 3, cha).Trim();
            if (Cid.Length < 3 || Cid.IndexOf('\'', 3) < 0) return;
            Cid = Cid.Substring(3);
            //获取第一个 符号
            int one_index = Cid.IndexOf('\'');
            Cid = Cid.Substring(0, one_index);
            // This is only reached after a cid has been parsed, so MFCID is overwritten only by a
            // found value, never by an empty one.
            PELDEREN.PubData.MFCID = Cid;
            // The loginweb navigation and the hiding of paWeb, paZTC and paMfWeb also happen only
            // when a cid was found; a page without one leaves them untouched.
            loginweb.Navigate(
                                    "http://subway.simba.taobao.com/home.htm?sign_account=YOUR_SIGN_ACCOUNT&sign_subuser=1&sign_master=1");
            paWeb.Visible = false;
            paZTC.Visible = false;
            paMfWeb.Visible = false;

            /**************抓取一级类目标题*****************/
            string strCookie = FullWebBrowserCookie.GetCookieInternal(loginMfWeb.Url, true);
            // The cookie string read for loginMfWeb's current address is passed to GetHtml, so the
            // request carries the browser page's cookies.
            string strResult = "";

            // MfDLType chooses the request path: "p" uses the /p request, and any other value, "s"
            // included, uses the /s request.
            if (MfDLType == "p")
            {
                strResult = ClassLibrary.HtmlHelper.GetHtml("http://mofang.taobao.com/p/metauser/get?0.14266199129633605", true, strCookie);
            }
            else
            {
                strResult = ClassLibrary.HtmlHelper.GetHtml("http://mofang.taobao.com/s/metauser/get?0.31781207444146276", true, strCookie);
            }
            // strArray stays null when the reply is empty or has no "level1":" marker after its
            // first character, and the name list then stays empty.
            string[] strArray = null;
            if (strResult != "" && strResult.IndexOf("\"level1\":\"") > 0)
            {
                strArray = strResult.Split(new string[] { "\"level1\":\"" }, StringSplitOptions.None);
            }
            ArrayList arrCategory = new ArrayList();
            if (strArray != null && strArray.Length > 0)
            {
                // Take the reply {"level1":"A"},{"level1":"B"},{"level1":"C"}]. Splitting on the
                // marker gives four segments: the text before the first marker, A"},{, B"},{ and
                // C"}]. j runs over 1 and 2, so A and B are read, while segment 0 and the last
                // segment are not.
                for (int j = 1; j < strArray.Length - 1; j++)
                {
                    // Only a segment that holds "},{ after its first character yields a name. The
                    // name is the text before that separator, added once and only when it is
                    // non-empty.
                    if (strArray[j] != "" && strArray[j].IndexOf("\"},{\"") > 0)
                    {
                        string[] strChild = strArray[j].Split(new string[] { "\"},{\"" }, StringSplitOptions.None);
                        if (!arrCategory.Contains(strChild[0]) && !string.IsNullOrEmpty(strChild[0]))
                            arrCategory.Add(strChild[0]);
                    }
                }
            }

            // The list is bound only when the browser reports ReadyState Complete. A non-empty
            // list goes to fLmBind(arrCategory) and an empty one to the parameterless fLmBind;
            // otherwise neither call runs.
            if (loginMfWeb.ReadyState.ToString() == "Complete")
            {
                if (arrCategory.Count > 0)
                {
                    this.fLmBind(arrCategory);
                }
                else
                {
                    this.fLmBind();
                }
            }
        }

        /// <summary>
        /// Runs the same steps as loginMfWeb_DocumentCompleted against webBrowser1: the address
        /// test, the cid parse into PELDEREN.PubData.MFCID, the loginweb navigation and panel
        /// hiding, then the level1 request with webBrowser1's cookies and the fLmBind call.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            webBrowser1.Document.Body.Style = "overflow: hidden";

            string strOne = "http://mofang.taobao.com/s/";
            string strTwo = "http://mofang.taobao.com/p/";

            string strURL = webBrowser1.Url.ToString();

            //前者是否包含后者:-1未包含 大于-1为包含关系
            int Flag1 = strURL.IndexOf(strOne);
            int Flag2 = strURL.IndexOf(strTwo);
            if (Flag1 > -1)
            {
                MfDLType = "s";
            }
            if (Flag2 > -1)
            {
                MfDLType = "p";
            }
            // As above, only the /s/ and /p/ areas go further, and MfDLType keeps its earlier
            // value for any other page.
            if (Flag1 <= -1 && !(Flag2 > -1))
            {
                return;
            }

            HtmlDocument hd = webBrowser1.Document;
            string strHTML = hd.Body.InnerHtml;

            string string1 = "cid";
            string string2 = "cname";
            int ob1 = strHTML.IndexOf(string1);
            int ob2 = strHTML.IndexOf(string2);

            int cha = ob2 - (ob1 + 3);
            // The cid is cut from the body HTML between the first "cid" and the first "cname",
            // exactly as in the loginMfWeb handler, and the handler ends when that text is not
            // there.
            if (ob1 < 0 || cha < 0) return;
            string Cid = strHTML.Substring(ob1 + 3, cha).Trim();
            if (Cid.Length < 3 || Cid.IndexOf('\'', 3) < 0) return;
            Cid = Cid.Substring(3);
            //获取第一个 符号
            int one_index = Cid.IndexOf('\'');
            Cid = Cid.Substring(0, one_index);
            PELDEREN.PubData.MFCID = Cid;
            loginweb.Navigate(
                                    "http://subway.simba.taobao.com/home.htm?sign_account=YOUR_SIGN_ACCOUNT&sign_subuser=1&sign_master=1");
            paWeb.Visible = false;
            paZTC.Visible = false;
            paMfWeb.Visible = false;

            /**************抓取一级类目标题*****************/
            string strCookie = FullWebBrowserCookie.GetCookieInternal(webBrowser1.Url, true);
            string strResult = "";

            // The request path again follows MfDLType, which this handler has just set from
            // webBrowser1's address.
            if (MfDLType == "p")
            {
                strResult = ClassLibrary.HtmlHelper.GetHtml("http://mofang.taobao.com/p/metauser/get?0.14266199129633605", true, strCookie);
            }
            else
            {
                strResult = ClassLibrary.HtmlHelper.GetHtml("http://mofang.taobao.com/s/metauser/get?0.31781207444146276", true, strCookie);
            }
            string[] strArray = null;
            if (strResult != "" && strResult.IndexOf("\"level1\":\"") > 0)
            {
                strArray = strResult.Split(new string[] { "\"level1\":\"" }, StringSplitOptions.None);
            }
            ArrayList arrCategory = new ArrayList();
            if (strArray != null && strArray.Length > 0)
            {
                for (int j = 1; j < strArray.Length - 1; j++)
                {
                    if (strArray[j] != "" && strArray[j].IndexOf("\"},{\"") > 0)
                    {
                        string[] strChild = strArray[j].Split(new string[] { "\"},{\"" }, StringSplitOptions.None);
                        if (!arrCategory.Contains(strChild[0]) && !string.IsNullOrEmpty(strChild[0]))
                            arrCategory.Add(strChild[0]);
                    }
                }
            }

            // Binding waits for webBrowser1 to report Complete; the list and the fallback call
            // work as in the first handler.
            if (webBrowser1.ReadyState.ToString() == "Complete")
            {
                if (arrCategory.Count > 0)
                {
                    this.fLmBind(arrCategory);
                }
                else
                {
                    this.fLmBind();
                }
            }

        }

        /// <summary>
        /// Runs the same steps a third time against webBrowser2, with the cookies of its current
        /// address.
        /// </summary>
        private void webBrowser2_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            webBrowser2.Document.Body.Style = "overflow: hidden";

            string strOne = "http://mofang.taobao.com/s/";
            string strTwo = "http://mofang.taobao.com/p/";

            string strURL = webBrowser2.Url.ToString();

            //前者是否包含后者:-1未包含 大于-1为包含关系
            int Flag1 = strURL.IndexOf(strOne);
            int Flag2 = strURL.IndexOf(strTwo);
            if (Flag1 > -1)
            {
                MfDLType = "s";
            }
            if (Flag2 > -1)
            {
                MfDLType = "p";
            }
            // As in the other two handlers, a page outside the two paths changes only the body
            // style.
            if (Flag1 <= -1 && !(Flag2 > -1))
            {
                return;
            }

            HtmlDocument hd = webBrowser2.Document;
            string strHTML = hd.Body.InnerHtml;

            string string1 = "cid";
            string string2 = "cname";
            int ob1 = strHTML.IndexOf(string1);
            int ob2 = strHTML.IndexOf(string2);

            int cha = ob2 - (ob1 + 3);
            // A page without the cid text ends the handler before MFCID, loginweb or the panels
            // are touched.
            if (ob1 < 0 || cha < 0) return;
            string Cid = strHTML.Substring(ob1 + 3, cha).Trim();
            if (Cid.Length < 3 || Cid.IndexOf('\'', 3) < 0) return;
            Cid = Cid.Substring(3);
            //获取第一个 符号
            int one_index = Cid.IndexOf('\'');
            Cid = Cid.Substring(0, one_index);
            PELDEREN.PubData.MFCID = Cid;
            loginweb.Navigate(
                                    "http://subway.simba.taobao.com/home.htm?sign_account=YOUR_SIGN_ACCOUNT&sign_subuser=1&sign_master=1");
            paWeb.Visible = false;
            paZTC.Visible = false;
            paMfWeb.Visible = false;

            /**************抓取一级类目标题*****************/
            string strCookie = FullWebBrowserCookie.GetCookieInternal(webBrowser2.Url, true);
            string strResult = "";

            // MfDLType, set a few steps earlier from webBrowser2's address, chooses between the /p
            // and /s requests.
            if (MfDLType == "p")
            {
                strResult = ClassLibrary.HtmlHelper.GetHtml("http://mofang.taobao.com/p/metauser/get?0.14266199129633605", true, strCookie);
            }
            else
            {
                strResult = ClassLibrary.HtmlHelper.GetHtml("http://mofang.taobao.com/s/metauser/get?0.31781207444146276", true, strCookie);
            }
            string[] strArray = null;
            if (strResult != "" && strResult.IndexOf("\"level1\":\"") > 0)
            {
                strArray = strResult.Split(new string[] { "\"level1\":\"" }, StringSplitOptions.None);
            }
            ArrayList arrCategory = new ArrayList();
            if (strArray != null && strArray.Length > 0)
            {
                for (int j = 1; j < strArray.Length - 1; j++)
                {
                    if (strArray[j] != "" && strArray[j].IndexOf("\"},{\"") > 0)
                    {
                        string[] strChild = strArray[j].Split(new string[] { "\"},{\"" }, StringSplitOptions.None);
                        if (!arrCategory.Contains(strChild[0]) && !string.IsNullOrEmpty(strChild[0]))
                            arrCategory.Add(strChild[0]);
                    }
                }
            }

            // The names are bound only when webBrowser2 reports Complete.
            if (webBrowser2.ReadyState.ToString() == "Complete")
            {
                if (arrCategory.Count > 0)
                {
                    this.fLmBind(arrCategory);
                }
                else
                {
                    this.fLmBind();
                }
            }
        }
        #endregion

        /// <summary>
        /// The body is empty, so completed navigations of loginweb, including the ones started by
        /// the DocumentCompleted handlers above, run no code here.
        /// </summary>
        private void loginweb_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
        }
    }
}
