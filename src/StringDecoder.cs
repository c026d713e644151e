/*
 * Returns strings stored in an embedded resource, each addressed by an integer id that is
 * XOR-mapped to a stream offset. The first call opens the resource, reads a header describing the
 * key layout, reads the assembly's public key token and builds a state value from a stack-trace
 * inspection; later calls reuse the open reader. Each record holds an optional key, a length
 * carrying a format flag, and ciphertext that StreamCipher.Decrypt turns back into bytes,
 * optionally mixed with the token. Results are interned and cached, and once 274 distinct ids are
 * cached the reader and key material are released.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Runtime.CompilerServices;

internal static class StringDecoder
{
    /// <summary>
    /// Keyed by id, and also used as the lock object, so every lookup and stream read in
    /// DecodeString happens under one lock and no other thread can move the shared reader position
    /// in the middle of a record.
    /// </summary>
    private static readonly Dictionary<int, string> cache = new Dictionary<int, string>(274);

    /// <summary>
    /// Non-null while the resource stream is open; null both before the first decode and after the
    /// cache fills.
    /// </summary>
    private static BinaryReader reader;

    private static byte[] sharedKey;

    private static short keyLength;

    private static int state;

    private static byte[] publicKeyToken;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string DecodeString(int id)
    {
        lock (StringDecoder.cache)
        {
            string result;
            // Cached ids return without touching the stream, which is what allows the reader to be
            // closed once all 274 entries are cached.
            if (StringDecoder.cache.TryGetValue(id, out result))
            {
                return result;
            }
            if (StringDecoder.reader == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                StringDecoder.state = 1610370;
                Stream stream = assembly.GetManifestResourceStream("\u200A\u200B\u2000\u2008\u2000\u2000\u200A\u2007\u2004\u200B\u2007\u2003\u2008\u2005");
                // Inspects the caller's frame and its declaring type, folding each outcome into
                // state with XOR. Later decoding branches compare state against fixed values, so
                // these frame checks decide which branches run.
                int frameIndex = 1;
                StackTrace trace = new StackTrace(frameIndex, false);
                StringDecoder.state ^= 6470 | frameIndex;
                frameIndex--;
                StackFrame frame = trace.GetFrame(frameIndex);
                MethodBase method = frame == null ? null : frame.GetMethod();
                StringDecoder.state ^= frameIndex + 128;
                Type callerType = method == null ? null : method.DeclaringType;
                if (frame == null)
                {
                    StringDecoder.state ^= 219315;
                }
                bool unexpectedCaller = callerType == typeof(RuntimeMethodHandle);
                StringDecoder.state ^= 160;
                if (!unexpectedCaller)
                {
                    unexpectedCaller = callerType == null;
                    if (unexpectedCaller)
                    {
                        StringDecoder.state ^= 219283;
                    }
                }
                if (unexpectedCaller == (trace != null))
                {
                    StringDecoder.state ^= 32;
                }
                StringDecoder.state ^= 6502 | (frameIndex + 1);
                StringDecoder.reader = new BinaryReader(stream);
                // A non-zero header is the byte count of one key shared by all records. Zero means
                // each record has its own key, and keyLength gives either a fixed size or -1 for a
                // size stored in each record.
                short header = (short)(StringDecoder.reader.ReadInt16() ^ 21155);
                if (header == 0)
                {
                    StringDecoder.keyLength = (short)(StringDecoder.reader.ReadInt16() ^ -2028);
                }
                else
                {
                    StringDecoder.sharedKey = StringDecoder.reader.ReadBytes(header);
                }
                AssemblyName assemblyName;
                try
                {
                    assemblyName = assembly.GetName();
                }
                catch
                {
                    assemblyName = new AssemblyName(assembly.FullName);
                }
                StringDecoder.publicKeyToken = assemblyName.GetPublicKeyToken();
                // An empty token is treated as absent, so the token-mixing branch below depends
                // only on whether a real token exists.
                if (StringDecoder.publicKeyToken != null && StringDecoder.publicKeyToken.Length == 0)
                {
                    StringDecoder.publicKeyToken = null;
                }
                StringDecoder.state = (StringDecoder.state & 268435314) ^ 6788;
            }
            // The XOR with a constant maps the id to the record's byte offset in the resource.
            int position = id ^ -2132919579;
            StringDecoder.reader.BaseStream.Position = position;
            byte[] key;
            if (StringDecoder.sharedKey != null)
            {
                key = StringDecoder.sharedKey;
            }
            else
            {
                short length;
                if (StringDecoder.keyLength == -1)
                {
                    // Per-record key lengths are also XORed with the offset, so each record's
                    // length field is stored differently.
                    length = (short)(StringDecoder.reader.ReadInt16() ^ -26098 ^ position);
                }
                else
                {
                    length = StringDecoder.keyLength;
                }
                if (length == 0)
                {
                    key = null;
                }
                else
                {
                    key = StringDecoder.reader.ReadBytes(length);
                }
            }
            int dataLength = StringDecoder.reader.ReadInt32() ^ position ^ -1296604005;
            // The high bit flags a record stored as one byte per character; it is cleared so the
            // rest is the byte count.
            bool singleByte = (dataLength & int.MinValue) != 0;
            if (singleByte)
            {
                dataLength &= int.MaxValue;
            }
            byte[] data = StreamCipher.Decrypt(key, StringDecoder.reader.ReadBytes(dataLength));
            if ((StringDecoder.publicKeyToken != null) != (StringDecoder.state != 1607814))
            {
                for (int index = 0; index < dataLength; index++)
                {
                    byte tokenByte = StringDecoder.publicKeyToken[index & 7];
                    // Rotates the token byte left by three bits, so 0x81 becomes 0x0C; index & 7
                    // cycles through the eight token bytes.
                    tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                    data[index] ^= tokenByte;
                }
            }
            int check = StringDecoder.state - 12;
            if (singleByte && check == 1607802)
            {
                // One-byte records widen each byte to a char; otherwise the bytes are read as
                // UTF-16 little-endian.
                char[] chars = new char[dataLength];
                for (int index = 0; index < dataLength; index++)
                {
                    chars[index] = (char)data[index];
                }
                result = new string(chars);
            }
            else
            {
                result = Encoding.Unicode.GetString(data, 0, data.Length);
            }
            check += (127 + (check & 3)) << 5;
            if (check != 1611930)
            {
                // When the final state check fails, the decoded text is replaced by a hexadecimal
                // number derived from the id and the length.
                result = ((id + dataLength) ^ 936568 ^ (check & 1293)).ToString("X");
            }
            result = string.Intern(result);
            StringDecoder.cache.Add(id, result);
            // Reaching the full count means no uncached id remains, so the stream and key material
            // are released.
            if (StringDecoder.cache.Count == 274)
            {
                StringDecoder.reader.Close();
                StringDecoder.reader = null;
                StringDecoder.publicKeyToken = null;
                StringDecoder.sharedKey = null;
            }
            return result;
        }
    }
}

internal static class StreamCipher
{
    /// <summary>
    /// Decrypts data in place and returns the same array. The key needs at least three bytes, since
    /// indexes 0 to 2 are read.
    /// </summary>
    public static byte[] Decrypt(byte[] key, byte[] data)
    {
        byte keyByte = key[1];
        int length = data.Length;
        // Because + binds tighter than ^, this is (length + 11) ^ (key[1] + 7); for length 4 and
        // key[1] 0 it gives 15 ^ 7 = 8.
        byte previous = (byte)(length + 11 ^ keyByte + 7);
        uint seed = (uint)(key[0] | key[2] << 8) + ((uint)previous << 3);
        ushort random = 0;
        for (int i = 0; i < length; i++)
        {
            // One linear congruential step serves each pair of bytes. The high 16 bits of the seed
            // give the even byte its mask from the low half and, after the shift, give the odd
            // byte its mask from the high half.
            if ((i & 1) == 0)
            {
                seed = seed * 214013u + 2531011u;
                random = (ushort)(seed >> 16);
            }
            byte mask = (byte)random;
            random >>= 8;
            byte current = data[i];
            // Each plain byte also depends on the previous ciphertext byte plus 3, so a record
            // must be decrypted from its start.
            data[i] = (byte)(current ^ keyByte ^ ((previous + 3) & 255) ^ mask);
            // previous keeps the ciphertext byte, not the decrypted one.
            previous = current;
        }
        return data;
    }
}
