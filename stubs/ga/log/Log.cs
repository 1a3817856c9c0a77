// Stand-in for the vendor framework's logger (ga.log): writes to the host's trace output.
using System;
using System.Diagnostics;

namespace ga.log
{
    public static class Log
    {
        public static void WriteException(Exception ex)
        {
            try
            {
                Trace.TraceError("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, ex);
            }
            catch
            {
                // Logging must not hide the exception that the caller rethrows.
            }
        }

        /// <summary>Times a block; the elapsed time is written when the scope is disposed.</summary>
        public static IDisposable PerforBegin(string title)
        {
            return new Timing(title);
        }

        private sealed class Timing : IDisposable
        {
            private readonly string title;
            private readonly Stopwatch watch = Stopwatch.StartNew();

            public Timing(string title)
            {
                this.title = title;
            }

            public void Dispose()
            {
                Trace.TraceInformation("{0}: {1} ms", title, watch.ElapsedMilliseconds);
            }
        }
    }
}
