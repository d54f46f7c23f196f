// Stand-in for Silverlight's System.Windows.Media.Animation Timeline, RepeatBehavior, KeyTime and related enums.
using System;
using System.Collections.ObjectModel;

namespace System.Windows.Media.Animation
{
    public enum FillBehavior
    {
        HoldEnd = 0,
        Stop = 1
    }

    public struct RepeatBehavior
    {
        private readonly double count;
        private readonly TimeSpan duration;
        private readonly int kind; // 0 count, 1 duration, 2 forever

        public RepeatBehavior(double count)
        {
            // No range check is made here, whereas Silverlight throws ArgumentOutOfRangeException
            // for a negative, infinite or NaN count.
            this.count = count;
            duration = TimeSpan.Zero;
            kind = 0;
        }

        public RepeatBehavior(TimeSpan duration)
        {
            count = 0;
            // A negative duration is accepted here, whereas Silverlight throws
            // ArgumentOutOfRangeException.
            this.duration = duration;
            kind = 1;
        }

        private RepeatBehavior(int kind)
        {
            count = 0;
            duration = TimeSpan.Zero;
            this.kind = kind;
        }

        public static RepeatBehavior Forever
        {
            get { return new RepeatBehavior(2); }
        }

        public bool HasDuration
        {
            get { return kind == 1; }
        }

        public double Count
        {
            get { return count; }
        }

        public TimeSpan Duration
        {
            get { return duration; }
        }

        internal bool IsForever
        {
            get { return kind == 2; }
        }
    }

    public struct KeyTime
    {
        private TimeSpan timeSpan;

        public TimeSpan TimeSpan
        {
            get { return timeSpan; }
        }

        public static KeyTime FromTimeSpan(TimeSpan timeSpan)
        {
            // There is no check for a negative time here, whereas Silverlight's FromTimeSpan
            // throws ArgumentOutOfRangeException.
            return new KeyTime { timeSpan = timeSpan };
        }
    }

    public abstract class Timeline : DependencyObject
    {
        protected Timeline()
        {
            BeginTime = TimeSpan.Zero;
            Duration = Duration.Automatic;
            RepeatBehavior = new RepeatBehavior(1);
            SpeedRatio = 1;
        }

        public bool AutoReverse { get; set; }
        public TimeSpan? BeginTime { get; set; }
        public Duration Duration { get; set; }
        public FillBehavior FillBehavior { get; set; }
        public RepeatBehavior RepeatBehavior { get; set; }
        public double SpeedRatio { get; set; }

        public event EventHandler Completed;

        internal void RaiseCompleted()
        {
            if (Completed != null)
                Completed(this, EventArgs.Empty);
        }

        // One forward pass when Duration is Automatic.
        internal abstract TimeSpan NaturalDuration { get; }

        internal virtual bool NaturalIsForever
        {
            get { return false; }
        }

        internal TimeSpan SimpleDuration
        {
            get { return Duration.HasTimeSpan ? Duration.TimeSpan : NaturalDuration; }
        }

        // End of this timeline relative to its parent's start; null = never ends.
        internal TimeSpan? ActiveEnd
        {
            get
            {
                if (BeginTime == null)
                    return TimeSpan.Zero;
                if (RepeatBehavior.IsForever || Duration.IsForever || (!Duration.HasTimeSpan && NaturalIsForever))
                    return null;
                TimeSpan iteration = TimeSpan.FromTicks(SimpleDuration.Ticks * (AutoReverse ? 2 : 1));
                TimeSpan total = RepeatBehavior.HasDuration ? RepeatBehavior.Duration : TimeSpan.FromTicks((long)(iteration.Ticks * RepeatBehavior.Count));
                return BeginTime.Value + TimeSpan.FromTicks((long)(total.Ticks / SpeedRatio));
            }
        }

        // Progress (0..1 along one forward pass) at time t since the parent's start; null before BeginTime.
        internal double? Progress(TimeSpan t)
        {
            if (BeginTime == null || t < BeginTime.Value)
                return null;
            double simple = SimpleDuration.TotalMilliseconds;
            if (simple <= 0)
                return 1;
            double local = (t - BeginTime.Value).TotalMilliseconds * SpeedRatio;
            double iteration = simple * (AutoReverse ? 2 : 1);
            TimeSpan? end = ActiveEnd;
            bool atEnd = false;
            if (end != null)
            {
                double total = (end.Value - BeginTime.Value).TotalMilliseconds * SpeedRatio;
                if (local >= total)
                {
                    local = total;
                    atEnd = true;
                }
            }
            double pos = local % iteration;
            if (atEnd && pos == 0 && local > 0)
                pos = iteration;
            return pos <= simple ? pos / simple : (iteration - pos) / simple;
        }
    }

    public sealed class TimelineCollection : Collection<Timeline>
    {
    }
}
