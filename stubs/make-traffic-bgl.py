#!/usr/bin/env python3
# Stand-in tool: writes a small FSX traffic BGL (an aircraft section and an FSX flight-plan section)
# from a plain listing, in the layout that FSObjects reads (TrafficBgl, BglDatabase,
# AircraftBglDatabase, FlightPlanBglDatabase). It takes the place of the traffic compilers that
# make such files for the simulator.
#   make-traffic-bgl.py <listing.txt> <output.bgl>
# Listing lines (# starts a comment):
#   aircraft,<title>                      aircraft sequence 0, 1, ... in order
#   plan,<aircraft sequence>,<registration>,<repeat period 0..7>,<IFR 0|1>,<percent>
#   leg,<departure [d/]hh:mm>,<arrival [d/]hh:mm>,<destination ICAO>,<cruise altitude (100 ft)>,<flight number>
# Repeat periods: 0 1 hour, 1 2 hours, 2 4 hours, 3 6 hours, 4 8 hours, 5 12 hours, 6 day, 7 week;
# times are minutes into the period (d/ = day of the week for weekly plans).
import struct
import sys

SIGNATURE = bytes([0x01, 0x00, 0x56, 0x9D, 0x98, 0x00, 0xAA, 0x62, 0x67, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF])
PERIOD_MINUTES = [60, 120, 240, 360, 480, 720, 1440, 10080]
AIRCRAFT, FSX_PLANS = 2, 5


def scaled(text, period):
    day, _, clock = text.rpartition("/")
    hours, minutes = clock.split(":")
    total = (int(day or 0) * 1440) + int(hours) * 60 + int(minutes)
    # smallest fraction of the period that reads back as these minutes
    return -(-total * 65536 // PERIOD_MINUTES[period])


def section(start, records):
    """An index of (sequence, absolute offset) entries followed directly by the records."""
    index, body = b"", b""
    offset = start + 8 * len(records)
    for sequence, record in records:
        index += struct.pack("<iI", sequence, offset + len(body))
        body += record
    return index + body


def build(lines):
    aircraft, plans = [], []
    for line in lines:
        line = line.strip()
        if not line or line.startswith("#"):
            continue
        f = line.split(",")
        if f[0] == "aircraft":
            title = f[1].encode("ascii")
            aircraft.append(struct.pack("<HHHHH", len(title) + 11, 0, len(aircraft), 0, 0) + title + b"\0")
        elif f[0] == "plan":
            plans.append({"aircraft": int(f[1]), "reg": f[2].encode("ascii")[:7], "period": int(f[3]),
                          "ifr": int(f[4]), "percent": int(f[5]), "legs": []})
        elif f[0] == "leg":
            plan = plans[-1]
            period = plan["period"]
            altitude, number = int(f[4]), int(f[5])
            coded = bytes([altitude & 0xFF, ((altitude >> 8) & 3) | ((number & 0x3F) << 2), (number >> 6) & 0xFF, 1])
            plan["legs"].append(struct.pack("<BHBBHB", 0, scaled(f[1], period), period, 0, scaled(f[2], period), period)
                                + f[3].encode("ascii").ljust(4, b"\0")[:4] + coded)
        else:
            raise SystemExit("unknown line: " + line)

    plan_records = []
    for sequence, plan in enumerate(plans):
        legs = b"".join(plan["legs"])
        head = struct.pack("<IHHHH", 22 + len(legs), 0, 0, plan["aircraft"], 0) + plan["reg"].ljust(8, b"\0")
        head += bytes([plan["percent"], (plan["period"] & 0x0F) | (0x10 if plan["ifr"] else 0)])
        plan_records.append((sequence, head + legs))

    header_size = 172 + 2 * 20
    aircraft_start = header_size
    aircraft_section = section(aircraft_start, list(enumerate(aircraft)))
    plans_start = aircraft_start + len(aircraft_section)
    plans_section = section(plans_start, plan_records)

    header = bytearray(SIGNATURE.ljust(168, b"\0"))
    header += struct.pack("<I", 2)
    header += struct.pack("<IIIiI", 0, len(aircraft_section), 0, AIRCRAFT, aircraft_start)
    header += struct.pack("<IIIiI", 0, len(plans_section), 0, FSX_PLANS, plans_start)
    return bytes(header) + aircraft_section + plans_section


if __name__ == "__main__":
    with open(sys.argv[1]) as listing:
        data = build(listing)
    with open(sys.argv[2], "wb") as out:
        out.write(data)
