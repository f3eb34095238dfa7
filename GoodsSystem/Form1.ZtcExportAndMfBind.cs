/*
 * Event handlers for two grid tabs. In the first tab, text lines are loaded into rtbZTC,
 * deduplicated or cleared, and the rows of the dtZTC grid are filtered by a numeric range and
 * exported to CSV or TXT, either every row or only rows whose ZtcXZ cell reads "True". The
 * non-blank lines of rtbZTC also become the suggested export file name. In the second tab, the
 * query button reads a category id into QjCid and starts RunThreadMf on a background thread, and
 * MfDataBind ranks a result table and binds it to dvMofang. The text of btnCxMofang doubles as the
 * running flag: the click handler sets it to "停 止" and Mf_Run_Complete restores it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using GoodsReptile;
using GoodsReptile.Data;
using System.IO;
using System.Threading;
using System.Data;
using System.Text.RegularExpressions;
using YingLuo.Common;
using PELDEREN;
using skinLibrary;
namespace GoodsSystem
{
    #region 基础窗口参数
    /// <summary> 基础窗口参数
    /// </summary>
    public partial class Form1 : skinBaseForm
    {
        #region 事件-直通车
        /// <summary>
        /// Appends every line of the chosen file to rtbZTC, each followed by CRLF, so text already
        /// in the box is kept and repeated imports pile up.
        /// </summary>
        private void btnZTC_DR_Click(object sender, EventArgs e)
        {

            OpenFileDialog op = new OpenFileDialog();
            op.Filter = "(*.txt)|*.txt|(*.*)|*.*";
            if (op.ShowDialog() == DialogResult.OK)
            {
                StreamReader sr = new StreamReader(op.FileName, System.Text.Encoding.GetEncoding("GB2312"));
                string absStr;
                while ((absStr = sr.ReadLine()) != null)
                {
                    rtbZTC.Text = rtbZTC.Text + absStr + "\r\n";
                }
                sr.Close();
            }
        }
        private void btnZTC_GL_Click(object sender, EventArgs e)
        {
            // Newlines become "@", then the character class swaps each single "@" or "+" for "@",
            // so "a\nb+c\na" becomes "a@b@c@a" and splits into a, b, c, a.
            string str = Regex.Replace(rtbZTC.Text.Trim().Replace("\n", "@"), @"[@+]", "@");
            string[] ary = str.Split('@');
            if (ary.Length > 0)
            {
                ArrayList al = new ArrayList();
                foreach (string id in ary)
                {
                    // Keeps the first occurrence in its original order and drops empty pieces left
                    // by consecutive separators; matching is exact, so the example above keeps a,
                    // b, c.
                    if (!al.Contains(id) && !string.IsNullOrEmpty(id)) al.Add(id);
                }
                rtbZTC.Text = "";
                for (int i = 0; i < al.Count; i++)
                {
                    // Rewrites the box with one unique entry per line, each ending in CRLF.
                    rtbZTC.Text = rtbZTC.Text + ConvertHelper.GetString(al[i]) + "\r\n";
                }
            }
        }
        private void btnZTC_QC_Click(object sender, EventArgs e)
        {
            rtbZTC.Text = "";
        }
        private void btnZtc_DC_Click(object sender, EventArgs e)
        {
            // A grid with a single row counts as empty; the loops elsewhere in this tab likewise
            // skip the last row by stopping at Count - 1.
            if (dtZTC.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                // sd is a form-level dialog shared with btnZTC_DCXZ_Click, so the Title and
                // FileName set there carry over to this export; only Filter is reset here.
                sd.Filter = "(*.csv)|*.csv";
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    string fileName = sd.FileName;
                    // FileMode.Create replaces any existing file at the chosen path.
                    FileStream myFileStream = File.Open(fileName, FileMode.Create);
                    StreamWriter myStreamWriter = new StreamWriter(myFileStream, System.Text.Encoding.Default);
                    string str = "序列,相关词,搜索量,市场平均价" + "\r\n";
                    for (int i = 0; i < dtZTC.Rows.Count; i++)
                    {
                        // Rows with a null cell 1 are skipped. Cells 1 to 4 are written by
                        // position, and each line ends with a trailing comma before CRLF.
                        if (this.dtZTC.Rows[i].Cells[1].Value != null)
                        {
                            str = str + PubData.getString(this.dtZTC.Rows[i].Cells[1].Value) + ",";
                            str = str + PubData.getString(this.dtZTC.Rows[i].Cells[2].Value) + ",";
                            str = str + PubData.getString(this.dtZTC.Rows[i].Cells[3].Value) + ",";
                            str = str + PubData.getString(this.dtZTC.Rows[i].Cells[4].Value) + ",";
                            str = str + "\r\n";
                        }
                    }
                    // The whole CSV is built in memory and written in one call, using the system
                    // default encoding.
                    myStreamWriter.Write(str);
                    myStreamWriter.Close();
                    myStreamWriter.Dispose();
                    myFileStream.Close();
                    myFileStream.Dispose();
                    MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ms)
            {
                MessageBox.Show(ms.Message, "错误提示");
            }
        }
        private void btnZTC_DCXZ_Click(object sender, EventArgs e)
        {
            if (dtZTC.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            int checkCount = 0;
            // Selection is read as text, which matches the "True" strings written by
            // ckZtcQX_CheckedChanged and dtZTC_CellMouseDoubleClick.
            for (int i = 0; i < dtZTC.Rows.Count; i++)
            {
                if (ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXZ"].Value) == "True")
                {
                    checkCount++;
                }
            }
            if (checkCount == 0)
            {
                MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                sd.Filter = "(*.csv)|*.csv";
                sd.Title = "导出文件保存路径";
                // Builds the suggested name from the non-blank rtbZTC lines. Lines "a" and "b"
                // give "直通车_a-b-", and the Substring below trims that to "直通车_a-b.csv". With no
                // lines, the Substring removes the underscore instead, giving "直通车.csv".
                sd.FileName = "直通车_";
                for (int a = 0; a < this.rtbZTC.Lines.Length; a++)
                {
                    if (this.rtbZTC.Lines[a].Trim() != "")
                    {
                        sd.FileName = sd.FileName + rtbZTC.Lines[a].Trim() + "-";
                    }
                }
                sd.FileName = sd.FileName.Substring(0, sd.FileName.Length - 1);
                sd.FileName = sd.FileName + ".csv";

                if (sd.ShowDialog() == DialogResult.OK)
                {
                    string fileName = sd.FileName;
                    FileStream myFileStream = File.Open(fileName, FileMode.Create);
                    StreamWriter myStreamWriter = new StreamWriter(myFileStream, System.Text.Encoding.Default);
                    string str = "序列,相关词,搜索量,市场平均价,逐鹿推荐指数" + "\r\n";
                    // ck renumbers the exported rows 1, 2, 3… so the first column is a fresh
                    // sequence, not the grid's own numbering.
                    int ck = 0;
                    for (int i = 0; i < dtZTC.Rows.Count; i++)
                    {
                        if (ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXZ"].Value) == "True")
                        {
                            // Checked rows whose cell 0 is null are left out and do not advance
                            // ck.
                            if (this.dtZTC.Rows[i].Cells[0].Value != null)
                            {
                                ck++;
                                str = str + PubData.getString(ck) + ",";
                                str = str + PubData.getString(this.dtZTC.Rows[i].Cells["ZtcXGC"].Value) + ",";
                                str = str + PubData.getString(this.dtZTC.Rows[i].Cells["ZtcSSL"].Value) + ",";
                                str = str + PubData.getString(this.dtZTC.Rows[i].Cells["ZTCSc"].Value) + ",";
                                str = str + PubData.getString(this.dtZTC.Rows[i].Cells["ZTCJq"].Value) + ",";
                                str = str + "\r\n";
                            }
                        }
                    }
                    myStreamWriter.Write(str);
                    myStreamWriter.Close();
                    myStreamWriter.Dispose();
                    myFileStream.Close();
                    myFileStream.Dispose();
                    MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ms)
            {
                MessageBox.Show(ms.Message, "错误提示");
            }
        }
        /// <summary>
        /// Writes the ZtcXGC text of every row except the last to a UTF-8 text file, one keyword
        /// per line.
        /// </summary>
        private void btnZTC_GJC_Click(object sender, EventArgs e)
        {
            if (dtZTC.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                SaveFileDialog sdg = new SaveFileDialog();
                sdg.Filter = "导出Txt (*.txt)|*.txt";
                sdg.FilterIndex = 0;
                sdg.RestoreDirectory = true;
                // CreatePrompt makes the dialog ask before creating a file that does not yet
                // exist.
                sdg.CreatePrompt = true;
                sdg.Title = "导出文件保存路径";
                sdg.FileName = "导出";
                sdg.FileName = sdg.FileName + "关键词.txt";
                if (sdg.ShowDialog() == DialogResult.OK)
                {
                    string localFilePath = sdg.FileName;
                    if (localFilePath.Length > 0)
                    {
                        // append is false, so the file is truncated; the seek to the end of the
                        // now-empty stream therefore stays at 0.
                        StreamWriter myStreamWriter = new StreamWriter(localFilePath, false, System.Text.Encoding.UTF8);
                        myStreamWriter.BaseStream.Seek(0, SeekOrigin.End);
                        for (int c = 0; c < this.dtZTC.Rows.Count - 1; c++)
                        {
                            // A null ZtcXGC cell throws here, and the catch below shows the
                            // message, so the export stops partway.
                            myStreamWriter.WriteLine(this.dtZTC.Rows[c].Cells["ZtcXGC"].Value.ToString());
                        }
                        myStreamWriter.Flush();
                        myStreamWriter.Close();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ms)
            {
                MessageBox.Show(ms.Message, "错误提示");
            }
        }
        /// <summary>
        /// Same as btnZTC_GJC_Click, but only rows whose ZtcXZ reads "True" are written, and the
        /// file name comes from rtbZTC as in btnZTC_DCXZ_Click, ending in ".txt".
        /// </summary>
        private void btnZTC_XZGJC_Click(object sender, EventArgs e)
        {
            if (dtZTC.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            int checkCount = 0;
            for (int i = 0; i < dtZTC.Rows.Count; i++)
            {
                if (ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXZ"].Value) == "True")
                {
                    checkCount++;
                }
            }
            if (checkCount == 0)
            {
                MessageBox.Show("至少选择一项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                SaveFileDialog sdg = new SaveFileDialog();
                sdg.Filter = "导出Txt (*.txt)|*.txt";
                sdg.FilterIndex = 0;
                sdg.RestoreDirectory = true;
                sdg.Title = "导出文件保存路径";
                sdg.FileName = "直通车_";
                for (int a = 0; a < this.rtbZTC.Lines.Length; a++)
                {
                    if (this.rtbZTC.Lines[a].Trim() != "")
                    {
                        sdg.FileName = sdg.FileName + rtbZTC.Lines[a].Trim() + "-";
                    }
                }
                sdg.FileName = sdg.FileName.Substring(0, sdg.FileName.Length - 1);
                sdg.FileName = sdg.FileName + ".txt";
                if (sdg.ShowDialog() == DialogResult.OK)
                {
                    string localFilePath = sdg.FileName;
                    if (localFilePath.Length > 0)
                    {
                        StreamWriter myStreamWriter = new StreamWriter(localFilePath, false, System.Text.Encoding.UTF8);
                        myStreamWriter.BaseStream.Seek(0, SeekOrigin.End);
                        for (int c = 0; c < this.dtZTC.Rows.Count - 1; c++)
                        {
                            if (ConvertHelper.GetString(dtZTC.Rows[c].Cells["ZtcXZ"].Value) == "True")
                            {
                                myStreamWriter.WriteLine(this.dtZTC.Rows[c].Cells["ZtcXGC"].Value.ToString());
                            }
                        }
                        myStreamWriter.Flush();
                        myStreamWriter.Close();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ms)
            {
                MessageBox.Show(ms.Message, "错误提示");
            }
        }
        private void btnZtcSX_Click(object sender, EventArgs e)
        {
            // Picks the grid column to test by position: 3 for 搜索量, 4 for 平均出价. Any other choice
            // leaves column 0.
            int col = 0;
            string sField = comboBox2.SelectedItem.ToString();
            if (sField == "搜索量")
            {
                col = 3;
            }
            if (sField == "平均出价")
            {
                col = 4;
            }
            // Blank bounds count as 0. When the lower bound exceeds the upper, only the lower
            // bound applies. For example, txt1 = 100 with txt2 blank keeps values ≥ 100, and 10 to
            // 50 keeps 10 ≤ v ≤ 50 inclusive.
            double lower = 0;
            double upper = 0;
            // -1 marks that no lower-only filter is in effect. With both boxes blank, the else
            // branch keeps only rows whose value is exactly 0.
            double lowerOnly = -1;
            if (txt1.Text.Trim() != "")
            {
                lower = ConvertHelper.GetDouble(txt1.Text.Trim());
            }
            if (txt2.Text.Trim() != "")
            {
                upper = ConvertHelper.GetDouble(txt2.Text.Trim());
            }
            if (lower > upper)
            {
                lowerOnly = lower;
            }

            // Results go into a new table that replaces the grid's DataSource, so a second filter
            // runs on rows the first one already kept.
            DataTable dt = new DataTable();
            dt.Columns.Add("ZtcXh", Type.GetType("System.String"));
            dt.Columns.Add("ZtcXGC", Type.GetType("System.String"));
            dt.Columns.Add("ZtcSSL", Type.GetType("System.Int32"));
            dt.Columns.Add("ZTCSc", Type.GetType("System.Double"));
            dt.Columns.Add("ZtcJq", Type.GetType("System.Double"));

            if (lowerOnly >= 0)
            {
                int f = 0;
                for (int i = 0; i < dtZTC.Rows.Count - 1; i++)
                {
                    // Values are read by column index while the copied fields are read by name, so
                    // this relies on the grid's column order.
                    double cv = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells[col].Value);
                    // f counts every scanned row, so each kept row's ZtcXh is its position in the
                    // grid before filtering, not in the result.
                    f++;
                    if (cv >= lowerOnly)
                    {
                        DataRow row = dt.NewRow();
                        row["ZtcXh"] = f.ToString();
                        row["ZtcXGC"] = ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXGC"].Value);
                        row["ZtcSSL"] = ConvertHelper.GetInteger(dtZTC.Rows[i].Cells["ZtcSSL"].Value);
                        row["ZTCSc"] = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells["ZTCSc"].Value);
                        row["ZtcJq"] = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells["ZtcJq"].Value);
                        dt.Rows.Add(row);
                    }
                }
            }
            else
            {
                int f = 0;
                for (int i = 0; i < dtZTC.Rows.Count - 1; i++)
                {
                    f++;
                    double cv = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells[col].Value);
                    if (cv >= lower && cv <= upper)
                    {
                        DataRow row = dt.NewRow();
                        row["ZtcXh"] = f.ToString();
                        row["ZtcXGC"] = ConvertHelper.GetString(dtZTC.Rows[i].Cells["ZtcXGC"].Value);
                        row["ZtcSSL"] = ConvertHelper.GetInteger(dtZTC.Rows[i].Cells["ZtcSSL"].Value);
                        row["ZTCSc"] = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells["ZTCSc"].Value);
                        row["ZtcJq"] = ConvertHelper.GetDouble(dtZTC.Rows[i].Cells["ZtcJq"].Value);
                        dt.Rows.Add(row);
                    }
                }
            }
            // Rebinding replaces every row in dtZTC.
            dtZTC.DataSource = dt;
        }

        /// <summary>
        /// Sets ZtcXZ in every row, the last one included, to the string "True" or "False" to match
        /// the checkbox.
        /// </summary>
        private void ckZtcQX_CheckedChanged(object sender, EventArgs e)
        {
            int i;
            if (ckZtcQX.Checked == true)
            {
                for (i = 0; i < dtZTC.Rows.Count; i++)
                {
                    dtZTC.Rows[i].Cells["ZtcXZ"].Value = "True";
                }
            }
            if (ckZtcQX.Checked == false)
            {
                for (i = 0; i < dtZTC.Rows.Count; i++)
                {
                    dtZTC.Rows[i].Cells["ZtcXZ"].Value = "False";
                }
            }
        }

        /// <summary>
        /// Double-clicking a data row only marks it as selected and never clears the mark; a header
        /// double-click (RowIndex -1) does nothing.
        /// </summary>
        private void dtZTC_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                
            }
            else {
                DataGridView dg = (DataGridView)sender;
                dg.Rows[e.RowIndex].Cells["ZtcXZ"].Value = "True";
            }
        }
        #endregion
        #region 魔方
        private void MfOnError(string msg)
        {

        }
        #region 结束
        private void CompleteMfThread()
        {
            Mf_Run_Complete();
        }

        /// <summary>
        /// Restoring the caption to "查  询" ends the running state, because btnCxMofang_Click starts
        /// a thread only when the caption is not "停 止". This sets a control property, so a call
        /// from another thread must be marshalled onto the UI thread.
        /// </summary>
        public void Mf_Run_Complete()
        {
            this.btnCxMofang.Text = "查  询";
        }
        #endregion


        /// <summary>
        /// Ranks the rows of dt by Mf_ZTC, highest first with rank 1, and stores rank minus Mf_ID
        /// in Mf_Jq. For example, with column 0 holding Mf_ID, rows (1, Mf_ZTC 5) and (2, Mf_ZTC 9)
        /// get ranks 2 and 1, so Mf_Jq becomes 1 and -1.
        /// </summary>
        private void MfDataBind(DataTable dt)
        {
            // MfPxJl is a form field, so it is reset here to keep a rank from an earlier bind out
            // of the zero-value rows.
            MfPxJl = 0;
            DataTable dtGm = new DataTable();
            dtGm.Columns.Add("JqXh", Type.GetType("System.Int32"));
            dtGm.Columns.Add("JqZtcXh", Type.GetType("System.Int32"));
            // "1=1" selects every row. The sort follows Mf_ZTC's column type, so a string-typed
            // column sorts as text.
            DataRow[] drr = dt.Select("1=1", "Mf_ZTC DESC");
            for (int j = 0; j < drr.Length; j++)
            {
                DataRow row = dtGm.NewRow();
                row["JqXh"] = j + 1;
                // The rank table is keyed by column 0 of each sorted row, and that key is compared
                // with Mf_ID as text below.
                row["JqZtcXh"] = ConvertHelper.GetInteger(drr[j][0]);
                dtGm.Rows.Add(row);
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string str = ConvertHelper.GetString(dt.Rows[i]["Mf_ID"]);
                // Every matching rank entry writes Mf_Jq, so if a key repeats, the last match in
                // rank order wins.
                for (int j = 0; j < dtGm.Rows.Count; j++)
                {
                    if (str == ConvertHelper.GetString(dtGm.Rows[j]["JqZtcXh"]))
                    {
                        if (dt.Rows[i]["Mf_ZTC"].ToString() == "0")
                        {
                            // All rows whose Mf_ZTC reads exactly "0" share one rank, taken from
                            // the first such row met.
                            if (MfPxJl == 0)
                            {
                                MfPxJl = ConvertHelper.GetInteger(dtGm.Rows[j]["JqXh"]);
                            }
                            dt.Rows[i]["Mf_Jq"] = ConvertHelper.GetDouble(MfPxJl - ConvertHelper.GetInteger(dt.Rows[i]["Mf_ID"]));
                        }
                        else
                        {
                            // Rows with any other Mf_ZTC value use their own rank; for example,
                            // rank 3 and Mf_ID 5 give -2.
                            dt.Rows[i]["Mf_Jq"] = ConvertHelper.GetDouble(ConvertHelper.GetInteger(dtGm.Rows[j]["JqXh"]) - ConvertHelper.GetInteger(dt.Rows[i]["Mf_ID"]));
                        }
                    }
                }
            }
            // The same table, now updated in place, becomes the grid's source.
            dvMofang.DataSource = dt;
        }


        private void btnCxMofang_Click(object sender, EventArgs e)
        {
            // Nothing is queried for a blank query text, but QjCid is still updated first.
            string txt = cbMoFang.Text.Trim();
            string cid = "";
            // Takes the category from the first of tLm, sLm, fLm that has a selection, keeping the
            // text after the first '-'. For example, "abc-16" gives "16". Text without a dash is
            // kept whole, because IndexOf returns -1 and Substring(0) returns the full string.
            if (ConvertHelper.GetString(tLm.SelectedItem) != "")
            {
                cid = tLm.SelectedItem.ToString();
                int dash = cid.IndexOf('-');
                cid = cid.Substring(dash + 1);
            }
            else if (ConvertHelper.GetString(sLm.SelectedItem) != "")
            {
                cid = sLm.SelectedItem.ToString();
                int dash = cid.IndexOf('-');
                cid = cid.Substring(dash + 1);
            }
            else if (ConvertHelper.GetString(fLm.SelectedItem) != "")
            {
                cid = fLm.SelectedItem.ToString();
                int dash = cid.IndexOf('-');
                cid = cid.Substring(dash + 1);
            }
            else
            {
                cid = "";
            }
            QjCid = cid;
            if (txt == "") return;
            // While the caption reads "停 止", a click only refreshes QjCid and starts nothing.
            if (this.btnCxMofang.Text != "停 止")
            {
                this.btnCxMofang.Text = "停 止";
                try
                {
                    Thread ThreadTask = new Thread(new ParameterizedThreadStart(RunThreadMf));
                    // As a background thread, the worker does not keep the process alive after the
                    // form closes. The query text reaches RunThreadMf as its object argument.
                    ThreadTask.IsBackground = true;
                    ThreadTask.Start(txt);
                }
                catch { }
            }
        }
        #endregion

    }
    #endregion

}
