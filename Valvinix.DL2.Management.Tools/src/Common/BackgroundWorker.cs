/*
 * Runs a DoWork handler on a thread-pool thread through the delegate's BeginInvoke and, once the
 * handler returns, raises RunWorkerCompleted with any exception it threw and the message it left
 * through ReportCompletionMessage. While running, the work code calls ReportProgress to raise
 * ProgressChanged, which happens only while WorkerReportsProgress is true. It also polls
 * CancellationPending, which CancelAsync sets. ProgressChanged is raised on whichever thread calls
 * ReportProgress, and RunWorkerCompleted on the thread-pool thread that finishes the work. Both
 * events are passed to DelegateInvoker.ProcessDelegate, and the flags shared between threads are
 * read and written through properties under one lock.
 */
using System;
using System.ComponentModel;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Messaging;

namespace Valvinix.DL2.Management.Tools.Common
{
    public class BackgroundWorker : System.ComponentModel.Component
    {	
        /// <summary>
        /// Guards the flags that both the starting thread and the worker thread reach through the
        /// properties below.
        /// </summary>
        readonly object synchonizationObject = new object();
        bool cancelPending;
        bool reportsProgress;
        bool supportsCancellation;
        bool isRunning;
        /// <summary>
        /// Set by ReportCompletionMessage during the work and read when the completion args are
        /// built; RunWorkerAsync never clears it, so a later run that sets no message reports the
        /// previous one.
        /// </summary>
        String completionMessage; // term of the operation

        public event EventHandler<DoWorkEventArgs> DoWork;
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<RunWorkerCompletedEventArgs> RunWorkerCompleted;


        /// <summary>
        /// Callback for BeginInvoke: the AsyncResult yields the original delegate so EndInvoke can
        /// be called, and EndInvoke rethrows any exception DoWork threw, leaving returnValue null
        /// and error set.
        /// </summary>
        void ReportCompletion(IAsyncResult asyncResult)
        {
            AsyncResult result = (AsyncResult) asyncResult;
            EventHandler<DoWorkEventArgs> asyncDelegate = result.AsyncDelegate as EventHandler<DoWorkEventArgs>;
            // RunWorkerAsync passes the same DoWorkEventArgs as the state object, so the handler's
            // Result and Cancel are visible here.
            DoWorkEventArgs doWorkArgs = (DoWorkEventArgs) asyncResult.AsyncState;
            object returnValue = null;
            Exception error = null;
            try
            {
                asyncDelegate.EndInvoke(asyncResult);
                returnValue = doWorkArgs.Result;
            }
            catch (Exception ex)
            {
                Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
                error = ex;
            }

            // Cleared before the completed handlers run, so a handler may start the worker again.
            isRunning = false;

            // The cancel value comes from the handler's DoWorkEventArgs.Cancel, not from
            // cancelPending.
            RunWorkerCompletedEventArgs completedArgs = 
                new RunWorkerCompletedEventArgs(returnValue, error, doWorkArgs.Cancel, completionMessage);
            OnRunWorkerCompleted(completedArgs);
        }


        /// <summary>
        /// Exceptions from completed handlers are logged and dropped, since this runs on a
        /// thread-pool thread with no caller to catch them.
        /// </summary>
        protected virtual void OnRunWorkerCompleted(RunWorkerCompletedEventArgs completedArgs)
        {
            try
            {
                Valvinix.DL2.Tools.DelegateInvoker.ProcessDelegate(RunWorkerCompleted, this, completedArgs);
            }
            catch (Exception ex)
            {
                Valvinix.DL2.Tools.MemoryLogger.LogWriteException(ex);
            }
        }

        public void RunWorkerAsync()
        {
            RunWorkerAsync(null);
        }


        /// <summary>
        /// cancelPending is reset on every call, even when nothing starts; with no DoWork handler,
        /// or while a run is in progress, the call does nothing else.
        /// </summary>
        public void RunWorkerAsync(object argument)
        {
            cancelPending = false;	

            if (DoWork != null && !isRunning)
            {
                isRunning = true;
                DoWorkEventArgs doWorkArgs = new DoWorkEventArgs(argument);
                AsyncCallback callback = new AsyncCallback(ReportCompletion);
                // doWorkArgs goes in both as the handler argument and as the state object that
                // ReportCompletion reads back.
                DoWork.BeginInvoke(this, doWorkArgs, callback, doWorkArgs);
            }
        }

        /// <summary>
        /// Uses level 0 and no attached object.
        /// </summary>
        public void ReportProgress(int percent, String message)
        {
            if (WorkerReportsProgress)
            {
                ProgressChangedEventArgs progressArgs = new ProgressChangedEventArgs(0, percent, message, null);
                OnProgressChanged(progressArgs);
            }
        }

