using System.Windows.Forms;

namespace DalroVik
{
    /// <summary>
    /// ちらつきを抑えたリストビュー（ダブルバッファで描画する）
    /// </summary>
    public class ListViewNF : ListView
    {
        public ListViewNF()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        /// <summary>
        /// 背景の消去(WM_ERASEBKGND)は送らない。描画はダブルバッファで一度に行う。
        /// </summary>
        protected override void OnNotifyMessage(Message m)
        {
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
        }
    }
}
