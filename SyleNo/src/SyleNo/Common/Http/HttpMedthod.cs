namespace SyleNo.Common.Http
{
    /// <summary>
    /// 请求方式
    /// </summary>
    public enum HttpMedthod
    {
        /// <summary>
        /// POST，请求体为 JSON
        /// </summary>
        Post = 0,
    }
}
