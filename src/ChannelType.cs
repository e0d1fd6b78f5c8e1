public enum ChannelType
{
    /// <summary>
    /// sao is -1, below Test; Test is 0, so a default value means Test.
    /// </summary>
    sao=-1,
    Test = 0,//测试渠道
    Alipay = 1,//支付宝
    WeiXin = 2,//微信
}
