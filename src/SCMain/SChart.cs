/*
 * Holds a byte table filled once by a static constructor, and a struct of four floats for high,
 * low, open and close.
 */
using System.Runtime.InteropServices;

namespace SCMain
{
    /// <summary>
    /// With no instance fields, Size = 1 makes each value take one byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1)]
    internal struct EncodedData
    {
        internal static byte[] Data;

        static EncodedData()
        {
            EncodedData.Data = new byte[]
            {
                134, 157, 162, 121, 159, 153, 171, 174, 91, 111, 107, 110, 95, 133, 183, 163,
                175, 185, 166, 186, 176, 183, 183, 106, 161, 177, 191, 193, 184, 191, 191
            };
        }
    }
}

namespace SCChart
{
    /// <summary>
    /// Auto layout lets the runtime reorder these fields, so this struct cannot be marshalled to
    /// unmanaged code.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct THLOC
    {
        public float High;
        public float Low;
        public float Open;
        public float Close;
    }

}
