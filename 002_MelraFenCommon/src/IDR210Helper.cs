/*
 * Reads a resident ID card through native functions exported by Sdtapi.dll. Each public method
 * calls InitComm, then Authenticate, then a read call, and counts a native status of 1 as success.
 * Read fills an IDCardModel from fixed-size text buffers and rejects a card whose end date has
 * passed. Read2 instead fetches a raw byte message and cuts one GBK string out of it. Failures
 * return false with a Chinese message in error, except a date parse failure, which is rethrown.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace MelraFen.Common
{
    /// <summary>
    /// 身份证读取助手类
    /// </summary>
    public class IDR210Helper
    {

        /// <summary>
        /// Both methods pass 1001 here, and any result other than 1 means the reader could not be
        /// opened.
        /// </summary>
        [DllImport("Sdtapi.dll")]
        static extern int InitComm(int iPort);

        [DllImport("Sdtapi.dll")]
        static extern int Authenticate();

        /// <summary>
        /// The native call writes into the nine caller-allocated StringBuilder buffers in this
        /// order, so Read's argument order must match.
        /// </summary>
        [DllImport("Sdtapi.dll")]
        static extern int ReadBaseInfos(
        StringBuilder Name,
        StringBuilder Gender,
        StringBuilder Folk,
        StringBuilder BirthDay,
        StringBuilder Code,
        StringBuilder Address,
        StringBuilder Agency,
        StringBuilder ExpireStart,
        StringBuilder ExpireEnd);

        [DllImport("Sdtapi.dll")]
        static extern int CloseComm();

        [DllImport("Sdtapi.dll")]
        static extern int ReadBaseMsg(byte[] pMsg, ref int len);

        [DllImport("Sdtapi.dll")]
        static extern int ReadBaseMsgW(byte[] pMsg, ref int len);

        /// <summary>
        /// 读取身份证信息
        /// </summary>
        /// <param name="card">读取的身份证信息</param>
        /// <param name="error">失败原因</param>
        /// <returns>读取成功标志</returns>
        public static bool Read(IDCardModel card, ref string error)
        {
            error = string.Empty;

            // These capacities size the buffers handed to native code. The 9-character date
            // buffers leave room for the eight-digit yyyyMMdd text parsed below.
            StringBuilder Name = new StringBuilder(31);
            //性别 
            StringBuilder Gender = new StringBuilder(3);
            //民族
            StringBuilder Folk = new StringBuilder(10);
            //出生日期
            StringBuilder BirthDay = new StringBuilder(9);
            //身份证号码
            StringBuilder Code = new StringBuilder(19);
            //住址
            StringBuilder Address = new StringBuilder(71);
            //签发机关
            StringBuilder Agency = new StringBuilder(31);
            //有效期开始日期
            StringBuilder ExpireStart = new StringBuilder(9);
            //有效截至期限
            StringBuilder ExpireEnd = new StringBuilder(9);

            //②开始读卡读身份证信息
            int st = InitComm(1001);
            if (st != 1)
            {
                error = "阅读机具未连接";
                return false;
            }
            //3. 身份证合法性验证
            int st2 = Authenticate();
            if (st2 != 1)
            {
                error = "卡认证失败";
                // From here on the port is open, so each early return closes it first; the
                // InitComm failure above returns without closing.
                CloseComm();
                return false;
            }

            //身份证信息读取
            int st3 = ReadBaseInfos(Name, Gender, Folk, BirthDay, Code, Address, Agency, ExpireStart, ExpireEnd);
            if (st3 != 1)
            {
                error = "读卡失败";
                CloseComm();
                return false;
            }

            card.Code = Code.ToString().Trim();
            card.Name = Name.ToString().Trim();
            card.Gender = Gender.ToString().Trim();
            card.Folk = Folk.ToString().Trim();
            card.BirthDay = BirthDay.ToString().Trim();
            card.Address = Address.ToString().Trim();
            card.Agency = Agency.ToString().Trim();

            // An exact parse of "20300115" gives 15 January 2030 at 00:00.
            IFormatProvider provider = new System.Globalization.CultureInfo("zh-CN", true);
            try
            {
                card.ExpireStart = DateTime.ParseExact(ExpireStart.ToString(), "yyyyMMdd", provider);
                card.ExpireEnd = DateTime.ParseExact(ExpireEnd.ToString(), "yyyyMMdd", provider);
            }
            catch
            {
                // A malformed date closes the port and rethrows instead of returning false.
                // Callers must catch it, and the text fields of card are already filled.
                CloseComm();
                throw;
            }

            // ExpireEnd holds midnight of its date and is compared with the local clock, so an end
            // of 20300115 is rejected from 00:00 that day onward.
            if (card.ExpireEnd < DateTime.Now)
            {
                error = "该身份证已经失效";
                CloseComm();
                return false;
            }
            
            int st9 = CloseComm();
            return true;
        }

        public static bool Read2(ref string card,ref string error)
        {
            error = string.Empty;
            // The result is cleared first, so any failure leaves card empty.
            card = string.Empty;

            int len = 0;

            //②开始读卡读身份证信息
            int st = InitComm(1001);
            if (st != 1)
            {
                error = "阅读机具未连接";
                return false;
            }
            //3. 身份证合法性验证
            int st2 = Authenticate();
            if (st2 != 1)
            {
                error = "卡认证失败";
                CloseComm();
                return false;
            }

            //身份证信息读取
            byte[] baseMsg = new byte[256];

            // The message goes into the 256-byte buffer allocated above.
            int stRead = ReadBaseMsg(baseMsg,ref len);
            if (stRead != 1)
            {
                error = "读卡失败";
                CloseComm();
                return false;
            }

            // Decodes 19 bytes (0x13) starting at offset 124 (0x7c) as GBK, then strips NUL
            // padding from both ends.
            card = Encoding.GetEncoding("GBK").GetString(baseMsg, 0x7c, 0x13).Trim('\0');
           
            int st9 = CloseComm();
            return true;
        }

    }
}
