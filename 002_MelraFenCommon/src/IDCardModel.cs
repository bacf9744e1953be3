using System;

namespace MelraFen.Common
{
    /// <summary>
    /// 身份证信息解析模型
    /// </summary>
    public class IDCardModel
    {
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// 民族
        /// </summary>
        public string Folk { get; set; }
        /// <summary>
        /// 出生日期
        /// </summary>
        public string BirthDay { get; set; }
        /// <summary>
        /// 身份证号码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 住址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 签发机关
        /// </summary>
        public string Agency { get; set; }
        /// <summary>
        /// 身份证有效期开始时间
        /// </summary>
        public DateTime ExpireStart { get; set; }
        /// <summary>
        /// 身份证有效期结束时间
        /// </summary>
        public DateTime ExpireEnd { get; set; }
    }
}
