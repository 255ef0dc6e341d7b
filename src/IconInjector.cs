using System;
using System.Collections.Generic;
using System.IO;

namespace ScarToExe
{
    // Puts an .ico file into the Win32 resources of an .exe as RT_ICON images with ids 1..n and one
    // RT_GROUP_ICON. It is plain managed code, because kernel32's UpdateResource is missing under Mono.
    // The resource section is written anew in place, and the sections after it (.reloc) move up.
    static class IconInjector
    {
        const uint RT_ICON = 3;
        const uint RT_GROUP_ICON = 14;

        public static void InjectIcon(string exePath, string iconPath)
        {
            byte[] ico = File.ReadAllBytes(iconPath);
            byte[] pe = File.ReadAllBytes(exePath);
            int header = BitConverter.ToInt32(pe, 0x3C) + 4;
            int opt = header + 20;
            int table = opt + BitConverter.ToUInt16(pe, header + 16);
            int tableEnd = table + BitConverter.ToUInt16(pe, header + 2) * 40;
            int dirs = opt + (BitConverter.ToUInt16(pe, opt) == 0x20B ? 112 : 96);
            int sectionAlign = BitConverter.ToInt32(pe, opt + 32);
            int fileAlign = BitConverter.ToInt32(pe, opt + 36);
            int rsrcRva = BitConverter.ToInt32(pe, dirs + 16);

            // The resource section is the last one that starts at or before the resource directory.
            int r = 0;
            for (int s = table; s < tableEnd; s += 40)
            {
                if (rsrcRva != 0 && BitConverter.ToInt32(pe, s + 12) <= rsrcRva) r = s;
            }
            if (r == 0) throw new NotSupportedException("The exe has no resource section.");
            int va = BitConverter.ToInt32(pe, r + 12);
            int ptr = BitConverter.ToInt32(pe, r + 20);
            int oldRaw = BitConverter.ToInt32(pe, r + 16);
            int oldEnd = Align(va + BitConverter.ToInt32(pe, r + 8), sectionAlign);
            SortedDictionary<uint, object> tree = ReadDir(pe, ptr + rsrcRva - va, ptr + rsrcRva - va, ptr - va);

            // An .ico is a 6-byte header and a 16-byte entry per image; a group icon holds the same
            // header and the first 12 bytes of each entry followed by the image's RT_ICON id.
            int count = BitConverter.ToUInt16(ico, 4);
            byte[] group = new byte[6 + count * 14];
            Array.Copy(ico, group, 6);
            SortedDictionary<uint, object> icons = new SortedDictionary<uint, object>();
            for (int i = 0; i < count; i++)
            {
                byte[] image = new byte[BitConverter.ToInt32(ico, 14 + i * 16)];
                Array.Copy(ico, BitConverter.ToInt32(ico, 18 + i * 16), image, 0, image.Length);
                icons[(uint)i + 1] = Neutral(image);
                Array.Copy(ico, 6 + i * 16, group, 6 + i * 14, 12);
                BitConverter.GetBytes((ushort)(i + 1)).CopyTo(group, 18 + i * 14);
            }
            tree[RT_ICON] = icons;
            tree[RT_GROUP_ICON] = new SortedDictionary<uint, object> { { 1, Neutral(group) } };

            // Directories first, then a 16-byte data entry per resource, then the data itself.
            MemoryStream section = new MemoryStream();
            BinaryWriter w = new BinaryWriter(section);
            List<KeyValuePair<int, byte[]>> leaves = new List<KeyValuePair<int, byte[]>>();
            int entries = WriteDir(w, 0, tree, leaves);
            int data = entries + leaves.Count * 16;
            for (int i = 0; i < leaves.Count; i++)
            {
                w.Seek(leaves[i].Key, SeekOrigin.Begin);
                w.Write(entries + i * 16);
                w.Seek(entries + i * 16, SeekOrigin.Begin);
                w.Write(va + data);
                w.Write(leaves[i].Value.Length);
                w.Seek(data, SeekOrigin.Begin);
                w.Write(leaves[i].Value);
                data = Align(data + leaves[i].Value.Length, 8);
            }
            byte[] rsrc = section.ToArray();
            int raw = Align(rsrc.Length, fileAlign);
            int vaShift = Align(va + rsrc.Length, sectionAlign) - oldEnd;

            for (int s = r + 40; s < tableEnd; s += 40)
            {
                Add(pe, s + 12, vaShift);
                Add(pe, s + 20, raw - oldRaw);
            }
            for (int d = dirs; d < dirs + 16 * 8; d += 8)
            {
                if (BitConverter.ToInt32(pe, d) >= oldEnd) Add(pe, d, vaShift);
            }
            BitConverter.GetBytes(va).CopyTo(pe, dirs + 16);
            BitConverter.GetBytes(rsrc.Length).CopyTo(pe, dirs + 20);
            BitConverter.GetBytes(rsrc.Length).CopyTo(pe, r + 8);
            BitConverter.GetBytes(raw).CopyTo(pe, r + 16);
            Add(pe, opt + 56, vaShift);

            using (FileStream f = File.Create(exePath))
            {
                f.Write(pe, 0, ptr);
                f.Write(rsrc, 0, rsrc.Length);
                f.Write(new byte[raw - rsrc.Length], 0, raw - rsrc.Length);
                f.Write(pe, ptr + oldRaw, pe.Length - ptr - oldRaw);
            }
        }

