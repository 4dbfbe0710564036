/*
 * Declares an empty class; its instances carry no data.
 */
namespace SharedGarveraEntity.Entity
{
    public class MessageDataEntity
    {
    }
}
