using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Dradatix.Core.Loggable;
using Dradatix.Core.Services;

namespace Dradatix.Core.Client
{
    /// <summary>
    /// An asynchronous request sender that queues up requests to send asynchronously.
    /// </summary>
    public class QueueController : BaseController, IDisposable
    {
        private Thread thread;
        private Queue<StandardBusinessDocumentMessageType> queue = new Queue<StandardBusinessDocumentMessageType>();
        private object queueLock = new object();
        private AutoResetEvent requestQueuedEvent = new AutoResetEvent(false);

        public QueueController()
        {
            thread = new Thread(SendRequests);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Queues a lodge task, adding it to the request queue and flagging a subscriber
        /// </summary>
        /// <param name="sbdm"></param>
        public override void Lodge(StandardBusinessDocumentMessageType sbdm)
        {
            lock (queueLock)
            {
                queue.Enqueue(sbdm);
                // The event does not count signals, so several Lodge calls before the worker wakes
                // give one wake. Each pass drains the whole queue, so none of them is skipped.
                requestQueuedEvent.Set();
            }
        }

        private void SendRequests()
        {
            List<StandardBusinessDocumentMessageType> list = new List<StandardBusinessDocumentMessageType>();
            while (true)
            {
                //Wait until this controllers signal state is TRUE
                this.requestQueuedEvent.WaitOne(); // blocking wait
                if (m_disposed) break;

                //Copy current queue
                lock (queueLock)
                {
                    while (queue.Count > 0) list.Add(queue.Dequeue());
                }

                //Send lodge request for item 
                foreach (StandardBusinessDocumentMessageType sbd in list)
                {
                    // Sending happens outside the lock so Lodge is not held up by a slow send.
                    // Items go out in queue order.
                    SendLodgeRequest(sbd);
                }

                list.Clear();
            }
        }

        #region IDisposable Members

        public override void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is not run, so the thread is not aborted
            // twice.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IDisposable implementation

        // Flag: Has Dispose already been called?
        volatile bool m_disposed = false;

        // Protected implementation of Dispose pattern.
        private void Dispose(bool calledByUserCode)
        {
            if (!m_disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (calledByUserCode)
                {
                    // Dispose managed resources.
                }

                // The flag and the signal end the worker even while it is blocked on the event,
                // and Join waits until it has stopped. Anything still queued is not sent.
                m_disposed = true;
                requestQueuedEvent.Set();
                thread.Join();
            }
        }

        ~QueueController()
        {
            Dispose(false);
        }

        #endregion

    }



    
}
