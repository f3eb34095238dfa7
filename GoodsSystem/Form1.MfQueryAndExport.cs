/*
 * Fetches keyword statistics from a remote query endpoint, parses them into a DataTable, and lets
 * the user filter the grid that shows them and export it to CSV or text files. RunThreadMf takes a
 * period label and builds the request URL from that label, the MfDLType flag and a category id. It
 * fetches the reply with the embedded browser's cookies, splits it into rows, and passes the table
 * to MfDataBind and then CompleteMfThread through Invoke. The export and filter handlers read
 * dvMofang back and treat its last row as a non-data row. Rows marked "True" in the mfQx column by
 * the double-click handler drive the selected-only exports, and the filter swaps the grid's data
 * source so later exports see only filtered rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using skinLibrary;
using System.IO;
using System.Text.RegularExpressions;
using PELDEREN;
using ClassLibrary;

namespace GoodsSystem
{
    public partial class Form1 : skinBaseForm
    {
        /// <summary>
        /// 魔方逛查询数据
        /// </summary>
        /// <param name="times"></param>
        public void RunThreadMf(object times)
        {
            // Nothing happens when the argument's text is empty. GetString turns the object into
            // text first, so any object whose text matches one of the two supported labels works.
            if (YingLuo.Common.ConvertHelper.GetString(times) != "")
            {
                //网址
                string Mf_URL = "";

                //请求URL
                if (YingLuo.Common.ConvertHelper.GetString(times) == "昨天")
                {
                    // For the single-day period the r1, r2 and f0 dates are all the same day, and
                    // the fixed query tail uses tfix 200, tid 1 and dfix 1.
                    string Sdate = YingLuo.Common.ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                    // "p" selects the /p/ path and "s" the /s/ path. With any other MfDLType value
                    // no URL is built here, and Mf_URL stays empty.
                    if (MfDLType == "p")//PC端
                    {
                        // A non-empty QjCid takes precedence over the default category id
                        // PubData.MFCID. The rest of the URL is the same in both branches.
                        if (QjCid != "")
                        {
                            Mf_URL = "http://mofang.taobao.com/p/proxy/query/880/cid:" + QjCid + "/r1:" + Sdate + "/r2:" + Sdate + "/f0:" + Sdate + "/tfix:200/tid:1/dfix:1/limit:?9533-254597-373446";
                        }
                        else
                        {
                            Mf_URL = "http://mofang.taobao.com/p/proxy/query/880/cid:" + PubData.MFCID + "/r1:" + Sdate + "/r2:" + Sdate + "/f0:" + Sdate + "/tfix:200/tid:1/dfix:1/limit:?9533-254597-373446";
                        }
                    }
                    if (MfDLType == "s")//无线端
                    {
                        if (QjCid != "")
                        {
                            Mf_URL = "http://mofang.taobao.com/s/proxy/query/880/cid:" + QjCid + "/r1:" + Sdate + "/r2:" + Sdate + "/f0:" + Sdate + "/tfix:200/tid:1/dfix:1/limit:?9533-254597-373446";
                        }
                        else
                        {
                            Mf_URL = "http://mofang.taobao.com/s/proxy/query/880/cid:" + PubData.MFCID + "/r1:" + Sdate + "/r2:" + Sdate + "/f0:" + Sdate + "/tfix:200/tid:1/dfix:1/limit:?9533-254597-373446";
                        }
                    }

                }

                // The two period checks are independent. A label that matches neither leaves
                // Mf_URL empty, and the empty string is still passed to GetHtml below.
                if (YingLuo.Common.ConvertHelper.GetString(times) == "最近7天")
                {
                    // The range covers seven whole days ending yesterday. Run on day 10 of a
                    // month, Sdate is day 3 and Edate is day 9. f0 is set to the end date, and the
                    // tail switches to tfix 0, tid 7 and dfix 7.
                    string Sdate = YingLuo.Common.ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-7));
                    string Edate = YingLuo.Common.ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                    if (MfDLType == "p")//PC端
                    {
                        if (QjCid != "")
                        {
                            Mf_URL = "http://mofang.taobao.com/p/proxy/query/880/cid:" + QjCid + "/r1:" + Sdate + "/r2:" + Edate + "/f0:" + Edate + "/tfix:0/tid:7/dfix:7/limit:?9533-254597-373446";
                        }
                        else
                        {
                            Mf_URL = "http://mofang.taobao.com/p/proxy/query/880/cid:" + PubData.MFCID + "/r1:" + Sdate + "/r2:" + Edate + "/f0:" + Edate + "/tfix:0/tid:7/dfix:7/limit:?9533-254597-373446";
                        }
                    }
                    if (MfDLType == "s")//无线端
                    {
                        if (QjCid != "")
                        {
                            Mf_URL = "http://mofang.taobao.com/s/proxy/query/880/cid:" + QjCid + "/r1:" + Sdate + "/r2:" + Edate + "/f0:" + Edate + "/tfix:0/tid:7/dfix:7/limit:?9533-254597-373446";
                        }
                        else
                        {
                            Mf_URL = "http://mofang.taobao.com/s/proxy/query/880/cid:" + PubData.MFCID + "/r1:" + Sdate + "/r2:" + Edate + "/f0:" + Edate + "/tfix:0/tid:7/dfix:7/limit:?9533-254597-373446";
                        }
                    }
                }

                // Starts empty so that a failed fetch leaves text that splits into a single piece.
                // The parse loop then adds no rows, and an empty table is still bound.
                string Mf_HTML = "";
                try
                {
                    // The request reuses the cookies of the embedded browser's current page, so it
                    // carries whatever session that page holds. The page's URL is read on the UI
                    // thread, which owns the browser control.
                    string AllCookie = FullWebBrowserCookie.GetCookieInternal(webBrowser1, true);//获取网站cookie
                    //获取网址源码
                    Mf_HTML = HtmlHelper.GetHtml(Mf_URL, true, AllCookie);
                }
                catch (Exception ex)
                {
                    // The error is only shown. The method goes on to parse and bind whatever
                    // Mf_HTML holds at this point.
                    MessageBox.Show(ex.ToString());
                }

                try
                {
                    // Each record starts after a '{'. Element 0 is the text before the first
                    // brace, and the loop skips it by starting at 1. For example, a reply with
                    // three braces splits into four pieces and yields three rows.
                    string[] arrGK = Mf_HTML.Split('{');
                    // This table keeps typed numeric columns (Int32, Double, Decimal), unlike the
                    // all-string table the filter handler builds from the grid.
                    DataTable dtGK = new DataTable();
                    //定义表
                    dtGK.Columns.Add("Mf_ID", Type.GetType("System.String"));
                    dtGK.Columns.Add("Mf_GJC", Type.GetType("System.String"));
                    dtGK.Columns.Add("Mf_SsRs", Type.GetType("System.Int32"));
                    dtGK.Columns.Add("Mf_SsCs", Type.GetType("System.Int32"));
                    dtGK.Columns.Add("Mf_DjTimes", Type.GetType("System.Int32"));
                    dtGK.Columns.Add("Mf_SCDJTimes", Type.GetType("System.Double"));
                    dtGK.Columns.Add("Mf_Djl", Type.GetType("System.Double"));
                    dtGK.Columns.Add("Mf_Cjs", Type.GetType("System.Int32"));
                    dtGK.Columns.Add("Mf_ZHL", Type.GetType("System.Double"));
                    dtGK.Columns.Add("Mf_ZTC", Type.GetType("System.Decimal"));
                    dtGK.Columns.Add("Mf_Jq", Type.GetType("System.Double"));

                    //添加数据
                    for (int i = 1; i < arrGK.Length; i++)
                    {
                        DataRow row = dtGK.NewRow();
                        // Splitting on a comma followed by a double quote yields the fields in a
                        // fixed order. Pieces 0 to 7 are read by position, and each value is cut
                        // out by skipping a fixed-length prefix: 6 characters for piece 0 and 5
                        // for the others. A reply whose field order or prefix lengths differ
                        // shifts every value or throws, and the outer catch reports that.
                        string[] arrpara = Regex.Split(arrGK[i], ",\"", RegexOptions.IgnoreCase); //拆分
                        // The two branches differ only in how much trailing text is cut from piece
                        // 7. The final record carries one more trailing character than the others,
                        // so it drops three characters instead of two.
                        if (i == arrGK.Length - 1)
                        {
                            //关键词
                            string Mf_GJC = YingLuo.Common.ConvertHelper.GetString(arrpara[0].Substring(6));
                            //搜索次数
                            int Mf_SsCs = YingLuo.Common.ConvertHelper.GetInteger(arrpara[1].Substring(5));
                            //搜索后商城点击
                            int Mf_SHSCDJ = YingLuo.Common.ConvertHelper.GetInteger(arrpara[2].Substring(5));
                            //搜索后累计点击
                            int Mf_SHDJ = YingLuo.Common.ConvertHelper.GetInteger(arrpara[3].Substring(5));
                            //搜索人数
                            int Mf_SsRs = YingLuo.Common.ConvertHelper.GetInteger(arrpara[4].Substring(5));
                            //搜索后累计成交
                            int Mf_SHCJ = YingLuo.Common.ConvertHelper.GetInteger(arrpara[5].Substring(5));
                            //搜索后直通车成交
                            int Mf_SHZTC = YingLuo.Common.ConvertHelper.GetInteger(arrpara[6].Substring(5));
                            //直通车PPC
                            string Mf_ZTCPPC = YingLuo.Common.ConvertHelper.GetString(arrpara[7].Substring(5));

                            // Mf_ID is the piece index, so IDs run 1, 2, 3 and so on in reply
                            // order.
                            row["Mf_ID"] = i.ToString();

                            // Removes the first and last character left after the 6-character
                            // prefix. A remainder of 7 characters keeps its middle 5, and a
                            // remainder shorter than 2 characters throws.
                            Mf_GJC = Mf_GJC.Substring(1);
                            Mf_GJC = Mf_GJC.Substring(0, Mf_GJC.Length - 1);


                            row["Mf_GJC"] = Mf_GJC;
                            row["Mf_SsRs"] = Mf_SsRs;
                            row["Mf_SsCs"] = Mf_SsCs;
                            // Total clicks are the sum of the two click fields; for example, 30
                            // and 10 give 40.
                            int Mf_DjTimes = Mf_SHDJ + Mf_SHSCDJ;

                            row["Mf_DjTimes"] = Mf_DjTimes;
                            // The zero check stores 0 for the mall-click share when there were no
                            // clicks at all, so no division takes place.
                            if (Mf_DjTimes == 0)
                            {
                                row["Mf_SCDJTimes"] = 0;
                            }
                            else
                            {
                                // Mall-click share in percent, rounded to two decimals: 10 of 40
                                // clicks gives 0.25 × 100 = 25.
                                row["Mf_SCDJTimes"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(Mf_SHSCDJ) / YingLuo.Common.ConvertHelper.GetDouble(Mf_DjTimes)) * 100, 2);
                            }
                            // Click rate in percent, rounded to two decimals by the Round
                            // overload: 40 clicks over 500 searches gives 8.
                            row["Mf_Djl"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(Mf_DjTimes) / YingLuo.Common.ConvertHelper.GetDouble(Mf_SsCs) * 100), 2);
                            // The deal count adds both deal fields. The conversion rate on the
                            // next line uses the same sum over searches, so 5 + 1 deals over 500
                            // searches gives 1.2.
                            row["Mf_Cjs"] = Mf_SHCJ + Mf_SHZTC;
                            row["Mf_ZHL"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(Mf_SHCJ + Mf_SHZTC) / YingLuo.Common.ConvertHelper.GetDouble(Mf_SsCs) * 100), 2);

                            //去掉后面的分散值
                            Mf_ZTCPPC = Mf_ZTCPPC.Substring(0, Mf_ZTCPPC.Length - 3);
                            // The trimmed text becomes a Decimal through GetDecimal, matching the
                            // Decimal type of the Mf_ZTC column.
                            row["Mf_ZTC"] = YingLuo.Common.ConvertHelper.GetDecimal(Mf_ZTCPPC);
                        }
                        else
                        {
                            //关键词
                            string Mf_GJC = YingLuo.Common.ConvertHelper.GetString(arrpara[0].Substring(6));
                            //搜索次数
                            int Mf_SsCs = YingLuo.Common.ConvertHelper.GetInteger(arrpara[1].Substring(5));
                            //搜索后商城点击
                            int Mf_SHSCDJ = YingLuo.Common.ConvertHelper.GetInteger(arrpara[2].Substring(5));
                            //搜索后累计点击
                            int Mf_SHDJ = YingLuo.Common.ConvertHelper.GetInteger(arrpara[3].Substring(5));
                            //搜索人数
                            int Mf_SsRs = YingLuo.Common.ConvertHelper.GetInteger(arrpara[4].Substring(5));
                            //搜索后累计成交
                            int Mf_SHCJ = YingLuo.Common.ConvertHelper.GetInteger(arrpara[5].Substring(5));
                            //搜索后直通车成交
                            int Mf_SHZTC = YingLuo.Common.ConvertHelper.GetInteger(arrpara[6].Substring(5));
                            //直通车PPC
                            string Mf_ZTCPPC = YingLuo.Common.ConvertHelper.GetString(arrpara[7].Substring(5));

                            // Same derivation as the final-record branch above. Only the
                            // two-character trim of the last field below differs.
                            row["Mf_ID"] = i.ToString();

                            Mf_GJC = Mf_GJC.Substring(1);
                            Mf_GJC = Mf_GJC.Substring(0, Mf_GJC.Length - 1);


                            row["Mf_GJC"] = Mf_GJC;
                            row["Mf_SsRs"] = Mf_SsRs;
                            row["Mf_SsCs"] = Mf_SsCs;
                            int Mf_DjTimes = Mf_SHDJ + Mf_SHSCDJ;

                            row["Mf_DjTimes"] = Mf_DjTimes;
                            if (Mf_DjTimes == 0)
                            {
                                row["Mf_SCDJTimes"] = 0;
                            }
                            else
                            {
                                row["Mf_SCDJTimes"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(Mf_SHSCDJ) / YingLuo.Common.ConvertHelper.GetDouble(Mf_DjTimes)) * 100, 2);
                            }
                            row["Mf_Djl"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(Mf_DjTimes) / YingLuo.Common.ConvertHelper.GetDouble(Mf_SsCs) * 100), 2);
                            row["Mf_Cjs"] = Mf_SHCJ + Mf_SHZTC;
                            row["Mf_ZHL"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(Mf_SHCJ + Mf_SHZTC) / YingLuo.Common.ConvertHelper.GetDouble(Mf_SsCs) * 100), 2);


                            //去掉后面的分散值
                            Mf_ZTCPPC = Mf_ZTCPPC.Substring(0, Mf_ZTCPPC.Length - 2);
                            row["Mf_ZTC"] = YingLuo.Common.ConvertHelper.GetDecimal(Mf_ZTCPPC);
                        }
                        // Each piece after the first adds exactly one row, so a reply with n
                        // records gives n rows.
                        dtGK.Rows.Add(row);
                    }

                    // Both UI calls happen only when InvokeRequired is true, that is, when the
                    // method runs on a thread other than the form's. Invoke is synchronous, so
                    // MfDataBind finishes before the completion call is made.
                    if (this.InvokeRequired)
                    {
                        // Any exception raised while binding is swallowed here, so
                        // CompleteMfThread below still runs after a bind failure.
                        try
                        {
                            //解决跨线程错误
                            this.Invoke(new MySetTaoCiData(MfDataBind), new object[] { dtGK });
                        }
                        catch
                        {

                        }
                    }

                    // Completion is signalled after the bind, so the table is already in the grid
                    // when CompleteMfThread runs.
                    if (this.InvokeRequired)
                    {
                        //解决跨线程错误
                        this.Invoke(new DelegateTaoCiCompleteThread(CompleteMfThread));
                    }
                }
                catch (Exception ex)
                {
                    // A reply that does not parse is reported, as a failed fetch is above. The
                    // thread is completed on both the success path and the failure path.
                    MessageBox.Show(ex.ToString());
                    if (this.InvokeRequired)
                    {
                        //解决跨线程错误
                        this.Invoke(new DelegateTaoCiCompleteThread(CompleteMfThread));
                    }
                }
            }
        }

        /// <summary>
        /// 魔方逛的双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dvMofang_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Row index -1 is the column header row, and double-clicking it does nothing.
            if (e.RowIndex == -1)
            {
                return;
            }
            DataGridView dgv = (DataGridView)sender;
            // Stores the string "True" in the mfQx cell. The selected-only exports compare the
            // GetString of this cell with "True", so the mark must keep this exact form.
            // Double-clicking only sets the mark and never clears it.
            dgv.Rows[e.RowIndex].Cells["mfQx"].Value = "True";
        }

        /// <summary>
        /// 魔方逛导出方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMfDc_Click(object sender, EventArgs e)
        {
            // A count of 1 is treated as no data. This matches the loops elsewhere that stop at
            // Rows.Count - 1 and leave the last grid row out.
            if (dvMofang.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                //csv文件极端导出
                sd.Filter = "(*.csv)|*.csv";
                // sd is a dialog shared with the selected-rows export. This handler sets only its
                // filter, so the suggested name is whatever FileName the dialog held last.
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    string filePath = sd.FileName;
                    // FileMode.Create makes a new file or truncates an existing one, so any
                    // earlier content of the chosen file is lost.
                    FileStream fileStream = File.Open(filePath, FileMode.Create);
                    // Encoding.Default writes in the system's ANSI code page, unlike the UTF-8
                    // text exports further down.
                    StreamWriter sw = new StreamWriter(fileStream, System.Text.Encoding.Default);
                    // The ten header columns line up with cells 1 to 10, which are written by
                    // position for each row. Values are written as returned by PubData.getString,
                    // without quoting, and each line ends with a comma before CRLF.
                    string csv = "序列,关键词,搜索人数,搜索次数,点击次数,商城点击占比(%),点击率(%),成交笔数,转化率(%),直通车\r\n";
                    for (int i = 0; i < dvMofang.Rows.Count; i++)
                    {
                        // Rows whose cell 1 is null are skipped, which leaves out the grid's
                        // trailing row. Cell 0 is never exported.
                        if (dvMofang.Rows[i].Cells[1].Value != null)
                        {
                            csv = csv + PubData.getString(dvMofang.Rows[i].Cells[1].Value) + ",";
                            csv = csv + PubData.getString(dvMofang.Rows[i].Cells[2].Value) + ",";
                            csv = csv + PubData.getString(dvMofang.Rows[i].Cells[3].Value) + ",";
                            csv = csv + PubData.getString(dvMofang.Rows[i].Cells[4].Value) + ",";
                            csv = csv + PubData.getString(dvMofang.Rows[i].Cells[5].Value) + ",";
                            csv = csv + PubData.getString(dvMofang.Rows[i].Cells[6].Value) + ",";
                            csv = csv + PubData.getString(dvMofang.Rows[i].Cells[7].Value) + ",";
                            csv = csv + PubData.getString(dvMofang.Rows[i].Cells[8].Value) + ",";
                            csv = csv + PubData.getString(dvMofang.Rows[i].Cells[9].Value) + ",";
                            csv = csv + PubData.getString(dvMofang.Rows[i].Cells[10].Value) + ",";
                            csv += "\r\n";
                        }
                    }
                    // The whole file is built as one string in memory and written in a single
                    // call.
                    sw.Write(csv);
                    // Closing the writer also closes the FileStream it wraps, so the Close and
                    // Dispose calls on fileStream that follow come after it is already closed.
                    sw.Close();
                    sw.Dispose();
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

        /// <summary>
        /// 魔方逛选中的导出方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMfDcXz_Click(object sender, EventArgs e)
        {
            // Same empty-grid rule as the full CSV export.
            if (dvMofang.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            //判断是否选择了行
            int CheckCount = 0;//选中数量
            // This count covers every grid row, including the last one. Only cells marked "True"
            // by the double-click handler count.
            for (int i = 0; i < dvMofang.Rows.Count; i++)
            {
                if (YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfQx"].Value) == "True")
                {
                    CheckCount++;
                }
            }

            if (CheckCount == 0)
            {
                MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                //csv文件极端导出
                sd.Filter = "(*.csv)|*.csv";
                sd.Title = "导出文件保存路径";
                // The suggested name is 魔方_ followed by the trimmed combo text and .csv. With
                // empty combo text it is just 魔方_.csv.
                sd.FileName = "魔方_";
                if (cbMoFang.Text.Trim() != "")
                {
                    sd.FileName = sd.FileName + cbMoFang.Text.Trim();
                }
                sd.FileName = sd.FileName + ".csv";
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    string filePath = sd.FileName;
                    FileStream fileStream = File.Open(filePath, FileMode.Create);
                    StreamWriter sw = new StreamWriter(fileStream, System.Text.Encoding.Default);
                    // This header adds an eleventh column filled from the Mf_Jq cell, and the
                    // cells are read by column name rather than by position.
                    string csv = "序列,关键词,搜索人数,搜索次数,点击次数,商城点击占比(%),点击率(%),成交笔数,转化率(%),直通车,逐鹿推荐指数\r\n";
                    // Numbers the exported rows 1, 2, 3 among the marked rows only, so the first
                    // CSV column ignores the grid's own ID. Marking grid rows 2 and 5 writes
                    // sequence numbers 1 and 2.
                    int mfOne = 0;
                    for (int i = 0; i < dvMofang.Rows.Count; i++)
                    {
                        if (YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfQx"].Value) == "True")
                        {
                            // A marked row is written only if its cell 1 is also non-null.
                            if (dvMofang.Rows[i].Cells[1].Value != null)
                            {
                                mfOne++;
                                csv = csv + PubData.getString(mfOne) + ",";
                                csv = csv + PubData.getString(dvMofang.Rows[i].Cells["mfGjc"].Value) + ",";
                                csv = csv + PubData.getString(dvMofang.Rows[i].Cells["mfRs"].Value) + ",";
                                csv = csv + PubData.getString(dvMofang.Rows[i].Cells["mfScs"].Value) + ",";
                                csv = csv + PubData.getString(dvMofang.Rows[i].Cells["mfDjcs"].Value) + ",";
                                csv = csv + PubData.getString(dvMofang.Rows[i].Cells["mfScdj"].Value) + ",";
                                csv = csv + PubData.getString(dvMofang.Rows[i].Cells["mfDjl"].Value) + ",";
                                csv = csv + PubData.getString(dvMofang.Rows[i].Cells["mfCj"].Value) + ",";
                                csv = csv + PubData.getString(dvMofang.Rows[i].Cells["mfZhl"].Value) + ",";
                                csv = csv + PubData.getString(dvMofang.Rows[i].Cells["mfZtc"].Value) + ",";
                                csv = csv + PubData.getString(dvMofang.Rows[i].Cells["Mf_Jq"].Value) + ",";
                                csv += "\r\n";
                            }
                        }
                    }
                    sw.Write(csv);
                    sw.Close();
                    sw.Dispose();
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

        /// <summary>
        /// 魔方逛导出关键词按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMfDcGJC_Click(object sender, EventArgs e)
        {
            // Same empty-grid rule as the CSV exports.
            if (dvMofang.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                //创建导出窗体
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "导出Txt (*.txt)|*.txt";
                dialog.FilterIndex = 0;
                dialog.RestoreDirectory = true;
                // CreatePrompt makes the dialog ask for confirmation when the chosen file does not
                // exist yet.
                dialog.CreatePrompt = true;
                dialog.Title = "导出文件保存路径";
                dialog.FileName = "导出魔方";
                if (cbMoFang.Text.Trim() != "")
                {
                    dialog.FileName = dialog.FileName + cbMoFang.Text.Trim();
                }
                // The suggested name is 导出魔方, then the trimmed combo text, then 关键词.txt.
                dialog.FileName = dialog.FileName + "关键词.txt";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string path = dialog.FileName;
                    if (path.Length != 0)
                    {
                        //创建文件
                        StreamWriter sw = new StreamWriter(path, false, System.Text.Encoding.UTF8);
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        //添加内容
                        for (int i = 0; i < dvMofang.Rows.Count - 1; i++)
                        {
                            sw.WriteLine(YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells[2].Value));
                        }
                        // Flush pushes buffered text to the file before Close releases it.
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

        /// <summary>
        /// 魔方逛导出选中关键词
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMfDcXzGJC_Click(object sender, EventArgs e)
        {
            // Same empty-grid rule as the other exports.
            if (dvMofang.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            //判断是否选择了行
            int CheckCount = 0;//选中数量
            // The marked-row count covers every row, but the write loop below stops before the
            // last row. A mark on the last row alone passes this check yet writes no line.
            for (int i = 0; i < dvMofang.Rows.Count; i++)
            {
                if (YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfQx"].Value) == "True")
                {
                    CheckCount++;
                }
            }

            if (CheckCount == 0)
            {
                MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                //创建导出窗体
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "导出Txt (*.txt)|*.txt";
                dialog.FilterIndex = 0;
                dialog.RestoreDirectory = true;
                dialog.Title = "导出文件保存路径";
                // Unlike the full keyword export, no CreatePrompt is set, and the name is 魔方_ plus
                // combo text plus .txt.
                dialog.FileName = "魔方_";
                if (cbMoFang.Text.Trim() != "")
                {
                    dialog.FileName = dialog.FileName + cbMoFang.Text.Trim();
                }
                dialog.FileName = dialog.FileName + ".txt";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string path = dialog.FileName;
                    if (path.Length != 0)
                    {
                        //创建文件
                        StreamWriter sw = new StreamWriter(path, false, System.Text.Encoding.UTF8);
                        sw.BaseStream.Seek(0, SeekOrigin.End);

                        //添加内容
                        for (int i = 0; i < dvMofang.Rows.Count - 1; i++)
                        {
                            // Only rows marked "True" are written, one keyword per line, taken
                            // from the mfGjc column by name.
                            if (YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfQx"].Value) == "True")
                            {
                                sw.WriteLine(YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfGjc"].Value));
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

        /// <summary>
        /// 魔方逛筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSxMf_Click(object sender, EventArgs e)
        {
            //筛选列
            int num = 0;
            // The selected label chooses the grid column by position: 搜索量 gives 4, 转化率 gives 9 and
            // 直通车 gives 10. Any other label leaves num at 0, so column 0 is tested.
            string strzd = comboBox3.SelectedItem.ToString();
            if (strzd == "搜索量")
            {
                num = 4;
            }
            if (strzd == "直通车")
            {
                num = 10;
            }
            if (strzd == "转化率")
            {
                num = 9;
            }

            // Empty text boxes leave the corresponding bound at 0.
            double zdValue1 = 0;//字段值1
            double zdValue2 = 0;//字段值2
            // -1 marks the normal two-sided range. It is replaced only when the lower bound
            // exceeds the upper one.
            double zdValue3 = -1;//下限大于上限时，只以此值为筛选下限
            if (txt3.Text.Trim() != "")
            {
                zdValue1 = YingLuo.Common.ConvertHelper.GetDouble(txt3.Text.Trim());
            }
            if (txt4.Text.Trim() != "")
            {
                zdValue2 = YingLuo.Common.ConvertHelper.GetDouble(txt4.Text.Trim());
            }
            // When the lower bound is larger, the upper bound is ignored and the lower one acts as
            // a minimum only. Bounds 10 and 50 keep values from 10 to 50, bounds 50 and 10 keep
            // values of 50 and up, and two empty boxes keep only values equal to 0.
            if (zdValue1 > zdValue2)
            {
                zdValue3 = zdValue1;
            }

            //筛选
            DataTable dt = new DataTable();
            // The new table stores every column as a string except Mf_Jq, so after filtering the
            // numeric columns in the grid hold text copied through GetString.
            dt.Columns.Add("Mf_ID", Type.GetType("System.String"));
            dt.Columns.Add("Mf_GJC", Type.GetType("System.String"));
            dt.Columns.Add("Mf_SsRs", Type.GetType("System.String"));
            dt.Columns.Add("Mf_SsCs", Type.GetType("System.String"));
            dt.Columns.Add("Mf_DjTimes", Type.GetType("System.String"));
            dt.Columns.Add("Mf_SCDJTimes", Type.GetType("System.String"));
            dt.Columns.Add("Mf_Djl", Type.GetType("System.String"));
            dt.Columns.Add("Mf_Cjs", Type.GetType("System.String"));
            dt.Columns.Add("Mf_ZHL", Type.GetType("System.String"));
            dt.Columns.Add("Mf_ZTC", Type.GetType("System.String"));
            dt.Columns.Add("Mf_Jq", Type.GetType("System.Double"));
            // A non-negative marker selects the minimum-only branch. With a negative lower bound
            // above the upper, such as -1 and -5, the marker stays below zero and the range branch
            // below matches nothing.
            if (zdValue3 >= 0)
            {
                int num2 = 0;
                // Reads the grid as it is now, so repeated filters narrow the previous result
                // rather than the full fetched data. The last row is skipped, as in the exports.
                for (int i = 0; i < dvMofang.Rows.Count - 1; i++)
                {
                    // The tested value is the cell at column num, converted with GetDouble.
                    double zdValueHJ = YingLuo.Common.ConvertHelper.GetDouble(dvMofang.Rows[i].Cells[num].Value);
                    if (zdValueHJ >= zdValue3)
                    {
                        num2++;
                        DataRow dr = dt.NewRow();
                        // Mf_ID is renumbered from 1 within the filtered set, so the original
                        // reply order numbers are not kept.
                        dr["Mf_ID"] = num2.ToString();
                        dr["Mf_GJC"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfGjc"].Value);
                        dr["Mf_SsRs"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfRs"].Value);
                        dr["Mf_SsCs"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfScs"].Value);
                        dr["Mf_DjTimes"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfDjcs"].Value);
                        dr["Mf_SCDJTimes"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfScdj"].Value);
                        dr["Mf_Djl"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfDjl"].Value);
                        dr["Mf_Cjs"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfCj"].Value);
                        dr["Mf_ZHL"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfZhl"].Value);
                        dr["Mf_ZTC"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfZtc"].Value);
                        dr["Mf_Jq"] = YingLuo.Common.ConvertHelper.GetDouble(dvMofang.Rows[i].Cells["Mf_Jq"].Value);
                        dt.Rows.Add(dr);
                    }
                }
            }
            else
            {
                int num2 = 0;
                for (int i = 0; i < dvMofang.Rows.Count - 1; i++)
                {
                    double zdValueHJ = YingLuo.Common.ConvertHelper.GetDouble(dvMofang.Rows[i].Cells[num].Value);
                    // Both bounds are inclusive: with bounds 10 and 50, values of exactly 10 and
                    // 50 are kept.
                    if (zdValueHJ >= zdValue1 && zdValueHJ <= zdValue2)
                    {
                        num2++;
                        DataRow dr = dt.NewRow();
                        dr["Mf_ID"] = num2.ToString();
                        dr["Mf_GJC"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfGjc"].Value);
                        dr["Mf_SsRs"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfRs"].Value);
                        dr["Mf_SsCs"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfScs"].Value);
                        dr["Mf_DjTimes"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfDjcs"].Value);
                        dr["Mf_SCDJTimes"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfScdj"].Value);
                        dr["Mf_Djl"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfDjl"].Value);
                        dr["Mf_Cjs"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfCj"].Value);
                        dr["Mf_ZHL"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfZhl"].Value);
                        dr["Mf_ZTC"] = YingLuo.Common.ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfZtc"].Value);
                        dr["Mf_Jq"] = YingLuo.Common.ConvertHelper.GetDouble(dvMofang.Rows[i].Cells["Mf_Jq"].Value);
                        dt.Rows.Add(dr);
                    }
                }
            }
            // After this the grid shows only the filtered rows, and every export and any later
            // filter reads from them.
            dvMofang.DataSource = dt;
        }
    }
}
