// Part of the phone stand-in: the phone's main thread. The app runs on one thread that takes work
// from a queue; async void handlers report their start and end, so the phone knows when the app has
// settled (no handler pending, nothing queued) and the screen can be shown.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Phone
{
    sealed class Loop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue = new();
        int pending;

        public Thread Thread { get; private set; }

        /// <summary>What the app threw out of a handler; on a phone it would have crashed.</summary>
        public event Action<Exception> Crashed;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread)
            {
                d(state);
                return;
            }
            using var done = new ManualResetEventSlim();
            Post(_ => { try { d(state); } finally { done.Set(); } }, null);
            done.Wait();
        }

        public override void OperationStarted() => Interlocked.Increment(ref pending);

        public override void OperationCompleted() => Interlocked.Decrement(ref pending);

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Runs action and then the work it leads to on the calling thread, until the app has
        /// settled or is waiting for the user (waiting()); false when timeout passed first.
        /// </summary>
        public bool Run(Action action, Func<bool> waiting, TimeSpan timeout)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            Thread = Thread.CurrentThread;
            try
            {
                Execute(_ => action(), null);
                var deadline = DateTime.UtcNow + timeout;
                while (true)
                {
                    while (queue.TryTake(out var work))
                        Execute(work.callback, work.state);
                    if (Volatile.Read(ref pending) <= 0 || waiting())
                        return true;
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !queue.TryTake(out var next, left))
                        return false;
                    Execute(next.callback, next.state);
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }

        void Execute(SendOrPostCallback callback, object state)
        {
            try
            {
                callback(state);
            }
            catch (Exception e)
            {
                Crashed?.Invoke(e);
            }
        }
    }
}
