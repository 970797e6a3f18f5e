using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace meldaVan.Common.Scheduling
{
        public class Scheduler
        {
            /// <summary>
            /// Keyed by the task, so one delegate can be scheduled again while pending. Holding
            /// each task here keeps it and its timer referenced until it fires.
            /// </summary>
            private readonly ConcurrentDictionary<ScheduledTask, Action> scheduledTasks = new ConcurrentDictionary<ScheduledTask, Action>();

            /// <summary>
            /// Runs the action once, on a thread-pool thread, after timeoutMs.
            /// </summary>
            public void Execute(Action action, int timeoutMs)
            {
                ScheduledTask scheduledTask = new ScheduledTask(action, timeoutMs);
                scheduledTask.TaskComplete += RemoveTask;
                // Add to collection
                scheduledTasks.TryAdd(scheduledTask, action);
                // Start running the timer.
                scheduledTask.Timer.Start();
            }

            /// <summary>
            /// Called after the action finishes, also when it throws.
            /// </summary>
            private void RemoveTask(object sender, EventArgs e)
            {
                ScheduledTask scheduledTask = (ScheduledTask)sender;
                // Unsubscribe
                scheduledTask.TaskComplete -= RemoveTask;
                // Remove the scheduled task from the collection
                scheduledTasks.TryRemove(scheduledTask, out Action removed);
            }
        }

        public class ScheduledTask
        {
            internal readonly Action Action;
            internal Timer Timer;
            internal EventHandler TaskComplete;
            public ScheduledTask(Action action, int timeoutMs)
            {
                this.Action = action;
                this.Timer = new Timer { Interval = timeoutMs };
                Timer.Elapsed += TimerElapsed;
            }
            /// <summary>
            /// Timers.Timer repeats by default. Stopping it and unhooking the handler first keeps
            /// the action to a single run.
            /// </summary>
            private void TimerElapsed(object sender, ElapsedEventArgs e)
            {
                this.Timer.Stop();
                this.Timer.Elapsed -= TimerElapsed;
                this.Timer.Dispose();
                this.Timer = null;
                try
                {
                    Action.Invoke();
                }
                finally
                {
                    // Requires a TaskComplete subscriber. Scheduler always adds one before
                    // starting the timer.
                    this.TaskComplete.Invoke(this, EventArgs.Empty);
                }
            }
        }
}
