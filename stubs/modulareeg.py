# Stand-in for a ModularEEG device: writes a frames file (a line a frame, up to six channel
# values 0..1023, a missing one 512) as OpenEEG P2 packets to stdout, 256 a second, over and over.
import itertools, struct, sys, time
frames = [[int(v) for v in line.split()] + [512] * 6 for line in open(sys.argv[1])]
out = open(1, 'wb', 0)
for counter in itertools.count():
    out.write(struct.pack('>4B6HB', 0xA5, 0x5A, 2, counter % 256, *frames[counter % len(frames)][:6], 0))
    time.sleep(1 / 256)
