#!/usr/bin/env python3
"""Writes the string table that StringDecoder reads, from the plain list strings.tsv.

Usage: strings.py LIST OUT. Each line of LIST is an id, a tab and the text (\\r and \\n stand for
line breaks; lines starting with # are comments). The file holds an Int16 header (the length of the
shared key, xor 21155) and the key; each text sits at id ^ -2132919579 as an Int32 length (xor the
position and -1296604005, top bit set for one byte per character), then its bytes enciphered so
that StreamCipher.Decrypt gives them back. Fails if an entry runs into the next one.
"""
import struct, sys

KEY = b"srvmgr"


def encrypt(data):
    key_byte = KEY[1]
    previous = ((len(data) + 11) ^ (key_byte + 7)) & 255
    seed = (KEY[0] | KEY[2] << 8) + (previous << 3)
    out, random = bytearray(), 0
    for i, plain in enumerate(data):
        if i % 2 == 0:
            seed = (seed * 214013 + 2531011) & 0xFFFFFFFF
            random = seed >> 16
        mask, random = random & 255, random >> 8
        current = plain ^ key_byte ^ ((previous + 3) & 255) ^ mask
        out.append(current)
        previous = current
    return bytes(out)


def main(source, target):
    entries = []
    with open(source, encoding="utf-8") as f:
        for number, line in enumerate(f, 1):
            line = line.rstrip("\n")
            if not line or line.startswith("#"):
                continue
            sid, text = line.split("\t", 1)
            text = text.replace("\\r", "\r").replace("\\n", "\n")
            single = all(ord(c) < 256 for c in text)
            data = text.encode("latin-1") if single else text.encode("utf-16-le")
            entries.append((int(sid) ^ -2132919579, data, single, number))
    entries.sort()
    table = bytearray(struct.pack("<h", len(KEY) ^ 21155) + KEY)
    for position, data, single, number in entries:
        if position < len(table):
            sys.exit(f"{source}:{number}: entry at {position} overlaps the one before it")
        table.extend(bytes(position - len(table)))
        length = len(data) | (0x80000000 if single else 0)
        table.extend(struct.pack("<i", struct.unpack("<i", struct.pack("<I", length))[0] ^ position ^ -1296604005))
        table.extend(encrypt(data))
    with open(target, "wb") as f:
        f.write(table)


if __name__ == "__main__":
    main(sys.argv[1], sys.argv[2])
