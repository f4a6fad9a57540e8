using System;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using DalroVik.Properties;

namespace Utility
{
    /// <summary>
    /// Shows ProgressBarForm modally on its own STA thread so the calling UI thread keeps running.
    /// Every later access to the form is queued onto that thread with BeginInvoke.
    /// </summary>
    public class ProgressDialog : System.IDisposable
    {
        /// <summary>
        /// volatile because the dialog thread writes these fields while callers on other threads
        /// read them.
        /// </summary>
        private volatile ProgressBarForm form = null;
        private volatile string _title = Resources.progress;
        private volatile string _message = "";

        private ManualResetEvent startEvent;
        private volatile bool closing;
        /// <summary>The form Close last asked to close; its own timer closes it (see Run).</summary>
        private volatile ProgressBarForm closeRequest;
        private Form ownerForm;

        private Thread thread;

        private static ProgressDialog instance;

        /// <summary>
        /// 外部からのインスタンス化は不許可とする。
        /// </summary>
        private ProgressDialog()
        {
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ProgressDialog()
        {

        }


        /// <summary>
        /// 2重起動指定防止のプロパティ
        /// </summary>
        public static ProgressDialog Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProgressDialog();
                }
                return instance;
            }
        }
        //---------------------
        //プロパティ
        //---------------------

        /// <summary>
        /// タイトルを取得/設定
        /// </summary>
        public string  Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title= value;
                // Before the form exists only the field changes, and Run copies _title into the
                // form when it starts.
                if (this.form != null)
                    this.form.BeginInvoke(new MethodInvoker(SetTitle));
            }
        }

        /// <summary>
        /// メッセージを取得/設定
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                    _message = value;
                    // Unlike the title, a message set before Show is not applied by Run. The form
                    // keeps its resource text until Message is set again.
                    if (this.form != null)
                        this.form.BeginInvoke(new MethodInvoker(SetMessage));
            }
        }

        //---------------------------
        //パブリック メソッド
        //---------------------------

        /// <summary>
        /// 表示する
        /// </summary>
        public void Show(Form owner)
        {
            try
            {

                // A new event for each Show. WaitOne blocks the caller until the form is first
                // activated, so Message and Close calls after Show reach a live form.
                startEvent = new ManualResetEvent(false);

                ownerForm = owner;
                closing = false;

                thread = new Thread(new ThreadStart(Run));
                // Background, so this thread cannot keep the process alive. STA, because a Windows
                // Forms message loop needs it.
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();

                // If the form is never activated, this wait never returns.
                startEvent.WaitOne();
            }
            catch { }
        }

        /// <summary>
        ///  表示する(オーナーなし)
        /// </summary>
        public void Show()
        {
            Show(null);
        }

        /// <summary>
        /// スレッドを常駐
        /// </summary>
        private void Run()
        {
            try
            {

                ProgressBarForm f = new ProgressBarForm();
                form = f;

                form.Text = _title;

                form.Closing += new CancelEventHandler(form_Closing);

                form.Activated += new EventHandler(form_Activated);

                if (ownerForm != null)
                {
                    form.StartPosition = FormStartPosition.Manual;
                    // Centred over the owner's bounds by hand. Example: owner Left 100 and Width
                    // 800 with a form Width of 316 gives Left 342.
                    form.Left = ownerForm.Left + (ownerForm.Width - form.Width) / 2;
                    form.Top = ownerForm.Top + (ownerForm.Height - form.Height) / 2;
                }

                // A close request posted from another thread can be lost under Mono, so the form
                // also closes itself once Close has asked for it. Mono's Close does nothing while
                // another modal form is the active one (the window manager may have left the focus
                // on the caller's dialog); a modal form's DialogResult closes it regardless and
                // enables its owner again.
                System.Windows.Forms.Timer closeTimer = new System.Windows.Forms.Timer();
                closeTimer.Interval = 100;
                closeTimer.Tick += delegate { if (closeRequest == f) { f.DialogResult = DialogResult.Cancel; f.Close(); } };
                closeTimer.Start();

                // Blocks this thread until form_Closing lets the form close. The form is then
                // disposed and the field cleared, which IsNull reports.
                // Under Mono a modal loop disables every other form (the viewer's sync presses a hidden
                // main-form button while this shows), and a form outside the modal loops is never
                // activated while a modal dialog is open: modal only over a modal owner.
                if (ownerForm != null && ownerForm.Modal) f.ShowDialog(); else Application.Run(f);

                closeTimer.Dispose();
                f.Dispose();

                // A Show made meanwhile has already put its own form here.
                if (form == f) form = null;
            }
            catch { }
        }

        /// <summary>
        /// プログレス バーを非表示にする
        /// </summary>
        public void Close()
        {
            try
            {
                // Set before the close request so that form_Closing lets it through.
                closing = true;
                closeRequest = form;

                // The close runs on the dialog thread, and its end is awaited before the owner is
                // activated: Mono refuses to close a form while another modal form is active. Not
                // Invoke: the form's timer may close it first, and the call would then wait forever.
                // With no owner, Activate throws and the empty catch swallows it.
                if (form != null && !form.IsDisposed)
                {
                    form.BeginInvoke(new MethodInvoker(form.Close));
                    thread.Join(2000);
                }
                //親画面をアクティブにする
                ownerForm.Activate();
            }
            catch { }
        }

        //---------------------------
        //パブリック メソッド
        //---------------------------

        /// <summary>
        /// フォームを破棄する
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (form != null && !form.IsDisposed)
                {
                    // Queued because the form must be disposed on the thread that created it.
                    form.BeginInvoke(new MethodInvoker(form.Dispose));
                }
            }
            catch { }
        }

        //-----------------------------
        //内部メソッド
        //-----------------------------

        /// <summary>
        /// メッセージを設定する
        /// </summary>
        private void SetMessage()
        {
            try
            {
                if (form != null && !form.IsDisposed)
                {
                    form.masageLabel.Text = _message;

                    form.masageLabel.Update();
                }
            }
            catch { }
        }

        /// <summary>
        /// タイトルを設定する
        /// </summary>
        private void SetTitle()
        {
            try
            {
                if (form != null && !form.IsDisposed)
                {
                    form.Text = _title;
                }
            }
            catch { }
        }

        /// <summary>
        /// 本フォームのクロージング処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void form_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Every close not started through Close since the last Show is cancelled; a form an
                // earlier Close asked for may still close.
                if (!closing && sender != closeRequest)
                {
                    e.Cancel = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// 本フォームのアクティブ化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void form_Activated(object sender, EventArgs e)
        {
            try
            {
                // Detached so that later activations do not set the event again; only the first
                // activation releases Show.
                form.Activated -= new EventHandler(form_Activated);

                startEvent.Set();
            }
            catch { }
        }

        /// <summary>
        /// 対象のフォームの有無を判断する
        /// </summary>
        /// <returns>成否</returns>
        public bool IsNull()
        {
            // True before Show and again after the form has closed.
            if(this.form != null)
            {
                return false;
            }
            return true;
        }
    }
}
