/*
 * Runs a work delegate on its own thread and passes the result to a callback on that thread;
 * Cancel aborts it and passes null instead. Set options before the single Start.
 */
using System.Threading;

namespace BackgroundWork
{
    class AsyncRunner<TReturn> where TReturn : class
    {
        public delegate TReturn WorkDelegate();
        public delegate void ResultCallback(TReturn returnValue);

        public bool IsBackground { get; set; }

        private readonly ResultCallback _endMethod;
        private readonly WorkDelegate _beginMethod;
        private readonly Thread _thread;

        public AsyncRunner(WorkDelegate beginMethod, ResultCallback endMethod)
        {
            _beginMethod = beginMethod;
            _endMethod = endMethod;
            _thread = new Thread(Process);
        }

        public void Start()
        {
            if (IsBackground)
                _thread.IsBackground = IsBackground;
            _thread.Start();
        }

        public void UseStaThread()
        {
            // Must come before Start, since a running thread's apartment state cannot change.
            _thread.SetApartmentState(ApartmentState.STA);
        }

        public void Cancel()
        {
            _thread.Abort();
            // Runs on the caller's thread and reports null as the cancelled result.
            _endMethod(null);
        }

        private void Process()
        {
            TReturn returnValue = _beginMethod();
            _endMethod(returnValue);
        }
    }
}
