#!/usr/bin/env python3
"""Blank placeholder content for Flash Cards for Kids (python3, standard library only).

Writes a placeholder under src/Content/ for a content name as the code loads it
(Content.Load<T>("Images/Sprites/Foo") -> NAME Images/Sprites/Foo) and, for
built items, adds its block to Content.mgcb if it is missing. Running it again
with the same arguments changes nothing.

  placeholder.py texture NAME WIDTH HEIGHT [R G B [A]]
      NAME.png: one flat colour (default grey 128 128 128 255), built by
      TextureImporter/TextureProcessor. Animation strips keep their frame layout
      (e.g. 8 frames of 35x35 -> 280 35). Magenta (255 0 255) is the colour key.
  placeholder.py sound NAME [MILLISECONDS]
      NAME.xnb: a ready SoundEffect, silent 16-bit mono PCM at 22050 Hz
      (default 100 ms). The builder cannot import audio here; the project
      copies Content/**/*.xnb to the output as they are.
  placeholder.py font NAME SIZE
      NAME.spritefont: "DejaVu Sans" at SIZE, printable ASCII 32-126, built by
      FontDescriptionImporter/FontDescriptionProcessor.
"""
import os, struct, sys, zlib

ROOT = os.path.dirname(os.path.abspath(__file__))
MGCB = os.path.join(ROOT, "Content.mgcb")

TEXTURE_BLOCK = """#begin {0}
/importer:TextureImporter
/processor:TextureProcessor
/processorParam:ColorKeyColor=255,0,255,255
/processorParam:ColorKeyEnabled=True
/processorParam:GenerateMipmaps=False
/processorParam:PremultiplyAlpha=True
/processorParam:ResizeToPowerOfTwo=False
/processorParam:MakeSquare=False
/processorParam:TextureFormat=Color
/build:{0}
"""
FONT_BLOCK = """#begin {0}
/importer:FontDescriptionImporter
/processor:FontDescriptionProcessor
/processorParam:PremultiplyAlpha=True
/processorParam:TextureFormat=Color
/build:{0}
"""
SPRITEFONT = """<?xml version="1.0" encoding="utf-8"?>
<!-- Placeholder font made by placeholder.py: DejaVu Sans, printable ASCII. -->
<XnaContent xmlns:Graphics="Microsoft.Xna.Framework.Content.Pipeline.Graphics">
  <Asset Type="Graphics:FontDescription">
    <FontName>DejaVu Sans</FontName>
    <Size>{0}</Size>
    <Spacing>0</Spacing>
    <UseKerning>true</UseKerning>
    <Style>Regular</Style>
    <CharacterRegions>
      <CharacterRegion>
        <Start>&#32;</Start>
        <End>&#126;</End>
      </CharacterRegion>
    </CharacterRegions>
  </Asset>
</XnaContent>
"""


def write(rel, data):
    path = os.path.join(ROOT, rel)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f:
        f.write(data)
    print("wrote", os.path.relpath(path))


def add_block(rel, block):
    with open(MGCB, encoding="utf-8") as f:
        text = f.read()
    if ("#begin " + rel + "\n") not in text:
        with open(MGCB, "w", encoding="utf-8", newline="\n") as f:
            f.write(text.rstrip("\n") + "\n\n" + block.format(rel))


def png(width, height, rgba):
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    row = b"\0" + bytes(rgba) * width            # filter byte 0, then the pixels
    header = struct.pack(">IIBBBBB", width, height, 8, 6, 0, 0, 0)   # 8-bit RGBA
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", header)
            + chunk(b"IDAT", zlib.compress(row * height, 9)) + chunk(b"IEND", b""))


def silent_sound_xnb(milliseconds, rate=22050):
    def string7(s):  # .NET BinaryWriter string: 7-bit-encoded length (< 128 here), then bytes
        return bytes([len(s)]) + s.encode()
    samples = rate * milliseconds // 1000
    pcm = b"\0\0" * samples
    fmt = struct.pack("<HHIIHHH", 1, 1, rate, rate * 2, 2, 16, 0)    # WAVEFORMATEX, PCM mono
    body = (b"\x01" + string7("Microsoft.Xna.Framework.Content.SoundEffectReader")
            + struct.pack("<i", 0) + b"\x00" + b"\x01"
            + struct.pack("<I", len(fmt)) + fmt + struct.pack("<I", len(pcm)) + pcm
            + struct.pack("<iii", 0, samples, milliseconds))
    return b"XNBd" + bytes([5, 0]) + struct.pack("<I", 10 + len(body)) + body


def main(args):
    kind = args[0]
    name = "/".join(part for part in args[1].replace("\\", "/").split("/") if part)  # \ and // as /
    if kind == "texture":
        width, height = int(args[2]), int(args[3])
        rgba = [int(v) for v in args[4:8]] or [128, 128, 128]
        rgba += [255] * (4 - len(rgba))
        write(name + ".png", png(width, height, rgba))
        add_block(name + ".png", TEXTURE_BLOCK)
    elif kind == "sound":
        write(name + ".xnb", silent_sound_xnb(int(args[2]) if len(args) > 2 else 100))
    elif kind == "font":
        write(name + ".spritefont", SPRITEFONT.format(int(args[2])).encode())
        add_block(name + ".spritefont", FONT_BLOCK)
    else:
        raise SystemExit("unknown kind " + kind)


if __name__ == "__main__":
    if len(sys.argv) < 3 or sys.argv[1] not in ("texture", "sound", "font"):
        raise SystemExit(__doc__)
    main(sys.argv[1:])
