// ConvenientLib: the maker's general helper library. Struct to byte-array conversions (marshalled layout).
using System;
using System.Runtime.InteropServices;

namespace ConvenientLib.Common.Converts
{
    public static class StructConverts
    {
        /// <summary>The struct's marshalled bytes (Marshal.SizeOf long).</summary>
        public static byte[] ConvertToByteArray<T>(this T value) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(value, ptr, false);
                Marshal.Copy(ptr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return bytes;
        }

        /// <summary>The struct read back from its marshalled bytes (extra bytes are ignored, missing ones read as 0).</summary>
        public static T ConvertToObject<T>(this byte[] bytes) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                byte[] buffer = new byte[size];
                Array.Copy(bytes, buffer, Math.Min(size, bytes.Length));
                Marshal.Copy(buffer, 0, ptr, size);
                return (T)Marshal.PtrToStructure(ptr, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
