/*
 * Gives callers one shared one-slot SemaphoreSlim, created lazily through Instance and disposed
 * through the standard Dispose pattern.
 */
using System;
using System.Threading;

namespace Log
{
    internal class LogManager : IDisposable
    {
        private bool disposed;

        public enum LogMode
        {
            Level0 = 0,
            Level1 = 1,
            Level2 = 2,
            Level3 = 3,
            Level4 = 4,
            Level5 = 5
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so the semaphore is disposed only once.
            if (this.disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                if (this.semaphoreWriteLog != null)
                {
                    this.semaphoreWriteLog.Dispose();
                }
            }

            this.disposed = true;
        }

        /// <summary>
        /// With one slot, only one caller can hold it at a time until it is released.
        /// </summary>
        public SemaphoreSlim semaphoreWriteLog = new SemaphoreSlim(1, 1);

        private static LogManager instance;

        public static LogManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LogManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// The constructor is public, so instances besides the shared one can be created, each with
        /// its own semaphore.
        /// </summary>
        public LogManager()
        {
        }
    }
}
