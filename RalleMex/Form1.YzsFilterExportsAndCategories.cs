using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using YingLuo.Common;
using System.Text.RegularExpressions;
using System.Xml;
using Telerik.WinControls.UI;

namespace RalleMex
{
    public partial class Form1 : RadForm
    {
        #region 一键化

        /// <summary>
        /// 一键式词汇
        /// </summary>
        public void YzsMf(DataTable yzsDt)
        {
            string yzsTimedl = StrDrp == "最近7天" ? StrDrp : "昨天";
            if (yzsTimedl == "")
            {
                return;
            }

            string balanceUrl = "";
            if (yzsTimedl == "昨天")
            {
                string Ds = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));

                // An MfDLType other than "p" or "s" leaves balanceUrl empty. The fetch then fails
                // and its error is shown below.
                if (MfDLType == "p")
                {
                    //预览期分类
                    balanceUrl = "http://mofang.taobao.com/p/proxy/query/1120/cid:" + PELDEREN.PubData.MFCID + "/r1:" + Ds + "/r2:" + Ds + "/f0:" + Ds + "/tfix:200/tid:1/dfix:1/limit:?31278-254597-376152";
                }
                if (MfDLType == "s")
                {
                    //上线期分类
                    balanceUrl = "http://mofang.taobao.com/s/proxy/query/1120/cid:" + PELDEREN.PubData.MFCID + "/r1:" + Ds + "/r2:" + Ds + "/f0:" + Ds + "/tfix:200/tid:1/dfix:1/limit:?31278-254597-376152";
                }
            }

