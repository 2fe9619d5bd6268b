using System.Windows.Forms;
using ZenveNo.Installation.Configuration;
using ZenveNo.Installation.Events;
using ZenveNo.UILayouts.UIComponents;

namespace ZenveNo.Installation.WinForm
{
    public delegate void ProgressUpdateHandler(ProgressEventArgs progressEventArgs);

    /// <summary>
    /// Shows the installation's progress on the progress page's controls: the bar and text follow
    /// it, an error shows Retry, and completion is passed on to OnProgressUpdate.
    /// </summary>
    public static class ProgressBarUpdater
    {
        private const double MB = 1024 * 1024;

        public static event ProgressUpdateHandler OnProgressUpdate;

        private static ProgressBarEx _progressBar;
        private static RichTextBoxEx _appNameText;
        private static RichTextBoxEx _messageText;
        private static ButtonEx _retryButton;
        private static bool _resetDisabled;

        /// <summary>
        /// The progress page's controls; its Next button is not used, since completion loads the
        /// next page.
        /// </summary>
        public static void SetComponents(ProgressBarEx progressBar, RichTextBoxEx appNameText, RichTextBoxEx messageText, ButtonEx retryButton, ButtonEx nextButton)
        {
            _progressBar = progressBar;
            _appNameText = appNameText;
            _messageText = messageText;
            _retryButton = retryButton;
        }

        public static void HandleProgress(ProgressEventArgs progressEventArgs)
        {
            var progressBar = _progressBar;
            if (progressBar != null && !progressBar.IsDisposed)
            {
                if (progressBar.IsHandleCreated)
                {
                    progressBar.BeginInvoke((MethodInvoker)(() => ShowProgress(progressEventArgs)));
                }
                else
                {
                    ShowProgress(progressEventArgs);
                }
            }
            if (progressEventArgs.state == ProgressEventArgs.State.COMPLETED)
            {
                OnProgressUpdate?.Invoke(progressEventArgs);
                EventManager.GetManager().RaiseEvent(Constants.EventId.InstallerProcessFinished, null, progressEventArgs);
            }
        }

        private static void ShowProgress(ProgressEventArgs progressEventArgs)
        {
            if (_progressBar.IsDisposed)
            {
                return;
            }
            if (progressEventArgs.state == ProgressEventArgs.State.ERROR)
            {
                ResetProgressBar();
                _messageText.Text = progressEventArgs.error;
                _retryButton.Visible = true;
                return;
            }
            _progressBar.Value = progressEventArgs.percent;
            _appNameText.Text = string.Format("{0}% ({1:0.0} of {2:0.0} MB)", progressEventArgs.percent,
                progressEventArgs.downloaded / MB, progressEventArgs.total / MB);
        }

        /// <summary>
        /// Hides Retry and empties the bar, so the failed packages can run again.
        /// </summary>
        public static void RetryClicked()
        {
            _retryButton.Visible = false;
            ResetProgressBar();
        }

        /// <summary>
        /// Keeps the bar where it is from now on, as when the installer quits.
        /// </summary>
        public static void DisableProgressBarReset()
        {
            _resetDisabled = true;
        }

        private static void ResetProgressBar()
        {
            if (!_resetDisabled)
            {
                _progressBar.Value = 0;
            }
        }
    }
}