        // Reads a resource directory into id -> subdirectory or data; shift turns an RVA into a file offset.
        static SortedDictionary<uint, object> ReadDir(byte[] pe, int root, int dir, int shift)
        {
            if (BitConverter.ToUInt16(pe, dir + 12) != 0) throw new NotSupportedException("Named resources are not kept.");
            SortedDictionary<uint, object> result = new SortedDictionary<uint, object>();
            for (int e = dir + 16; e < dir + 16 + BitConverter.ToUInt16(pe, dir + 14) * 8; e += 8)
            {
                int target = BitConverter.ToInt32(pe, e + 4);
                if (target < 0)
                {
                    result[BitConverter.ToUInt32(pe, e)] = ReadDir(pe, root, root + (target & 0x7FFFFFFF), shift);
                }
                else
                {
                    byte[] bytes = new byte[BitConverter.ToInt32(pe, root + target + 4)];
                    Array.Copy(pe, BitConverter.ToInt32(pe, root + target) + shift, bytes, 0, bytes.Length);
                    result[BitConverter.ToUInt32(pe, e)] = bytes;
                }
            }
            return result;
        }

        // Writes a directory at pos and its subdirectories after it; returns where the next one goes.
        // The data entry offsets are filled in later through the slots kept in leaves.
        static int WriteDir(BinaryWriter w, int pos, SortedDictionary<uint, object> dir, List<KeyValuePair<int, byte[]>> leaves)
        {
            int next = pos + 16 + dir.Count * 8;
            int slot = pos + 16;
            w.Seek(pos + 14, SeekOrigin.Begin);
            w.Write((ushort)dir.Count);
            foreach (KeyValuePair<uint, object> entry in dir)
            {
                w.Seek(slot, SeekOrigin.Begin);
                w.Write(entry.Key);
                SortedDictionary<uint, object> sub = entry.Value as SortedDictionary<uint, object>;
                if (sub != null)
                {
                    w.Write(0x80000000u | (uint)next);
                    next = WriteDir(w, next, sub, leaves);
                }
                else
                {
                    leaves.Add(new KeyValuePair<int, byte[]>(slot + 4, (byte[])entry.Value));
                }
                slot += 8;
            }
            return next;
        }

        static SortedDictionary<uint, object> Neutral(byte[] data)
        {
            return new SortedDictionary<uint, object> { { 0, data } };
        }

        static void Add(byte[] pe, int at, int delta)
        {
            BitConverter.GetBytes(BitConverter.ToInt32(pe, at) + delta).CopyTo(pe, at);
        }

        static int Align(int value, int alignment)
        {
            return (value + alignment - 1) / alignment * alignment;
        }
    }
}
