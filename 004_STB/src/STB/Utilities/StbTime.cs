using System;
using System.Linq;

namespace STB.Utilities
{
    /// <summary>
    /// Stores one repeating service as a departure and an arrival minute, both relative to the
    /// start of one repeat period; the constructors reduce both to the range 0 up to the period
    /// length.
    /// </summary>
    [Serializable]
    public class StbTime
    {
        private FsScaledTime.REPEAT_PERIOD _repeatPeriod;

        public FsScaledTime.REPEAT_PERIOD repeatPeriod
        {
            get { return _repeatPeriod; }
        }

        private ushort _departureTime;

        public ushort departureTime
        {
            get { return _departureTime; }
        }

        private ushort _arrivalTime;

        public ushort arrivalTime
        {
            get { return _arrivalTime; }
        }

        /// <summary>
        /// Times above one period are reduced by NormaliseTimes, so for a one-day period a
        /// departure of 1500 is stored as 60.
        /// </summary>
        public StbTime(FsScaledTime.REPEAT_PERIOD repeatPeriod, ushort departureTime, ushort arrivalTime)
        {
            _repeatPeriod = repeatPeriod;
            _departureTime = departureTime;
            _arrivalTime = arrivalTime;

            NormaliseTimes();
        }

        /// <summary>
        /// A negative time is lifted by one period length before the ushort cast, so -30 in a
        /// one-day period becomes 1410; a value more negative than one period stays negative and
        /// wraps to a large ushort when cast.
        /// </summary>
        public StbTime(FsScaledTime.REPEAT_PERIOD repeatPeriod, int departureTime, int arrivalTime)
        {
            if (departureTime < 0)
            {
                departureTime += FsScaledTime.PERIOD_LENGTH[(byte)repeatPeriod];
            }

            if (arrivalTime < 0)
            {
                arrivalTime += FsScaledTime.PERIOD_LENGTH[(byte)repeatPeriod];
            }

            _repeatPeriod = repeatPeriod;
            _departureTime = (ushort) departureTime;
            _arrivalTime = (ushort) arrivalTime;

            NormaliseTimes();
        }

        /// <summary>
        /// Both scaled times must share a repeat period, because only one period is stored for the
        /// pair; a mismatch throws ArgumentException.
        /// </summary>
        public StbTime(FsScaledTime departureTime, FsScaledTime arrivalTime)
        {
            if (departureTime.RepeatPeriod != arrivalTime.RepeatPeriod)
            {
                throw new ArgumentException(string.Format("Mismatch between arrival repeat period {0} and departure repeat period {1}", arrivalTime, departureTime));
            }

            _repeatPeriod = departureTime.RepeatPeriod;
            _departureTime = departureTime.ToStbScaleValue();
            _arrivalTime = arrivalTime.ToStbScaleValue();
            NormaliseTimes();
        }

        public override string ToString()
        {
            return String.Format("repeatPeriod:{0}, departureTime:{1}, arrivalTime:{2}", _repeatPeriod, _departureTime, _arrivalTime);
        }

        private void NormaliseTimes()
        {
            // keep both times inside a single repeat period, so that later expansion into
            // week minutes does not produce out-of-range values
            if (_departureTime >= FsScaledTime.PERIOD_LENGTH[(byte) _repeatPeriod])
            {
                _departureTime %= (ushort)FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod];
            }

