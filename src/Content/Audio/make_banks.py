#!/usr/bin/env python3
# Writes the placeholder XACT banks audioFlashCards.xgs/.xwb/.xsb next to this script: one 0.1 s
# silent wave (22050 Hz mono 16-bit) that every cue plays. The byte layout is the one MonoGame
# 3.8.3's AudioEngine/WaveBank/SoundBank read. Real audio needs the XACT tool.
# Usage: add a cue name to a list below, then run  python3 src/Content/Audio/make_banks.py
import os
import struct

# Cues the code pauses/resumes or keeps for a whole screen: they loop until stopped.
LOOPING = ["Menu_Music", "AlienShipEngineLoop", "Gameplay_Music_Letters",
           "Gameplay_Music_Numbers", "Gameplay_Music_Colors", "Gameplay_Music_Shapes"]
# Cues that play once.
ONCE = ["Menu_SFX_SelectionOver1", "Menu_SFX_SelectionOver2", "Menu_SFX_SelectionOver3",
        "Menu_SFX_SelectionOver4", "Menu_SFX_SelectionOver5", "Menu_SFX_SelectionOver6",
        "Menu_SFX_SelectionOver7", "Menu_SFX_Confirm", "Menu_SFX_Back", "Intro_SFX_SplashScreen",
        "AlienCollectLetter", "AlienShipCollide", "AlienShipCrash"]

BASE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "audioFlashCards")
BANK = b"audioFlashCards"                    # wave bank name; the .xsb refers to it by this name
VOL = 0xB4                                   # XACT volume byte for 0 dB
RATE, SAMPLES = 22050, 2205
FORMAT = 0 | 1 << 2 | RATE << 5 | 2 << 23 | 1 << 31   # PCM, mono, 22050 Hz, block align 2, 16-bit


def names(strings):
    return b"".join(s.encode() + b"\0" for s in strings)


def write(ext, data):
    with open(BASE + ext, "wb") as f:
        f.write(data)


# .xgs: categories 0 Global, 1 Default, 2 Music; cue variables Distance and OrientationAngle.
cats, cvars = ["Global", "Default", "Music"], ["Distance", "OrientationAngle"]
cat_names, var_names = names(cats), names(cvars)
cats_at, vars_at = 77, 77 + 10 * len(cats)
cat_names_at = vars_at + 13 * len(cvars)
var_names_at = cat_names_at + len(cat_names)
write(".xgs", struct.pack("<4s3H2IB7H11I", b"XGSF", 46, 42, 0, 0, 0, 1,
                          len(cats), len(cvars), 0, 0, 0, 0, 0,
                          cats_at, vars_at, 0, 0, 0, 0, cat_names_at, var_names_at, 0, 0, 0)
      + b"".join(struct.pack("<BHHBHBB", 0xFF, 0, 0, 0, 0xFFFF, VOL, 2) for _ in cats)
      + struct.pack("<Bfff", 0x05, 0, 0, 1e6) + struct.pack("<Bfff", 0x05, 0, -180, 180)
      + cat_names + var_names)

# .xwb: version 46, one in-memory PCM entry.
wave = bytes(2 * SAMPLES)
data_at = 52 + 96 + 24
write(".xwb", struct.pack("<4sii10i", b"WBND", 46, 44, 52, 96, 148, 24, data_at, 0, data_at, 0, data_at, len(wave))
      + struct.pack("<ii64siiiI8x", 0, 1, BANK, 24, 64, 4, 0)
      + struct.pack("<IIiiii", SAMPLES << 4, FORMAT, 0, len(wave), 0, 0)
      + wave)

# .xsb: every cue is a simple cue; one-shots share a simple sound (category Default, plays once),
# loops share a complex sound (category Music, one clip, one Play Wave event with loop count 255).
cues = LOOPING + ONCE
cue_names = names(cues)
cue_names_at = 74 + 64 + 64
simple_at = cue_names_at + len(cue_names)
once_at = simple_at + 5 * len(cues)
loop_at = once_at + 12
events_at = loop_at + 10 + 9
write(".xsb", struct.pack("<4s3H2IB4HB3H10I", b"SDBK", 46, 43, 0, 0, 0, 1,
                          len(cues), 0, 0, len(cues), 1, 2, len(cue_names), 0,
                          simple_at, 0, cue_names_at, 0, 0, 0, 138, 0, 0, once_at)
      + struct.pack("<64s", BANK) + struct.pack("<64s", BANK) + cue_names
      + b"".join(struct.pack("<BI", 0x04, loop_at if c in LOOPING else once_at) for c in cues)
      + struct.pack("<BHBhBHHB", 0, 1, VOL, 0, 0, 12, 0, 0)
      + struct.pack("<BHBhBHB", 1, 2, VOL, 0, 0, 36, 1) + struct.pack("<BIHH", VOL, events_at, 0, 0)
      + struct.pack("<BIH", 1, 1, 0) + struct.pack("<BBHBBHH", 0, 0, 0, 0, 255, 0, 0))
