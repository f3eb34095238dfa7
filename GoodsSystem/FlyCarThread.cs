/*
 * Looks up related bid words for each entry of keys in turn. RunThread posts the hex-encoded word
 * with the shared token and cookies from PubData, splits the bracketed array reply into rows, and
 * hands each row to SetData on the form's thread, where it is appended to the grid. A request that
 * fails skips its word, while an empty reply ends the whole run with a timeout message. keys,
 * sourceDataGrid and SourceForm must be set before RunThread runs on a worker thread, because the
 * form is only called through Invoke when InvokeRequired is true.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace GoodsSystem
{
    class FlyCarThread
    {
        /// <summary>
        /// Processed in list order with one request per entry, so duplicates are requested again.
        /// </summary>
        public List<string> keys;
        public skinLibrary.skinDataGridView sourceDataGrid = null;
        /// <summary>
        /// Every grid update and message goes through this form's Invoke. When it is null, or
        /// RunThread runs on the form's own thread, results are still fetched but nothing is shown.
        /// </summary>
        public Form1 SourceForm = null;
        delegate void DelegateCompleteThread();
        delegate void DelegateError(string msg);
        delegate void DelegateSetData(string itemdata);
         private void OnError(string msg)
        {
            if (SourceForm != null)
            {
            }
        }
        private void CompleteThread()
        {
            if (SourceForm != null)
            {


            }
        }
        private void SetData(string itemdata)
        {
            // Quotes are removed before splitting, so "\"shoes\",120,3" gives shoes, 120 and 3 for
            // cells 1 to 3; an item with fewer than three fields throws on dataArr.
            itemdata=itemdata.Replace("\"","");
            string[] dataArr = itemdata.Split(new string[] { "," }, StringSplitOptions.None);
            int count = sourceDataGrid.RowCount;
            // RowCount grows by one first: with RowCount 5 the grid gets 6 rows, row 4 is filled
            // and its number cell is set to 5.
            sourceDataGrid.RowCount = count + 1;
            sourceDataGrid.DataGrid.Rows[count - 1].Cells[0].Value = count.ToString();
            sourceDataGrid.DataGrid.Rows[count - 1].Cells[1].Value = dataArr[0];
            sourceDataGrid.DataGrid.Rows[count - 1].Cells[2].Value = dataArr[1];
            sourceDataGrid.DataGrid.Rows[count - 1].Cells[3].Value = dataArr[2];
           
        }
        /// <summary>
        /// 直通车执行线程
        /// </summary>
        public void RunThread()
        {
            string retContent = "";
            string word = "";
            for (int i = 0; i < keys.Count; i++)
            {
                word = keys[i];
                retContent = "";
                //声明连接对象
                string url = "http://subway.simba.taobao.com/bidword/recommendRelative.htm?token=" + PELDEREN.PubData.TaobaoToken+ "&campaignId=4233251";
                // Each UTF-8 byte becomes %xx, so a word in any script goes into the form body as
                // ASCII.
                word = PELDEREN.PubData.UrlToHex(word);
                // A new agent per word means each request starts from PubData.TaobaoCookies, not
                // from the cookies an agent keeps from a previous reply.
                WebAgent.HttpWebAgent netAgent = new WebAgent.HttpWebAgent();
                netAgent.Method = "POST";
                netAgent.Cookie = PELDEREN.PubData.TaobaoCookies;
                netAgent.Url = url;
                string post;

                post = "";
                post += "query.queryType=1";
                post += "&query.catId=0";
                post += "&query.title=0";
                post += "&query.catId=0";
                post += "&query.catId=0";
                post += "&query.adGroupProperties=";
                post += "&pageInfo.orderBy=3";
                post += "&query.keyWord=" + word;
                post += "&query.adGroupTitle=";

                netAgent.PostData = post;

                //设置返回内容
                byte[] buf = null;
                try
                {
                    buf = netAgent.UploadData();
                    // UploadData gives a single zero byte when the request fails.
                    if (buf != null && buf.Length == 1 && buf[0] == 0) throw new WebException("直通车请求失败");
                }
                catch (Exception ex)
                {
                    // A failed request skips its keyword; it is not taken for an expired login.
                    if (SourceForm != null && SourceForm.InvokeRequired)
                    {
                        SourceForm.Invoke(new DelegateError(OnError), ex.Message);
                    }
                    continue;
                }

                if (buf != null)
                {
                    retContent = System.Text.Encoding.UTF8.GetString(buf);
                }
                if (retContent != "")
                {

                    // The reply is an array of arrays: "[["a",1,2],["b",3,4]]" loses its outer
                    // brackets and splits on "],[" into "a",1,2 and "b",3,4, one grid row each.
                    retContent = retContent.Replace("[[", "");
                    retContent = retContent.Replace("]]", "");
                    string[] dataArr = retContent.Split(new string[] { "],[" }, StringSplitOptions.None);
                    for (int j = 0; j < dataArr.Length; j++)
                    {
                        string itemdata = dataArr[j];
                        if (SourceForm != null)
                        {
                            if (SourceForm.InvokeRequired)
                            {
                                SourceForm.Invoke(new DelegateSetData(SetData), itemdata);
                            }
                        }
                    }
                }
                else
                {
                    if (SourceForm != null)
                    {
                        if (SourceForm.InvokeRequired)
                        {
                            SourceForm.Invoke(new DelegateError(OnError), "直通车登录已超时,请重新登录");
                        }
                    }
                    // Ends the whole run, so later words are not requested; the completion call
                    // below still runs.
                    break;
                }
            }
            if (SourceForm != null)
            {
                if (SourceForm.InvokeRequired)
                {
                    SourceForm.Invoke(new DelegateCompleteThread(CompleteThread));
                }
            }

        }

    }
}