            if (_arrivalTime >= FsScaledTime.PERIOD_LENGTH[(byte) _repeatPeriod])
            {
                _arrivalTime %= (ushort)FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod];
            }
        }

        /// <summary>
        /// Returns the arrival plus an offset, reduced into one period; a one-day arrival of 1400
        /// plus 60 gives 20. A negative result is returned unchanged, because only values at or
        /// above the period length are reduced.
        /// </summary>
        public int AddToArrival(int minutes)
        {
            int answer = _arrivalTime + minutes;

            if (answer >= FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod])
            {
                answer %= FsScaledTime.PERIOD_LENGTH[(byte) _repeatPeriod];
            }

            return answer;
        }

        // expand scaled times to many times for display
        public string[] ExpandDeparturesToZulu()
        {
            return ExpandToZulu(_departureTime);
        }

        public string[] ExpandArrivalsToZulu()
        {
            return ExpandToZulu(_arrivalTime);
        }

        /// <summary>
        /// Returns one display string for daily and weekly periods and one per repeat for shorter
        /// periods, so the array length follows PERIODS_PER_DAY for the period.
        /// </summary>
        private string[] ExpandToZulu(ushort scaleValue)
        {
            string[] times=new string[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];

            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    // regular daily, simple
                    times[0] = FsTime.ToDayDisplay(scaleValue);
                    break;

                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    // weekly repeat, simple
                    times[0] = FsTime.ToWeekDisplay(scaleValue);
                    break;

                default:
                    // must be a multiple of the day
                    for (int i = 0; i < FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod]; i++)
                    {
                        // Each repeat is offset by a whole period, so a 360-minute period with a
                        // stored time of 15 gives 15, 375, 735 and 1095.
                        int fpWeekMinutes = (i*FsScaledTime.PERIOD_LENGTH[(byte) _repeatPeriod]) + scaleValue;

                        times[i] = FsTime.ToDayDisplay(fpWeekMinutes);
                    }

                    break;
            }

            return times;
        }

        public int[] ExpandArrivalsToWeekMinutes()
        {
            return ExpandToWeekMinutes(_arrivalTime);
        }

        public int[] ExpandDeparturesToWeekMinutes()
        {
            return ExpandToWeekMinutes(_departureTime);
        }

        /// <summary>
        /// Daily and shorter periods are repeated across all seven days, while a weekly time
        /// already is a week minute and yields one entry.
        /// </summary>
        private int[] ExpandToWeekMinutes(ushort time)
        {
            int size;

            if (_repeatPeriod == FsScaledTime.REPEAT_PERIOD.ONE_WEEK)
            {
                size = 1;
            }
            else
            {
                // For a 360-minute period this gives 4 times 7, which is 28 slots.
                size = FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod]*FsTime.DAYS_PER_WEEK;
            }

            int[] answer= new int[size];

            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    for (int i = 0; i < FsTime.DAYS_PER_WEEK; i++)
                    {
                        // One day is 1440 minutes, so a daily 600 becomes 600, 2040, 4200 and so
                        // on up to 9240.
                        answer[i] = (i * FsTime.MINUTES_PER_DAY) + time;
                    }

                    break;

                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    answer[0] = time;
                    break;

                default:
                    for (int day = 0; day < FsTime.DAYS_PER_WEEK; day++)
                    {
                        int repeats = FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod];

                        for (int repeat = 0; repeat < repeats; repeat++)
                        {
                            // Slots are day-major: with four repeats, day 2 repeat 1 goes to index
                            // 9 with the value 2880 plus 360 plus the stored time.
                            answer[(day * repeats) + repeat] = (day * FsTime.MINUTES_PER_DAY) + (repeat * FsScaledTime.PERIOD_LENGTH[(byte) _repeatPeriod]) + time;
                        }
                    }

                    break;
            }

            return answer;
        }

        // expand scaled departures to local times for schedule generation
        public ALL_SCHEDULE_CLOCKS ExpandDepartureToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    // daily repeater is easy
                    return ExpandDayDeparturesToLocal(ref simTime, arrivalOffset);

                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    // so is weekly (generally)
                    return ExpandWeekDeparturesToLocal(ref simTime, arrivalOffset);
            }

            // all other repeaters divide the day into equal periods
            return ExpandHourDeparturesToLocal(ref simTime, arrivalOffset);
        }

        /// <summary>
        /// A weekly departure is only produced when it falls within the next 24 hours; otherwise
        /// both clocks are left as their default values and returned.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandWeekDeparturesToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] schedDepClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) FsScaledTime.REPEAT_PERIOD.ONE_WEEK]];
            SCHEDULE_CLOCK[] schedArrClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) FsScaledTime.REPEAT_PERIOD.ONE_WEEK]];

            ALL_SCHEDULE_CLOCKS ans = new ALL_SCHEDULE_CLOCKS(schedDepClock, schedArrClock);

            // first figure out the departure time
            // get abstime at beginning of zulu day
            uint absZuluDayStart = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;

            // find current plan time in minutes
            int zuluDayMinutes = simTime.zuluDaySeconds / FsTime.SECONDS_PER_MINUTE;
            int zuluPlanDay = FsTime.ConvertSimDayToPlanDay(simTime.zuluSimDay);
            int zuluCurrWeekMinutes = (zuluPlanDay * FsTime.MINUTES_PER_DAY) + zuluDayMinutes;

            // and next day
            int zuluNextDayStartMinutes = (zuluPlanDay * FsTime.MINUTES_PER_DAY) + FsTime.MINUTES_PER_DAY;
            // The window runs from now to the same minute tomorrow, not to the end of tomorrow.
            int zuluNextDayEndMinutes = zuluCurrWeekMinutes + FsTime.MINUTES_PER_DAY;

            uint schedDepTime;

            // two cases as currenttime within departuretime to enddeparturetime or reverse
            if ((_departureTime >= zuluCurrWeekMinutes) &&
                (_departureTime < zuluNextDayStartMinutes))
            {
                int zuluSchedDayMinutes = _departureTime % FsTime.MINUTES_PER_DAY;
                schedDepTime = absZuluDayStart + (uint)(zuluSchedDayMinutes * FsTime.SECONDS_PER_MINUTE);

                schedDepClock[0] = new SCHEDULE_CLOCK(schedDepTime, simTime.zuluSimDay, zuluSchedDayMinutes, ref simTime);
            }
            else
            {
                // 10080 is the number of minutes in a week; on the last plan day the next day
                // begins at week minute 0, so both bounds are moved back by one week.
                if (zuluNextDayStartMinutes == FsTime.MINUTES_PER_WEEK)
                {
                    // cover the case where we are on the last day of the plan week, need to have a zuluNextDayStartMinutes of
                    // zero, but kept the end at 1440 to avoid the wraparound...
                    zuluNextDayStartMinutes = 0;
                    zuluNextDayEndMinutes -= FsTime.MINUTES_PER_WEEK;
                }

                if ((_departureTime >= zuluNextDayStartMinutes) &&
                    (_departureTime < zuluNextDayEndMinutes))
                {
                    // next day, increment day and add day secs
                    absZuluDayStart += FsTime.SECONDS_PER_DAY;
                    int zuluNextSimDay = FsTime.IncrementDay(simTime.zuluSimDay);

                    int zuluSchedDayMinutes = _departureTime % FsTime.MINUTES_PER_DAY;
                    schedDepTime = absZuluDayStart + (uint)(zuluSchedDayMinutes * FsTime.SECONDS_PER_MINUTE);

                    schedDepClock[0] = new SCHEDULE_CLOCK(schedDepTime, zuluNextSimDay, zuluSchedDayMinutes, ref simTime);
                }
                else
                {
                    // currenttime is before departuretime, so no time within this week.
                    return ans;
                }
            }

            // we're going to get at least once, so calculate arrivals
            uint deltaMinutes;

            if (_arrivalTime > _departureTime)
            {
                deltaMinutes = (uint)(_arrivalTime - _departureTime);
            }
            else
            {
                // An arrival at or before the departure belongs to the following week, so the gap
                // runs through the end of the week: departure 10000 and arrival 100 give 180
                // minutes.
                deltaMinutes = (uint)((FsTime.MINUTES_PER_WEEK - _departureTime) + _arrivalTime);
            }

            deltaMinutes += (uint)arrivalOffset;

            uint schedArrTime = schedDepTime + (uint)(deltaMinutes * FsTime.SECONDS_PER_MINUTE);

            // arrival time, shifted by the offset as the absolute time is
            int arrivalTime = AddToArrival(arrivalOffset);
            int zuluArrivalDay = FsTime.ConvertPlanDayToSimDay(arrivalTime / FsTime.MINUTES_PER_DAY);
            int zuluSchedArrMinutes = arrivalTime % FsTime.MINUTES_PER_DAY;

            schedArrClock[0] = new SCHEDULE_CLOCK(schedArrTime, zuluArrivalDay, zuluSchedArrMinutes, ref simTime);

            return ans;
        }

        /// <summary>
        /// A daily departure earlier than the current minute is moved to tomorrow; a departure at
        /// the current minute stays today.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandDayDeparturesToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] schedDepClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) FsScaledTime.REPEAT_PERIOD.ONE_DAY]];
            SCHEDULE_CLOCK[] schedArrClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) FsScaledTime.REPEAT_PERIOD.ONE_DAY]];

            ALL_SCHEDULE_CLOCKS ans = new ALL_SCHEDULE_CLOCKS(schedDepClock, schedArrClock);

            int zuluSchedItemDay;
            uint absZuluDayStart;

            // determine current time in zulu minutes
            int zuluDayMinutes = simTime.zuluDaySeconds / FsTime.SECONDS_PER_MINUTE;

            // a departure that has already gone today belongs to tomorrow
            if (_departureTime < zuluDayMinutes)
            {
                // tomorrow
                zuluSchedItemDay = FsTime.IncrementDay(simTime.zuluSimDay);
                absZuluDayStart = simTime.absoluteTime - (uint)simTime.zuluDaySeconds + FsTime.SECONDS_PER_DAY;
            }
            else
            {
                // today
                zuluSchedItemDay = simTime.zuluSimDay;
                absZuluDayStart = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;
            }

            // create departure
            uint zuluDepTime = absZuluDayStart + (uint)(_departureTime * FsTime.SECONDS_PER_MINUTE);

            schedDepClock[0] = new SCHEDULE_CLOCK(zuluDepTime, zuluSchedItemDay, _departureTime, ref simTime);

            // the arrival carries the offset and moves to the following day when it wraps midnight
            int arrivalMinutes = AddToArrival(arrivalOffset);

            // An arrival minute below the departure minute means it crosses midnight, so its day
            // and absolute start move forward by one day.
            if (arrivalMinutes < _departureTime)
            {
                zuluSchedItemDay = FsTime.IncrementDay(zuluSchedItemDay);
                absZuluDayStart += FsTime.SECONDS_PER_DAY;
            }

            // create arrival
            uint zuluArrTime = absZuluDayStart + (uint)(arrivalMinutes * FsTime.SECONDS_PER_MINUTE);

            schedArrClock[0] = new SCHEDULE_CLOCK(zuluArrTime, zuluSchedItemDay, arrivalMinutes, ref simTime);

            return ans;
        }

        /// <summary>
        /// Produces one departure and arrival pair per period of the day; each departure that is
        /// not later than the current minute is placed on the following day.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandHourDeparturesToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] schedDepClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod]];
            SCHEDULE_CLOCK[] schedArrClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod]];

            ALL_SCHEDULE_CLOCKS ans = new ALL_SCHEDULE_CLOCKS(schedDepClock, schedArrClock);

            // we only want a single day's worth, starting today 
            // get absolute time at start of zulu day
            uint absZuluDayStart = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;

            for (uint i = 0; i < FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod]; i++)
            {
                // determine current time in zulu minutes
                int zuluDayMinutes = simTime.zuluDaySeconds / FsTime.SECONDS_PER_MINUTE;

                // calculate base day: a daily the day, a 12 hourly its the half day
                uint periodStart = i * FsScaledTime.PERIOD_LENGTH[(byte) _repeatPeriod];

                // add offset
                uint deltaMinutes = periodStart + _departureTime;

                int zuluSchedItemDayMinutes, zuluSchedItemDay;

                uint zuluDepTime;

                // compare the departure time with the current time to see whether it belongs 'today'
                if (deltaMinutes > zuluDayMinutes)
                {
                    // today
                    zuluSchedItemDayMinutes = (int)deltaMinutes;
                    zuluSchedItemDay = simTime.zuluSimDay;
                    zuluDepTime = absZuluDayStart + (uint)(deltaMinutes * FsTime.SECONDS_PER_MINUTE);
                }
                else
                {
                    // tomorrow
                    zuluSchedItemDayMinutes = (int)deltaMinutes;
                    zuluSchedItemDay = FsTime.IncrementDay(simTime.zuluSimDay);
                    zuluDepTime = absZuluDayStart + (uint)(FsTime.SECONDS_PER_DAY) + (uint)(deltaMinutes * FsTime.SECONDS_PER_MINUTE);
                }

                // create a new departure clock for today
                schedDepClock[i] = new SCHEDULE_CLOCK(zuluDepTime, zuluSchedItemDay, zuluSchedItemDayMinutes, ref simTime);

                // now work out the arrival
                uint schedArrTime;

                // there are two cases,
                if (_arrivalTime < _departureTime)
                {
                    // the arrival wraps into the next period
                    schedArrTime = periodStart + FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] + (uint)_arrivalTime;
                }
                else
                {
                    // same period
                    schedArrTime = periodStart + (uint)_arrivalTime;
                }
                schedArrTime += (uint)arrivalOffset;

                int zuluSchedArrDay;
                int zuluSchedArrDayMinutes;

                // wrap check
                if (schedArrTime > FsTime.MINUTES_PER_DAY)
                {
                    zuluSchedArrDay = FsTime.IncrementDay(zuluSchedItemDay);

                    // remember schedArrTime is still in absolute zulu minutes
                    zuluSchedArrDayMinutes = (int)(schedArrTime - FsTime.MINUTES_PER_DAY);
                }
                else
                {
                    zuluSchedArrDay = zuluSchedItemDay;
                    zuluSchedArrDayMinutes = (int)schedArrTime;
                }

                // now compensate for the arrival offset 
                int arrivalDelta;

                if (_arrivalTime > _departureTime)
                {
                    arrivalDelta = _arrivalTime - _departureTime + arrivalOffset;
                }
                else
                // result is the departure is before the arrival minute in the day, such as a noon departure, midnight arrival
                // in daily cadence; half-daily cadence has a minimum of 12, not 0; 
                {
                    // For a 360-minute period with departure 300 and arrival 30, the travel time
                    // is 360 minus 300 plus 30, which is 90 minutes plus the offset.
                    arrivalDelta = FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] - _departureTime + _arrivalTime + arrivalOffset;
                }

                // we calc the arrival in general, but tweak the absolute time by suitably adjusting the arrival
                uint schedArrivalAbs = zuluDepTime + (uint)(arrivalDelta * FsTime.SECONDS_PER_MINUTE);

                // create an arrival to go with this departure
                schedArrClock[i] = new SCHEDULE_CLOCK(schedArrivalAbs, zuluSchedArrDay, zuluSchedArrDayMinutes, ref simTime);
            }
            return ans;
        }

        // expand scaled times to local times for schedule generation
        public ALL_SCHEDULE_CLOCKS ExpandArrivalToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    // daily repeater is easy
                    return ExpandDayArrivalsToLocal(ref simTime, arrivalOffset);

                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    // so is weekly (generally)
                    return ExpandWeekArrivalsToLocal(ref simTime, arrivalOffset);
            }

            // all other repeaters divide the day into equal periods
            return ExpandHourArrivalsToLocal(ref simTime, arrivalOffset);
        }

        /// <summary>
        /// Places the offset arrival first, today or tomorrow, and then puts the departure on the
        /// day before when its minute is later than the arrival minute.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandDayArrivalsToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] schedDepClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod]];
            SCHEDULE_CLOCK[] schedArrClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod]];

            ALL_SCHEDULE_CLOCKS ans = new ALL_SCHEDULE_CLOCKS(schedDepClock, schedArrClock);
            //Tie the offset to the event that happens first ie the snack.
            int deltaMinutes = AddToArrival(arrivalOffset);

            int zuluSchedItemDay;
            uint absZuluDayStart;

            // determine current time in zulu minutes
            int zuluDayMinutes = simTime.zuluDaySeconds / FsTime.SECONDS_PER_MINUTE;

            // compare the arrival time with the current time to see whether it belongs 'today'
            if (deltaMinutes < zuluDayMinutes)
            {
                // tomorrow
                zuluSchedItemDay = FsTime.IncrementDay(simTime.zuluSimDay);
                absZuluDayStart = simTime.absoluteTime - (uint)simTime.zuluDaySeconds + FsTime.SECONDS_PER_DAY;
            }
            else
            {
                // today
                zuluSchedItemDay = simTime.zuluSimDay;
                absZuluDayStart = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;
            }

            // create arrival
            uint zuluDepTime = absZuluDayStart + (uint)(deltaMinutes * FsTime.SECONDS_PER_MINUTE);

            schedArrClock[0] = new SCHEDULE_CLOCK(zuluDepTime, zuluSchedItemDay, deltaMinutes, ref simTime);

            // compare the departure time with the arrival to see whether it belongs to the day before
            if (_departureTime > deltaMinutes)
            {
                // yesterday
                zuluSchedItemDay = FsTime.DecrementDay(zuluSchedItemDay);
                absZuluDayStart -= FsTime.SECONDS_PER_DAY;
            }

            deltaMinutes = _departureTime;

            // create a new departure clock
            zuluDepTime = absZuluDayStart + (uint)(deltaMinutes * FsTime.SECONDS_PER_MINUTE);

            schedDepClock[0] = new SCHEDULE_CLOCK(zuluDepTime, zuluSchedItemDay, (int)deltaMinutes, ref simTime);

            return ans;
        }

        /// <summary>
        /// Mirrors the weekly departure case, with the window test made on the offset arrival; when
        /// it falls outside the next 24 hours, default clocks are returned.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandWeekArrivalsToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] schedDepClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) FsScaledTime.REPEAT_PERIOD.ONE_WEEK]];
            SCHEDULE_CLOCK[] schedArrClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) FsScaledTime.REPEAT_PERIOD.ONE_WEEK]];

            ALL_SCHEDULE_CLOCKS ans = new ALL_SCHEDULE_CLOCKS(schedDepClock, schedArrClock);

            // first figure out the arrival time
            // get abstime at beginning of zulu day
            uint absZuluDayStart = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;

            // find current plan time in minutes
            int zuluDayMinutes = simTime.zuluDaySeconds / FsTime.SECONDS_PER_MINUTE;
            int zuluPlanDay = FsTime.ConvertSimDayToPlanDay(simTime.zuluSimDay);
            int zuluCurrWeekMinutes = (zuluPlanDay * FsTime.MINUTES_PER_DAY) + zuluDayMinutes;

            // and next day
            int zuluNextDayStartMinutes = (zuluPlanDay * FsTime.MINUTES_PER_DAY) + FsTime.MINUTES_PER_DAY;
            int zuluNextDayEndMinutes = zuluCurrWeekMinutes + FsTime.MINUTES_PER_DAY;

            //Take the multiplier of the arrivalOffset from the first event, lcm's will fail
            int arrivalTime = AddToArrival(arrivalOffset);

            uint schedArrTime;

            // two cases as currenttime within arrivaltime to endarrivaltime or reverse
            if ((arrivalTime >= zuluCurrWeekMinutes) &&
                (arrivalTime < zuluNextDayStartMinutes))
            {
                int zuluSchedItemDayMinutes = arrivalTime % FsTime.MINUTES_PER_DAY;
                schedArrTime = absZuluDayStart + (uint)(zuluSchedItemDayMinutes * FsTime.SECONDS_PER_MINUTE);

                schedArrClock[0] = new SCHEDULE_CLOCK(schedArrTime, simTime.zuluSimDay, zuluSchedItemDayMinutes, ref simTime);
            }
            else
            {
                if (zuluNextDayStartMinutes == FsTime.MINUTES_PER_WEEK)
                {
                    // cover the case where we are on the last day of the plan week, need to have a zuluNextDayStartMinutes of
                    // zero, but kept the end at 1440 to avoid the wraparound...
                    zuluNextDayStartMinutes = 0;
                    zuluNextDayEndMinutes -= FsTime.MINUTES_PER_WEEK;
                }

                if (arrivalTime >= zuluNextDayStartMinutes &&
                (arrivalTime < zuluNextDayEndMinutes))
                {
                    // next day, increment day and add day secs
                    absZuluDayStart += FsTime.SECONDS_PER_DAY;
                    int zuluNextSimDay = FsTime.IncrementDay(simTime.zuluSimDay);

                    int zuluSchedItemDayMinutes = arrivalTime % FsTime.MINUTES_PER_DAY;
                    schedArrTime = absZuluDayStart + (uint)(zuluSchedItemDayMinutes * FsTime.SECONDS_PER_MINUTE);

                    schedArrClock[0] = new SCHEDULE_CLOCK(schedArrTime, zuluNextSimDay, zuluSchedItemDayMinutes, ref simTime);
                }
                else
                {
                    // currenttime is before arrivaltime, so no time within this week.
                    return ans;
                }
            }

            // we're going to get at least once, so calculate departures
            uint deltaMinutes;

            if (_departureTime < arrivalTime)
            {
                deltaMinutes = (uint)(arrivalTime - _departureTime);
            }
            else
            {
                // A departure at or after the arrival belongs to the previous week: arrival 100
                // with departure 10000 gives 180 minutes back.
                deltaMinutes = (uint)(FsTime.MINUTES_PER_WEEK - _departureTime + arrivalTime);
            }

            uint schedDepTimeAbs = schedArrTime - (uint)(deltaMinutes * FsTime.SECONDS_PER_MINUTE);

            // departure time
            int zuluNextDepDay = FsTime.ConvertPlanDayToSimDay(_departureTime / FsTime.MINUTES_PER_DAY);
            int zuluSchedDepMinutes = _departureTime % FsTime.MINUTES_PER_DAY;

            schedDepClock[0] = new SCHEDULE_CLOCK(schedDepTimeAbs, zuluNextDepDay, zuluSchedDepMinutes,ref simTime);

            return ans;
        }

        /// <summary>
        /// Mirrors the per-period departure expansion, starting from the offset arrival and working
        /// back to the departure of the same trip.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandHourArrivalsToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] schedDepClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod]];
            SCHEDULE_CLOCK[] schedArrClock = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod]];

            ALL_SCHEDULE_CLOCKS ans = new ALL_SCHEDULE_CLOCKS(schedDepClock, schedArrClock);
            
            //Take the multiplier of the arrivalOffset from the first event, lcm's will fail
            int arrivalOffsetScale = AddToArrival(arrivalOffset);

            // we only want a single day's worth, starting today 
            // get absolute time at start of zulu day 
            uint absZuluDayStart = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;

            for (uint i = 0; i < FsScaledTime.PERIODS_PER_DAY[(byte) _repeatPeriod]; i++)
            {
                // determine current time in zulu minutes
                int zuluDayMinutes = simTime.zuluDaySeconds / FsTime.SECONDS_PER_MINUTE;

                // calculate base day: a daily the day, a 12 hourly its the half day
                uint periodStart = i * FsScaledTime.PERIOD_LENGTH[(byte) _repeatPeriod];

                // add offset
                uint deltaMinutes = periodStart + (uint)arrivalOffsetScale;

                int zuluSchedItemDayMinutes, zuluSchedItemDay;

                // compare the arrival time with the current time to see whether it belongs 'today'
                if (deltaMinutes > zuluDayMinutes)
                {
                    // today
                    zuluSchedItemDayMinutes = (int)deltaMinutes;
                    zuluSchedItemDay = simTime.zuluSimDay;
                }
                else
                {
                    // tomorrow
                    zuluSchedItemDayMinutes = (int)deltaMinutes;
                    zuluSchedItemDay = FsTime.IncrementDay(simTime.zuluSimDay);
                }

                // create a arrival for today
                uint zuluArrTime;
                if (deltaMinutes > zuluDayMinutes)
                {
                    // today
                    zuluArrTime = absZuluDayStart + (uint)deltaMinutes * FsTime.SECONDS_PER_MINUTE;
                }
                else
                {
                    // tomorrow
                    zuluArrTime = absZuluDayStart + (uint)(FsTime.SECONDS_PER_DAY) + (uint)deltaMinutes * FsTime.SECONDS_PER_MINUTE;
                }

                schedArrClock[i] = new SCHEDULE_CLOCK(zuluArrTime, zuluSchedItemDay, (int)deltaMinutes, ref simTime);

                // now work out the departure
                uint schedDepTime;

                // there are two cases,
                if (_departureTime > arrivalOffsetScale)
                {
                    // the departure lies in the previous period
                    schedDepTime = periodStart - FsScaledTime.PERIOD_LENGTH[(byte) _repeatPeriod] + (uint)_departureTime;
                }
                else
                {
                    // same period
                    schedDepTime = periodStart + (uint)_departureTime;
                }

                int zuluSchedDepDay, zuluSchedDepDayMinutes;

                // wrap check
                if (schedDepTime < 0)
                {
                    zuluSchedDepDay = FsTime.DecrementDay(zuluSchedItemDay);

                    // remember schedArrTime is still in absolute zulu minutes
                    zuluSchedDepDayMinutes = (int)(deltaMinutes - FsTime.MINUTES_PER_DAY);
                }
                else
                {
                    zuluSchedDepDay = zuluSchedItemDay;
                    zuluSchedDepDayMinutes = (int)schedDepTime;
                }

                // now compensate for the arrival offset 
                int depDelta;

                if (_departureTime<arrivalOffsetScale)
                {
                    depDelta = arrivalOffsetScale-_departureTime;
                }
                else
                // result is the arrival is before the departure minute in the day, such as a noon arrival, midnight departure
                // in daily cadence; half-daily cadence has a minimum of 12, not 0; 
                {
                    // With a 360-minute period, departure 300 and offset arrival 30, the departure
                    // lies 90 minutes before the arrival.
                    depDelta = FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] - _departureTime+arrivalOffsetScale;
                }

                // we calc the departure in general, but tweak the absolute time by suitably adjusting the arrival
                uint schedDepartureAbs = zuluArrTime - (uint)(depDelta * FsTime.SECONDS_PER_MINUTE);

                // create a departure to go with this arrival
                schedDepClock[i] = new SCHEDULE_CLOCK(schedDepartureAbs, zuluSchedDepDay, zuluSchedDepDayMinutes, ref simTime);
            }
            return ans;
        }

        // when we have a weird scale, we have to ask for scale as well
        public static ushort ToScale(FsScaledTime.REPEAT_PERIOD repeatPeriod, ushort fpWeekMinutes)
        {
            return (ushort)(fpWeekMinutes % FsScaledTime.PERIOD_LENGTH[(byte)repeatPeriod]);
        }
        
        // call these to get next appropriate FPWeekMinutes for departures and arrivals, given a day and seconds to start from
        // same day is included
        public FsTime.WEEK_CLOCK GetNextDeparture(ref FsTime.DAY_AND_SECONDS timeL, int simToday, short timeZoneOffset)
        {
            return NextEvent(ref timeL, true, simToday, timeZoneOffset, 0);
        }

        public FsTime.WEEK_CLOCK GetNextArrival(ref FsTime.DAY_AND_SECONDS timeL, int simToday, short timeZoneOffset, ushort arrivalOffset)
        {
            return NextEvent(ref timeL, false, simToday, timeZoneOffset, arrivalOffset);
        }

        /// <summary>
        /// Finds the start of the next period whose event time is later than now, adds the event's
        /// minute within the period, and converts back to local time. An event exactly at the
        /// current minute moves to the next period.
        /// </summary>
        private FsTime.WEEK_CLOCK NextEvent(ref FsTime.DAY_AND_SECONDS timeL, bool isDeparture, int simToday, short timeZoneOffset, ushort arrivalOffset)
        {
            ushort curTime;

            if (isDeparture)
            {
                curTime = _departureTime;
            }
            else
            {
                curTime = _arrivalTime;
            }

            // convert to Zulu week minutes
            FsTime.DAY_AND_SECONDS timeZ = FsTime.ConvertLocalToZulu(ref timeL, timeZoneOffset);

            // convert sim day into plan day
            int zuluPlanDay = FsTime.ConvertSimDayToPlanDay(timeZ.day);
            int zuluDayMinutes = timeZ.seconds / FsTime.SECONDS_PER_MINUTE;

            int zuluWeekMinutes = (zuluPlanDay*FsTime.MINUTES_PER_DAY) + zuluDayMinutes;
            // The cast to ushort is enough because week minutes stay below 10080.
            ushort zuluScaleNow = ToScale(_repeatPeriod, (ushort)zuluWeekMinutes);

            int scaledDelta;

            if (zuluScaleNow < curTime)
            {
                scaledDelta = zuluWeekMinutes - zuluScaleNow;
            }
            else
            {
                // When the event minute has already passed in this period, the next period start
                // is used.
                scaledDelta = zuluWeekMinutes + (FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] - zuluScaleNow); ;
            }

            // This keeps the period start inside one week; a value of exactly 10080 is not
            // reduced.
            if (scaledDelta < 0)
            {
                scaledDelta += FsTime.MINUTES_PER_WEEK;
            }
            else if (scaledDelta > FsTime.MINUTES_PER_WEEK)
            {
                scaledDelta -= FsTime.MINUTES_PER_WEEK;
            }

            // Subtracting the zone offset turns the zulu week minute back into local time; it can
            // end up outside 0 to 10079.
            int nextTime = scaledDelta + curTime - timeZoneOffset;

            if (!isDeparture)
            {
                nextTime += arrivalOffset;
            }

            return new FsTime.WEEK_CLOCK(nextTime, simToday);
        }

        public FsTime.WEEK_CLOCK GetPreviousDeparture(ref FsTime.DAY_AND_SECONDS timeL, int simToday, short timeZoneOffset)
        {
            return PrevEvent(ref timeL, true, simToday, timeZoneOffset, 0);
        }

        public FsTime.WEEK_CLOCK GetPreviousArrival(ref FsTime.DAY_AND_SECONDS timeL, int simToday, short timeZoneOffset, ushort arrivalOffset)
        {
            return PrevEvent(ref timeL, false, simToday, timeZoneOffset, arrivalOffset);
        }

        /// <summary>
        /// Mirrors NextEvent: it finds the period start one period after the latest past
        /// occurrence, then steps back one period length.
        /// </summary>
        private FsTime.WEEK_CLOCK PrevEvent(ref FsTime.DAY_AND_SECONDS timeL, bool isDeparture, int simToday, short timeZoneOffset, ushort arrivalOffset)
        {
            ushort curTime;

            if (isDeparture)
            {
                curTime = _departureTime;
            }
            else
            {
                curTime = _arrivalTime;
            }

            // convert to Zulu week minutes
            FsTime.DAY_AND_SECONDS timeZ = FsTime.ConvertLocalToZulu(ref timeL, timeZoneOffset);

            // convert sim day into plan day
            int zuluPlanDay = FsTime.ConvertSimDayToPlanDay(timeZ.day);
            int zuluDayMinutes = timeZ.seconds / FsTime.SECONDS_PER_MINUTE;

            int zuluWeekMinutes = (zuluPlanDay*FsTime.MINUTES_PER_DAY) + zuluDayMinutes;
            ushort zuluScaleNow = ToScale(_repeatPeriod, (ushort)zuluWeekMinutes);

            int scaledDelta;

            // An event exactly at the current minute is treated as past, so the current period's
            // occurrence is returned.
            if (curTime < zuluScaleNow)
            {
                scaledDelta = zuluWeekMinutes + FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] - zuluScaleNow;
            }
            else
            {
                scaledDelta = zuluWeekMinutes - zuluScaleNow;
            }
            // ensure it's positive and wrapped...

            if (scaledDelta < 0)
            {
                scaledDelta += FsTime.MINUTES_PER_WEEK;
            }
            else if (scaledDelta > FsTime.MINUTES_PER_WEEK)
            {
                scaledDelta -= FsTime.MINUTES_PER_WEEK;
            }

            // The result is in local time and can be negative, for example in the first period of
            // the week.
            int nextTime = scaledDelta - FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] + curTime - timeZoneOffset;

            if (!isDeparture)
            {
                nextTime += arrivalOffset;
            }

            return new FsTime.WEEK_CLOCK(nextTime, simToday);
        }


        // structures ===================================================================================================
        public struct SCHEDULE_CLOCK
        {
            private string _display;

            public string display
            {
                get{return _display;}
            }

            private byte _simDay;

            public byte simDay
            {
                get{return _simDay;}
            }

            private int _daySeconds;

            public int daySeconds
            {
                get{return _daySeconds;}
            }

            private uint _absoluteTime;
            
            public uint absoluteTime
            {
                get{return _absoluteTime;}
            }

            public SCHEDULE_CLOCK(string display, int simDay, int daySeconds, uint absoluteTime)
            {
                _display=display;
                _simDay=(byte)simDay;
                _absoluteTime=absoluteTime;
                _daySeconds = daySeconds;
            }

            /// <summary>
            /// Turns a zulu day and minute into a local day, minute and display; a time on the
            /// current local day displays as a time only, and any other day also shows the day.
            /// </summary>
            public SCHEDULE_CLOCK(uint schedAbsTime, int zuluSchedSimDay, int zuluSchedDayMinutes, ref FsTime.SIM_TIME simTime)
            {
                int localSchedDayMinutes = zuluSchedDayMinutes - simTime.timeZoneOffset;
                int localSchedSimDay;

                if (localSchedDayMinutes < 0)
                {
                    localSchedSimDay = FsTime.DecrementDay(zuluSchedSimDay);
                    // For example, -90 becomes 1350 on the previous day.
                    localSchedDayMinutes = (localSchedDayMinutes%FsTime.MINUTES_PER_DAY) + FsTime.MINUTES_PER_DAY;
                }
                else if (localSchedDayMinutes > FsTime.MINUTES_PER_DAY)
                {
                    localSchedSimDay = FsTime.IncrementDay(zuluSchedSimDay);
                    localSchedDayMinutes = localSchedDayMinutes%FsTime.MINUTES_PER_DAY;
                }
                else
                {
                    localSchedSimDay = zuluSchedSimDay;
                }

                _simDay=(byte)localSchedSimDay;
                _absoluteTime=schedAbsTime;
                // The field holds seconds, so the minutes are multiplied by 60.
                _daySeconds = localSchedDayMinutes * FsTime.SECONDS_PER_MINUTE;

                if (localSchedSimDay == simTime.localSimDay)
                {
                    _display = FsTime.ToDayDisplay(localSchedDayMinutes);
                }
                else
                {
                    _display = FsTime.ToDayDisplay(localSchedSimDay,localSchedDayMinutes);
                }
            }

            public override string ToString()
            {
                return string.Format("Display:{0}, WeekDay:{1}, absTime:{2}",_display,_simDay,_absoluteTime);
            }
        }

        /// <summary>
        /// Holds parallel arrays: entry i of the departures pairs with entry i of the arrivals.
        /// </summary>
        public struct ALL_SCHEDULE_CLOCKS
        {
            public SCHEDULE_CLOCK[] departureClocks;
            public SCHEDULE_CLOCK[] arrivalClocks;

            public ALL_SCHEDULE_CLOCKS(SCHEDULE_CLOCK[] departureClock, SCHEDULE_CLOCK[] arrivalClock)
            {
                departureClocks=departureClock;
                arrivalClocks=arrivalClock;
            }

            public override string ToString()
            {
                return string.Format("ALL_SCHEDULE_CLOCKS: Departures {0}, Arrivals {1}",departureClocks,arrivalClocks);
            }
        }
    }
}
