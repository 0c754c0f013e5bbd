namespace SyleNo.Model
{
    /// <summary>
    /// 应答机编码对象
    /// </summary>
    public interface ITransponderCode
    {
    }
}
