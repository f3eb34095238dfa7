/*
 * Check box that paints an image over the base drawing: CheckedBoxImg while Checked, otherwise
 * CheckBoxImg, and nothing extra when the chosen image is null.
 */
using System.Windows.Forms;
using System.Drawing;

namespace GoodsSystem
{
    class myCheck :CheckBox
    {
        private Image _checkboxImg;
        /// <summary>
        /// 未选择时显示的图片
        /// </summary>
        public Image CheckBoxImg
        {
            get { return _checkboxImg; }
            set { _checkboxImg = value; }
        }
        private Image _checkedboxImg;
        /// <summary>
        /// 选中时显示的图片
        /// </summary>
        public Image CheckedBoxImg
        {
            get { return _checkedboxImg; }
            set { _checkedboxImg = value; }
        }
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            Image tmpIma=null;
            if (Checked)
            {
                tmpIma = _checkedboxImg;
            }
            else
            {
                tmpIma = _checkboxImg;
            }
            if (tmpIma != null)
            {
                // Drawn at the top-left corner and scaled to 15 by 15 pixels, whatever the image's
                // own size.
                pevent.Graphics.DrawImage(tmpIma, 0, 0, 15, 15);
            }
        }
    }
}
