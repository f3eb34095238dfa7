#region 命名空间

using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using skinLibrary;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using Telerik.WinControls.UI;

#endregion

namespace RalleMex
{
    public partial class Form1 : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// 根据URL获取网站信息
        /// </summary>
        /// <param name="Url">验证链接</param>
        /// <param name="obj">代理对象</param>
        /// <returns>返回信息</returns>
        private Stream getHtmlInfo(string Url, Object obj)
        {
            //创建HttpWebRequest对象
            HttpWebRequest objHwr = (HttpWebRequest) WebRequest.Create(Url);
            //表示 Internet 资源的请求确实被建立为持久连接。默认值为 true //（持久性连接是保持连接并允许将多个请求发送到同一服务器的连接协议）
            objHwr.KeepAlive = false;
            //请求超时设置
            objHwr.Timeout = int.MaxValue;
            objHwr.Headers.Set("Pragma", "no-cache");
            // Timeout is int.MaxValue milliseconds, about 24.8 days, so this call can block the
            // calling thread for as long as the server takes. A non-success status code throws
            // WebException here.
            HttpWebResponse objResponse = (HttpWebResponse) objHwr.GetResponse();
            Stream newStream = objResponse.GetResponseStream();
            // The caller owns this stream. Closing it releases the response, and with KeepAlive
            // off the connection closes as well.
            return newStream;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            daochu();
        }

