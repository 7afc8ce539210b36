/*
 * Holds the trade-type string constants and turns ChannelType values into the channel names
 * written into outgoing data.
 */
namespace SyraLia.InnerData
{
   public class CommonData
    {
        public const string TRADETYPE_SALE = "SALE";
        public const string TRADETYPE_QUERY = "SALEQUERY";
        public const string TRADETYPE_REFUND = "REFUND";
        public const string TRADETYPE_REFUNDQUERY = "REFUNDQUERY";



        /// <summary>
        ///  将枚举类型的数值，输出成对应的字符串 与TMPOS保持一至
        /// </summary>
        /// <param name="channelType"></param>
        /// <returns></returns>
        public static string GetChannelType(ChannelType channelType)
        {
            switch (channelType)
            {
                case ChannelType.CT_BANK:
                    return "BANK";
                case ChannelType.CT_WX:
                    return "WECHAT";
                case ChannelType.CT_ZFB:
                    return "ALIPAY";
                case ChannelType.CT_YLEWM:
                    return "YLEWM";
                case ChannelType.CT_OTHERS:
                    return "OTHER";
                // Any ChannelType without a case, including an integer cast to the enum, yields an
                // empty string instead of throwing.
                default:
                    return "";
            }
        }
    }
}
