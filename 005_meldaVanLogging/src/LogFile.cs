/*
 * Writes log entries to logs/log.txt under StartupPath, off the caller's thread. Level methods
 * only enqueue an entry tagged with the name passed to Start. The background task that Start
 * launches dequeues one entry at a time and writes it. Stop cancels that task, and ContinueTask
 * restarts it if it ends without cancellation.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;



namespace meldaVan.Logging
{
    public class LogFile : ILoggerInstance
    {
        /// <summary>
        /// Calling threads enqueue and the single worker dequeues, so a concurrent queue is used.
        /// </summary>
        private readonly ConcurrentQueue<RemoteLogObject> buffer = new ConcurrentQueue<RemoteLogObject>();

        private const string LogFileFolder = "logs";

        private const string LogFileName = "log.txt";

        private string program = "";


        private Task runningTask;
        private CancellationTokenSource cts;
        
        public void Start(string programName)
        {
            program = programName;
            StartTask();
        }

        public void Stop() => cts.Cancel();

        public string StartupPath {get;set;}
        public void Debug(string text) => buffer.Enqueue(new RemoteLogObject() {Type="debug", Message=text, Program = program});
        public void Info(string text) => buffer.Enqueue(new RemoteLogObject() {Type="info", Message=text, Program = program});
        public void Warning(string text) => buffer.Enqueue(new RemoteLogObject() {Type="warning", Message=text, Program = program});
        public void Error(string text) => buffer.Enqueue(new RemoteLogObject() {Type="error", Message=text, Program = program});


        /// <summary>
        /// The path is built on every call, so a StartupPath change applies to the next entry. The
        /// folder is created on demand, the file is created on the first write, and later entries
        /// are appended.
        /// </summary>
        void Write(string type, string text)
        {
            string directory = Path.Combine(StartupPath , LogFileFolder);
            string file = Path.Combine(directory , LogFileName);
            if (!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }
            if (!System.IO.File.Exists(file))
            { 
                System.IO.File.WriteAllText(file, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} | {type,-7} :: {text}{Environment.NewLine}");
            }
            else System.IO.File.AppendAllText(file, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} | {type,-7} :: {text}{Environment.NewLine}");
        }

        void StartTask()
        {
            if (cts != null) cts.Cancel();
            cts = new CancellationTokenSource();
            // The token is passed both as the cancellation token and as the state, and
            // ContinueTask reads it back from AsyncState.
            runningTask = new Task(ProcessTask, cts.Token, cts.Token, TaskCreationOptions.LongRunning);
            runningTask.ContinueWith(ContinueTask);
            runningTask.Start();
        }
        void ProcessTask(object state)
        {
            // Each loop watches the token it was started with, so a later Start ends it.
            while (!((CancellationToken)state).IsCancellationRequested)
            {
                // Sleeping 100 ms while idle keeps the loop from spinning, so an entry queued
                // during a pause waits up to about that long.
                if (buffer.IsEmpty) { Thread.Sleep(100); continue;}
                RemoteLogObject data;
                if (buffer.TryDequeue(out data))
                {
                    // A failed write is retried up to twice more; after the third failure the
                    // entry is dropped silently.
                    try {Write(data.Type, data.Message);} 
                    catch 
                    {
                        try {Write(data.Type, data.Message);} 
                        catch 
                        {
                            try {Write(data.Type, data.Message);} 
                            catch {}
                        }
                    }
                }
            }
        }
        void ContinueTask(Task task)
        {
            // Runs on every completion, whether the loop returned, faulted or was cancelled, and
            // the stored token tells these cases apart.
            if (!((CancellationToken)task.AsyncState).IsCancellationRequested)
            {
                StartTask();
            }
        }
    }
}
