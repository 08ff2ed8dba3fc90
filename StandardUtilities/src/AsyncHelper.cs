/*
 * Runs async delegates synchronously. Each one is started on the default thread-pool scheduler,
 * away from the caller's synchronization context, and the calling thread blocks until it finishes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace StandardUtilities
{
    public static class AsyncHelper
    {
        private static readonly TaskFactory _taskFactory = new TaskFactory(
            CancellationToken.None,
            TaskCreationOptions.None,
            TaskContinuationOptions.None,
            TaskScheduler.Default);

        /// <summary>
        /// Unwrap yields the inner task, and GetAwaiter().GetResult() rethrows its original
        /// exception rather than an AggregateException.
        /// </summary>
        public static TResult RunSync<TResult>(Func<Task<TResult>> func, CancellationToken cancellationToken = default) => _taskFactory.StartNew(func, cancellationToken).Unwrap().GetAwaiter().GetResult();
        public static void RunSync(Func<Task> func, CancellationToken cancellationToken = default) => _taskFactory.StartNew(func, cancellationToken).Unwrap().GetAwaiter().GetResult();
    }
}
