/*
 * Loads, filters, checks and exports keyword rows in the dtTaoCi grid, and runs a keyword query
 * whose results go into dtZTC. Rows reach dtTaoCi from an .xls sheet through InExcelData. From
 * there they can be narrowed by btnSxTc_Click, checked through the Change cell, and written out as
 * CSV or plain keyword lists. The query starts in btnZTC_TQ_Click, which scrapes a token and a
 * campaign id from the page in loginweb into PubData and starts RunThread. That worker posts each
 * keyword, parses the reply into a growing table and marshals copies to SetData, then calls
 * CompleteThread so the button is restored.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Data;
using System.Threading;
using YingLuo.Common;
using PELDEREN;

namespace GoodsSystem
{
    public partial class Form1 : skinLibrary.skinBaseForm
    {
        /// <summary>
        /// Exports the checked rows as a comma-separated file with a fixed header. A first pass
        /// counts checked rows, so an empty selection stops before any dialog opens. The second
        /// pass builds the whole file text in memory and writes it once.
        /// </summary>
        private void btnDcXz_Click(object sender, EventArgs e)//导出选中
        {
            // A grid holding a single row counts as empty here; the loops elsewhere that stop at
            // Count - 1 treat that last row as holding no data.
            if (dtTaoCi.Rows.Count == 1)
            { MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
            int i = 0;
            for (int index = 0; index < dtTaoCi.Rows.Count; index++)
            {
                // The Change cell is compared as text, so only a value that reads exactly "True"
                // counts as checked; ckTcQx_CheckedChanged writes these strings.
                if (ConvertHelper.GetString(dtTaoCi.Rows[index].Cells["Change"].Value) == "True")
                {
                    i = i + 1;
                }
            }
            if (i == 0)
            { MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }

            try
            {
                //设置文件类型
                sd.Filter = "(*.csv)|*.csv";
                //设置文件名       
                sd.Title = "导出文件保存路径";
                // sd is a shared dialog, so its proposed name is rebuilt on every click; with
                // keyword text "abc" it becomes 淘词_abc.csv.
                sd.FileName = "淘词_";
                if (txtGjc.Text.Trim() != "")
                {
                    sd.FileName += txtGjc.Text.Trim();
                }
                sd.FileName += ".csv";
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    string file = sd.FileName;
                    //导出表头
                    FileStream fileStream = File.Open(file, FileMode.Create);

                    // The stream was opened with FileMode.Create, so an existing file is cut to
                    // zero length before writing; Encoding.Default uses the system's default code
                    // page.
                    StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);
                    string str = "序列,关键词,搜索次数,占比(%),点击次数,商城点击比(%),搜索人数,点击率(%),当前宝贝数,转化率,直通车,逐鹿推荐指数\r\n";
                    int j = 0;
                    for (int index = 0; index < dtTaoCi.Rows.Count; index++)
                    {
                        if (ConvertHelper.GetString(dtTaoCi.Rows[index].Cells["Change"].Value) == "True")//如果是选中的
                        {
                            // j numbers the checked rows in order and advances before the null
                            // check, so a checked row whose second cell is null leaves a gap:
                            // three checked rows with the middle one null give lines numbered 1
                            // and 3.
                            j = j + 1;
                            if (dtTaoCi.Rows[index].Cells[1].Value != null)
                            {
                                // Each of the twelve fields is the cell's text through
                                // PubData.getString, joined by commas in the same order as the
                                // header line.
                                str += PubData.getString(j) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["gjc"].Value) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["sscs"].Value) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["zb"].Value) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["djcs"].Value) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["scdj"].Value) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["ssrs"].Value) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["djl"].Value) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["dqbbs"].Value) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["djll"].Value) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["ztc"].Value) + ",";
                                str += PubData.getString(dtTaoCi.Rows[index].Cells["Goods_Jq"].Value);
                                str += "\r\n";
                            }
                        }
                    }
                    // The text reaches the file when the writer is closed, which flushes its
                    // buffer; the writer is closed before the stream under it.
                    streamWriter.Write(str);
                    streamWriter.Close();
                    streamWriter.Dispose();
                    fileStream.Close();
                    fileStream.Dispose();
                    MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialog, the file or the cells ends the export with its
                // message shown.
                MessageBox.Show(ex.Message, "错误提示");
            }
        }

        /// <summary>
        /// Writes the gjc text of the rows, one per line, to a UTF-8 text file, without looking at
        /// the Change checkboxes.
        /// </summary>
        private void btnDcGJZ_Click(object sender, EventArgs e)//导出关键词
        {
            if (dtTaoCi.Rows.Count == 1)
            { MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
            //新建文本文件来写入数据 
            try
            {
                // A fresh dialog is made each time; CreatePrompt asks before creating a file that
                // does not yet exist.
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "导出Txt (*.txt)|*.txt";
                sfd.FilterIndex = 0;
                sfd.RestoreDirectory = true;
                sfd.CreatePrompt = true;
                sfd.Title = "导出文件保存路径";
                sfd.FileName = "导出";
                if (txtGjc.Text.Trim() != "")
                {
                    sfd.FileName += txtGjc.Text.Trim();
                }
                // With keyword text "abc" the proposed name becomes 导出abc关键词.txt.
                sfd.FileName += "关键词.txt";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    string fileName = sfd.FileName;
                    if (fileName.Length > 0)
                    {
                        // append false truncates any existing file, and Encoding.UTF8 writes a
                        // byte-order mark at the start.
                        using (StreamWriter sw = new StreamWriter(@fileName, false, Encoding.UTF8))
                        {
                            // After truncation the end of the stream is position 0, so this seek
                            // leaves the write position where it was.
                            sw.BaseStream.Seek(0, SeekOrigin.End);
                            // The loop stops one short of Count, leaving out the grid's last row. A
                            // null gjc value throws, and the catch below reports it once the file
                            // is closed.
                            for (int i = 0; i < dtTaoCi.Rows.Count - 1; i++)
                            {
                                sw.WriteLine(dtTaoCi.Rows[i].Cells["gjc"].Value.ToString());
                            }
                            sw.Flush();
                            sw.Close();
                        }
                        // Shown only after the using block has disposed the writer.
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
        }

        /// <summary>
        /// Same output form as btnDcGJZ_Click, limited to rows whose Change cell reads "True", with
        /// the same up-front count check as btnDcXz_Click.
        /// </summary>
        private void btnDcXZGJZ_Click(object sender, EventArgs e)//导出选中关键词
        {
            if (dtTaoCi.Rows.Count == 1)
            { MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
            int i = 0;
            for (int index = 0; index < dtTaoCi.Rows.Count; index++)
            {
                if (ConvertHelper.GetString(dtTaoCi.Rows[index].Cells["Change"].Value) == "True")
                {
                    i = i + 1;
                }
            }
            if (i == 0)
            { MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
            //新建文本文件来写入数据 
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "导出Txt (*.txt)|*.txt";
                sfd.FilterIndex = 0;
                sfd.RestoreDirectory = true;
                sfd.Title = "导出文件保存路径";
                // The proposed name reuses the CSV export's 淘词_ prefix with a .txt extension.
                sfd.FileName = "淘词_";
                if (txtGjc.Text.Trim() != "")
                {
                    sfd.FileName += txtGjc.Text.Trim();
                }
                sfd.FileName += ".txt";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    string fileName = sfd.FileName;
                    if (fileName.Length > 0)
                    {
                        using (StreamWriter sw = new StreamWriter(@fileName, false, Encoding.UTF8))
                        {
                            sw.BaseStream.Seek(0, SeekOrigin.End);
                            for (int j = 0; j < dtTaoCi.Rows.Count - 1; j++)
                            {
                                if (ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["Change"].Value) == "True")//如果是选中的
                                {
                                    // The keyword is taken from the cell at position 2 rather than
                                    // by the gjc column name, so the output depends on the grid's
                                    // column order.
                                    sw.WriteLine(dtTaoCi.Rows[j].Cells[2].Value.ToString());
                                }

                            }
                            sw.Flush();
                            sw.Close();
                        }
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
        }

        /// <summary>
        /// Lets the user pick an .xls file and loads it into dtTaoCi; InExcelData reports its own
        /// failures, so only success is shown here.
        /// </summary>
        private void txtDr_Click(object sender, EventArgs e)//导入
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "表格文件 (*.xls)|*.xls";
            //设置是否还原目录
            ofd.RestoreDirectory = true;
            ofd.FilterIndex = 1;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                bool flag = InExcelData(ofd.FileName);
                if (flag)
                {
                    MessageBox.Show("导入成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        /// <summary>
        /// Reads the sheet named Sheet1 through the Jet OLE DB provider, copies its first eleven
        /// columns by position into a typed table and binds that table to dtTaoCi, replacing what
        /// the grid showed. On failure it shows a message and returns false, and the grid keeps its
        /// old rows because the binding happens last.
        /// </summary>
        private bool InExcelData(string filePath)
        {
            try
            {
                //Excel 导入 采用ADO.NET方式，操作Excel 
                String strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + ";Extended Properties=Excel 8.0;";
                // The connection string names no HDR setting, so the provider's default takes the
                // sheet's first row as column names and the data starts at the second row.
                OleDbConnection conn = new OleDbConnection(strConn);
                conn.Open();
                //读取指定的Sheet1工作表
                OleDbDataAdapter odda = new OleDbDataAdapter("select * from [Sheet1$]", conn);
                DataSet ds = new DataSet();

                // These column types decide what the DataTable accepts, which is why every value
                // below goes through ConvertHelper before it is stored.
                DataTable table = new DataTable();
                table.Columns.Add("Goods_ID", Type.GetType("System.String"));
                table.Columns.Add("Goods_GJC", Type.GetType("System.String"));
                table.Columns.Add("Goods_SsTimes", Type.GetType("System.Int32"));
                table.Columns.Add("Goods_ZB", Type.GetType("System.Double"));
                table.Columns.Add("Goods_DjTimes", Type.GetType("System.Int32"));
                table.Columns.Add("Goods_SCDJTimes", Type.GetType("System.Double"));
                table.Columns.Add("Goods_SSPeoples", Type.GetType("System.Int32"));
                table.Columns.Add("Goods_DJL", Type.GetType("System.Double"));
                table.Columns.Add("Goods_BBCounts", Type.GetType("System.Int32"));
                table.Columns.Add("Goods_ZHL", Type.GetType("System.Double"));
                table.Columns.Add("Goods_ZTC", Type.GetType("System.Decimal"));
                try
                {
                    odda.Fill(ds);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return false;
                }
                finally
                {
                    // The connection is closed whether Fill succeeds or not; the rows are already
                    // held in ds, so the copy below does not need it.
                    conn.Close();
                }
                if (ds != null)
                {
                    // A sheet with fewer than eleven columns makes the positional reads throw,
                    // which the outer catch turns into a message and false.
                    for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                    {
                        var dr = table.NewRow();
                        // The first two columns are kept as text; the rest are converted into int,
                        // double or decimal to match the table's columns.
                        dr["Goods_ID"] = ds.Tables[0].Rows[j][0].ToString();
                        dr["Goods_GJC"] = ds.Tables[0].Rows[j][1].ToString();
                        dr["Goods_SsTimes"] = ConvertHelper.GetInteger(ds.Tables[0].Rows[j][2]);
                        dr["Goods_ZB"] = ConvertHelper.GetDouble(ds.Tables[0].Rows[j][3]);
                        dr["Goods_DjTimes"] = ConvertHelper.GetInteger(ds.Tables[0].Rows[j][4]);
                        dr["Goods_SCDJTimes"] = ConvertHelper.GetDouble(ds.Tables[0].Rows[j][5]);
                        dr["Goods_SSPeoples"] = ConvertHelper.GetInteger(ds.Tables[0].Rows[j][6]);
                        dr["Goods_DJL"] = ConvertHelper.GetDouble(ds.Tables[0].Rows[j][7]);
                        dr["Goods_BBCounts"] = ConvertHelper.GetInteger(ds.Tables[0].Rows[j][8]);
                        dr["Goods_ZHL"] = ConvertHelper.GetDouble(ds.Tables[0].Rows[j][9]);
                        dr["Goods_ZTC"] = ConvertHelper.GetDecimal(ds.Tables[0].Rows[j][10]);
                        table.Rows.Add(dr);
                    }

                    dtTaoCi.DataSource = table;
                    return true;
                }
                else
                {
                    MessageBox.Show("没有数据");
                    return false;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Returns the table names that the provider reports for an open OLE DB connection, such as
        /// the worksheets of an Excel file. Any exception yields null rather than an empty array.
        /// </summary>
        public static string[] GetExcelSheetNames(OleDbConnection con)
        {
            try
            {
                DataTable dt = con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });
                string[] excelSheets = new string[dt.Rows.Count];
                for (int i = 0, l = dt.Rows.Count; i < l; i++)
                {
                    excelSheets[i] = dt.Rows[i]["TABLE_NAME"].ToString();
                }
                return excelSheets;

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Rebuilds dtTaoCi from its own rows, keeping those whose value in one chosen column falls
        /// within the range typed into txt5 and txt6, and numbers the kept rows from 1 in Goods_ID.
        /// </summary>
        private void btnSxTc_Click(object sender, EventArgs e)
        {
            int j = 0;
            // The combo item picks a cell position: 3 for 搜索量, 11 for 直通车, 10 for 转化率. Any other
            // item leaves position 0.
            string sField = comboBox4.SelectedItem.ToString();
            if (sField == "搜索量")
            {
                j = 3;
            }
            if (sField == "直通车")
            {
                j = 11;
            }
            if (sField == "转化率")
            {
                j = 10;
            }
            double p1 = 0;
            double p2 = 0;
            // UnSelP stays -1 unless the lower bound exceeds the upper one; in that case the upper
            // bound is dropped and only rows at or above txt5 are kept.
            double UnSelP = -1;//不选此项
            if (txt5.Text.Trim() != "")
                p1 = ConvertHelper.GetDouble(txt5.Text.Trim());
            if (txt6.Text.Trim() != "")
                p2 = ConvertHelper.GetDouble(txt6.Text.Trim());
            // For example, txt5 100 with txt6 empty gives p1 100 and p2 0, so rows of 100 or more
            // are kept. txt5 10 with txt6 50 keeps rows from 10 to 50. Both empty keeps only rows
            // whose value reads as 0.
            if (p1 > p2)
                UnSelP = p1;

            // Every column except Goods_Jq is text, so the numbers carried over are stored as
            // strings.
            DataTable dt = new DataTable();
            dt.Columns.Add("Goods_ID", Type.GetType("System.String"));
            dt.Columns.Add("Goods_GJC", Type.GetType("System.String"));
            dt.Columns.Add("Goods_SsTimes", Type.GetType("System.String"));
            dt.Columns.Add("Goods_ZB", Type.GetType("System.String"));
            dt.Columns.Add("Goods_DjTimes", Type.GetType("System.String"));
            dt.Columns.Add("Goods_SCDJTimes", Type.GetType("System.String"));
            dt.Columns.Add("Goods_SSPeoples", Type.GetType("System.String"));
            dt.Columns.Add("Goods_DJL", Type.GetType("System.String"));
            dt.Columns.Add("Goods_BBCounts", Type.GetType("System.String"));
            dt.Columns.Add("Goods_ZHL", Type.GetType("System.String"));
            dt.Columns.Add("Goods_ZTC", Type.GetType("System.String"));
            dt.Columns.Add("Goods_Jq", Type.GetType("System.Double"));
            if (UnSelP >= 0)
            {
                int rowID = 0;
                // Stops at Count - 1, so the grid's last row is never tested.
                for (int i = 0; i < dtTaoCi.Rows.Count - 1; i++)
                {
                    double dzx = ConvertHelper.GetDouble(dtTaoCi.Rows[i].Cells[j].Value);
                    if (dzx >= UnSelP)
                    {
                        rowID += 1;
                        DataRow dr = dt.NewRow();
                        dr["Goods_ID"] = rowID.ToString();
                        dr["Goods_GJC"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["gjc"].Value);
                        dr["Goods_SsTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["sscs"].Value);
                        dr["Goods_ZB"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["zb"].Value);
                        dr["Goods_DjTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["djcs"].Value);
                        dr["Goods_SCDJTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["scdj"].Value);
                        dr["Goods_SSPeoples"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["ssrs"].Value);
                        dr["Goods_DJL"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["djl"].Value);
                        dr["Goods_BBCounts"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["dqbbs"].Value);
                        dr["Goods_ZHL"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["djll"].Value);
                        dr["Goods_ZTC"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["ztc"].Value);
                        dr["Goods_Jq"] = ConvertHelper.GetDouble(dtTaoCi.Rows[i].Cells["Goods_Jq"].Value); ;
                        dt.Rows.Add(dr);
                    }
                }
            }
            else
            {
                // In this branch an exception ends the loop quietly, and the rows gathered up to
                // that point are still bound below.
                try
                {
                    int rowID = 0;
                    for (int i = 0; i < dtTaoCi.Rows.Count - 1; i++)
                    {
                        double dzx = ConvertHelper.GetDouble(dtTaoCi.Rows[i].Cells[j].Value);
                        if (dzx >= p1 && dzx <= p2)
                        {
                            rowID += 1;
                            DataRow dr = dt.NewRow();
                            dr["Goods_ID"] = rowID.ToString();
                            dr["Goods_GJC"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["gjc"].Value);
                            dr["Goods_SsTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["sscs"].Value);
                            dr["Goods_ZB"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["zb"].Value);
                            dr["Goods_DjTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["djcs"].Value);
                            dr["Goods_SCDJTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["scdj"].Value);
                            dr["Goods_SSPeoples"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["ssrs"].Value);
                            dr["Goods_DJL"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["djl"].Value);
                            dr["Goods_BBCounts"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["dqbbs"].Value);
                            dr["Goods_ZHL"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["djll"].Value);
                            dr["Goods_ZTC"] = ConvertHelper.GetString(dtTaoCi.Rows[i].Cells["ztc"].Value);
                            dr["Goods_Jq"] = ConvertHelper.GetDouble(dtTaoCi.Rows[i].Cells["Goods_Jq"].Value); ;
                            dt.Rows.Add(dr);
                        }
                    }

                }
                catch { }

            }
            // The new table replaces the grid's rows, and the filter reads the grid's current
            // rows, so filters applied one after another narrow the current result rather than the
            // imported data.
            dtTaoCi.DataSource = dt;
        }

        /// <summary>
        /// Writes the text "True" or "False" into every row's Change cell, including the last row,
        /// matching the string compare that the exports use.
        /// </summary>
        private void ckTcQx_CheckedChanged(object sender, EventArgs e)
        {
            if (ckTcQx.Checked)
            {
                for (int i = 0; i < dtTaoCi.Rows.Count; i++)
                {
                    dtTaoCi.Rows[i].Cells["Change"].Value = "True";
                }
            }
            if (!ckTcQx.Checked)
            {
                for (int i = 0; i < dtTaoCi.Rows.Count; i++)
                {
                    dtTaoCi.Rows[i].Cells["Change"].Value = "False";
                }
            }
        }
        /// <summary>
        /// Restores the button's idle text, which btnZTC_TQ_Click reads as the sign that no query
        /// is running; it touches a control, so CompleteThread is invoked onto the UI thread to
        /// call it.
        /// </summary>
        public void Ztc_Run_Complete()
        {
            btnZTC_TQ.Text = "查  询";
        }
        /// <summary>
        /// Starts a query. It collects the keywords, pulls a campaign id and a token out of the
        /// page in loginweb into PubData, then hands the work to RunThread on a background thread.
        /// </summary>
        private void btnZTC_TQ_Click(object sender, EventArgs e)
        {
            // The button text doubles as the run state. While it reads "停 止", a click does
            // nothing, and only Ztc_Run_Complete restores it after the worker ends.
            if (btnZTC_TQ.Text != "停 止")
            {
                btnZTC_TQ.Text = "停 止";
                // SourceForm lets RunThread and CompleteThread reach this form; RunThread skips
                // both the grid update and the completion call while it is null.
                SourceForm = this;
                ybdtZTC = dtZTC;

                // keys is replaced on each run; only non-blank lines are kept, with their original
                // spacing.
                keys = new List<string>();
                try
                {
                    for (int i = 0; i < rtbZTC.Lines.Length; i++)
                    {
                        if (rtbZTC.Lines[i].Trim() != "")
                        {
                            keys.Add(rtbZTC.Lines[i]);
                        }
                    }
                    HtmlDocument doc = loginweb.Document;
                    // Both fields start as the whole body HTML and are cut down below; if neither
                    // marker for a field is found, that field keeps the entire HTML.
                    PubData.TaobaoToken = doc.Body.InnerHtml;
                    PubData.TaobaoCampId = doc.Body.InnerHtml;
                    // First form: the campaign id is the text between name="campIds" value=' and
                    // the next single quote.
                    string sbegin = "name=\"campIds\" value='";
                    int i1 = PubData.TaobaoCampId.IndexOf(sbegin);
                    if (i1 > -1)
                    {
                        PubData.TaobaoCampId = PubData.TaobaoCampId.Substring(i1 + sbegin.Length);
                        //结束符
                        sbegin = "'";
                        i1 = PubData.TaobaoCampId.IndexOf(sbegin);
                        if (i1 > -1)
                        {
                            PubData.TaobaoCampId = PubData.TaobaoCampId.Substring(0, i1);
                        }
                    }
                    else
                    {
                        // Fallback form: the id is the text after <SPAN id=status_ up to the next
                        // space.
                        sbegin = "<SPAN id=status_";
                        i1 = PubData.TaobaoCampId.IndexOf(sbegin);
                        if (i1 > -1)
                        {
                            PubData.TaobaoCampId = PubData.TaobaoCampId.Substring(i1 + sbegin.Length);
                            //结束符
                            sbegin = " ";
                            i1 = PubData.TaobaoCampId.IndexOf(sbegin);
                            if (i1 > -1)
                            {
                                PubData.TaobaoCampId = PubData.TaobaoCampId.Substring(0, i1);
                            }
                        }
                    }
                    // The token is the text between __token=' and the next quote, so a page
                    // containing __token='abc123' yields abc123. The fallback takes what follows
                    // /home.htm?token= up to the next &.
                    sbegin = "__token='";
                    i1 = PubData.TaobaoToken.IndexOf(sbegin);
                    if (i1 > -1)
                    {
                        PubData.TaobaoToken = PubData.TaobaoToken.Substring(i1 + sbegin.Length);
                        //结束符
                        sbegin = "'";
                        i1 = PubData.TaobaoToken.IndexOf(sbegin);
                        if (i1 > -1)
                        {
                            PubData.TaobaoToken = PubData.TaobaoToken.Substring(0, i1);
                        }
                    }
                    else
                    {
                        sbegin = "/home.htm?token=";
                        i1 = PubData.TaobaoToken.IndexOf(sbegin);
                        if (i1 > -1)
                        {
                            PubData.TaobaoToken = PubData.TaobaoToken.Substring(i1 + sbegin.Length);
                            //结束符
                            sbegin = "&";
                            i1 = PubData.TaobaoToken.IndexOf(sbegin);
                            if (i1 > -1)
                            {
                                PubData.TaobaoToken = PubData.TaobaoToken.Substring(0, i1);
                            }
                        }
                    }
                    // IsBackground keeps the worker from holding the process open after the form
                    // closes.
                    Thread t = new Thread(RunThread);
                    t.IsBackground = true;
                    t.Start();
                }
                catch
                {
                    // No worker started, so nothing else gives the button back.
                    Ztc_Run_Complete();
                }
            }
            else
            {

            }
        }
        /// <summary>
        /// Runs on the UI thread with a copy of every row collected so far, ranks the rows and
        /// binds them to dtZTC. Each row's ZtcJq becomes its rank by competition (ZTCSc, highest
        /// first) minus its rank by search volume (ZtcSSL, highest first). A row ranked 2nd by
        /// volume and 5th by competition gets 5 - 2 = 3.
        /// </summary>
        private void SetData(DataTable dt)
        {
            // PxJl is a field that is reset on each call, so the zero-competition position is
            // found again for every update.
            PxJl = 0;
            // Select with the always-true filter "1=1" returns every row in the given order; these
            // are the table's own rows, so the ranks written below land in dt.
            DataRow[] drs = dt.Select("1=1", "ZtcSSL DESC");//按照搜索量进行降序排序
            for (int i = 0; i < drs.Length; i++)
            {
                // ZtcXh becomes the rank by search volume, 1..n, which makes it unique across the
                // rows collected for all keywords, and the match below relies on that.
                drs[i]["ZtcXh"] = (i + 1).ToString();
            }
            // The same rows ordered by competition, highest first; a row's position in this array
            // is its competition rank.
            DataRow[] drs1 = dt.Select("1=1", "ZTCSc DESC");

            DataTable dtJqs = new DataTable();
            dtJqs.Columns.Add("JqXh", Type.GetType("System.Int32"));
            dtJqs.Columns.Add("JqZtcXh", Type.GetType("System.Int32"));

            for (int j = 0; j < drs1.Length; j++)
            {
                DataRow dr = dtJqs.NewRow();
                dr["JqXh"] = j + 1;
                // Column 0 of dt is ZtcXh, so each dtJqs row pairs a competition rank with a
                // search rank.
                dr["JqZtcXh"] = ConvertHelper.GetInteger(drs1[j][0]);
                dtJqs.Rows.Add(dr);
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string thname = ConvertHelper.GetString(dt.Rows[i]["ZtcXh"]);
                // A linear scan for the matching search rank, so the work grows with the square of
                // the row count.
                for (int c = 0; c < dtJqs.Rows.Count; c++)
                {
                    if (thname == ConvertHelper.GetString(dtJqs.Rows[c]["JqZtcXh"]))
                    {
                        if (dt.Rows[i]["ZTCSc"].ToString() == "0")//如果0
                        {
                            // PxJl is set only while it is 0, so every zero-competition row reuses
                            // the first such row's competition position. With PxJl 8, a row with
                            // ZtcXh 9 gets 8 - 9 = -1.
                            if (PxJl == 0)
                            {
                                PxJl = ConvertHelper.GetInteger(dtJqs.Rows[c]["JqXh"]);
                            }
                            dt.Rows[i]["ZtcJq"] = ConvertHelper.GetDouble(PxJl - ConvertHelper.GetInteger(dt.Rows[i]["ZtcXh"]));
                        }
                        else
                        {
                            dt.Rows[i]["ZtcJq"] = ConvertHelper.GetDouble(ConvertHelper.GetInteger(dtJqs.Rows[c]["JqXh"]) - ConvertHelper.GetInteger(dt.Rows[i]["ZtcXh"]));
                        }
                    }
                }

            }
            // Called after every parsed reply, so the grid shows the combined ranking up to the
            // latest keyword.
            dtZTC.DataSource = dt;
        }

        /// <summary>
        /// Called when error occurs.
        /// </summary>
        /// <param name="msg">Message</param>
        private void OnError(string msg)
        {
            if (SourceForm != null)
            {
            }
        }

        /// <summary>
        /// Called when complete Http thread (main thread).
        /// </summary>
        private void CompleteThread()
        {
            if (SourceForm != null)
            {
                // SourceForm is this form, so this restores the query button.
                SourceForm.Ztc_Run_Complete();
            }
        }
        /// <summary>
        /// Worker body. For each keyword it posts a query, parses the reply into rows of related
        /// word, search volume and competition, and after each parsed reply marshals a copy of all
        /// rows so far to SetData. dtJQ is never cleared, so later rankings include the results of
        /// earlier keywords.
        /// </summary>
        public void RunThread()
        {
            string pageSource = "";
            string key = "";
            DataTable dtJQ = new DataTable();
            dtJQ.Columns.Add("ZtcXh", Type.GetType("System.String"));
            dtJQ.Columns.Add("ZtcXGC", Type.GetType("System.String"));
            dtJQ.Columns.Add("ZtcSSL", Type.GetType("System.Int32"));
            dtJQ.Columns.Add("ZTCSc", Type.GetType("System.Double"));
            dtJQ.Columns.Add("ZtcJq", Type.GetType("System.Double"));
            for (int c = 0; c < keys.Count; c++)
            {
                key = keys[c];
                pageSource = "";

                try
                {
                    // The token and campaign id scraped in btnZTC_TQ_Click go into the query
                    // string; the keyword goes into the POST body.
                    string MyUrl = "http://subway.simba.taobao.com/bidword/recommendRelative.htm?token=" + PubData.TaobaoToken + "&campaignId=" + PubData.TaobaoCampId;
                    // key is passed through PubData.UrlToHex before it is placed in the form body.
                    key = PubData.UrlToHex(key);
                    WebAgent.HttpWebAgent httpWebAgent = new WebAgent.HttpWebAgent();
                    httpWebAgent.Method = "POST";   //使用POST方法
                    // Every request reuses the cookies of the browser control's session at
                    // loginweb.Url, which is read on the UI thread.
                    httpWebAgent.Cookie = FullWebBrowserCookie.GetCookieInternal(loginweb, true);
                    httpWebAgent.Url = MyUrl;  //数据外发地址
                    string postString = "";
                    postString += "query.queryType=1";
                    postString += "&query.catId=0";
                    postString += "&query.title=0";
                    postString += "&query.catId=0";
                    postString += "&query.catId=0";
                    postString += "&query.adGroupProperties=";
                    postString += "&pageInfo.orderBy=3";
                    postString += "&query.keyWord=" + key;
                    postString += "&query.adGroupTitle=";
                    httpWebAgent.PostData = postString; //要外发的数据
                    byte[] hblist = null;
                    try
                    {
                        // A failed request is swallowed; hblist stays null, pageSource stays
                        // empty, and the keyword is skipped.
                        hblist = httpWebAgent.UploadData();
                    }
                    catch { }
                    if (hblist != null)
                    {
                        pageSource = Encoding.UTF8.GetString(hblist);
                    }
                    if (pageSource != "")
                    {
                        // The reply is read as a list of lists: removing the outer brackets and
                        // splitting on "],[" gives one item per row. A body
                        // [["a","10","0.5"],["b","3","0"]] yields the items "a","10","0.5" and
                        // "b","3","0".
                        pageSource = pageSource.Replace("[[", "");
                        pageSource = pageSource.Replace("]]", "");
                        string[] hb = pageSource.Split(new string[] { "],[" }, StringSplitOptions.None);
                        //循环收据处理
                        for (int i = 0; i < hb.Length; i++)
                        {
                            string hbitem = hb[i];
                            // Quotes are dropped and the fields are split on commas. Field 0 is
                            // the word, 1 the search volume and 2 the competition. An item with
                            // fewer than three fields throws, and the outer catch drops the rest
                            // of that keyword's reply.
                            hbitem = hbitem.Replace("\"", "");
                            string[] hbarr = hbitem.Split(new string[] { "," }, StringSplitOptions.None);
                            var dr = dtJQ.NewRow();
                            // This position within the reply is a placeholder; SetData overwrites
                            // ZtcXh with the rank by search volume.
                            int i2 = i + 1;
                            dr["ZtcXh"] = i2.ToString();
                            dr["ZtcXGC"] = hbarr[0];
                            dr["ZtcSSL"] = ConvertHelper.GetInteger(hbarr[1]);
                            dr["ZTCSc"] = ConvertHelper.GetDouble(hbarr[2]);

                            dtJQ.Rows.Add(dr);
                        }

                        if (SourceForm != null)
                        {
                            if (InvokeRequired)
                            {
                                try
                                {
                                    // SetData ranks and binds a copy, so the rows this thread adds
                                    // for the next keyword do not reach the bound grid. If
                                    // InvokeRequired were false, SetData would not run for this
                                    // keyword.
                                    Invoke(new MySetData(SetData), dtJQ.Copy());
                                }
                                catch { }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            //完成之后
            if (SourceForm != null)
            {
                // Invoke blocks the worker until CompleteThread has run on the UI thread; when no
                // invoke is required, the button is not restored from here.
                if (SourceForm.InvokeRequired)
                {
                    //线程完成时调用
                    SourceForm.Invoke(new DelegateCompleteThread(CompleteThread));
                }
            }
        }

    }
}