        public void ReportProgress(int level, int percent, String message)
        {
            if (WorkerReportsProgress)
            {
                ProgressChangedEventArgs progressArgs = new ProgressChangedEventArgs(level, percent, message, null);
                OnProgressChanged(progressArgs);
            }       
        }

        public void ReportProgress(int level, int percent, String message, Object obj)
        {
            if (WorkerReportsProgress)
            {
                ProgressChangedEventArgs progressArgs = new ProgressChangedEventArgs(level, percent, message, obj);
                OnProgressChanged(progressArgs);
            }       
        }

        /// <summary>
        /// Public API the worker calls to provide an overall completion message for this operation.
        /// Example:
        ///     "The install succeeded."
        ///     "The uninstall failed due to a database error."
        ///     "The reload succeeded."
        /// i.e. In the overall described operation, was it a success or failure.
        /// 
        /// This message will be provided to the "Completion Delegate", together with the
        /// exception if the process failed.
        /// </summary>
        /// <param name="message"></param>
        public void ReportCompletionMessage(String message)
        {
            completionMessage = message;
        }


        /// <summary>
        /// Unlike OnRunWorkerCompleted, exceptions from progress handlers are not caught here and
        /// reach the ReportProgress caller, normally the DoWork code.
        /// </summary>
        protected virtual void OnProgressChanged(ProgressChangedEventArgs progressArgs)
        {
            Valvinix.DL2.Tools.DelegateInvoker.ProcessDelegate(ProgressChanged, this, progressArgs);
        }

        /// <summary>
        /// Only raises a flag; the DoWork code must poll CancellationPending and stop on its own,
        /// and WorkerSupportsCancellation is not consulted.
        /// </summary>
        public void CancelAsync()
        {
            lock(synchonizationObject)
            {
                cancelPending = true;
            }
        }

        public bool CancellationPending
        {
            get 
            { 
                lock(synchonizationObject)
                {
                    return cancelPending;
                }
            }
        }

        /// <summary>
        /// Stored and returned only; no code in this class reads it.
        /// </summary>
        public bool WorkerSupportsCancellation
        {
            get 
            {
                lock(synchonizationObject)
                {
                    return supportsCancellation;
                }
            }
            set 
            {
                lock(synchonizationObject)
                {
                    supportsCancellation = value;
                }
            }
        }

        public bool WorkerReportsProgress
        {
            get 
            {
                lock(synchonizationObject)
                {
                    return reportsProgress;
                }
            }
            set 
            {
                lock(synchonizationObject)
                {
                    reportsProgress = value;
                }
            }
        }

        public bool IsRunning
        {
            get { lock (synchonizationObject) { return isRunning; } }
        }



    }

    /// <summary>
    /// Holds the Cancel flag a DoWork handler sets to say it stopped early; ReportCompletion reads
    /// it after the work returns.
    /// </summary>
    public class CancleEventArgs : EventArgs
    {
        bool cancel;

        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }

    }

    public class DoWorkEventArgs : CancleEventArgs
    {
       
        /// <summary>
        /// Set by the DoWork handler; ReportCompletion reads it only when EndInvoke did not throw.
        /// </summary>
        object result;

        readonly object argument;

        public object Result
        {
            get { return result; }
            set { result = value; }
        }

        public object Argument
        {
            get { return argument; }
        }

        public DoWorkEventArgs(object arg)
        {
            argument = arg;
        }

    }

    /// <summary>
    /// Built by ReportProgress for each report; all members are settable, so a handler can change
    /// them.
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(int levelArg, int percentageArg, String messageArg, Object objArg)
        {
            level = levelArg;
            percentage = percentageArg;
            message = messageArg;
            obj = objArg;
        }

        int level; // distinguishes job from subjob

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        int percentage;

        public int Percentage
        {
            get { return percentage; }
            set { percentage = value; }
        }

        String message;

        public String Message
        {
            get { return message; }
            set { message = value; }
        }

        private Object obj;
        public Object Object
        {
            get { return obj; }
            set { obj = value; }
        }
    }

    public class AsyncCompletedEventArgs : EventArgs
    {

        /// <summary>
        /// Null when DoWork returned normally, otherwise the exception EndInvoke rethrew.
        /// </summary>
        readonly Exception error;

        public AsyncCompletedEventArgs(Exception errorArg, bool cancelArg)
        {
            error = errorArg;
        }

        public Exception Error
        {
            get { return error; }
        }
    }

    /// <summary>
    /// What the completed handlers receive: the error from the work and the message it left with
    /// ReportCompletionMessage.
    /// </summary>
    public class RunWorkerCompletedEventArgs : AsyncCompletedEventArgs
    {
        
        readonly String completionMessage; 

        public RunWorkerCompletedEventArgs(Object result, Exception error, bool cancel,
            String completionMessage) : base (error, cancel)
        {
           

            this.completionMessage = completionMessage;
        }

        public String CompletionMessage
        {
            get
            {
                return this.completionMessage;
            }
        }
    }





}
