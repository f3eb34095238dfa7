/*
 * Fetches keyword statistics for one category from a remote query service, using the embedded
 * browser's session cookies. It parses the reply into a DataTable and hands it to the UI, then
 * lets the user sort and mark rows in the result grid and export all rows or only marked rows as
 * CSV or as plain keyword lists. RunThreadMf does the bind and completion calls through Invoke, so
 * it expects to run off the UI thread. The grid dvMofang is the shared state: double-clicking a
 * row stores the string "True" in its mfQx cell, and the two selected-row exports count and filter
 * on that value.
 */
#region using区域
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using YingLuo.Common;
using Telerik.WinControls.UI;
using skinLibrary;
using System.Windows.Forms;
using PELDEREN;
#endregion

namespace RalleMex
{
    /// <summary>
    /// 竞争工具
    /// </summary>
    public partial class Form1 : RadForm
    {
        /// <summary>
        /// 打开竞争工具
        /// </summary>
        public void RunThreadMf(object times)
        {
            // An empty period label does nothing at all. MF_Url stays empty when the label is
            // neither of the two handled values, or when MfDLType is neither "p" nor "s".
            if ((ConvertHelper.GetString(times) != ""))
            {
                string MF_Url = "";
                // For "昨天" the range start, range end and the f0 value are all yesterday's date.
                // For example, run on the 10th, all three are the 9th.
                if ((ConvertHelper.GetString(times) == "昨天"))
                {
                    string MF_D1 = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));

                    // MfDLType picks the "/p/" or "/s/" path segment. QjCid, when set, takes the
                    // place of the default category id PubData.MFCID.
                    if (MfDLType == "p")
                    {

                        if (QjCid != "")
                        {
                            MF_Url = "http://mofang.taobao.com/p/proxy/query/1120/cid:" + QjCid + "/r1:" + MF_D1 + "/r2:" + MF_D1 + "/f0:" + MF_D1 + "/tfix:200/tid:1/dfix:1/limit:?31278-254597-376152";
                        }
                        else
                        {
                            MF_Url = "http://mofang.taobao.com/p/proxy/query/1120/cid:" + PubData.MFCID + "/r1:" + MF_D1 + "/r2:" + MF_D1 + "/f0:" + MF_D1 + "/tfix:200/tid:1/dfix:1/limit:?31278-254597-376152";
                        }
                    }
                    if (MfDLType == "s")
                    {
                        if (QjCid != "")
                        {
                            MF_Url = "http://mofang.taobao.com/s/proxy/query/1120/cid:" + QjCid + "/r1:" + MF_D1 + "/r2:" + MF_D1 + "/f0:" + MF_D1 + "/tfix:200/tid:1/dfix:1/limit:?31278-254597-376152";
                        }
                        else
                        {
                            MF_Url = "http://mofang.taobao.com/s/proxy/query/1120/cid:" + PubData.MFCID + "/r1:" + MF_D1 + "/r2:" + MF_D1 + "/f0:" + MF_D1 + "/tfix:200/tid:1/dfix:1/limit:?31278-254597-376152";
                        }
                    }
                }
                if ((ConvertHelper.GetString(times) == "最近7天"))
                {
                    // For "最近7天" the range runs from seven days ago to yesterday, both included.
                    // For example, run on the 10th, r1 is the 3rd and r2 and f0 are the 9th, which
                    // is seven days.
                    string MF_D1 = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-7));
                    string MF_D2 = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                    if (MfDLType == "p")
                    {

                        if (QjCid != "")
                        {
                            MF_Url = "http://mofang.taobao.com/p/proxy/query/1120/cid:" + QjCid + "/r1:" + MF_D1 + "/r2:" + MF_D2 + "/f0:" + MF_D2 + "/tfix:0/tid:7/dfix:7/limit:?31278-254597-376152";
                        }
                        else
                        {
                            MF_Url = "http://mofang.taobao.com/p/proxy/query/1120/cid:" + PubData.MFCID + "/r1:" + MF_D1 + "/r2:" + MF_D2 + "/f0:" + MF_D2 + "/tfix:0/tid:7/dfix:7/limit:?31278-254597-376152";
                        }
                    }
                    if (MfDLType == "s")
                    {
                        if (QjCid != "")
                        {
                            MF_Url = "http://mofang.taobao.com/s/proxy/query/1120/cid:" + QjCid + "/r1:" + MF_D1 + "/r2:" + MF_D2 + "/f0:" + MF_D2 + "/tfix:0/tid:7/dfix:7/limit:?31278-254597-376152";
                        }
                        else
                        {
                            MF_Url = "http://mofang.taobao.com/s/proxy/query/1120/cid:" + PubData.MFCID + "/r1:" + MF_D1 + "/r2:" + MF_D2 + "/f0:" + MF_D2 + "/tfix:0/tid:7/dfix:7/limit:?31278-254597-376152";
                        }
                    }
                }
                string html = "";
                try
                {
                    // Cookies come from the embedded browser's current page, so the request runs in
                    // the user's logged-in session, and that page must already be loaded. The
                    // browser's address is read on the UI thread, which owns the control.
                    string cookies = Form1.FullWebBrowserCookie.GetCookieInternal(webBrowser1, true);
                    // If the fetch throws, html stays empty. Splitting "" gives one element, so
                    // the loop below adds no rows and an empty table is bound.
                    html = this.GetMfHtml(MF_Url, cookies, Encoding.UTF8);
                }
                catch//页面与软件帐号不能同时登录!
                {
                    // This warning is shown from the calling thread, not through Invoke. Parsing
                    // still goes ahead on an empty reply.
                    MessageBox.Show("页面与软件帐号不能同时登录!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                try
                {
                    // Each record begins after a '{'. Element 0 is the text before the first
                    // brace, which is why the loop starts at 1.
                    string[] records = html.Split('{');
                    DataTable dt = new DataTable();
                    // The column names and order must match what MfDataBind and the grid expect.
                    // Mf_Jq is declared here but is not filled by this loop.
                    dt.Columns.Add("Mf_ID", Type.GetType("System.Int32"));
                    dt.Columns.Add("Mf_GJC", Type.GetType("System.String"));
                    dt.Columns.Add("Mf_SsRs", Type.GetType("System.Int32"));
                    dt.Columns.Add("Mf_SsCs", Type.GetType("System.Int32"));

                    dt.Columns.Add("Mf_DjTimes", Type.GetType("System.Int32"));
                    dt.Columns.Add("Mf_SCDJTimes", Type.GetType("System.String"));
                    dt.Columns.Add("Mf_Djl", Type.GetType("System.String"));
                    dt.Columns.Add("Mf_Cjs", Type.GetType("System.Int32"));
                    dt.Columns.Add("Mf_ZHL", Type.GetType("System.String"));
                    dt.Columns.Add("Mf_ZTC", Type.GetType("System.Decimal"));
                    dt.Columns.Add("Mf_Jq", Type.GetType("System.Double"));
                    // Mf_ID is the record's 1-based position in the reply.
                    for (int i = 1; i < records.Length; i++)
                    {
                        DataRow dr = dt.NewRow();


                        // Fields inside a record are separated by `,"`. Each piece keeps a
                        // fixed-length key prefix: 6 characters before the keyword text and 4
                        // before each number. The Substring calls cut these off by position, so
                        // any change in key length breaks parsing.
                        string[] SJsArry = Regex.Split(records[i], ",\"", RegexOptions.IgnoreCase);

                        string gjc;
                        int ssrs;
                        int sscs;
                        int djcs;
                        decimal scdj;
                        decimal djl;
                        int cjs;
                        decimal zhl;
                        decimal ztc;


                        // The last record ends with "}]]" and the earlier ones end with "},".
                        // These endings are stripped from the ninth field so that it parses as a
                        // number. The two branches are otherwise the same.
                        if (i == records.Length - 1)
                        {
                            gjc = ConvertHelper.GetString(SJsArry[0].Substring(6)).TrimEnd('"');
                            ssrs = ConvertHelper.GetInteger(SJsArry[1].Substring(4));
                            sscs = ConvertHelper.GetInteger(SJsArry[2].Substring(4));
                            djcs = ConvertHelper.GetInteger(SJsArry[3].Substring(4));
                            scdj = ConvertHelper.GetDecimal(SJsArry[4].Substring(4));
                            djl = ConvertHelper.GetDecimal(SJsArry[5].Substring(4));
                            cjs = ConvertHelper.GetInteger(SJsArry[6].Substring(4));
                            zhl = ConvertHelper.GetDecimal(SJsArry[7].Substring(4));
                            ztc = ConvertHelper.GetDecimal(SJsArry[8].Substring(4).Replace("}]]", ""));

                            dr["Mf_ID"] = i;
                            dr["Mf_GJC"] = gjc;
                            dr["Mf_SsRs"] = ssrs;
                            dr["Mf_SsCs"] = sscs;
                            dr["Mf_DjTimes"] = djcs;
                            // Ratios are stored as percentages rounded to two places. Decimal
                            // Math.Round rounds half to even, so 0.12345 becomes 12.345 and then
                            // 12.34, while 0.1236 becomes 12.36.
                            dr["Mf_SCDJTimes"] = Math.Round((scdj * 100), 2);
                            dr["Mf_Djl"] = Math.Round((djl * 100), 2);
                            dr["Mf_Cjs"] = cjs;
                            dr["Mf_ZHL"] = Math.Round((zhl * 100), 2);
                            // The ninth value is only rounded and is not scaled to a percentage.
                            dr["Mf_ZTC"] = Math.Round((ztc), 2);
                        }
                        else
                        {
                            gjc = ConvertHelper.GetString(SJsArry[0].Substring(6)).TrimEnd('"');
                            ssrs = ConvertHelper.GetInteger(SJsArry[1].Substring(4));
                            sscs = ConvertHelper.GetInteger(SJsArry[2].Substring(4));
                            djcs = ConvertHelper.GetInteger(SJsArry[3].Substring(4));
                            scdj = ConvertHelper.GetDecimal(SJsArry[4].Substring(4));
                            djl = ConvertHelper.GetDecimal(SJsArry[5].Substring(4));
                            cjs = ConvertHelper.GetInteger(SJsArry[6].Substring(4));
                            zhl = ConvertHelper.GetDecimal(SJsArry[7].Substring(4));
                            ztc = ConvertHelper.GetDecimal(SJsArry[8].Substring(4).Replace("},", ""));

                            dr["Mf_ID"] = i;
                            dr["Mf_GJC"] = gjc;
                            dr["Mf_SsRs"] = ssrs;
                            dr["Mf_SsCs"] = sscs;
                            dr["Mf_DjTimes"] = djcs;
                            dr["Mf_SCDJTimes"] = Math.Round((scdj * 100), 2);
                            dr["Mf_Djl"] = Math.Round((djl * 100), 2);
                            dr["Mf_Cjs"] = cjs;
                            dr["Mf_ZHL"] = Math.Round((zhl * 100), 2);
                            dr["Mf_ZTC"] = Math.Round((ztc), 2);
                        }
                        dt.Rows.Add(dr);
                    }
                    // Both marshalled calls run only when this method is off the UI thread. The
                    // bind call's own errors are swallowed, so completion still follows.
                    if (this.InvokeRequired)
                    {
                        try
                        {
                            this.Invoke(new MySetMfData(MfDataBind), new object[] { dt });
                        }
                        catch
                        {
                        }
                    }
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new DelegateMfCompleteThread(CompleteMfThread));
                    }
                }
                catch
                {
                    // Any parse failure, such as a record with fewer than nine fields, skips the
                    // bind. The thread is still reported complete, so the UI is not left waiting.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new DelegateMfCompleteThread(CompleteMfThread));
                    }
                }
            }

        }

        /// <summary>
        /// Sorts percentage text by its number and not as text. Only pairs where both cells contain
        /// '%' get a result here; other pairs keep the grid's default comparison. For example,
        /// "12.5%" against "9%" compares 12.5 with 9, and ascending order gives 1, whereas a text
        /// comparison would place "9%" first.
        /// </summary>
        private void dvMofang_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            try
            {

                if (e.CellValue1.ToString().ToArray<char>().Contains('%') && e.CellValue2.ToString().ToArray<char>().Contains('%'))
                {
                    double ComparisonValue1 = ConvertHelper.GetDouble(e.CellValue1.ToString().Replace("%", ""));
                    double ComparisonValue2 = ConvertHelper.GetDouble(e.CellValue2.ToString().Replace("%", ""));
                    if (e.Column.SortOrder == RadSortOrder.Ascending)
                    {
                        if (ComparisonValue1 > ComparisonValue2)
                        {
                            e.SortResult = 1;
                        }
                        else if (ComparisonValue1 < ComparisonValue2)
                        {
                            e.SortResult = -1;
                        }
                        else
                        {
                            e.SortResult = 0;
                        }
                    }
                    // Descending order flips the signs. With no sort order set, no result is
                    // assigned. A value that fails to convert throws and is swallowed by the empty
                    // catch.
                    if (e.Column.SortOrder == RadSortOrder.Descending)
                    {
                        if (ComparisonValue1 > ComparisonValue2)
                        {
                            e.SortResult = -1;
                        }
                        else if (ComparisonValue1 < ComparisonValue2)
                        {
                            e.SortResult = 1;
                        }
                        else
                        {
                            e.SortResult = 0;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void dvMofang_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A RowIndex of -1 is the header row, which holds no data.
            if (e.RowIndex == -1) return;
            DataGridView gridView = (DataGridView)sender;
            // Double-clicking only marks a row and never clears the mark. The selected-row exports
            // compare this cell with the string "True".
            gridView.Rows[e.RowIndex].Cells["mfQx"].Value = "True";
        }

        private void btnMfDc_Click(object sender, EventArgs e)
        {
            // A grid with a single row is treated as having no results.
            if (dvMofang.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                try
                {
                    // sd is shared with btnMfDcXz_Click, which also sets Title and FileName. Only
                    // Filter is set here, so the title and name from an earlier export carry over.
                    sd.Filter = "(*.csv)|*.csv";
                    if (sd.ShowDialog() == DialogResult.OK)
                    {
                        //save the file to the path
                        string FilePath = sd.FileName;
                        FileStream fileStream = File.Open(FilePath, FileMode.Create);
                        // Encoding.Default writes in the system's ANSI code page, not in UTF-8.
                        StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);
                        string sOutput = "序列,关键词,搜索人数,搜索次数,点击次数,商城点击占比(%),点击率(%),成交笔数,转化率(%),直通车" + "\r\n";
                        // Every row with a non-null keyword cell is written, with cells read by
                        // position 0 to 9. Each line ends with a trailing comma before CRLF.
                        for (int i = 0; i < dvMofang.Rows.Count; i++)
                        {
                            if (dvMofang.Rows[i].Cells[1].Value != null)
                            {
                                sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells[0].Value) + ",";
                                sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells[1].Value) + ",";
                                sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells[2].Value) + ",";
                                sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells[3].Value) + ",";
                                sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells[4].Value) + ",";
                                sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells[5].Value) + ",";
                                sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells[6].Value) + ",";
                                sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells[7].Value) + ",";
                                sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells[8].Value) + ",";
                                sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells[9].Value) + ",";
                                sOutput += "\r\n";
                            }
                        }
                        // The whole file is built in one string and written in a single call.
                        // FileMode.Create replaces any existing file.
                        streamWriter.Write(sOutput);
                        streamWriter.Close();
                        streamWriter.Dispose();
                        fileStream.Close();
                        fileStream.Dispose();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "错误提示");
                }
            }
        }

        private void btnMfDcXz_Click(object sender, EventArgs e)
        {
            if (dvMofang.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Marks are counted first, so the dialog never opens when nothing is marked.
                int sl = 0;
                for (int i = 0; i < dvMofang.Rows.Count; i++)
                {
                    if (ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfQx"].Value) == "True")
                    {
                        sl++;
                    }
                }
                if (sl == 0)
                {
                    MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    try
                    {
                        sd.Filter = "(*.csv)|*.csv";
                        sd.Title = "导出文件保存路径";
                        // The suggested name is "魔方_" plus the trimmed combo text plus ".csv". For
                        // example, combo text "连衣裙" gives "魔方_连衣裙.csv".
                        sd.FileName = "魔方_";
                        if (cbMoFang.Text.Trim() != "")
                        {
                            sd.FileName = sd.FileName + cbMoFang.Text.Trim();
                        }
                        sd.FileName = sd.FileName + ".csv";
                        if (sd.ShowDialog() == DialogResult.OK)
                        {
                            //save the file to the path
                            string FilePath = sd.FileName;
                            FileStream fileStream = File.Open(FilePath, FileMode.Create);
                            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);

                            // This export adds an eleventh column, read from the Mf_Jq cell.
                            string sOutput = "序列,关键词,搜索人数,搜索次数,点击次数,商城点击占比(%),点击率(%),成交笔数,转化率(%),直通车,逐鹿推荐指数" + "\r\n";
                            // The sequence column is renumbered from 1 over the exported rows
                            // only. For example, marked rows 3 and 7 are written as 1 and 2.
                            int XlNum = 0;
                            for (int i = 0; i < dvMofang.Rows.Count; i++)
                            {
                                if (ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfQx"].Value) == "True")
                                {
                                    if (dvMofang.Rows[i].Cells[1].Value != null)
                                    {
                                        XlNum++;
                                        sOutput = sOutput + PubData.getString(XlNum) + ",";
                                        // Cells are read by column name here, not by position, so
                                        // this export does not depend on the column order.
                                        sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells["mfGjc"].Value) + ",";
                                        sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells["mfRs"].Value) + ",";
                                        sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells["mfScs"].Value) + ",";
                                        sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells["mfDjcs"].Value) + ",";
                                        sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells["mfScdj"].Value) + ",";
                                        sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells["mfDjl"].Value) + ",";
                                        sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells["mfCj"].Value) + ",";
                                        sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells["mfZhl"].Value) + ",";
                                        sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells["mfZtc"].Value) + ",";
                                        sOutput = sOutput + PubData.getString(dvMofang.Rows[i].Cells["Mf_Jq"].Value) + ",";
                                        sOutput += "\r\n";
                                    }
                                }

                            }
                            streamWriter.Write(sOutput);
                            streamWriter.Close();
                            streamWriter.Dispose();
                            fileStream.Close();
                            fileStream.Dispose();
                            MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (Exception Exp)
                    {
                        MessageBox.Show(Exp.Message, "错误提示");
                    }
                }
            }
        }

        private void btnMfDcGJC_Click(object sender, EventArgs e)
        {
            if (dvMofang.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                try
                {
                    // This export uses its own dialog, so settings left on sd do not carry over.
                    // CreatePrompt asks before creating a file that does not yet exist.
                    SaveFileDialog fDialog = new SaveFileDialog();
                    fDialog.Filter = "导出Txt (*.txt)|*.txt";
                    fDialog.FilterIndex = 0;
                    fDialog.RestoreDirectory = true;
                    fDialog.CreatePrompt = true;
                    fDialog.Title = "导出文件保存路径";
                    fDialog.FileName = "导出魔方";
                    if (cbMoFang.Text.Trim() != "")
                    {
                        fDialog.FileName = fDialog.FileName + cbMoFang.Text.Trim();
                    }
                    // For example, empty combo text gives "导出魔方关键词.txt".
                    fDialog.FileName = fDialog.FileName + "关键词.txt";
                    if (fDialog.ShowDialog() == DialogResult.OK)
                    {
                        string localFilePath = fDialog.FileName;
                        if (localFilePath.Length > 0)
                        {
                            // Because the append argument is false, the file is truncated, so the
                            // Seek to the end leaves the write position at 0. Encoding.UTF8 writes
                            // a byte-order mark.
                            StreamWriter f2 = new StreamWriter(localFilePath, false, Encoding.UTF8);
                            f2.BaseStream.Seek(0, SeekOrigin.End);
                            // One keyword is written per line, read from cell 1 by position.
                            for (int i = 0; i < dvMofang.Rows.Count - 1; i++)
                            {
                                f2.WriteLine(ConvertHelper.GetString(dvMofang.Rows[i].Cells[1].Value));
                            }
                            f2.Flush();
                            f2.Close();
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


        private void btnMfDcXzGJC_Click(object sender, EventArgs e)
        {
            if (dvMofang.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                int sl = 0;
                for (int i = 0; i < dvMofang.Rows.Count; i++)
                {
                    if (ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfQx"].Value) == "True")
                    {
                        sl++;
                    }
                }
                if (sl == 0)
                {
                    MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    try
                    {
                        SaveFileDialog fDialog = new SaveFileDialog();
                        fDialog.Filter = "导出Txt (*.txt)|*.txt";
                        fDialog.FilterIndex = 0;
                        fDialog.RestoreDirectory = true;
                        fDialog.Title = "导出文件保存路径";
                        fDialog.FileName = "魔方_";
                        if (cbMoFang.Text.Trim() != "")
                        {
                            fDialog.FileName = fDialog.FileName + cbMoFang.Text.Trim();
                        }
                        fDialog.FileName = fDialog.FileName + ".txt";
                        if (fDialog.ShowDialog() == DialogResult.OK)
                        {
                            string localFilePath = fDialog.FileName;
                            if (localFilePath.Length > 0)
                            {
                                StreamWriter f2 = new StreamWriter(localFilePath, false, Encoding.UTF8);
                                f2.BaseStream.Seek(0, SeekOrigin.End);
                                // Both text exports stop before the grid's last row, while the
                                // mark count above covers every row.
                                for (int i = 0; i < dvMofang.Rows.Count - 1; i++)
                                {
                                    if (ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfQx"].Value) == "True")
                                    {
                                        // Only marked rows are written, one keyword per line, read
                                        // from the mfGjc cell by name.
                                        f2.WriteLine(ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfGjc"].Value));
                                    }
                                }
                                f2.Flush();
                                f2.Close();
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
    }
}
