namespace STB.SharedComponents
{
    /// <summary>
    /// Immutable structure defining departure and arrival time for an STB event
    /// </summary>
    [System.Serializable]
    public class StbTime
    {
        public FsScaledTime.REPEAT_PERIOD repeatPeriod { get { return _repeatPeriod; } }
        public ushort departureTime { get { return _departureTime; } }
        public ushort arrivalTime { get { return _arrivalTime; } }

        private FsScaledTime.REPEAT_PERIOD _repeatPeriod;
        private ushort _departureTime;
        private ushort _arrivalTime;

        /// <summary>
        /// Times are minutes into the repeat period; values past the period length are wrapped by
        /// NormaliseTimes.
        /// </summary>
        public StbTime(FsScaledTime.REPEAT_PERIOD repeatPeriod, ushort departureTime, ushort arrivalTime)
        {
            _repeatPeriod = repeatPeriod;
            _departureTime = departureTime;
            _arrivalTime = arrivalTime;
            NormaliseTimes();
        }

        /// <summary>
        /// Accepts signed minutes so callers can pass a time one period early; a negative value
        /// gains a single period only, so anything below minus one period stays negative and wraps
        /// when cast to ushort.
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
            _departureTime = (ushort)departureTime;
            _arrivalTime = (ushort)arrivalTime;
            NormaliseTimes();
        }

        /// <summary>
        /// Both times must share one repeat period, since a single period length is used to wrap
        /// and compare them.
        /// </summary>
        public StbTime(FsScaledTime departureTime, FsScaledTime arrivalTime)
        {
            if (departureTime.RepeatPeriod != arrivalTime.RepeatPeriod)
            {
                throw new System.ArgumentException(string.Format(
                    "Mismatch between arrival repeat period {0} and departure repeat period {1}",
                    arrivalTime, departureTime));
            }

            _repeatPeriod = departureTime.RepeatPeriod;
            _departureTime = departureTime.ToStbScaleValue();
            _arrivalTime = arrivalTime.ToStbScaleValue();

            NormaliseTimes();
        }

        public override string ToString()
        {
            return string.Format("repeatPeriod:{0}, departureTime:{1}, arrivalTime:{2}", _repeatPeriod, _departureTime, _arrivalTime);
        }

