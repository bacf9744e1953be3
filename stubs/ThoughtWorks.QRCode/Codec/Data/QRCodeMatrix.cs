// 代替 ThoughtWorks.QRCode 的 Codec.Data 命名空间（调用方只 using 它）：这里由 QRCoder 生成二维码的格子并画图。
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec.Data
{
    internal static class QRCodeMatrix
    {
        /// <summary>
        /// 生成二维码，level 0-3 对应 L，M，Q，H；version 0 由 QRCoder 自选
        /// </summary>
        internal static Bitmap Draw(string content, bool utf8, int level, int version, int scale)
        {
            QRCodeData data = new QRCodeGenerator().CreateQrCode(content, (QRCodeGenerator.ECCLevel)level, utf8, false, QRCodeGenerator.EciMode.Default, version == 0 ? -1 : version);
            return new QRCoder.QRCode(data).GetGraphic(scale, Color.Black, Color.White, false);
        }
    }
}
