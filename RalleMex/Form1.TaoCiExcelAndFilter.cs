using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RalleMex.Properties;
using Telerik.WinControls.UI;
using YingLuo.Common;
namespace RalleMex
{
    public partial class Form1 : RadForm
    {
        #region Excel

        /// <summary>
        /// 导出结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDc_Click(object sender, EventArgs e)
        {

            // A grid with exactly one row is treated as having no results. The keyword exports
            // below likewise stop before the last row, so that row is never taken as data.
            if (dtTaoCi.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                try
                {
                    // The shared dialog `sd` keeps whatever file name it was last given, and this
                    // export does not reset it.
                    sd.Filter = "(*.csv)|*.csv";
                    if (sd.ShowDialog() == DialogResult.OK)
                    {
                        string path = sd.FileName;
                        // FileMode.Create truncates an existing file, so a previous export at the
                        // same path is replaced, not appended to.
                        FileStream fileStream = File.Open(path, FileMode.Create);

                        // Encoding.Default is the system ANSI code page, so Chinese headers open
                        // directly in Excel on a machine with the same locale. The text exports
                        // use UTF-8 instead.
                        StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);
                        string str = "序列,关键词,搜索次数,占比(%),点击次数,商城点击比(%),搜索人数,点击率(%),当前宝贝数,转化率,直通车\r\n";
                        for (int q = 0; q < dtTaoCi.Rows.Count; q++)
                        {
                            // Rows whose cell 1 is null are skipped. Cells 0 through 10 are read by
                            // position, so this output depends on the grid's column order.
                            if (dtTaoCi.Rows[q].Cells[1].Value != null)
                            {
                                str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[0].Value) + ",";
                                str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[1].Value) + ",";
                                str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[2].Value) + ",";
                                str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[3].Value) + ",";
                                str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[4].Value) + ",";
                                str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[5].Value) + ",";
                                str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[6].Value) + ",";
                                str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[7].Value) + ",";
                                str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[8].Value) + ",";
                                str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[9].Value) + ",";
                                str += PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells[10].Value);
                                str += "\r\n";
                            }
                        }


                        // The whole file is built in memory and written in one call, so nothing is
                        // written if the loop throws.
                        streamWriter.Write(str);
                        streamWriter.Close();
                        streamWriter.Dispose();

                        fileStream.Close();
                        fileStream.Dispose();

                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message, "错误提示");
                }

            }
        }

        /// <summary>
        /// 筛选导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDcXz_Click(object sender, EventArgs e)
        {

            // Same one-row-means-empty rule as the full export.
            if (dtTaoCi.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                int selectCount = 0;
                for (int o = 0; o < dtTaoCi.Rows.Count; o++)
                {
                    // The tick column is compared as the text "True". The select-all handlers
                    // below write the strings "True" and "False", so both kinds of value must
                    // stringify to that exact spelling.
                    if (ConvertHelper.GetString(dtTaoCi.Rows[o].Cells["Change"].Value) == "True")
                    {
                        selectCount++;
                    }
                }
                if (selectCount == 0)
                {
                    MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    try
                    {
                        sd.Filter = "(*.csv)|*.csv";
                        sd.Title = "导出文件保存路径";
                        // Default name is "淘词_" plus the trimmed search keyword. With an empty
                        // keyword it is just "淘词_.csv".
                        sd.FileName = "淘词_";
                        if (txtGjc.Text.Trim() != "")
                        {
                            sd.FileName += txtGjc.Text.Trim();
                        }
                        sd.FileName += ".csv";
                        if (sd.ShowDialog() == DialogResult.OK)
                        {
                            string path = sd.FileName;
                            FileStream fileStream = File.Open(path, FileMode.Create);

                            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);
                            // Unlike the full export, this one reads cells by column name, so it
                            // does not depend on column order.
                            string str = "序列,关键词,搜索次数,占比(%),点击次数,商城点击比(%),搜索人数,点击率(%),当前宝贝数,转化率,直通车,逐鹿推荐指数\r\n";
                            int i = 0;
                            for (int q = 0; q < dtTaoCi.Rows.Count; q++)
                            {
                                if (ConvertHelper.GetString(dtTaoCi.Rows[q].Cells["Change"].Value) == "True")
                                {
                                    // i counts ticked rows only, so the first column restarts at 1
                                    // no matter where the ticked rows sit in the grid. It advances
                                    // before the null check, so a ticked row with no keyword still
                                    // uses up a number.
                                    i++;
                                    if (dtTaoCi.Rows[q].Cells[1].Value != null)
                                    {
                                        str = str + PELDEREN.PubData.getString(i) + ",";
                                        str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["gjc"].Value) + ",";
                                        str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["sscs"].Value) + ",";
                                        str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["zb"].Value) + ",";
                                        str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["djcs"].Value) + ",";
                                        str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["scdj"].Value) + ",";
                                        str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["ssrs"].Value) + ",";
                                        str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["djl"].Value) + ",";
                                        str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["dqbbs"].Value) + ",";
                                        str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["djll"].Value) + ",";
                                        str = str + PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["ztc"].Value) + ",";
                                        str += PELDEREN.PubData.getString(dtTaoCi.Rows[q].Cells["Goods_Jq"].Value);
                                        str += "\r\n";
                                    }
                                }
                            }


                            streamWriter.Write(str);
                            streamWriter.Close();
                            streamWriter.Dispose();

                            fileStream.Close();
                            fileStream.Dispose();

                            MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message, "错误提示");
                    }
                }
            }
        }

        /// <summary>
        /// 全体关键词导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDcGJZ_Click(object sender, EventArgs e)
        {

            if (dtTaoCi.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                try
                {
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.Filter = "导出Txt (*.txt)|*.txt";
                    saveFileDialog1.FilterIndex = 0;
                    saveFileDialog1.RestoreDirectory = true;
                    // CreatePrompt asks the user before creating a file that does not exist yet.
                    saveFileDialog1.CreatePrompt = true;
                    saveFileDialog1.Title = "导出文件保存路径";
                    saveFileDialog1.FileName = "导出";
                    if (txtGjc.Text.Trim() != "")
                    {
                        saveFileDialog1.FileName += txtGjc.Text.Trim();
                    }
                    saveFileDialog1.FileName += "关键词.txt";
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        string filePath = saveFileDialog1.FileName;

                        if (filePath.Length != 0)
                        {
                            // Passing false for append truncates the file, so the stream starts
                            // empty.
                            StreamWriter strwriter = new StreamWriter(filePath, false, Encoding.UTF8);
                            strwriter.BaseStream.Seek(0, SeekOrigin.End);

                            // Count - 1 leaves out the last grid row, matching the
                            // one-row-means-empty check above.
                            for (int j = 0; j < dtTaoCi.Rows.Count - 1; j++)
                            {
                                // A null keyword cell throws here. The catch below then shows the
                                // message, and lines already written stay in the buffer that is
                                // never flushed.
                                strwriter.WriteLine(dtTaoCi.Rows[j].Cells["gjc"].Value.ToString());
                            }
                            strwriter.Flush();
                            strwriter.Close();

                            MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message, "错误提示");
                }

            }
        }

        /// <summary>
        /// 筛选关键词导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDcXZGJZ_Click(object sender, EventArgs e)
        {

            if (dtTaoCi.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                int selectCount = 0;
                for (int o = 0; o < dtTaoCi.Rows.Count; o++)
                {
                    if (ConvertHelper.GetString(dtTaoCi.Rows[o].Cells["Change"].Value) == "True")
                    {
                        selectCount++;
                    }
                }
                if (selectCount == 0)
                {
                    MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    try
                    {
                        SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                        saveFileDialog1.Filter = "导出Txt (*.txt)|*.txt";
                        saveFileDialog1.FilterIndex = 0;
                        saveFileDialog1.RestoreDirectory = true;
                        saveFileDialog1.Title = "导出文件保存路径";
                        saveFileDialog1.FileName = "淘词_";
                        if (txtGjc.Text.Trim() != "")
                        {
                            saveFileDialog1.FileName += txtGjc.Text.Trim();
                        }
                        saveFileDialog1.FileName += ".txt";
                        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            string filePath = saveFileDialog1.FileName;
                            if (filePath.Length != 0)
                            {
                                StreamWriter strwriter = new StreamWriter(filePath, false, Encoding.UTF8);
                                strwriter.BaseStream.Seek(0, SeekOrigin.End);

                                // Ticked rows are written only up to the second-to-last row, so a
                                // tick on the last row is counted in selectCount but not exported.
                                for (int j = 0; j < dtTaoCi.Rows.Count - 1; j++)
                                {
                                    if (ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["Change"].Value) == "True")
                                    {
                                        // Cell 1 is read by position here, while the full keyword
                                        // export reads the "gjc" column by name.
                                        strwriter.WriteLine(dtTaoCi.Rows[j].Cells[1].Value.ToString());
                                    }
                                }
                                strwriter.Flush();
                                strwriter.Close();

                                MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message, "错误提示");
                    }

                }
            }
        }




        /// <summary>
        /// 导入Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDr_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // Only .xls is offered because the Jet 4.0 provider used by InExcelData reads Excel
            // 97–2003 files only.
            openFileDialog1.Filter = "表格文件 (*.xls)|*.xls";
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.FilterIndex = 1;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // InExcelData shows its own error message, so only success is reported here.
                if (InExcelData(openFileDialog1.FileName))
                {
                    MessageBox.Show("导入成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    
                }
            }
            
            
        }

        /// <summary>
        /// 读取Excel数据到项目表格
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool InExcelData(string filePath)
        {
            try
            {

                // Jet 4.0 is a 32-bit-only provider, so the import works only when the process
                // runs as 32-bit. The file path goes straight into the connection string.
                string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + ";Extended Properties=Excel 8.0;";
                System.Data.OleDb.OleDbConnection oleConn = new System.Data.OleDb.OleDbConnection(connStr);
                oleConn.Open();
                // Only the sheet named "Sheet1" is read. A workbook whose first sheet has another
                // name fails in Fill and returns false.
                System.Data.OleDb.OleDbDataAdapter oleAdapterAdapter = new System.Data.OleDb.OleDbDataAdapter("select * from [Sheet1$]", oleConn);
                DataSet oleDs = new DataSet();

                //存储数据表
                DataTable dt = new DataTable();
                // The column types here are int, double and decimal, so the grid sorts and
                // compares them numerically until a filter rebinds it with string columns.
                dt.Columns.Add("Goods_ID", typeof(string));
                dt.Columns.Add("Goods_GJC", typeof(string));
                dt.Columns.Add("Goods_SsTimes", typeof(int));
                dt.Columns.Add("Goods_ZB", typeof(double));
                dt.Columns.Add("Goods_DjTimes", typeof(int));
                dt.Columns.Add("Goods_SCDJTimes", typeof(double));
                dt.Columns.Add("Goods_SSPeoples", typeof(int));
                dt.Columns.Add("Goods_DJL", typeof(double));
                dt.Columns.Add("Goods_BBCounts", typeof(int));
                dt.Columns.Add("Goods_ZHL", typeof(double));
                dt.Columns.Add("Goods_ZTC", typeof(decimal));
                try
                {
                    oleAdapterAdapter.Fill(oleDs);
                }
                catch (Exception ex)
                {
                    // A failed read leaves the grid showing its previous contents.
                    MessageBox.Show(ex.Message);
                    return false;
                }
                finally
                {
                    // The workbook is read in full by Fill, so it is released here, read or not.
                    oleConn.Close();
                }

                if (oleDs != null)
                {
                    for (int i = 0; i < oleDs.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = dt.NewRow();
                        // Source columns 0 to 10 are taken by position, and the header row becomes
                        // column names, not data. Reordering the sheet's columns shifts every
                        // field.
                        dr["Goods_ID"] = oleDs.Tables[0].Rows[i][0].ToString();
                        dr["Goods_GJC"] = oleDs.Tables[0].Rows[i][1].ToString();
                        dr["Goods_SsTimes"] = ConvertHelper.GetInteger(oleDs.Tables[0].Rows[i][2]);
                        dr["Goods_ZB"] = ConvertHelper.GetDouble(oleDs.Tables[0].Rows[i][3]);
                        dr["Goods_DjTimes"] = ConvertHelper.GetInteger(oleDs.Tables[0].Rows[i][4]);
                        dr["Goods_SCDJTimes"] = ConvertHelper.GetDouble(oleDs.Tables[0].Rows[i][5]);
                        dr["Goods_SSPeoples"] = ConvertHelper.GetInteger(oleDs.Tables[0].Rows[i][6]);
                        dr["Goods_DJL"] = ConvertHelper.GetDouble(oleDs.Tables[0].Rows[i][7]);
                        dr["Goods_BBCounts"] = ConvertHelper.GetInteger(oleDs.Tables[0].Rows[i][8]);
                        dr["Goods_ZHL"] = ConvertHelper.GetDouble(oleDs.Tables[0].Rows[i][9]);
                        dr["Goods_ZTC"] = ConvertHelper.GetDecimal(oleDs.Tables[0].Rows[i][10]);
                        dt.Rows.Add(dr);
                    }
                    // Binding replaces the whole grid, so any earlier filter result or ticks are
                    // dropped.
                    dtTaoCi.DataSource = dt;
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
        /// 获取excel文件中数据表名 
        /// </summary> 
        /// <param name="con"></param> 
        /// <returns></returns> 
        public static string[] GetExcelSheetNames(System.Data.OleDb.OleDbConnection con)
        {
            try
            {
                // Excel sheets show up in the OLE DB schema as tables of type "Table", with names
                // such as "Sheet1$".
                DataTable schemaTable = con.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });
                string[] sheetnames = new string[schemaTable.Rows.Count];
                for (int i = 0; i < schemaTable.Rows.Count; i++)
                {
                    sheetnames[i] = schemaTable.Rows[i]["TABLE_NAME"].ToString();
                }
                return sheetnames;
            }
            catch
            {
                // Any failure gives null, while a workbook with no sheets gives an empty array, so
                // callers must check both.
                return null;
            }
        }
        #endregion

        #region 试图操作
        private void btnSxTc_Click(object sender, EventArgs e)
        {
            // These indices must match the grid's column positions. If the combo text is none of
            // the three names, index stays 0 and the filter reads the first column.
            int index = 0;
            string tc = comboBox4.Text;
            if (tc == "搜索量")
            {
                index = 2;
            }
            if (tc == "直通车")
            {
                index = 10;
            }
            if (tc == "转化率")
            {
                index = 9;
            }
            double min = 0;
            double max = 0;
            // -1 means "no lower-bound-only filter". It becomes the minimum only when min > max.
            double shengqiu = -1;
            if (txt5.Text.Trim() != "")
            {
                min = ConvertHelper.GetDouble(txt5.Text.Trim());
            }
            if (txt6.Text.Trim() != "")
            {
                max = ConvertHelper.GetDouble(txt6.Text.Trim());
            }
            // An empty max field leaves max at 0, so typing only a minimum switches to
            // lower-bound-only filtering. For example, min 100 with max blank keeps rows with
            // value ≥ 100. Min 0 with max blank keeps only rows equal to 0. A negative min above
            // max, such as -1 and -5, falls through to the range branch and matches nothing.
            if (min > max)
            {
                shengqiu = min;
            }
            // Every column except Goods_Jq is text here, so a second filter on this result parses
            // the values again from strings.
            DataTable dt = new DataTable();
            dt.Columns.Add("Goods_ID", typeof(string));
            dt.Columns.Add("Goods_GJC", typeof(string));
            dt.Columns.Add("Goods_SsTimes", typeof(string));
            dt.Columns.Add("Goods_ZB", typeof(string));
            dt.Columns.Add("Goods_DjTimes", typeof(string));
            dt.Columns.Add("Goods_SCDJTimes", typeof(string));
            dt.Columns.Add("Goods_SSPeoples", typeof(string));
            dt.Columns.Add("Goods_DJL", typeof(string));
            dt.Columns.Add("Goods_BBCounts", typeof(string));
            dt.Columns.Add("Goods_ZHL", typeof(string));
            dt.Columns.Add("Goods_ZTC", typeof(string));
            dt.Columns.Add("Goods_Jq", typeof(double));
            if (shengqiu >= 0)
            {
                int num = 0;
                for (int j = 0; j < dtTaoCi.Rows.Count - 1; j++)
                {
                    // The "%" is stripped so values displayed as percentages, such as "12.5%",
                    // still parse as 12.5. A null cell throws, and this branch has no catch, so
                    // the exception leaves the handler and the grid stays unchanged.
                    double zhi = ConvertHelper.GetDouble(dtTaoCi.Rows[j].Cells[index].Value.ToString().Replace("%", ""));
                    if (zhi >= shengqiu)
                    {
                        num = num + 1;
                        DataRow dr = dt.NewRow();
                        // Rows are renumbered from 1 in filter order, so the first column no
                        // longer matches the imported Goods_ID.
                        dr["Goods_ID"] = num.ToString();
                        dr["Goods_GJC"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["gjc"].Value);
                        dr["Goods_SsTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["sscs"].Value);
                        dr["Goods_ZB"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["zb"].Value);
                        dr["Goods_DjTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["djcs"].Value);
                        dr["Goods_SCDJTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["scdj"].Value);
                        dr["Goods_SSPeoples"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["ssrs"].Value);
                        dr["Goods_DJL"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["djl"].Value);
                        dr["Goods_BBCounts"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["dqbbs"].Value);
                        dr["Goods_ZHL"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["djll"].Value);
                        dr["Goods_ZTC"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["ztc"].Value);
                        dr["Goods_Jq"] = ConvertHelper.GetDouble(dtTaoCi.Rows[j].Cells["Goods_Jq"].Value);
                        dt.Rows.Add(dr);
                    }
                }
            }
            else
            {
                try
                {
                    int num = 0;
                    for (int j = 0; j < dtTaoCi.Rows.Count; j++)
                    {
                        double zhi = ConvertHelper.GetDouble(dtTaoCi.Rows[j].Cells[index].Value.ToString().Replace("%", ""));
                        // Both bounds are inclusive. For example, min 10 and max 20 keep 10, 15
                        // and 20.
                        if (zhi >= min && zhi <= max)
                        {
                            num = num + 1;
                            DataRow dr = dt.NewRow();
                            dr["Goods_ID"] = num.ToString();
                            dr["Goods_GJC"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["gjc"].Value);
                            dr["Goods_SsTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["sscs"].Value);
                            dr["Goods_ZB"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["zb"].Value);
                            dr["Goods_DjTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["djcs"].Value);
                            dr["Goods_SCDJTimes"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["scdj"].Value);
                            dr["Goods_SSPeoples"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["ssrs"].Value);
                            dr["Goods_DJL"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["djl"].Value);
                            dr["Goods_BBCounts"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["dqbbs"].Value);
                            dr["Goods_ZHL"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["djll"].Value);
                            dr["Goods_ZTC"] = ConvertHelper.GetString(dtTaoCi.Rows[j].Cells["ztc"].Value);
                            dr["Goods_Jq"] = ConvertHelper.GetDouble(dtTaoCi.Rows[j].Cells["Goods_Jq"].Value);
                            dt.Rows.Add(dr);
                        }
                    }
                }
                catch
                {

                }
            }
            // The grid is replaced by the filtered copy, so filtering again narrows this result
            // rather than the original import. Ticks are not carried over.
            dtTaoCi.DataSource = dt;
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckTcQx_CheckedChanged(object sender, EventArgs e)
        {
            if (ckTcQx.Checked)
            {
                for (int i = 0; i < dtTaoCi.Rows.Count; i++)
                {
                    // Written as text to match the "True" string comparison used by the export
                    // handlers.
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
        /// Same body as ckTcQx_CheckedChanged, so both events wired to the same click leave the
        /// same result.
        /// </summary>
        private void ckTcQx_ToggleStateChanged(object sender, StateChangedEventArgs args)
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
        /// 清空范围筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox4_TextChanged(object sender, EventArgs e)
        {
            // Clearing the bounds when the metric changes stops numbers typed for one metric from
            // being applied to another.
            txt5.Text = "";
            txt6.Text = "";
        }

        #endregion
        //清空淘词结果
        private void btnTcQk_Click(object sender, EventArgs e)
        {
            // Clearing the binding drops all rows, so the export handlers then see zero rows. That
            // is not the one-row count they treat as empty.
            dtTaoCi.DataSource = null;
        }

        /// <summary>
        /// 表格格式化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtTaoCi_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Column 11 is the last column added by the filter table (Goods_Jq) and is drawn in
            // red.
            if (e.CellElement.ColumnIndex.ToString() == "11")
            {
                e.CellElement.ForeColor = Color.Red;
            }
            // Every formatted cell shares the one cell font.
            e.CellElement.Font = cellFont;
        }

        /// <summary>
        /// 重置
        /// </summary>
        private void ClearSuggestions()
        {
            // Resets the key list and the four search-result grids. dtTaoCi is not touched.
            strkey.Clear();
            dtKeyUrl.Rows.Clear();
            dataGvTaobao.Rows.Clear();
            dataGVbaidu.Rows.Clear();
            dataGVSOso.Rows.Clear();
            dataGVSouGou.Rows.Clear();
        
        }
    }
}
