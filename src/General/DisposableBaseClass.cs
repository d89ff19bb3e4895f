/*
 * Abstract base for the dispose pattern. The public Dispose runs the derived Dispose(true) at most
 * once and then marks the object disposed; the finalizer calls Dispose(false). The derived method
 * returns a bool, and only true suppresses finalization, so after a false result the finalizer
 * still runs Dispose(false).
 */
namespace SELBERO.DeviceSelector.General
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public abstract class DisposableBaseClass : IDisposable
    {
        // Fields
        private bool m_Disposed = false;
        private bool m_Disposing = false;

        // Methods
        public DisposableBaseClass()
        {
        }

        /// <summary>
        /// Derived classes release their resources here; the return value decides whether the
        /// finalizer is suppressed.
        /// </summary>
        protected abstract bool Dispose(bool disposing);

        ~DisposableBaseClass()
        {
            // Runs only if finalization was not suppressed, and passes false so that derived code
            // can tell it is on the finalizer thread.
            this.Dispose(false);
        }

        /// <summary>
        /// Release resources
        /// </summary>
        public void Dispose()
        {
            if (!this.m_Disposed)
            {
                this.m_Disposing = true;
                if (this.Dispose(true))
                {
                    GC.SuppressFinalize(this);
                }
                this.m_Disposing = false;
                this.m_Disposed = true;
            }
        }

        // Properties
        /// <summary>
        /// Returns if object is disposed.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return this.m_Disposed;
            }
        }

        /// <summary>
        /// Returns if object is in process of disposing.
        /// </summary>
        /// <remarks>
        /// This will return true while in the Dispose method, it will return false afterwards.
        /// </remarks>
        public bool IsDisposing
        {
            get
            {
                return this.m_Disposing;
            }
        }
    }
}
