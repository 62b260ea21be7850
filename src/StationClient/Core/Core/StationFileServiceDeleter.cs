/*
 * Deletes files on a background task so callers of Delete never wait on the file system. Paths go
 * into a concurrent queue, and the task drains it, skipping paths that are null or no longer exist
 * and ignoring delete errors. It then sleeps until the next Delete or for five seconds, whichever
 * comes first. The loop ends after the application's exit event sets the flag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evvetia.Common.Entitis;

namespace StationClient.Core.Core
{
    /// <summary>
    /// Основной класс который удаляет отправляемые пакеты
    /// </summary>
    internal class StationFileServiceDeleter
    {
        private Task _worker;

        /// <summary>
        /// Auto-reset: a Set made while the worker is still draining stays signalled, so the next
        /// wait returns at once and the new path is picked up.
        /// </summary>
        private AutoResetEvent _event = new AutoResetEvent(false);
        private bool _exit;

        private ConcurrentQueue<string> Files = new ConcurrentQueue<string>();

        /// <summary>
        /// Создаёт экземпляр <see cref="StationFileServiceDeleter"/>
        /// </summary>
        public StationFileServiceDeleter(IApp app)
        {
            _worker = new Task(DeleteFile);
            _worker.Start();
            app.OnExit += app_OnExit;
        }

        private void app_OnExit()
        {
            _exit = true;
        }

        public void Delete(string path)
        {
            Files.Enqueue(path);
            _event.Set();
        }

        private void DeleteFile()
        {
            while (!_exit)
            {

                while (Files.TryDequeue(out var file))
                {
                    if (file != null && File.Exists(file))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                _event.WaitOne(TimeSpan.FromSeconds(5));
            }
        }
    }
}
