/*
 * Builds GUIDs whose last six bytes hold the current UTC tick count.
 */
using System;

namespace MelraFen.Common
{
    /// <summary>
    /// 有序GUID
    /// </summary>
    public static class GuidHelper
    {
        /// <summary>
        /// 随机GUID的末6字节换成当前时间刻度（高位在前），按生成时间递增
        /// </summary>
        public static Guid GetSequentialGuid()
        {
            byte[] guid = Guid.NewGuid().ToByteArray();
            byte[] ticks = BitConverter.GetBytes(DateTime.UtcNow.Ticks);
            // After reversal to big-endian, bytes 2-7 are the low 48 tick bits, which are copied
            // into GUID bytes 10-15.
            Array.Reverse(ticks);
            Array.Copy(ticks, 2, guid, 10, 6);
            return new Guid(guid);
        }
    }
}