        /// <summary>
        /// Keeps both times inside 0 up to period length minus one. For example, with a period
        /// length of 60, a departure of 75 becomes 15.
        /// </summary>
        private void NormaliseTimes()
        {
            if (_departureTime >= FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod])
            {
                _departureTime %= FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod];
            }

            if (_arrivalTime >= FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod])
            {
                _arrivalTime %= FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod];
            }
        }

        /// <summary>
        /// Returns the arrival shifted by minutes and wrapped into the period. It does not change
        /// the stored arrival, and a negative result is not wrapped.
        /// </summary>
        public int AddToArrival(int minutes)
        {
            int retTime = _arrivalTime + minutes;
            if (retTime >= FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod])
            {
                retTime %= FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod];
            }

            return retTime;
        }

        public string[] ExpandDeparturesToZulu()
        {
            return ExpandToZulu(_departureTime);
        }

        public string[] ExpandArrivalsToZulu()
        {
            return ExpandToZulu(_arrivalTime);
        }

        /// <summary>
        /// Expand schedule to zulu time (times on STB panel)
        /// </summary>
        /// <returns></returns>
        private string[] ExpandToZulu(ushort scaleValue)
        {
            // Hour-style periods produce one display string for each repeat in a day; week and day
            // periods fill only index 0.
            string[] retTimes = new string[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];

            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    {
                        retTimes[0] = FsTime.ToWeekDisplay(scaleValue);
                        break;
                    }
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    {
                        retTimes[0] = FsTime.ToDayDisplay(scaleValue);
                        break;
                    }
                default:
                    {
                        for (int i = 0; i < FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]; i++)
                        {
                            // For example, with a period length of 60 and a time of 15, the
                            // entries read 00:15, 01:15, 02:15 and so on through the day.
                            int currentWeekStbMinutes = i * FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod];
                            int currentTime = currentWeekStbMinutes + scaleValue;
                            retTimes[i] = FsTime.ToDayDisplay(currentTime);
                        }
                        break;
                    }
            }

            return retTimes;
        }

        /// <summary>
        /// Return all arrival clocks expanded to week clocks, so all repeat periods will
        /// return seven entries
        /// </summary>
        /// <returns></returns>
        public int[] ExpandArrivalsToWeekMinutes()
        {
            return ExpandToWeekMinutes(_arrivalTime);
        }

        /// <summary>
        /// Return all departure clocks expanded to week clocks, so all repeat periods will
        /// return seven entries
        /// </summary>
        /// <returns></returns>
        public int[] ExpandDeparturesToWeekMinutes()
        {
            return ExpandToWeekMinutes(_departureTime);
        }

        /// <summary>
        /// Expand schedule against days of week, ignoring any repeat periods less than a day
        /// </summary>
        /// <returns></returns>
        private int[] ExpandToWeekMinutes(ushort time)
        {
            int retTimesLength;

            // A week schedule happens once per week; every other period repeats once per day, or
            // several times per day, across all seven days.
            if (_repeatPeriod == FsScaledTime.REPEAT_PERIOD.ONE_WEEK)
            {
                retTimesLength = 1;
            }
            else
            {
                retTimesLength = FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod] * Constants.TIMEConstants.DAYS_IN_WEEK;
            }

            int[] retTimes = new int[retTimesLength];

            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    {
                        retTimes[0] = time;
                        break;
                    }
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    {
                        for (int i = 0; i < Constants.TIMEConstants.DAYS_IN_WEEK; i++)
                        {
                            // One entry per day, each 1440 minutes (one day) after the last, so
                            // index 3 with a time of 600 gives 4920.
                            retTimes[i] = (i * 1440) + time;
                        }
                        break;
                    }
                default:
                    {
                        for (int i = 0; i < Constants.TIMEConstants.DAYS_IN_WEEK; i++)
                        {
                            for (int j = FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod], k = 0; k < j; k++)
                            {
                                // Each day holds PERIODS_PER_DAY entries, so the flat index is day
                                // times count plus the slot within the day.
                                retTimes[(i * j) + k] = (i * 1440) + k * FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] + time;
                            }
                        }
                        break;
                    }

            }

            return retTimes;
        }

        /// <summary>
        /// Expand departures to sim time
        /// Will be populated with the previous departure going forwards
        /// </summary>
        /// <returns></returns>
        public ALL_SCHEDULE_CLOCKS ExpandDepartureToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    {
                        ALL_SCHEDULE_CLOCKS clocks = ExpandWeekDeparturesToLocal(ref simTime, arrivalOffset);
                        return clocks;
                    }
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    {
                        ALL_SCHEDULE_CLOCKS clocks = ExpandDayDeparturesToLocal(ref simTime, arrivalOffset);
                        return clocks;
                    }
                default:
                    {
                        ALL_SCHEDULE_CLOCKS clocks = ExpandHourDeparturesToLocal(ref simTime, arrivalOffset);
                        return clocks;
                    }
            }
        }

        private ALL_SCHEDULE_CLOCKS ExpandHourDeparturesToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] departures = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];
            SCHEDULE_CLOCK[] arrivals = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];
            ALL_SCHEDULE_CLOCKS allClocks = new ALL_SCHEDULE_CLOCKS(departures, arrivals);

            // Absolute sim time at zulu midnight of the current sim day; every event below is
            // placed as an offset from it.
            uint zuluDayAbsTime = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;
            for (uint i = 0; i < FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]; i++)
            {
                int zuluDayMinutes = simTime.zuluDaySeconds / 60;
                uint repeatOffset = i * FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod];
                uint zuluDepartureMinutes = repeatOffset + _departureTime;
                int zuluSimDay;
                uint zuluSecondAbsoluteDepartureTime;
                // A departure still ahead of now today stays on today; one already passed is moved
                // to the same slot tomorrow, which adds 86400 seconds.
                if (zuluDepartureMinutes > zuluDayMinutes)
                {
                    zuluSimDay = simTime.zuluSimDay;
                    zuluSecondAbsoluteDepartureTime = zuluDayAbsTime + zuluDepartureMinutes * 60;
                }
                else
                {
                    zuluSimDay = FsTime.IncrementDay(simTime.zuluSimDay);
                    zuluSecondAbsoluteDepartureTime = zuluDayAbsTime + 86400 + zuluDepartureMinutes * 60;
                }

                departures[i] = new SCHEDULE_CLOCK(zuluSecondAbsoluteDepartureTime, zuluSimDay, (int)zuluDepartureMinutes, ref simTime);

                //  Get the arrival times for this departure
                uint zuluSecondArrivalMinutes;
                // An arrival earlier in the period than the departure belongs to the following
                // repeat, so one period length is added.
                if (_arrivalTime < _departureTime)
                {
                    zuluSecondArrivalMinutes = repeatOffset + FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] + _arrivalTime;
                }
                else
                {
                    zuluSecondArrivalMinutes = repeatOffset + _arrivalTime;
                }
                zuluSecondArrivalMinutes += (uint)arrivalOffset;


                int zuluArrivalSimDay;
                // Arrival minutes past a full day move the arrival onto the next sim day and are
                // brought back within the day.
                if (zuluSecondArrivalMinutes > Constants.TIMEConstants.MINUTES_PER_DAY)
                {
                    zuluArrivalSimDay = FsTime.IncrementDay(zuluSimDay);
                    zuluSecondArrivalMinutes -= Constants.TIMEConstants.MINUTES_PER_DAY;
                }
                else
                {
                    zuluArrivalSimDay = zuluSimDay;
                }

                int minutesBetweenDepartureAndArrival;
                if (_arrivalTime > _departureTime)
                {
                    minutesBetweenDepartureAndArrival = _arrivalTime - _departureTime + arrivalOffset;
                }
                else
                {
                    // Wrapped trip length. For example, with a period of 60, a departure of 50 and
                    // an arrival of 10, the trip is 60 - 50 + 10 = 20 minutes plus the offset.
                    minutesBetweenDepartureAndArrival = FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] - _departureTime + _arrivalTime + arrivalOffset;
                }

                // The absolute arrival is measured from the absolute departure, so it stays right
                // even when the arrival falls on the next day.
                uint absArrivalTime = zuluSecondAbsoluteDepartureTime + (uint)(minutesBetweenDepartureAndArrival * 60);
                arrivals[i] = new SCHEDULE_CLOCK(absArrivalTime, zuluArrivalSimDay, (int)zuluSecondArrivalMinutes, ref simTime);
            }
            return allClocks;
        }

        /// <summary>
        /// Day departures and arrivals are fairly easy to work with - the last departure/arrival
        /// will always be before the current zulu daySeconds.  We just need to work out if this
        /// event was on the current simToday or simToday-1
        /// </summary>
        /// <param name="simTime">Use the zuluDaySeconds and localDaySeconds</param>
        /// <returns></returns>
        private ALL_SCHEDULE_CLOCKS ExpandDayDeparturesToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] departures = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)FsScaledTime.REPEAT_PERIOD.ONE_DAY]];
            SCHEDULE_CLOCK[] arrivals = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)FsScaledTime.REPEAT_PERIOD.ONE_DAY]];
            ALL_SCHEDULE_CLOCKS allClocks = new ALL_SCHEDULE_CLOCKS(departures, arrivals);

            //  Work out the zulu sim day for this departure / arrival
            uint zuluDayAbsoluteTime;
            int zuluDepartureSimDay;
            int zuluDayMinutes = simTime.zuluDaySeconds / 60;
            // A departure already passed today is placed on the next sim day; every absolute time
            // below builds on this day start.
            if (_departureTime < zuluDayMinutes)
            {
                zuluDepartureSimDay = FsTime.IncrementDay(simTime.zuluSimDay);
                zuluDayAbsoluteTime = simTime.absoluteTime - (uint)simTime.zuluDaySeconds + FsTime.SECONDS_PER_DAY;
            }
            else
            {
                zuluDepartureSimDay = simTime.zuluSimDay;
                zuluDayAbsoluteTime = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;
            }

            uint zuluDepartureTimeAbsolute = (uint)(zuluDayAbsoluteTime + _departureTime * 60);
            departures[0] = new SCHEDULE_CLOCK(zuluDepartureTimeAbsolute, zuluDepartureSimDay, _departureTime, ref simTime);

            // The arrival includes the offset; if it ends up earlier in the day than the
            // departure, it lands on the day after the departure.
            int zuluArrivalTime = AddToArrival(arrivalOffset);
            if (zuluArrivalTime < _departureTime)
            {
                zuluDepartureSimDay = FsTime.IncrementDay(zuluDepartureSimDay);
                zuluDayAbsoluteTime += FsTime.SECONDS_PER_DAY;
            }

            uint zuluArrivalTimeAbsolute = (uint)(zuluDayAbsoluteTime + zuluArrivalTime * 60);
            arrivals[0] = new SCHEDULE_CLOCK(zuluArrivalTimeAbsolute, zuluDepartureSimDay, zuluArrivalTime, ref simTime);

            return allClocks;
        }

        /// <summary>
        /// Week departures are a little more complicated as we need to
        /// look at both the second offset and the repeat offset.  
        /// </summary>
        /// <returns></returns>
        private ALL_SCHEDULE_CLOCKS ExpandWeekDeparturesToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] departures = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)FsScaledTime.REPEAT_PERIOD.ONE_WEEK]];
            SCHEDULE_CLOCK[] arrivals = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)FsScaledTime.REPEAT_PERIOD.ONE_WEEK]];
            ALL_SCHEDULE_CLOCKS allClocks = new ALL_SCHEDULE_CLOCKS(departures, arrivals);


            // Despite its name, this is the absolute time at zulu midnight today. The week minutes
            // below count from the start of the plan week.
            uint zuluWeekAbsoluteTime = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;
            int zuluDayMinutes = simTime.zuluDaySeconds / 60;
            int zuluWeekDayToday = FsTime.ConvertSimDayToPlanDay(simTime.zuluSimDay);
            // Minutes into the plan week right now, counted from day 0 of the plan week.
            int zuluWeekMinutesLast = zuluWeekDayToday * 1440 + zuluDayMinutes;
            int zuluStartTime = zuluWeekDayToday * 1440;
            int zuluEndTime = zuluStartTime + 1440;
            int zuluMinutesNext = zuluWeekMinutesLast + 1440;

            uint zuluTotalSeconds;
            // A departure between now and the end of today is placed on today.
            if (_departureTime >= zuluWeekMinutesLast && _departureTime < zuluEndTime)
            {
                //  Departure occured today
                int minutesOfDayDeparture = _departureTime % Constants.TIMEConstants.MINUTES_PER_DAY;
                zuluTotalSeconds = zuluWeekAbsoluteTime + (uint)minutesOfDayDeparture * 60;
                departures[0] = new SCHEDULE_CLOCK(zuluTotalSeconds, simTime.zuluSimDay, minutesOfDayDeparture, ref simTime);
            }
            else
            {
                //  Wrap the end of the week back to the start of the week
                if (zuluEndTime == Constants.TIMEConstants.MINUTES_PER_WEEK)
                {
                    zuluEndTime = 0;
                    zuluMinutesNext -= Constants.TIMEConstants.MINUTES_PER_WEEK;
                }

                // Otherwise only a departure within the next 24 hours is placed, on tomorrow. Any
                // later departure leaves both arrays with default entries.
                if (_departureTime >= zuluEndTime && _departureTime < zuluMinutesNext)
                {
                    //  We have gone into the next day, but the buggy flight happened yesterday
                    zuluWeekAbsoluteTime += Constants.TIMEConstants.SECONDS_PER_DAY;
                    int zuluSimDay = FsTime.IncrementDay(simTime.zuluSimDay);
                    int minutesOfDayDeparture = _departureTime % Constants.TIMEConstants.MINUTES_PER_DAY;
                    zuluTotalSeconds = zuluWeekAbsoluteTime + (uint)minutesOfDayDeparture * 60;
                    departures[0] = new SCHEDULE_CLOCK(zuluTotalSeconds, zuluSimDay, minutesOfDayDeparture, ref simTime);
                }
                else
                {
                    return allClocks;
                }
            }

            //  Find out the difference between last arrival and departure
            int arrivalDifference;
            if (_arrivalTime > _departureTime)
            {
                arrivalDifference = _arrivalTime - _departureTime + arrivalOffset;
            }
            else
            {
                // An arrival at or before the departure in week minutes wraps through the end of
                // the week.
                arrivalDifference = Constants.TIMEConstants.MINUTES_PER_WEEK - _departureTime + _arrivalTime + arrivalOffset;
            }

            //  Add the time between departure and last arrival, and adjust for ESBA time
            uint lastArrivalTotalSeconds = zuluTotalSeconds + (uint)arrivalDifference * 60;
            // The arrival's sim day comes from the stored week minutes shifted by the offset, as
            // the absolute time is.
            int zuluArrivalTime = AddToArrival(arrivalOffset);
            int lastArrivalWeekDay = (ushort)(zuluArrivalTime / Constants.TIMEConstants.MINUTES_PER_DAY);
            int lastArrivalSimDay = FsTime.ConvertPlanDayToSimDay(lastArrivalWeekDay);
            int minutesOfDayArrival = zuluArrivalTime % Constants.TIMEConstants.MINUTES_PER_DAY;
            arrivals[0] = new SCHEDULE_CLOCK(lastArrivalTotalSeconds, lastArrivalSimDay, minutesOfDayArrival, ref simTime);

            return allClocks;
        }

        /// <summary>
        /// Works out when the next departures happen, and returns a list of times in zulu
        ///  
        /// </summary>
        /// <param name="simTime"></param>
        /// <returns></returns>
        public ALL_SCHEDULE_CLOCKS ExpandArrivalToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    {
                        ALL_SCHEDULE_CLOCKS clocks = ExpandWeekArrivalsToLocal(ref simTime, arrivalOffset);
                        return clocks;
                    }
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    {
                        ALL_SCHEDULE_CLOCKS clocks = ExpandDayArrivalsToLocal(ref simTime, arrivalOffset);
                        return clocks;
                    }
                default:
                    {
                        ALL_SCHEDULE_CLOCKS clocks = ExpandHourArrivalsToLocal(ref simTime, arrivalOffset);
                        return clocks;
                    }
            }
        }

        /// <summary>
        /// Day departures and arrivals are fairly easy to work with - the last departure/arrival
        /// will always be before the current zulu daySeconds.  We just need to work out if this
        /// event was on the current simToday or simToday-1
        /// </summary>
        /// <param name="simTime">Use the zuluDaySeconds and localDaySeconds</param>
        /// <returns></returns>
        private ALL_SCHEDULE_CLOCKS ExpandDayArrivalsToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] departures = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)FsScaledTime.REPEAT_PERIOD.ONE_DAY]];
            SCHEDULE_CLOCK[] arrivals = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)FsScaledTime.REPEAT_PERIOD.ONE_DAY]];
            ALL_SCHEDULE_CLOCKS allClocks = new ALL_SCHEDULE_CLOCKS(departures, arrivals);

            // For a daily arrival the stored arrival is shifted by the offset first, and the
            // departure is then worked back from that.
            int zuluArrivalTime = AddToArrival(arrivalOffset);
            int zuluArrivalSimDay;
            uint zuluDayAbsoluteTime;
            int zuluDayMinutes = simTime.zuluDaySeconds / 60;
            // An arrival already passed today is placed on the next sim day.
            if (zuluArrivalTime < zuluDayMinutes)
            {
                zuluArrivalSimDay = FsTime.IncrementDay(simTime.zuluSimDay);
                zuluDayAbsoluteTime = simTime.absoluteTime - (uint)simTime.zuluDaySeconds + FsTime.SECONDS_PER_DAY;
            }
            else
            {
                zuluArrivalSimDay = simTime.zuluSimDay;
                zuluDayAbsoluteTime = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;
            }

            uint zuluArrivalTimeAbsolute = (uint)(zuluDayAbsoluteTime + zuluArrivalTime * 60);
            arrivals[0] = new SCHEDULE_CLOCK(zuluArrivalTimeAbsolute, zuluArrivalSimDay, zuluArrivalTime, ref simTime);

            int zuluDepartureTime = _departureTime;
            // A departure later in the day than the arrival must belong to the day before the
            // arrival.
            if (zuluDepartureTime > zuluArrivalTime)
            {
                zuluArrivalSimDay = FsTime.DecrementDay(zuluArrivalSimDay);
                zuluDayAbsoluteTime -= FsTime.SECONDS_PER_DAY;
            }

            uint zuluDepartureTimeAbsolute = (uint)(zuluDayAbsoluteTime + zuluDepartureTime * 60);
            departures[0] = new SCHEDULE_CLOCK(zuluDepartureTimeAbsolute, zuluArrivalSimDay, (int)zuluDepartureTime, ref simTime);

            return allClocks;
        }

        /// <summary>
        /// Week arrivals are a little more complicated as we need to
        /// look at both the second offset and the repeat offset.  
        /// </summary>
        /// <returns></returns>
        private ALL_SCHEDULE_CLOCKS ExpandWeekArrivalsToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] departures = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)FsScaledTime.REPEAT_PERIOD.ONE_WEEK]];
            SCHEDULE_CLOCK[] arrivals = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)FsScaledTime.REPEAT_PERIOD.ONE_WEEK]];
            ALL_SCHEDULE_CLOCKS allClocks = new ALL_SCHEDULE_CLOCKS(departures, arrivals);

            uint zuluWeekAbsoluteTime = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;
            int zuluDayMinutes = simTime.zuluDaySeconds / 60;
            int zuluWeekDayToday = FsTime.ConvertSimDayToPlanDay(simTime.zuluSimDay);
            int zuluWeekMinutesLast = zuluWeekDayToday * 1440 + zuluDayMinutes;
            int zuluStartTime = zuluWeekDayToday * 1440;
            int zuluEndTime = zuluStartTime + 1440;
            int zuluMinutesNext = zuluWeekMinutesLast + 1440;

            // Week arrival logic mirrors the week departure logic, but it places the arrival first
            // and then works the departure back from it.
            int zuluArrivalTime = AddToArrival(arrivalOffset);
            uint zuluArrivalTimeTotalSeconds;
            if (zuluArrivalTime >= zuluWeekMinutesLast && zuluArrivalTime < zuluEndTime)
            {
                //  Arrival occured today
                int minutesOfDayArrival = zuluArrivalTime % Constants.TIMEConstants.MINUTES_PER_DAY;
                zuluArrivalTimeTotalSeconds = zuluWeekAbsoluteTime + (uint)minutesOfDayArrival * 60;
                arrivals[0] = new SCHEDULE_CLOCK(zuluArrivalTimeTotalSeconds, simTime.zuluSimDay, minutesOfDayArrival, ref simTime);
            }
            else
            {
                //  Wrap the end of the week back to the start of the week
                if (zuluEndTime == Constants.TIMEConstants.MINUTES_PER_WEEK)
                {
                    zuluEndTime = 0;
                    zuluMinutesNext -= Constants.TIMEConstants.MINUTES_PER_WEEK;
                }

                // Only an arrival within the next 24 hours is placed; beyond that both arrays keep
                // default entries.
                if (zuluArrivalTime >= zuluEndTime && zuluArrivalTime < zuluMinutesNext)
                {
                    //  We have gone into the next day, but the buggy flight happened yesterday
                    zuluWeekAbsoluteTime += Constants.TIMEConstants.SECONDS_PER_DAY;
                    int zuluSimDay = FsTime.IncrementDay(simTime.zuluSimDay);
                    int minutesOfDayArrival = zuluArrivalTime % Constants.TIMEConstants.MINUTES_PER_DAY;
                    zuluArrivalTimeTotalSeconds = zuluWeekAbsoluteTime + (uint)minutesOfDayArrival * 60;
                    arrivals[0] = new SCHEDULE_CLOCK(zuluArrivalTimeTotalSeconds, zuluSimDay, minutesOfDayArrival, ref simTime);
                }
                else
                {
                    return allClocks;
                }
            }

            //  Find out the difference between last arrival and departure
            int departureDifference;
            if (_departureTime < zuluArrivalTime)
            {
                departureDifference = zuluArrivalTime - _departureTime;
            }
            else
            {
                departureDifference = Constants.TIMEConstants.MINUTES_PER_WEEK - _departureTime + zuluArrivalTime;
            }

            //  Add the time between departure and last arrival, and adjust for ESBA time
            uint zuluDepartureTimeTotalSeconds = zuluArrivalTimeTotalSeconds - (uint)departureDifference * 60;
            int zuluDepartureWeekDay = (ushort)(_departureTime / Constants.TIMEConstants.MINUTES_PER_DAY);
            int zuluDepartureSimDay = FsTime.ConvertPlanDayToSimDay(zuluDepartureWeekDay);
            int minutesOfDayDeparture = _departureTime % Constants.TIMEConstants.MINUTES_PER_DAY;
            departures[0] = new SCHEDULE_CLOCK(zuluDepartureTimeTotalSeconds, zuluDepartureSimDay, minutesOfDayDeparture, ref simTime);

            return allClocks;
        }

        /// <summary>
        /// Expand arrivals to sim time
        /// Will be populated with the previous departure going forwards
        /// </summary>
        /// <returns></returns>
        private ALL_SCHEDULE_CLOCKS ExpandHourArrivalsToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] departures = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];
            SCHEDULE_CLOCK[] arrivals = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];
            ALL_SCHEDULE_CLOCKS allClocks = new ALL_SCHEDULE_CLOCKS(departures, arrivals);

            // Offset arrival within the period, repeated for each slot in the day below.
            int zuluArrivalWeekMinutes = AddToArrival(arrivalOffset);
            uint zuluDayAbsTime = simTime.absoluteTime - (uint)simTime.zuluDaySeconds;
            for (uint i = 0; i < FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]; i++)
            {
                int zuluDayMinutes = simTime.zuluDaySeconds / 60;
                uint repeatOffset = i * FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod];
                uint zuluArrivalMinutes = repeatOffset + (uint)zuluArrivalWeekMinutes;
                int zuluSimDay;
                uint zuluArrivalSecondOfDay;
                if (zuluArrivalMinutes > zuluDayMinutes)
                {
                    zuluSimDay = simTime.zuluSimDay;
                    zuluArrivalSecondOfDay = zuluDayAbsTime + zuluArrivalMinutes * 60;
                }
                else
                {
                    zuluSimDay = FsTime.IncrementDay(simTime.zuluSimDay);
                    zuluArrivalSecondOfDay = zuluDayAbsTime + 86400 + zuluArrivalMinutes * 60;
                }

                arrivals[i] = new SCHEDULE_CLOCK(zuluArrivalSecondOfDay, zuluSimDay, (int)zuluArrivalMinutes, ref simTime);

                //  Get the departure time for this arrival
                uint zuluDepartureTime;
                // A departure later in the period than the arrival belongs to the repeat before
                // it.
                if (_departureTime > zuluArrivalWeekMinutes)
                {
                    zuluDepartureTime = repeatOffset - FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] + _departureTime;
                }
                else
                {
                    zuluDepartureTime = repeatOffset + _departureTime;
                }

                int zuluDepartureSimDay;
                // The value is unsigned, so this comparison can never be true.
                if (zuluDepartureTime < 0)
                {
                    zuluDepartureSimDay = FsTime.DecrementDay(zuluSimDay);
                    zuluDepartureTime = zuluArrivalMinutes - Constants.TIMEConstants.MINUTES_PER_DAY;
                }
                else
                {
                    zuluDepartureSimDay = zuluSimDay;
                }


                int minutesBetweenDepartureAndArrival;
                if (_departureTime < zuluArrivalWeekMinutes)
                {
                    minutesBetweenDepartureAndArrival = zuluArrivalWeekMinutes - _departureTime;
                }
                else
                {
                    minutesBetweenDepartureAndArrival = FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] - _departureTime + zuluArrivalWeekMinutes;
                }

                // The trip length is taken off the arrival's absolute time.
                uint absDepartureTime = zuluArrivalSecondOfDay - (uint)(minutesBetweenDepartureAndArrival * 60);
                departures[i] = new SCHEDULE_CLOCK(absDepartureTime, zuluDepartureSimDay, (int)zuluDepartureTime, ref simTime);
            }
            return allClocks;
        }

        /// <summary>
        /// Reduces plan week minutes to minutes within the repeat period. For example, with a
        /// period of 60, week minute 1500 gives 0.
        /// </summary>
        public static ushort ToScale(FsScaledTime.REPEAT_PERIOD repeatPeriod, ushort fpWeekMinutes)
        {
            int adjustment = fpWeekMinutes % FsScaledTime.PERIOD_LENGTH[(byte)repeatPeriod];
            return (ushort)adjustment;
        }

        /// <summary>
        /// Calculate the next departure.
        /// </summary>
        /// <param name="timeL"> The current local time</param>
        /// <param name="simToday"> Today in sim time</param>
        /// <param name="timeZoneOffset">Timezone offset , relative to GMT. </param>
        /// <returns></returns>
        public FsTime.WEEK_CLOCK GetNextDeparture(ref FsTime.DAY_AND_SECONDS timeL, int simToday, short timeZoneOffset)
        {
            return NextEvent(ref timeL, true, simToday, timeZoneOffset, 0);
        }

        /// <summary>
        /// Calculate the next arrival.
        /// </summary>
        /// <param name="timeL"> The current local time</param>
        /// <param name="simToday"> Today in sim time</param>
        /// <param name="timeZoneOffset">Timezone offset , relative to GMT. </param>
        /// <returns></returns>
        public FsTime.WEEK_CLOCK GetNextArrival(ref FsTime.DAY_AND_SECONDS timeL, int simToday, short timeZoneOffset, ushort arrivalOffset)
        {
            return NextEvent(ref timeL, false, simToday, timeZoneOffset, arrivalOffset);
        }

        private FsTime.WEEK_CLOCK NextEvent(ref FsTime.DAY_AND_SECONDS timeL, bool isDeparture, int simToday,
            short timeZoneOffset, ushort arrivalOffset)
        {
            ushort eventTime;
            if (isDeparture)
            {
                eventTime = _departureTime;
            }
            else
            {
                eventTime = _arrivalTime;
            }

            //  Convert to local time is done first because the timeZoneOffset also needs to
            //  be used to move across the WEEK_CLOCK overlap (i.e. the end of Sunday to the start of Monday)
            FsTime.DAY_AND_SECONDS timeZ = FsTime.ConvertLocalToZulu(ref timeL, timeZoneOffset);
            int weekDay = FsTime.ConvertSimDayToPlanDay(timeZ.day);   //  Sim time has Saturday as zero index, plan time has monday as zero index
            int minutesOfDay = timeZ.seconds / Constants.TIMEConstants.SECONDS_PER_MINUTE;
            int weekMinutes = weekDay * Constants.TIMEConstants.MINUTES_PER_DAY + minutesOfDay;
            // The position within the current repeat, used to tell whether this period's event has
            // already passed.
            ushort currentPeriodTime = ToScale(_repeatPeriod, (ushort)weekMinutes);

            int nextEventWeekMinutes;
            if (currentPeriodTime < eventTime)
            {
                //  The event has not occurred since the start of the period 
                nextEventWeekMinutes = weekMinutes - currentPeriodTime;
            }
            else
            {
                //  The event has already occurred since the start of the period, so get the next occurrence
                nextEventWeekMinutes = weekMinutes + (FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] - currentPeriodTime);
            }

            // Keeps the period start inside a single week before the event time is added.
            if (nextEventWeekMinutes < 0)
            {
                nextEventWeekMinutes += Constants.TIMEConstants.MINUTES_PER_WEEK;
            }
            else if (nextEventWeekMinutes > Constants.TIMEConstants.MINUTES_PER_WEEK)
            {
                nextEventWeekMinutes -= Constants.TIMEConstants.MINUTES_PER_WEEK;
            }

            //  Finally, calculate the time of the event.  Adjust it by timeZoneOffset
            //  to work out back the original time that was use to get there
            int eventWeekMinutes = nextEventWeekMinutes + eventTime - timeZoneOffset;
            if (!isDeparture)
            {
                //  The arrival time must also be corrected by the ESBA offset
                eventWeekMinutes += arrivalOffset;
            }

            FsTime.WEEK_CLOCK nextBusDeparture = new FsTime.WEEK_CLOCK(eventWeekMinutes, simToday);

            return nextBusDeparture;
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
        /// Report the previous event reltive to the given sim time. 
        /// </summary>
        /// <param name="timeL">The reference time for the calculations.</param>
        /// <param name="simToday">The reference day for the calculations.</param>
        /// <param name="isDeparture">True if preceding departure. False if preceding arrival.</param>
        /// <param name="timeZoneOffset"></param>
        /// <returns></returns>
        private FsTime.WEEK_CLOCK PrevEvent(ref FsTime.DAY_AND_SECONDS timeL, bool isDeparture, int simToday, short timeZoneOffset, ushort arrivalOffset)
        {
            ushort eventTime;
            if (isDeparture)
            {
                eventTime = _departureTime;
            }
            else
            {
                eventTime = _arrivalTime;
            }

            //  Get the current week time in rpeat period time
            //  Convert to local time is done first because the timeZoneOffset also needs to
            //  be used to move across the WEEK_CLOCK overlap (i.e. the end of Sunday to the start of Monday)
            FsTime.DAY_AND_SECONDS timeZ = FsTime.ConvertLocalToZulu(ref timeL, timeZoneOffset);
            int weekDay = FsTime.ConvertSimDayToPlanDay(timeZ.day);   //  Sim time has Saturday as zero index, plan time has monday as zero index
            int minutesOfDay = timeZ.seconds / Constants.TIMEConstants.SECONDS_PER_MINUTE;
            int weekMinutes = weekDay * Constants.TIMEConstants.MINUTES_PER_DAY + minutesOfDay;
            // Same period position as NextEvent, built from the zulu week minutes.
            ushort currentPeriodTime = ToScale(_repeatPeriod, (ushort)weekMinutes);

            //  Work out how many minutes have passed until next time
            int prevEventWeekMinutes;
            if (eventTime < currentPeriodTime)
            {
                // When the event has already passed this period, this gives the start of the next
                // period, and the period length is taken off below.
                prevEventWeekMinutes = weekMinutes + FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] - currentPeriodTime;
            }
            else
            {
                prevEventWeekMinutes = weekMinutes - currentPeriodTime;
            }

            //  Ensure the week overlap is handled correctly
            if (prevEventWeekMinutes < 0)
            {
                prevEventWeekMinutes += Constants.TIMEConstants.MINUTES_PER_WEEK;
            }
            else if (prevEventWeekMinutes > Constants.TIMEConstants.MINUTES_PER_WEEK)
            {
                prevEventWeekMinutes -= Constants.TIMEConstants.MINUTES_PER_WEEK;
            }

            //  Finally, calculate the time of the event.  Adjust it by timeZoneOffset
            //  to work out back the original time that was use to get there
            int eventWeekMinutes = prevEventWeekMinutes - FsScaledTime.PERIOD_LENGTH[(byte)_repeatPeriod] + eventTime - timeZoneOffset;
            if (!isDeparture)
            {
                //  The arrival time must also be corrected by the ESBA offset
                eventWeekMinutes += arrivalOffset;
            }

            FsTime.WEEK_CLOCK previousBusDeparture = new FsTime.WEEK_CLOCK(eventWeekMinutes, simToday);

            return previousBusDeparture;
        }

        /// <summary>
        /// Contains a single schedule time expanded into local time.  Includes the FS absolute time,
        /// the SIM day, and the actual local time (in seconds elapsed in the SIM day)
        /// </summary>
        public struct SCHEDULE_CLOCK
        {
            public string display { get { return _display; } }
            public byte simDay { get { return _simDay; } }
            public int daySeconds { get { return _daySeconds; } }
            public uint absoluteTime { get { return _absoluteTime; } }

            private string _display;
            private byte _simDay;
            private int _daySeconds;
            private uint _absoluteTime;

            /// <summary>
            /// Builds a clock directly from values already worked out; the sim day is cast to a
            /// byte.
            /// </summary>
            public SCHEDULE_CLOCK(string display, int simDay, int daySeconds, uint absoluteTime)
            {
                _display = display;
                _simDay = (byte)simDay;
                _absoluteTime = absoluteTime;
                _daySeconds = daySeconds;
            }

            /// <summary>
            /// Create a SCHEDULE_CLOCK from the values returned for zulu.  Handle any timezone rollover
            /// </summary>
            /// <param name="schedAbsTime"></param>
            /// <param name="zuluSchedSimDay"></param>
            /// <param name="zuluSchedDayMinutes"></param>
            /// <param name="simTime"></param>
            public SCHEDULE_CLOCK(uint schedAbsTime, int zuluSchedSimDay, int zuluSchedDayMinutes, ref FsTime.SIM_TIME simTime)
            {
                // Turns zulu minutes of day into local minutes, rolling the sim day back or
                // forward when the shift crosses midnight.
                int localSchedDayMinutes = zuluSchedDayMinutes - simTime.timeZoneOffset;
                int localSimDay;
                if (localSchedDayMinutes < 0)
                {
                    localSimDay = FsTime.DecrementDay(zuluSchedSimDay);
                    // For example, minus 60 minutes gives 1380 on the previous day.
                    localSchedDayMinutes = localSchedDayMinutes % Constants.TIMEConstants.MINUTES_PER_DAY + Constants.TIMEConstants.MINUTES_PER_DAY;
                }
                else if (localSchedDayMinutes > Constants.TIMEConstants.MINUTES_PER_DAY)
                {
                    localSimDay = FsTime.IncrementDay(zuluSchedSimDay);
                    localSchedDayMinutes = localSchedDayMinutes % Constants.TIMEConstants.MINUTES_PER_DAY;
                }
                else
                {
                    localSimDay = zuluSchedSimDay;
                }

                _simDay = (byte)localSimDay;
                _absoluteTime = schedAbsTime;
                _daySeconds = localSchedDayMinutes * Constants.TIMEConstants.SECONDS_PER_MINUTE;
                // Only a clock on today's local day leaves the day out of its display string.
                if (localSimDay == simTime.localSimDay)
                {
                    _display = FsTime.ToDayDisplay(localSchedDayMinutes);
                }
                else
                {
                    _display = FsTime.ToDayDisplay(localSimDay, localSchedDayMinutes);
                }
            }

            public override string ToString()
            {
                return string.Format("Display:{0}, WeekDay:{1}, absTime:{2}", _display, _simDay, _absoluteTime);
            }
        }

        /// <summary>
        /// Contains all schedule times expanded into local time.  Includes the FS absolute time,
        /// the SIM day, and the actual local time (in seconds elapsed in the SIM day)
        /// </summary>
        public struct ALL_SCHEDULE_CLOCKS
        {
            public SCHEDULE_CLOCK[] departureClocks;
            public SCHEDULE_CLOCK[] arrivalClocks;

            public ALL_SCHEDULE_CLOCKS(SCHEDULE_CLOCK[] departureClock, SCHEDULE_CLOCK[] arrivalClock)
            {
                departureClocks = departureClock;
                arrivalClocks = arrivalClock;
            }

            public override string ToString()
            {
                return string.Format("ALL_SCHEDULE_CLOCKS: Departures {0}, Arrivals {1}", departureClocks, arrivalClocks);
            }
        }
    }
}
