using System;
using System.Reflection;
using System.Windows.Forms;

namespace DalroVik
{
    /// <summary>
    /// ちらつきを抑えたリストビュー（ダブルバッファで描画する）
    /// Mono では名前の編集を Windows と同じ流れにする（下の PreFilterMessage と OnBeforeLabelEdit）。
    /// </summary>
    public class ListViewNF : ListView, IMessageFilter
    {
        private static readonly bool mono = Type.GetType("Mono.Runtime") != null;

        public ListViewNF()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
            if (mono)
            {
                Application.AddMessageFilter(this);
            }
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

        /// <summary>
        /// Mono は選択済みの項目をどのボタンで押しても、その場で名前の編集を始める（その中の DoEvents で
        /// 押した項目を失い例外になる）。押しただけでは始めない（メニューから始める）。
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if ((m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0x207) && LabelEdit && IsHandleCreated && Control.FromHandle(m.HWnd)?.Parent == this)
            {
                LabelEdit = false;
                BeginInvoke((MethodInvoker)(() => LabelEdit = true));
            }
            return false;
        }

        /// <summary>
        /// Mono は BeforeLabelEdit で取り消した編集を、リストにフォーカスを移して終える（Windows は移さない）。
        /// ハンドラーが出す入力欄からフォーカスが外れないよう、ハンドラーはその後で呼ぶ。また Mono はリストに
        /// 置いたコントロールを項目の描画領域の下に重ねるため、出た入力欄を前面に出す。
        /// </summary>
        protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
        {
            if (!mono)
            {
                base.OnBeforeLabelEdit(e);
                return;
            }
            e.CancelEdit = true;
            BeginInvoke((MethodInvoker)(() =>
            {
                base.OnBeforeLabelEdit(new LabelEditEventArgs(e.Item));
                foreach (Control c in Controls)
                {
                    if (c.Visible)
                    {
                        Type.GetType("System.Windows.Forms.XplatUI, System.Windows.Forms").GetMethod("SetZOrder", BindingFlags.NonPublic | BindingFlags.Static)
                            .Invoke(null, new object[] { c.Handle, IntPtr.Zero, true, false });
                    }
                }
            }));
        }

        protected override void Dispose(bool disposing)
        {
            if (mono)
            {
                Application.RemoveMessageFilter(this);
            }
            base.Dispose(disposing);
        }
    }
}
