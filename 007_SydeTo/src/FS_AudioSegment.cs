/*
 * Records an audio segment's target and source position ranges, file index and volume percent, and
 * serialises it to bytes.
 */
namespace SydeTo
{
    using System;
    using System.Runtime.InteropServices;

    public struct FS_AudioSegment
    {
        public UInt32 pos;
        public UInt32 posEnd;
        public int fileIndex;
        public UInt32 srcPos;
        public UInt32 srcPosEnd;
        public int volPercent;

        public Byte[] getBytes()
        {
            Int32 size =Marshal.SizeOf(this);
            Byte[] bytes = new Byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);

            // Marshals through a temporary unmanaged buffer of Marshal.SizeOf bytes, which is
            // freed before returning.
            Marshal.StructureToPtr(this, ptr, true);
            Marshal.Copy(ptr, bytes, 0, size);
            Marshal.FreeHGlobal(ptr);

            return bytes;
        }
    }

}
