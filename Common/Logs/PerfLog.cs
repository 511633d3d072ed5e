/*
 * Times a named scope with a Stopwatch and writes start, interval and stop lines to the
 * performance logger through Log. Each write is queued with Task.Factory.StartNew so the caller
 * does not wait on NLog. Dispose logs the total, so the class fits a using block. Every method
 * acts only when _isDebug is true and a stopwatch exists.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace GALBEVIA.Common.Logs
{
    public class PerfLog : IDisposable
    {
        #region properties
        public string Name
        {
            get { return _scopeName; }
        }

        public string InstanceId
        {
            get { return _instanceId; }
            private set
            {
                _instanceId = value;
            }
        }
        #endregion

        #region fields
        private Stopwatch _watch;
        private String _scopeName;
        private String _instanceId;
        private bool _isDebug;

        #endregion

        #region consructors

        //only one constructor because there is no need for otheres to calculate whole unit of work(Service operation); only selected fields
        public PerfLog(String scopeName)
        {
            // _isDebug is set to false here, so as written no stopwatch is created and the methods
            // below skip their work.
            _isDebug = false;
            if (_isDebug)
            {
                // The instance id is the first 8 of the 32 hex digits of a new GUID, which sets
                // apart lines from scopes that share a name.
                _instanceId = Guid.NewGuid().ToString("N").Substring(0, 8);
                _scopeName = scopeName;
                _watch = new Stopwatch();
                _watch.Start();
                DateTime _startTime = DateTime.Now;
                Task.Factory.StartNew(() =>
                {
                    Log.Write(Log.LOG_PERF, $"{_instanceId} {_scopeName}, Measure STARTED: {_startTime} {_startTime.Millisecond}ms", Log.LogType.Measure);
                });
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Stop and Resume pause and continue the same stopwatch, so paused time is left out of the
        /// total.
        /// </summary>
        public void Stop()
        {
            if (_isDebug && _watch != null)
            {
                _watch.Stop();
            }
        }

        public void Resume()
        {
            if (_isDebug && _watch != null)
            {
                _watch.Start();
            }
        }

        public void StopAndLog()
        {
            if (_isDebug && _watch != null)
            {
                _watch.Stop();
                DateTime _stopTime = DateTime.Now;
                Task.Factory.StartNew(() =>
                {
                    // The elapsed value is read when the task runs, but the watch is already
                    // stopped, so the value is fixed. The line ends in "Elipsed: 42 ms".
                    Log.Write(_watch.ElapsedMilliseconds, $"{_instanceId} {_scopeName}, Measure STOPPED: {_stopTime} {_stopTime.Millisecond}ms, Elipsed", Log.LogType.Measure);
                });
            }
        }

        public void LogInterval(string stepName ="")
        {
            if (_isDebug && _watch != null)
            {
                DateTime _nowTime = DateTime.Now;
                Task.Factory.StartNew(() =>
                {
                    // The watch keeps running here, so the elapsed value read inside the task can
                    // be later than the _nowTime printed in the same line.
                    Log.Write(_watch.ElapsedMilliseconds, $"{_instanceId} {_scopeName}=> {stepName}, Measure INTERVAL: {_nowTime} {_nowTime.Millisecond}ms, Elipsed", Log.LogType.Measure);
                });
            }
        }

        /// <summary>
        /// Writes the same STOPPED line as StopAndLog, so calling both logs it twice.
        /// </summary>
        public void Dispose()
        {
            if (_isDebug && _watch != null)
            {
                _watch.Stop();
                DateTime _stopTime = DateTime.Now;
                Task.Factory.StartNew(() =>
                {
                    Log.Write(_watch.ElapsedMilliseconds, $"{_instanceId} {_scopeName}, Measure STOPPED: {_stopTime} {_stopTime.Millisecond}ms, Elipsed", Log.LogType.Measure);
                });
            }
        }
        #endregion
    }
}
