// 代替 ThoughtWorks.QRCode 二维码编码器（源不可得）：打印窗口用到的 QRCodeEncoder，编码交给 QRCoder。
using System.Drawing;
using System.Text;
using ThoughtWorks.QRCode.Codec.Data;

namespace ThoughtWorks.QRCode.Codec
{
    /// <summary>
    /// 二维码编码器
    /// </summary>
    public class QRCodeEncoder
    {
        /// <summary>
        /// 编码模式（调用方只用二进制）
        /// </summary>
        public enum ENCODE_MODE { BYTE }

        /// <summary>
        /// 纠错级别 L，M，Q，H
        /// </summary>
        public enum ERROR_CORRECTION { L, M, Q, H }

        public ENCODE_MODE QRCodeEncodeMode { get; set; }

        /// <summary>
        /// 每个格子的像素
        /// </summary>
        public int QRCodeScale { get; set; } = 4;

        /// <summary>
        /// 版本 1 - 40，0 自动确定
        /// </summary>
        public int QRCodeVersion { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

        /// <summary>
        /// 把内容按给定编码的字节编成二维码图片，放不下时抛异常
        /// </summary>
        public Bitmap Encode(string content, Encoding encoding)
        {
            return QRCodeMatrix.Draw(content, encoding is UTF8Encoding, (int)QRCodeErrorCorrect, QRCodeVersion, QRCodeScale);
        }
    }
}
