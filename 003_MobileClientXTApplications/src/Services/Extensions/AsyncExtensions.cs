/*
 * Stops awaiting a task once a token is cancelled: the registration completes a helper task,
 * WhenAny races both, and losing throws OperationCanceledException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MobileClientXT.Applications.Services.Extensions
{
    public static class AsyncExtensions
    {
        public static async Task<T> WithCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(s => ((TaskCompletionSource<bool>)s).TrySetResult(true), tcs))
                if (task != await Task.WhenAny(task, tcs.Task))
                    throw new OperationCanceledException(cancellationToken);

            return task.Result;
        }
    }
}
