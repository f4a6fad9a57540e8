/*
 * Shows one shared progress dialog on its own UI thread, so that a worker on another thread can
 * report progress and poll for cancellation. Show starts an STA background thread that builds the
 * form and runs its message loop, and blocks until the form is first activated. Each property
 * setter stores its value in a volatile field and, while the form exists, posts the matching
 * private Set method to the dialog thread. Close marks the close as intended and invokes
 * form.Close on that thread; the Closing handler refuses any other close.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using Utility;
using DalroVik.Properties;

namespace Utility {
    public class ProgressDialogWithCancel : IDisposable {

        /// <summary>
        /// Written by the dialog thread in Run and read by caller threads in every setter; null
        /// means no dialog is showing.
        /// </summary>
        private volatile ProgressBarFormWithCancel form;
        /// <summary>
        /// Reset by each Show and signalled by the form's first Activated event.
        /// </summary>
        private ManualResetEvent startEvent;
        private volatile bool closing;
        private Form ownerForm;
        private Thread thread;

        private volatile string _title = Resources.progress;
        private volatile string _message = "";
        private volatile string _progressText = "";

        /// <summary>
        /// All three start at 0, so ProgressMax must be raised before ProgressMin can be set: on a
        /// fresh instance, ProgressMin = 5 is ignored because 5 is not below 0.
        /// </summary>
        private volatile int _progressMin;
        private volatile int _progressMax;
        private volatile int _progressValue;

        private volatile string _cancelText = "";
        private volatile bool _cancelVisible = true;
        private volatile bool _cancel;

        private volatile PercentageProgressBar.DispType _progressDisp;

        /// <summary>
        /// Callbacks run on the dialog thread in the order they were added, and they persist across
        /// Show calls until ClearCancelCallBack.
        /// </summary>
        private List<ProgressBarFormWithCancelCallBack> cancelCallBackList = new List<ProgressBarFormWithCancelCallBack>();

        #region Singletonパターン
        private static ProgressDialogWithCancel instance;

        private ProgressDialogWithCancel() {
        }

        ~ProgressDialogWithCancel() {
        }

        /// <summary>
        /// Created on first access and reused afterwards, so field values and callbacks carry over
        /// from one Show to the next.
        /// </summary>
        public static ProgressDialogWithCancel Instance {
            get {
                if (instance == null) {
                    instance = new ProgressDialogWithCancel();
                }
                return instance;
            }
        }
        #endregion

        #region プロパティ

        public string Title {
            get { return _title; }
            set {
                _title = value;
                if (form != null) {
                    // BeginInvoke returns without waiting; SetTitle reads the field when it runs,
                    // so quick successive sets may show only the last value.
                    form.BeginInvoke(new MethodInvoker(SetTitle));
                }
            }
        }

        public string Message {
            get { return _message; }
            set {
                _message = value;
                if (form != null) {
                    form.BeginInvoke(new MethodInvoker(SetMessage));
                }
            }
        }

        public string ProgressText {
            get { return _progressText; }
            set {
                _progressText = value;
                if (form != null) {
                    form.BeginInvoke(new MethodInvoker(SetProgressText));
                }
            }
        }

        public int ProgressMin {
            get { return _progressMin; }
            set {
                // Only a value below the current maximum is accepted; otherwise the call is
                // ignored. The minimum is posted before the value because ProgressBar.Value throws
                // outside its range, and posted calls run in order on the dialog thread.
                if (value < _progressMax) {
                    _progressMin = value;
                    if (_progressValue < _progressMin) {
                        _progressValue = _progressMin;
                    }
                    if (form != null) {
                        form.BeginInvoke(new MethodInvoker(SetProgressMin));
                        form.BeginInvoke(new MethodInvoker(SetProgressValue));
                    }
                }
            }
        }

        public int ProgressMax {
            get { return _progressMax; }
            set {
                // Mirror of ProgressMin: with Minimum 0 and Value 80, setting 50 clamps Value to
                // 50, then posts the new maximum followed by the value.
                if (value > _progressMin) {
                    _progressMax = value;
                    if (_progressValue > _progressMax) {
                        _progressValue = _progressMax;
                    }
                    if (form != null) {
                        form.BeginInvoke(new MethodInvoker(SetProgressMax));
                        form.BeginInvoke(new MethodInvoker(SetProgressValue));
                    }
                }
            }
        }

        public int ProgressValue {
            get { return _progressValue; }
            set {
                // Clamped into the range: with Minimum 0 and Maximum 100, setting 150 stores 100.
                _progressValue = value;
                if (_progressValue < _progressMin) {
                    _progressValue = _progressMin;
                }
                if (_progressValue > _progressMax) {
                    _progressValue = _progressMax;
                }
                if (form != null) {
                    form.BeginInvoke(new MethodInvoker(SetProgressValue));
                }
            }
        }

        public string CancelText {
            get { return _cancelText; }
            set {
                _cancelText = value;
                if (form != null) {
                    form.BeginInvoke(new MethodInvoker(SetCancelText));
                }
            }
        }

        public bool Cancel {
            get { return _cancel; }
            set {
                // Only a flag; nothing on the form changes.
                _cancel = value;
            }
        }

        public bool CancelVisible {
            get { return _cancelVisible; }
            set {
                _cancelVisible = value;
                if (form != null) {
                    form.BeginInvoke(new MethodInvoker(SetCancelVisible));
                }
            }
        }

        public PercentageProgressBar.DispType ProgressDisp {
            get { return _progressDisp; }
            set {
                _progressDisp = value;
                if (form != null) {
                    form.BeginInvoke(new MethodInvoker(SetProgressDisp));
                }
            }
        }

        #endregion

        public void Show(Form owner) {
            try {

                startEvent = new ManualResetEvent(false);
                ownerForm = owner;

                // Both flags are reset so that a dialog shown again after a cancelled or closed
                // one starts unflagged.
                this.Cancel = false;
                this.closing = false;

                thread = new Thread(new ThreadStart(Run));
                thread.IsBackground = true;
                // Windows Forms needs a single-threaded apartment; IsBackground keeps the thread
                // from holding the process open.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // Blocks the caller until the form has been activated, so the form field is
                // already set when the next setter runs.
                startEvent.WaitOne();
            }
            catch {
            }
        }
        public void Show() {
            Show(null);
        }

        private void Run() {
            try {

                form = new ProgressBarFormWithCancel();
                // Only the title is copied into the new form here; other fields reach the controls
                // only when their setter runs while the form exists.
                form.Text = _title;
                form.Closing += new CancelEventHandler(form_Closing);
                form.Activated += new EventHandler(form_Activated);
                form.buttonCancel.Click += new EventHandler(buttonCancel_Click);

                if (ownerForm != null) {
                    form.StartPosition = FormStartPosition.Manual;
                    // Centres the form over the owner: an owner with Left 100 and Width 800 and a
                    // form 400 wide give Left 300.
                    form.Left = ownerForm.Left + (ownerForm.Width - form.Width) / 2;
                    form.Top = ownerForm.Top + (ownerForm.Height - form.Height) / 2;
                }

                // ShowDialog runs this thread's message loop and returns only after Close. The
                // form is then nulled so setters stop posting to it.
                // Under Mono a modal loop disables every other form, on any thread, and enables them
                // again only when the form closes; the cancel button hides it, which ends the loop
                // with the close refused, so the main form stayed disabled: modal only over a modal owner.
                if (ownerForm != null && ownerForm.Modal) form.ShowDialog(); else Application.Run(form);
                form.Dispose();
                form = null;
            }
            catch {
            }
        }

        public void Close() {
            try {

                // Set before Close is called so that form_Closing lets this close through.
                this.closing = true;
                if (form != null && !form.IsDisposed) {
                    // Invoke waits until the dialog thread has closed the form, which ends
                    // Application.Run or ShowDialog in Run.
                    form.Invoke(new MethodInvoker(form.Close));
                }

                // When Show was called without an owner, this throws NullReferenceException, which
                // the empty catch absorbs.
                ownerForm.Activate();
            }
            catch {
            }
        }

        public void Dispose() {
            try {
                if (form != null && !form.IsDisposed) {
                    // Posted, not waited for; the instance itself stays usable, and a later Show
                    // builds a new form.
                    form.BeginInvoke(new MethodInvoker(form.Dispose));
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Like each Set method, this runs on the dialog thread through BeginInvoke; Update
        /// repaints the label at once, and the catch absorbs failures such as a form disposed in
        /// the meantime.
        /// </summary>
        private void SetMessage() {
            try {
                if (form != null && !form.IsDisposed) {
                    form.masageLabel.Text = _message;
                    form.masageLabel.Update();
                }
            }
            catch {
            }
        }

        private void SetProgressText() {
            try {
                if (form != null && !form.IsDisposed) {
                    form.progressLabel.Text = _progressText;
                    form.progressLabel.Update();
                }
            }
            catch {
            }
        }

        private void SetProgressMin() {
            try {
                if (form != null && !form.IsDisposed) {
                    form.progressBar.Minimum = _progressMin;
                    form.progressBar.Update();
                }
            }
            catch {
            }
        }

        private void SetProgressMax() {
            try {
                if (form != null && !form.IsDisposed) {
                    form.progressBar.Maximum = _progressMax;
                    form.progressBar.Update();
                }
            }
            catch {
            }
        }

        private void SetProgressValue() {
            try {
                if (form != null && !form.IsDisposed) {
                    // An out-of-range value would throw here and be dropped by the catch.
                    form.progressBar.Value = _progressValue;
                    form.progressBar.Update();
                }
            }
            catch {
            }
        }

        private void SetTitle() {
            try {
                if (form != null && !form.IsDisposed) {
                    form.Text = _title;
                }
            }
            catch {
            }
        }

        private void form_Closing(object sender, CancelEventArgs e) {
            try {
                // Refuses every close not started by Close().
                if (!closing) {
                    e.Cancel = true;
                }
            }
            catch {
            }
        }

        private void form_Activated(object sender, EventArgs e) {
            try {
                // Unsubscribing means only the first activation signals the event.
                form.Activated -= new EventHandler(form_Activated);
                startEvent.Set();
            }
            catch {
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            // Runs on the dialog thread; the form is hidden rather than closed, and Cancel is set
            // before the callbacks run, so they already see it.
            form.Visible = false;
            this.Cancel = true;
            foreach (ProgressBarFormWithCancelCallBack cancelCallBack in cancelCallBackList) {
                // A callback that blocks also freezes the dialog thread.
                cancelCallBack.Invoke();
            }
        }

        public bool IsCancel() {
            // Returns the same flag as the Cancel property.
            return this.Cancel;
        }

        public void AddCancelCallBack(ProgressBarFormWithCancelCallBack cb) {
            cancelCallBackList.Add(cb);
        }

        public void ClearCancelCallBack() {
            cancelCallBackList.Clear();
        }

        private void SetCancelText() {
            try {
                if (form != null && !form.IsDisposed) {
                    form.buttonCancel.Text = _cancelText;
                    form.buttonCancel.Update();
                }
            }
            catch {
            }
        }

        private void SetCancelVisible() {
            try {
                if (form != null && !form.IsDisposed) {
                    form.buttonCancel.Visible = _cancelVisible;
                    form.buttonCancel.Update();
                }
            }
            catch {
            }
        }

        private void SetProgressDisp() {
            try {
                if (form != null && !form.IsDisposed) {
                    // The bar reads disp on its next WM_PAINT, so the new mode shows when the bar
                    // repaints.
                    form.progressBar.disp = _progressDisp;
                    form.buttonCancel.Update();
                }
            }
            catch {
            }

        }
    }
}
