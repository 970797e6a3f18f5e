/*
 * Sends log entries over a WebSocket to the RemoteServer's /log endpoint on loopback. Level
 * methods enqueue entries. A long-running task started by Start connects when entries are waiting,
 * then sends them one by one as MessagePack bytes. ContinueTask restarts a loop that ends without
 * cancellation, and Stop cancels the loop and closes the socket.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using WebSocketSharp;

namespace meldaVan.Logging
{
    public class RemoteClient
    {
        readonly ConcurrentQueue<RemoteLogObject> buffer = new ConcurrentQueue<RemoteLogObject>();
        private string program = "";
        private WebSocket client;

        public void Start(string programName)
        {
            program = programName;
            StartTask();
        }
        public void Stop()
        {
            if (cts != null ) cts.Cancel();
            if (client != null) client.Close();
        }
        /// <summary>
        /// True only while a socket exists and reports itself alive.
        /// </summary>
        public bool IsConnected
        {
            get { return (client != null && client.IsAlive); }
        }
        
        public void Debug(string text) => buffer.Enqueue(new RemoteLogObject() {Type="debug", Message=text, Program = program});
        public void Info(string text) => buffer.Enqueue(new RemoteLogObject() {Type="info", Message=text, Program = program});
        public void Warning(string text) => buffer.Enqueue(new RemoteLogObject() {Type="warning", Message=text, Program = program});
        public void Error(string text) => buffer.Enqueue(new RemoteLogObject() {Type="error", Message=text, Program = program});

        Task runningTask;
        CancellationTokenSource cts;
        

        void StartTask()
        {
            if (cts != null) cts.Cancel();
            cts = new CancellationTokenSource();
            runningTask = new Task(ProcessTask, cts.Token, cts.Token, TaskCreationOptions.LongRunning);
            runningTask.ContinueWith(ContinueTask);
            runningTask.Start();
        }

        void Connect()
        {
            // A live socket is reused; otherwise a new one is created and connected, so a dropped
            // link is reopened when the next entry is waiting.
            if (client != null && client.IsAlive) return;
            client = new WebSocket($"ws://{RemoteServer.Host}:{RemoteServer.Port}/log");
            client.Connect();
        }
        void Send (RemoteLogObject data)
        {
            // With no live socket the entry is not sent, and because it has already been dequeued,
            // it is lost.
            if (client != null && client.IsAlive)
            {
                client.Send(data.ToMsgPack());
            }
        }

        void ProcessTask(object state)
        {
            // Each loop watches the token it was started with, so a later Start ends it.
            while (!((CancellationToken)state).IsCancellationRequested)
            {
                if (buffer.IsEmpty) { Thread.Sleep(100); continue;}
                
                // Connecting only once the queue is non-empty means an idle client opens no
                // connection.
                Connect();

                RemoteLogObject data;
                if (buffer.TryDequeue(out data))Send(data);
            }
        }
        void ContinueTask(Task task)
        {
            if (!((CancellationToken)task.AsyncState).IsCancellationRequested)
            {
                StartTask();
            }
        }
    }
}