        private void daochu()
        {
            if (strkey.Count != 0)
            {
                // ToArray with the string type throws InvalidCastException unless every element of
                // strkey is a string.
                var data = (string[]) strkey.ToArray(Type.GetType("System.String"));
                var dialog = new SaveFileDialog
                    {
                        Filter = "文本文档(*.txt)|*.txt",
                        FilterIndex = 0,
                        RestoreDirectory = true,
                        Title = "导出文件保存路径",
                        FileName = "页面取词_"
                    };
                // The default name is "页面取词_", then the trimmed search text, then ".txt", for
                // example "页面取词_手机.txt". An empty search gives "页面取词_.txt".
                if (txtSearch.Text.Trim() != "")
                {
                    dialog.FileName = dialog.FileName + txtSearch.Text.Trim();
                }
                dialog.FileName = dialog.FileName + ".txt";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string filename = dialog.FileName;
                    if (filename.Length > 0)
                    {
                        // false means an existing file is overwritten, and the output is UTF-8.
                        var sw = new StreamWriter(filename, false, Encoding.UTF8);
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        for (int i = 0; i < data.Length; i++)
                        {
                            sw.WriteLine(data[i]);
                        }
                        sw.Flush();
                        sw.Close();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                MessageBox.Show("请提取关键词!", "提示", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
        }
        private void btnExportAdd_Click(object sender, EventArgs e)
        {
            string txt_filename;
            FileStream myFs;
            StreamWriter mySw;
            string allStr;
            FileInfo finfo;
            if (dtKeyUrl.Rows.Count == 0)
            {
                MessageBox.Show("筛选结果为空！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                sd.Filter = "(*.csv)|*.csv";
                sd.Title = "导出文件保存路径";
                sd.FileName = "页面取词_";
                if (txtSearch.Text.Trim() != "")
                {
                    sd.FileName = sd.FileName + txtSearch.Text.Trim();
                }
                sd.FileName = sd.FileName + ".csv";
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    txt_filename = sd.FileName;
                    // FileMode.Create truncates an existing file.
                    myFs = File.Open(txt_filename, FileMode.Create);
                    // Encoding.Default is the system ANSI code page, unlike the UTF-8 .txt
                    // exports.
                    mySw = new StreamWriter(myFs, Encoding.Default);
                    allStr = "关键词,连接\r\n";
                    for (int i = 0; i < dtKeyUrl.Rows.Count; i++)
                    {
                        // Rows with a blank first column are skipped. Each written line ends with
                        // a comma after the link column.
                        if (dtKeyUrl.Rows[i][0].ToString().Trim() != "")
                        {
                            allStr = allStr + PELDEREN.PubData.getString(dtKeyUrl.Rows[i][0].ToString().Trim()) + ",";
                            allStr = allStr + PELDEREN.PubData.getString(dtKeyUrl.Rows[i][1].ToString()) + ",";
                            allStr += "\r\n";
                        }
                    }
                    mySw.Write(allStr);
                    mySw.Close();
                    mySw.Dispose();
                    myFs.Close();
                    myFs.Dispose();
                    MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
        }
        //双击进入网址
        private void dataGvTaobao_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex -1 is the header row.
            if (e.RowIndex == -1) //防止在行头点击
            {
                //没做处理
            }
            else
            {
                DataGridView dgv = (DataGridView) (sender);
                // In this grid the URL is taken from the second column, whichever cell was
                // clicked. The value must not be null.
                string url = dgv.Rows[e.RowIndex].Cells[1].Value.ToString();
                var start = new ProcessStartInfo("IExplore.exe");
                // Quotes are stripped before wrapping, so the URL reaches IExplore.exe as one
                // argument even when it contains spaces.
                start.Arguments = "\"" + url.Replace("\"", "") + "\"";
                start.WindowStyle = ProcessWindowStyle.Maximized;
                var p = new Process();
                p.StartInfo = start;
                p.Start();
            }
        }
        //双击进入网址
        private void dataGvTaobao_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) //防止在行头点击
            {
                //没做处理
            }
            else
            {
                // The link column is opened, whichever cell of the row was double-clicked. The
                // three handlers below behave the same way.
                var url = dataGvTaobao.Rows[e.RowIndex].Cells[1].Value.ToString();
                var start = new ProcessStartInfo("IExplore.exe");
                start.Arguments = "\"" + url.Replace("\"", "") + "\"";
                start.WindowStyle = ProcessWindowStyle.Maximized;
                var p = new Process();
                p.StartInfo = start;
                p.Start();
            }
        }
        //双击进入网址
        private void dataGVbaidu_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) //防止在行头点击
            {
                //没做处理
            }
            else
            {
                var url = dataGVbaidu.Rows[e.RowIndex].Cells[1].Value.ToString();
                var start = new ProcessStartInfo("IExplore.exe");
                start.Arguments = "\"" + url.Replace("\"", "") + "\"";
                start.WindowStyle = ProcessWindowStyle.Maximized;
                var p = new Process();
                p.StartInfo = start;
                p.Start();
            }
        }
        //双击进入网址
        private void dataGVSouGou_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) //防止在行头点击
            {
                //没做处理
            }
            else
            {
                var url = dataGVSouGou.Rows[e.RowIndex].Cells[1].Value.ToString();
                var start = new ProcessStartInfo("IExplore.exe");
                start.Arguments = "\"" + url.Replace("\"", "") + "\"";
                start.WindowStyle = ProcessWindowStyle.Maximized;
                var p = new Process();
                p.StartInfo = start;
                p.Start();
            }
        }
        //双击进入网址
        private void dataGVSOso_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) //防止在行头点击
            {
                //没做处理
            }
            else
            {
                var url = dataGVSOso.Rows[e.RowIndex].Cells[1].Value.ToString();
                var start = new ProcessStartInfo("IExplore.exe");
                start.Arguments = "\"" + url.Replace("\"", "") + "\"";
                start.WindowStyle = ProcessWindowStyle.Maximized;
                var p = new Process();
                p.StartInfo = start;
                p.Start();
            }
        }
        //DataGridView行全部绘制行头序号
        private void dataGVbaidu_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Any drawing error is swallowed so that painting a row never raises.
            try
            {
                var grid = (DataGridView) (sender);
                var color = grid.RowHeadersDefaultCellStyle.ForeColor;
                // Selected rows use the selection colour so the number stays readable.
                if (grid.Rows[e.RowIndex].Selected)
                    color = grid.RowHeadersDefaultCellStyle.SelectionForeColor;
                else
                    color = grid.RowHeadersDefaultCellStyle.ForeColor;
                using (var brush = new SolidBrush(color))
                {
                    // Draws the 1-based row number 20 px right of and 6 px below the row's
                    // top-left corner.
                    e.Graphics.DrawString((e.RowIndex + 1).ToString(), e.InheritedRowStyle.Font, brush,
                                          e.RowBounds.Location.X + 20, e.RowBounds.Location.Y + 6);
                }
            }
            catch
            {
            }
        }
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // New search text makes the shown results stale. The running extraction is cancelled
            // first, then the grids are emptied: the first two by removing rows, the last two by
            // unbinding.
            ClearSuggestions();
            dataGvTaobao.Rows.Clear();
            dataGVbaidu.Rows.Clear();
            dataGVSouGou.DataSource = null;
            dataGVSOso.DataSource = null;
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            if (btnExtract.Text == "提取关键词")
            {
                return;
            }
            // CancelAsync only sets CancellationPending, and the worker has to check it. It throws
            // InvalidOperationException unless WorkerSupportsCancellation is true.
            backgroundWorker1.CancelAsync();
            btnExtract.Text = "提取关键词";
        }

        // One font for every formatted cell; the formatting handlers run for each cell on every
        // repaint.
        private static readonly Font cellFont = new Font("宋体", 10);

        private void dataGvTaobao_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            e.CellElement.Font = cellFont;
        }

        private void dataGVbaidu_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            e.CellElement.Font = cellFont;
        }

        private void dataGVSouGou_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            e.CellElement.Font = cellFont;
        }

        private void dataGVSOso_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            e.CellElement.Font = cellFont;
        }
        //处理在txtNoising中按回车键利用Tab键绑定
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter moves focus like Tab, except in user controls and in txtNoising, where it
            // stays a line break. ActiveControl must not be null here.
            if (keyData == Keys.Enter && (!(ActiveControl is UserControl) && ActiveControl.Name != "txtNoising"
                || ActiveControl.Name == "rtbZTC"))
            {
                return base.ProcessDialogKey(Keys.Tab);
            }
            else
                return base.ProcessDialogKey(keyData);
        }
        private void setArraylist()
        {
            // Reads the boxes txt10 to txt19, then txt20 to txt29, txt30 to txt39 and txt40 to
            // txt49. All forty must exist on tabItem5's content panel, because a missing one gives
            // null and throws on .Text. Blank boxes and repeats within a column are skipped.
            for (int i = 0; i < 10; i++)
            {
                var tb = tabItem5.ContentPanel.Controls["txt1" + i] as TextBox;
                if (tb.Text.Trim() != "")
                {
                    if (!list1.Contains(tb.Text.Trim()))
                    {
                        list1.Add(tb.Text.Trim()); 
                    }
                }
            }
            for (int i = 0; i < 10; i++)
            {
                var tb = tabItem5.ContentPanel.Controls["txt2" + i] as TextBox;
                if (tb.Text.Trim() != "")
                {
                    if (!list2.Contains(tb.Text.Trim()))
                    {
                        list2.Add(tb.Text.Trim());       
                    }   
                }

            }
            for (int i = 0; i < 10; i++)
            {
                var tb = tabItem5.ContentPanel.Controls["txt3" + i] as TextBox;
                // Column 3 skips words already in column 2, and column 4 skips words in columns 2
                // or 3, so one word never lands in two modifier columns. Root words are not
                // checked against them.
                if (tb.Text.Trim() != "" && !list2.Contains(tb.Text.Trim()))
                {
                    if (!list3.Contains(tb.Text.Trim()))
                    {
                        list3.Add(tb.Text.Trim());
                    }
                }
            }
            for (int i = 0; i < 10; i++)
            {
                var tb = tabItem5.ContentPanel.Controls["txt4" + i] as TextBox;
                if (tb.Text.Trim() != "" && !list2.Contains(tb.Text.Trim()) && !list3.Contains(tb.Text.Trim()))
                {
                    if (!list4.Contains(tb.Text.Trim()))
                    {
                        list4.Add(tb.Text.Trim());
                    }
                }
            }
        }
        private void btnzuci_Click(object sender, EventArgs e)
        {
            listTotal.Clear();
            datagvResult.Rows.Clear();
            // setArraylist only appends, so the lists are emptied before it reads the boxes.
            list1.Clear();
            list2.Clear();
            list3.Clear();
            list4.Clear();
            setArraylist();
            int length1 = list1.Count;
            if (length1 == 0)
            {
                MessageBox.Show("主词根不能为空！！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }
            int length2 = list2.Count;
            int length3 = list3.Count;
            int length4 = list4.Count;
            if (length2 == 0 && length3 == 0 && length4 == 0)
            {
                MessageBox.Show("请填写副词列！！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (length2 != 0)
            {
                for (int i = 0; i < length1; i++)
                {
                    for (int j = 0; j < length2; j++)
                    {
                        listTotal.Add(list1[i] + " " + list2[j]);
                    }
                }
            }
            if (length3 != 0)
            {
                for (int i = 0; i < length1; i++)
                {
                    for (int j = 0; j < length3; j++)
                    {
                        listTotal.Add(list1[i] + " " + list3[j]);
                    }
                }
            }
            if (length4 != 0)
            {
                for (int i = 0; i < length1; i++)
                {
                    for (int j = 0; j < length4; j++)
                    {
                        listTotal.Add(list1[i] + " " + list4[j]);
                    }
                }
            }
            // list23, list24 and list34 each pair two modifier columns in column order, and every
            // pair is then prefixed with each root word. With 2 roots and 3, 1 and 1 modifiers the
            // total is 2 × ((3+1)(1+1)(1+1) − 1) = 30 phrases: every non-empty choice of at most
            // one word from each modifier column.
            var list23 = new ArrayList();
            var list24 = new ArrayList();
            var list34 = new ArrayList();
            if (length2 != 0 && length3 != 0)
            {
                for (int i = 0; i < length2; i++)
                {
                    for (int j = 0; j < length3; j++)
                    {
                        list23.Add(list2[i] + " " + list3[j]);
                    }
                }
                int len = list23.Count;
                for (int i = 0; i < length1; i++)
                {
                    for (int j = 0; j < len; j++)
                    {
                        listTotal.Add(list1[i] + " " + list23[j]);
                    }
                }
            }
            if (length2 != 0 && length4 != 0)
            {
                for (int i = 0; i < length2; i++)
                {
                    for (int j = 0; j < length4; j++)
                    {
                        list24.Add(list2[i] + " " + list4[j]);
                    }
                }
                int len = list24.Count;
                for (int i = 0; i < length1; i++)
                {
                    for (int j = 0; j < len; j++)
                    {
                        listTotal.Add(list1[i] + " " + list24[j]);
                    }
                }
            }
            if (length3 != 0 && length4 != 0)
            {
                for (int i = 0; i < length3; i++)
                {
                    for (int j = 0; j < length4; j++)
                    {
                        list34.Add(list3[i] + " " + list4[j]);
                    }
                }
                int len = list34.Count;
                for (int i = 0; i < length1; i++)
                {
                    for (int j = 0; j < len; j++)
                    {
                        listTotal.Add(list1[i] + " " + list34[j]);
                    }
                }
            }
            // list234 is built from list34, so this block has to run after list34 is filled and
            // before list34 is cleared below.
            if (length2 != 0 && length3 != 0 && length4 != 0)
            {
                var list234 = new ArrayList();
                int len34 = list34.Count;
                for (int i = 0; i < length2; i++)
                {
                    for (int j = 0; j < len34; j++)
                    {
                        list234.Add(list2[i] + " " + list34[j]);
                    }
                }
                int len = list234.Count;
                for (int i = 0; i < length1; i++)
                {
                    for (int j = 0; j < len; j++)
                    {
                        listTotal.Add(list1[i] + " " + list234[j]);
                    }
                }
            }
            list23.Clear();
            list24.Clear();
            list34.Clear();
            int Count = listTotal.Count;
            for (int i = 0; i < Count; i++)
            {
                // Each new row gets a 1-based sequence number in column 0 and the phrase in column
                // 1.
                int index = datagvResult.Rows.Count;
                datagvResult.RowCount = datagvResult.RowCount + 1;
                datagvResult.Rows[index].Cells[0].Value = i + 1;
                datagvResult.Rows[index].Cells[1].Value = listTotal[i];
            }
            // This shares the same ArrayList rather than copying it. The Clear at the top of the
            // next click therefore also changes what btnEx_Click exports.
            listImport = listTotal;
        }
        private void btnEx_Click(object sender, EventArgs e)
        {
            if (listImport.Count != 0)
            {
                var data = (string[])listImport.ToArray(Type.GetType("System.String"));
                var dialog = new SaveFileDialog
                    {
                        Filter = "文本文档(*.txt)|*.txt",
                        Title = "导出文件保存路径",
                        FileName = "自组词关键词.txt"
                    };
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string filename = dialog.FileName;
                    if (filename.Length > 0)
                    {
                        var sw = new StreamWriter(filename, false, Encoding.UTF8);
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        if (data.Length > 0)
                        {
                            for (int i = 0; i < data.Length; i++)
                            {
                                sw.WriteLine(data[i]);
                            }
                        }
                        sw.Flush();
                        sw.Close();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                MessageBox.Show("请提取关键词");
            }
        }
        private void btnZhQk_Click(object sender, EventArgs e)
        {
            datagvResult.Rows.Clear();
            listTotal.Clear();
        }

        private void datagvResult_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            e.CellElement.Font = cellFont;
        }

        private void btnSxDR_Click(object sender, EventArgs e)
        {
            txtNoising.Text = "";
            // The last row of each grid is never read, and Count > 1 means there is at least one
            // other row. Values in column 1 must not be null.
            if (dtZTC.Rows.Count > 1)
            {
                for (int i = 0; i < dtZTC.Rows.Count - 1; i++)
                {
                    txtNoising.Text = txtNoising.Text + dtZTC.Rows[i].Cells[1].Value.ToString().Trim() + "\r\n";
                }
            }
            if (dvMofang.Rows.Count > 1)
            {
                for (int i = 0; i < dvMofang.Rows.Count - 1; i++)
                {
                    txtNoising.Text = txtNoising.Text + dvMofang.Rows[i].Cells[1].Value.ToString().Trim() + "\r\n";
                }
            }
            if (dtTaoCi.Rows.Count > 1)
            {
                for (int i = 0; i < dtTaoCi.Rows.Count - 1; i++)
                {
                    txtNoising.Text = txtNoising.Text + dtTaoCi.Rows[i].Cells[1].Value.ToString().Trim() + "\r\n";
                }
            }
        }
        private void btnImport_Click(object sender, EventArgs e)
        {
            var fileDialog = new OpenFileDialog {Filter = "(*.txt)|*.txt|(*.*)|*.*"};

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // The file is read as GB2312, and its lines are appended to the current text
                // rather than replacing it.
                StreamReader sr = new StreamReader(fileDialog.FileName, Encoding.GetEncoding("GB2312"));
                string s;
                while ((s = sr.ReadLine()) != null)
                {
                    txtNoising.Text = txtNoising.Text + s + "\r\n";

                }
                sr.Close();
            }

        }
        private void btnClearRepeat_Click(object sender, EventArgs e)
        {
            // "[@+]" is a character class, so each single '@' or '+' becomes '@'. A plus sign
            // inside a line also splits it, and consecutive separators stay separate and leave
            // empty entries. Example: "a\r\n\r\nb+a" becomes "a@@b@a" and splits to "a", "", "b",
            // "a".
            string text = Regex.Replace(txtNoising.Text.Trim().Replace("\r\n", "@"), @"[@+]", "@");
            string[] words = text.Split('@');
            if (words.Length > 0)
            {
                ArrayList list = new ArrayList();
                foreach (string s in words)//去除数据重复
                {
                    string s1 = s.Trim();
                    // Empty entries are dropped and the first occurrence wins, so the example
                    // above ends as "a" and "b". The comparison is exact and case-sensitive.
                    if (!list.Contains(s1) && !string.IsNullOrEmpty(s1)) list.Add(s1);
                }
                txtNoising.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    txtNoising.Text = txtNoising.Text + YingLuo.Common.ConvertHelper.GetString(list[i]) + "\r\n";
                }
            }
        }
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            txtNoising.Text = txtNoising.Text.Trim().Replace("  ", " ");
            string text = Regex.Replace(txtNoising.Text.Trim().Replace("\r\n", "@"), @"[@+]", "@");
            // Spaces become separators too, so words inside a line are deduplicated one by one.
            // The result is written back on a single line with one space between words and a
            // trailing space.
            text = Regex.Replace(text.Replace(" ", "@"), @"[@+]", "@");
            string[] words = text.Split('@');
            if (words.Length > 0)
            {
                ArrayList list = new ArrayList();
                foreach (string s in words)//去除数据重复
                {
                    string s1 = s.Trim();
                    if (!list.Contains(s1) && !string.IsNullOrEmpty(s1)) list.Add(s1);
                }
                txtNoising.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    txtNoising.Text = txtNoising.Text + YingLuo.Common.ConvertHelper.GetString(list[i]) + " ";
                }
            }
        }
        private void btnSxQk_Click(object sender, EventArgs e)
        {
            txtNoising.Text = "";
        }
        private void btnNoising_Click(object sender, EventArgs e)
        {
            string keys = txtNosingKey.Text.Trim();
            // Keys are separated by '+', and empty pieces such as the middle of "a++b" are
            // skipped. Each key removes every line that contains it anywhere, so "价格+图片" drops
            // lines containing either word.
            string[] key = keys.Split('+');
            if (!string.IsNullOrEmpty(keys))
            {
                for (int i = 0; i < key.Length; i++)
                {
                    if (!string.IsNullOrEmpty(key[i]))
                    {
                        // The text is reparsed for every key, so each key works on what the
                        // previous keys left. string.IndexOf(string) compares using the current
                        // culture.
                        string text = Regex.Replace(txtNoising.Text.Trim().Replace("\r\n", "@"), @"[@+]", "@");
                        string[] words = text.Split('@');
                        if (words.Length > 0)
                        {
                            for (int j = 0; j < words.Length; j++)
                            {
                                if (YingLuo.Common.ConvertHelper.GetString(words[j]).IndexOf(key[i]) > -1)
                                {
                                    words[j] = null;
                                }
                            }
                            txtNoising.Clear();
                            for (int j = 0; j < words.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(YingLuo.Common.ConvertHelper.GetString(words[j])))
                                {
                                    txtNoising.Text = txtNoising.Text + YingLuo.Common.ConvertHelper.GetString(words[j]) + "\r\n";
                                }
                            }
                        }
                    }
                }
            }
        }
        private void btnDaoChu_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtNoising.Text.Trim() == "")
                {
                    return;
                }
                var dialog = new SaveFileDialog {Filter = "导出Txt (*.txt)|*.txt", FilterIndex = 0, RestoreDirectory = true, Title = "导出文件保存路径", FileName = "筛选"};
                dialog.FileName = dialog.FileName + "关键词.txt";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string filename = dialog.FileName;
                    if (filename.Length > 0)
                    {
                        var sw = new StreamWriter(filename, false, Encoding.UTF8);
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        // Lines are split the same way as in the filters, so a '+' inside a line
                        // writes two lines. Blank lines come out as empty lines rather than being
                        // dropped.
                        string text = Regex.Replace(txtNoising.Text.Trim().Replace("\r\n", "@"), @"[@+]", "@");
                        string[] words = text.Split('@');
                        if (words.Length > 0)
                        {
                            for (int i = 0; i < words.Length; i++)
                            {
                                sw.WriteLine(words[i]);
                            }
                        }
                        sw.Flush();
                        sw.Close();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
        }
    }
}
