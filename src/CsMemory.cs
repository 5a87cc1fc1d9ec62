/*
 * Shares small values between processes through named memory-mapped files, using the Key member
 * name as the map name, for example "optometry_key". SetMapped and GetMapped move a struct as raw
 * bytes, with the conversion done by ConvertToByteArray and ConvertToObject. SetMappedFile and
 * GetMappedFile move text as UTF-8 in a region of maxSize bytes. A writer and a reader must use
 * the same key and the same pair of methods, because the two layouts differ.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using ConvenientLib.Common.Converts;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// メモリ マップド ファイルを使用してプロセス間でデータを共有メモリ管理
    /// </summary>
    public class CsMemory
    {
        /// <summary>
        /// 共有メモリKEY
        /// </summary>
        public enum Key
        {
            /// <summary>
            /// VBで使われていたメモリマッピングキー
            /// </summary>
            optometry_key = 1,
            /// <summary>
            /// コールマネージャーのメインウィンドウハンドルキー
            /// </summary>
            CALL_MANAGER_MAIN_WINDOW_HANDLE,
        }

        /// <summary>
        /// 確保するサイズ.
        /// </summary>
        private const int maxSize = 10000;

        /// <summary>
        /// Sets the mapped value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void SetMapped<T>(Key key, T value) where T : struct
        {
            byte[] bytes = value.ConvertToByteArray();
            // CreateOrOpen either attaches to an existing map with this name or creates one sized
            // to the struct's bytes. The bytes are written from offset 0.
            using (MemoryMappedViewAccessor accessor = MemoryMappedFile.CreateOrOpen(key.ToString(), bytes.Length).CreateViewAccessor())
            {
                accessor.WriteArray(0L, bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Gets the mapped value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The key.</param>
        /// <returns>``0.</returns>
        public static T GetMapped<T>(Key key) where T : struct
        {
            T result;
            // Uses the marshalled size of T, so T must be a struct that Marshal.SizeOf accepts.
            int size = Marshal.SizeOf(typeof(T));
            // If no map with this name exists yet, a fresh map of that size is created and then
            // read.
            using (MemoryMappedFile memoryMappedFile = MemoryMappedFile.CreateOrOpen(key.ToString(), size))
            {
                using (MemoryMappedViewAccessor accessor = memoryMappedFile.CreateViewAccessor(0L, size))
                {
                    byte[] bytes = new byte[size + 1];
                    accessor.ReadArray(0L, bytes, 0, bytes.Length);
                    result = bytes.ConvertToObject<T>();
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the mapped file.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="tarText">The text.</param>
        public static void SetMappedFile(Key key, string tarText)
        {
            // Replaces empty text with maxSize spaces so the whole region is overwritten.
            // GetMappedFile trims these back to an empty string.
            tarText = Operators.CompareString(tarText, "", false) == 0 ? Strings.Space(maxSize) : tarText;

            using (MemoryMappedViewAccessor accessor = MemoryMappedFile.CreateOrOpen(key.ToString(), maxSize).CreateViewAccessor())
            {
                byte[] bytes = StrToBytes(tarText);
                // Pads the UTF-8 bytes with zeros up to the view capacity, which clears whatever a
                // previous, longer text left behind.
                Array.Resize(ref bytes, (int)Math.Max(bytes.Length, accessor.Capacity));
                accessor.WriteArray(0L, bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Gets the mapped file.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>System.String.</returns>
        public static string GetMappedFile(Key key)
        {
            string result;
            string text = "";

            try
            {
                using (MemoryMappedFile memoryMappedFile = MemoryMappedFile.CreateOrOpen(key.ToString(), maxSize))
                {
                    using (MemoryMappedViewAccessor accessor = memoryMappedFile.CreateViewAccessor(0L, maxSize))
                    {
                        byte[] array = new byte[maxSize + 1];
                        accessor.ReadArray(0L, array, 0, array.Length);
                        // Decodes UTF-8, then drops the NUL padding and trailing whitespace. For
                        // example, the bytes of "abc" followed by zeros give "abc".
                        text = Encoding.UTF8.GetString(array)?.Replace("\0", null)?.TrimEnd();
                    }
                }

                result = text;
            }
            catch (Exception ex)
            {
                // Any failure is swallowed in the VB error style, and the method returns the empty
                // string it started with.
                ProjectData.SetProjectError(ex);
                result = text;
                ProjectData.ClearProjectError();
            }

            return result;
        }

        /// <summary>
        ///  文字列をbyte配列に変換
        /// </summary>
        /// <param name="str">変換対象の文字列</param>
        /// <returns>変換結果のbyte配列</returns>
        public static byte[] StrToBytes(string str)
        {
            // Encodes as UTF-8, the same encoding GetMappedFile decodes with.
            var utf8 = new UTF8Encoding();
            return utf8.GetBytes(str);
        }
    }
}
