using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RalleMex.HuaZhi;
using zhuyici.Common.Adapter;
using zhuyici.Common.Entity;
using RalleMex.ZL.DAL.BLL;
using RalleMex.ZL.DAL.Model;
using RalleMex.ZL.Model;
using PELDEREN;
using YingLuo.Common;
using ZL.Seo;
using SEOTool.Core;

namespace RalleMex
{
    public partial class Form1 : Telerik.WinControls.UI.RadForm
    {
        #region 工具箱--直通车

        private void btnZTC_DCXZ_Click(object sender, EventArgs e)
        {
            // One row counts as no results. The keyword exports likewise stop before the last row,
            // so that row holds no keyword.
            if (dtZTC.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            #region 验证这一次的直通车选择导出数据是否为空



            int xznum = 0;
            for (int i = 0; i < dtZTC.Rows.Count; i++)
            {
                // Ticks are compared as the string "True", which is what the select-all and
                // double-click handlers write.
                if (ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXZ"].Value) == "True")
                {
                    xznum++;
                }
            }

            if (xznum == 0)
            {
                MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            #endregion


            try
            {


                sd.Filter = "(*.csv)|*.csv";
                sd.Title = "导出文件保存路径";
                sd.FileName = "直通车_";
                for (int i = 0; i < rtbZTC.Lines.Length; i++)
                {
                    if (rtbZTC.Lines[i].Trim() != "")
                    {
                        sd.FileName += rtbZTC.Lines[i].Trim() + "-";
                    }
                }
                // This drops the trailing "-", so lines "a" and "b" give "直通车_a-b". With no
                // non-empty lines it drops the "_" instead, giving "直通车.csv".
                sd.FileName = sd.FileName.Substring(0, sd.FileName.Length - 1);//去除最后一个多余的-
                sd.FileName = sd.FileName + ".csv";//添加Excel的后缀
                if (sd.ShowDialog() == DialogResult.OK)
                {

                    string file = sd.FileName;
                    FileStream fs = File.Open(file, FileMode.Create);

                    // Encoding.Default is the system ANSI code page, unlike the UTF-8 text
                    // exports.
                    StreamWriter sw = new StreamWriter(fs, Encoding.Default);
                    string xlsData = "序列,相关词,搜索量,市场平均价,逐鹿推荐指数" + "\r\n";
                    int num = 0;
                    for (int i = 0; i < dtZTC.Rows.Count; i++)
                    {
                        if (ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXZ"].Value) == "True")
                        {
                            // Ticked rows with an empty first cell are left out.
                            if (dtZTC.Rows[i].Cells[0].Value != null)
                            {
                                // num counts only written rows, so the exported serial runs 1..n
                                // without gaps even when rows are skipped.
                                num++;
                                xlsData += PubData.getString(num) + ",";
                                xlsData += PubData.getString(dtZTC.Rows[i].Cells["ZtcXGC"].Value) + ",";
                                xlsData += PubData.getString(dtZTC.Rows[i].Cells["ZtcSSL"].Value) + ",";
                                xlsData += PubData.getString(dtZTC.Rows[i].Cells["ZTCSc"].Value) + ",";
                                xlsData += PubData.getString(dtZTC.Rows[i].Cells["ZTCJq"].Value) + ",";
                                xlsData += "\r\n";
                            }
                        }
                    }
                    sw.Write(xlsData);
                    sw.Close();
                    sw.Dispose();
                    fs.Close();
                    fs.Dispose();
                    MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
        }

        //直通车关键词
        private void btnZTC_GJC_Click(object sender, EventArgs e)
        {
            if (dtZTC.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }


            try
            {

                SaveFileDialog Save = new SaveFileDialog();
                Save.Filter = "导出Txt (*.txt)|*.txt";
                Save.FilterIndex = 0;
                Save.RestoreDirectory = true;
                Save.CreatePrompt = true;
                Save.Title = "导出文件保存路径";
                Save.FileName = "导出";
                Save.FileName = Save.FileName + "关键词.txt";//添加txt的后缀
                if (Save.ShowDialog() == DialogResult.OK)
                {

                    string localFilePath = Save.FileName;
                    if (localFilePath.Length > 0)
                    {
                        StreamWriter fs = new StreamWriter(localFilePath, false, Encoding.UTF8);
                        fs.BaseStream.Seek(0, SeekOrigin.End);
                        // Every row's column 1 is written whether ticked or not, except the last
                        // row.
                        for (int i = 0; i < dtZTC.Rows.Count - 1; i++)
                        {
                            fs.WriteLine(ConvertHelper.GetString(dtZTC.Rows[i].Cells[1].Value));
                        }
                        fs.Flush();
                        fs.Close();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
        }

        //直通车行正关键词
        private void btnZTC_XZGJC_Click(object sender, EventArgs e)
        {
            if (dtZTC.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }


            #region 验证这一次的直通车选择导出数据是否为空
            int num = 0;
            for (int i = 0; i < dtZTC.Rows.Count; i++)
            {
                if (ConvertHelper.GetString( dtZTC.Rows[i].Cells["ZtcXZ"].Value) == "True")
                {
                    num++;
                }
            }

            if (num == 0)
            {
                MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            #endregion


            try
            {

                SaveFileDialog Save = new SaveFileDialog();
                Save.Filter = "导出Txt (*.txt)|*.txt";
                Save.FilterIndex = 0;
                Save.RestoreDirectory = true;
                Save.Title = "导出文件保存路径";
                Save.FileName = "直通车_";
                for (int i = 0; i < rtbZTC.Lines.Length; i++)
                {
                    if (rtbZTC.Lines[i].Trim() != "")
                    {
                        Save.FileName += rtbZTC.Lines[i].Trim() + "-";
                    }
                }
                Save.FileName = Save.FileName.Substring(0, Save.FileName.Length - 1);//去除最后一个多余的-
                Save.FileName = Save.FileName + ".txt";//添加txt的后缀
                if (Save.ShowDialog() == DialogResult.OK)
                {

                    string localFilePath = Save.FileName;
                    if (localFilePath.Length > 0)
                    {
                        StreamWriter fs = new StreamWriter(localFilePath, false, Encoding.UTF8);
                        fs.BaseStream.Seek(0, SeekOrigin.End);
                       
       
                        // Only ticked rows are written, and the last row is skipped even if
                        // ticked, although the check above counts it.
                        for (int i = 0; i < dtZTC.Rows.Count - 1; i++)
                        {
                            if (ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXZ"].Value) == "True")
                            {
                                fs.WriteLine(ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXGC"].Value));
                            }
                        }
                        fs.Flush();
                        fs.Close();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }


        }

        //筛选
        private void btnZtcSX_Click(object sender, EventArgs e)
        {
            // Column 2 holds search volume and column 3 the average bid. Any other combo text
            // leaves 0, which filters on column 0.
            int sxm = 0;
            string sxlx = comboBox2.Text;
            if (sxlx == "搜索量")
            {
                sxm = 2;
            }
            if (sxlx == "平均出价")
            {
                sxm = 3;
            }

            double txt1zhi = 0;
            double txt2zhi = 0;
            double jdbz = -1;
            if (txt1.Text.Trim() != "")
            {

                txt1zhi = ConvertHelper.GetDouble(txt1.Text.Trim());
            }
            if (txt2.Text.Trim() != "")
            {
                txt2zhi = ConvertHelper.GetDouble(txt2.Text.Trim());
            }

            // A lower bound above the upper bound switches to threshold mode. With txt1 = 100 and
            // txt2 empty (0), rows of 100 or more are kept. Otherwise the range is inclusive, and
            // with both boxes empty only rows whose value is 0 pass.
            if (txt1zhi > txt2zhi)
            {
                jdbz = txt1zhi;
            }

            DataTable zhongtable = new DataTable();

            zhongtable.Columns.Add("ZtcXh", Type.GetType("System.String"));
            zhongtable.Columns.Add("ZtcXGC", Type.GetType("System.String"));
            zhongtable.Columns.Add("ZtcSSL", Type.GetType("System.Int32"));
            zhongtable.Columns.Add("ZTCSc", Type.GetType("System.Double"));
            zhongtable.Columns.Add("ZtcJq", Type.GetType("System.Double"));


            #region 范围条件筛选

            if (jdbz < 0)
            {
                int num = 0;
                for (int i = 0; i < dtZTC.Rows.Count - 1; i++)
                {
                    double numberzhi = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells[sxm].Value);
                    // num counts every scanned row, so ZtcXh keeps the row's position before
                    // filtering and is not renumbered from 1.
                    num++;
                    if ((numberzhi >= txt1zhi) && (numberzhi <= txt2zhi))
                    {

                        DataRow dr = zhongtable.NewRow();
                        dr["ZtcXh"] = num.ToString();
                        dr["ZtcXGC"] = ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXGC"].Value);
                        dr["ZtcSSL"] = ConvertHelper.GetInteger(dtZTC.Rows[i].Cells["ZtcSSL"].Value);
                        dr["ZTCSc"] = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells["ZTCSc"].Value);
                        dr["ZtcJq"] = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells["ZtcJq"].Value);

                        zhongtable.Rows.Add(dr);
                    }

                }

            }
            #endregion

            #region 精度条件筛选
            else
            {
                int num = 0;
                for (int i = 0; i < dtZTC.Rows.Count - 1; i++)
                {
                    double numberzhi = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells[sxm].Value);
                    num++;
                    if (numberzhi >= jdbz)
                    {

                        DataRow dr = zhongtable.NewRow();
                        dr["ZtcXh"] = num.ToString();
                        dr["ZtcXGC"] = ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXGC"].Value);
                        dr["ZtcSSL"] = ConvertHelper.GetInteger(dtZTC.Rows[i].Cells["ZtcSSL"].Value);
                        dr["ZTCSc"] = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells["ZTCSc"].Value);
                        dr["ZtcJq"] = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells["ZtcJq"].Value);

                        zhongtable.Rows.Add(dr);
                    }

                }
            }
            #endregion


            // The filter reads from the grid and then replaces its source, so filtering again
            // narrows the current result further.
            dtZTC.DataSource = zhongtable;





        }

        private void comboBox2_TextChanged(object sender, EventArgs e)
        {
            // The bounds are cleared when the filtered field changes, so a search-volume range is
            // not applied to bids.
            txt1.Text = "";
            txt2.Text = "";

        }

        private void ckZtcQX_CheckedChanged(object sender, EventArgs e)
        {
            if (ckZtcQX.Checked == true)
            {
                for (int i = 0; i < dtZTC.Rows.Count; i++)
                {
                    // Ticks are stored as strings, matching the string comparisons in the exports.
                    dtZTC.Rows[i].Cells["ZtcXZ"].Value = "True";
                }

            }

            if (ckZtcQX.Checked == false)
            {
                for (int i = 0; i < dtZTC.Rows.Count; i++)
                {
                    dtZTC.Rows[i].Cells["ZtcXZ"].Value = "False";
                }
            }
        }

        /// <summary>
        /// This does the same as the CheckedChanged handler, so every row gets the same tick value
        /// whichever event the checkbox raises.
        /// </summary>
        private void ckZtcQX_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (ckZtcQX.Checked == true)
            {
                for (int i = 0; i < dtZTC.Rows.Count; i++)
                {
                    dtZTC.Rows[i].Cells["ZtcXZ"].Value = "True";
                }

            }

            if (ckZtcQX.Checked == false)
            {
                for (int i = 0; i < dtZTC.Rows.Count; i++)
                {
                    dtZTC.Rows[i].Cells["ZtcXZ"].Value = "False";
                }
            }
        }


        private void dtZTC_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // -1 is the header row. Double-click only ticks a row; it never unticks it.
            if (e.RowIndex == -1)
            { return; }

            DataGridView grid = (DataGridView)sender;
            grid.Rows[e.RowIndex].Cells["ZtcXZ"].Value = "True";
        }

        private void dtZTC_CellDoubleClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
        {

        }

        #region 竞价词的筛选

        //竞价词清空
        private void btnZtcQk_Click(object sender, EventArgs e)
        {
            dtZTC.DataSource = null;

        }

        private void dtZTC_CellFormatting(object sender, Telerik.WinControls.UI.CellFormattingEventArgs e)
        {
            e.CellElement.Font = cellFont;


            // Index 4 counts grid columns as shown, so adding or moving a column moves the red
            // highlight.
            if (e.CellElement.ColumnIndex.ToString() == "4")
            {
                e.CellElement.ForeColor = Color.Red;
            }
        }
        #endregion
        #endregion
        #region  模糊关键词版

        private void MfOnError(string msg)
        {

        }

        //线程外部完成后执行的方法
        private void CompleteMfThread()
        {
            Mf_Run_Complete();
        }

        public void Mf_Run_Complete()
        {
            btnCxMofang.Text = "查  询";
        }

        private void MfDataBind(DataTable dt)
        {


            #region 将Mf_ZTC排序生成index,按第一指标，就是按Mf_ID排名，然后 自己数据
            // Rows are ranked by Mf_ZTC, highest first. dr[i][0] is matched against Mf_ID below,
            // so the first column of dt must be Mf_ID.
            MfPxJl = 0;
            DataRow[] dr = dt.Select("1=1", "Mf_ZTC DESC");
            DataTable jqtable = new DataTable();

            jqtable.Columns.Add("JqXh", Type.GetType("System.Int32"));
            jqtable.Columns.Add("JqZtcXh", Type.GetType("System.Int32"));
            for (int i = 0; i < dr.Length; i++)
            {
                DataRow dr1 = jqtable.NewRow();
                dr1["JqXh"] = i + 1;
                dr1["JqZtcXh"] = ConvertHelper.GetInteger(dr[i][0]);

                jqtable.Rows.Add(dr1);
            }

            //遍历对比
            
            for (int i = 0; i < dt.Rows.Count; i++)
            {                
                string id = ConvertHelper.GetString(dt.Rows[i]["Mf_ID"]);
                for (int j = 0; j < jqtable.Rows.Count; j++)
                {
                    if (id == ConvertHelper.GetString(jqtable.Rows[j]["JqZtcXh"]))
                    {
                        if (dt.Rows[i]["Mf_ZTC"].ToString() == "0")
                        {
                            // MfPxJl is only assigned here while it is still 0, so once set it
                            // holds for every later zero row.
                            if (MfPxJl == 0)
                            {
                                MfPxJl = ConvertHelper.GetInteger(jqtable.Rows[j]["JqXh"]);
                            }
                            // Rows whose Mf_ZTC is "0" all take the rank of the first such row
                            // met, so they share one rank instead of following their sort order.
                            dt.Rows[i]["Mf_Jq"] = ConvertHelper.GetDouble(MfPxJl -ConvertHelper.GetInteger( dt.Rows[i]["Mf_ID"]));
                        }
                        else
                        {
                        // Mf_Jq is the rank minus the row's own Mf_ID. For example, Mf_ID 5 ranked
                        // 2nd gets 2 - 5 = -3.
                        dt.Rows[i]["Mf_Jq"] = ConvertHelper.GetDouble(ConvertHelper.GetInteger(jqtable.Rows[j]["JqXh"]) - ConvertHelper.GetInteger(dt.Rows[i]["Mf_ID"]));
                        }

                    }
                }
            }
            #endregion




            dvMofang.DataSource = dt;

           
            SetGridViewColor();
        }

        private void btnCxMofang_Click(object sender, EventArgs e)
        {
            string period = cbMoFang.Text.Trim();
            #region 类目


            string gjclmtj = "";

            // A second-level category wins over the first-level one. With neither selected the
            // category is empty.
            if (ConvertHelper.GetString(sLm.SelectedValue) != "")
            {
                gjclmtj = ConvertHelper.GetString(sLm.SelectedValue);


            }
            else
            {
                if (ConvertHelper.GetString(fLm.SelectedValue) != "")
                {
                    gjclmtj = ConvertHelper.GetString(fLm.SelectedValue);


                }
                else
                {

                    gjclmtj = "";
                }


            }
            // QjCid is set even when the keyword is empty and no lookup starts.
            QjCid = gjclmtj;

            #endregion
            if (period == "")   //时间为空
            {


            }
            else
            {
                // The button text doubles as the running flag. While it reads "停 止" a click starts
                // nothing, and Mf_Run_Complete sets it back to "查  询". Both strings must match
                // exactly, spacing included.
                if (btnCxMofang.Text != "停 止")
                {
                    btnCxMofang.Text = "停 止";

                    try
                    {
                        Thread myThread = new Thread(new ParameterizedThreadStart(RunThreadMf));
                        // A background thread does not keep the process alive once the form
                        // closes.
                        myThread.IsBackground = true;
                        // The trimmed period is passed as the thread argument; the category is
                        // left in QjCid.
                        myThread.Start(period);
                    }
                    catch { }
                }


            }
        }




        #endregion
    }
}