            if (yzsTimedl == "最近7天")
            {
                string Ds = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-7));
                string DsE = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                if (MfDLType == "p")
                {
                    balanceUrl = "http://mofang.taobao.com/p/proxy/query/1120/cid:" + PELDEREN.PubData.MFCID + "/r1:" + Ds + "/r2:" + DsE + "/f0:" + DsE + "/tfix:0/tid:7/dfix:7/limit:?31278-254597-376152";
                }
                if (MfDLType == "s")
                {
                    balanceUrl = "http://mofang.taobao.com/s/proxy/query/1120/cid:" + PELDEREN.PubData.MFCID + "/r1:" + Ds + "/r2:" + DsE + "/f0:" + DsE + "/tfix:0/tid:7/dfix:7/limit:?31278-254597-376152";
                }
            }

            string strl = "";
            try
            {
                // The request carries the cookies of the page currently loaded in webBrowser1. The
                // query is only answered for that browser session. This runs on the query's worker
                // thread, so the browser's address is read on the UI thread.
                string Cookiesc = FullWebBrowserCookie.GetCookieInternal(webBrowser1, true);
                strl = GetMfHtml(balanceUrl, Cookiesc, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
            try
            {
                // Records are cut at each '{' and the piece before the first one is skipped. A
                // failed or empty fetch leaves strl as "", so Split gives a single piece, the loop
                // runs zero times and the table is left unchanged.
                string[] sstr = strl.Split('{');

                for (int i = 1; i < sstr.Length; i++)
                {

                    // Each record is split on ',"'. The code then reads fields purely by position:
                    // index 0 is the keyword and indexes 1 to 8 are numeric fields. Any change to
                    // the field order in the response shifts every value read below.
                    string[] ssp = Regex.Split(sstr[i], @",\""", RegexOptions.IgnoreCase);

                    DataRow myrow = yzsDt.NewRow();

                    // The last record is followed by "}]]" and every other record by "},". This is
                    // why the last field is trimmed differently in the two branches.
                    if (i == sstr.Length - 1)
                    {
                        // The keyword piece drops a fixed 6-character prefix and the numeric
                        // pieces drop a fixed 4-character prefix. A piece shorter than that
                        // throws, and the outer catch then ends parsing. Rows already added stay
                        // in the table.
                        string strkey = ConvertHelper.GetString(ssp[0].Substring(6)).TrimEnd('"');

                        int preCount = ConvertHelper.GetInteger(ssp[1].Substring(4));//浏览量
                        int tradeCount = ConvertHelper.GetInteger(ssp[2].Substring(4));//搜索量
                        int impression = ConvertHelper.GetInteger(ssp[3].Substring(4));//点击量
                        decimal cpc = ConvertHelper.GetDecimal(ssp[4].Substring(4));
                        decimal ctr = ConvertHelper.GetDecimal(ssp[5].Substring(4));
                        int cnt = ConvertHelper.GetInteger(ssp[6].Substring(4));
                        decimal zhl = ConvertHelper.GetDecimal(ssp[7].Substring(4));
                        decimal ztc = ConvertHelper.GetDecimal(ssp[8].Substring(4).Replace("}]]", ""));


                        // The count is read before Add, so IDs run 1, 2, 3 and so on. They
                        // continue from any rows already in yzsDt rather than restarting at 1.
                        myrow["Yzs_ID"] = yzsDt.Rows.Count + 1;
                        myrow["Yzs_GJC"] = strkey;
                        myrow["Yzs_SsTimes"] = tradeCount;
                        // The rate becomes percentage text rounded to two places, as in YzsTaoci,
                        // so 0.03456 becomes "3.46%".
                        myrow["Yzs_ZHL"] = Math.Round(ConvertHelper.GetDouble(zhl * 100), 2) + "%";
                        myrow["Yzs_ZTC"] = ztc;
                    }
                    else
                    {
                        string strkey = ConvertHelper.GetString(ssp[0].Substring(6)).TrimEnd('"');

                        int preCount = ConvertHelper.GetInteger(ssp[1].Substring(4));//浏览量
                        int tradeCount = ConvertHelper.GetInteger(ssp[2].Substring(4));//搜索量
                        int impression = ConvertHelper.GetInteger(ssp[3].Substring(4));//点击量
                        decimal cpc = ConvertHelper.GetDecimal(ssp[4].Substring(4));
                        decimal ctr = ConvertHelper.GetDecimal(ssp[5].Substring(4));
                        int cnt = ConvertHelper.GetInteger(ssp[6].Substring(4));
                        decimal zhl = ConvertHelper.GetDecimal(ssp[7].Substring(4));
                        decimal ztc = ConvertHelper.GetDecimal(ssp[8].Substring(4).Replace("},", ""));


                        myrow["Yzs_ID"] = yzsDt.Rows.Count + 1;
                        myrow["Yzs_GJC"] = strkey;
                        myrow["Yzs_SsTimes"] = tradeCount;
                        myrow["Yzs_ZHL"] = Math.Round(ConvertHelper.GetDouble(zhl * 100), 2) + "%";
                        myrow["Yzs_ZTC"] = ztc;
                    }

                    yzsDt.Rows.Add(myrow);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
        }

        private void skinButton1_Click(object sender, EventArgs e)
        {
            // The grid column index to filter on: search volume is 2, conversion rate is 4 and bid
            // is 5. Any other picker text filters on column 0.
            int i = 0;
            string qzzd = comboBox5.Text;
            if (qzzd == "搜索量")
            {
                i = 2;
            }

            if (qzzd == "转化率")
            {
                i = 4;
            }

            if (qzzd == "直通车")
            {
                i = 5;
            }

            double fw1 = 0;
            double fw2 = 0;

            double qzf = -1;

            if (txt7.Text.Trim() != "")
            {
                fw1 = ConvertHelper.GetDouble(txt7.Text.Trim());
            }
            if (txt8.Text.Trim() != "")
            {
                fw2 = ConvertHelper.GetDouble(txt8.Text.Trim());
            }
            // When the lower bound is larger than the upper bound, only the lower bound is used as
            // a minimum. For example, 500 with the upper box left empty (so 0) keeps every row at
            // 500 or above. Otherwise the filter is the inclusive range fw1..fw2, and two empty
            // boxes keep only rows whose value is exactly 0.
            if (fw1 > fw2)
            {
                qzf = fw1;
            }

            DataTable newYzsDt = new DataTable();
            newYzsDt.Columns.Add("Yzs_ID", Type.GetType("System.String"));
            newYzsDt.Columns.Add("Yzs_GJC", Type.GetType("System.String"));
            newYzsDt.Columns.Add("Yzs_SsTimes", Type.GetType("System.Int32"));
            newYzsDt.Columns.Add("Yzs_BBCounts", Type.GetType("System.String"));
            newYzsDt.Columns.Add("Yzs_ZHL", Type.GetType("System.String"));
            newYzsDt.Columns.Add("Yzs_ZTC", Type.GetType("System.Decimal"));
            newYzsDt.Columns.Add("Yzs_Jq", Type.GetType("System.Double"));

            if (qzf >= 0)
            {
                int ss = 0;
                for (int v = 0; v < dvYzs.Rows.Count - 1; v++)
                {
                    // The "%" is stripped so that a value shown as "3.5%" compares as 3.5 against
                    // the bounds.
                    double grz = ConvertHelper.GetDouble(dvYzs.Rows[v].Cells[i].Value.ToString().Replace("%", ""));

                    if (grz >= qzf)
                    {
                        ss++;
                        DataRow myrow = newYzsDt.NewRow();
                        myrow["Yzs_ID"] = ss.ToString();
                        myrow["Yzs_GJC"] = ConvertHelper.GetString(dvYzs.Rows[v].Cells["yzsGjc"].Value);
                        myrow["Yzs_SsTimes"] = ConvertHelper.GetInteger(dvYzs.Rows[v].Cells["yzsSsl"].Value);
                        myrow["Yzs_BBCounts"] = ConvertHelper.GetString(dvYzs.Rows[v].Cells["yzsBbsl"].Value);
                        myrow["Yzs_ZHL"] = ConvertHelper.GetString(dvYzs.Rows[v].Cells["yzsZhl"].Value);
                        myrow["Yzs_ZTC"] = ConvertHelper.GetDecimal(dvYzs.Rows[v].Cells["zysZtc"].Value);
                        myrow["Yzs_Jq"] = ConvertHelper.GetDouble(dvYzs.Rows[v].Cells["yzsJq"].Value);
                        newYzsDt.Rows.Add(myrow);
                    }
                }
            }
            else
            {
                int ss = 0;
                for (int v = 0; v < dvYzs.Rows.Count - 1; v++)
                {
                    double grz = ConvertHelper.GetDouble(dvYzs.Rows[v].Cells[i].Value.ToString().Replace("%", ""));

                    if (grz >= fw1 && grz <= fw2)
                    {

                        ss++;
                        DataRow myrow = newYzsDt.NewRow();
                        myrow["Yzs_ID"] = ss.ToString();
                        myrow["Yzs_GJC"] = ConvertHelper.GetString(dvYzs.Rows[v].Cells["yzsGjc"].Value);
                        myrow["Yzs_SsTimes"] = ConvertHelper.GetInteger(dvYzs.Rows[v].Cells["yzsSsl"].Value);
                        myrow["Yzs_BBCounts"] = ConvertHelper.GetString(dvYzs.Rows[v].Cells["yzsBbsl"].Value);
                        myrow["Yzs_ZHL"] = ConvertHelper.GetString(dvYzs.Rows[v].Cells["yzsZhl"].Value);
                        myrow["Yzs_ZTC"] = ConvertHelper.GetDecimal(dvYzs.Rows[v].Cells["zysZtc"].Value);
                        myrow["Yzs_Jq"] = ConvertHelper.GetDouble(dvYzs.Rows[v].Cells["yzsJq"].Value);
                        newYzsDt.Rows.Add(myrow);

                    }
                }
            }

            // The grid is replaced by the filtered copy, with IDs renumbered 1..n over the kept
            // rows. Filtering again narrows this copy, not the fetched data.
            dvYzs.DataSource = newYzsDt;


        }

        private void dvYzs_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }

            DataGridView dg = (DataGridView)sender;
            // RowIndex -1 is the header. The tick is stored as the string "True" because every
            // check in this region compares against that string.
            dg.Rows[e.RowIndex].Cells["yzsQx"].Value = "True";
        }

        private void btnYzsDC_Click(object sender, EventArgs e)
        {
            // A row count of 1 is treated as empty. The grid holds one extra trailing row, which
            // the text exports also leave out by looping to Count - 1.
            if (dvYzs.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                sd.Filter = "(*.csv)|*.csv";
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    string estr = sd.FileName;

                    FileStream fstrme = File.Open(estr, FileMode.Create);
                    // Encoding.Default is the system ANSI code page. FileMode.Create overwrites
                    // any existing file of the same name.
                    StreamWriter myw = new StreamWriter(fstrme, Encoding.Default);
                    string strm = "序列,关键词,搜索量,宝贝数量,转化率(%),直通车,逐鹿推荐指数\r\n";

                    for (int i = 0; i < dvYzs.Rows.Count; i++)
                    {
                        // Rows whose first cell is null, such as the trailing empty row, are
                        // skipped.
                        if (dvYzs.Rows[i].Cells[0].Value != null)
                        {
                            strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[0].Value) + ",";
                            strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[1].Value) + ",";
                            strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[2].Value) + ",";
                            strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[3].Value) + ",";
                            strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[4].Value) + ",";
                            strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[5].Value) + ",";
                            // Each line ends with a comma, so every data row has one empty field
                            // more than the seven header names.
                            strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[6].Value) + ",";
                            strm += "\r\n";
                        }
                    }

                    myw.Write(strm);
                    myw.Close();
                    myw.Dispose();
                    fstrme.Close();
                    fstrme.Dispose();
                    MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ers)
            {
                MessageBox.Show(ers.Message, "错误提示");
            }
        }

        private void btnYzsDCXz_Click(object sender, EventArgs e)
        {
            if (dvYzs.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            int QxCount = 0;

            for (int i = 0; i < dvYzs.Rows.Count; i++)
            {
                if (ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsQx"].Value) == "True")
                {
                    QxCount++;
                }
            }

            if (QxCount == 0)
            {
                MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                sd.Filter = "(*.csv)|*.csv";

                sd.Title = "导出文件保存路径";
                sd.FileName = "一键式_";
                if (txtYzsGjc.Text.Trim() != "")
                {
                    sd.FileName += txtYzsGjc.Text.Trim();
                }
                sd.FileName += ".csv";

                if (sd.ShowDialog() == DialogResult.OK)
                {
                    string estr = sd.FileName;

                    FileStream fstrme = File.Open(estr, FileMode.Create);
                    StreamWriter myw = new StreamWriter(fstrme, Encoding.Default);
                    string strm = "序列,关键词,搜索量,宝贝数量,转化率(%),直通车,逐鹿推荐指数\r\n";

                    int jlS = 0;

                    for (int i = 0; i < dvYzs.Rows.Count; i++)
                    {
                        if (ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsQx"].Value) == "True")
                        {
                            jlS++;

                            if (dvYzs.Rows[i].Cells[0].Value != null)
                            {
                                // The serial number counts only ticked rows, so exported rows are
                                // numbered 1..n regardless of their position in the grid.
                                strm += PELDEREN.PubData.getString(jlS) + ",";
                                strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[1].Value) + ",";
                                strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[2].Value) + ",";
                                strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[3].Value) + ",";
                                strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[4].Value) + ",";
                                strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[5].Value) + ",";
                                // Unlike the full export, the last field here has no trailing
                                // comma.
                                strm += PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[6].Value);
                                strm += "\r\n";
                            }

                        }
                    }

                    myw.Write(strm);
                    myw.Close();
                    myw.Dispose();
                    fstrme.Close();
                    fstrme.Dispose();
                    MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ers)
            {
                MessageBox.Show(ers.Message, "错误提示");
            }
        }

        private void btnYzsDcGjc_Click(object sender, EventArgs e)
        {
            if (dvYzs.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "导出Txt (*.txt)|*.txt";
                dlg.FilterIndex = 0;
                dlg.RestoreDirectory = true;
                // CreatePrompt asks the user before creating a file that does not exist yet.
                dlg.CreatePrompt = true;
                dlg.Title = "导出文件保存路径";
                dlg.FileName = "导出";
                if (txtYzsGjc.Text.Trim() != "")
                {
                    dlg.FileName += txtYzsGjc.Text.Trim();
                }
                dlg.FileName += "关键词.txt";

                if (dlg.ShowDialog() == DialogResult.OK)
                {

                    string fileSavePath = dlg.FileName;

                    if (fileSavePath.Length > 0)
                    {
                        // append is false, so the file is truncated and the Seek to the end lands
                        // at position 0. Encoding.UTF8 writes a byte-order mark at the start.
                        StreamWriter sw = new StreamWriter(fileSavePath, false, Encoding.UTF8);
                        sw.BaseStream.Seek(0, SeekOrigin.End);

                        for (int i = 0; i < dvYzs.Rows.Count - 1; i++)
                        {
                            sw.WriteLine(ConvertHelper.GetString(dvYzs.Rows[i].Cells[1].Value));
                        }
                        sw.Flush();
                        sw.Close();

                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ers)
            {
                MessageBox.Show(ers.Message, "错误提示");
            }

        }

        private void btnYzsDcXzGjc_Click(object sender, EventArgs e)
        {
            if (dvYzs.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            int QxCount = 0;

            for (int i = 0; i < dvYzs.Rows.Count; i++)
            {
                if (ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsQx"].Value) == "True")
                {
                    QxCount++;
                }
            }

            if (QxCount == 0)
            {
                MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "导出Txt (*.txt)|*.txt";
                dlg.FilterIndex = 0;
                dlg.RestoreDirectory = true;

                dlg.Title = "导出文件保存路径";
                dlg.FileName = "一键式_";
                if (txtYzsGjc.Text.Trim() != "")
                {
                    dlg.FileName += txtYzsGjc.Text.Trim();
                }
                dlg.FileName += ".txt";

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string fileSavePath = dlg.FileName;

                    if (fileSavePath.Length > 0)
                    {
                        StreamWriter sw = new StreamWriter(fileSavePath, false, Encoding.UTF8);
                        sw.BaseStream.Seek(0, SeekOrigin.End);

                        for (int i = 0; i < dvYzs.Rows.Count - 1; i++)
                        {
                            if (ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsQx"].Value) == "True")
                            {
                                sw.WriteLine(ConvertHelper.GetString(dvYzs.Rows[i].Cells[1].Value));
                            }
                        }
                        sw.Flush();
                        sw.Close();

                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ers)
            {
                MessageBox.Show(ers.Message, "错误提示");
            }

        }

        private void ckYzsQx_CheckedChanged(object sender, EventArgs e)
        {
            if (ckYzsQx.Checked == true)
            {
                for (int i = 0; i < dvYzs.Rows.Count; i++)
                {
                    // This ticks every row, including the trailing empty one. The exports then
                    // skip that row by their own checks.
                    dvYzs.Rows[i].Cells["yzsQx"].Value = "True";
                }
            }
            if (ckYzsQx.Checked == false)
            {
                for (int i = 0; i < dvYzs.Rows.Count; i++)
                {
                    dvYzs.Rows[i].Cells["yzsQx"].Value = "False";
                }
            }
        }

        /// <summary>
        /// This duplicates ckYzsQx_CheckedChanged for the toggle-state event. Both must keep
        /// writing the same "True"/"False" strings.
        /// </summary>
        private void ckYzsQx_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (ckYzsQx.Checked == true)
            {
                for (int i = 0; i < dvYzs.Rows.Count; i++)
                {
                    dvYzs.Rows[i].Cells["yzsQx"].Value = "True";
                }
            }
            if (ckYzsQx.Checked == false)
            {
                for (int i = 0; i < dvYzs.Rows.Count; i++)
                {
                    dvYzs.Rows[i].Cells["yzsQx"].Value = "False";
                }
            }
        }

        private void comboBox5_TextChanged(object sender, EventArgs e)
        {
            // The bounds are cleared because they were typed in the units of the previously chosen
            // metric.
            txt7.Text = "";
            txt8.Text = "";
        }

        private void btnYzsQk_Click(object sender, EventArgs e)
        {
            dvYzs.DataSource = null;
        }

        private void dvYzs_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Column 6 is painted red. The font is set on every formatted cell because cell
            // elements are reused while scrolling.
            if (e.CellElement.ColumnIndex.ToString() == "6")
            {
                e.CellElement.ForeColor = Color.Red;
            }

            e.CellElement.Font = cellFont;
        }

        #endregion

        #region 分类目

        /// <summary>
        /// 初始化一级类目
        /// </summary>
        public void fLmBind()
        {
            string fLmId = PELDEREN.PubData.MFCID;
            XmlDocument xmlDoc = new XmlDocument();
            // FLm.xml is resolved against the process's current directory. A missing file or a
            // missing itemcats_get_response or item_cats node throws here.
            xmlDoc.Load("FLm.xml");
            XmlNode xn = xmlDoc.SelectSingleNode("itemcats_get_response");
            XmlNode xnl = xn.SelectSingleNode("item_cats");
            XmlNodeList xml = xnl.ChildNodes;
            DataTable lmdt = new DataTable();
            lmdt.Columns.Add("lmName", Type.GetType("System.String"));
            lmdt.Columns.Add("lmID", Type.GetType("System.String"));

            for (int i = 0; i < xml.Count; i++)
            {
                XmlNode xn2 = xml.Item(i);
                // Only categories whose cid equals PubData.MFCID are listed. At least one must
                // match, because SelectedValue is read below.
                if (fLmId == xn2.SelectSingleNode("cid").InnerText)
                {
                    DataRow myrow = lmdt.NewRow();
                    myrow["lmName"] = xn2.SelectSingleNode("name").InnerText;
                    myrow["lmID"] = xn2.SelectSingleNode("cid").InnerText;
                    lmdt.Rows.Add(myrow);
                }
            }

            // DisplayMember and ValueMember are set after DataSource. SelectedValue then yields
            // the cid string that sLmBind expects.
            fLm.DataSource = lmdt;
            fLm.DisplayMember = "lmName";
            fLm.ValueMember = "lmID";

            // This needs lmdt to have at least one row. With none, SelectedValue is null and
            // ToString throws before the second-level picker is filled.
            sLmBind(fLm.SelectedValue.ToString());
        }

        /// <summary>
        /// 初始化类目
        /// </summary>
        public void fLmBind(ArrayList list)
        {
            string fLmId = PELDEREN.PubData.MFCID;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load("FLm.xml");
            XmlNode xn = xmlDoc.SelectSingleNode("itemcats_get_response");
            XmlNode xnl = xn.SelectSingleNode("item_cats");
            XmlNodeList xml = xnl.ChildNodes;
            DataTable lmdt = new DataTable();
            lmdt.Columns.Add("lmName", Type.GetType("System.String"));
            lmdt.Columns.Add("lmID", Type.GetType("System.String"));

            for (int i = 0; i < xml.Count; i++)
            {
                XmlNode xn2 = xml.Item(i);
                // Rows follow the XML order, not the list order. An ID that appears twice in the
                // list adds its category twice, and IDs not in the XML are dropped. List items are
                // compared through ToString.
                for (int b = 0; b < list.Count; b++)
                {
                    if (list[b].ToString() == xn2.SelectSingleNode("cid").InnerText)
                    {
                        DataRow myrow = lmdt.NewRow();
                        myrow["lmName"] = xn2.SelectSingleNode("name").InnerText;
                        myrow["lmID"] = xn2.SelectSingleNode("cid").InnerText;
                        lmdt.Rows.Add(myrow);
                    }
                }
            }

            fLm.DataSource = lmdt;
            fLm.DisplayMember = "lmName";
            fLm.ValueMember = "lmID";

            sLmBind(fLm.SelectedValue.ToString());
        }

        private void fLm_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every change of first-level category rebinds the second-level picker to the children
            // of the newly chosen cid.
            string fLmId = fLm.SelectedValue.ToString();
            sLmBind(fLmId);
        }

        #endregion
    }
}
