/*
 * Counter that rises by one every IncreaseInSeconds until it reaches MaxValue, measured against
 * the injected clock. No timer runs. Instead, reading Value or SecondsUntilNextIncrease calls
 * UpdateValue, which adds every whole interval elapsed since the last increase and moves that date
 * forward by exactly those intervals, keeping the leftover time. The last increase date is stored
 * as ticks so it can be serialized as a basic type. Clock must be injected before Configure, Reset
 * or any read.
 */
using System;

namespace Evvoto.Framework
{
    public class TimedCounter : ITimedCounter
    {
        [Inject]
        public IGameClock Clock { get; set; }

        [SerializedBasicType]
        long LastIncreaseDateTicks { get; set; }
        [SerializedBasicType]
        public uint IncreaseInSeconds { get; set; }
        [SerializedBasicType]
        public uint MaxValue { get; set; }
        [SerializedBasicType]
        uint InnerValue { get; set; }

        public uint Value
        {
            get
            {
                UpdateValue();
                return InnerValue;
            }
            set
            {
                // RESET COUNTER WHEN IS FULL
                if (InnerValue.Equals(MaxValue) && value < MaxValue)
                {
                    // Example: with MaxValue 5 and the counter full at 5, setting 4 starts the
                    // wait from now, since no time accrues while full; below the maximum the
                    // running date is kept.
                    LastIncreaseDate = Clock.Now;
                }
                InnerValue = value;
            }
        }

        public void Configure(uint max, uint increaseInSeconds)
        {
            this.MaxValue = max;
            this.IncreaseInSeconds = increaseInSeconds;
            Reset();
        }

        void UpdateValue()
        {
            if (InnerValue < MaxValue)
            {
                // Example: interval 60, max 5, value 2 and 150 seconds elapsed give two passes, so
                // the value becomes 4 and the date moves 120 seconds, leaving 30 seconds toward
                // the next increase. An interval of 0 fills straight to MaxValue.
                double diffInSeconds = Clock.Now.Subtract(LastIncreaseDate).TotalSeconds;

                // ACTUALIZAR CON EL TIEMPO Y CALCULAR ULTIMA FECHA DE INCREMENTO
                while ((diffInSeconds >= IncreaseInSeconds) && (InnerValue < MaxValue))
                {
                    diffInSeconds -= IncreaseInSeconds; // RESTAR EL INTERVALO
                    LastIncreaseDate = LastIncreaseDate.AddSeconds(IncreaseInSeconds); // ACTUALIZAR LA ULTIMA FECHA
                    InnerValue++;
                }
                // QUITAR POSIBLES INDEBIDOS SOBRANTES.
                InnerValue = Math.Min(MaxValue, InnerValue);
            }
        }

        System.DateTime LastIncreaseDate
        {
            get
            {
                BFDebug.AssertNotNull(Clock);
                // When the stored ticks equal Int64.MinValue, the first read stamps the current
                // clock time and returns it.
                if (LastIncreaseDateTicks == Int64.MinValue)
                {
                    LastIncreaseDate = Clock.Now;
                }
                return new System.DateTime(LastIncreaseDateTicks);
            }
            set { LastIncreaseDateTicks = value.Ticks; }
        }

        public void Reset()
        {
            Value = 0;
            LastIncreaseDate = Clock.Now;
        }

        public uint SecondsUntilNextIncrease
        {
            get
            {
                UpdateValue();

                // Value runs UpdateValue again; when the counter is full nothing is pending, so 0
                // is returned.
                if (Value.Equals(MaxValue))
                {
                    return 0;
                }
                else
                {
                    double diffInSeconds = Clock.Now.Subtract(LastIncreaseDate).TotalSeconds;
                    BFDebug.Assert(diffInSeconds <= IncreaseInSeconds);
                    // The small offset pushes exact halves upward despite Math.Round's default
                    // round-to-even, so 28.5 seconds left becomes 29, not 28.
                    double secondsUntilNextIncrease = (IncreaseInSeconds - diffInSeconds) + 0.0001f;
                    return (uint)Math.Round(secondsUntilNextIncrease);
                }
            }
        }

        public TimedCounter()
        {
            // Clock cannot be set yet during construction; because InnerValue and MaxValue are
            // both 0, the setter skips its clock branch.
            Value = 0;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(TimedCounter))
            {
                return false;
            }

            TimedCounter otherCounter = (TimedCounter)obj;
        
            bool clocksAreEqual = Clock.Equals(otherCounter.Clock);
            bool theIncreaseInSecondsRateAreEqual = IncreaseInSeconds.Equals(otherCounter.IncreaseInSeconds);
            bool theMaxValueAreEqual = this.MaxValue.Equals(otherCounter.MaxValue);
            // Reading Value and SecondsUntilNextIncrease on both counters runs UpdateValue, so
            // comparing can advance either counter.
            bool theValueAreEqual = this.Value.Equals(otherCounter.Value);
            bool theLastIncreaseDateAreEqual = this.LastIncreaseDate.Equals(otherCounter.LastIncreaseDate);
            bool theSecondsUntilNextIncreaseAreEqual = SecondsUntilNextIncrease.Equals(otherCounter.SecondsUntilNextIncrease);

            return
                clocksAreEqual &&
                theIncreaseInSecondsRateAreEqual &&
                theMaxValueAreEqual &&
                theValueAreEqual &&
                theLastIncreaseDateAreEqual &&
                theSecondsUntilNextIncreaseAreEqual;
        }

        public override int GetHashCode()
        {
            // Combines the same members as Equals with XOR, and also refreshes the counter through
            // Value.
            return
                (Clock != null ? Clock.GetHashCode() : 0) ^
                IncreaseInSeconds.GetHashCode() ^
                MaxValue.GetHashCode() ^
                Value.GetHashCode() ^
                LastIncreaseDate.GetHashCode() ^
                SecondsUntilNextIncrease.GetHashCode();
        }
    }
}
