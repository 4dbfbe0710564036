/*
 * Lists HTTP verbs with implicit values, from Get at 0 through Delete at 3.
 */
namespace belnelix
{
    /// <summary>
    /// Http请求方式
    /// </summary>
    public enum EnumHttpMethod
    {
        Get,
        Post,
        Put,
        Delete
    }
}
