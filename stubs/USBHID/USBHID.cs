// Stand-in for the patrol wand's USB HID port (USBHIDControl.USBHID). The real wand and its
// driver library are not on this machine, so this class answers the commands of the wand
// protocol (see wand-protocol.md) from a wand file instead of a device.
//
// Wand file: path from the environment variable XUNGENG_WAND, else "wand.txt" in the working
// folder. First non-blank line: the wand's id (10 characters). Every further non-blank line is
// one record: 10 hex digits of card code, then "yyyy-MM-dd HH:mm:ss". No file = no wand.
// What the wand is sent is kept beside it: "<wandfile>.clock" (the time set),
// "<wandfile>.person" and "<wandfile>.location" (the uploaded payload bytes, raw).
// Replies are queued in xungeng.csGlobal.myQ, which is the receive queue the forms read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace USBHIDControl
{
    public class USBHID
    {
        private readonly object sync = new object();
        private readonly List<string> buffer2 = new List<string>();
        private int cursor2;
        private int pending;            // delayed replies not yet queued

        // Upload in progress (person or location list): bytes still expected and bytes so far.
        private string uploadKind;      // "person" or "location", null when none
        private int uploadLeft;
        private MemoryStream uploadData;

        private static string WandPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("XUNGENG_WAND");
                return string.IsNullOrEmpty(p) ? "wand.txt" : p;
            }
        }

        public USBHID() { }

        /// <summary>True while a wand file exists; checked anew on every call.</summary>
        public bool IsOpen
        {
            get { try { return File.Exists(WandPath); } catch { return false; } }
        }

        /// <summary>Called before every job. Drops an unfinished upload; never throws.</summary>
        public void Open()
        {
            lock (sync) { uploadKind = null; uploadData = null; uploadLeft = 0; }
        }

        public void Write(byte[] buf, int offset, int count)
        {
            try
            {
                if (buf == null || !IsOpen) return;
                count = Math.Max(0, Math.Min(count, buf.Length - offset));
                lock (sync)
                {
                    if (uploadKind != null) { TakePayload(buf, offset, count); return; }
                    if (count < 4) return;
                    uint cmd = (uint)(buf[offset] << 24 | buf[offset + 1] << 16 | buf[offset + 2] << 8 | buf[offset + 3]);
                    switch (cmd)
                    {
                        case 0xDC78D0C5: Reply("V100"); Reply("Get_SoftVersion"); break;
                        case 0xB7C1CAFD: { var w = LoadWand(); if (w == null) break; Reply(w[0]); Reply(CountWord(w.Count - 1)); break; }
                        case 0xB8C1CAFD: if (count >= 12) ReadRange(BitConverter.ToInt32(buf, offset + 4), BitConverter.ToInt32(buf, offset + 8)); break;
                        case 0xB6C1CAFD:
                            {
                                var w = LoadWand(); if (w == null) break;
                                Reply(w[0]); Reply(CountWord(w.Count - 1));
                                for (int i = 1; i < w.Count; i++) Reply(w[i]);
                                Reply("Readdata");
                                break;
                            }
                        case 0xB2C1B3FD: Erase(); break;
                        case 0xD0A3D7BC: if (count >= 11) SetClock(buf, offset); break;
                        case 0xC1C1CBFD: if (count >= 6) StartUpload("person", "SetUserCard", buf[offset + 4] | buf[offset + 5] << 8); break;
                        case 0xB3C1CBFD: if (count >= 6) StartUpload("location", "SetLocate", buf[offset + 4] | buf[offset + 5] << 8); break;
                    }
                }
            }
            catch (Exception) { }   // a stand-in port never throws at the caller
        }

        /// <summary>Oldest queued line, or "" when none comes. Waits up to 50 ms only while a
        /// delayed reply (SetUserCard2 / SetLocate2) is still pending.</summary>
        public string ReadLine()
        {
            string s;
            for (int waited = 0; ; waited += 5)
            {
                if (xungeng.csGlobal.myQ.TryDequeue(out s)) return s ?? "";
                if (Volatile.Read(ref pending) == 0 || waited >= 50) return "";
                Thread.Sleep(5);
            }
        }

        public void ClearReadbuf()
        {
            string s;
            while (xungeng.csGlobal.myQ.TryDequeue(out s)) { }
        }

        public int GetQueueNum() { return xungeng.csGlobal.myQ.Count; }

        public string GetQueueHeader1() { return Peek(0); }

        public string GetQueueHeader2() { return Peek(1); }

        /// <summary>Moves every queued line (the form's own too) into the second buffer.</summary>
        public void InitReadLine2()
        {
            lock (sync)
            {
                buffer2.Clear();
                cursor2 = 0;
                string s;
                while (xungeng.csGlobal.myQ.TryDequeue(out s)) buffer2.Add(s ?? "");
            }
        }

        public string ReadLine2()
        {
            lock (sync) { return cursor2 < buffer2.Count ? buffer2[cursor2++] : ""; }
        }

        public int GetReadLineNum()
        {
            lock (sync) { return buffer2.Count; }
        }

        // ---- the wand ----

        private static void Reply(string line) { xungeng.csGlobal.myQ.Enqueue(line); }

        private static string Peek(int index)
        {
            int i = 0;
            foreach (string s in xungeng.csGlobal.myQ)   // a snapshot, oldest first
                if (i++ == index) return s ?? "";
            return "";
        }

        /// <summary>Count as 8 hex digits, lowest byte first: 600 -> "58020000".</summary>
        private static string CountWord(int n)
        {
            return (n & 0xFF).ToString("X2") + (n >> 8 & 0xFF).ToString("X2")
                 + (n >> 16 & 0xFF).ToString("X2") + (n >> 24 & 0xFF).ToString("X2");
        }

        /// <summary>Id line then the records, blank lines left out; null when there is no wand.</summary>
        private static List<string> LoadWand()
        {
            if (!File.Exists(WandPath)) return null;
            var lines = new List<string>();
            foreach (string raw in File.ReadAllLines(WandPath))
            {
                string line = raw.Trim();
                if (line.Length > 0) lines.Add(line);
            }
            return lines.Count == 0 ? null : lines;
        }

        private void ReadRange(int start, int end)
        {
            var w = LoadWand();
            if (w == null) return;
            int n = w.Count - 1;
            for (int i = Math.Max(0, start); i <= end && i < n; i++) Reply(w[i + 1]);
            // The form adds "Readdata" itself when the count is even.
            if (n % 2 == 1 && start <= n - 1 && end >= n - 1) Reply("Readdata");
        }

        private void Erase()
        {
            var w = LoadWand();
            if (w == null) return;
            File.WriteAllText(WandPath, w[0] + Environment.NewLine);
            Reply("deletedata");
        }

        private static int Bcd(byte b) { return (b >> 4) * 10 + (b & 0x0F); }

        /// <summary>Bytes after the command: year-2000, weekday, month, day, hour, minute, second,
        /// all BCD but the weekday (which the wand works out itself, so it is not kept).</summary>
        private void SetClock(byte[] buf, int o)
        {
            DateTime t;
            try
            {
                t = new DateTime(2000 + Bcd(buf[o + 4]), Bcd(buf[o + 6]), Bcd(buf[o + 7]),
                                 Bcd(buf[o + 8]), Bcd(buf[o + 9]), Bcd(buf[o + 10]));
            }
            catch (ArgumentOutOfRangeException) { return; }   // not a time: no acknowledgement
            File.WriteAllText(WandPath + ".clock", t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            Reply("Time_Calib");
        }

        private void StartUpload(string kind, string ack, int length)
        {
            uploadKind = kind;
            uploadLeft = length;
            uploadData = new MemoryStream();
            Reply(ack);
            if (length == 0) FinishUpload();
        }

        private void TakePayload(byte[] buf, int offset, int count)
        {
            int take = Math.Min(count, uploadLeft);
            uploadData.Write(buf, offset, take);
            uploadLeft -= take;
            if (uploadLeft == 0) FinishUpload();
        }

        /// <summary>Saves the payload, then queues "SetUserCard2" / "SetLocate2" about 150 ms
        /// later: the form empties the queue right after its last chunk.</summary>
        private void FinishUpload()
        {
            File.WriteAllBytes(WandPath + "." + uploadKind, uploadData.ToArray());
            string done = uploadKind == "person" ? "SetUserCard2" : "SetLocate2";
            uploadKind = null;
            uploadData = null;
            Interlocked.Increment(ref pending);
            Task.Delay(150).ContinueWith(_ => { Reply(done); Interlocked.Decrement(ref pending); });
        }
    }
}
