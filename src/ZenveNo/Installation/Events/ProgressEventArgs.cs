using System;

namespace ZenveNo.Installation.Events
{
    /// <summary>
    /// Progress of the whole installation, as the package manager reports it to the progress bar.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public enum State
        {
            IN_PROGRESS,
            ERROR,
            COMPLETED
        }

        public readonly string error;
        public readonly int percent;
        public readonly long downloaded;
        public readonly long total;
        public readonly double bandwidth;

        /// <summary>
        /// An error wins over completion, so a run whose last package failed reads as ERROR.
        /// </summary>
        public readonly State state;

        public ProgressEventArgs(string error, int percent, long downloaded, long total, double bandwidth, bool completed)
        {
            this.error = error;
            this.percent = percent;
            this.downloaded = downloaded;
            this.total = total;
            this.bandwidth = bandwidth;
            state = !string.IsNullOrEmpty(error) ? State.ERROR : completed ? State.COMPLETED : State.IN_PROGRESS;
        }
    }
}
