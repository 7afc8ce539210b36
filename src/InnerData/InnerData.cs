using System.ComponentModel;

namespace SyraLia.InnerData
{
    /// <summary>
    /// 渠道类型
    /// 1：微信  2：支付宝  3：云闪付  4：网银  5：其他
    /// </summary>
    public enum ChannelType
    {
        /// <summary>
        /// Description holds the external code string for each channel.
        /// </summary>
        [Description("WECHAT")]
        CT_WX = 1,
        [Description("ALIPAY")]
        CT_ZFB = 2,
        [Description("YLEWM")]
        CT_YLEWM = 3,
        [Description("BANK")]
        CT_BANK = 4,
        [Description("OTHER")]
        CT_OTHERS = 5
    }

    /// <summary>
    /// 交易状态
    /// 0：交易失败  1：交易成功  2：需查单  3：未知状态
    /// </summary>
    public enum TradeStatus
    {
        /// <summary>
        /// The numeric values are fixed codes; do not renumber.
        /// </summary>
        TS_FAILED = 0,
        TS_SUCCESS = 1,
        TS_NEEDQUERY = 2,
        TS_UNKNOWN = 3
    }
}
