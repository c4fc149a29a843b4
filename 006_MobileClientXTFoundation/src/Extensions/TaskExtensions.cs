using System;
using System.Threading;
using System.Threading.Tasks;

namespace MobileClientXT.Foundation.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Waits for the task, but gives up with an OperationCanceledException once the token is cancelled.
        /// </summary>
        public static async Task<T> WithWaitCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
        {
            var cancelled = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(() => cancelled.TrySetResult(true)))
            {
                if (task != await Task.WhenAny(task, cancelled.Task))
                    throw new OperationCanceledException(cancellationToken);
            }
            return await task;
        }
    }
}
