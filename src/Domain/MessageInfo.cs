/*
 * Stored message aggregate whose Data starts as an empty MessageData rather than null.
 */
using Volo.Abp.Domain.Entities;

namespace IxvoLio.Abp.Message;

public class MessageInfo : AggregateRoot<Guid>
{
    public string ProviderName { get; set; }
    public string ProviderKey { get; set; }
    public MessageData Data { get; set; } = new();
}
