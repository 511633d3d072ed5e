/*
 * Text box that raises TextChangedComplete once typing pauses for a set delay, 100 ms by default.
 * Each text change starts or restarts a System.Timers timer. When the timer elapses, the handler
 * stops it and posts the event onto the control's thread with BeginInvoke. Delay and
 * TextChangedCompleteDelay both write the same timer interval.
 */
using System;
using System.ComponentModel;
using System.Timers;
using System.Windows.Forms;

namespace GALBEVIA.Common.Controls
{
    [Description("Kontrolka z wyzwalaczem czasowym umożliwiąjąca zmniejszenie obciążenia elementów poprzez dodanie opóźnienia podczas np filtrowania danych ")]
    public class MeldanoTimedTextBox : TextBox
    {
        private System.Timers.Timer timer;

        private int _delay;


        [Category("Delay")]
        [Description("Opóźnienie w milisekundach po jakim będzie wywołwane zdarzenie zakończenia zmiany tekstu (TextChangeComplete) , używana do inicjalizacji wewnętrznego Timer-a.")]
        [DefaultValue(typeof(int), "100")]
        public int Delay
        {
            get
            {
                return _delay;
            }
            set
            {
                // The timer's interval follows the value, so the completion event waits this long.
                this._delay = value;
                this.timer.Interval = value;
            }
        }

        public MeldanoTimedTextBox()
        {
            _delay = 100;
            timer = new System.Timers.Timer(_delay);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            AutoSize = false;
            Height = 23;
        }

        [Category("Delay")]
        [Description("Opóźnienie w milisekundach po jakim będzie wywołwane zdarzenie zakończenia zmiany tekstu (TextChangeComplete) , używana do zmiany Interwału wewnętrznego Timer-a")]
        public TimeSpan TextChangedCompleteDelay
        {
            get
            {
                // The timer interval is the real delay source; Delay sets it too.
                return TimeSpan.FromMilliseconds(timer.Interval);
            }
            set
            {
                this.timer.Interval = value.TotalMilliseconds;
            }
        }
        private void timer_Elapsed(object sender, ElapsedEventArgs args)
        {
            // Stopping makes the event fire once per pause, since the timer otherwise keeps its
            // default repeating mode.
            timer.Stop();
            // Elapsed runs on a thread-pool thread, so the event is posted to the UI thread;
            // BeginInvoke needs the control's handle to exist.
            this.BeginInvoke((MethodInvoker)OnTextChangedComplete);
        }

        [Category("Meldano")]
        [Description("Zdarzenie obsługujące zakończenie wpisywania tekstu")]
        public event EventHandler<EventArgs> TextChangedComplete;
        protected void OnTextChangedComplete()
        {
            var handler = this.TextChangedComplete;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        protected override void OnTextChanged(EventArgs args)
        {
            // Stop then Start resets the countdown, so rapid keystrokes push the event back until
            // input stays idle for the full interval; e.g. with 100 ms, keys at 0, 60 and 120 ms
            // fire it at about 220 ms.
            if (!timer.Enabled) timer.Start();
            else
            {
                timer.Stop();
                timer.Start();
            }
            base.OnTextChanged(args);
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && timer != null)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose
    }
}
