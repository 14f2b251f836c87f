/*
 * Runs parameterless delegates off the calling thread, either as a fire-and-forget task or through
 * the delegate Begin/End pattern. In the Begin/End path the delegate travels as the async state,
 * so the matching End method can recover it and finish the call.
 */
#pragma warning disable CA1416

namespace SolmeVik.FENVOTRO.Utils
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;

    public class AsyncUtils
    {   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunAsync(Delegates.VoidDelegate voidDelegate)
        {
            // The task is discarded, so the caller cannot await it and any exception stays on the
            // unobserved task.
            Task.Run(() => voidDelegate());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunAsync(Delegates.VoidDelegate voidDelegate, AsyncCallback asyncCallBack)
        {
            // Passing the delegate itself as the state object is what lets EndAsync read it back
            // from AsyncState and end the call.
            voidDelegate.BeginInvoke(asyncCallBack, voidDelegate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EndAsync(IAsyncResult result)
        {
            try
            {
                Delegates.VoidDelegate voidDelegate = result.AsyncState as Delegates.VoidDelegate;
                voidDelegate.EndInvoke(result);
            }
            catch
            {
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Delegates.VoidDelegate Wait(Delegates.VoidDelegate callback, int waitDuration)
        {
            Thread.Sleep(waitDuration);
            return callback;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EndWait(IAsyncResult result)
        {
            try
            {
                Delegates.VoidDelegate voidDelegate;

                // AsyncState must hold a CallBackDelegate. Ending it yields the VoidDelegate it
                // returned, such as the callback Wait hands back after sleeping, which then runs
                // on this thread.
                voidDelegate = (result.AsyncState as Delegates.CallBackDelegate).EndInvoke(result);

                voidDelegate.Invoke();
            }
            catch
            {
                throw;
            }
        }
    }
}
